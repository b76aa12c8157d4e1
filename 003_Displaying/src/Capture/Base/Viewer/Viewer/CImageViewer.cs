using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Displaying.Model;

namespace Capture.Base.Viewer.Viewer
{
    /// <summary>
    /// Same loading as ImageDisplayer, but it raises its own showBitmap event, so ImageDisplayer's
    /// handlers do not receive these images. At least one handler has to be attached.
    /// </summary>
    public sealed class CImageViewer
    {
        public static event ShowBitmapDelegate showBitmap;
        private static readonly CImageViewer instance = new CImageViewer();

        public static void ShowFromPath(String path)
        {
            if (path.Length == 0)
            {
                return;
            }
            BitmapImage bitmapImage = new BitmapImage();
            // BitmapImage.UriSource must be in a BeginInit/EndInit block.
            bitmapImage.BeginInit();
            // Decoded at 600 pixels wide, with the height scaled to keep the aspect ratio.
            bitmapImage.DecodePixelWidth = 600;
            // The whole file is read during EndInit, so it is not held open afterwards.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            // new Uri needs an absolute path or URI; a relative one throws UriFormatException.
            bitmapImage.UriSource = new Uri(path);
            bitmapImage.EndInit();
            // Freeze() method gets your image thread safe.
            bitmapImage.Freeze();
            showBitmap(bitmapImage);
        }

        public static void ShowBitmap(ImageSource bitmap)
        {
            // Freezing a clone leaves the caller's image modifiable.
            ImageSource newImage = bitmap.Clone();
            // Freeze() method gets your image thread safe.
            newImage.Freeze();
            showBitmap(newImage); // This should be the last step to set the image to image source
        }

        public static CImageViewer Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
