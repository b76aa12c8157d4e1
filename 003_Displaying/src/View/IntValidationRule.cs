/*
 * Accepts text that parses as an int and lies within Min and Max, with both bounds included.
 */
using System;
using System.Windows.Controls;
using System.Globalization;

namespace Displaying.View
{
    public class IntValidationRule : ValidationRule
    {
        public int Max { get; set; }
        public int Min { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int num;
            // Parsing fails on non-numbers, on decimals and on values beyond the int range. Every
            // failure gives the same message, such as "has to be a whole number from 0 to 10" for
            // Min 0 and Max 10.
            if (!Int32.TryParse(value as string, out num))
            {
                return new ValidationResult(false, String.Format("has to be a whole number from {0} to {1}", Min, Max));
            }
            else
            {
                // With Min 0 and Max 10, "10" passes, while "11" and "-1" fail.
                if (num < Min)
                {
                    return new ValidationResult(false, String.Format("has to be a whole number from {0} to {1}", Min, Max));
                }
                if (num > Max)
                {
                    return new ValidationResult(false, String.Format("has to be a whole number from {0} to {1}", Min, Max));
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
