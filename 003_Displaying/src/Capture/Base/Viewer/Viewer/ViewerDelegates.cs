/*
 * Delegate signatures for handing an image source or an Image element to code that displays it.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Capture.Base.Viewer.Viewer {
    public delegate void ShowBitmapDelegate(ImageSource source);
    public delegate void ShowImageDelegate(Image image);
}
