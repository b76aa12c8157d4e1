/*
 * Collects log messages into a bounded, observable list for display. The constructor hands Log to
 * Logger.Init, and each call queues its work on the application dispatcher so Entries is changed
 * on the UI thread; nothing is queued when no Application exists.
 */
using Displaying.Model;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

namespace Displaying.ViewModel
{
    class LogViewerModel
    {
        public ObservableCollection<LogEntry> Entries = new ObservableCollection<Displaying.ViewModel.LogEntry>();
        public int m_MaxNoOfEntries = 400;
        public Logger.LogType lastLogType;
        public LogViewerModel()
        {
            Logger.Init(this.Log);
        }
        public void Log(string _str, Logger.LogType _logType)
        {
            LogDelegate doit = new LogDelegate(delegate(string str, Logger.LogType logType)
            {
                // If new line is progress and last was, then just replace
                if (Logger.LogType.LogTypeProgress == lastLogType && Logger.LogType.LogTypeProgress == logType)
                {
                    Entries.RemoveAt(Entries.Count - 1);
                    Entries.Add(new LogEntry(logType, str));
                }
                else
                {
                    // Errors and warnings get a prefix, so an error "disk full" is stored as
                    // "Error: disk full"; other types are stored unchanged.
                    string text;
                    switch (logType)
                    {
                        case Logger.LogType.LogTypeError:
                            text = "Error: ";
                            break;
                        case Logger.LogType.LogTypeWarning:
                            text = "Warning: ";
                            break;
                        default:
                            text = "";
                            break;
                    }

                    Entries.Add(new LogEntry(logType, (text + str)));
                }
                lastLogType = logType;
                // Keeps at most m_MaxNoOfEntries lines: with the default 400, adding the 401st
                // entry drops the oldest one.
                if (Entries.Count > m_MaxNoOfEntries)
                {
                    Entries.RemoveAt(0);
                }
            });
            Application app = Application.Current;
            if (app != null)
            {
                // BeginInvoke returns without waiting, so the entry appears later, on the
                // dispatcher thread.
                app.Dispatcher.BeginInvoke(DispatcherPriority.Normal, doit, _str, _logType);
            }
        }
    }
}
