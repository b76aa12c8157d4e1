/*
 * Wraps two Windows Forms DateTimePickers, one for the date and one for the time, behind a two-way
 * bindable Time property. A change to Time is copied into both pickers, and a change in either
 * picker rebuilds Time from its own part plus the other part of the current Time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Displaying.View
{
    public partial class DateTimeControl : System.Windows.Controls.UserControl
    {

        public DateTimeControl()
        {
            InitializeComponent();
        }

        public DateTime Time
        {
            get
            {
                return (DateTime)GetValue(TimeProperty);
            }
            set
            {
                SetValue(TimeProperty, value);
            }
        }

        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time",
                typeof(DateTime),
                typeof(DateTimeControl),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnTimeChanged))
                {
                    BindsTwoWayByDefault = true
                });

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTime dt = (DateTime)e.NewValue;
            // Time defaults to DateTime.MinValue, so this keeps an unset Time out of the pickers;
            // both pickers get the full value and each shows its own part.
            if (dt > DateTime.MinValue && dt < DateTime.MaxValue)
            {
                (d as DateTimeControl).DatePicker.Value = dt;
                (d as DateTimeControl).TimePicker.Value = dt;
            }
        }

        private void DatePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker datePicker = sender as DateTimePicker;
            DateTime dt = datePicker.Value;
            // Only year, month and day come from the picker; hour, minute and second are kept from
            // Time, and milliseconds are dropped.
            Time = new DateTime(dt.Year, dt.Month, dt.Day, Time.Hour, Time.Minute, Time.Second);
        }

        private void TimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker timePicker = sender as DateTimePicker;
            DateTime dt = timePicker.Value;
            // A year of 1001 or less counts as unset, as with the MinValue default; then the time
            // picker's date is taken as well, so Time does not stay in year 1.
            if (Time.Year > 1001) //if the value is not set bring this to the front
            {
                Time = new DateTime(Time.Year, Time.Month, Time.Day, dt.Hour, dt.Minute, dt.Second);
            }
            else
            {
                Time = new DateTime(dt.Year,dt.Month,dt.Day, dt.Hour, dt.Minute, dt.Second);
            }
        }
    }
}
