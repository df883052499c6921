// Stand-in for Panuon.UI.Silver's PendingBox (not served by any registry here): a small window
// that shows the message until its handler is closed.
using System.Windows;
using System.Windows.Controls;

namespace Panuon.UI.Silver
{
    public interface IPendingHandler
    {
        void Close();
    }

    public static class PendingBox
    {
        public static IPendingHandler Show(string message, string title)
        {
            var window = new Window
            {
                Title = title,
                Content = new TextBlock { Text = message, Margin = new Thickness(20) },
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current?.MainWindow
            };
            window.Show();
            return new WindowHandler(window);
        }

        private class WindowHandler : IPendingHandler
        {
            private readonly Window window;

            public WindowHandler(Window window)
            {
                this.window = window;
            }

            public void Close()
            {
                window.Close();
            }
        }
    }
}
