using System.Windows.Controls;

namespace SoldeRo.Views
{
    /// <summary>
    /// PageYJ.xaml 的交互逻辑
    /// </summary>
    public partial class PageYJ : Page
    {
        public PageYJ()
        {
            InitializeComponent();
        }
    }
}
