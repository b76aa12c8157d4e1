/*
 * Loads the diagram view's XAML and binds it to a DiagramViewerModel that the control creates for
 * itself.
 */
using System.Windows.Controls;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for DiagramViewer.xaml
    /// </summary>
    public partial class DiagramViewer : UserControl
    {
        public DiagramViewer()
        {
            InitializeComponent();
            this.DataContext = new Displaying.ViewModel.DiagramViewerModel();
        }
    }
}
