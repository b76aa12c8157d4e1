/*
 * Lets the user pick a file path through a standard Win32 open or save dialog and exposes the
 * choice as the bindable FilePath. The Open flag chooses the dialog, and Header, DefaultExtension
 * and Filter are copied onto it before it is shown; CheckFileExists is passed on only in open
 * mode. FilePath both seeds the dialog and receives the chosen name, but only when the user
 * confirms, so cancelling leaves it as it was.
 */
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for FileSelectControl.xaml
    /// </summary>
    public partial class FileSelectControl : UserControl
    {
        public FileSelectControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(FileSelectControl), new PropertyMetadata(""));
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(FileSelectControl), new PropertyMetadata(""));
        public string FilePath
        {
            get { return (string)GetValue(FilePathProperty); }
            set { SetValue(FilePathProperty, value); }
        }
        public static readonly DependencyProperty DefaultExtensionProperty = DependencyProperty.Register("DefaultExtension", typeof(string), typeof(FileSelectControl), new PropertyMetadata(".*"));
        public string DefaultExtension
        {
            get { return (string)GetValue(DefaultExtensionProperty); }
            set { SetValue(DefaultExtensionProperty, value); }
        }
        /// <summary>
        /// Uses the dialog filter format of a description and a pattern separated by a bar; the
        /// default shows every file.
        /// </summary>
        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(FileSelectControl), new PropertyMetadata("All documents (*.*)|*.*"));
        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }
        public static readonly DependencyProperty CheckFileExistsProperty = DependencyProperty.Register("CheckFileExists", typeof(bool), typeof(FileSelectControl), new PropertyMetadata(false));
        public bool CheckFileExists
        {
            get { return (bool)GetValue(CheckFileExistsProperty); }
            set { SetValue(CheckFileExistsProperty, value); }
        }
        /// <summary>
        /// True selects an open dialog, false a save dialog; the default is open.
        /// </summary>
        public static readonly DependencyProperty OpenProperty = DependencyProperty.Register("Open", typeof(bool), typeof(FileSelectControl), new PropertyMetadata(true));
        public bool Open
        {
            get { return (bool)GetValue(OpenProperty); }
            set { SetValue(OpenProperty, value); }
        }

        void Select_Click(object sender, RoutedEventArgs e)
        {
            if (this.Open == true)
            {
                var dlg = new OpenFileDialog();
                dlg.Title = Header;
                // The start folder is taken from the current path only when there is one; for
                // data\run\a.txt it becomes data\run.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    dlg.InitialDirectory = System.IO.Path.GetDirectoryName(FilePath);
                }
                dlg.FileName = FilePath;
                dlg.DefaultExt = DefaultExtension;
                dlg.Filter = Filter;
                // Passed through as set, so with the default of false an open dialog also accepts
                // names of files that do not exist.
                dlg.CheckFileExists = CheckFileExists;
                if (dlg.ShowDialog() == true)
                {
                    FilePath = dlg.FileName;
                }
            }
            else
            {
                // Save mode sets no start folder and always turns off CheckFileExists, so a name
                // for a file that does not exist yet is accepted.
                var dlg = new SaveFileDialog();
                dlg.Title = Header;
                dlg.FileName = FilePath;
                dlg.DefaultExt = DefaultExtension;
                dlg.Filter = Filter;
                dlg.CheckFileExists = false;
                if (dlg.ShowDialog() == true)
                {
                    FilePath = dlg.FileName;
                }
            }
        }
    }
}
