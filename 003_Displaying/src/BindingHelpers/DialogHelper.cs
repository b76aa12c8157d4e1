/*
 * Attached properties that let a binding open and close dialogs. Setting ModalDialogViewModel on a
 * Window opens a ModalDialogView owned by that window, with the view model as its DataContext.
 * Setting DialogResult on an element inside a dialog passes the value to the hosting window's
 * DialogResult, which closes a window shown with ShowDialog.
 */
using System;
using System.Windows;
using Displaying.ViewModel;
using Displaying.View;

namespace Displaying.BindingHelpers
{

    public class DialogHelper
    {
        public static readonly DependencyProperty ModalDialogViewModelProperty = DependencyProperty.RegisterAttached("ModalDialogViewModel", typeof(ModalDialogViewModel), typeof(DialogHelper), new PropertyMetadata(new PropertyChangedCallback(OnModalDialogViewModelChanged)));

        public static void SetModalDialogViewModel(DependencyObject d, ModalDialogViewModel value)
        {
            d.SetValue(ModalDialogViewModelProperty, value);
        }

        /// <summary>
        /// Runs only when the value really changes, so setting the same view model again opens no
        /// second dialog. ShowDialog blocks, so this callback returns only once the dialog is
        /// closed.
        /// </summary>
        static void OnModalDialogViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window owner = (Window)d;
            if (owner == null) { return; }

            ModalDialogView modalDialogView = new ModalDialogView()
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = owner,
                DataContext = e.NewValue as ModalDialogViewModel,
            };

            modalDialogView.ShowDialog();
        }


        public static readonly DependencyProperty DialogResultProperty =
        DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogHelper),
          new PropertyMetadata(new PropertyChangedCallback(DialogResultChanged)));

        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }

        static void DialogResultChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            // GetWindow lets the property sit on any element inside the window, not only on the
            // window itself.
            Window window = Window.GetWindow(d);
            if (window == null)
                return;

            try
            {
                // WPF throws InvalidOperationException when DialogResult is set on a window not
                // opened with ShowDialog; the catch turns such a set into nothing.
                window.DialogResult = e.NewValue as bool?;
            }
            catch (InvalidOperationException) { }
        }

    }
}
