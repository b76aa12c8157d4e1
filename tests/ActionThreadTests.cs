/*
 * Checks ActionThread with small Action subclasses that record their runs, throw, or block until a
 * stop arrives. Each test attaches StateChanged before Start and waits for a set number of state
 * changes. It calls Stop in a finally block, so the worker ends even when a wait fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ActionHandling;
using Xunit;
using Action = ActionHandling.Action;

public class ActionThreadTests
{
    /// <summary>
    /// Records the type name and the thread name, so Second logs "Second@worker"; the lock guards
    /// the list, which Run fills on the worker.
    /// </summary>
    class Recording : Action
    {
        public List<string> Runs;
        public override void Run()
        {
            lock (Runs) Runs.Add(GetType().Name + "@" + Thread.CurrentThread.Name);
        }
    }

    class Second : Recording { }

    class Throwing : Action
    {
        public override void Run() { throw new InvalidOperationException("broken"); }
    }

    /// <summary>Waits up to ten seconds for a stop, or runs Nested through Execute.</summary>
    class Waiting : Action
    {
        public Action Nested;
        public ManualResetEvent Running = new ManualResetEvent(false);
        public bool Stopped;
        /// <summary>
        /// Starts true, so asserting false proves that Run ran and found no stop pending.
        /// </summary>
        public bool StopSeenAtStart = true;
        public override void Run()
        {
            StopSeenAtStart = IsStopRequested();
            if (Nested != null) { Execute(Nested); return; }
            Running.Set();
            // This ten-second wait outlasts the tests' five-second limits, so ending within them
            // shows that a stop, not the timeout, ended it.
            Stopped = IsStopRequested(10000);
        }
    }

    /// <summary>
    /// The lock is needed because the handler may run on the worker while the test reads the list.
    /// </summary>
    static List<ActionStateEventArgs> Watch(ActionThread thread)
    {
        var states = new List<ActionStateEventArgs>();
        thread.StateChanged += (s, e) => { lock (states) states.Add(e); };
        return states;
    }

    static void WaitFor(Func<bool> condition)
    {
        // Asserting SpinUntil's result turns a five-second hang into a test failure.
        Assert.True(SpinWait.SpinUntil(condition, 5000));
    }

    [Fact]
    public void QueuedActionsRunInOrderOnTheNamedThreadAndAFailureIsReported()
    {
        var runs = new List<string>();
        var thread = new ActionThread("worker");
        var states = Watch(thread);
        thread.AddAction(new Recording { Runs = runs });
        thread.AddAction(new Throwing());
        thread.AddAction(new Second { Runs = runs });
        thread.Start();
        try
        {
            // Six changes are expected: each of the three actions starts, then finishes or, for
            // Throwing, is cancelled.
            WaitFor(() => { lock (states) return states.Count == 6; });
        }
        finally
        {
            thread.Stop();
        }

        Assert.Equal(new[] { "Recording@worker", "Second@worker" }, runs);
        var seen = states.ConvertAll(e => e.ActionName + " " + e.State);
        Assert.Equal(new[] { "Recording Started", "Recording Finished", "Throwing Started", "Throwing Cancelled",
            "Second Started", "Second Finished" }, seen);
        // Index 3, Throwing's Cancelled entry, carries the thrown exception; the Finished entry at
        // index 1 carries none.
        Assert.Equal("broken", states[3].Exception.Message);
        Assert.Null(states[1].Exception);
    }

    [Fact]
    public void StopCurrentActionEndsTheWaitOfANestedActionAndTheNextStartsReset()
    {
        var inner = new Waiting();
        var outer = new Waiting { Nested = inner };
        var next = new Waiting { Nested = new Recording { Runs = new List<string>() } };
        var thread = new ActionThread("worker");
        var states = Watch(thread);
        thread.AddAction(outer);
        thread.Start();
        try
        {
            // inner signals only once outer has passed it to Execute, so the stop hits a nested
            // action in the middle of its wait.
            Assert.True(inner.Running.WaitOne(5000));
            var clock = Stopwatch.StartNew();
            thread.StopCurrentAction();
            thread.AddAction(next);
            WaitFor(() => { lock (states) return states.Count == 4; });
            // Finishing in under five seconds shows that the stop cut inner's ten-second wait
            // short.
            Assert.True(clock.ElapsedMilliseconds < 5000);
        }
        finally
        {
            thread.Stop();
        }

        Assert.True(inner.Stopped);
        // The stop meant for outer did not carry over to next.
        Assert.False(next.StopSeenAtStart);
    }

    [Fact]
    public void StopActionsDropsTheQueueAndStopEndsTheThread()
    {
        var runs = new List<string>();
        var running = new Waiting();
        var thread = new ActionThread("worker");
        var states = Watch(thread);
        thread.AddAction(running);
        thread.AddAction(new Recording { Runs = runs });
        thread.Start();
        try
        {
            Assert.True(running.Running.WaitOne(5000));
            thread.StopActions();
            WaitFor(() => { lock (states) return states.Count == 2; });
            // Gives the queued Recording time to run if it had not been dropped.
            Thread.Sleep(500);
        }
        finally
        {
            thread.Stop();
        }

        Assert.True(running.Stopped);
        Assert.Empty(runs);
        Assert.Equal(2, states.Count);
        // Stop ended the worker thread itself, not just its actions.
        Assert.False(thread.Thread.IsAlive);
    }

    [Fact]
    public void ActionEventHandlersGetTheFiredArgsUntilRemoved()
    {
        var action = new Throwing();
        var received = new List<object[]>();
        EventHandler<ActionGenericEventArgs> handler = (s, e) => received.Add(e.args);
        action.ActionEvent += handler;

        var args = new object[] { "progress", 3 };
        action.FireGenericEvent(args);
        action.ActionEvent -= handler;
        action.FireGenericEvent(new object[] { "after" });

        Assert.Single(received);
        // Handlers get the very array passed in, and nothing after the handler is removed.
        Assert.Same(args, received[0]);
    }
}
