/*
 * Previews a media file or a built-in sensor image in a round preview control, and applies the
 * chosen file to a device connected over ADB. The constructor binds each command to a handler and
 * subscribes to App.shareData. The preview control is captured in GridMainVideoLoad, so the
 * handlers that touch XSIV depend on that load having run. The usual path is: a click builds a
 * PlayFile and sets it as PreviewFile, CheckImageVideoType sets the preview's kind and sends a
 * command, and SubmitClick persists PlayMode and PlayModeFile, pushes the file, reloads the play
 * list and calls ChangeFiles. Sensor readings reach the preview through
 * App.shareData.PropertyChanged on the control's dispatcher, and most handlers catch exceptions
 * and only log them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ImageMagick;
using System.Windows.Threading;
using SoldeRo.Model;
using Panuon.UI.Silver;
using SoldeRo.Views;
using SoldeRo.UserControls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SoldeRo.ViewModel
{
    /// <summary>
    /// MvvmLight view model behind the display page. Its state is split between the bindable
    /// pageXSModel, the application-wide App.shareData and the two XML files below, and most
    /// handlers update all three.
    /// </summary>
    public class PageXSViewModel : ViewModelBase
    {
        /// <summary>
        /// Number used as the Temp subfolder name for rotated copies. SetClick sets it to a seconds
        /// count, TbShunClick adds one and TbNiClick subtracts one (not below 0). Example: if
        /// SetClick stores N, a clockwise turn writes Temp/N+1/name, and a following anticlockwise
        /// turn writes Temp/N/name.
        /// </summary>
        public long TiaoZhengTimes = 0;

        /// <summary>
        /// Bindable page state. The constructor creates it, and both the handlers here and the XAML
        /// bindings read and write it.
        /// </summary>
        public PageXSModel pageXSModel { get; set; }
        /// <summary>
        /// Each command wraps one handler below. The generic argument is the type the view passes
        /// as CommandParameter, and the Object[] commands receive several controls at once.
        /// </summary>
        public ICommand ZiDingYiCommand { get; set; }
        public ICommand S1ClickCommand { get; set; }
        public ICommand S2ClickCommand { get; set; }
        public ICommand S3ClickCommand { get; set; }
        public ICommand S4ClickCommand { get; set; }

        public ICommand SetSaveCommand { get; set; }

        public ICommand SetCancelCommand { get; set; }

        public ICommand BtSetClickCommand { get; set; }

        public ICommand IsCloseOrShowCommand { get; set; }

        public ICommand GridMainVideoLoadCommand { get; set; }

        public ICommand GridSecondVideoLoadCommand { get; set; }

        public ICommand XunHuanClickCommand { get; set; }

        public ICommand RandomClickCommand { get; set; }

        public ICommand SubmitClickCommand { get; set; }

        public ICommand MainLoadCommand { get; set; }

        public ICommand TbShunClickCommand { get; set; }

        public ICommand TbNiClickCommand { get; set; }

        public ICommand Lb29ClickCommand { get; set; }

        public RoutedEventHandler ImageVideoListViewLoadCommand { get; set; }

        /// <summary>
        /// 系统配置文件路径
        /// </summary>
        string strUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Xml/SysInfo.xml";
        /// <summary>
        /// PlayFiles.xml is where ZiDingYiClick, SubmitClick, SetClick and the save paths record
        /// custom files under the "sys" entry. LoadConfig and the save paths read the list back
        /// with XmlHelper.GetPlayFiles. Backslashes are turned into slashes so the "Xml/..." suffix
        /// joins cleanly.
        /// </summary>
        string strPlayFileUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Xml/PlayFiles.xml";

        /// <summary>
        /// 临时文件路径
        /// </summary>
        string strTempUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Temp/";
        /// <summary>
        /// Preview control. It is assigned only in GridMainVideoLoad, so it stays null until the
        /// view's load command fires, and ShareData_PropertyChanged checks for that.
        /// </summary>
        private ImageVideo XSIV;
        /// <summary>
        /// Rotation step from 0 to 3. TbShunClick moves it forward and TbNiClick moves it back,
        /// wrapping round: three clockwise clicks from 0 give 3, and one more gives 0. The value is
        /// sent with the command for the built-in images.
        /// </summary>
        public int JiaoDu = 0;

        /// <summary>
        /// Wires every command, subscribes to shared data and loads the four thumbnails. It does
        /// not touch XSIV, which does not exist yet.
        /// </summary>
        public PageXSViewModel()
        {
            // Subscribing here means sensor and NewPlayFile changes arrive from the moment this
            // object exists, possibly before the preview control loads.
            App.shareData.PropertyChanged += ShareData_PropertyChanged;
            ZiDingYiCommand = new RelayCommand<Object[]>(ZiDingYiClick);
            S1ClickCommand = new RelayCommand<MediaElement>(S1Click);
            S2ClickCommand = new RelayCommand<MediaElement>(S2Click);
            S3ClickCommand = new RelayCommand<MediaElement>(S3Click);
            S4ClickCommand = new RelayCommand<MediaElement>(S4Click);
            SetSaveCommand = new RelayCommand<Object[]>(SetSaveClick);
            SetCancelCommand = new RelayCommand<Grid>(SetCancelClick);
            BtSetClickCommand = new RelayCommand<Object[]>(SetClick);
            IsCloseOrShowCommand = new RelayCommand<Switch>(IsCloseOrShowClick);
            GridMainVideoLoadCommand = new RelayCommand<ImageVideo>(GridMainVideoLoad);
            GridSecondVideoLoadCommand = new RelayCommand<MediaElement>(GridSecondVideoLoad);
            XunHuanClickCommand = new RelayCommand<Switch>(XunHuanClick);
            RandomClickCommand = new RelayCommand<Switch>(RandomClick);
            SubmitClickCommand = new RelayCommand<MediaElement>(SubmitClick);
            Lb29ClickCommand = new RelayCommand<MediaElement>(Lb29Click);
            MainLoadCommand = new RelayCommand(MainLoad);
            TbShunClickCommand = new RelayCommand<MediaElement>(TbShunClick);
            TbNiClickCommand = new RelayCommand<MediaElement>(TbNiClick);
            // The model has to exist before the thumbnail and play-list assignments below.
            pageXSModel = new PageXSModel();
            // Thumbnails come from the LocalVideo folder next to the executable. For example,
            // "C:/App" gives "C:/App/LocalVideo/media1.jpg", and media2 to media4 follow the same
            // pattern.
            var fileName = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + "/LocalVideo/media1.jpg";
            pageXSModel.MoRen1 = LoadImage(fileName); var fileName1 = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + "/LocalVideo/media2.jpg";
            pageXSModel.MoRen2 = LoadImage(fileName1); var fileName2 = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + "/LocalVideo/media3.jpg";
            pageXSModel.MoRen3 = LoadImage(fileName2); var fileName3 = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + "/LocalVideo/media4.jpg";
            pageXSModel.MoRen4 = LoadImage(fileName3);
            // Gives the page the play list already held in App.shareData, so bindings show it
            // before any handler runs.
            pageXSModel.CurrentPlayFiles = App.shareData.CurrentPlayFiles;
        }

        /// <summary>
        /// Restores the default animation in one step. Unlike S1Click to S4Click, it also publishes
        /// the file, writes the mode to SysInfo.xml, pushes the file and refreshes the play list.
        /// </summary>
        private void Lb29Click(MediaElement obj)
        {
            try
            {
                // Loop and random playback are stopped first, so no timer swaps the file while it
                // is being replaced.
                App.StopLoop();
                SetVideoStop();
                //恢复默认动画
                string ss = "/LocalVideo/logo230313.mp4";
                // The logo video is given PlayOrder 0 and the "默认设置" type, the same type
                // ChangeFiles tests for.
                PlayFile pf = new PlayFile();
                pf.FileUrl = ss;
                pf.PlayOrder = 0;
                pf.PlayType = "默认设置";
                // The chained assignment publishes the file to the page preview,
                // App.shareData.NewPlayFile and the shared preview at once. CheckImageVideoType
                // reads NewPlayFile, so this must come first.
                pageXSModel.PreviewFile = App.shareData.NewPlayFile = App.shareData.PreviewFile = pf;
                XSIV.SourceUrl = pf.FileUrl;
                // Clearing the shared sensor data removes the value overlay. Because the logo is
                // an mp4, CheckImageVideoType takes its video branch and does not pick a sensor
                // back.
                pageXSModel.MainData = App.shareData.CurrentShowData = null;
                pageXSModel.SecondData = null;
                CheckImageVideoType();
                pageXSModel.PlayMode = "默认设置";
                // Persisting the mode lets LoadConfig tick the default switch again on the next
                // page load.
                XmlHelper.WriteInfo(strUrl, "PlayMode", "默认设置");
                pageXSModel.PlayModeFile = pageXSModel.PreviewFile.FileUrl;
                XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);
                CheckHaveFile(pageXSModel.PreviewFile);
                // App.InitPlayFile reloads the shared play list from the settings just written,
                // and ChangeFiles then sends the device command for its current file.
                App.InitPlayFile();
                ChangeFiles();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel235:" + ex.Message);
            }
        }

        private void PageXSModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Handles two kinds of shared change: a sensor reading, which refreshes the value drawn on
        /// the preview, and a new play file, which refreshes the data labels and the preview
        /// source.
        /// </summary>
        private void ShareData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Any of the four sensor names triggers a refresh, but the value copied is always
                // that of CurrentShowData. For example, if CpuWenDu changes while CurrentShowData
                // is CpuFuZai, the preview gets CpuFuZai's value again.
                if (e.PropertyName == "CpuWenDu" || e.PropertyName == "Voltage"|| e.PropertyName == "CpuFuZai" || e.PropertyName == "CpuPower")
                {
                    // The control may not be loaded yet, in which case readings are ignored until
                    // GridMainVideoLoad assigns it.
                    if (XSIV != null)
                    {
                        // The preview's own dispatcher runs the lambda on the UI thread, whichever
                        // thread raised the change.
                        XSIV.Dispatcher.Invoke(() =>
                        {
                            //处理UI的逻辑
                            if (App.shareData.CurrentShowData != null)
                            {
                                XSIV.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                            }
                        });
                    }
                }
                // When a new file is published, the data labels follow the shared sensor and the
                // preview switches to the file's URL.
                if (e.PropertyName == "NewPlayFile")
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        // SecondData shows the sensor's DataName, which ZhongWen or YingWen set in
                        // the current language.
                        pageXSModel.MainData = App.shareData.CurrentShowData;
                        pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                    }
                    else
                    {
                        pageXSModel.MainData = null; 
                        pageXSModel.SecondData = null;
                    }
                    if (App.shareData.NewPlayFile != null)
                    {
                        if (XSIV != null)
                        {
                            // Setting the source before CheckImageVideoType keeps the preview and
                            // the device command on the same file.
                            XSIV.SourceUrl = App.shareData.NewPlayFile.FileUrl;
                            CheckImageVideoType();
                        }
                    }

                }
            }
            catch (Exception err)
            {
                LogHelper.Error(err.Message);
            }

        }

        /// <summary>
        /// 检查图片还是视频，视频循环播放
        /// </summary>
        public void CheckImageVideoType()
        {
            // Chooses video or image handling from the end of NewPlayFile.FileUrl and sends the
            // matching device command. The test is case-sensitive and has no dot, so "clip.mp4"
            // counts as video and "clip.MP4" takes the image branch.
            if (App.shareData.NewPlayFile.FileUrl.EndsWith("mp4")|| App.shareData.NewPlayFile.FileUrl.EndsWith("avi"))
            {
                // Videos carry no sensor overlay and are scaled uniformly to keep their aspect
                // ratio.
                XSIV.ImgType = ImageVideo.ImageType.Video;
                XSIV.DataType = ImageVideo.ShowType.NONE;
                XSIV.Stretch = ImageVideo.StretchType.Uniform;
                // If the loop timer is running, it is stopped and restarted by PlayComplete
                // instead. A video therefore plays to its end before the next file. Removing the
                // handler before adding it keeps one subscription even when this runs repeatedly.
                if (App.TimerOrderPlay.IsEnabled)
                {
                    App.TimerOrderPlay.Stop();
                    XSIV.PlayComplete -= OrderPlayComplete;
                    XSIV.PlayComplete += OrderPlayComplete;
                }
                // Same hand-over for random playback, using RandomPlayComplete.
                if (App.TimerRandomPlay.IsEnabled)
                {
                    App.TimerRandomPlay.Stop();
                    XSIV.PlayComplete -= RandomPlayComplete;
                    XSIV.PlayComplete += RandomPlayComplete;
                }
                // The file is pushed to the device before the play command that names it.
                if (App.shareData.NewPlayFile != null)
                {
                    CheckHaveFile(App.shareData.NewPlayFile);
                    // The device name is the last '/' segment of the URL: "/LocalVideo/abc.mp4"
                    // gives "abc.mp4". It is combined with PlayOrder and 31 through
                    // SetImageVideoOrDelete.
                    var ssa = ADBFileHelper.SetImageVideoOrDelete(App.shareData.NewPlayFile.PlayOrder, 31, App.shareData.NewPlayFile.FileUrl.Split('/')[App.shareData.NewPlayFile.FileUrl.Split('/').Length - 1]);
                    ADBFileHelper.sendData(ssa);
                }
            }
            else
            {
                // Image branch: the file is pushed first, whatever kind of image it is.
                CheckHaveFile(App.shareData.NewPlayFile);
                XSIV.ImgType = ImageVideo.ImageType.Image;
                // GIFs keep their aspect ratio. Other images are stretched to fill the round
                // preview.
                if(App.shareData.NewPlayFile.FileUrl.ToLower().EndsWith(".gif"))
                {
                    XSIV.Stretch = ImageVideo.StretchType.Uniform;
                }
                else
                {
                    XSIV.Stretch = ImageVideo.StretchType.Fill;
                }                
                // Each of media1 to media4.jpg is a background for one sensor. When no sensor is
                // selected yet, the matching one becomes CurrentShowData with its own TNumber, and
                // that sensor is then sent with the background.
                if (App.shareData.NewPlayFile.FileUrl.EndsWith("media1.jpg"))
                {
                    if (App.shareData.CurrentShowData == null)
                    {
                        // CPU usage background: CpuFuZai with TNumber 5, the same pair S1Click
                        // sets.
                        App.shareData.CurrentShowData = App.shareData.CpuFuZai; App.shareData.CurrentShowData.TNumber = 5;
                    }
                    XSIV.DataType = ImageVideo.ShowType.CPU使用率;
                    if (App.shareData.NewPlayFile != null)
                    {
                        // The reading is scaled by ten and truncated to an int. A DataValue of
                        // "45.67" becomes 456.7 and is sent as 456, together with TNumber, the
                        // unit and the file name.
                        var bb = ADBFileHelper.SetBackgroundImage(App.shareData.NewPlayFile.PlayOrder, App.shareData.CurrentShowData.TNumber, (int)(Convert.ToDouble(App.shareData.CurrentShowData.DataValue)*10), App.shareData.CurrentShowData.DataUnit, App.shareData.NewPlayFile.FileUrl.Split('/')[App.shareData.NewPlayFile.FileUrl.Split('/').Length - 1]);
                        ADBFileHelper.sendData(bb);
                    }
                }
                else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media2.jpg"))
                {
                    if (App.shareData.CurrentShowData == null)
                    {
                        // CPU temperature background: CpuWenDu with TNumber 0, matching S2Click.
                        App.shareData.CurrentShowData = App.shareData.CpuWenDu; App.shareData.CurrentShowData.TNumber = 0;
                    }
                    XSIV.DataType = ImageVideo.ShowType.CPU温度;
                    if (App.shareData.NewPlayFile != null)
                    {
                        var bb = ADBFileHelper.SetBackgroundImage(App.shareData.NewPlayFile.PlayOrder, App.shareData.CurrentShowData.TNumber, (int)(Convert.ToDouble(App.shareData.CurrentShowData.DataValue) * 10), App.shareData.CurrentShowData.DataUnit, App.shareData.NewPlayFile.FileUrl.Split('/')[App.shareData.NewPlayFile.FileUrl.Split('/').Length - 1]);
                        ADBFileHelper.sendData(bb);
                    }
                }
                else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media3.jpg"))
                {
                    if (App.shareData.CurrentShowData == null)
                    {
                        // Voltage background: Voltage with TNumber 3, matching S3Click.
                        App.shareData.CurrentShowData = App.shareData.Voltage; App.shareData.CurrentShowData.TNumber = 3;
                    }
                    XSIV.DataType = ImageVideo.ShowType.CPU电压;
                    if (App.shareData.NewPlayFile != null)
                    {
                        var bb = ADBFileHelper.SetBackgroundImage(App.shareData.NewPlayFile.PlayOrder, App.shareData.CurrentShowData.TNumber, (int)(Convert.ToDouble(App.shareData.CurrentShowData.DataValue) * 10), App.shareData.CurrentShowData.DataUnit, App.shareData.NewPlayFile.FileUrl.Split('/')[App.shareData.NewPlayFile.FileUrl.Split('/').Length - 1]);
                        ADBFileHelper.sendData(bb);
                    }
                }
                else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media4.jpg"))
                {
                    if (App.shareData.CurrentShowData == null)
                    {
                        // Power background: CpuPower with TNumber 4, matching S4Click.
                        App.shareData.CurrentShowData = App.shareData.CpuPower;App.shareData.CurrentShowData.TNumber = 4;
                    }
                    XSIV.DataType = ImageVideo.ShowType.CPU功耗;
                    if (App.shareData.NewPlayFile != null)
                    {
                        var bb = ADBFileHelper.SetBackgroundImage(App.shareData.NewPlayFile.PlayOrder, App.shareData.CurrentShowData.TNumber, (int)(Convert.ToDouble(App.shareData.CurrentShowData.DataValue) * 10), App.shareData.CurrentShowData.DataUnit, App.shareData.NewPlayFile.FileUrl.Split('/')[App.shareData.NewPlayFile.FileUrl.Split('/').Length - 1]);
                        ADBFileHelper.sendData(bb);
                    }
                }
                else
                {
                    // Any other image is shown without an overlay and sent with the same
                    // SetImageVideoOrDelete command that videos use.
                    XSIV.DataType = ImageVideo.ShowType.NONE;
                    if (App.shareData.NewPlayFile != null)
                    {
                        CheckHaveFile(App.shareData.NewPlayFile);
                        var bb = ADBFileHelper.SetImageVideoOrDelete(App.shareData.NewPlayFile.PlayOrder, 31, App.shareData.NewPlayFile.FileUrl.Split('/')[App.shareData.NewPlayFile.FileUrl.Split('/').Length - 1]);
                        ADBFileHelper.sendData(bb);
                    }
                }
            }

            // Runs after every branch, so a video also receives the current sensor value and unit
            // if one is still selected.
            if (App.shareData.CurrentShowData != null)
            {
                XSIV.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                XSIV.DataUnit = App.shareData.CurrentShowData.DataUnit;
            }
        }

        /// <summary>
        /// 内容播放结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderPlayComplete(object sender, RoutedEventArgs e)
        {
            // Attached by CheckImageVideoType when a video replaces the running loop timer. When
            // the video ends, the timer starts again, and the IsEnabled check avoids restarting
            // one that is already running.
            if (!App.TimerOrderPlay.IsEnabled)
            {
                App.TimerOrderPlay.Start();
            }
        }
        /// <summary>
        /// 内容播放结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RandomPlayComplete(object sender, RoutedEventArgs e)
        {
            // Random-play counterpart of OrderPlayComplete, attached the same way.
            if (!App.TimerRandomPlay.IsEnabled)
            {
                App.TimerRandomPlay.Start();
            }
        }

        /// <summary>
        /// 推送播放文件到设备
        /// </summary>
        /// <param name="pf"></param>
        public void CheckHaveFile(PlayFile pf)
        {
            try
            {
                // The local copy is resolved against the program's folder.
                // FileUrl starts with "/", so "C:/App" + "/LocalVideo/media1.jpg" gives the full
                // path. Failures are only logged, so callers go on to send the play command either
                // way.
                string strFileName = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + pf.FileUrl;
                // On the device the file is named by the last '/' segment, so files with the same
                // name in different folders end up under one name.
                var fileName = pf.FileUrl.Split('/')[pf.FileUrl.Split('/').Length - 1];
                // Called before every play command that names a file, so the device has the file
                // when the command arrives.
                ADBHelper.PushFile(strFileName, fileName);
            }
            catch(Exception ex)
            {
                LogHelper.Error("PageXSViewModels-337:" + ex.Message);
            }
        }

        /// <summary>
        /// 切换默认设置和自定义设置
        /// </summary>
        public void ChangeFiles()
        {
            // Sends the device command for App.shareData.CurrentPlayFiles.CurrentFile. Callers run
            // it after App.InitPlayFile so it sees the reloaded list.
            try
            {
                string fileName = "";
                // URLs with '/' are split on '/', and otherwise on '\\'. "/LocalVideo/a.png" and
                // "C:\\x\\a.png" both give "a.png".
                if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Contains("/"))
                {
                    fileName = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('/')[App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('/').Length - 1];
                }
                else if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Contains("\\"))
                {
                    fileName = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('\\')[App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('\\').Length - 1];
                }
                // Default files only need the background command with the current sensor, and
                // nothing is sent when no sensor is selected. Any other type clears the labels,
                // pushes the file and sends the image or video command with 31.
                if (App.shareData.CurrentPlayFiles.CurrentFile.PlayType == "默认设置")
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        pageXSModel.MainData = App.shareData.CurrentShowData;
                        pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                        // Uses the same ten-times scaling as CheckImageVideoType: a DataValue of
                        // 12.34 is sent as 123.
                        var bb = ADBFileHelper.SetBackgroundImage(App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder, App.shareData.CurrentShowData.TNumber, (int)(Convert.ToDouble(App.shareData.CurrentShowData.DataValue) * 10), App.shareData.CurrentShowData.DataUnit, fileName);
                        ADBFileHelper.sendData(bb);
                    }
                }
                else
                {
                    pageXSModel.MainData = null; 
                    pageXSModel.SecondData = null;
                    CheckHaveFile(App.shareData.CurrentPlayFiles.CurrentFile);
                    var aa = ADBFileHelper.SetImageVideoOrDelete(App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder, 31, fileName);
                    ADBFileHelper.sendData(aa);
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
            
        }

        /// <summary>
        /// 系统初始化设置
        /// </summary>
        public void LoadConfig()
        {
            try
            {
                // IsCloseOrShowClick writes "1" or "0". Only a trimmed "1" turns the switch on.
                string a = XmlHelper.IsCloseOrShow();
                if (a.Trim() == "1")
                {
                    pageXSModel.IsCloseOrShow = true;
                }
                else
                {
                    pageXSModel.IsCloseOrShow = false;
                }
                string p = XmlHelper.PlayType();
                // Both the Chinese and the English wording are accepted. XunHuanClick and
                // RandomClick store the PlayWay name, so "循环播放" or "随机播放" set the matching switch,
                // and "关闭" leaves both off.
                if (p == "循环播放" || p== "Loop Play")
                {
                    pageXSModel.RandomPlay = false;
                    pageXSModel.LoopPlay = true;
                }
                else if (p == "随机播放" || p == "Random Play")
                {
                    pageXSModel.RandomPlay = true;
                    pageXSModel.LoopPlay = false;
                }
                else
                {
                    pageXSModel.RandomPlay = false;
                    pageXSModel.LoopPlay = false;
                }
                string s = XmlHelper.PlayMode();
                pageXSModel.PlayMode = s;
                // PlayMode decides which of the default or custom switches appears selected. Any
                // other stored text leaves both unselected.
                if (s == "默认设置" || s == "Default Setting")
                {
                    pageXSModel.MoRen = true;
                    pageXSModel.ZiDingYi = false;
                }
                else if (s == "自定义模式" || s == "Custom Mode")
                {
                    pageXSModel.MoRen = false;
                    pageXSModel.ZiDingYi = true;
                }
                else
                {
                    pageXSModel.MoRen = false;
                    pageXSModel.ZiDingYi = false;
                }
                string d = XmlHelper.PlayModeFile();
                // The custom-file list and the applied file are loaded last, so the page shows
                // what was saved to PlayFiles.xml and SysInfo.xml.
                List<string> list = XmlHelper.GetPlayFiles();
                pageXSModel.ImageList = list;
                pageXSModel.PlayModeFile = d;
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel131:" + ex.Message);
            }
        }

        /// <summary>
        /// 文件选择
        /// </summary>
        /// <param name="obj"></param>
        public void ZiDingYiClick(Object[] obj)
        {
            // Lets the user pick a file. Videos and GIFs are copied straight into LocalVideo,
            // while still images go through the PageTZ adjustment dialog. Either way the file is
            // recorded in PlayFiles.xml and previewed, but it is only applied to the device by
            // SubmitClick.
            try
            {
                // Playback is stopped before the dialog opens, so the loop cannot change the
                // preview while the user is choosing.
                App.StopLoop();
                SetVideoStop();
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.Filter = "Files|*.jpg;*.png;*.bmp;*.gif;*.avi;*.mp4;";
                fileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + "/LocalVideo/";
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.IO.FileInfo info = new System.IO.FileInfo(fileDialog.FileName);
                    long size = info.Length;
                    // The limit is 1,024,000,000 bytes, slightly under 1 GiB (1,073,741,824). A
                    // 1,050,000,000-byte file is rejected with a message and nothing is copied.
                    if (size > 1024000000)
                    {
                        // Messages use Chinese when App.Language is either Chinese name and
                        // English otherwise, the same test used throughout this class.
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            MessageBox.Show("媒体文件最大支持1GB！");
                        }
                        else
                        {
                            MessageBox.Show("Biggest support 1 GB media files！");
                        }
                        return;
                    }
                    // Lower-casing makes this check case-insensitive, unlike the "mp4"/"avi" tests
                    // in CheckImageVideoType.
                    if (fileDialog.FileName.ToLower().EndsWith(".mp4") || fileDialog.FileName.ToLower().EndsWith(".avi")|| fileDialog.FileName.ToLower().EndsWith(".gif"))
                    {
                        string extension = Path.GetExtension(fileDialog.FileName).ToLower();
                        // The copy is renamed to twelve digits from the current time plus the
                        // original extension, for example a 12-digit stamp followed by ".mp4". Two
                        // picks in the same second give the same name, and File.Copy then throws,
                        // which the catch logs.
                        string myFileName = DateTime.Now.ToString("yyMMddHHmmss") + extension;
                        var strFileNameA = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "LocalVideo/" + myFileName;
                        int? w; int? h;
                        // Width and height are nullable. A lifted comparison with null is false,
                        // so if the helper leaves them null, the size check lets the file through.
                        VideoHelper.GetMovWidthAndHeight(fileDialog.FileName, out w, out h);
                        if (w > 1920 || h > 1080)
                        {
                            if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                            {
                                MessageBox.Show("仅支持1920*1080P及以下分辨率显示！");
                            }
                            else
                            {
                                MessageBox.Show("Only support 1920*1080P and below！");
                            }
                            return;
                        }
                        File.Copy(fileDialog.FileName, strFileNameA);
                        var TwoImageVideoUrl = "/LocalVideo/" + myFileName;
                        pageXSModel.OpenFileUrl = TwoImageVideoUrl;
                        // Recording the file under "sys" and calling App.InitPlayFile puts it into
                        // the shared list, which is then copied into the page's list for display.
                        XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", TwoImageVideoUrl);
                        App.InitPlayFile();
                        pageXSModel.CurrentPlayFiles.PlayFileList = App.shareData.CurrentPlayFiles.PlayFileList;
                        ChangeFiles();
                        PlayFile pf = new PlayFile();
                        pf.FileUrl = TwoImageVideoUrl;
                        // Custom files use PlayOrder 5, as SetClick does.
                        pf.PlayOrder = 5;
                        pf.PlayType = "自定义模式";
                        // Only the page preview changes here. App.shareData.PreviewFile and
                        // NewPlayFile stay as they were until SubmitClick publishes this one.
                        pageXSModel.PreviewFile = pf;
                        XSIV.SourceUrl = TwoImageVideoUrl;
                        if (TwoImageVideoUrl.EndsWith(".mp4") || TwoImageVideoUrl.EndsWith(".avi"))
                        {
                            XSIV.ImgType = ImageVideo.ImageType.Video;
                            XSIV.DataType = ImageVideo.ShowType.NONE;
                        }
                        else
                        {
                            if (TwoImageVideoUrl.EndsWith("media1.jpg"))
                            {
                                XSIV.DataType = ImageVideo.ShowType.CPU使用率;
                            }
                            else if (TwoImageVideoUrl.EndsWith("media2.jpg"))
                            {
                                XSIV.DataType = ImageVideo.ShowType.CPU温度;
                            }
                            else if (TwoImageVideoUrl.EndsWith("media3.jpg"))
                            {
                                XSIV.DataType = ImageVideo.ShowType.CPU电压;
                            }
                            else if (TwoImageVideoUrl.EndsWith("media4.jpg"))
                            {
                                XSIV.DataType = ImageVideo.ShowType.CPU功耗;
                            }
                            else
                            {
                                XSIV.DataType = ImageVideo.ShowType.NONE;
                            }
                            XSIV.ImgType = ImageVideo.ImageType.Image;
                        }
                        // Videos and GIFs picked here keep their aspect ratio. Images that come
                        // back from PageTZ fill the preview instead.
                        XSIV.Stretch = ImageVideo.StretchType.Uniform;
                    }
                    else
                    {
                        // PageTZ receives the original path, and its ImageVideoUrl becomes the
                        // file's URL once the dialog returns true. Cancelling leaves everything
                        // unchanged.
                        PageTZ pageTZ = new PageTZ(fileDialog.FileName);
                        if (pageTZ.ShowDialog() == true)
                        {
                            // OpenFileUrl keeps the path the user picked, while the preview and
                            // PlayFiles.xml get the URL from PageTZ.
                            pageXSModel.OpenFileUrl = fileDialog.FileName;
                            string url = pageTZ.ImageVideoUrl;
                            XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", url);
                            App.InitPlayFile();
                            pageXSModel.CurrentPlayFiles.PlayFileList = App.shareData.CurrentPlayFiles.PlayFileList;
                            ChangeFiles();
                            PlayFile pf = new PlayFile();
                            pf.FileUrl = url;
                            pf.PlayOrder = 5;
                            pf.PlayType = "自定义模式";
                            pageXSModel.PreviewFile = pf;
                            XSIV.SourceUrl = url;
                            if (url.EndsWith(".mp4") || url.EndsWith(".avi"))
                            {
                                XSIV.ImgType = ImageVideo.ImageType.Video;
                                XSIV.DataType = ImageVideo.ShowType.NONE;
                            }
                            else
                            {
                                if (url.EndsWith("media1.jpg"))
                                {
                                    XSIV.DataType = ImageVideo.ShowType.CPU使用率;
                                }
                                else if (url.EndsWith("media2.jpg"))
                                {
                                    XSIV.DataType = ImageVideo.ShowType.CPU温度;
                                }
                                else if (url.EndsWith("media3.jpg"))
                                {
                                    XSIV.DataType = ImageVideo.ShowType.CPU电压;
                                }
                                else if (url.EndsWith("media4.jpg"))
                                {
                                    XSIV.DataType = ImageVideo.ShowType.CPU功耗;
                                }
                                else
                                {
                                    XSIV.DataType = ImageVideo.ShowType.NONE;
                                }
                                XSIV.ImgType = ImageVideo.ImageType.Image;
                            }
                            XSIV.Stretch = ImageVideo.StretchType.Fill;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error:PageXSViewModel164:"+ex.Message);
            }
        }

        /// <summary>
        /// 视频循环播放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyMedia_MediaEnded(object sender, RoutedEventArgs e)
        {
            //媒体播放结束后增加1毫秒的时间，目的就是为了循环播放
            ((MediaElement)sender).Position += TimeSpan.FromMilliseconds(1);
            (sender as MediaElement).Stop();
            (sender as MediaElement).Play();
        }


        /// <summary>
        /// 文件确认应用
        /// </summary>
        /// <param name="met"></param>
        public void SubmitClick(MediaElement met)
        {
            // Applies the previewed file. It needs a connected device and a PreviewFile, and
            // otherwise only shows a message.
            try
            {
                if (App.IsConnection)
                {
                    if (pageXSModel.PreviewFile != null)
                    {
                        // Publishing to NewPlayFile and PreviewFile makes the previewed file the
                        // shared current file.
                        App.shareData.NewPlayFile = App.shareData.PreviewFile = pageXSModel.PreviewFile;
                        // Default files are persisted and pushed, then the play list is reloaded.
                        // Custom files are also recorded in PlayFiles.xml and re-previewed before
                        // the reload.
                        if (pageXSModel.PreviewFile.PlayType == "默认设置")
                        {
                            pageXSModel.PlayMode = "默认设置";
                            XmlHelper.WriteInfo(strUrl, "PlayMode", "默认设置");
                            pageXSModel.PlayModeFile = pageXSModel.PreviewFile.FileUrl;
                            XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);
                            CheckHaveFile(pageXSModel.PreviewFile);
                            App.InitPlayFile();
                            ChangeFiles();
                        }
                        else
                        {
                            pageXSModel.PlayMode = "自定义模式";
                            XmlHelper.WriteInfo(strUrl, "PlayMode", "自定义模式");
                            pageXSModel.PlayModeFile = pageXSModel.PreviewFile.FileUrl;
                            XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);
                            XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);
                            // The preview is pointed at the current file of the play list as it
                            // stands before App.InitPlayFile reloads it below.
                            XSIV.SourceUrl = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl;
                            CheckImageVideoType();
                            CheckHaveFile(pageXSModel.PreviewFile);
                            App.InitPlayFile();
                            ChangeFiles();
                            // The list and applied file are re-read from XML, so the page shows
                            // what was actually stored.
                            string s = XmlHelper.PlayModeFile();
                            List<string> list = XmlHelper.GetPlayFiles();
                            pageXSModel.ImageList = list;
                            pageXSModel.PlayModeFile = s;
                        }
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            MessageBox.Show("设置成功！");
                        }
                        else
                        {
                            MessageBox.Show("Set successfully！");
                        }
                    }
                    else
                    {
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            MessageBox.Show("您未操作任何设置文件，或您的操作已超时，请重新设置！");
                        }
                        else
                        {
                            MessageBox.Show("You have not operated any setting file, or your operation has timed out. Please reset it！");
                        }
                    }
                }
                else
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("设备未连接，请检查设备连接状态！");
                    }
                    else
                    {
                        MessageBox.Show("The device is not connected. Please check the connection status of the device！");
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel332:"+ex.Message);
            }
        }

        /// <summary>
        /// 转换图片大小
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="strNewFile"></param>
        public async void ConvertImage(string strFileName, string strNewFile, int nWidth, int nHeight)
        {
            // async void: the caller continues as soon as the resize is queued on the thread pool
            // and cannot wait for the result or catch its exceptions.
            await Task.Run(() =>
            {
                return ImageHelper.ResizeImage(strNewFile, strFileName, nWidth, nHeight);
            });
        }
        /// <summary>
        /// 转换视频
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="strNewFile"></param>
        public async void ConvertVideo(string strFileName, string strNewFile)
        {
            // Same fire-and-forget pattern for video conversion.
            await Task.Run(() =>
            {
                VideoHelper.ConvertVideo(strFileName, strNewFile);
            });
        }

        /// <summary>
        /// 显示媒体文件：CPU使用率
        /// </summary>
        /// <param name="met"></param>
        public void S1Click(MediaElement met)
        {
            // Previews the CPU-usage background with the CpuFuZai sensor. S2Click to S4Click
            // follow the same steps with other files, sensors, PlayOrder and TNumber values. None
            // of them writes settings, and SubmitClick applies the choice.
            try
            {
                App.StopLoop();
                SetVideoStop();
                //恢复默认动画
                string ss = "/LocalVideo/media1.jpg";
                PlayFile pf = new PlayFile();
                pf.FileUrl = ss;
                pf.PlayOrder = 1;
                pf.PlayType = "默认设置";
                pageXSModel.PreviewFile = pf;
                XSIV.SourceUrl = pf.FileUrl;
                // Making the sensor the shared CurrentShowData means that later readings,
                // forwarded by ShareData_PropertyChanged, keep the preview value live.
                pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuFuZai;
                App.shareData.CurrentShowData.TNumber = 5;
                pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel187:" + ex.Message);
            }
        }

        /// <summary>
        /// 关闭视频播放
        /// </summary>
        public void SetVideoStop()
        {
            // Turns both playback switches off in the page, the shared list and SysInfo.xml, then
            // tells the device to stop. The two commands are built whatever the connection state,
            // but sent only when App.IsConnection is true.
            pageXSModel.LoopPlay = false;
            pageXSModel.RandomPlay = false;
            pageXSModel.PlayType = "关闭";
            App.shareData.CurrentPlayFiles.PlayModel = "关闭";
            XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
            var dd = ADBFileHelper.SetOpenOrClose(0, 38, 0);
            var ee = ADBFileHelper.SetOpenOrClose(0, 39, 0);
            if (App.IsConnection)
            {
                ADBFileHelper.sendData(dd);
                ADBFileHelper.sendData(ee);
            }
        }

        /// <summary>
        /// 显示媒体文件：CPU温度
        /// </summary>
        /// <param name="met"></param>
        public void S2Click(MediaElement met)
        {
            // CPU-temperature preview: media2.jpg, PlayOrder 2, CpuWenDu with TNumber 0.
            try
            {
                App.StopLoop();
                SetVideoStop();
                //恢复默认动画
                string ss = "/LocalVideo/media2.jpg";
                PlayFile pf = new PlayFile();
                pf.FileUrl = ss;
                pf.PlayOrder = 2;
                pf.PlayType = "默认设置";
                pageXSModel.PreviewFile = pf;
                XSIV.SourceUrl = pf.FileUrl;
                pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuWenDu;
                App.shareData.CurrentShowData.TNumber = 0;
                pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            catch (Exception ex)
            {
                LogHelper.Error("PageXSViewMode-783:"+ex.Message);
            }

        }
        /// <summary>
        /// 显示媒体文件：CPU电压
        /// </summary>
        /// <param name="met"></param>
        public void S3Click(MediaElement met)
        {
            // Voltage preview: media3.jpg, PlayOrder 3, Voltage with TNumber 3.
            try
            {
                App.StopLoop();
                SetVideoStop();
                //恢复默认动画
                string ss = "/LocalVideo/media3.jpg";
                PlayFile pf = new PlayFile();
                pf.FileUrl = ss;
                pf.PlayOrder = 3;
                pf.PlayType = "默认设置";
                pageXSModel.PreviewFile = pf;
                XSIV.SourceUrl = pf.FileUrl;
                pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.Voltage;
                App.shareData.CurrentShowData.TNumber = 3;
                pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel235:" + ex.Message);
            }
        }

        /// <summary>
        /// 显示媒体文件：CPU功耗
        /// </summary>
        /// <param name="met"></param>
        public void S4Click(MediaElement met)
        {
            // Power preview: media4.jpg, PlayOrder 4, CpuPower with TNumber 4.
            try
            {
                App.StopLoop();
                SetVideoStop();
                //恢复默认动画
                string ss = "/LocalVideo/media4.jpg";
                PlayFile pf = new PlayFile();
                pf.FileUrl = ss;
                pf.PlayOrder = 4;
                pf.PlayType = "默认设置";
                pageXSModel.PreviewFile = pf;
                XSIV.SourceUrl = pf.FileUrl;
                pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuPower;
                App.shareData.CurrentShowData.TNumber = 4;
                pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel235:" + ex.Message);
            }
        }
        /// <summary>
        /// 旋转后保持图片文件
        /// </summary>
        /// <param name="obj"></param>
        public void SetSaveClick(Object[] obj)
        {            
            // The current file is copied into a new PlayFile before anything is cleared, because
            // CurrentPlayFiles is set to null below and the restore steps need this copy. obj[0]
            // is the rotate panel and obj[1] its MediaElement.
            var oldFileUrl = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl;
            PlayFile oldpf = new PlayFile();
            oldpf.FileUrl = oldFileUrl;
            oldpf.PlayOrder = App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder;
            oldpf.PlayType = App.shareData.CurrentPlayFiles.CurrentFile.PlayType;
            try
            {
                // Rotations set SecondVideoUrl to a Temp path that starts with the program's drive
                // folder. A value still starting with "/" therefore means no rotation was made,
                // and there is nothing to save.
                if (pageXSModel.SecondVideoUrl.StartsWith("/"))
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("图片没有改动，无需保存！");
                    }
                    else
                    {
                        MessageBox.Show("The picture has not been changed, so there is no need to save it！");
                    }
                    return;
                }
                string a = System.Windows.Forms.Application.StartupPath.Replace("\\", "/");
                // The rotated file overwrites the original: "C:/App" plus "/LocalVideo/a.jpg"
                // gives "C:/App/LocalVideo/a.jpg".
                var url = a + oldFileUrl;

                ((MediaElement)obj[1]).Source = null;
                // Every binding to the file being overwritten is dropped before the copy. The
                // catch treats a failure in the copy as the file being in use.
                App.shareData.PreviewFile = pageXSModel.PreviewFile = null;
                pageXSModel.ImageList = null;
                pageXSModel.PlayModeFile = null;
                App.shareData.NewPlayFile = null;
                // CurrentPlayFiles stays null until the App.InitPlayFile call further down.
                // ChangeFiles, which reads it, runs only after that call.
                App.shareData.CurrentPlayFiles = null;

                if (pageXSModel.SecondVideoUrl.EndsWith("mp4"))
                {
                    // Blocks the UI thread for three seconds before the mp4 is copied over the
                    // original.
                    System.Threading.Thread.Sleep(3000);
                    File.Copy(pageXSModel.SecondVideoUrl, url, true);
                }
                else if (pageXSModel.SecondVideoUrl.EndsWith("avi"))
                {
                    // AVI only gets a message. The method then goes on through the same restore
                    // and "saved" steps as the other branches.
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                    }
                    else
                    {
                        MessageBox.Show("Sorry, the rotation does not support AVI！");
                    }
                }
                else
                {
                    // The rotated image is loaded with ImageMagick, copied over the original and
                    // then written again to the same path.
                    using (var newImage = new MagickImage(pageXSModel.SecondVideoUrl))
                    {
                        File.Copy(pageXSModel.SecondVideoUrl, url, true);
                        pageXSModel.PlayModeFile = oldFileUrl;
                        newImage.Write(url);
                    }
                }
                // The snapshot becomes the shared and page preview again, so every later step
                // works on the original URL, which now holds the rotated content.
                App.shareData.NewPlayFile = App.shareData.PreviewFile = pageXSModel.PreviewFile = oldpf;
                pageXSModel.PlayModeFile = pageXSModel.PreviewFile.FileUrl;
                XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);
                // The four built-in backgrounds are not added to the custom list in PlayFiles.xml,
                // and only other files are recorded there.
                if (!pageXSModel.PlayModeFile.Contains("media1.jpg") && !pageXSModel.PlayModeFile.Contains("media2.jpg") && !pageXSModel.PlayModeFile.Contains("media3.jpg") && !pageXSModel.PlayModeFile.Contains("media4.jpg"))
                {
                    XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);
                }
                XSIV.SourceUrl = oldpf.FileUrl;
                // Re-runs the normal apply path: set the preview kind and send its command, push
                // the rewritten file, reload the list and send ChangeFiles' command.
                CheckImageVideoType();
                CheckHaveFile(pageXSModel.PreviewFile);
                App.InitPlayFile();
                ChangeFiles();
                string s = XmlHelper.PlayModeFile();
                List<string> list = XmlHelper.GetPlayFiles();
                pageXSModel.ImageList = list;
                pageXSModel.PlayModeFile = s;

                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    MessageBox.Show("保存成功！");
                }
                else
                {
                    MessageBox.Show("Save successfully！");
                }
                ((Grid)obj[0]).Visibility = Visibility.Collapsed;
            }
            catch(Exception)
            {
                // On any failure the original file is restored as the preview with the same steps
                // as a success. An exception thrown by these steps is not caught here.
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    MessageBox.Show("文件被占用，请稍后再试！");
                }
                else
                {
                    MessageBox.Show("The file is occupied, please try again later！");
                }
                App.shareData.NewPlayFile = App.shareData.PreviewFile = pageXSModel.PreviewFile = oldpf;
                pageXSModel.PlayModeFile = pageXSModel.PreviewFile.FileUrl;
                XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);
                if (!pageXSModel.PlayModeFile.Contains("media1.jpg") && !pageXSModel.PlayModeFile.Contains("media2.jpg") && !pageXSModel.PlayModeFile.Contains("media3.jpg") && !pageXSModel.PlayModeFile.Contains("media4.jpg"))
                {
                    XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);
                }
                XSIV.SourceUrl = oldpf.FileUrl;
                CheckImageVideoType();
                CheckHaveFile(pageXSModel.PreviewFile);
                App.InitPlayFile();
                ChangeFiles();
                string s = XmlHelper.PlayModeFile();
                List<string> list = XmlHelper.GetPlayFiles();
                pageXSModel.ImageList = list;
                pageXSModel.PlayModeFile = s;
                ((Grid)obj[0]).Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 旋转后保持图片文件,检查是否保存
        /// </summary>
        public bool CheckSave()
        {
            // Non-interactive version of the save path that returns whether it completed. Unlike
            // SetSaveClick, it neither checks for an unrotated file nor shows the success message,
            // and it records built-in files in PlayFiles.xml too. On false, the preview fields
            // cleared at the start stay null.
            try
            {
                App.shareData.PreviewFile = pageXSModel.PreviewFile = null;
                pageXSModel.ImageList = null;
                pageXSModel.PlayModeFile = null;
                App.shareData.NewPlayFile = null;
                string a = System.Windows.Forms.Application.StartupPath.Replace("\\", "/");
                // CurrentPlayFiles is still set here because this method, unlike SetSaveClick,
                // does not clear it.
                var oldFileUrl = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl;
                var url = a + oldFileUrl;
                if (pageXSModel.SecondVideoUrl.EndsWith("mp4"))
                {
                    App.shareData.NewPlayFile = null;
                    File.Copy(pageXSModel.SecondVideoUrl, url, true);
                }
                else if (pageXSModel.SecondVideoUrl.EndsWith("avi"))
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                    }
                    else
                    {
                        MessageBox.Show("Sorry, the rotation does not support AVI！");
                    }
                }
                else
                {
                    using (var newImage = new MagickImage(pageXSModel.SecondVideoUrl))
                    {
                        File.Copy(pageXSModel.SecondVideoUrl, url, true);
                        pageXSModel.PlayModeFile = oldFileUrl;
                        newImage.Write(url);
                    }
                }
                PlayFile pf = new PlayFile();
                pf.FileUrl = oldFileUrl;
                pf.PlayOrder = App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder;
                pf.PlayType = App.shareData.CurrentPlayFiles.CurrentFile.PlayType;
                App.shareData.NewPlayFile = App.shareData.PreviewFile = pageXSModel.PreviewFile = pf;
                pageXSModel.PlayModeFile = pageXSModel.PreviewFile.FileUrl;
                XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);
                XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);
                XSIV.SourceUrl = pf.FileUrl;
                CheckImageVideoType();
                CheckHaveFile(pageXSModel.PreviewFile);
                App.InitPlayFile();
                ChangeFiles();
                string s = XmlHelper.PlayModeFile();
                List<string> list = XmlHelper.GetPlayFiles();
                pageXSModel.ImageList = list;
                pageXSModel.PlayModeFile = s;
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 旋转后取消保持图片文件
        /// </summary>
        /// <param name="grid"></param>
        public void SetCancelClick(Grid grid)
        {
            // Only hides the rotate panel. SecondVideoUrl and any Temp copies stay as they are.
            grid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 亮度调整
        /// </summary>
        /// <param name="obj"></param>
        public void SetClick(Object[] obj)
        {
            try
            {
                // Seconds since the epoch, measured in local time. TiaoZhengTimes starts from this
                // value, so later rotation folders get numbers unused by earlier sessions.
                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                long timeStamp = (long)(DateTime.Now - startTime).TotalSeconds; // 相差秒数
                TiaoZhengTimes = timeStamp;
                App.StopLoop();
                SetVideoStop();
                // The adjustment dialog opens on the file currently previewed, resolved against
                // the program's folder.
                PageTZ pageTZ = new PageTZ(System.Windows.Forms.Application.StartupPath + XSIV.SourceUrl);
                // A true result means PageTZ produced a file at ImageVideoUrl. It is recorded, the
                // list is reloaded and the file is previewed as a custom file.
                if (pageTZ.ShowDialog() == true)
                {
                    var url = pageTZ.ImageVideoUrl;
                    XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", url);
                    App.InitPlayFile();
                    pageXSModel.CurrentPlayFiles.PlayFileList = App.shareData.CurrentPlayFiles.PlayFileList;
                    ChangeFiles();
                    PlayFile pf = new PlayFile();
                    pf.FileUrl = url;
                    pf.PlayOrder = 5;
                    pf.PlayType = "自定义模式";
                    // Unlike ZiDingYiClick, this also publishes the file to App.shareData right
                    // away.
                    App.shareData.NewPlayFile = App.shareData.PreviewFile = pageXSModel.PreviewFile = pf;
                    XSIV.SourceUrl = url;
                    if (url.EndsWith(".mp4") || url.EndsWith(".avi"))
                    {
                        XSIV.ImgType = ImageVideo.ImageType.Video;
                        XSIV.DataType = ImageVideo.ShowType.NONE;
                    }
                    else
                    {
                        if (url.EndsWith("media1.jpg"))
                        {
                            XSIV.DataType = ImageVideo.ShowType.CPU使用率;
                        }
                        else if (url.EndsWith("media2.jpg"))
                        {
                            XSIV.DataType = ImageVideo.ShowType.CPU温度;
                        }
                        else if (url.EndsWith("media3.jpg"))
                        {
                            XSIV.DataType = ImageVideo.ShowType.CPU电压;
                        }
                        else if (url.EndsWith("media4.jpg"))
                        {
                            XSIV.DataType = ImageVideo.ShowType.CPU功耗;
                        }
                        else
                        {
                            XSIV.DataType = ImageVideo.ShowType.NONE;
                        }
                        XSIV.ImgType = ImageVideo.ImageType.Image;
                    }
                    // Adjusted files fill the round preview whatever their kind.
                    XSIV.Stretch = ImageVideo.StretchType.Fill;
                }
            }
            catch(Exception ex)
            {
                // Unlike most handlers, this one also shows the exception message to the user.
                LogHelper.Error(ex.StackTrace);
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 是否关闭程序时继续显示
        /// </summary>
        /// <param name="met"></param>
        public void IsCloseOrShowClick(Switch met)
        {
            try
            {
                byte[] ttt;
                string Iscs= "0";
                // The switch state is mapped to the stored text and to the device command: "1" and
                // 1 when on, "0" and 0 when off.
                if (met.IsChecked == true)
                {
                    pageXSModel.IsCloseOrShow = true;
                    Iscs = "1";
                    ttt = ADBFileHelper.SetOpenOrClose(0, 36, 1);
                }
                else
                {
                    pageXSModel.IsCloseOrShow = false;
                    Iscs = "0";
                    ttt = ADBFileHelper.SetOpenOrClose(0, 36, 0);
                }
                // The command reaches the device only when connected, but the setting is saved
                // either way and sent again only on the next toggle.
                if (App.IsConnection)
                {
                    ADBFileHelper.sendData(ttt);
                }
                XmlHelper.WriteInfo(strUrl, "IsCloseOrShow", Iscs);
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel271:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs when the preview control loads. It stores the control in XSIV for every later
        /// handler and brings it up to date with the shared play file and sensor.
        /// </summary>
        public void GridMainVideoLoad(ImageVideo met)
        {
            try
            {
                XSIV = met;
                pageXSModel.CurrentPlayFiles = App.shareData.CurrentPlayFiles;
                pageXSModel.CurrentShowData = App.shareData.CurrentShowData;
                // Sensor labels and the value overlay are shown only when the current play-list
                // file is a default background.
                if (pageXSModel.CurrentPlayFiles.CurrentFile.PlayType == "默认设置")
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        pageXSModel.MainData = App.shareData.CurrentShowData;
                        pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                        met.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                        met.DataUnit = App.shareData.CurrentShowData.DataUnit;
                    }
                }
                else
                {
                    pageXSModel.MainData = null;
                    pageXSModel.SecondData = null;
                }
                if (App.shareData.NewPlayFile != null)
                {
                    met.SourceUrl = App.shareData.NewPlayFile.FileUrl;
                    met.Stretch = ImageVideo.StretchType.Fill;
                    // A corner radius of 125 is half of the 250 by 250 size, which makes the
                    // preview round. CPUWarnValue is set to 80.
                    met.CornerRadius = 125;
                    met.MyWidth = 250;
                    met.MyHeight = 250;
                    met.CPUWarnValue = 80;

                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        met.MyLanguage = ImageVideo.AllLanguage.中文;
                    }
                    else
                    {
                        met.MyLanguage = ImageVideo.AllLanguage.英文;
                    }
                    if (App.shareData.NewPlayFile.FileUrl.EndsWith("mp4") || App.shareData.NewPlayFile.FileUrl.EndsWith("avi"))
                    {
                        met.ImgType = ImageVideo.ImageType.Video;
                        met.DataType = ImageVideo.ShowType.NONE;
                        // If App.CurrentPage is set, the video resumes at App.CurrentTimSpan. Both
                        // are then reset, so the position is restored only once.
                        if (App.CurrentPage != null && App.CurrentPage != "")
                        {
                            met.MyVideo.Position = App.CurrentTimSpan;
                            App.CurrentPage = "";
                            App.CurrentTimSpan = new TimeSpan(0, 0, 0);
                        }
                    }
                    else
                    {
                        met.ImgType = ImageVideo.ImageType.Image;
                        // Same file-to-sensor mapping as CheckImageVideoType, but without sending
                        // anything to the device.
                        if (App.shareData.NewPlayFile.FileUrl.EndsWith("media1.jpg"))
                        {
                            met.DataType = ImageVideo.ShowType.CPU使用率;
                        }
                        else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media2.jpg"))
                        {
                            met.DataType = ImageVideo.ShowType.CPU温度;
                        }
                        else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media3.jpg"))
                        {
                            met.DataType = ImageVideo.ShowType.CPU电压;
                        }
                        else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media4.jpg"))
                        {
                            met.DataType = ImageVideo.ShowType.CPU功耗;
                        }
                        else
                        {
                            met.DataType = ImageVideo.ShowType.NONE;
                        }
                    }
                    if (App.shareData.CurrentShowData != null)
                    {
                        met.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                        met.DataUnit = App.shareData.CurrentShowData.DataUnit;
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel284:"+ex.Message);
            }
        }

        /// <summary>
        /// The loop switch. Turning it on forces random off. Turning it off falls back to random if
        /// that switch is on, and to "关闭" otherwise. The resulting mode is saved, the list
        /// reloaded, the loop started and the preview kind refreshed.
        /// </summary>
        public void XunHuanClick(Switch met)
        {
            //循环播放按钮
            try
            {
                if (met.IsChecked == true)
                {
                    pageXSModel.LoopPlay = true;
                    pageXSModel.RandomPlay = false;
                    // PlayWay's enum name ToString gives "循环播放", the text LoadConfig tests for.
                    pageXSModel.PlayType = PageXSModel.PlayWay.循环播放.ToString();
                    App.shareData.CurrentPlayFiles.PlayModel = "循环播放";
                }
                else
                {
                    if (pageXSModel.RandomPlay)
                    {
                        pageXSModel.PlayType = PageXSModel.PlayWay.随机播放.ToString();
                        App.shareData.CurrentPlayFiles.PlayModel = "随机播放";
                    }
                    else
                    {
                        pageXSModel.PlayType = "关闭";
                        App.shareData.CurrentPlayFiles.PlayModel = "关闭";
                    }
                }
                XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
                App.InitPlayFile();
                // OrderStartLoop is called whichever way the switch moved.
                App.OrderStartLoop();
                CheckImageVideoType();
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel302:" + ex.Message);
            }
        }

        /// <summary>
        /// Mirror of XunHuanClick for the random switch. It calls RandomStartLoop and falls back to
        /// loop play when random is turned off.
        /// </summary>
        public void RandomClick(Switch met)
        {
            //随机播放按钮
            try
            {
                if (met.IsChecked == true)
                {
                    pageXSModel.RandomPlay = true;
                    pageXSModel.LoopPlay = false;
                    pageXSModel.PlayType = PageXSModel.PlayWay.随机播放.ToString();
                    App.shareData.CurrentPlayFiles.PlayModel = "随机播放";
                }
                else
                {
                    if (pageXSModel.LoopPlay)
                    {
                        pageXSModel.PlayType = PageXSModel.PlayWay.循环播放.ToString();
                        App.shareData.CurrentPlayFiles.PlayModel = "循环播放";
                    }
                    else
                    {
                        pageXSModel.PlayType = "关闭";
                        App.shareData.CurrentPlayFiles.PlayModel = "关闭";
                    }
                }
                XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
                App.InitPlayFile();
                App.RandomStartLoop();
                CheckImageVideoType();
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error-PageXSViewModel320:" + ex.Message);
            }
        }
        /// <summary>
        /// 中文
        /// </summary>
        public void ZhongWen()
        {
            // Sets every page label and the sensor DataName values in Chinese, then reloads the
            // play list.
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
            pageXSModel.Lb11 = "图片文件格式支持：JPG，PNG，GIF；";
            pageXSModel.Lb12 = "视频文件格式支持：AVI，MP4";
            pageXSModel.Open = "开";
            pageXSModel.Off = "关";
            pageXSModel.Lb21 = "顺时针旋转90°";
            pageXSModel.Lb22 = "逆时针旋转90°";
            pageXSModel.Lb23 = "取 消";
            pageXSModel.Lb24 = "保 存";
            pageXSModel.Lb25 = "CPU使用率";
            pageXSModel.Lb26 = "CPU温度";
            pageXSModel.Lb27 = "CPU电压";
            pageXSModel.Lb28 = "CPU功耗";
            pageXSModel.Lb29 = "恢复默认动画";
            pageXSModel.Lb30 = "（仅支持1920*1080P及以下分辨率显示）";
            // These DataName values are what SecondData shows for the selected sensor.
            App.shareData.CpuFszs.DataName = "风扇转速";
            App.shareData.CpuFuZai.DataName = "CPU使用率";
            App.shareData.CpuHxWenDu.DataName = "CPU核心温度";
            App.shareData.CpuPower.DataName = "CPU功耗";
            App.shareData.CpuSpeed.DataName = "CPU频率";
            App.shareData.CpuType.DataName = "CPU型号";
            App.shareData.CpuWenDu.DataName = "CPU温度";
            App.shareData.Memory.DataName = "内存使用率";
            App.shareData.Voltage.DataName = "CPU电压";
            App.shareData.CpuSpe.DataName = "分贝";
            App.shareData.CpuSbzs.DataName = "水泵转速";
            App.shareData.CpuJxfs.DataName = "机箱风扇";
            // The play list is reloaded after the names change.
            App.InitPlayFile();
        }
        /// <summary>
        ///  英文
        /// </summary>
        public void YingWen()
        {
            // English counterpart of ZhongWen with the same labels and sensor names.
            pageXSModel.Lb1 = "Display";
            pageXSModel.Lb2 = "OK";
            pageXSModel.Lb3 = "History";
            pageXSModel.Lb4 = "Loop";
            pageXSModel.Lb5 = "Random";
            pageXSModel.Lb6 = "Default Setting:CPU";
            pageXSModel.Lb7 = "";
            pageXSModel.Lb8 = "Adjust";
            pageXSModel.Lb9 = "Custom Mode";
            pageXSModel.Lb10 = "Notice:The maximum support for video files is 1GB.";
            pageXSModel.Lb11 = "Image format:JPG,PNG,GIF.";
            pageXSModel.Lb12 = "Video format:AVI,MP4";
            pageXSModel.Open = "On";
            pageXSModel.Off = "OFF";
            pageXSModel.Lb21 = "Clockwise rotation 90°";
            pageXSModel.Lb22 = "Counterclockwise rotation 90°";
            pageXSModel.Lb23 = "Cancel";
            pageXSModel.Lb24 = "Save";
            pageXSModel.Lb25 = "Loading";
            pageXSModel.Lb26 = "Temperature";
            pageXSModel.Lb27 = "Voltage";
            pageXSModel.Lb28 = "Power Consumption";
            pageXSModel.Lb29 = "Default Animation";
            pageXSModel.Lb30 = "（Only support 1920*1080P and below resolution display）";
            App.shareData.CpuFszs.DataName = "Fan Speed";
            App.shareData.CpuFuZai.DataName = "Load Condition";
            App.shareData.CpuHxWenDu.DataName = "CPU Core Temperature";
            App.shareData.CpuPower.DataName = "CPU Power Consumption";
            App.shareData.CpuSpeed.DataName = "CPU Frequency";
            App.shareData.CpuType.DataName = "CPU Model";
            App.shareData.CpuWenDu.DataName = "CPU Temperature";
            App.shareData.Memory.DataName = "Memory Usage";
            App.shareData.Voltage.DataName = "CPU Voltage";
            App.shareData.CpuSpe.DataName = "Ambient Noise";
            App.shareData.CpuSbzs.DataName = "Pumb Speed";
            App.shareData.CpuJxfs.DataName = "Case Fan";
            App.InitPlayFile();
        }
        /// <summary>
        /// 主界面加载
        /// </summary>
        public void MainLoad()
        {
            try
            {
                // The language is read first, because the label methods and every message test
                // App.Language.
                App.Language = XmlHelper.Language();
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    ZhongWen();
                }
                else
                {
                    YingWen();
                }            
                // Runs after the labels, so SecondData takes the sensor name in the chosen
                // language.
                if (App.shareData.CurrentShowData != null)
                {
                    pageXSModel.MainData = App.shareData.CurrentShowData;
                    pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                }
                // Switch states and file lists are loaded last from SysInfo.xml and PlayFiles.xml.
                LoadConfig();
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex.Message);
            }

        }

        public void GridSecondVideoLoad(MediaElement met)
        {

        }

        public void ImageVideoListViewLoad(object sender, RoutedEventArgs e)
        {
            ListView listView = sender as ListView;
            foreach (ItemCollection lvi in listView.Items)
            {
                int itemCollectionCount = lvi.Count;//获取ListView子项内容的行数
          
            }
        }

        #region 视频方向设置

        /// <summary>
        /// Rotates the file shown in the rotate panel by 90 degrees clockwise into a new Temp copy.
        /// Each click reads the previous copy, so turns add up: two clicks give a half turn.
        /// SetSaveClick later writes the last copy back over the original.
        /// </summary>
        public void TbShunClick(MediaElement met)
        {
            try
            {
                if (JiaoDu == 0)
                {
                    JiaoDu = 1;
                }
                else if (JiaoDu == 1)
                {

                    JiaoDu = 2;
                }
                else if (JiaoDu == 2)
                {
                    JiaoDu = 3;
                }
                else if (JiaoDu == 3)
                {
                    JiaoDu = 0;
                }

                if (met.Source != null)
                {
                    TiaoZhengTimes++;
                    string strFileName = met.Source.ToString().Replace("file:///", "");
                    // With strTempUrl "C:/App/Temp/", counter 7 and name "a.jpg", this gives
                    // "C:/App/Temp/7/a.jpg".
                    string newFile = strTempUrl + TiaoZhengTimes.ToString() + "/" + met.Source.ToString().Split('/')[met.Source.ToString().Split('/').Length - 1];
                    // Removing the file name leaves the folder "C:/App/Temp/7/", which is created
                    // if missing.
                    var dir = newFile.Replace(newFile.Split('/')[newFile.Split('/').Length - 1], "");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    if (strFileName.EndsWith("mp4"))
                    {
                        // MP4s are rotated by VideoHelper, called synchronously on the UI thread,
                        // with 1 here and 2 in TbNiClick.
                        VideoHelper.RotateVideo(met.Source.ToString(), newFile, 1);
                    }
                    else if (strFileName.EndsWith("avi"))
                    {
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                        }
                        else
                        {
                            MessageBox.Show("Sorry, the rotation does not support AVI！");
                        }
                    }
                    else
                    {
                        // ImageMagick turns still images 90 degrees clockwise and writes the
                        // result to the Temp path. Rotate(-90) in TbNiClick turns the other way.
                        var newImage = new MagickImage(strFileName);
                        newImage.Rotate(90);
                        newImage.Write(newFile);
                        newImage.Dispose();
                    }


                    // A Temp path in SecondVideoUrl is what SetSaveClick treats as a change to
                    // save.
                    pageXSModel.SecondVideoUrl = newFile;
                    pageXSModel.PlayModeFile = newFile;
                    // Clearing the source first makes the element drop the old file before it
                    // loads the new one.
                    met.Source = null;
                    met.Source = new Uri(newFile);
                    met.Stretch = Stretch.Fill;
                    met.Play();

                    // Only the built-in backgrounds also send the step in JiaoDu to the device,
                    // and only while connected.
                    if (strFileName.EndsWith("media1.jpg") || strFileName.EndsWith("media2.jpg") || strFileName.EndsWith("media3.jpg") || strFileName.EndsWith("media4.jpg"))
                    {
                        var byt = ADBFileHelper.SetOpenOrClose(0, 50, JiaoDu);
                        if (App.IsConnection)
                        {
                            ADBFileHelper.sendData(byt);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("PageXSViewMode-l986:"+ex.Message);
            }
        }

        /// <summary>
        /// 旋转视频
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="strNewFile"></param>
        public async void RotateVideo(string strFileName, string strNewFile, int direction)
        {
            // Fire-and-forget wrapper around VideoHelper.RotateVideo. TbShunClick and TbNiClick
            // call the helper directly.
            await Task.Run(() =>
            {
                VideoHelper.RotateVideo(strFileName, strNewFile, direction);
            });
        }

        /// <summary>
        /// Anticlockwise counterpart of TbShunClick. JiaoDu steps back, and the counter goes down
        /// but never below 0, so after a clockwise turn the copy lands in the previous Temp folder
        /// again.
        /// </summary>
        public void TbNiClick(MediaElement met)
        {
            try
            {
                if (JiaoDu == 0)
                {
                    JiaoDu = 3;
                }
                else if (JiaoDu == 1)
                {
                    JiaoDu = 0;
                }
                else if (JiaoDu == 2)
                {
                    JiaoDu = 1;
                }
                else if (JiaoDu == 3)
                {
                    JiaoDu = 2;
                }
                if (met.Source != null)
                {
                    TiaoZhengTimes--;
                    if (TiaoZhengTimes < 0)
                    {
                        TiaoZhengTimes = 0;
                    }
                    string strFileName = met.Source.ToString().Replace("file:///", "");
                    string newFile = strTempUrl + TiaoZhengTimes.ToString() + "/" + met.Source.ToString().Split('/')[met.Source.ToString().Split('/').Length - 1];
                    var dir = newFile.Replace(newFile.Split('/')[newFile.Split('/').Length - 1], "");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    // The extension test uses the full source URI here, and strFileName only for
                    // the built-in check below.
                    if (met.Source.ToString().EndsWith("mp4"))
                    {
                        VideoHelper.RotateVideo(met.Source.ToString(), newFile, 2);
                    }
                    else if(met.Source.ToString().EndsWith("avi"))
                    {
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                        }
                        else
                        {
                            MessageBox.Show("Sorry, the rotation does not support AVI！");
                        }
                    }
                    else
                    {
                        var newImage = new MagickImage(met.Source.ToString());
                        newImage.Rotate(-90);
                        newImage.Write(newFile);
                        newImage.Dispose();
                    }
                    pageXSModel.SecondVideoUrl = newFile;
                    met.Source = null;
                    met.Source = new Uri(newFile);
                    met.Stretch = Stretch.Fill;
                    met.Play();
                    // Scrolls the rotate panel's element into view after the new source loads.
                    met.BringIntoView();
                    if (strFileName.EndsWith("media1.jpg") || strFileName.EndsWith("media2.jpg") || strFileName.EndsWith("media3.jpg") || strFileName.EndsWith("media4.jpg"))
                    {
                        var byt = ADBFileHelper.SetOpenOrClose(0, 50, JiaoDu);
                        if (App.IsConnection)
                        {
                            ADBFileHelper.sendData(byt);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("PageXSViewMode-2036:"+ex.Message);
            }

        }

        #endregion

        /// <summary>
        /// 通过filestream来读取图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static BitmapSource LoadImage(string path)
        {
            // BitmapCacheOption.OnLoad decodes the whole image before the stream closes, so the
            // thumbnail does not keep the file open. FileShare.Read lets other readers open it at
            // the same time.
            using (var filestream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return BitmapFrame.Create(filestream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }

    }
}
