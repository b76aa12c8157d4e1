/*
 * Provides a text box that edits a double within a range and checks every edit against those
 * limits. Once loaded, the box binds its own Text to its own Value through a two-way binding that
 * carries a DoubleValidationRule. The rule keeps copies of Min and Max, which LimitChanged
 * refreshes whenever either limit changes before pushing Value back into Text, so the shown text
 * is checked against the new range.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Displaying.View
{
    public class DoubleBox : TextBox
    {
        private Binding binding;
        /// <summary>
        /// Created with the box so LimitChanged can set its limits even before Loaded, when no
        /// binding holds it yet.
        /// </summary>
        private DoubleValidationRule doubleValidationRule = new DoubleValidationRule();
        public DoubleBox()
        {
            Loaded += DoubleBoxLoaded;
        }

        void DoubleBoxLoaded(object sender, RoutedEventArgs e)
        {
            binding = new Binding();
            // The source is found by this box's own Name, so the binding links Text to this same
            // element's Value.
            binding.ElementName = Name;
            binding.Path = new PropertyPath("Value");
            binding.Mode = BindingMode.TwoWay;
            // LimitChanged never runs for a default limit, so the rule takes the box's limits here.
            doubleValidationRule.Max = Max;
            doubleValidationRule.Min = Min;
            // Also validates when Value is pushed into Text, which is what lets the UpdateTarget
            // call in LimitChanged re-check the shown text against new limits.
            doubleValidationRule.ValidatesOnTargetUpdated = true;
            binding.ValidationRules.Add(doubleValidationRule);
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Each keystroke is validated and, if it passes, converted and written to Value at
            // once; a failing entry leaves Value unchanged.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            SetBinding(DoubleBox.TextProperty, binding);
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }
        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }


        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(DoubleBox), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MinProperty = DependencyProperty.Register("Min", typeof(double), typeof(DoubleBox), new PropertyMetadata(Double.MinValue, LimitChanged));
        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register("Max", typeof(double), typeof(DoubleBox), new PropertyMetadata(Double.MaxValue, LimitChanged));


        private static void LimitChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            DoubleBox doubleBox = obj as DoubleBox;
            doubleBox.doubleValidationRule.Max = doubleBox.Max;
            doubleBox.doubleValidationRule.Min = doubleBox.Min;
            var expression = doubleBox.GetBindingExpression(DoubleBox.TextProperty);
            // Before Loaded there is no binding yet; DoubleBoxLoaded copies the limits again when it
            // attaches the rule.
            if (expression != null)
                expression.UpdateTarget();
        }
    }

    public class DoubleValidationRule : ValidationRule
    {
        public double Max
        {
            set;
            get;
        }
        public double Min
        {
            set;
            get;
        }
        /// <summary>
        /// Bounds are inclusive: with Min 0 and Max 10, "10" passes, while "12" and "abc" both fail
        /// with "has to be a number from 0 to 10".
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            double val;

            if (!double.TryParse(value as string, out val))
                return new ValidationResult(false, string.Format("has to be a number from {0} to {1}", Min, Max));

            if (val < Min)
                return new ValidationResult(false, string.Format("has to be a number from {0} to {1}", Min, Max));

            if (val > Max)
                return new ValidationResult(false, string.Format("has to be a number from {0} to {1}", Min, Max));

            return new ValidationResult(true, null);
        }
    }
}
