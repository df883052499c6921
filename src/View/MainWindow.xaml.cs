using System.Windows;
using System.Windows.Input;

namespace SoldeRo.View
{
    /// <summary>
    /// The window has no system title bar; its own bar drags it.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
