/*
 * WPF binding converter that collapses an element when the bound value is null and shows it for
 * any other value. Converting back is not supported and throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
namespace Ice.Converters
{
    public class CollapseIfNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
