/*
 * LogEntry pairs a Model.Logger.LogType with its message for display in a log list, and
 * LogTypeToColorConverter turns that type into a color name for a binding: errors red, warnings
 * brown, every other type black.
 */
using System;

namespace Displaying.ViewModel
{
    public class LogEntry
    {
        public LogEntry(Model.Logger.LogType type, string text)
        {
            LogType = type;
            Text = text;
        }
        public Model.Logger.LogType LogType { get;  set; }
        public String Text { get;  set; }
    }
}

namespace Displaying.View
{
    public class LogTypeToColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object Value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String color = "Black";

            // Unboxing requires Value to be a boxed LogType; null or any other type throws.
            switch ((Model.Logger.LogType)Value)
            {
                case Model.Logger.LogType.LogTypeError: color = "Red"; break;
                case Model.Logger.LogType.LogTypeWarning: color = "Brown"; break;
                default: color = "Black"; break;
            }

            return (color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ("");
        }
    }
}
