/*
 * TextBox whose Text is bound two-way to its own string Value property, with a HexValidationRule
 * checking the text on every change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Displaying.View
{
    public class HexBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register(
            "Value",
            typeof(string),
            typeof(HexBox),
            new PropertyMetadata("0x0000")
        );

        Binding binding;
        HexValidationRule hexValidationRule = new HexValidationRule();

        public HexBox()
        {
            this.Loaded += new RoutedEventHandler(HexBoxLoaded);
        }

        private void HexBoxLoaded(object sender, RoutedEventArgs e) 
        {
            binding = new Binding();
            // The binding source is found by this box's own Name, so Text mirrors the box's own
            // Value.
            binding.ElementName = this.Name;
            binding.Path = new PropertyPath("Value");
            binding.Mode = BindingMode.TwoWay;
            // The rule also runs when Value flows into Text, so a bad default or bound value is
            // flagged without typing; PropertyChanged sends each keystroke on to Value.
            hexValidationRule.ValidatesOnTargetUpdated = true;
            binding.ValidationRules.Add(hexValidationRule);
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            this.SetBinding(TextBox.TextProperty, binding);
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }
    }
}
