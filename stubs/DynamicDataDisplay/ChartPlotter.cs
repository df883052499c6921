// Stand-in for DynamicDataDisplay's ChartPlotter (the library is not served by any registry
// here): a panel that draws each added graph as a line scaled to its own size, with a frame for
// the grid and a legend of the graph descriptions.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ChartPlotter : Grid
    {
        private readonly StackPanel legend = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Top
        };

        public ChartPlotter()
        {
            AxisGrid = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            Children.Add(AxisGrid);
            Children.Add(legend);
            ClipToBounds = true;
        }

        public Border AxisGrid { get; }

        public HorizontalIntegerAxis HorizontalAxis => Children.OfType<HorizontalIntegerAxis>().FirstOrDefault();

        public bool LegendVisible
        {
            get { return legend.Visibility == Visibility.Visible; }
            set { legend.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        internal void AddLine<T>(EnumerableDataSource<T> source, Color color, double thickness, string description)
        {
            var brush = new SolidColorBrush(color);
            var line = new Polyline { Stroke = brush, StrokeThickness = thickness };
            Children.Add(line);
            legend.Children.Add(new TextBlock { Text = description, Foreground = brush });
            void Redraw() => line.Points = Scale(source.GetPoints(), ActualWidth, ActualHeight);
            source.DataChanged += (sender, e) => Redraw();
            SizeChanged += (sender, e) => Redraw();
            Redraw();
        }

        /// <summary>
        /// Stretches the points over width × height, the smallest value at the left or bottom.
        /// </summary>
        private static PointCollection Scale(List<Point> points, double width, double height)
        {
            var scaled = new PointCollection();
            if (points.Count == 0)
            {
                return scaled;
            }
            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            double spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            foreach (var p in points)
            {
                scaled.Add(new Point((p.X - minX) / spanX * width, height - (p.Y - minY) / spanY * height));
            }
            return scaled;
        }
    }

}

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public static class Plotter2DExtensions
    {
        public static void AddLineGraph<T>(this ChartPlotter plotter, EnumerableDataSource<T> source, Color color, double thickness, string description)
        {
            plotter.AddLine(source, color, thickness, description);
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Axes
{
    /// <summary>
    /// Stands for an axis of whole numbers; it draws nothing here.
    /// </summary>
    public class HorizontalIntegerAxis : FrameworkElement
    {
        public double ConvertToDouble(int value)
        {
            return value;
        }

        public void Remove()
        {
            (Parent as Panel)?.Children.Remove(this);
        }
    }
}
