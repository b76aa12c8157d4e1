/*
 * Converts a GDI+ Bitmap to a WPF BitmapSource by saving it as BMP into a memory stream and
 * decoding a frozen BitmapImage from that stream.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Utils
{
    public static class DrawingBitmapExtensions
    {
        public static BitmapSource ToImageSource(this Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                stream.Position = 0;

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes all pixels during EndInit, so the image outlives the disposed
                // stream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();

                image.Freeze();

                return image;
            }
        }
    }
}
