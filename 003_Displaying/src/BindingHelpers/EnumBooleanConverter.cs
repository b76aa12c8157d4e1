/*
 * Converts between an enum property and one boolean per enum member, as used for a group of radio
 * or check buttons where each button passes one member name as the converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Displaying.BindingHelpers
{
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            // Parse throws if the parameter is not a member name. Example: value Mode.Fast with
            // parameter "Fast" gives true, and with "Slow" gives false.
            object parameterValue = Enum.Parse(value.GetType(), parameterString);

            if (parameterValue.Equals(value))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only a checked button writes its member back; an unchecked one leaves the source as it is.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            if (!true.Equals(value))
                return Binding.DoNothing;

            // targetType supplies the enum type, because value here is only a bool.
            return Enum.Parse(targetType, parameterString);
        }
    }
}
