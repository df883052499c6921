/*
 * Shows live CPU readings on a hardware page, draws three rolling line charts (CPU temperature,
 * core temperature and load), and drives an ImageVideo preview and a connected device's small
 * screen whenever the play file changes. The constructor subscribes to App.shareData change
 * notifications, copies the readings into pageYJModel and wires the commands that the view fires
 * when its parts load. The three chart commands each create a point series once, pre-fill it with
 * zeros and start a one-second DispatcherTimer that appends the latest reading. GridMainVideoLoad
 * stores the preview control in YJIV, which the change handler and CheckImageVideoType later
 * update. A NewPlayFile change reconfigures that control and, when a device is connected, pushes
 * the file and sends a command packet through ChangeFiles.
 */
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SoldeRo.Model;
using SoldeRo.UserControls;

namespace SoldeRo.ViewModel
{
    /// <summary>
    /// Most state lives in App.shareData and is shared with the rest of the program, so handlers
    /// here may run while other code changes the same objects.
    /// </summary>
    public class PageYJViewModel : ViewModelBase
    {
        /// <summary>
        /// The object the view binds to, filled from App.shareData by GetData and updated by the
        /// handlers below; the tick handlers read their chart values from it.
        /// </summary>
        public PageYJModel pageYJModel { get; set; }
        public ICommand WenDuLoadCommand { get; set; }
        public ICommand HeXinWenDuLoadCommand { get; set; }
        public ICommand FuZaiLoadCommand { get; set; }
        public ICommand GridMainVideoLoadCommand { get; set; }
        public ICommand MainLoadCommand { get; set; }

        /// <summary>
        /// Point series behind the temperature chart, created by the first WenDuLoad call and
        /// extended by Timer1_Tick; it stays null until that first load.
        /// </summary>
        public CpuTemperature cpuTemperature;
        /// <summary>
        /// Point series behind the core temperature chart, created by the first HeXinWenDuLoad call
        /// and extended by Timer2_Tick.
        /// </summary>
        public CpuHXTemperature cpuHXTemperature;
        /// <summary>
        /// Point series behind the load chart, created by the first FuZaiLoad call and extended by
        /// Timer3_Tick.
        /// </summary>
        public CpuLoadData cpuLoadData;
        //秒数器
        private System.Timers.Timer timer = new System.Timers.Timer();
        //定义数据源
        ObservableDataSource<Point> dataSource1 = new ObservableDataSource<Point>();
        ObservableDataSource<Point> dataSource2 = new ObservableDataSource<Point>();
        ObservableDataSource<Point> dataSource3 = new ObservableDataSource<Point>();
        //定义计时器
        System.Windows.Threading.DispatcherTimer timer1 = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Threading.DispatcherTimer timer2 = new System.Windows.Threading.DispatcherTimer();
        System.Windows.Threading.DispatcherTimer timer3 = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Each counter starts at the configured curve length and has two jobs: it is the x value
        /// of the next appended point, and while it still equals the curve length the matching
        /// chart has not started. With a length of 180, points 0 to 179 are pre-filled, the first
        /// tick adds x = 180 and the counter becomes 181.
        /// </summary>
        int currentSecond1 = Convert.ToInt32(XmlHelper.GetCurveTime());
        int currentSecond2 = Convert.ToInt32(XmlHelper.GetCurveTime());
        int currentSecond3 = Convert.ToInt32(XmlHelper.GetCurveTime());

        /// <summary>
        /// The handler is subscribed before anything else so that the later calls in this
        /// constructor already reach it.
        /// </summary>
        public PageYJViewModel()
        {
            try
            {
                App.shareData.PropertyChanged += ShareData_PropertyChanged;
                pageYJModel = new PageYJModel();
                GetData();
                WenDuLoadCommand = new RelayCommand<object[]>(WenDuLoad);
                HeXinWenDuLoadCommand = new RelayCommand<object[]>(HeXinWenDuLoad);
                FuZaiLoadCommand = new RelayCommand<object[]>(FuZaiLoad);
                GridMainVideoLoadCommand = new RelayCommand<ImageVideo>(GridMainVideoLoad);
                MainLoadCommand = new RelayCommand(MainLoad);
                // Assigning NewPlayFile to itself sends the current value through the setter
                // again; any change notification it raises reaches ShareData_PropertyChanged,
                // which is already subscribed.
                App.shareData.NewPlayFile = App.shareData.NewPlayFile;
            }
            catch (Exception ex)
            {
                // An exception here is only logged, so any command not yet assigned stays null and
                // its control does nothing.
                LogHelper.Error("硬件窗体初始化发送错误PageYJViewModel.cs127：" + ex.Message);
            }
        }

