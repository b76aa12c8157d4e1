/*
 * Two-button message view model: a button with empty text is collapsed, and pressing one records 1
 * or 2 in Result and sets the inherited DialogResult to false, so Result tells the buttons apart
 * and stays 0 if neither was pressed.
 */
using System.Windows;

namespace Displaying.ViewModel
{
    public class UserMessageViewModel : ViewModelBase
    {
        public UserMessageViewModel(string text, string button1Text, string button2Text)
        {
            Text = text;
            Button1Text = button1Text;
            Button2Text = button2Text;

            // A null button text throws here; pass an empty string to hide a button.
            Button1Visible = Button1Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            Button2Visible = Button2Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public string Text { get; set; }
        public string Button1Text { get; set; }
        public Visibility Button1Visible { get; set; }
        public string Button2Text { get; set; }
        public Visibility Button2Visible { get; set; }
        public int Result { get; set; }

        public void OnButton1()
        {
            Result = 1;
            DialogResult = false;
        }

        public void OnButton2()
        {
            Result = 2;
            DialogResult = false;
        }
    }
}
