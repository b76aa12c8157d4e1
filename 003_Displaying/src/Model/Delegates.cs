using System.Data;
using System.Windows.Media;

namespace Displaying.Model {
    /// <summary>
    /// Views implement these to answer view-model requests for logging, images, diagrams, tables
    /// and questions to the user.
    /// </summary>
    public delegate void LogDelegate(string str, Logger.LogType logType);
    public delegate void ShowBitmapDelegate(ImageSource source);
    public delegate void ShowDiagramDelegate(DiagramData data);
    public delegate void ShowTableDelegate(DataTable source);
    public delegate void askUserAsyncCloseDelegate();
    /// <summary>
    /// Returns which of the two buttons was chosen.
    /// </summary>
    public delegate int askUserAsyncResultDelegate();
    public delegate void askUserAsyncStartDelegate(string messageTitle, string messageText, string buttonText1, string buttonText2);
    public delegate int askUserDelegate(string messageTitle, string messageText, string buttonText1, string buttonText2);
}
