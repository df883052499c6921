/*
 * Lets the user pick a media file from a scrolling list and preview it in the myImg control, with
 * an optional readout drawn over it. Clicking a thumbnail or a list button first stops any running
 * loop through App.StopLoop and SetVideoStop. It then builds a PlayFile, stores it in
 * App.shareData and in the PageXSViewModel model, and calls CheckImageVideoType, which reads those
 * shared values to configure myImg. Files ending in media1.jpg to media4.jpg are defaults: each is
 * tied to one readout object in App.shareData and cannot be deleted, while any other path is a
 * custom file with no readout. Page_Unloaded records the video position in App when a video is
 * showing.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeRo.Model;
using SoldeRo.UserControls;
using SoldeRo.ViewModel;
using System.Windows.Controls.Primitives;
using Panuon.UI;

namespace SoldeRo.Views
{
    /// <summary>
    /// PageXS.xaml 的交互逻辑
    /// </summary>
    public partial class PageXS : Page
    {
        public PageXS()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {         
        }

        /// <summary>
        /// Deletes ImageVideoListView.SelectedItem from Xml/PlayFiles.xml under the application
        /// folder, reloads play files through App.InitPlayFile, then copies the reloaded list into
        /// the view model so the list rebinds.
        /// </summary>
        private void DeleteMenu_Click(object sender, RoutedEventArgs e)
        {
            PlayFile selectfile = (PlayFile)ImageVideoListView.SelectedItem;
            // Default files are recognized only by name suffix, so any path ending in media1.jpg
            // to media4.jpg is refused, whatever folder it sits in.
            if (selectfile.FileUrl.EndsWith("media1.jpg") ||
                selectfile.FileUrl.EndsWith("media2.jpg") ||
                selectfile.FileUrl.EndsWith("media3.jpg") ||
                selectfile.FileUrl.EndsWith("media4.jpg"))
            {
                // The message language follows App.Language after trimming; any value other than
                // the two names tested here gets the English text.
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    MessageBox.Show("默认文件不可删除！");
                }
                else
                {
                    MessageBox.Show("The default file cannot be deleted！");
                }
                
                return;
            }
            // Backslashes in the base directory become forward slashes before the relative XML
            // path is appended, so the whole path uses one separator style.
            string playfilepath = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Xml/PlayFiles.xml";
            XmlHelper.DeletePlayFileInfo(playfilepath, "sys", selectfile.FileUrl);
            // The view model list must be copied after InitPlayFile reloads App.shareData; copying
            // it earlier would leave the deleted entry on screen.
            App.InitPlayFile();
            ((PageXSViewModel)DataContext).pageXSModel.CurrentPlayFiles.PlayFileList = 
                App.shareData.CurrentPlayFiles.PlayFileList;
        }

        //滚动媒体列表
        private void BtLeft_Click(object sender, RoutedEventArgs e)
        {
            // Moves SvImage 115 units left per click; ScrollViewer coerces offsets into its
            // scrollable range, so clicks at the start stay at 0.
            SvImage.ScrollToHorizontalOffset(SvImage.HorizontalOffset - 115);
        }

        private void BtRight_Click(object sender, RoutedEventArgs e)
        {
            // Same step of 115 units to the right, coerced at the far end by ScrollViewer.
            SvImage.ScrollToHorizontalOffset(SvImage.HorizontalOffset + 115);
        }

        private void BtNewSet_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog is modal, so this handler does not return until PageTZ is closed.
            PageTZ page = new PageTZ();
            page.ShowDialog();
        }

        private void MainVideo_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stop then Play rewinds the element to the start each time it ends, which makes the
            // video loop indefinitely.
            MediaElement me = sender as MediaElement;
            me.Stop();
            me.Play();
        }


        /// <summary>
        /// Previews the clicked thumbnail, whose Tag holds the file path. Unlike btList_Click, it
        /// sets only PreviewFile and leaves App.shareData.NewPlayFile unchanged.
        /// </summary>
        private void myImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // SetVideoStop sets the play mode to "关闭", so after any preview click the completion
            // handlers below will not restart their timers.
            App.StopLoop();
            SetVideoStop();
            // Reset to Image before branching; CheckImageVideoType switches it to Video when the
            // path ends in mp4 or avi.
            myImg.ImgType = ImageVideo.ImageType.Image;
            // Branches by suffix. For example, a Tag ending in media2.jpg gets PlayOrder 2,
            // CurrentShowData = CpuWenDu with TNumber 2, and DataType CPU温度 in
            // CheckImageVideoType.
            if(((Image)sender).Tag.ToString().EndsWith("media1.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((Image)sender).Tag.ToString(),
                    PlayOrder = 1,
                    PlayType = "默认设置"
                };
                // The chained assignment stores one PlayFile instance in both App.shareData and
                // the view model, so both refer to the same object.
                App.shareData.PreviewFile = 
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuFuZai;
                // CurrentShowData and CpuFuZai are now the same reference, so this also sets
                // CpuFuZai.TNumber to 1.
                App.shareData.CurrentShowData.TNumber = 1;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
                CheckImageVideoType();
            }
            else if (((Image)sender).Tag.ToString().EndsWith("media2.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((Image)sender).Tag.ToString(),
                    PlayOrder = 2,
                    PlayType = "默认设置"
                };
                App.shareData.PreviewFile = 
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuWenDu;
                App.shareData.CurrentShowData.TNumber = 2;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            else if (((Image)sender).Tag.ToString().EndsWith("media3.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((Image)sender).Tag.ToString(),
                    PlayOrder = 3,
                    PlayType = "默认设置"
                };
                App.shareData.PreviewFile = 
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.Voltage;
                App.shareData.CurrentShowData.TNumber = 3;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            else if (((Image)sender).Tag.ToString().EndsWith("media4.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((Image)sender).Tag.ToString(),
                    PlayOrder = 4,
                    PlayType = "默认设置"
                };
                App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuPower;
                App.shareData.CurrentShowData.TNumber = 4;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            else
            {
                // A custom file gets PlayOrder 5 and PlayType "自定义模式". CurrentShowData is set to
                // null so CheckImageVideoType leaves the readout value untouched.
                string fileName = ((Image)sender).Tag.ToString();
                ((PageXSViewModel)DataContext).pageXSModel.PlayModeFile = fileName;
                PlayFile file = new PlayFile()
                {
                    FileUrl = fileName,
                    PlayOrder = 5,
                    PlayType = "自定义模式"
                };
                App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = fileName;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = null;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = null;
                CheckImageVideoType();
            }
        }

        /// <summary>
        /// Turns off loop and random playback. It clears the view model flags, sets PlayType and
        /// CurrentPlayFiles.PlayModel to "关闭", and persists PlayType in Xml/SysInfo.xml.
        /// </summary>
        public void SetVideoStop()
        {
            #region 设置视频循环播放为Flase
            string path = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Xml/SysInfo.xml";
            ((PageXSViewModel)DataContext).pageXSModel.LoopPlay = false;
            ((PageXSViewModel)DataContext).pageXSModel.RandomPlay = false;
            ((PageXSViewModel)DataContext).pageXSModel.PlayType = "关闭";
            App.shareData.CurrentPlayFiles.PlayModel = "关闭";
            XmlHelper.WriteInfo(path, "PlayType", ((PageXSViewModel)DataContext).pageXSModel.PlayType);
            // Both commands are built on every call but are sent only while App.IsConnection is
            // true.
            byte[] openOrCloseD = ADBFileHelper.SetOpenOrClose(0, 38, 0);
            byte[] openOrClosePictureD = ADBFileHelper.SetOpenOrClose(0, 39, 0);
            //下位机“顺序”、“随机”播放控件设置
            if (App.IsConnection)
            {
                ADBFileHelper.sendData(openOrCloseD);
                ADBFileHelper.sendData(openOrClosePictureD);
            }
            #endregion
        }

        /// <summary>
        /// Configures myImg only from App.shareData.PreviewFile and CurrentShowData, so callers
        /// must assign both before calling it.
        /// </summary>
        public void CheckImageVideoType()
        {
            // Video detection compares the exact suffix "mp4" or "avi" as written, so "clip.MP4"
            // takes the image branch; only the gif test below lowercases the path first.
            if (App.shareData.PreviewFile.FileUrl.EndsWith("mp4") || App.shareData.PreviewFile.FileUrl.EndsWith("avi"))
            {
                myImg.ImgType = ImageVideo.ImageType.Video;
                myImg.DataType = ImageVideo.ShowType.NONE;
                myImg.Stretch = ImageVideo.StretchType.Uniform;
                // When a timer loop is running, the timer is stopped and the matching completion
                // handler takes over, so the next step comes when the video ends rather than on a
                // tick. Removing before adding keeps exactly one subscription across repeated
                // videos.
                if (App.TimerOrderPlay.IsEnabled)
                {
                    App.TimerOrderPlay.Stop();
                    myImg.PlayComplete -= OrderPlayComplete;
                    myImg.PlayComplete += OrderPlayComplete;
                }
                if (App.TimerRandomPlay.IsEnabled)
                {
                    App.TimerRandomPlay.Stop();
                    myImg.PlayComplete -= RandomPlayComplete;
                    myImg.PlayComplete += RandomPlayComplete;
                }
            }
            else
            {
                myImg.ImgType = ImageVideo.ImageType.Image;
                // GIFs keep their aspect ratio with Uniform; other images fill the control with
                // Fill.
                if (App.shareData.PreviewFile.FileUrl.ToLower().EndsWith(".gif"))
                {
                    myImg.Stretch = ImageVideo.StretchType.Uniform;
                }
                else
                {
                    myImg.Stretch = ImageVideo.StretchType.Fill;
                }
                // Each default file selects its own overlay type; any other image gets NONE and
                // shows no readout.
                if (App.shareData.PreviewFile.FileUrl.EndsWith("media1.jpg"))
                {
                    myImg.DataType = ImageVideo.ShowType.CPU使用率;
                }
                else if (App.shareData.PreviewFile.FileUrl.EndsWith("media2.jpg"))
                {
                    myImg.DataType = ImageVideo.ShowType.CPU温度;
                }
                else if (App.shareData.PreviewFile.FileUrl.EndsWith("media3.jpg"))
                {
                    myImg.DataType = ImageVideo.ShowType.CPU电压;
                }
                else if (App.shareData.PreviewFile.FileUrl.EndsWith("media4.jpg"))
                {
                    myImg.DataType = ImageVideo.ShowType.CPU功耗;
                }
                else
                {
                    myImg.DataType = ImageVideo.ShowType.NONE;
                }
            }
            // Skipped when no readout is selected, as with custom files, or it has no value yet.
            if (App.shareData.CurrentShowData != null && !string.IsNullOrEmpty(App.shareData.CurrentShowData.DataValue))
            {
                myImg.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                myImg.DataUnit = App.shareData.CurrentShowData.DataUnit;
            }
        }

        /// <summary>
        /// Starts the timer only if it is stopped and its play mode is still chosen, so a second
        /// PlayComplete does not restart it.
        /// </summary>
        private void OrderPlayComplete(object sender, RoutedEventArgs e)
        {
            if (!App.TimerOrderPlay.IsEnabled && App.shareData.CurrentPlayFiles.PlayModel == "循环播放")
            {
                App.TimerOrderPlay.Start();
            }
        }
        /// <summary>
        /// Counterpart of OrderPlayComplete for the random timer; it restarts only while PlayModel
        /// is "随机播放".
        /// </summary>
        private void RandomPlayComplete(object sender, RoutedEventArgs e)
        {
            if (!App.TimerRandomPlay.IsEnabled && App.shareData.CurrentPlayFiles.PlayModel == "随机播放")
            {
                App.TimerRandomPlay.Start();
            }
        }

        /// <summary>
        /// Follows the same steps as myImg_MouseLeftButtonUp, but reads the path from a PUButton's
        /// Tag and also sets App.shareData.NewPlayFile.
        /// </summary>
        private void btList_Click(object sender, RoutedEventArgs e)
        {
            App.StopLoop();
            SetVideoStop();
            myImg.ImgType = ImageVideo.ImageType.Image;
            if (((PUButton)sender).Tag.ToString().EndsWith("media1.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((PUButton)sender).Tag.ToString(),
                    PlayOrder = 1,
                    PlayType = "默认设置"
                };
                // A list button both previews the file and makes it the new play file.
                App.shareData.NewPlayFile = App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuFuZai;
                App.shareData.CurrentShowData.TNumber = 1;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                // CheckImageVideoType runs last so it sees both the PreviewFile and the
                // CurrentShowData assigned above. It reads those shared values, not this method's
                // locals.
                CheckImageVideoType();
            }
            else if (((PUButton)sender).Tag.ToString().EndsWith("media2.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((PUButton)sender).Tag.ToString(),
                    PlayOrder = 2,
                    PlayType = "默认设置"
                };
                App.shareData.NewPlayFile = App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuWenDu;
                App.shareData.CurrentShowData.TNumber = 2;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            else if (((PUButton)sender).Tag.ToString().EndsWith("media3.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((PUButton)sender).Tag.ToString(),
                    PlayOrder = 3,
                    PlayType = "默认设置"
                };
                App.shareData.NewPlayFile = App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.Voltage;
                App.shareData.CurrentShowData.TNumber = 3;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            else if (((PUButton)sender).Tag.ToString().EndsWith("media4.jpg"))
            {
                PlayFile file = new PlayFile()
                {
                    FileUrl = ((PUButton)sender).Tag.ToString(),
                    PlayOrder = 4,
                    PlayType = "默认设置"
                };
                App.shareData.NewPlayFile = App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = file.FileUrl;
                ((PageXSViewModel)DataContext).pageXSModel.MainData = App.shareData.CurrentShowData = App.shareData.CpuPower;
                App.shareData.CurrentShowData.TNumber = 4;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = App.shareData.CurrentShowData.DataName;
                CheckImageVideoType();
            }
            else
            {
                // A custom file also becomes PlayModeFile and the new play file, with no readout,
                // as in the thumbnail handler.
                string fileName = ((PUButton)sender).Tag.ToString();
                ((PageXSViewModel)DataContext).pageXSModel.PlayModeFile = fileName;
                PlayFile file = new PlayFile()
                {
                    FileUrl = fileName,
                    PlayOrder = 5,
                    PlayType = "自定义模式"
                };
                App.shareData.NewPlayFile = App.shareData.PreviewFile =
                    ((PageXSViewModel)DataContext).pageXSModel.PreviewFile = file;
                myImg.SourceUrl = fileName;
                ((PageXSViewModel)DataContext).pageXSModel.MainData =
                    App.shareData.CurrentShowData = null;
                ((PageXSViewModel)DataContext).pageXSModel.SecondData = null;
                CheckImageVideoType();
            }

        }
        //删除菜单
        private void btList_Loaded(object sender, RoutedEventArgs e)
        {
            // Each list button gets its own ContextMenu when it loads. Its single item routes to
            // DeleteMenu_Click, which acts on ImageVideoListView.SelectedItem rather than on this
            // button.
            ContextMenu cm = new ContextMenu();
            MenuItem mi1 = new MenuItem();
            mi1.Header = "删除";
            mi1.Click += DeleteMenu_Click;
            cm.Items.Add(mi1);
            ((PUButton)sender).ContextMenu = cm;
        }

        /// <summary>
        /// When the source is a video, stores the page name and myImg.MyVideo.Position in
        /// App.CurrentPage and App.CurrentTimSpan; for images both are left as they were.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // This test includes the dot, as in ".mp4", unlike the suffix check in
            // CheckImageVideoType.
            if (myImg.SourceUrl.EndsWith(".mp4") || myImg.SourceUrl.EndsWith(".avi"))
            {
                App.CurrentPage = "PageXS";
                App.CurrentTimSpan = myImg.MyVideo.Position;
            }
        }

    }
}
