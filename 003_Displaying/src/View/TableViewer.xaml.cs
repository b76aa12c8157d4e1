/*
 * Loads the table view's XAML and binds it to a TableViewerModel that the control creates for
 * itself.
 */
using System.Windows.Controls;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for TableViewer.xaml
    /// </summary>
    public partial class TableViewer : UserControl
    {
        public TableViewer()
        {
            InitializeComponent();
            this.DataContext = new Displaying.ViewModel.TableViewerModel();
        }
    }
}
