/*
 * Persists a window's position and size in AppSettings under keys built from the name plus X, Y, W
 * or H, so a window named Main uses MainX, MainY, MainW and MainH. Every get reads the setting
 * anew, and the value passed by ref, 0, 0, 1024 or 768, is what comes back if Read does not
 * overwrite it. Every set writes at once and then raises the change notification.
 */
using static Utils.Settings;

namespace Displaying.ViewModel
{
    public class WindowRect : ViewModelBase
    {
        private string name;

        public WindowRect(string name) :
            this(name, 0, 0, 0, 0)
        {
        }

        public WindowRect(string name, double x, double y, double w, double h)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.name = name;
        }
        
        /// <summary>
        /// These public fields are filled by the constructor, but the X, Y, W and H properties
        /// never read them and go through AppSettings only.
        /// </summary>
        public double x;
        public double y;
        public double w;
        public double h;

        public double X
        {
            get
            {
                double result = 0;
                AppSettings.Read(name + "X", ref result);
                return (result);
            }
            set
            {
                AppSettings.Write(name + "X", value);
                OnPropertyChanged("X");
            }
        }

        public double Y
        {
            get
            {
                double result = 0;
                AppSettings.Read(name + "Y", ref result);
                return (result);
            }
            set
            {
                AppSettings.Write(name + "Y", value);
                OnPropertyChanged("Y");
            }
        }

        public double W
        {
            get
            {
                double result = 1024;
                AppSettings.Read(name + "W", ref result);
                return (result);
            }
            set
            {
                AppSettings.Write(name + "W", value);
                OnPropertyChanged("W");
            }
        }

        public double H
        {
            get
            {
                double result = 768;
                AppSettings.Read(name + "H", ref result);
                return (result);
            }
            set
            {
                AppSettings.Write(name + "H", value);
                OnPropertyChanged("H");
            }
        }
    }
}
