/*
 * Runs actions synchronously on the caller's thread, sharing one stop event with each.
 */
using System;

using System.Threading;

namespace ActionHandling
{
    public class ActionExecutor
    {
        private ManualResetEvent stopRequestedEvent = new ManualResetEvent(false);

        public ManualResetEvent StopRequestedEvent
        {
            get
            {
                return stopRequestedEvent;
            }
            set
            {
                stopRequestedEvent = value;
            }
        }

        protected void Execute(Action action)
        {
            // Replacing the action's event with this one makes setting the executor's event
            // visible to the action's IsStopRequested checks.
            action.StopRequestedEvent = this.StopRequestedEvent;

            action.Run();



        }
    }
}