        /// <summary>
        /// Reacts to two kinds of shared-data change: a reading change refreshes the overlay value
        /// on the preview control, and a play file change reconfigures the preview and the device
        /// screen.
        /// </summary>
        private void ShareData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Any of these four readings refreshes the overlay with CurrentShowData, not with
                // the reading that changed, because the overlay always shows the selected data
                // item.
                if (e.PropertyName == "CpuWenDu" || e.PropertyName == "Voltage" || e.PropertyName == "CpuFuZai" || e.PropertyName == "CpuPower")
                {
                    if (YJIV != null)
                    {
                        // Invoke runs the update on the control's own thread, so this handler may
                        // be raised from any thread.
                        YJIV.Dispatcher.Invoke(() =>
                        {
                            if (App.shareData.CurrentShowData != null)
                            {
                                YJIV.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                            }
                        });
                    }
                }
                // Main and secondary data are updated for every play file change, even when the
                // hardware page is not the current page.
                if (e.PropertyName == "NewPlayFile")
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        pageYJModel.MainData = App.shareData.CurrentShowData;
                        pageYJModel.SecondData = App.shareData.CurrentShowData.DataName;
                    }
                    else
                    {
                        pageYJModel.MainData = null;
                        pageYJModel.SecondData = null;
                    }
                    if (App.shareData.NewPlayFile != null)
                    {
                        string url = System.Windows.Forms.Application.StartupPath + App.shareData.NewPlayFile.FileUrl.Replace("/", "\\");
                        // CurrentFile must be set before ChangeFiles runs, because ChangeFiles
                        // reads the file name, play type and play order from
                        // CurrentPlayFiles.CurrentFile.
                        App.shareData.CurrentPlayFiles.CurrentFile = App.shareData.NewPlayFile;
                        var navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();
                        // The preview and the device are only updated while the navigation service
                        // reports the "YingJian" page; on other pages the change goes only into
                        // CurrentPlayFiles.
                        if (navigationService.CurrentPageKey == "YingJian")
                        {
                            if (YJIV != null)
                                YJIV.SourceUrl = App.shareData.NewPlayFile.FileUrl;
                            CheckImageVideoType();
                            // App.IsConnection is read right after App.CheckSheBei, so ChangeFiles
                            // runs only when the connection flag is true after that check.
                            App.CheckSheBei();
                            if (App.IsConnection)
                            {
                                ChangeFiles();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("播放文件改变事件发生错误PageYJViewModel.cs174：" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the preview control's mode from NewPlayFile's extension: a video turns off the data
        /// overlay, while an image picks an overlay type from its file name. It then copies the
        /// current data value and unit onto the control. NewPlayFile must not be null.
        /// </summary>
        public void CheckImageVideoType()
        {
            // These checks are case-sensitive and have no dot, so "clip.MP4" is treated as an
            // image, while any name ending in "mp4" counts as a video.
            if (App.shareData.NewPlayFile.FileUrl.EndsWith("mp4") || App.shareData.NewPlayFile.FileUrl.EndsWith("avi"))
            {
                if (YJIV != null)
                {
                    YJIV.ImgType = ImageVideo.ImageType.Video;
                    YJIV.DataType = ImageVideo.ShowType.NONE;
                    YJIV.Stretch = ImageVideo.StretchType.Uniform;
                    // While a video plays, the running order-play timer is stopped and
                    // PlayComplete restarts it when the video ends. Removing the handler before
                    // adding it keeps a single subscription however often this runs.
                    if (App.TimerOrderPlay.IsEnabled)
                    {
                        App.TimerOrderPlay.Stop();
                        YJIV.PlayComplete -= OrderPlayComplete;
                        YJIV.PlayComplete += OrderPlayComplete;
                    }

                    // Same pattern for random play: its timer is stopped and PlayComplete is used
                    // to restart it.
                    if (App.TimerRandomPlay.IsEnabled)
                    {
                        App.TimerRandomPlay.Stop();
                        YJIV.PlayComplete -= RandomPlayComplete;
                        YJIV.PlayComplete += RandomPlayComplete;
                    }
                }
            }
            else
            {
                if (YJIV != null)
                {
                    YJIV.ImgType = ImageVideo.ImageType.Image;
                    // Only the gif check is lower-cased; other images are stretched to fill the
                    // control.
                    if (App.shareData.NewPlayFile.FileUrl.ToLower().EndsWith(".gif"))
                    {
                        YJIV.Stretch = ImageVideo.StretchType.Uniform;
                    }
                    else
                    {
                        YJIV.Stretch = ImageVideo.StretchType.Fill;
                    }

                    // Overlay type comes from fixed file names: for example ".../media2.jpg" shows
                    // CPU温度 and ".../photo.jpg" falls through to NONE.
                    if (App.shareData.NewPlayFile.FileUrl.EndsWith("media1.jpg"))
                    {
                        YJIV.DataType = ImageVideo.ShowType.CPU使用率;
                    }
                    else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media2.jpg"))
                    {
                        YJIV.DataType = ImageVideo.ShowType.CPU温度;
                    }
                    else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media3.jpg"))
                    {
                        YJIV.DataType = ImageVideo.ShowType.CPU电压;
                    }
                    else if (App.shareData.NewPlayFile.FileUrl.EndsWith("media4.jpg"))
                    {
                        YJIV.DataType = ImageVideo.ShowType.CPU功耗;
                    }
                    else
                    {
                        YJIV.DataType = ImageVideo.ShowType.NONE;
                    }
                }
            }
            // Runs for videos and images alike; an empty DataValue skips both value and unit, so
            // the control keeps its previous ones.
            if (App.shareData.CurrentShowData != null)
            {
                if (!string.IsNullOrEmpty(App.shareData.CurrentShowData.DataValue) && YJIV != null)
                {
                    YJIV.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                    YJIV.DataUnit = App.shareData.CurrentShowData.DataUnit;
                }
            }
        }

        void OrderPlayComplete(object sender, RoutedEventArgs e)
        {
            // The guard keeps a timer that is already running, or whose play mode is no longer
            // chosen, from being started again.
            if (!App.TimerOrderPlay.IsEnabled && App.shareData.CurrentPlayFiles.PlayModel == "循环播放")
            {
                App.TimerOrderPlay.Start();
            }
        }

        /// <summary>
        /// Random-play counterpart of OrderPlayComplete: the timer restarts only if it is stopped
        /// and the play mode is still "随机播放".
        /// </summary>
        void RandomPlayComplete(object sender, RoutedEventArgs e)
        {
            if (!App.TimerRandomPlay.IsEnabled && App.shareData.CurrentPlayFiles.PlayModel == "随机播放")
            {
                App.TimerRandomPlay.Start();
            }
        }

        /// <summary>
        /// The parameter array must hold the ChartPlotter at index 0 and the HorizontalIntegerAxis
        /// at index 1. Only the first call creates the series and starts the timer; every call adds
        /// a line graph over the same series, so reloading the view reuses the existing history.
        /// </summary>
        public void WenDuLoad(object[] obj)
        {
            try
            {
                // True only until the first Timer1_Tick advances the counter, which makes this the
                // "not started yet" test.
                if (currentSecond1 == Convert.ToInt32(XmlHelper.GetCurveTime()))
                {
                    cpuTemperature = new CpuTemperature();
                    Timer1Run();
                }
                EnumerableDataSource<TemperaturePoint> v1 = new EnumerableDataSource<TemperaturePoint>(cpuTemperature);
                // The x mapping captures obj, so the axis passed in keeps converting point numbers
                // for as long as the graph is drawn.
                v1.SetXMapping(x => (obj[1] as HorizontalIntegerAxis).ConvertToDouble(x.Number));
                v1.SetYMapping(y => y.Value);
                (obj[0] as ChartPlotter).AddLineGraph(v1, Colors.White, 1, "CpuTemperature");
                (obj[0] as ChartPlotter).HorizontalAxis.Remove();
                (obj[0] as ChartPlotter).AxisGrid.Visibility = Visibility.Hidden;
                (obj[0] as ChartPlotter).LegendVisible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error("曲线加载事件发生错误PageYJViewModel.cs200：" + ex.Message);
            }
        }
        /// <summary>
        /// Pre-fills the series with one zero point per second of curve length, so the chart spans
        /// its full width at once, then starts the one-second tick that appends real readings.
        /// </summary>
        void Timer1Run()
        {
            try
            {
                //设置计时器时间间隔 s
                timer1.Interval = TimeSpan.FromSeconds(1);
                // With a curve length of 180, this adds points (0, 0) to (179, 0); ticks continue
                // from x = 180.
                for (int count = Convert.ToInt32(XmlHelper.GetCurveTime()), i = 0; i < count; i++)
                {
                    cpuTemperature.Add(new TemperaturePoint(i, 0));
                }
                //向计时器中添加事件
                timer1.Tick += Timer1_Tick;
                timer1.IsEnabled = true;
                timer1.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Timer1启动事件发生错误PageYJViewModel.cs223：" + ex.Message);
            }
        }

        /// <summary>
        /// Core temperature counterpart of WenDuLoad, with the same parameter layout and the same
        /// create-once rule, using cpuHXTemperature and Timer2Run.
        /// </summary>
        public void HeXinWenDuLoad(object[] obj)
        {
            try
            {
                if (currentSecond2 == Convert.ToInt32(XmlHelper.GetCurveTime()))
                {
                    cpuHXTemperature = new CpuHXTemperature();
                    Timer2Run();
                }
                EnumerableDataSource<TemperaturePoint> v1 = new EnumerableDataSource<TemperaturePoint>(cpuHXTemperature);
                v1.SetXMapping(x => (obj[1] as HorizontalIntegerAxis).ConvertToDouble(x.Number));
                v1.SetYMapping(y => y.Value);
                (obj[0] as ChartPlotter).AddLineGraph(v1, Colors.White, 1, "CpuCoreTemperature");
                (obj[0] as ChartPlotter).HorizontalAxis.Remove();
                (obj[0] as ChartPlotter).AxisGrid.Visibility = Visibility.Hidden;
                (obj[0] as ChartPlotter).LegendVisible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error("核心温度加载事件发生错误PageYJViewModel.cs249：" + ex.Message);
            }
        }

        /// <summary>
        /// Pre-fills cpuHXTemperature with zero points across the curve length and starts timer2,
        /// as Timer1Run does for the temperature chart.
        /// </summary>
        void Timer2Run()
        {
            try
            {
                //设置计时器时间间隔
                timer2.Interval = TimeSpan.FromSeconds(1);
                for (int count = Convert.ToInt32(XmlHelper.GetCurveTime()), i = 0; i < count; i++)
                {
                    cpuHXTemperature.Add(new TemperaturePoint(i, 0));
                }
                //向计时器中添加事件
                timer2.Tick += Timer2_Tick;
                timer2.IsEnabled = true;
                timer2.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Timer2启动事件发生错误PageYJViewModel.cs274：" + ex.Message);
            }
        }

        /// <summary>
        /// Load chart counterpart of WenDuLoad; the load series also holds TemperaturePoint items
        /// and is created once through Timer3Run.
        /// </summary>
        public void FuZaiLoad(object[] obj)
        {
            try
            {
                if (currentSecond3 == Convert.ToInt32(XmlHelper.GetCurveTime()))
                {
                    cpuLoadData = new CpuLoadData();
                    Timer3Run();
                }
                EnumerableDataSource<TemperaturePoint> v1 = new EnumerableDataSource<TemperaturePoint>(cpuLoadData);
                v1.SetXMapping(x => (obj[1] as HorizontalIntegerAxis).ConvertToDouble(x.Number));
                v1.SetYMapping(y => y.Value);
                (obj[0] as ChartPlotter).AddLineGraph(v1, Colors.White, 1, "CpuLoad");
                (obj[0] as ChartPlotter).HorizontalAxis.Remove();
                (obj[0] as ChartPlotter).AxisGrid.Visibility = Visibility.Hidden;
                (obj[0] as ChartPlotter).LegendVisible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error("负载数据加载事件发生错误PageYJViewModel.cs300：" + ex.Message);
            }
        }
        /// <summary>
        /// Pre-fills cpuLoadData with zero points and starts timer3, as Timer1Run does.
        /// </summary>
        void Timer3Run()
        {
            try
            {
                //设置计时器时间间隔
                timer3.Interval = TimeSpan.FromSeconds(1);
                for (int count = Convert.ToInt32(XmlHelper.GetCurveTime()), i = 0; i < count; i++)
                {
                    cpuLoadData.Add(new TemperaturePoint(i, 0));
                }
                //向计时器中添加事件
                timer3.Tick += Timer3_Tick;
                timer3.IsEnabled = true;
                timer3.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Timer3启动事件发生错误PageYJViewModel.cs325：" + ex.Message);
            }
        }

        /// <summary>
        /// Appends one temperature point per second. The x value is the counter before it is
        /// incremented, so the points follow the pre-filled ones with no gap.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                int xv = currentSecond1;
                currentSecond1++;
                // An empty reading is plotted as 0; text that does not parse throws, and no point
                // is added for that tick.
                double yv = 0;
                if (!string.IsNullOrEmpty(pageYJModel.CpuWenDu.DataValue))
                {
                    yv = Convert.ToDouble(pageYJModel.CpuWenDu.DataValue);
                }
                cpuTemperature.Add(new TemperaturePoint(xv, yv));
                // The noise reading is polled only from this tick, so it is refreshed only once
                // the temperature chart has started.
                GetSpeData();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Timer1事件发生错误PageYJViewModel.cs351：" + ex.Message);
            }
        }
        /// <summary>
        /// Appends one core temperature point per second from pageYJModel.CpuHxWenDu, using the
        /// same x and empty-value rules as Timer1_Tick.
        /// </summary>
        private void Timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                int xv = currentSecond2;
                currentSecond2++;
                double yv = 0;
                if (!string.IsNullOrEmpty(pageYJModel.CpuHxWenDu.DataValue))
                {
                    yv = Convert.ToDouble(pageYJModel.CpuHxWenDu.DataValue);
                }
                cpuHXTemperature.Add(new TemperaturePoint(xv, yv));
            }
            catch (Exception ex)
            {
                LogHelper.Error("Timer2事件发生错误PageYJViewModel.cs375：" + ex.Message);
            }
        }
        /// <summary>
        /// Appends one load point per second from pageYJModel.CpuFuZai, using the same x and
        /// empty-value rules as Timer1_Tick.
        /// </summary>
        private void Timer3_Tick(object sender, EventArgs e)
        {
            try
            {
                int xv = currentSecond3;
                currentSecond3++;
                double yv = 0;
                if (!string.IsNullOrEmpty(pageYJModel.CpuFuZai.DataValue))
                {
                    yv = Convert.ToDouble(pageYJModel.CpuFuZai.DataValue);
                }
                cpuLoadData.Add(new TemperaturePoint(xv, yv));
            }
            catch (Exception ex)
            {
                LogHelper.Error("Timer3事件发生错误PageYJViewModel.cs399：" + ex.Message);
            }
        }

