using System.Windows;
using Displaying.ViewModel;
using Utils;

namespace SampleApp.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The window's place and size persist under "MainWindow"; questions to the user open as
        /// dialogs over it.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            WindowRect windowRect = new WindowRect("MainWindow");
            windowRect.Title = AppTitle.GetTitle();
            windowRect.SubScripeToUserMessage();
            DataContext = windowRect;
        }
    }
}
