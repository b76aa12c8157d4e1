/*
 * Gives view models a shared base that reports property changes to bound views and asks the view
 * layer for open, save and folder dialogs through events whose handlers return a string. Title and
 * DialogResult raise PropertyChanged on every set. SubScripeToUserMessage turns the model's
 * UserMessage requests into a ModalDialogViewModel stored in Dia, and setting Dia notifies the
 * view. The blocking request waits for the user's choice. The async variant splits opening the
 * dialog, closing it and reading the result into three separate events.
 */
using System.ComponentModel;

namespace Displaying.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public ViewModelBase()
        {
            // Default title. ToString returns it, so subclasses that never set Title show
            // "ViewModelBase" wherever they are listed as text.
            this.Title = "ViewModelBase";
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the change is simply not reported.
            if (this.PropertyChanged != null)
            { this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        public event openFile OpenFile;
        /// <summary>
        /// Returns the handler's string, or an empty string when no view has subscribed, so callers
        /// cannot tell a missing subscriber from a handler that returned an empty string.
        /// </summary>
        public string RaiseOpenFile(string title, string initialDirectory, string filter, string defaultExtension, bool checkFileExists)
        {
            if (OpenFile != null)
            {
                return OpenFile(title, initialDirectory, filter, defaultExtension, checkFileExists);
            }
            else
                return "";
        }

        public event saveFile SaveFile;
        public string RaiseSaveFile(string path, string title, string initialDirectory, string filter, string defaultExtension, bool checkFileExists)
        {
            if (SaveFile != null)
            {
                return SaveFile(path, title, initialDirectory, filter, defaultExtension, checkFileExists);
            }
            else
                return "";
        }

        public event selectFolder SelectFolder;
        public string RaiseSelectFolder(string header, string initialDirectory)
        {
            if (this.SelectFolder != null)
            {
                return this.SelectFolder(header, initialDirectory);
            }
            else
                return "";
        }

        private bool? dialogResult;
        public bool? DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; OnPropertyChanged("DialogResult"); }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged("Title"); }
        }
     
        public override string ToString()
        {
            return this.Title ;
        }

        /// <summary>
        /// subscripes to the UserMessage of the Model
        /// 
        /// </summary>
        public void SubScripeToUserMessage()
        {
            //Scripe on Events
            Model.UserMessage.askUser += (string messageTitle, string messageText, string buttonText1, string buttonText2) => 
                {
                    //Create Dialog
                    UserMessageViewModel UserMessage = new UserMessageViewModel(messageText, buttonText1, buttonText2);
                    UserMessage.Title = messageTitle;
                    // Assigning Dia raises PropertyChanged for "Dia", which is how a bound view
                    // learns that a dialog should be shown.
                    Dia = new ModalDialogViewModel(messageTitle, UserMessage);
                    //wait until the user has pressed a button
                    while (UserMessage.Result == 0)
                    {
                        // Result 0 means no button has been pressed yet, and this loop holds the
                        // calling thread, checking every 100 ms, until it changes.
                        System.Threading.Thread.Sleep(100);
                    }
                     return (UserMessage.Result);
                };

            //Scripe on Events
            Model.UserMessage.askUserAsyncStart += (string messageTitle, string messageText, string buttonText1, string buttonText2) =>
            {
                //Create Dialog
                UserMessageViewModel UserMessage = new UserMessageViewModel(messageText, buttonText1, buttonText2);
                UserMessage.Title = messageTitle;
                // Unlike askUser this returns at once. The answer is read later through
                // askUserAsyncResult, and Dia keeps this dialog until another is assigned.
                Dia = new ModalDialogViewModel(messageTitle, UserMessage);
            };

            //Scripe on Events
            Model.UserMessage.askUserAsyncClose += () =>
            {
                //close the Dialog
                if (Dia != null) Dia.RaiseClose();
            };

            //Scripe on Events
            Model.UserMessage.askUserAsyncResult += () =>
            {
                //retrieve results
                if (Dia == null)
                    return (-1);
                else
                {
                    // Returns -1 when no dialog was ever opened or its content is not a
                    // UserMessageViewModel.
                    UserMessageViewModel UserMessage = Dia.DialogContent as UserMessageViewModel;
                    if (UserMessage != null)
                        return (UserMessage.Result);
                    else
                        return (-1);
                }
            };

        }

        private ModalDialogViewModel dia;
        public ModalDialogViewModel Dia
        {
            get { return dia; }
            set
            {
                dia = value;
                // Setting null only clears the field without notifying, so a view keeps what it
                // last bound until a new dialog is assigned.
                if (value != null) OnPropertyChanged("Dia");
            }
        }

    }



}
