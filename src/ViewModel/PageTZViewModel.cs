/*
 * Backs a WPF settings page that chooses what the display shows: a default file, an image or video
 * the user picks, or an entry from a ten-slot gallery, along with an on/off switch and a
 * loop-or-random play type. The constructor builds the model and loads saved settings through
 * XmlHelper. After that the view drives everything through RelayCommands whose parameters are the
 * controls themselves (MediaElement, Grid, Switch, Image). Every handler shares one PageXSModel,
 * chiefly PlayModeFile, the file currently chosen, and SecondVideoUrl, the file shown in the
 * adjust panel. SetClick or a rotate handler sets SecondVideoUrl, and SetSaveClick copies from it
 * into LocalVideo. The chosen path is also recorded in PlayFiles.xml.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ImageMagick;
using Panuon.UI.Silver;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoldeRo.Model;

namespace SoldeRo.ViewModel
{
    /// <summary>
    /// Keeps no state beyond the model and fixed paths under the application base directory. Each
    /// handler reads or writes pageXSModel, and persistent settings go through XmlHelper to the XML
    /// files.
    /// </summary>
    public class PageTZViewModel : ViewModelBase
    {
        //数据层变量
        public PageXSModel pageXSModel { get; set; }

        //配置文件记录
        string strUrl = AppDomain.CurrentDomain.BaseDirectory + "Xml\\SysInfo.xml";
        /// <summary>
        /// Playlist file. WritePlayFileInfo writes the chosen path into it under the "sys" key, and
        /// GetPlayFiles reads it back into ImageList for the gallery.
        /// </summary>
        string strPlayFileUrl = AppDomain.CurrentDomain.BaseDirectory + "Xml\\PlayFiles.xml";
        /// <summary>
        /// Placeholder picture that the ImgNLoaded handlers put into gallery slots whose Tag names
        /// an avi or mp4 file.
        /// </summary>
        string strVideoFileImage = AppDomain.CurrentDomain.BaseDirectory + "Images\\P3.png";
        /// <summary>
        /// Output folder for rotated copies. It ends with a backslash so a bare file name can be
        /// appended directly.
        /// </summary>
        string strTempUrl = AppDomain.CurrentDomain.BaseDirectory + "Temp\\";
        /// <summary>
        /// Target folder for the timestamped copies made by SetSaveClick. ZiDingYiClick builds the
        /// same folder path for its resized copies and as the dialog's start folder.
        /// </summary>
        string strFileUrl = AppDomain.CurrentDomain.BaseDirectory + "LocalVideo\\";

        /// <summary>
        /// Takes the preview MediaElement so the picked file starts playing at once.
        /// </summary>
        public ICommand ZiDingYiCommand { get; set; }

        public ICommand S1ClickCommand { get; set; }

        public ICommand S2ClickCommand { get; set; }

        public ICommand S3ClickCommand { get; set; }

        /// <summary>
        /// Takes the adjust panel Grid, which is hidden only after a successful save.
        /// </summary>
        public ICommand SetSaveCommand { get; set; }

        public ICommand SetCancelCommand { get; set; }

        public ICommand BtSetClickCommand { get; set; }

        /// <summary>
        /// Bound with the Switch itself, whose IsChecked is read after the toggle.
        /// </summary>
        public ICommand IsCloseOrShowCommand { get; set; }

        public ICommand GridMainVideoLoadCommand { get; set; }

        public ICommand GridSecondVideoLoadCommand { get; set; }

        public ICommand XunHuanClickCommand { get; set; }

        public ICommand RandomClickCommand { get; set; }

        public ICommand SubmitClickCommand { get; set; }

        public ICommand MainLoadCommand { get; set; }

        //图库区域
        public ICommand Img1MouseLeftButtonDown { get; set; }

        public ICommand Img2MouseLeftButtonDown { get; set; }

        public ICommand Img3MouseLeftButtonDown { get; set; }

        public ICommand Img4MouseLeftButtonDown { get; set; }

        public ICommand Img5MouseLeftButtonDown { get; set; }

        public ICommand Img6MouseLeftButtonDown { get; set; }

        public ICommand Img7MouseLeftButtonDown { get; set; }

        public ICommand Img8MouseLeftButtonDown { get; set; }

        public ICommand Img9MouseLeftButtonDown { get; set; }

        public ICommand Img10MouseLeftButtonDown { get; set; }

        public ICommand Img1LoadedCommand { get; set; }

        public ICommand Img2LoadedCommand { get; set; }

        public ICommand Img3LoadedCommand { get; set; }

        public ICommand Img4LoadedCommand { get; set; }

        public ICommand Img5LoadedCommand { get; set; }

        public ICommand Img6LoadedCommand { get; set; }

        public ICommand Img7LoadedCommand { get; set; }

        public ICommand Img8LoadedCommand { get; set; }

        public ICommand Img9LoadedCommand { get; set; }

        public ICommand Img10LoadedCommand { get; set; }


        public ICommand TbShunClickCommand { get; set; }

        public ICommand TbNiClickCommand { get; set; }



        //构造函数
        public PageTZViewModel()
        {
            // Each RelayCommand's type argument has to match what the view passes as
            // CommandParameter, because every handler uses its parameter as that type.
            ZiDingYiCommand = new RelayCommand<MediaElement>(ZiDingYiClick);

            S1ClickCommand = new RelayCommand<MediaElement>(S1Click);

            S2ClickCommand = new RelayCommand<MediaElement>(S2Click);

            S3ClickCommand = new RelayCommand<MediaElement>(S3Click);

            SetSaveCommand = new RelayCommand<Grid>(SetSaveClick);

            SetCancelCommand = new RelayCommand<Grid>(SetCancelClick);

            // Expects a two-element array: the adjust panel Grid at index 0 and its MediaElement
            // at index 1.
            BtSetClickCommand = new RelayCommand<object[]>(SetClick);

            IsCloseOrShowCommand = new RelayCommand<Switch>(IsCloseOrShowClick);

            GridMainVideoLoadCommand = new RelayCommand<MediaElement>(GridMainVideoLoad);

            GridSecondVideoLoadCommand = new RelayCommand<MediaElement>(GridSecondVideoLoad);

            XunHuanClickCommand = new RelayCommand<Switch>(XunHuanClick);

            RandomClickCommand = new RelayCommand<Switch>(RandomClick);

            SubmitClickCommand = new RelayCommand(SubmitClick);

            MainLoadCommand = new RelayCommand(MainLoad);

            //图库区域
            Img1MouseLeftButtonDown = new RelayCommand<object[]>(Img1_MouseLeftButtonDown);

            // Like slot 1, each click command takes an array holding the clicked Image at index 0
            // and the MediaElement to play in at index 1.
            Img2MouseLeftButtonDown = new RelayCommand<object[]>(Img2_MouseLeftButtonDown);

            Img3MouseLeftButtonDown = new RelayCommand<object[]>(Img3_MouseLeftButtonDown);

            Img4MouseLeftButtonDown = new RelayCommand<object[]>(Img4_MouseLeftButtonDown);

            Img5MouseLeftButtonDown = new RelayCommand<object[]>(Img5_MouseLeftButtonDown);

            Img6MouseLeftButtonDown = new RelayCommand<object[]>(Img6_MouseLeftButtonDown);

            Img7MouseLeftButtonDown = new RelayCommand<object[]>(Img7_MouseLeftButtonDown);

            Img8MouseLeftButtonDown = new RelayCommand<object[]>(Img8_MouseLeftButtonDown);

            Img9MouseLeftButtonDown = new RelayCommand<object[]>(Img9_MouseLeftButtonDown);

            Img10MouseLeftButtonDown = new RelayCommand<object[]>(Img10_MouseLeftButtonDown);

            // Each Loaded command receives the Image itself, so its Tag (a file path) can be
            // inspected.
            Img1LoadedCommand = new RelayCommand<Image>(Img1Loaded);

            Img2LoadedCommand = new RelayCommand<Image>(Img2Loaded);

            Img3LoadedCommand = new RelayCommand<Image>(Img3Loaded);

            Img4LoadedCommand = new RelayCommand<Image>(Img4Loaded);

            Img5LoadedCommand = new RelayCommand<Image>(Img5Loaded);

            Img6LoadedCommand = new RelayCommand<Image>(Img6Loaded);

            Img7LoadedCommand = new RelayCommand<Image>(Img7Loaded);

            Img8LoadedCommand = new RelayCommand<Image>(Img8Loaded);

            Img9LoadedCommand = new RelayCommand<Image>(Img9Loaded);

            Img10LoadedCommand = new RelayCommand<Image>(Img10Loaded);

            // Both rotate commands take the adjust panel's MediaElement; its current Source is the
            // file that gets rotated.
            TbShunClickCommand = new RelayCommand<MediaElement>(TbShunClick);

            TbNiClickCommand = new RelayCommand<MediaElement>(TbNiClick);

            // Must exist before LoadConfig runs, since LoadConfig writes straight into it.
            pageXSModel = new PageXSModel();

            //初始化数据层
            LoadConfig();
        }


        /// <summary>
        /// Copies saved settings into the model. Each pair of flags is set as exact opposites, so
        /// exactly one of loop/random and one of default/custom is true afterwards.
        /// </summary>
        public void LoadConfig()
        {
            try
            {
                string strIsCloseOrShow = XmlHelper.IsCloseOrShow();

                string strPlayType = XmlHelper.PlayType();

                string strPlayMode = XmlHelper.PlayMode();

                string strPlayModeFile = XmlHelper.PlayModeFile();

                List<string> list = XmlHelper.GetPlayFiles();

                // The gallery list is assigned before any parsing, so it is kept even if the
                // parsing below throws.
                pageXSModel.ImageList = list;

                // Only "1" (surrounding whitespace ignored) turns the display on; "0", empty or
                // any other text turns it off. A null value throws here, and the catch then skips
                // every assignment after this point.
                if (strIsCloseOrShow.Trim()=="1")
                {
                    pageXSModel.IsCloseOrShow = true;
                }
                else
                {
                    pageXSModel.IsCloseOrShow = false;
                }

                // Compared against the enum member's name. Any other stored text, including an
                // empty one, selects random play.
                if (strPlayType == PageXSModel.PlayWay.循环播放.ToString())
                {
                    pageXSModel.RandomPlay = false;
                    pageXSModel.LoopPlay = true;
                }
                else
                {
                    pageXSModel.RandomPlay = true;
                    pageXSModel.LoopPlay = false;
                }

                pageXSModel.PlayMode = strPlayMode;

                // Only the exact name of the default-mode member selects default mode; anything
                // else counts as custom.
                if (strPlayMode == PageXSModel.PlayModeWay.默认模式.ToString())
                {
                    pageXSModel.MoRen = true;
                    pageXSModel.ZiDingYi = false;
                }
                else
                {
                    pageXSModel.MoRen = false;
                    pageXSModel.ZiDingYi = true;
                }

                // Stored as read; no check is made that the file exists. GridMainVideoLoad later
                // builds a Uri from it.
                pageXSModel.PlayModeFile = strPlayModeFile;
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel131:" + ex.Message);
            }
        }


        /// <summary>
        /// 自定义文件
        /// </summary>
        /// <param name="met"></param>
        public void ZiDingYiClick(MediaElement met)
        {
            try
            {
                // The dialog comes from Windows Forms. Only an OK result changes anything, so
                // cancelling leaves both the model and the player untouched.
                OpenFileDialog fileDialog = new OpenFileDialog();

                // The filter offers images and videos. The branch below is chosen by extension:
                // anything other than the four image extensions goes down the video path.
                fileDialog.Filter = "Files|*.jpg;*.png;*.bmp;*.gif;*.avi;*.mp4;";
                fileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "LocalVideo\\";

                // This local shadows the strUrl field. It ends up as the path stored in
                // PlayModeFile: either the picked file or its resized copy.
                string strUrl = "";

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    strUrl = fileDialog.FileName;

                    // Takes the text after the last backslash and places it under LocalVideo. For
                    // example, D:\clips\a.mp4 becomes <base>LocalVideo\a.mp4.
                    string strNewFile= AppDomain.CurrentDomain.BaseDirectory + "LocalVideo\\" + fileDialog.FileName.Split('\\')[fileDialog.FileName.Split('\\').Length - 1];
                    
                    // Lower-cased so that .JPG and .jpg are treated alike.
                    string strExtension = System.IO.Path.GetExtension(fileDialog.FileName).ToLower();
                    if (strExtension == ".jpg" || strExtension == ".png" || strExtension == ".bmp" || strExtension == ".gif")
                    {
                        // The image is opened only to read its size and is disposed as soon as the
                        // width and height are taken.
                        MagickImage image = new MagickImage(fileDialog.FileName);
                        int width = (int)image.Width;
                        int height = (int)image.Height;
                        image.Dispose();
                        // A resize happens when either side exceeds 480. For example, 800x300 is
                        // resized because 800 > 480, while 480x480 is kept as it is.
                        if (width> 480 || height> 480)
                        {
                            // ConvertImage is async void, so control comes back here once the
                            // resize has been started on a worker thread, and strUrl is switched
                            // to the new path straight away.
                            ConvertImage(fileDialog.FileName, strNewFile, 480, 480);
                            strUrl = strNewFile;
                        }
                        
                    }
                    else
                    {
                        int? width, height;
                        // Width and height come back as nullable ints. Comparing null with 480
                        // yields false, so a side left null never triggers a conversion.
                        VideoHelper.GetMovWidthAndHeight(fileDialog.FileName, out width, out height);
                        if (width>480 || height>480)
                        {
                            // As in the image case, the conversion is started on a worker thread
                            // and is not awaited here.
                            ConvertVideo(fileDialog.FileName, strNewFile);
                            strUrl = strNewFile;
                        }
                    }

                    // Any successful pick switches the model to custom mode.
                    pageXSModel.MoRen = false;
                    pageXSModel.ZiDingYi = true;

                    pageXSModel.PlayMode = PageXSModel.PlayModeWay.自定义模式.ToString();

                    pageXSModel.PlayModeFile = strUrl;
                    // OpenFileUrl keeps the original pick, even when PlayModeFile points at the
                    // copy in LocalVideo.
                    pageXSModel.OpenFileUrl = fileDialog.FileName;

                    // The preview plays the originally picked file, not the resized copy.
                    met.Source = new Uri(fileDialog.FileName);
                    met.Play();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageXSViewModel164:" + ex.Message);
            }
        }


        /// <summary>
        /// 调整图片大小
        /// </summary>
        /// <param name="strFileName">原始路径</param>
        /// <param name="nWidth">宽</param>
        /// <param name="nHeight">高</param>
        public async void ConvertImage(string strFileName, string strNewFile, int nWidth, int nHeight)
        {
            // ImageHelper.ResizeImage receives the destination first and the source second, and
            // its bool result is not read. Because this method is async void, callers cannot await
            // it.
            Task<bool> task = Task.Run(() => ImageHelper.ResizeImage(strNewFile, strFileName, nWidth, nHeight));
            await task;
        }


        /// <summary>
        /// 调整视频大小
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="strNewFile"></param>
        public async void ConvertVideo(string strFileName, string strNewFile)
        {
            // Same pattern for video: VideoHelper.ConvertVideo runs on the thread pool and the
            // caller gets control back immediately.
            Task task = Task.Run(() => VideoHelper.ConvertVideo(strFileName, strNewFile));
            await task;
        }



        /// <summary>
        /// 默认视频1
        /// </summary>
        /// <param name="met"></param>
        public void S1Click(MediaElement met)
        {
            try
            {
                // Fixed default file. The three default handlers differ only in this path (jpg,
                // gif, mp4), and each one selects default mode.
                string strNewUrl = AppDomain.CurrentDomain.BaseDirectory + "LocalVideo\\media.jpg";

                pageXSModel.MoRen = true;
                pageXSModel.ZiDingYi = false;

                pageXSModel.PlayMode = PageXSModel.PlayModeWay.默认模式.ToString();

                pageXSModel.PlayModeFile = strNewUrl;

                met.Source = new Uri(strNewUrl);
                // Fill stretches the media to the element's size without keeping the aspect ratio.
                met.Stretch = Stretch.Fill;
                met.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel187:" + ex.Message);
            }
        }

        /// <summary>
        /// 默认视频2
        /// </summary>
        /// <param name="met"></param>
        public void S2Click(MediaElement met)
        {
            try
            {
                // Default file for the second option; everything else matches S1Click.
                string strNewUrl = AppDomain.CurrentDomain.BaseDirectory + "LocalVideo\\media.gif";

                pageXSModel.MoRen = true;
                pageXSModel.ZiDingYi = false;

                pageXSModel.PlayMode = PageXSModel.PlayModeWay.默认模式.ToString();

                pageXSModel.PlayModeFile = strNewUrl;

                met.Source = new Uri(strNewUrl);
                met.Stretch = Stretch.Fill;
                met.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel211:" + ex.Message);
            }
        }

        /// <summary>
        /// 默认视频3
        /// </summary>
        /// <param name="met"></param>
        public void S3Click(MediaElement met)
        {
            try
            {
                // Default file for the third option; everything else matches S1Click.
                string strNewUrl = AppDomain.CurrentDomain.BaseDirectory + "LocalVideo\\media.mp4";

                pageXSModel.MoRen = true;
                pageXSModel.ZiDingYi = false;

                pageXSModel.PlayMode = PageXSModel.PlayModeWay.默认模式.ToString();

                pageXSModel.PlayModeFile = strNewUrl;

                met.Source = new Uri(strNewUrl);
                met.Stretch = Stretch.Fill;
                met.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel235:" + ex.Message);
            }
        }


        /// <summary>
        /// 调整预览保存
        /// </summary>
        /// <param name="grid"></param>
        public void SetSaveClick(Grid grid)
        {
            try
            {
                // The new name is a timestamp plus the text after the last dot in PlayModeFile.
                // For example, ...\a.png saved at 3:07:09 gives LocalVideo\<yyMMdd>030709.png.
                // Because hh is a 12-hour field, the same clock time in the morning and afternoon
                // gives the same digits.
                string strNewFileUrl = strFileUrl + DateTime.Now.ToString("yyMMddhhmmss") + "." + pageXSModel.PlayModeFile.Split('.')[pageXSModel.PlayModeFile.Split('.').Length - 1];

                // Copies the file shown in the panel, not PlayModeFile. File.Copy without
                // overwrite throws if the name already exists, for example on two saves within one
                // second. The catch then logs the error and the panel stays open.
                System.IO.File.Copy(pageXSModel.SecondVideoUrl, strNewFileUrl);

                // From here on the model points at the saved copy in LocalVideo instead of the
                // temporary file.
                pageXSModel.PlayModeFile = strNewFileUrl;

                // Records the saved copy in the playlist.
                XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);

                // Either of these two language names gets the Chinese text; any other value gets
                // English. The same test recurs in the other message-showing handlers.
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    System.Windows.MessageBox.Show("保存成功！");
                }
                else
                {
                    System.Windows.MessageBox.Show("Save successfully！");
                }
                // Reached only when every step above succeeded.
                grid.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }


        /// <summary>
        /// 调整预览取消
        /// </summary>
        /// <param name="grid"></param>
        public void SetCancelClick(Grid grid)
        {
            // Only hides the panel and does not undo a rotation. The rotate handlers have already
            // set PlayModeFile and written PlayFiles.xml.
            grid.Visibility = Visibility.Hidden;
        }


        /// <summary>
        /// 打开预览
        /// </summary>
        /// <param name="obj"></param>
        public void SetClick(object[] obj)
        {
            // Seeds the adjust panel with the current choice, which SetSaveClick and the rotate
            // handlers then work from.
            pageXSModel.SecondVideoUrl = pageXSModel.PlayModeFile;

            // Only index 0 is null-checked, and index 1 is cast directly. There is no try block,
            // so a wrong parameter or an unset PlayModeFile throws out of this handler.
            if (obj[0] != null)
            {
                ((MediaElement)obj[1]).Source = new Uri(pageXSModel.SecondVideoUrl);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();
                ((Grid)obj[0]).Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// 开关
        /// </summary>
        /// <param name="met"></param>
        public void IsCloseOrShowClick(Switch met)
        {
            try
            {
                string strValue = "0";

                // IsChecked is a bool?, and only true counts as on, so both false and null store
                // "0".
                if (met.IsChecked == true)
                {
                    pageXSModel.IsCloseOrShow = true;

                    strValue = "1";
                }
                else
                {
                    pageXSModel.IsCloseOrShow = false;

                    strValue = "0";
                }
                // Saved immediately, in the "1"/"0" form that LoadConfig reads back.
                XmlHelper.WriteInfo(strUrl, "IsCloseOrShow", strValue);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel271:" + ex.Message);
            }
        }


        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="met"></param>
        public void GridMainVideoLoad(MediaElement met)
        {
            try
            {
                // A null or relative PlayModeFile makes the Uri constructor throw before Source is
                // assigned, so the element keeps whatever it had and the error is only logged.
                met.Source = new Uri(pageXSModel.PlayModeFile);
                met.Stretch = Stretch.Fill;
                met.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel284:" + ex.Message);
            }
        }


        /// <summary>
        /// 循环播放
        /// </summary>
        /// <param name="met"></param>
        public void XunHuanClick(Switch met)
        {
            try
            {
                // The loop and random switches are kept as opposites: turning one off turns the
                // other on. The play type is saved immediately rather than on submit.
                if (met.IsChecked == true)
                {
                    pageXSModel.LoopPlay = true;
                    pageXSModel.RandomPlay = false;

                    pageXSModel.PlayType = PageXSModel.PlayWay.循环播放.ToString();

                    XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
                }
                else
                {
                    pageXSModel.LoopPlay = false;
                    pageXSModel.RandomPlay = true;

                    pageXSModel.PlayType = PageXSModel.PlayWay.随机播放.ToString();

                    XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel302:" + ex.Message);
            }
        }


        /// <summary>
        /// 随机播放
        /// </summary>
        /// <param name="met"></param>
        public void RandomClick(Switch met)
        {
            try
            {
                // Mirror of XunHuanClick, writing the same PlayType key with the opposite meaning
                // of the switch.
                if (met.IsChecked == true)
                {
                    pageXSModel.RandomPlay = true;
                    pageXSModel.LoopPlay = false;

                    pageXSModel.PlayType = PageXSModel.PlayWay.随机播放.ToString();

                    XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
                }
                else
                {
                    pageXSModel.LoopPlay = true;
                    pageXSModel.RandomPlay = false;

                    pageXSModel.PlayType = PageXSModel.PlayWay.循环播放.ToString();

                    XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel320:" + ex.Message);
            }
        }


        /// <summary>
        /// 提交播放内容
        /// </summary>
        public void SubmitClick()
        {
            try
            {
                // Persists the mode and file chosen so far. PlayType and the display switch are
                // left out because their own handlers save them as soon as they change.
                XmlHelper.WriteInfo(strUrl, "PlayMode", pageXSModel.PlayMode);

                XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);

                // Also records the file in the playlist, then re-reads the playlist so the gallery
                // reflects the addition.
                XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);

                List<string> list = XmlHelper.GetPlayFiles();
                
                pageXSModel.ImageList = list;

                if (App.Language.Trim()== "简体中文"|| App.Language.Trim()== "Simplifiled Chinese")
                {
                    System.Windows.MessageBox.Show("设置成功！");
                }
                else
                {
                    System.Windows.MessageBox.Show("Set successfully！");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel332:" + ex.Message);
            }
        }

        //中文
        public void ZhongWen()
        {
            // Chinese label texts for the page. YingWen sets the same properties in English, so a
            // label added here needs a counterpart there.
            pageXSModel.Lb1 = "关闭显示";
            pageXSModel.Lb2 = "确认应用";
            pageXSModel.Lb3 = "添加历史";

            pageXSModel.Lb4 = "循环播放";
            pageXSModel.Lb5 = "随机播放";
            pageXSModel.Lb6 = "默认设置";
            pageXSModel.Lb7 = "";

            pageXSModel.Lb8 = "调整";
            pageXSModel.Lb9 = "自定义模式";
            pageXSModel.Lb10 = "注意事项：文件大小最大支持1GB；";
            pageXSModel.Lb11 = "图片文件格式支持：JPG，PNG，GIF · · ·";
            pageXSModel.Lb12 = "视频文件格式支持：AVI，MP4 · · ·";

            pageXSModel.Open = "开";
            pageXSModel.Off = "关";

            pageXSModel.Lb21 = "顺时针旋转90°";
            pageXSModel.Lb22 = "逆时针旋转90°";
            pageXSModel.Lb23 = "取 消";
            pageXSModel.Lb24 = "保 存";
        }

        //英文
        public void YingWen()
        {
            // English counterparts of the properties set in ZhongWen.
            pageXSModel.Lb1 = "Turn Off Display";
            pageXSModel.Lb2 = "Confirm APPlication";
            pageXSModel.Lb3 = "Add History";

            pageXSModel.Lb4 = "Loop Play";
            pageXSModel.Lb5 = "Random Play";
            pageXSModel.Lb6 = "Default Setting";
            pageXSModel.Lb7 = "";

            pageXSModel.Lb8 = "Adjust";
            pageXSModel.Lb9 = "Custom Mode";
            pageXSModel.Lb10 = "NATTERS NEDDING  ATTENTION:The maximum file size is 1gb.";
            pageXSModel.Lb11 = "IMAGE FILE FORMAT SUPPORT:JPG,PNG,GIF......";
            pageXSModel.Lb12 = "VIDEO FILE SUPPORT:AVI,MP4";

            pageXSModel.Open = "On";
            pageXSModel.Off = "OFF";

            pageXSModel.Lb21 = "Clockwise rotation 90°";
            pageXSModel.Lb22 = "Counterclockwise rotation 90°";
            pageXSModel.Lb23 = "Cancel";
            pageXSModel.Lb24 = "Save";
        }


        //进入页面
        public void MainLoad()
        {
            // Re-reads the language each time the page is entered and stores it on App, where the
            // message boxes in the other handlers read it.
            App.Language = XmlHelper.Language();

            // Either of the two Chinese names selects ZhongWen; any other value, including empty,
            // gives English.
            if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
            {
                ZhongWen();
            }
            else
            {
                YingWen();
            }

            // Copies the shared value into MainData for the page to show.
            pageXSModel.MainData = App.shareData.CpuWenDu;
        }


        /// <summary>
        /// 图片1点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img1_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // The Image's Tag carries the file path. An Image without a Tag is ignored, as is a
            // null index 0.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                // Only PlayModeFile changes and PlayMode keeps its value, so SubmitClick stores
                // the clicked file under whatever mode is current.
                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片2点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img2_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 2: the same checks as slot 1. Index 1 is cast to MediaElement without a check.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                // Slot 2 likewise changes only PlayModeFile.
                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片3点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img3_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 3: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片4点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img4_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 4: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片5点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img5_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 5: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片6点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img6_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 6: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片7点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img7_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 7: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片8点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img8_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 8: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片9点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img9_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 9: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }

        /// <summary>
        /// 图片10点击
        /// </summary>
        /// <param name="obj"></param>
        private void Img10_MouseLeftButtonDown(object[] obj)
        {
            string strPath = "";

            // Slot 10: same path handling as slot 1.
            if (obj[0] != null && ((Image)obj[0]).Tag != null)
            {
                strPath = ((Image)obj[0]).Tag.ToString();

                ((MediaElement)obj[1]).Source = new Uri(strPath);
                ((MediaElement)obj[1]).Stretch = Stretch.Fill;
                ((MediaElement)obj[1]).Play();

                pageXSModel.PlayModeFile = strPath;
            }
        }


        /// <summary>
        /// img生成加载
        /// </summary>
        /// <param name="img"></param>
        public void Img1Loaded(Image img)
        {
            // A null image or a missing Tag leaves the slot unchanged.
            if (img != null && img.Tag != null)
            {
                // Matches by suffix only, case-sensitive and without a dot. "x.MP4" keeps its
                // source, while any name ending in the letters avi or mp4 gets the placeholder.
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    // Image slots keep the Source they already have; only video slots are given
                    // the placeholder picture.
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }


        /// <summary>
        /// Slot 2: shows the placeholder when the Tag path ends in avi or mp4, and otherwise leaves
        /// Source alone.
        /// </summary>
        public void Img2Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }


        /// <summary>
        /// Slot 3: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img3Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Slot 4: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img4Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Slot 5: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img5Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }


        /// <summary>
        /// Slot 6: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img6Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Slot 7: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img7Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Slot 8: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img8Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }


        /// <summary>
        /// Slot 9: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img9Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Slot 10: same suffix test and placeholder as slot 1.
        /// </summary>
        public void Img10Loaded(Image img)
        {
            if (img != null && img.Tag != null)
            {
                if (img.Tag.ToString().EndsWith("avi") ||
                    img.Tag.ToString().EndsWith("mp4"))
                {
                    img.Source = new BitmapImage(new Uri(strVideoFileImage, UriKind.Absolute));
                }
            }
        }


        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="met"></param>
        public void GridSecondVideoLoad(MediaElement met)
        {
            try
            {
                // Loads PlayModeFile rather than SecondVideoUrl; the two are equal after SetClick
                // or a rotation.
                met.Source = new Uri(pageXSModel.PlayModeFile);
                met.Stretch = Stretch.Fill;

                met.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel858:" + ex.Message);
            }
        }


        /// <summary>
        /// 顺时针旋转90°
        /// </summary>
        /// <param name="met"></param>
        public void TbShunClick(MediaElement met)
        {
            try
            {
                // Does nothing when no media is loaded.
                if (met.Source != null)
                {
                    string strNewUrl = strTempUrl + met.Source.ToString().Split('/')[met.Source.ToString().Split('/').Length - 1];

                    // Only the ending is tested, case-sensitively, so a file ending in .MP4 falls
                    // through to the image branch.
                    if (met.Source.ToString().Replace("file:///", "").EndsWith("mp4"))
                    {
                        // Called directly rather than through the RotateVideo wrapper, so this
                        // handler waits until VideoHelper returns. The direction code is 1 here
                        // and 2 in TbNiClick.
                        VideoHelper.RotateVideo(met.Source.ToString(), strNewUrl, 1);
                    }
                    else if (met.Source.ToString().Replace("file:///", "").EndsWith("avi"))
                    {
                        if (App.Language.Trim()=="简体中文"|| App.Language.Trim() == "Simplifiled Chinese")
                        {
                            System.Windows.MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Sorry, the rotation does not support AVI！");
                        }
                    }
                    else
                    {
                        MagickImage messageBox = new MagickImage(met.Source.ToString().Replace("file:///", ""));
                        // A positive angle rotates clockwise; TbNiClick uses -90.
                        messageBox.Rotate(90);

                        // Written to the Temp path built above. Because the image was already
                        // read, rotating a Temp file again can overwrite its own source.
                        messageBox.Write(strNewUrl);
                        messageBox.Dispose();
                    }


                    // Both URLs move to the rotated file, so a later save copies it and a submit
                    // stores it.
                    pageXSModel.SecondVideoUrl = strNewUrl;

                    pageXSModel.PlayModeFile = strNewUrl; ;

                    // The playlist is updated right away, before any save.
                    XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);
                    
                    // Clearing Source first makes the next assignment a real change even when
                    // strNewUrl equals the current source, as when a Temp file is rotated again.
                    met.Source = null;
                    met.Source = new Uri(strNewUrl);
                    met.Stretch = Stretch.Fill;
                    met.Play();
                    // Asks any enclosing scroll container to bring the player into view.
                    met.BringIntoView();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel900:" + ex.Message);
            }
        }


        /// <summary>
        /// Runs VideoHelper.RotateVideo on the thread pool. Because it is async void, the caller
        /// gets control back at once and cannot await completion.
        /// </summary>
        public async void RotateVideo(string strFileName, string strNewFile, int direction)
        {
            Task task = Task.Run(() => VideoHelper.RotateVideo(strFileName, strNewFile, direction));
            await task;
        }


        /// <summary>
        /// 逆时针旋转90°
        /// </summary>
        /// <param name="met"></param>
        public void TbNiClick(MediaElement met)
        {
            try
            {
                if (met.Source != null)
                {
                    // Same Temp naming as TbShunClick, so both directions write to one shared file
                    // per source name.
                    string strNewUrl = strTempUrl + met.Source.ToString().Split('/')[met.Source.ToString().Split('/').Length - 1];

                    // Tested on the raw URI text; because only the ending is compared, the result
                    // matches TbShunClick's stripped test.
                    if (met.Source.ToString().EndsWith("mp4"))
                    {
                        // Direction code 2, against 1 for clockwise in TbShunClick.
                        VideoHelper.RotateVideo(met.Source.ToString(), strNewUrl, 2);
                    }
                    else if (met.Source.ToString().EndsWith("avi"))
                    {
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            System.Windows.MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Sorry, the rotation does not support AVI！");
                        }
                    }
                    else
                    {
                        MagickImage messageBox = new MagickImage(met.Source.ToString().Replace("file:///", ""));
                        // A negative angle rotates the image counterclockwise by 90 degrees.
                        messageBox.Rotate(-90);
                        
                        messageBox.Write(strNewUrl);
                        messageBox.Dispose();
                    }

                    // As in TbShunClick, both URLs follow the rotated file and the playlist is
                    // rewritten below.
                    pageXSModel.SecondVideoUrl = strNewUrl;

                    pageXSModel.PlayModeFile = strNewUrl; ;

                    XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);
                    
                    // Same clear-then-set reload as in TbShunClick, needed when the rotated file
                    // replaces the one playing.
                    met.Source = null;
                    met.Source = new Uri(strNewUrl);
                    met.Stretch = Stretch.Fill;
                    met.Play();
                    met.BringIntoView();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel926:" + ex.Message);
            }
        }
    }
}
