using System.Windows;
using Displaying.ViewModel;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for ModalDialogView.xaml
    /// </summary>
    public partial class ModalDialogView : Window
    {
        public ModalDialogView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The view model's Close may be raised from a controller thread, so the window is closed
        /// on its own dispatcher.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ModalDialogViewModel viewModel = e.NewValue as ModalDialogViewModel;
            if (viewModel != null)
            {
                viewModel.Close += (s, args) => Dispatcher.BeginInvoke((System.Action)Close);
            }
        }
    }
}
