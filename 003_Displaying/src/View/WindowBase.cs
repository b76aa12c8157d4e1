/*
 * A Window subclass that adds three bindable flags, CanMinimize, CanMaximize and CanClose, each a
 * dependency property that defaults to true so XAML styles, templates or bindings can set them per
 * window; nothing in this class reads the flags itself.
 */
using System.Windows;

namespace Displaying.View
{
    public class WindowBase : System.Windows.Window
    {
        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue; bindings and styles set the
        /// dependency property directly, so any extra logic placed in this getter or setter would
        /// be skipped.
        /// </summary>
        public bool CanMinimize
        {
            get
            {
                return ((bool)GetValue(CanMinimizeProperty));
            }
            set
            {
                SetValue(CanMinimizeProperty, value);
            }
        }
        /// <summary>
        /// The registered name must stay equal to the wrapper's name for XAML to resolve it, and
        /// PropertyMetadata(true) supplies the default.
        /// </summary>
        public static readonly DependencyProperty CanMinimizeProperty =
            DependencyProperty.Register("CanMinimize", typeof(bool), typeof(WindowBase),
            new PropertyMetadata(true));

        public bool CanMaximize
        {
            get
            {
                return ((bool)GetValue(CanMaximizeProperty));
            }
            set
            {
                SetValue(CanMaximizeProperty, value);
            }
        }
        public static readonly DependencyProperty CanMaximizeProperty =
            DependencyProperty.Register("CanMaximize", typeof(bool), typeof(WindowBase),
            new PropertyMetadata(true));

        public bool CanClose
        {
            get
            {
                return ((bool)GetValue(CanCloseProperty));
            }
            set
            {
                SetValue(CanCloseProperty, value);
            }
        }
        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.Register("CanClose", typeof(bool), typeof(WindowBase),
            new PropertyMetadata(true));
    }
}
