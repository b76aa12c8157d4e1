/*
 * Code-behind for a custom window title bar: its minimize, maximize/restore and close buttons act
 * on whichever window hosts the control, and a left-button press on the bar drags that window.
 * Three boolean dependency properties decide at load time whether each button's grid column keeps
 * its width, and an integer property rounds the bar's top corners.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Displaying.ViewModel;

namespace Displaying.View {
    /// <summary>
    /// Interaction logic for TitlebarControl.xaml
    /// </summary>
    public partial class TitlebarControl : UserControl {
        /// <summary>
        /// All three Can* flags default to true, so every button shows unless its flag is set to
        /// false before the control loads.
        /// </summary>
        public static readonly DependencyProperty CanMinimizeProperty = DependencyProperty.Register("CanMinimize", typeof(bool), typeof(TitlebarControl), new PropertyMetadata(true));
        public static readonly DependencyProperty CanMaximizeProperty = DependencyProperty.Register("CanMaximize", typeof(bool), typeof(TitlebarControl), new PropertyMetadata(true));
        public static readonly DependencyProperty CanCloseProperty    = DependencyProperty.Register("CanClose", typeof(bool), typeof(TitlebarControl), new PropertyMetadata(true));
        public static readonly DependencyProperty UpperRadiusProperty = DependencyProperty.Register("UpperRadius", typeof(int), typeof(TitlebarControl), new PropertyMetadata(0));

        public bool CanMinimize { get { return (bool)GetValue(CanMinimizeProperty); } set { SetValue(CanMinimizeProperty, value); } }
        public bool CanMaximize { get { return (bool)GetValue(CanMaximizeProperty); } set { SetValue(CanMaximizeProperty, value); } }
        public bool CanClose { get { return (bool)GetValue(CanCloseProperty); } set { SetValue(CanCloseProperty, value); } }
        public int UpperRadius { get { return (int)GetValue(UpperRadiusProperty); } set { SetValue(UpperRadiusProperty, value); } }

        public TitlebarControl() {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)       
        {
   
            // The flags are read only here, on Loaded; changing one afterwards does not show or
            // hide a button, because nothing else in this class touches the column widths.
            if (!CanMinimize)
            {
                // Columns 1, 2 and 3 are tied to the minimize, maximize and close flags in that
                // order; a zero pixel width collapses the column without removing it.
                TitleGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            }
            if (!CanMaximize)
            {
                TitleGrid.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Pixel);
            }
            if (!CanClose)
            {
                TitleGrid.ColumnDefinitions[3].Width = new GridLength(0, GridUnitType.Pixel);
            }

            // Example: UpperRadius 8 gives CornerRadius(8, 8, 0, 0), which rounds the top-left and
            // top-right corners and keeps the bottom edge square.
            TitleBorder.CornerRadius = new CornerRadius(UpperRadius, UpperRadius, 0, 0);
        }

        private void Minimize_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).WindowState = WindowState.Minimized;
        }

        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the state: Normal goes to Maximized, while Maximized or Minimized go back to
            // Normal.
            if (Window.GetWindow(this).WindowState == WindowState.Normal)
            {
                Window.GetWindow(this).WindowState = WindowState.Maximized;
            }
            else
            {
                Window.GetWindow(this).WindowState = WindowState.Normal;
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which is why it runs from this button-down
            // handler.
            Window.GetWindow(this).DragMove();
        }

    }
}
