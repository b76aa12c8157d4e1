/*
 * Runs queued Action objects one at a time on a dedicated, named worker thread. Callers enqueue
 * work with AddAction, and Start begins a loop that dequeues each action, executes it and raises
 * StateChanged around it, sleeping 200 ms whenever the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace ActionHandling
{
	public class ActionThread : ActionExecutor
	{
		ConcurrentQueue<Action> actionQueue = new ConcurrentQueue<Action>();

		public ActionThread(string name)
		{
			Thread = new Thread(ThreadProc);
			Thread.Name = name;
		}

		public void AddAction(Action action)
		{
			actionQueue.Enqueue(action);
		}

		public void Start()
		{
			Thread.Start();
		}

		public void Stop()
		{
			Action removedAction;

			// Remove all queued actions
			while (actionQueue.TryDequeue(out removedAction));
			Thread.Abort();
			Thread.Join();
		}

		public void StopActions()
		{
			Action removedAction;

			// Remove all queued actions
			while (actionQueue.TryDequeue(out removedAction)) ;

			// Notify current Action to stop
			StopRequestedEvent.Set();
		}

		public event EventHandler<ActionStateEventArgs> StateChanged;

		public void StopCurrentAction()
		{
			StopRequestedEvent.Set();
		}

		public Thread Thread { get; set; }

		private void ThreadProc()
		{
			for(;;)
			{
				Action action = null;
				if (actionQueue.TryDequeue(out action))
				{
					try
					{
						OnStateChanged(action, ActionState.Started, null);

						// Reset comes before Execute so a stop request left over from an earlier
						// action does not affect this one.
						StopRequestedEvent.Reset();
						Execute(action);

						OnStateChanged(action, ActionState.Finished, null);
					}
					catch (Exception ex)
					{
						// An exception from Execute or from a Started or Finished handler is
						// reported as Cancelled, and the loop moves to the next action.
						OnStateChanged(action, ActionState.Cancelled, ex);
					}
				}
				else
				{
					Thread.Sleep(200);
				}
			}
		}

		private void OnStateChanged(Action action, ActionState state, Exception exception)
		{
			// The handler is copied to a local so an unsubscribe between the null check and the
			// call cannot cause a null invocation.
			EventHandler<ActionStateEventArgs> stateChanged = StateChanged;
			if (stateChanged != null)
				stateChanged(this, new ActionStateEventArgs(action.GetType().Name, state, exception));
		}
	}
}
