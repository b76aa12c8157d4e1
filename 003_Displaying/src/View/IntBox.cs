/*
 * TextBox whose Text is bound two-way to its own int Value, with an IntValidationRule that rejects
 * text that is not a whole number between the box's Min and Max. Min and Max default to the full
 * int range. Changing either one copies both into the rule and refreshes the text, so the check
 * reruns against the new limits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Displaying.View
{
    public class IntBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(
            "Value",
            typeof(int),
            typeof(IntBox),
          new PropertyMetadata(0)
        );

        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
        "Min",
        typeof(int),
        typeof(IntBox),
      new PropertyMetadata(int.MinValue, new PropertyChangedCallback(LimitChanged))
    );

        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
        "Max",
        typeof(int),
        typeof(IntBox),
      new PropertyMetadata(int.MaxValue, new PropertyChangedCallback(LimitChanged))
        );

        Binding binding;
        /// <summary>
        /// There is one rule per box. IntBoxLoaded and LimitChanged copy Min and Max into it,
        /// because the rule holds no link to these properties.
        /// </summary>
        IntValidationRule intValidationRule = new IntValidationRule();

        public IntBox()
        {
            this.Loaded += new RoutedEventHandler(IntBoxLoaded);
        }

        private void IntBoxLoaded(object sender, RoutedEventArgs e)
        {
            binding = new Binding();
            // The source is this box, found by its own Name, so Text mirrors the box's int Value.
            binding.ElementName = this.Name;
            binding.Path = new PropertyPath("Value");
            binding.Mode = BindingMode.TwoWay;
            // LimitChanged never runs for a default limit, so the rule takes the box's limits here.
            intValidationRule.Max = Max;
            intValidationRule.Min = Min;
            // The rule also runs when Value is pushed into Text, and PropertyChanged sends each
            // keystroke on to Value, so out-of-range text is flagged while it is typed.
            intValidationRule.ValidatesOnTargetUpdated = true;
            binding.ValidationRules.Add(intValidationRule);
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            this.SetBinding(TextBox.TextProperty, binding);
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public int Min
        {
            get
            {
                return (int)GetValue(MinProperty);
            }
            set
            {
                SetValue(MinProperty, value);
            }
        }

        public int Max
        {
            get
            {
                return (int)GetValue(MaxProperty);
            }
            set
            {
                SetValue(MaxProperty, value);
            }
        }

        /// <summary>
        /// Runs for a change to either limit and copies both, so the rule never holds one new bound
        /// and one stale bound.
        /// </summary>
        static void LimitChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            IntBox intBox = obj as IntBox;
            intBox.intValidationRule.Max = intBox.Max;
            intBox.intValidationRule.Min = intBox.Min;
            // Before the box has loaded there is no binding yet, and the limits reach the rule in
            // IntBoxLoaded. Otherwise UpdateTarget rewrites Text from Value, which reruns the
            // rule: with Value 15 and Max lowered to 10, the box turns invalid at once.
            BindingExpression eb = intBox.GetBindingExpression(TextBox.TextProperty);
            if (eb != null)
            {
                eb.UpdateTarget();
            }
        }
    }
}
