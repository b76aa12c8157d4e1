/*
 * Accepts text that parses as a 32-bit hexadecimal number, with or without a leading 0x.
 */
using System;
using System.Windows.Controls;
using System.Globalization;

namespace Displaying.View
{
    public class HexValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int num;
            string s = value as String;
            if (s.StartsWith("0x"))
            {
                // HexNumber parsing does not accept the 0x prefix, so it is cut off first: "0x1F"
                // is checked as "1F" and passes, while "0xG1" fails.
                s = s.Substring(2,s.Length-2);
            }
            if (!Int32.TryParse(s, NumberStyles.HexNumber, cultureInfo.NumberFormat, out num))
            {
                return new ValidationResult(false, String.Format("has to be hexadecimal"));
            }

            return new ValidationResult(true, null);
        }
    }
}
