/*
 * Attached properties that let a view model request file-open, file-save and folder-selection
 * dialogs without touching UI types. Setting one of them on a content control hooks that control's
 * Loaded event. When the control loads, the handler takes its DataContext as a ViewModelBase and
 * subscribes a lambda to the matching member. That lambda shows the dialog and returns the chosen
 * path, or an empty string, as the delegate result. Two extension methods also call a DataContext
 * method by name and wait for a time while still pumping UI messages.
 */
using Displaying.View;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using Microsoft.Win32;

using Displaying.Model;

namespace Displaying.ViewModel {
    /// <summary>
    /// Signatures of the dialog requests; each implementation below returns the selected path, or
    /// an empty string on cancel or error.
    /// </summary>
    public delegate string openFile(string title, string initialDirectory, string filter, string defaultExtension, bool checkFileExists);
    public delegate string saveFile(string path, string title, string initialDirectory, string filter, string defaultExtension, bool checkFileExists);
    public delegate string selectFolder(string header, string initialDirectory);
    public static class WindowExtensions {
        /// <summary>
        /// The change callback casts the target to ContentControl, which Window derives from;
        /// setting this property on any other element type makes that cast throw.
        /// </summary>
        public static readonly DependencyProperty FileOpenProperty =
            DependencyProperty.RegisterAttached("FileOpen", typeof(bool), typeof(Window), new PropertyMetadata(OnFileOpenChanged));

        public static void SetFileOpen(DependencyObject d, bool value) {
            d.SetValue(FileOpenProperty, value);
        }

        /// <summary>
        /// The callback ignores e.NewValue, so any change of value, even from true back to false,
        /// wires up the dialog, while setting the default false raises no change at all.
        /// </summary>
        private static void OnFileOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ContentControl targetControl = (ContentControl)d;
       
            RoutedEventHandler loadedEvent = delegate (object sender, RoutedEventArgs v) {
                ContentControl control = sender as ContentControl;
                // The DataContext is read at load time, not when the property is set; a context
                // that is null or not a ViewModelBase at that moment gets no dialog.
                ViewModelBase viewModelBase = control.DataContext as ViewModelBase;
                if (viewModelBase != null) {
                    // The Loaded handler adds one subscription each time it runs, so a control
                    // that loads twice ends up with two dialog handlers on the same member.
                    viewModelBase.OpenFile += (title, initialDirectory, filter, defaultExtension, checkFileExists) =>  {
                        try {
                            var openFileDialog = new OpenFileDialog() {
                                Title = title,
                                InitialDirectory = initialDirectory,
                                DefaultExt = defaultExtension,
                                Filter = filter,
                                CheckFileExists = checkFileExists,
                            };
                            var ret = openFileDialog.ShowDialog();
                            // ShowDialog returns a nullable bool; only true yields FileName, while
                            // false or null give an empty string.
                            return (ret.HasValue && ret.Value == true) ? openFileDialog.FileName : "";
                        } catch {
                            // Any exception from building or showing the dialog is swallowed and
                            // reported the same way as a cancel.
                            return "";
                        }
                    };
                }
            };
            // Hooking Loaded defers the DataContext lookup until the control is in the loaded
            // tree, where an inherited DataContext has been resolved.
            targetControl.Loaded += loadedEvent;
        }

        public static readonly DependencyProperty FileSaveProperty =
            DependencyProperty.RegisterAttached("FileSave", typeof(bool), typeof(Window), new PropertyMetadata(OnFileSaveChanged));

        public static void SetFileSave(DependencyObject d, bool value) {
            d.SetValue(FileSaveProperty, value);
        }

        private static void OnFileSaveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ContentControl targetControl = (ContentControl)d;

            RoutedEventHandler loadedEvent = delegate (object sender, RoutedEventArgs v) {
                ContentControl control = sender as ContentControl;
                ViewModelBase viewModelBase = control.DataContext as ViewModelBase;
                if (viewModelBase != null) {
                    // This follows the same flow as the open dialog, with path preset as the
                    // suggested file name.
                    viewModelBase.SaveFile += (path, title, initialDirectory, filter, defaultExtension, checkFileExists) => {
                        try {
                            var saveFileDialog = new SaveFileDialog() {
                                FileName = path,
                                Title = title,
                                InitialDirectory = initialDirectory,
                                Filter = filter,
                                DefaultExt = defaultExtension,
                                CheckFileExists = checkFileExists,
                            };
                            var ret = saveFileDialog.ShowDialog();
                            return (ret.HasValue && ret.Value == true) ? saveFileDialog.FileName : "";
                        } catch {
                            return "";
                        }
                    };
                }
            };
            targetControl.Loaded += loadedEvent;
        }

        public static readonly DependencyProperty SelectFolderProperty =
            DependencyProperty.RegisterAttached("SelectFolder", typeof(bool), typeof(Window), new PropertyMetadata(OnSelectFolderChanged));

        public static void SetSelectFolder(DependencyObject d, bool value) {
            d.SetValue(SelectFolderProperty, value);
        }

        private static void OnSelectFolderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ContentControl targetControl = (ContentControl)d;

            RoutedEventHandler loadedEvent = delegate (object sender, RoutedEventArgs v) {
                ContentControl control = sender as ContentControl;
                ViewModelBase viewModelBase = control.DataContext as ViewModelBase;
                if (viewModelBase != null) {
                    viewModelBase.SelectFolder += (header, initialDirectory) => {        
                        try {
                            // This is the Windows Forms folder browser, so its result is compared
                            // with DialogResult.OK rather than a nullable bool.
                            var dialog = new System.Windows.Forms.FolderBrowserDialog {
                                Description = header,
                            };
                            // An empty initialDirectory leaves the dialog's default start folder
                            // in place; a null one throws on Length, and the catch turns that into
                            // an empty result.
                            if (initialDirectory.Length > 0) {
                                dialog.SelectedPath = initialDirectory;
                            }
                            return (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) ? dialog.SelectedPath : "";
                        } catch {
                            return "";
                        }
                    };
                }
            };
            targetControl.Loaded += loadedEvent;
        }

        /// <summary>DataContextの指定メソッドを名前で呼び出す</summary>
        public static void Call(this ContentControl ctl, string name, params object[] parameters)
        {
            // GetMethod finds only public methods, by exact name; an unknown name does nothing,
            // and an overloaded name throws AmbiguousMatchException. A null DataContext throws
            // before the lookup, and Invoke throws if the parameters do not match the method's
            // count and types.
            var method = ctl.DataContext.GetType().GetMethod(name);
            if (method != null)
            {
                method.Invoke(ctl.DataContext, parameters);
            }
        }


        /// <summary>フリーズしないWaitを実装する</summary>
        public static void Wait(this ContentControl ctl, double seconds)
        {
            // PushFrame below runs a nested message loop on the calling thread, so input and
            // rendering keep working while this method waits.
            var frame = new DispatcherFrame();

            new Thread(() =>
            {
                // Sleeping on a separate thread keeps the UI thread free; for example, Wait(1.5)
                // returns about 1.5 seconds after it is called.
                Thread.Sleep(TimeSpan.FromSeconds(seconds));

                // Clearing Continue ends the nested loop, so PushFrame returns to the caller.
                frame.Continue = false;
            })
            .Start();

            Dispatcher.PushFrame(frame);
        }


    }
}
