// Stand-in for Telerik UI for .NET MAUI: StringToBoolConverter, true for a non-empty string.
using System.Globalization;

namespace Telerik.Maui.Controls;

public class StringToBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !string.IsNullOrEmpty(value?.ToString());
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
