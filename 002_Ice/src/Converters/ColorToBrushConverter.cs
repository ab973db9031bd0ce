/*
 * Converts a Color into a frozen SolidColorBrush for WPF bindings, and a brush back into its
 * colour. A static cache shared by every converter instance keeps one brush per distinct colour.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Ice.Converters
{
    public class ColorToBrushConverter : IValueConverter
    {
        /// <summary>
        /// The cache only grows: each distinct colour ever converted keeps its brush for the life
        /// of the process.
        /// </summary>
        private static Dictionary<Color, SolidColorBrush> CachedBrushes = new Dictionary<Color, SolidColorBrush>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields the shared black brush; any other value must be a Color or the
            // cast below throws.
            if (null == value)
                return Brushes.Black;

            return GetCachedBrushFromColor((Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var solidColor = value as SolidColorBrush;
            // Any other value, including a gradient brush, converts back to null.
            if (null != solidColor)
                return solidColor.Color;

            return null;
        }

        private static SolidColorBrush GetCachedBrushFromColor(Color color)
        {
            if (!CachedBrushes.ContainsKey(color))
            {
                var solidColorBrush = new SolidColorBrush(color);
                // Freezing makes the brush immutable, so the one cached instance can be shared by
                // many bindings.
                solidColorBrush.Freeze();
                CachedBrushes[color] = solidColorBrush;
            }

            return CachedBrushes[color];
        }
    }
}
