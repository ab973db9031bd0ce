/*
 * Lower-cases string values using the current culture rather than the culture argument. A
 * non-string value, including null, passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ice.Converters
{
    public class ToLowerConverter : MarkupConverter
    {
        protected override object Convert(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            var stringValue = value as string;
            if (stringValue == null) return value;
            return stringValue.ToLower();
        }

        protected override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            // Binding.DoNothing leaves the source untouched, so this conversion works one way
            // only.
            return Binding.DoNothing;
        }
    }
}
