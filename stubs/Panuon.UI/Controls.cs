// Stand-in for the Panuon.UI control library (not served by any registry here): the three
// controls src/ uses are the plain WPF controls they derive from.
using System.Windows.Controls;

namespace Panuon.UI
{
    public class PUButton : Button
    {
    }

    public class PUTextBox : TextBox
    {
    }

    public class PUComboBox : ComboBox
    {
    }
}
