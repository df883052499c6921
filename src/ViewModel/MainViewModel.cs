/*
 * Drives the main window. It builds the relay commands bound to the side menu and the window
 * buttons, fills the menu captions in Chinese or English from App.Language, and copies SheBei from
 * App.shareData into its model every 100 ms. The three menu commands recolour the three TextBlocks
 * they are passed, highlight the chosen one, and navigate to a page key through the navigation
 * service. The constructor needs ViewModelLocator to have registered INavigationService
 * beforehand, because it resolves the service from the locator.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using SoldeRo.View;
using CommonServiceLocator;
using static System.AppDomain;
using SoldeRo.Model;

namespace SoldeRo.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved in the constructor. The keys passed to NavigateTo must match those configured
        /// in ViewModelLocator.CreateNavigationService.
        /// </summary>
        private INavigationService _navigationService;

        public Model.MainModel mainModel { get; set; }

        public ICommand ShowSZCommand { get; set; }
        public ICommand ShowYJCommand { get; set; }
        public ICommand ShowXSCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand MinCommand { get; set; }
        public ICommand MainLoadCommand { get; set; }


        /// <summary>
        /// A DispatcherTimer raises Tick on its dispatcher's thread, so Timer1_Tick can write bound
        /// properties directly.
        /// </summary>
        DispatcherTimer timer1 = new DispatcherTimer();

        public MainViewModel()
        {
            try
            {
                _navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
                // Each menu command expects three TextBlocks in the order YingJian, XianShi,
                // SheZhi. Index 0, 1 or 2 is highlighted by ShowYJ, ShowXS or ShowSZ respectively.
                ShowSZCommand = new RelayCommand<object[]>(ShowSZ, false);
                ShowYJCommand = new RelayCommand<object[]>(ShowYJ, false);
                ShowXSCommand = new RelayCommand<object[]>(ShowXS, false);
                CloseCommand = new RelayCommand<MainWindow>(CloseWindow, false);
                MinCommand = new RelayCommand<MainWindow>(MinWindow, false);
                MainLoadCommand = new RelayCommand(MainLoad);
                mainModel = new Model.MainModel();

                // When App.shareData is null, ConnectStatus keeps whatever MainModel gives it, and
                // the language methods skip it if it is null.
                if (App.shareData != null)
                {
                    mainModel.ConnectStatus = App.shareData.ConnectStatus;
                }

                // Either Chinese label selects Chinese; any other value, including empty, selects
                // English. App.Language must not be null, because Trim is called on it.
                if (App.Language.Trim() == "简体中文" || App.Language.Trim()== "Simplifiled Chinese")
                {
                    ZhongWen();
                }
                else
                {
                    YingWen();
                }
                // SheBei is copied once below and then again on every tick.
                Timer1Run();

                if (App.shareData != null)
                {
                    mainModel.SheBei = App.shareData.SheBei;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the view model can exist with null commands or no
                // navigation service.
                LogHelper.Error("主窗体初始化发生错误MainViewModel.cs68：" + ex.Message);
            }
            
        } 

        private void Timer1Run()
        {
            // 0.1 s means SheBei is copied ten times a second, whether or not it has changed.
            timer1.Interval = TimeSpan.FromSeconds(0.1);
            timer1.Tick += Timer1_Tick;
            timer1.IsEnabled = true;
            timer1.Start();
        }
        private void Timer1_Tick(object sender, EventArgs e)
        { 
            if (App.shareData != null)
            {
                mainModel.SheBei = App.shareData.SheBei;
            }
        }

        #region 侧边栏事件
        /// <summary>
        /// 中文
        /// </summary>
        public void ZhongWen()
        {
            // Sets the captions, passes true to App.SetLanguage for Chinese, and sets StatusKey to
            // 0 so DeviceConnectStatus returns its Chinese texts.
            mainModel.YingJian = "硬件信息";
            mainModel.XianShi = "显示设置";
            mainModel.SheZhi = "设置/关于";
            App.SetLanguage(true);
            if (mainModel.ConnectStatus != null)
            {
                mainModel.ConnectStatus.StatusKey = 0;
            }
        }

        /// <summary>
        /// 英文
        /// </summary>
        public void YingWen()
        {
            // English counterpart of ZhongWen: it passes false to App.SetLanguage and sets
            // StatusKey to 1.
            mainModel.YingJian = "Hardware information";
            mainModel.XianShi = "Display settings";
            mainModel.SheZhi = "Settings/About";
            App.SetLanguage(false);
            if (mainModel.ConnectStatus != null)
            {
                mainModel.ConnectStatus.StatusKey = 1;
            } 
        }

        /// <summary>
        /// 设置/关于
        /// </summary>
        public void ShowSZ(object[] obj)
        {
            ((TextBlock)obj[0]).Foreground = Brushes.White;
            ((TextBlock)obj[1]).Foreground = Brushes.White;
            ((TextBlock)obj[2]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#02d0e8"));

            // Recolouring comes first: obj needs at least three TextBlocks, or the casts above
            // throw before navigation.
            _navigationService.NavigateTo("SheZhi");
        }

        /// <summary>
        /// 硬件信息
        /// </summary>
        public void ShowYJ(object[] obj)
        {
            ((TextBlock)obj[0]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#02d0e8"));
            ((TextBlock)obj[1]).Foreground = Brushes.White;
            ((TextBlock)obj[2]).Foreground = Brushes.White;

            // Highlights index 0 and opens the page registered under "YingJian".
            _navigationService.NavigateTo("YingJian");
        }
        /// <summary>
        /// 显示设置
        /// </summary>
        public void ShowXS(object[] obj)
        {
            ((TextBlock)obj[0]).Foreground = Brushes.White;
            ((TextBlock)obj[1]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#02d0e8"));
            ((TextBlock)obj[2]).Foreground = Brushes.White;

            // Highlights index 1 and opens the page registered under "XianShi".
            _navigationService.NavigateTo("XianShi");
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void CloseWindow(MainWindow mw)
        {
            try
            {
                // The setting "1", ignoring surrounding spaces, makes the close button minimize
                // instead. Any other value shuts the application down.
                string MinOrClose = XmlHelper.IsMinOrClose();

                if (MinOrClose.Trim() == "1")
                {
                    // Minimizes while keeping a taskbar button, so the window can be restored.
                    mw.WindowState = WindowState.Minimized;
                    mw.ShowInTaskbar = true;
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the window stays open.
                LogHelper.Error("关闭主窗体发生错误MainViewModel159：" + ex.Message);
            }
        }

        /// <summary>
        /// 最小化
        /// </summary>
        public void MinWindow(MainWindow mw)
        {
            // Same effect as CloseWindow when the setting is "1".
            mw.WindowState = WindowState.Minimized;
            mw.ShowInTaskbar = true;

        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        public void MainLoad()
        {
            // On window load, the YingJian page is shown first.
            _navigationService.NavigateTo("YingJian");
        }

        #endregion
         
    }
}
