using System.Windows;
using System.Windows.Media;

namespace SoldeRo.UserControls
{
    /// <summary>
    /// The reading as a bar from Startvalue to CapValue in the given colours.
    /// </summary>
    public partial class CpuFootBar : ReadingControl
    {
        public static readonly DependencyProperty CapValueProperty =
            DependencyProperty.Register("CapValue", typeof(double), typeof(CpuFootBar), new PropertyMetadata(100.0));
        public static readonly DependencyProperty StartvalueProperty =
            DependencyProperty.Register("Startvalue", typeof(double), typeof(CpuFootBar), new PropertyMetadata(0.0));
        public static readonly DependencyProperty TickColorProperty =
            DependencyProperty.Register("TickColor", typeof(Brush), typeof(CpuFootBar), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty SegmentColorProperty =
            DependencyProperty.Register("SegmentColor", typeof(Brush), typeof(CpuFootBar), new PropertyMetadata(Brushes.DeepSkyBlue));

        public CpuFootBar()
        {
            InitializeComponent();
        }

        public double CapValue
        {
            get { return (double)GetValue(CapValueProperty); }
            set { SetValue(CapValueProperty, value); }
        }

        public double Startvalue
        {
            get { return (double)GetValue(StartvalueProperty); }
            set { SetValue(StartvalueProperty, value); }
        }

        public Brush TickColor
        {
            get { return (Brush)GetValue(TickColorProperty); }
            set { SetValue(TickColorProperty, value); }
        }

        public Brush SegmentColor
        {
            get { return (Brush)GetValue(SegmentColorProperty); }
            set { SetValue(SegmentColorProperty, value); }
        }
    }
}
