using System;
using System.Globalization;
using System.Windows.Data;

namespace SoldeRo.Helpers
{
    /// <summary>
    /// Hands a MultiBinding's values to a command as one object[]; WPF reuses its own array, so a
    /// copy is returned.
    /// </summary>
    public class ObjectArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
