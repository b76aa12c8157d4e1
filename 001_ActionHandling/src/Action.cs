/*
 * Defines an abstract unit of work: an executor hands it its own stop event and then calls Run,
 * and Run can poll IsStopRequested to end early. Actions pass arbitrary object arrays to
 * ActionEvent subscribers through FireGenericEvent. Argument types for generic and state events
 * and the three action states are also declared here.
 */
using System;

using System.Threading;
using System.Collections.Generic;

namespace ActionHandling
{
    /// <summary>
    /// Inheriting from ActionExecutor gives each action a stop event and the protected Execute, so
    /// an action can run child actions that share its stop signal.
    /// </summary>
    public abstract class Action : ActionExecutor
    {
        public abstract void Run();

        /// <summary>
        /// Handlers attached to ActionEvent
        /// </summary>
        private EventHandler<ActionGenericEventArgs> _actionEventHandler;

        /// <summary>
        /// Generic event raised by the action
        /// </summary>
        public event EventHandler<ActionGenericEventArgs> ActionEvent
        {
            add
            {
                // Lock-free add: combine with the current list and publish only if no other thread
                // replaced it meanwhile; otherwise retry with the list CompareExchange returned.
                EventHandler<ActionGenericEventArgs> handler =
                    _actionEventHandler;
                EventHandler<ActionGenericEventArgs> initialHandler;
                do
                {
                    initialHandler = handler;
                    EventHandler<ActionGenericEventArgs> newHandler =
                        (EventHandler<ActionGenericEventArgs>)
                        Delegate.Combine(initialHandler, value);
                    handler =
                        Interlocked.CompareExchange(ref _actionEventHandler, newHandler, initialHandler);
                }
                while (handler != initialHandler);
            }
            remove
            {
                // Same retry loop as add but removing; removing a handler that is not attached
                // leaves the list unchanged.
                EventHandler<ActionGenericEventArgs> handler =
                    _actionEventHandler;
                EventHandler<ActionGenericEventArgs> initialHandler;
                do
                {
                    initialHandler = handler;
                    EventHandler<ActionGenericEventArgs> newHandler =
                        (EventHandler<ActionGenericEventArgs>)
                        Delegate.Remove(initialHandler, value);
                    handler =
                        Interlocked.CompareExchange(ref _actionEventHandler, newHandler, initialHandler);
                }
                while (handler != initialHandler);
            }
        }

        public void FireGenericEvent(object[] args)
        {
            // Copying to a local means a concurrent remove between the null check and the call
            // cannot turn the call into a null invocation.
            EventHandler<ActionGenericEventArgs> handler = _actionEventHandler;
            if (handler != null)
                handler(this, new ActionGenericEventArgs(args));
        }

        /// <summary>
        /// Thread that runs the action
        /// </summary>
        public ActionThread ActionThread { get; set; }

        public bool IsStopRequested()
        {
            // A zero timeout checks the event without blocking.
            return StopRequestedEvent.WaitOne(0);
        }

        /// <summary>
        /// Blocks up to the timeout but returns true as soon as stop is signalled, so it can serve
        /// as an interruptible wait.
        /// </summary>
        public bool IsStopRequested(int millisecondsTimeout)
        {
            return StopRequestedEvent.WaitOne(millisecondsTimeout);
        }


    }

    public class ActionGenericEventArgs : EventArgs
    {
        public object[] args;
        public ActionGenericEventArgs(object[] args)
        {
            this.args = args;
        }
    }

    public class ActionStateEventArgs : EventArgs
    {
        public ActionStateEventArgs(string actionName, ActionState state, Exception exception)
        {
            State = state;
            ActionName = actionName;
            Exception = exception;
        }
        public ActionState State { get; set; }
        public String ActionName { get; set; }
        public Exception Exception { get; set; }
    }

    public enum ActionState
    {
        Started,
        Finished,
        Cancelled
    }
}
