/*
 * Lets the user pick a folder through the Windows Forms folder browser and exposes it as the
 * bindable Folder property, which seeds the dialog and is overwritten only when the user presses
 * OK.
 */
using System.Windows;
using System.Windows.Controls;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for FolderSelectControl.xaml
    /// </summary>
    public partial class FolderSelectControl : UserControl
    {
        public FolderSelectControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(FolderSelectControl), new PropertyMetadata(""));
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        /// <summary>
        /// Registered under the name Folder, matching the CLR property, so bindings use Folder even
        /// though the field is called FolderPathProperty.
        /// </summary>
        public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("Folder", typeof(string), typeof(FolderSelectControl), new PropertyMetadata(""));
        public string Folder
        {
            get { return (string)GetValue(FolderPathProperty); }
            set { SetValue(FolderPathProperty, value); }
        }

        void Select_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.Description = Header;
            // An empty Folder, the default, leaves the dialog at its own starting location.
            if (Folder.Length > 0)
            {
                dlg.SelectedPath = Folder;
            }
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Folder = dlg.SelectedPath;
            }
        }

    }
}
