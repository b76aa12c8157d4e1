/*
 * Static logging front that sends each message, tagged with a LogType, to one delegate set through
 * Init; the four Log methods differ only in the type they pass.
 */
namespace Displaying.Model
{
    public delegate void LogDelegate(string consoleLine, Logger.LogType logType);

    public sealed class Logger
    {
        public enum LogType
        {
            LogTypeInfo,
            LogTypeWarning,
            LogTypeError,
            LogTypeProgress
        };

        private static readonly Logger instance = new Logger();
        private static LogDelegate m_LogDelegate;

        /// <summary>
        /// Init has to run before any Log call, since the methods invoke the delegate without a
        /// null check; a later Init replaces the earlier target.
        /// </summary>
        public static void Init(LogDelegate logDelegate)
        {
            m_LogDelegate = logDelegate;
        }

        public static void Log(string str)
        {
            m_LogDelegate(str, LogType.LogTypeInfo);
        }

        public static void LogWarning(string str)
        {
            m_LogDelegate(str, LogType.LogTypeWarning);
        }

        public static void LogError(string str)
        {
            m_LogDelegate(str, LogType.LogTypeError);
        }

        public static void LogProgress(string str)
        {
            m_LogDelegate(str, LogType.LogTypeProgress);
        }

        public static Logger Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
