/*
 * Holds the image and display settings for an image view. A static showBitmap event delivers an
 * ImageSource from any thread, and ShowBitmap queues the assignment to Bitmap on the UI
 * dispatcher, whose setter raises the change notification. Brightness, Contrast, Gamma and the
 * three Auto flags are plain notifying values with defaults 1, 1, 1.8 and false; nothing in this
 * class applies them to the image.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Displaying.ViewModel
{
    public class ImageViewerModel : ViewModelBase
    {
        public ImageViewerModel()
        {
            Model.ImageDisplayer.showBitmap += ShowBitmap;
        }

        /// <summary>
        /// When Application.Current is null, as outside a running WPF application, the image is
        /// dropped without notice. The catch blocks only guard the queuing call; an exception
        /// inside the lambda is raised later on the dispatcher, not here.
        /// </summary>
        public void ShowBitmap(ImageSource _bitmap)
        {
            try
            {
                Model.ShowBitmapDelegate showBitmap_delegate = (ImageSource bitmap) => { Bitmap = bitmap; };
                var application = Application.Current;
                if (application != null)
                {
                    application.Dispatcher.BeginInvoke(showBitmap_delegate, _bitmap);
                }
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
            catch (System.NullReferenceException)
            {
            }
        }

        /// <summary>
        /// DispWidth and DispHeight raise no change notification, so a binding sees only the value
        /// present when it reads or the value it writes itself.
        /// </summary>
        public double DispWidth { get; set; }
        public double DispHeight { get; set; }

        public System.Windows.Media.ImageSource Bitmap
        {
            get
            {
                return (bitmap);
            }
            set
            {
                bitmap = value;
                OnPropertyChanged("Bitmap");
            }
        }

        public double Brightness
        {
            get
            {
                return (brightness);
            }
            set
            {
                brightness = value;
                OnPropertyChanged("Brightness");
            }
        }

        public double Contrast
        {
            get
            {
                return (contrast);
            }
            set
            {
                contrast = value;
                OnPropertyChanged("Contrast");
            }
        }

        public double Gamma
        {
            get
            {
                return (gamma);
            }
            set
            {
                gamma = value;
                OnPropertyChanged("Gamma");
            }
        }

        public bool Auto_Brightness
        {
            get
            {
                return (auto_Brightness);
            }
            set
            {
                auto_Brightness = value;
                OnPropertyChanged("Auto_Brightness");
            }
        }

        public bool Auto_Contrast
        {
            get
            {
                return (auto_Contrast);
            }
            set
            {
                auto_Contrast = value;
                OnPropertyChanged("Auto_Contrast");
            }
        }

        public bool Auto_Gamma
        {
            get
            {
                return (auto_Gamma);
            }
            set
            {
                auto_Gamma = value;
                OnPropertyChanged("Auto_Gamma");
            }
        }

        private System.Windows.Media.ImageSource bitmap;

        private double brightness = 1, contrast = 1, gamma = 1.8;
        private bool auto_Brightness, auto_Contrast, auto_Gamma;
    }
}
