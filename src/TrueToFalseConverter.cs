/*
 * Negates a bool in both directions. Any value that is not a bool, null included, counts as false
 * and so becomes true.
 */
using System.Globalization;

namespace Cyronex.Converter
{
    /// <summary>
    /// Negates a bool.
    /// </summary>
    public class TrueToFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
