// Stand-in for AduSkin's message box (not served by any registry here): hands on to the WPF
// MessageBox.
using System.Windows;

namespace AduSkin.Controls.Metro
{
    public static class AduMessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(text, caption, button);
        }

        /// <summary>
        /// The WPF MessageBox labels its own buttons, so the yes and no texts are not shown.
        /// </summary>
        public static MessageBoxResult ShowYesNo(string text, string caption, string yes, string no)
        {
            return MessageBox.Show(text, caption, MessageBoxButton.YesNo);
        }
    }
}
