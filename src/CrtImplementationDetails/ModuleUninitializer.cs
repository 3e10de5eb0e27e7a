/*
 * Keeps one process-wide stack of EventHandler delegates and runs them when the current AppDomain
 * unloads or the process exits. The static constructor builds the single instance. Its private
 * constructor attaches SingletonDomainUnload to both events. AddHandler pushes under a shared
 * static lock, and the unload handler walks the stack under that same lock, so registration and
 * shutdown never overlap.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Collections;
using System.Threading;

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        private static readonly object @lock = new object();
        internal static readonly ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // The handler's code is prepared here, at registration, so it can later be invoked
                // inside the constrained shutdown region.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                // lockTaken stays false if Enter fails, so Exit runs only when this thread really
                // holds the lock.
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler domainShutdown = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += domainShutdown;
            // The same delegate instance is attached to both events, so whichever event fires runs
            // the stacked handlers.
            AppDomain.CurrentDomain.ProcessExit += domainShutdown;
        }

        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Enumerating a Stack starts at the top, so handlers run newest first; nothing is
                // popped, so they stay registered.
                foreach (EventHandler eventHandler in this)
                    eventHandler.Invoke(source, arguments);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }
    }
}
