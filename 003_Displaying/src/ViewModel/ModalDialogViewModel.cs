/*
 * View model for a modal dialog: it holds the view model shown inside the dialog, a Close event a
 * view can subscribe to, and an optional nested SubDialog for a dialog opened on top of this one.
 */
using System;
using System.Windows;

namespace Displaying.ViewModel
{
    public class ModalDialogViewModel : ViewModelBase
    {
        public ModalDialogViewModel()
        {
        }

        public ModalDialogViewModel(string title, ViewModelBase dialogContent)
        {
            Title = title;
            DialogContent = dialogContent;
        }

        public ViewModelBase DialogContent
        {
            get 
            {
                return dialogContent; 
            }
            set
            {
                dialogContent = value;
                OnPropertyChanged("DialogContent");
            }
        }
        private ViewModelBase dialogContent;

        public event EventHandler Close;
        /// <summary>
        /// Raises Close directly, so at least one handler must be attached or the null event
        /// throws; the event args passed are null.
        /// </summary>
        public void RaiseClose()
        {
            Close(this, null);
        }

        public ModalDialogViewModel SubDialog
        {
            get
            {
                return subDialog;
            }
            set
            {
                subDialog = value;
                OnPropertyChanged("SubDialog");
            }
        }
        private ModalDialogViewModel subDialog;
    }
}
