using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SoldeRo.AutoUpdater;
using SoldeRo.Model;

namespace SoldeRo
{
    /// <summary>
    /// Holds the state every page shares, reads the sensors once a second, looks for the device
    /// every few seconds and runs the order and random play timers.
    /// </summary>
    public partial class App : Application
    {
        public static ShareData shareData;
        public static string Language;
        public static string Temperature;
        public static bool IsConnection;
        public static DispatcherTimer TimerOrderPlay;
        public static DispatcherTimer TimerRandomPlay;
        public static string CurrentPage = "";
        public static TimeSpan CurrentTimSpan;

        private static readonly Random random = new Random();
        private static ResourceDictionary languageDictionary;
        private readonly DispatcherTimer timerReadings = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private readonly DispatcherTimer timerDevice = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                Language = XmlHelper.Language();
                Temperature = XmlHelper.TemperatureUnit();
                bool chinese = Language.Trim() == "简体中文" || Language.Trim() == "Simplifiled Chinese";
                SetLanguage(chinese);
                shareData = new ShareData
                {
                    CpuWenDu = new CpuData { DataUnit = "℃" },
                    CpuHxWenDu = new CpuData { DataUnit = "℃" },
                    CpuFuZai = new CpuData { DataUnit = "%" },
                    CpuPower = new CpuData { DataUnit = "W" },
                    CpuFszs = new CpuData { DataUnit = "RPM" },
                    Memory = new CpuData { DataUnit = "%" },
                    CpuType = new CpuData { DataUnit = "" },
                    CpuSpeed = new CpuData { DataUnit = "MHz" },
                    Voltage = new CpuData { DataUnit = "V" },
                    CpuSpe = new CpuData { DataUnit = "dB" },
                    CpuSbzs = new CpuData { DataUnit = "RPM" },
                    CpuJxfs = new CpuData { DataUnit = "RPM" },
                    ConnectStatus = new DeviceConnectStatus { StatusKey = chinese ? 0 : 1 }
                };
                TimerOrderPlay = new DispatcherTimer { Interval = TimeSpan.FromSeconds(10) };
                TimerOrderPlay.Tick += TimerOrderPlay_Tick;
                TimerRandomPlay = new DispatcherTimer { Interval = TimeSpan.FromSeconds(10) };
                TimerRandomPlay.Tick += TimerRandomPlay_Tick;
                InitPlayFile();
                PlayFile current = shareData.CurrentPlayFiles.CurrentFile;
                if (current.PlayOrder >= 1 && current.PlayOrder <= 4)
                {
                    // The same reading and TNumber PageXSViewModel.CheckImageVideoType gives each
                    // default screen.
                    CpuData[] readings = { shareData.CpuFuZai, shareData.CpuWenDu, shareData.Voltage, shareData.CpuPower };
                    int[] numbers = { 5, 0, 3, 4 };
                    shareData.CurrentShowData = readings[current.PlayOrder - 1];
                    shareData.CurrentShowData.TNumber = numbers[current.PlayOrder - 1];
                }
                shareData.NewPlayFile = current;
                OrderStartLoop();

                GetCPUTemp.GetCpuOpen();
                CheckSheBei();
                timerDevice.Tick += (sender, args) => CheckSheBei();
                timerDevice.Start();
                timerReadings.Tick += (sender, args) => RefreshReadings();
                timerReadings.Start();

