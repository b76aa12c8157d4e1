using System.Windows.Media.Imaging;
using System.Windows.Media;
using System;

namespace Displaying.Model
{
    public delegate void ShowBitmapDelegate(ImageSource bitmapImage);

    /// <summary>
    /// Static hub: loads or copies an image and passes a frozen copy to the showBitmap handlers, at
    /// least one of which has to be attached.
    /// </summary>
    public class ImageDisplayer
    {
        public static event ShowBitmapDelegate showBitmap;
        public static void Show(String path)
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

        public static void Show(ImageSource bitmap)
        {
            // Freezing a clone leaves the caller's image modifiable.
            ImageSource newImage = bitmap.Clone();
            // Freeze() method gets your image thread safe.
            newImage.Freeze();
            showBitmap(newImage); // This should be the last step to set the image to image source
        }
    }
}
