/*
 * Lets the user preview an image or video, crop or rotate it, and hand the resulting path back
 * from a modal dialog. The constructor copies the picked file into the LocalVideo folder under a
 * timestamp name and points myImg at it. A committed crop writes a new PNG into LocalVideo, and a
 * rotation writes a new file into a numbered Temp subfolder. Both then repoint myImg.SourceUrl at
 * the new file, so SourceUrl is the state every edit reads and replaces, and edits build on one
 * another. Save returns the current SourceUrl through ImageVideoUrl and DialogResult, while a
 * handler on App.shareData keeps the overlay value current until the window closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SoldeRo.ImageDealer;
using GalaSoft.MvvmLight.Messaging;
using ImageMagick;
using SoldeRo.UserControls;

namespace SoldeRo.Views
{
    /// <summary>
    /// PageTZ.xaml 的交互逻辑
    /// </summary>
    public partial class PageTZ : Window
    {
        /// <summary>
        /// Holds the latest crop result raised by myImageDealer's OnCutImaging event. It stays null
        /// until that event has fired, and TbOk_Click reads its Bitmap.
        /// </summary>
        ImageDealer.CutImgInfo cutImgInfo;

        /// <summary>
        /// Kept in the range 0 to 3. A clockwise click adds one and a counter-clockwise click
        /// subtracts one, each wrapping around (3 to 0, 0 to 3).
        /// </summary>
        public int JiaoDu = 0;

        /// <summary>
        /// Numbers the Temp subfolder a rotation writes into. Clockwise clicks increment it before
        /// the path is built, counter-clockwise clicks decrement it, and a value below zero becomes
        /// 100.
        /// </summary>
        public long TiaoZhengTimes = 0;

        /// <summary>
        /// Backslashes are turned into forward slashes so the rotate handlers can split the full
        /// output path on '/' alone.
        /// </summary>
        string strTempUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Temp/";

        /// <summary>
        /// Set only by the Save button, to a path relative to the program folder such as
        /// /LocalVideo/name or /Temp/n/name.
        /// </summary>
        public string ImageVideoUrl;

        /// <summary>
        /// Builds the UI only: no file is copied and no share-data handler is attached.
        /// </summary>
        public PageTZ()
        {
            InitializeComponent();
        }

        public PageTZ(string ShowFileName)
        {
            try
            {
                //注册属性事件
                App.shareData.PropertyChanged += ShareData_PropertyChanged;
                // Removing the handler on close detaches this window from the shared App.shareData
                // object, so it stops receiving updates once closed.
                Closed += (sender, e) => App.shareData.PropertyChanged -= ShareData_PropertyChanged;

                InitializeComponent();

                // The copy keeps this lower-cased extension, so every later EndsWith test on
                // SourceUrl sees lower case whatever the picked file used.
                string strExtensionName = Path.GetExtension(ShowFileName).ToLower();

                // Gives a 12-digit second-resolution name plus the extension, so two files copied
                // in within the same second get the same name.
                string strFileName = DateTime.Now.ToString("yyMMddHHmmss") + strExtensionName;

                string strLocalVideoUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "LocalVideo/" + strFileName;

                // File.Copy without an overwrite flag throws if that name already exists or the
                // LocalVideo folder is missing. The catch below then only logs, and the remaining
                // setup is skipped.
                File.Copy(ShowFileName, strLocalVideoUrl);

                // Kept relative with a leading slash so it can be appended to the program folder
                // when a file path is needed.
                myImg.SourceUrl = "/LocalVideo/" + strFileName;

                // Only these two extensions count as video. Everything else is shown as an image
                // that may carry a data overlay.
                if (strExtensionName.EndsWith(".mp4") ||
                    strExtensionName.EndsWith(".avi"))
                {
                    myImg.ImgType = ImageVideo.ImageType.Video;
                    myImg.DataType = ImageVideo.ShowType.NONE;
                }
                else
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        myImg.MyLanguage = ImageVideo.AllLanguage.中文;
                    }
                    else
                    {
                        myImg.MyLanguage = ImageVideo.AllLanguage.英文;
                    }

                    // Tests the original file name, so only files ending in media1.jpg, media2.jpg
                    // or media3.jpg get one of the three data display types.
                    if (ShowFileName.EndsWith("media1.jpg"))
                    {
                        myImg.DataType = ImageVideo.ShowType.CPU使用率;
                    }
                    else if (ShowFileName.EndsWith("media2.jpg"))
                    {
                        myImg.DataType = ImageVideo.ShowType.CPU温度;
                    }
                    else if (ShowFileName.EndsWith("media3.jpg"))
                    {
                        myImg.DataType = ImageVideo.ShowType.CPU电压;
                    }
                    else
                    {
                        myImg.DataType = ImageVideo.ShowType.NONE;
                    }

                    myImg.ImgType = ImageVideo.ImageType.Image;
                }

                myImg.Stretch = ImageVideo.StretchType.Fill;

                if (App.shareData.CurrentShowData != null)
                {
                    myImg.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);

                    myImg.DataUnit = App.shareData.CurrentShowData.DataUnit;
                }


                // For still images, gif included, the crop tool is shown and loaded at once, so
                // cropping can start without pressing the crop button.
                if (myImg.SourceUrl.EndsWith(".jpg") ||
                    myImg.SourceUrl.EndsWith(".png") ||
                    myImg.SourceUrl.EndsWith(".bmp") ||
                    myImg.SourceUrl.EndsWith(".gif"))
                {
                    myImageDealer.Visibility = Visibility.Visible;

                    // StartupPath has no trailing separator, so appending the slash-led SourceUrl
                    // yields an absolute file path.
                    BitmapImage image = new BitmapImage(new Uri(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl, UriKind.Absolute));
                    myImageDealer.BitSource = image;
                    myImageDealer.OnCutImaging += MyImageDealer_OnCutImaging;
                }
            }
            catch (Exception ex)
            {
                // Any failure leaves the window open with whatever had been set before the throw.
                LogHelper.Error(ex.StackTrace);
            }
        }

        //属性变更事件
        private void ShareData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only these three property names trigger a refresh. The value is re-read from
                // CurrentShowData rather than from the property that changed.
                if (e.PropertyName == "CpuWenDu" || e.PropertyName == "Voltage" || e.PropertyName == "CpuFuZai")
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        myImg.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// Applies captions for the chosen language and sets MyLanguage again, which also covers
        /// videos, for which the constructor does not set it.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    ZhongWen();
                    myImg.MyLanguage = ImageVideo.AllLanguage.中文;
                }
                else
                {
                    YingWen();
                    myImg.MyLanguage = ImageVideo.AllLanguage.英文;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }


        /// <summary>
        /// Hands back SourceUrl as it stands after every crop and rotation. Setting DialogResult
        /// throws when the window was not opened with ShowDialog, and the empty catch swallows
        /// that, leaving the window open.
        /// </summary>
        private void BtSaveSZ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ImageVideoUrl = myImg.SourceUrl;

                // Setting DialogResult closes a window shown with ShowDialog and returns this
                // value to the caller: false when no file could be copied in.
                this.DialogResult = !string.IsNullOrEmpty(ImageVideoUrl);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Closes the dialog with false. The files already written into LocalVideo or Temp are not
        /// removed here.
        /// </summary>
        private void BtCancelSZ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the two buttons and five tool buttons to Chinese text. YingWen sets the same seven
        /// controls in English, so the two lists must change together.
        /// </summary>
        private void ZhongWen()
        {
            BtCancelSZ.Content = "取 消";
            BtSaveSZ.Content = "保 存";

            TbCaiJian.ToolTip = "裁剪";
            TbCancel.ToolTip = "取消裁剪";
            TbOk.ToolTip = "完成裁剪";
            TbShun.ToolTip = "顺时针旋转90度";
            TbNi.ToolTip = "逆时针旋转90度";
        }
        private void YingWen()
        {
            BtCancelSZ.Content = "Cancel";
            BtSaveSZ.Content = "Save";

            TbCaiJian.ToolTip = "Cut";
            TbCancel.ToolTip = "Cancel Cut";
            TbOk.ToolTip = "Finish Cut";
            TbShun.ToolTip = "Rotate 90°CW";
            TbNi.ToolTip = "Rotate 90°CCW";
        }

        /// <summary>
        /// Reloads the crop tool from the current SourceUrl, so a crop starts from the image as
        /// already rotated or cropped. Other types get a message instead.
        /// </summary>
        private void TbCaiJian_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (myImg.SourceUrl.EndsWith(".jpg") ||
                        myImg.SourceUrl.EndsWith(".png") ||
                        myImg.SourceUrl.EndsWith(".bmp") ||
                        myImg.SourceUrl.EndsWith(".gif"))
                {
                    myImageDealer.Visibility = Visibility.Visible;

                    BitmapImage image = new BitmapImage(new Uri(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl, UriKind.Absolute));
                    myImageDealer.BitSource = image;
                    // Each press adds another subscription. With several subscriptions the handler
                    // runs once per subscription, and each run only overwrites cutImgInfo.
                    myImageDealer.OnCutImaging += MyImageDealer_OnCutImaging;
                }
                else
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("该文件格式不支持裁剪");
                    }
                    else
                    {
                        MessageBox.Show("The file does not support cropping！");
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Keeps only the most recent crop. The result arrives as the event's OriginalSource.
        /// </summary>
        private void MyImageDealer_OnCutImaging(object sender, RoutedEventArgs e)
        {
            cutImgInfo = (ImageDealer.CutImgInfo)(e.OriginalSource);
        }

        /// <summary>
        /// Commits a crop only while the crop tool is visible and the file is jpg, png or bmp. Gif
        /// passes TbCaiJian_Click's check but is refused here.
        /// </summary>
        private void TbOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The three edit buttons are re-enabled before any check, so they end up enabled
                // on the refusal paths too.
                TbShun.IsEnabled = true;
                TbNi.IsEnabled = true;
                TbCaiJian.IsEnabled = true;
                if (myImageDealer.Visibility == Visibility.Visible)
                {
                    if (myImg.SourceUrl.EndsWith(".jpg") || myImg.SourceUrl.EndsWith(".png") || myImg.SourceUrl.EndsWith(".bmp"))
                    {
                        myImageDealer.Visibility = Visibility.Hidden;

                        // Always a .png because PngBitmapEncoder writes the frame. After a crop,
                        // later type checks therefore see png whatever the source was.
                        string newFileName = DateTime.Now.ToString("yyMMddHHmmss") + ".png";

                        string strLocalVideoUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "/LocalVideo/" + newFileName;

                        // FileMode.Create overwrites an existing file of the same name, such as
                        // one from a second crop in the same second.
                        using (FileStream stream = new FileStream(strLocalVideoUrl, FileMode.Create))
                        {
                            BitmapEncoder encoder = new PngBitmapEncoder();
                            encoder.Frames.Add(BitmapFrame.Create(cutImgInfo.Bitmap));
                            encoder.Save(stream);

                        }

                        myImg.SourceUrl = "/LocalVideo/" + newFileName;
                        myImg.ImgType = ImageVideo.ImageType.Image;
                    }
                    else
                    {
                        if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                        {
                            MessageBox.Show("该文件格式不支持裁剪");
                        }
                        else
                        {
                            MessageBox.Show("The file does not support cropping！");
                        }

                        myImageDealer.Visibility = Visibility.Hidden;
                        return;
                    }
                }
                else
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("未对文件进行裁剪");
                    }
                    else
                    {
                        MessageBox.Show("The file was not cropped！");
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Rotates the current file 90 degrees clockwise into Temp/&lt;counter&gt;/ under the same
        /// file name, then points SourceUrl at the new copy so the next edit starts from it.
        /// </summary>
        private void TbShun_Click(object sender, RoutedEventArgs e)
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

                // Incremented before the paths are built. With SourceUrl /LocalVideo/a.png and the
                // counter at 0, the output is Temp/1/a.png.
                TiaoZhengTimes += 1;

                // The file name is the last '/' segment of SourceUrl.
                string newFileNameEx = strTempUrl + TiaoZhengTimes.ToString() + "/" + myImg.SourceUrl.ToString().Split('/')[myImg.SourceUrl.ToString().Split('/').Length - 1];

                string TempFileUrl = "/Temp/" + TiaoZhengTimes.ToString() + "/" + myImg.SourceUrl.ToString().Split('/')[myImg.SourceUrl.ToString().Split('/').Length - 1];

                // Removing the file name leaves the folder, for example .../Temp/1/ from
                // .../Temp/1/a.png.
                string directory = newFileNameEx.Replace(newFileNameEx.Split('/')[newFileNameEx.Split('/').Length - 1], "");

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // These checks match the suffix without its dot.
                if (myImg.SourceUrl.EndsWith("mp4"))
                {
                    VideoHelper.RotateVideo(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl.ToString(), newFileNameEx, 1);
                }
                else if (myImg.SourceUrl.EndsWith("avi"))
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                    }
                    else
                    {
                        MessageBox.Show("Sorry, the rotation does not support AVI！");
                    }
                    // Returning here comes after the folder was created and after JiaoDu and the
                    // counter were already advanced.
                    return;
                }
                else if (myImg.SourceUrl.EndsWith("gif"))
                {
                    MagickImageCollection Collection = new MagickImageCollection(new FileInfo(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl));
                    // Coalesce turns each GIF frame into a full image, so rotating frames one by
                    // one keeps every frame complete.
                    Collection.Coalesce();

                    foreach (MagickImage image in Collection)
                    {
                        image.Rotate(90);
                    }

                    Collection.Write(newFileNameEx);
                    Collection.Dispose();
                }
                else
                {
                    // SourceUrl starts with "/", so it is appended to the program's folder, where
                    // the writes under BaseDirectory land too.
                    MagickImage image = new MagickImage(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl);
                    image.Rotate(90);
                    image.Write(newFileNameEx);
                    image.Dispose();
                }

                // Reached only after the write succeeded. An exception above leaves SourceUrl on
                // the previous file.
                myImg.SourceUrl = TempFileUrl;
                if (myImg.SourceUrl.EndsWith(".mp4") || myImg.SourceUrl.EndsWith(".avi"))
                {
                    myImg.ImgType = ImageVideo.ImageType.Video;
                }
                else
                {
                    myImg.ImgType = ImageVideo.ImageType.Image;
                }
                myImg.Stretch = ImageVideo.StretchType.Fill;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Mirrors TbShun_Click with a -90 degree rotation, but it decrements the counter, so its
        /// output folder number can equal one an earlier clockwise click wrote.
        /// </summary>
        private void TbNi_Click(object sender, RoutedEventArgs e)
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

                TiaoZhengTimes -= 1;

                if (TiaoZhengTimes < 0)
                {
                    // Starting from 0, a counter-clockwise click goes to -1, which becomes 100, so
                    // the output lands in Temp/100/.
                    TiaoZhengTimes = 100;
                }

                string NewFileNameEx = strTempUrl + TiaoZhengTimes.ToString() + "/" + myImg.SourceUrl.ToString().Split('/')[myImg.SourceUrl.ToString().Split('/').Length - 1];

                string TempFileUrl = "/Temp/" + TiaoZhengTimes.ToString() + "/" + myImg.SourceUrl.ToString().Split('/')[myImg.SourceUrl.ToString().Split('/').Length - 1];

                string directory = NewFileNameEx.Replace(NewFileNameEx.Split('/')[NewFileNameEx.Split('/').Length - 1], "");

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                if (myImg.SourceUrl.ToString().EndsWith("mp4"))
                {
                    // Passes 2 where TbShun_Click passes 1.
                    VideoHelper.RotateVideo(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl.ToString(), NewFileNameEx, 2);
                }
                else if (myImg.SourceUrl.ToString().EndsWith("avi"))
                {
                    if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                    {
                        MessageBox.Show("对不起，旋转功能不支持AVI格式！");
                    }
                    else
                    {
                        MessageBox.Show("Sorry, the rotation does not support AVI！");
                    }
                    return;
                }
                else if (myImg.SourceUrl.EndsWith("gif"))
                {
                    MagickImageCollection Collection = new MagickImageCollection(new FileInfo(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl));
                    Collection.Coalesce();

                    foreach (MagickImage image in Collection)
                    {
                        image.Rotate(-90);
                    }

                    Collection.Write(NewFileNameEx);
                    Collection.Dispose();
                }
                else
                {
                    MagickImage image = new MagickImage(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl);
                    image.Rotate(-90);
                    image.Write(NewFileNameEx);
                    image.Dispose();
                }

                myImg.SourceUrl = TempFileUrl;
                if (myImg.SourceUrl.EndsWith(".mp4") || myImg.SourceUrl.EndsWith(".avi"))
                {
                    myImg.ImgType = ImageVideo.ImageType.Video;
                }
                else
                {
                    myImg.ImgType = ImageVideo.ImageType.Image;
                }
                myImg.Stretch = ImageVideo.StretchType.Fill;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Hides the crop tool without touching SourceUrl or cutImgInfo. A later OK then shows the
        /// not-cropped message, because it checks the tool's visibility.
        /// </summary>
        private void TbCancel_Click(object sender, RoutedEventArgs e)
        {
            myImageDealer.Visibility = Visibility.Hidden;
            TbCaiJian.IsEnabled = true;
            TbShun.IsEnabled = true;
            TbNi.IsEnabled = true;
        }
    }
}