                string update = XmlHelper.SoftwareUpdate().Trim();
                if (update == "自动更新" || update == "Automatic Update")
                {
                    Task.Run(() =>
                    {
                        string version = Updater.CheckUpdate();
                        if (version != "" && version != "0")
                        {
                            Updater.CheckUpdateStatus();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("程序启动发生错误App.xaml.cs:" + ex.Message);
            }
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                GetCPUTemp.GetCpuClose();
            }
            catch (Exception ex)
            {
                LogHelper.Error("程序退出发生错误App.xaml.cs:" + ex.Message);
            }
            base.OnExit(e);
        }

        /// <summary>
        /// Rebuilds CurrentPlayFiles from the settings and the play list.
        /// </summary>
        public static void InitPlayFile()
        {
            PlayFiles playFiles = shareData.CurrentPlayFiles ?? new PlayFiles();
            playFiles.PlayFileList = XmlHelper.GetPlayFiles().ConvertAll(url => new PlayFile
            {
                FileUrl = url,
                PlayOrder = 5,
                PlayType = "自定义模式",
                ImageText = Path.GetFileName(url)
            });
            playFiles.PlayModel = XmlHelper.PlayType();
            string file = XmlHelper.PlayModeFile();
            int order = 5;
            if (file.EndsWith("logo230313.mp4"))
            {
                order = 0;
            }
            for (int i = 1; i <= 4; i++)
            {
                if (file.EndsWith("media" + i + ".jpg"))
                {
                    order = i;
                }
            }
            playFiles.CurrentFile = new PlayFile
            {
                FileUrl = file,
                PlayOrder = order,
                PlayType = order == 5 ? "自定义模式" : "默认设置",
                ImageText = Path.GetFileName(file)
            };
            shareData.CurrentPlayFiles = playFiles;
        }

        /// <summary>
        /// Puts the chosen language's texts in place of the ones merged before.
        /// </summary>
        public static void SetLanguage(bool chinese)
        {
            Current.Resources.MergedDictionaries.Remove(languageDictionary);
            languageDictionary = new ResourceDictionary { Source = new Uri(chinese ? "Lang/zh-CN.xaml" : "Lang/en-US.xaml", UriKind.Relative) };
            Current.Resources.MergedDictionaries.Add(languageDictionary);
        }

        /// <summary>
        /// Loop and random exclude each other: only the timer that PlayModel names runs.
        /// </summary>
        public static void OrderStartLoop()
        {
            TimerOrderPlay.IsEnabled = shareData.CurrentPlayFiles.PlayModel == "循环播放";
            TimerRandomPlay.IsEnabled = shareData.CurrentPlayFiles.PlayModel == "随机播放";
        }

        public static void RandomStartLoop()
        {
            OrderStartLoop();
        }

        public static void StopLoop()
        {
            TimerOrderPlay.Stop();
            TimerRandomPlay.Stop();
        }

        private static void TimerOrderPlay_Tick(object sender, EventArgs e)
        {
            var list = shareData.CurrentPlayFiles.PlayFileList;
            if (list.Count > 0)
            {
                int index = list.FindIndex(f => f.FileUrl == shareData.NewPlayFile?.FileUrl);
                ShowPlayFile(list[(index + 1) % list.Count]);
            }
        }

        private static void TimerRandomPlay_Tick(object sender, EventArgs e)
        {
            var list = shareData.CurrentPlayFiles.PlayFileList;
            if (list.Count > 0)
            {
                ShowPlayFile(list[random.Next(list.Count)]);
            }
        }

        /// <summary>
        /// The play list holds custom files, which carry no reading.
        /// </summary>
        private static void ShowPlayFile(PlayFile file)
        {
            try
            {
                shareData.CurrentShowData = null;
                shareData.NewPlayFile = file;
            }
            catch (Exception ex)
            {
                LogHelper.Error("轮播切换文件发生错误App.xaml.cs:" + ex.Message);
            }
        }

        /// <summary>
        /// Finds the device and forwards its port; the status text follows the result.
        /// </summary>
        public static void CheckSheBei()
        {
            try
            {
                IsConnection = ADBHelper.ConnectDevice();
            }
            catch (Exception ex)
            {
                IsConnection = false;
                LogHelper.Error("查找设备发生错误App.xaml.cs:" + ex.Message);
            }
            shareData.SheBei = IsConnection ? shareData.ConnectStatus.StatusConnect : shareData.ConnectStatus.StatusNoConnect;
        }

        /// <summary>
        /// Reads the sensors and the fans, and sends the readings to the device while it is
        /// connected, as whole numbers in tenths.
        /// </summary>
        private static void RefreshReadings()
        {
            try
            {
                GetCPUTemp.GetShareData(shareData);
                int cpuFan = WinRingHelperNCT5532D.GetData(1);
                int systemFan = WinRingHelperNCT5532D.GetData(2);
                if (cpuFan == 0 && systemFan == 0)
                {
                    cpuFan = WinRingHelperNCT6102D.GetData(1);
                    systemFan = WinRingHelperNCT6102D.GetData(2);
                }
                shareData.CpuFszs.DataValue = cpuFan.ToString();
                shareData.CpuJxfs.DataValue = systemFan.ToString();
                if (IsConnection)
                {
                    ADBFileHelper.sendData(ADBFileHelper.PushFanData(0, Tenths(shareData.CpuWenDu), Tenths(shareData.CpuHxWenDu),
                        Tenths(shareData.CpuWenDu), Tenths(shareData.Voltage), Tenths(shareData.CpuFszs),
                        Tenths(shareData.CpuFuZai), Tenths(shareData.Memory)));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("读取硬件数据发生错误App.xaml.cs:" + ex.Message);
            }
        }

        private static int Tenths(CpuData reading)
        {
            return (int)(Convert.ToDouble(reading.DataValue) * 10);
        }
    }
}
