// Stand-in for Panuon.UI.Silver's Switch (not served by any registry here): a toggle button
// with the bullet size properties the XAML sets.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Panuon.UI.Silver
{
    public class Switch : ToggleButton
    {
        public static readonly DependencyProperty BulletWidthProperty =
            DependencyProperty.Register("BulletWidth", typeof(double), typeof(Switch), new PropertyMetadata(0.0));

        public static readonly DependencyProperty BulletHeightProperty =
            DependencyProperty.Register("BulletHeight", typeof(double), typeof(Switch), new PropertyMetadata(0.0));

        public double BulletWidth
        {
            get { return (double)GetValue(BulletWidthProperty); }
            set { SetValue(BulletWidthProperty, value); }
        }

        public double BulletHeight
        {
            get { return (double)GetValue(BulletHeightProperty); }
            set { SetValue(BulletHeightProperty, value); }
        }
    }
}
