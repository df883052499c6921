using System.Windows;
using System.Windows.Media;

namespace SoldeRo.UserControls
{
    /// <summary>
    /// The reading in a framed panel in the given colours.
    /// </summary>
    public partial class CpuGrid : ReadingControl
    {
        public static readonly DependencyProperty GridColorProperty =
            DependencyProperty.Register("GridColor", typeof(Brush), typeof(CpuGrid), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty GridBackgroundProperty =
            DependencyProperty.Register("GridBackground", typeof(Brush), typeof(CpuGrid), new PropertyMetadata(Brushes.Transparent));

        public CpuGrid()
        {
            InitializeComponent();
        }

        public Brush GridColor
        {
            get { return (Brush)GetValue(GridColorProperty); }
            set { SetValue(GridColorProperty, value); }
        }

        public Brush GridBackground
        {
            get { return (Brush)GetValue(GridBackgroundProperty); }
            set { SetValue(GridBackgroundProperty, value); }
        }
    }
}
