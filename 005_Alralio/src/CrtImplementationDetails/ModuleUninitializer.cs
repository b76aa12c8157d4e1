/*
 * Keeps a single stack of cleanup handlers for the AppDomain and runs them when the domain unloads
 * or the process exits. The instance constructor subscribes to both events. AddHandler pushes
 * handlers under a static lock, and the same lock is held while the stored handlers run.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;


namespace CrtImplementationDetails
{
    class ModuleUninitializer : Stack
    {
        [SecuritySafeCritical]
        internal void AddHandler(System.EventHandler handler)
        {
            bool lockTaken = false;
            // The constrained region and the finally block release the lock however the body
            // exits, and lockTaken keeps Exit from running when Enter never acquired the lock.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler now, so invoking it during unload does not have to prepare
                // it at that point.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        /// <summary>
        /// Creates and initializes single instance for the AppDomain.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer()
        {
            _ModuleUninitializer = new ModuleUninitializer();
        }

        /// <summary>
        /// Creates the single ModuleUninitializer and hooks up
        /// events.
        /// </summary>
        [SecuritySafeCritical]
        ModuleUninitializer()
        {
            System.EventHandler handler = new System.EventHandler(this.SingletonDomainUnload);
            System.AppDomain.CurrentDomain.DomainUnload += handler;
            System.AppDomain.CurrentDomain.ProcessExit += handler;
        }

        /// <summary>
        /// Calls the stored handlers when the event from the AppDomain
        /// is raised.
        /// </summary>
        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, System.EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(@lock, ref lockTaken);
                // A Stack enumerates newest first, so handlers run in reverse order of
                // registration. An exception from one handler skips the rest, and the finally
                // block still releases the lock.
                foreach (System.EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        private static object @lock = new object();

        internal static ModuleUninitializer _ModuleUninitializer;
    }
}
