using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SoldeRo.Views
{
    /// <summary>
    /// PageSZ.xaml 的交互逻辑
    /// </summary>
    public partial class PageSZ : Page
    {
        public PageSZ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The website opens in the browser rather than in the main window's Frame.
        /// </summary>
        private void WebSite_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                Process.Start(e.Uri.AbsoluteUri);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error("打开官网发生错误PageSZ.xaml.cs:" + ex.Message);
            }
        }
    }
}
