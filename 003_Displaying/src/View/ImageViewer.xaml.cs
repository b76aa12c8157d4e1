/*
 * Hosts an ImageViewerModel of its own as DataContext and raises the bindable NewContent flag when
 * that model reports a change to Bitmap.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Displaying.View
{
    /// <summary>
    /// Interaction logic for ImageViewer.xaml
    /// </summary>
    public partial class ImageViewer : UserControl
    {
        public ImageViewer()
        {
            InitializeComponent();
            var v = new Displaying.ViewModel.ImageViewerModel();
            this.DataContext = v;
            v.PropertyChanged += OnNewContent;
        }
        private void OnNewContent(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Bitmap")
            {
                // This code only ever sets the flag to true; changes to any other model property
                // leave it alone.
                NewContent = true;
            }
        }
        public static readonly DependencyProperty NewContentProperty = DependencyProperty.Register("NewContent", typeof(bool), typeof(ImageViewer), new PropertyMetadata(false));
        public bool NewContent
        {
            get { return (bool)GetValue(NewContentProperty); }
            set { SetValue(NewContentProperty, value); }
        }
    }
}
