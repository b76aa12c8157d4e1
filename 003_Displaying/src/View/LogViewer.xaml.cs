using Displaying.Model;
using Displaying.ViewModel;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for LogViewer.xaml
    /// </summary>
    public partial class LogViewer : UserControl
    {
        /// <summary>
        /// Each log viewer creates a model that registers itself with Logger, so the newest viewer
        /// created receives the log messages.
        /// </summary>
        public LogViewer()
        {
            InitializeComponent();
            this.DataContext = new Displaying.ViewModel.LogViewerModel();
            ListView2.ItemsSource = (this.DataContext as Displaying.ViewModel.LogViewerModel).Entries;
            add_copy_handle();
        }
        private void ScrollViewChanged(object sender, ScrollChangedEventArgs e)
        { 
            // Only jumps to the end when content grows, so the user can scroll back while nothing
            // new arrives.
            if (e.ExtentHeightChange > 0.0)
            { 
                ((ScrollViewer)e.OriginalSource).ScrollToEnd(); 
            } 
        }
        void copy_selected()
        {
            if (ListView2.SelectedItems.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (LogEntry it in ListView2.SelectedItems)
                {
                    sb.AppendLine(it.Text);
                }
                try
                {
                    Clipboard.SetData(DataFormats.Text, sb.ToString());
                }
                catch (Exception)
                {
                    // Copying to clipboard can potentially fail - for example, if another application is holding the
                    // clipboard open.
                }
            }
        }
        /// <summary>
        /// Ctrl+C is bound directly on the list so selected lines are copied as plain text, one per
        /// line.
        /// </summary>
        void add_copy_handle()
        {
            ExecutedRoutedEventHandler Handle_copy = delegate (object sender_, ExecutedRoutedEventArgs arg_)
            {
                this.copy_selected();
            };
            RoutedCommand copyCommand = new RoutedCommand("Copy", typeof(GridView));
            copyCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Control, "Copy"));
            ListView2.CommandBindings.Add(new CommandBinding(copyCommand, Handle_copy));
            //
            // Check if clipboard opens up.
            //
            try
            {
                // Only reads the clipboard, so whatever the user has on it stays.
                Clipboard.GetDataObject();
            }
            catch (Exception)
            {
                // Copying to clipboard can potentially fail - for example, if another application is holding the
                // clipboard open.
            }
        }
    }
}
