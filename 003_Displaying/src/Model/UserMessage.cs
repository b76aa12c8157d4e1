/*
 * Routes questions for the user through static events that a view subscribes to. AskUser asks and
 * returns the int its handler gives back, while AskUserAsync, GetResult and Close forward to three
 * separate handlers that start a question, read its answer and close it.
 */
namespace Displaying.Model
{
    public delegate int askUserDelegate(string messageTitle, string messageText, string button1Text, string button2Text);
    public delegate void askUserAsyncStartDelegate(string messageTitle, string messageText, string button1Text, string button2Text);
    public delegate void askUserAsyncCloseDelegate();
    public delegate int askUserAsyncResultDelegate();

    public class UserMessage
    {
        public static event askUserDelegate askUser;
        public static event askUserAsyncStartDelegate askUserAsyncStart;
        public static event askUserAsyncCloseDelegate askUserAsyncClose;
        public static event askUserAsyncResultDelegate askUserAsyncResult;

        public static int AskUser(string messageTitle, string messageText, string button1Text, string button2Text)
        {
           // Each method invokes its event directly, so the matching handler has to be attached,
           // and the result is whatever that handler returns.
           return askUser(messageTitle, messageText, button1Text, button2Text);
        }

        //controller shoud use them
        public static void AskUserAsync(string messageTitle, string messageText, string button1Text, string button2Text)
        {
            askUserAsyncStart(messageTitle,messageText,button1Text,button2Text);
        }

        public static void Close()
        {
            askUserAsyncClose();
        }

        public static int GetResult()
        {
            return askUserAsyncResult();
        }
    }
}
