/*
 * Moves an IAsynchronous instance's attributed method onto a thread-pool worker. OnEntry queues a
 * callback that calls the same method again through reflection and skips the body on the calling
 * thread. That second call passes back through OnEntry, where the working flag marks it as the
 * worker's call so the body runs there. Real mode returns to the caller at once. Virtual mode
 * blocks the caller until the worker finishes, then hands back the return value or rethrows the
 * worker's exception. The target's OnStart, OnTick and OnComplete bracket each run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Draridex.Commons.Aspects.WinForms.ExceptionHandling;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.Asynchronousity
{
    [Serializable]
    internal sealed class AsynchronousAspect :
        OnMethodBoundaryAspect
    {
        /// <summary>
        /// Supplies the mode and the start message.
        /// </summary>
        private AsynchronousAttribute behaviour;
        /// <summary>
        /// Set just before queuing and cleared by the worker's nested entry, telling that entry
        /// apart from a fresh call.
        /// </summary>
        private Boolean working;

        public AsynchronousAspect(AsynchronousAttribute behaviour)
        {
            this.behaviour = behaviour;
        }

        /// <summary>
        /// Synchronized locks this aspect instance for the call, so the working flag is read and
        /// changed by one thread at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void OnEntry(MethodExecutionEventArgs eventArgs)
        {
            // Example: the caller enters with working false, sets it true and queues; the worker's
            // reflected call enters, sees true, clears it and lets the body run.
            if (working)
            {
                working = false;
                base.OnEntry(eventArgs);
                return;
            }
            // Used only in Virtual mode, to wake the waiting caller.
            var synchronizer = new ManualResetEvent(false);
            var target = (IAsynchronous)eventArgs.Instance;
            // Calls the method again through reflection, so it re-enters this aspect; that nested
            // entry is the one that runs the body.
            Func<Object> invoker = () => eventArgs.Method.Invoke(
                eventArgs.Instance, eventArgs.GetReadOnlyArgumentArray());
            Exception exception = null;
            // Mode determines asychronousity
            switch (behaviour.Mode)
            {
                // Real mode returns to the caller at once, so the return value stays default and
                // any exception goes to the instance's IExceptionHandler, or is left unhandled on
                // the worker when it has none.
                case AsynchronousMode.Real:
                    // If OnStart or queuing throws, the flag is reset so the next call is not
                    // taken for a nested worker entry.
                    try
                    {
                        working = true;
                        target.OnStart(behaviour.Message);
                        ThreadPool.QueueUserWorkItem(GetRealCallback(invoker, target, x =>
                        {
                            var handler = eventArgs.Instance as IExceptionHandler;
                            if (handler == null) { throw x; }
                            handler.Handle(x);
                        }));
                    }
                    catch
                    {
                        working = false;
                        throw;
                    }
                    break;

                // Virtual mode keeps the caller waiting, and the worker writes the result straight
                // into this call's ReturnValue.
                case AsynchronousMode.Virtual:
                    try
                    {
                        working = true;
                        target.OnStart(behaviour.message);
                        ThreadPool.QueueUserWorkItem(GetVirtualCallback(invoker, target, synchronizer, x => eventArgs.ReturnValue = x, x => exception = x));
                        // The worker's nested entry needs this instance's lock, so it is released
                        // while waiting.
                        Monitor.Exit(this);
                        // WaitOne returns once the worker's finally block signals; the lock is
                        // taken again even if the wait throws, because the synchronized method
                        // releases it on exit.
                        try { synchronizer.WaitOne(); }
                        finally { Monitor.Enter(this); }
                        // The worker's exception is rethrown on the caller's thread, where the
                        // flag is then reset.
                        if (exception != null)
                        { throw exception; }
                    }
                    catch
                    {
                        working = false;
                        throw;
                    }
                    break;

                default:
                    // Any mode value other than Real or Virtual.
                    throw new NotSupportedException();
            }
            // The body already ran, or will run, on the worker, so the caller must not run it
            // again.
            eventArgs.FlowBehavior = FlowBehavior.Return;
            base.OnEntry(eventArgs);
        }

        /// <summary>
        /// Reports the worker thread through OnTick, runs the method, passes any exception to the
        /// exceptioner and always calls OnComplete.
        /// </summary>
        private WaitCallback GetRealCallback(
            Func<Object> invoker, IAsynchronous target,
            Action<Exception> exceptioner)
        {
            return x =>
            {
                try
                {
                    target.OnTick(Thread.CurrentThread);
                    invoker.Invoke();
                }
                catch (Exception exception)
                {
                    exceptioner.Invoke(exception);
                }
                finally
                {
                    target.OnComplete();
                }
            };
        }

        /// <summary>
        /// Like the Real callback, but stores the result through the setter and signals the
        /// synchronizer in finally, after OnComplete, so the waiting caller wakes even when the
        /// method throws.
        /// </summary>
        private WaitCallback GetVirtualCallback(
            Func<Object> invoker, IAsynchronous target,
            ManualResetEvent synchronizer,
            Action<Object> setter, Action<Exception> exceptioner)
        {
            return x =>
            {
                try
                {
                    target.OnTick(Thread.CurrentThread);
                    setter.Invoke(invoker.Invoke());
                }
                catch (Exception exception)
                {
                    exceptioner.Invoke(exception);
                }
                finally
                {
                    target.OnComplete();
                    synchronizer.Set();
                }
            };
        }
    }
}