        /// <summary>
        /// Assigns each shared reading object to the model's matching property. It has no error
        /// handling of its own, so the constructor's catch logs any failure.
        /// </summary>
        public void GetData()
        {
            pageYJModel.CpuType = App.shareData.CpuType;
            pageYJModel.CpuSpeed = App.shareData.CpuSpeed;
            pageYJModel.Voltage = App.shareData.Voltage;
            pageYJModel.CpuWenDu = App.shareData.CpuWenDu;
            pageYJModel.CpuHxWenDu = App.shareData.CpuHxWenDu;
            pageYJModel.CpuFuZai = App.shareData.CpuFuZai;
            pageYJModel.CpuPower = App.shareData.CpuPower;
            pageYJModel.CpuFszs = App.shareData.CpuFszs;
            pageYJModel.Memory = App.shareData.Memory;

            pageYJModel.CurrentPlayFiles = App.shareData.CurrentPlayFiles;
            pageYJModel.CpuSpe = App.shareData.CpuSpe;
            pageYJModel.CpuSbzs = App.shareData.CpuSbzs;
            pageYJModel.CpuJxfs = App.shareData.CpuJxfs;
        }

        /// <summary>
        /// Polls the device for the noise value when connected: it builds a request with
        /// ADBFileHelper.SetOpenOrClose, sends it, and decodes the reply as text in the system
        /// default encoding.
        /// </summary>
        public void GetSpeData()
        {
            try
            {
                if (App.IsConnection)
                {
                    byte[] result = ADBFileHelper.SetOpenOrClose(0, 47, 0);
                    byte[] data = ADBFileHelper.sendData(result);
                    // TrimEnd removes the NUL bytes that pad the reply. The chained assignment
                    // stores the same string in shared data first, then in the model.
                    pageYJModel.CpuSpe.DataValue = App.shareData.CpuSpe.DataValue = Encoding.Default.GetString(data).TrimEnd('\0');
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取噪音数据发生错误PageYJViewModel.cs442：" + ex.Message);
            }
        }

        /// <summary>
        /// Preview control handed over by GridMainVideoLoad; it is null until then, and every use
        /// in this class checks for that.
        /// </summary>
        ImageVideo YJIV;
        /// <summary>
        /// Keeps the preview control for later updates and configures it from the current shared
        /// state: data overlay, source, size, language, image or video mode, and the saved video
        /// position.
        /// </summary>
        public void GridMainVideoLoad(ImageVideo met)
        {
            try
            {
                YJIV = met;
                pageYJModel.CurrentPlayFiles = App.shareData.CurrentPlayFiles;
                pageYJModel.CurrentShowData = App.shareData.CurrentShowData;
                if (App.shareData.CurrentShowData != null)
                {
                    // Only the "默认设置" play type shows main and secondary data; any other play type
                    // clears both.
                    if (pageYJModel.CurrentPlayFiles.CurrentFile.PlayType == "默认设置")
                    {
                        pageYJModel.MainData = App.shareData.CurrentShowData;
                        pageYJModel.SecondData = App.shareData.CurrentShowData.DataName;
                        if (!string.IsNullOrEmpty(App.shareData.CurrentShowData.DataValue))
                        {
                            met.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                        }
                        met.DataUnit = App.shareData.CurrentShowData.DataUnit;
                    }
                    else
                    {
                        pageYJModel.MainData = null;
                        pageYJModel.SecondData = null;
                    }
                }
                if (App.shareData.NewPlayFile != null)
                {
                    met.SourceUrl = App.shareData.NewPlayFile.FileUrl;
                    // Unlike CheckImageVideoType, this test uses dotted extensions and groups gif
                    // with videos for Uniform stretch.
                    if (App.shareData.NewPlayFile.FileUrl.EndsWith(".mp4") || App.shareData.NewPlayFile.FileUrl.EndsWith(".avi") || App.shareData.NewPlayFile.FileUrl.EndsWith(".gif"))
                    {
                        met.Stretch = ImageVideo.StretchType.Uniform;
                    }
                    else
                    {
                        met.Stretch = ImageVideo.StretchType.Fill;
                    }
                    // A corner radius of half the 250 width and height makes the control round.
                    met.CornerRadius = 125;
                    met.MyWidth = 250;
                    met.MyHeight = 250;
                    met.CPUWarnValue = 80;

                    // The language must equal one of these two strings exactly, after trimming;
                    // any other value selects English.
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
                        // A non-empty App.CurrentPage marks a saved playback position. It is
                        // applied once, then both values are cleared so later loads start from the
                        // beginning.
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
                        // Same file-name-to-overlay mapping as in CheckImageVideoType.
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
                    if (App.shareData.CurrentShowData != null && !string.IsNullOrEmpty(App.shareData.CurrentShowData.DataValue))
                    {
                        met.DataValue = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                        met.DataUnit = App.shareData.CurrentShowData.DataUnit;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("硬件界面主Grid加载发生错误PageYJViewModel.cs486：" + ex.Message);
            }
        }

        /// <summary>
        /// Sends the current file to the device screen. The file name is the last path segment:
        /// "/LocalVideo/a.mp4" gives "a.mp4", and a URL with no separator leaves it empty.
        /// </summary>
        public void ChangeFiles()
        {
            try
            {
                string str1 = "";
                if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Contains("/"))
                {
                    // Forward slashes are checked first, so a URL mixing both separators is split
                    // only on "/".
                    str1 = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('/')[App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('/').Length - 1];
                }
                else if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Contains("\\"))
                {
                    str1 = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('\\')[App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.Split('\\').Length - 1];
                } 
               
                // Three cases: "默认设置" with show data sends a background image command that carries
                // the reading; "默认设置" without show data, or any other play type, pushes the file
                // and sends a plain show command.
                if (App.shareData.CurrentPlayFiles.CurrentFile.PlayType == "默认设置")
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        pageYJModel.MainData = App.shareData.CurrentShowData;
                        pageYJModel.SecondData = App.shareData.CurrentShowData.DataName;
                        if (App.IsConnection)
                        {
                            byte[] result = ADBFileHelper.SetBackgroundImage(
                                App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder,
                                App.shareData.CurrentShowData.TNumber,
                                (int)(Convert.ToDouble(App.shareData.CurrentShowData.DataValue) * 10),
                                App.shareData.CurrentShowData.DataUnit, str1);
                            ADBFileHelper.sendData(result);
                        }
                    }
                    else
                    {
                        if (App.IsConnection)
                        {
                            // The file is pushed before the command that names it is sent.
                            CheckHaveFile(App.shareData.CurrentPlayFiles.CurrentFile);
                            byte[] result = ADBFileHelper.SetImageVideoOrDelete(App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder, 31, str1);
                            ADBFileHelper.sendData(result);
                        }
                    }
                }
                else
                {
                    pageYJModel.MainData = null;
                    pageYJModel.SecondData = null;
                    if (App.IsConnection)
                    {
                        CheckHaveFile(App.shareData.CurrentPlayFiles.CurrentFile);
                        byte[] result = ADBFileHelper.SetImageVideoOrDelete(App.shareData.CurrentPlayFiles.CurrentFile.PlayOrder, 31, str1);
                        ADBFileHelper.sendData(result);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("下位机小屏幕切换文件发生错误PageYJViewModel.cs540：" + ex.Message);
            }
        }

        public void CheckHaveFile(PlayFile pf)
        {
            try
            {
                // FileUrl is appended to the program's folder as it stands, so it must begin with
                // "/" to form a path.
                string url = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + pf.FileUrl;

                // The device-side name drops the "/LocalVideo/" prefix, so "/LocalVideo/a.mp4"
                // becomes "a.mp4"; a URL without that segment is passed through unchanged.
                string str1 = pf.FileUrl.Replace("/LocalVideo/", "");
                ADBHelper.PushFile(url, str1);
            }
            catch (Exception ex)
            {
                LogHelper.Error("检查是否有文件发生错误PageYJViewModel-556：" + ex.Message);
            }
        }

        /// <summary>
        /// Loads language and temperature unit settings from XmlHelper when the page loads.
        /// GridMainVideoLoad also reads App.Language, so it uses whatever value App.Language holds
        /// when it runs.
        /// </summary>
        public void MainLoad()
        {
            try
            {
                App.Language = XmlHelper.Language();
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    ZhongWen();
                }
                else
                {
                    YingWen();
                }

                App.Temperature = XmlHelper.TemperatureUnit();
                // Only these two exact Celsius strings, after trimming, select °C; any other
                // value, including an empty one, selects °F.
                if (App.Temperature.Trim() == "摄氏度/℃" || App.Temperature.Trim() == "Centigrade/℃")
                {
                    pageYJModel.TemperatureUnit = "\u00B0C";
                }
                else
                {
                    pageYJModel.TemperatureUnit = "\u00B0F";
                }

                if (App.shareData.CurrentShowData != null)
                {
                    pageYJModel.MainData = App.shareData.CurrentShowData;
                    pageYJModel.SecondData = App.shareData.CurrentShowData.DataName;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("硬件主窗体加载事件发生错误PageYJViewModel-594：" + ex.Message);
            }
        }
        /// <summary>
        /// Sets the Chinese page labels and also renames the shared reading objects. The names
        /// therefore change everywhere DataName is shown, including SecondData when it is next
        /// assigned.
        /// </summary>
        public void ZhongWen()
        {
            pageYJModel.Lb1 = "系统信息";
            pageYJModel.Lb2 = "CPU 型号";
            pageYJModel.Lb3 = "当前频率";
            pageYJModel.Lb4 = "当前电压";
            pageYJModel.Lb5 = "当前功耗";
            pageYJModel.Lb6 = "环境噪音";
            pageYJModel.Lb7 = "CPU 风扇转速";
            pageYJModel.Lb8 = "水泵转速";
            pageYJModel.Lb9 = "机箱风扇";
            pageYJModel.Lb10 = "CPU 温度";
            pageYJModel.Lb11 = "CPU核心温度";
            pageYJModel.Lb12 = "负载情况";
            pageYJModel.TbWT1 = "3分钟前";
            pageYJModel.TbWT2 = "2分钟前";
            pageYJModel.TbWT3 = "1分钟前";
            pageYJModel.TbWT4 = "当前";
            pageYJModel.TbCT1 = "3分钟前";
            pageYJModel.TbCT2 = "2分钟前";
            pageYJModel.TbCT3 = "1分钟前";
            pageYJModel.TbCT4 = "当前";
            pageYJModel.TbLT1 = "3分钟前";
            pageYJModel.TbLT2 = "2分钟前";
            pageYJModel.TbLT3 = "1分钟前";
            pageYJModel.TbLT4 = "当前";
            // These DataName assignments change shared objects, so they affect every other part of
            // the program that displays the same readings.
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
        }
        /// <summary>
        /// English counterpart of ZhongWen; it must set the same properties so that switching
        /// language replaces every label, and a label added to one method needs adding to the
        /// other.
        /// </summary>
        public void YingWen()
        {
            pageYJModel.Lb1 = "System Information";
            pageYJModel.Lb2 = "CPU Model";
            pageYJModel.Lb3 = "Frequency";
            pageYJModel.Lb4 = "Voltage";
            pageYJModel.Lb5 = "Power Consumption";
            pageYJModel.Lb6 = "Noise";
            pageYJModel.Lb7 = "CPU Fan Speed";
            pageYJModel.Lb8 = "Pumb Speed";
            pageYJModel.Lb9 = "Case Fan";
            pageYJModel.Lb10 = "CPU Temperature";
            pageYJModel.Lb11 = "CPU Core Temperature";
            pageYJModel.Lb12 = "Loading";
            pageYJModel.TbWT1 = "3 mins ago";
            pageYJModel.TbWT2 = "2 mins ago";
            pageYJModel.TbWT3 = "1 mins ago";
            pageYJModel.TbWT4 = "now";
            pageYJModel.TbCT1 = "3 mins ago";
            pageYJModel.TbCT2 = "2 mins ago";
            pageYJModel.TbCT3 = "1 mins ago";
            pageYJModel.TbCT4 = "now";
            pageYJModel.TbLT1 = "3 mins ago";
            pageYJModel.TbLT2 = "2 mins ago";
            pageYJModel.TbLT3 = "1 mins ago";
            pageYJModel.TbLT4 = "now";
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
        }
    }
}
