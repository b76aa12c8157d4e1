/*
 * Negates a bool in both directions, so true shows as false and false as true; a null value gives
 * false either way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Displaying.BindingHelpers
{
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            return !(bool)value;
        }
    }
}
