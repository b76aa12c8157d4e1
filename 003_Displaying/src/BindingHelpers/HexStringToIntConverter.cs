/*
 * Shows an int as a 0x-prefixed hexadecimal string and parses such a string back into an int.
 */
using System;
namespace Displaying.BindingHelpers
{
    public class HexStringToIntConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String val = "0x";
            // Digits are lowercase with no padding: 255 gives "0xff" and 16 gives "0x10".
            val += System.Convert.ToString((int)value,16);
            return val;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            String temp = value as string;
            if (temp.StartsWith("0x"))
            {
                // Both "0x1A" and "1A" yield 26.
                temp = temp.Substring(2);
            }
            int val = System.Convert.ToInt32(temp,16);
            return val;
        }
    }
}
