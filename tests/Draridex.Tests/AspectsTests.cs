/*
 * Applies the exception-handling, method-synchronizer, asynchronous, named-events and icon
 * injectors to this whole test assembly, then checks each aspect on a small private class through
 * what callers can observe. Parallel test execution is turned off for the assembly, so the tests
 * that create forms, wait on events or sleep run one at a time. TestIconProvider is the icon
 * source handed to the icon injector, and its static Icon is what the icon test compares against
 * by reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Draridex.Commons.Aspects.Core;
using Draridex.Commons.Aspects.WinForms.Asynchronousity;
using Draridex.Commons.Aspects.WinForms.ExceptionHandling;
using Draridex.Commons.Aspects.WinForms.Synchronization;
using Draridex.Commons.Aspects.WinForms.TaskbarIcon;
using Draridex.Tests;
using Xunit;

[assembly: ExceptionHandledInjector]
[assembly: MethodSynchronizerInjector]
[assembly: AsynchronousInjector]
[assembly: NamedEventsInjector]
[assembly: IconInjector(typeof(TestIconProvider))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Draridex.Tests
{
    /// <summary>
    /// Returns the same static system icon on every call, so tests can use Assert.Same rather than
    /// comparing pixels.
    /// </summary>
    internal sealed class TestIconProvider : IIconProvider
    {
        public static readonly Icon Icon = SystemIcons.Information;

        public Icon Provide() { return Icon; }
    }

    public class AspectsTests
    {
        /// <summary>
        /// Implements IExceptionHandler so the ExceptionHandled aspect has a handler to pass
        /// failures to; Caught keeps the last exception received.
        /// </summary>
        private sealed class Handled : IExceptionHandler
        {
            public Exception Caught;

            [ExceptionHandled]
            public int Divide(int value, int by) { return value / by; }

            void IExceptionHandler.Handle(Exception ex) { Caught = ex; }
        }

        [Fact]
        public void ExceptionHandledPassesTheExceptionToTheHandlerAndReturnsNormally()
        {
            var target = new Handled();

            // 1 / 0 throws DivideByZeroException inside Divide; the test expects the call to
            // return default int 0 instead of throwing, with the exception recorded by Handle.
            Assert.Equal(0, target.Divide(1, 0));
            Assert.IsType<DivideByZeroException>(target.Caught);
            // A normal call afterwards must still compute 6 / 2 = 3, so the aspect changes the
            // result only when the body fails.
            Assert.Equal(3, target.Divide(6, 2));
        }

        /// <summary>
        /// Derives from Form so the synchronizer has a control whose thread calls can be moved
        /// onto; Marked lets another thread wait for the queued Mark call.
        /// </summary>
        private sealed class Synchronized : Form
        {
            public ManualResetEvent Marked = new ManualResetEvent(false);
            public int MarkedOn;

            [MethodSynchronizer(MethodSynchronizerMode.Invoke)]
            public int WhereAmI() { return Thread.CurrentThread.ManagedThreadId; }

            [MethodSynchronizer(MethodSynchronizerMode.BeginInvoke)]
            public void Mark()
            {
                // The delay makes the BeginInvoke mode observable: the caller must get control
                // back before this body finishes.
                Thread.Sleep(200);
                MarkedOn = Thread.CurrentThread.ManagedThreadId;
                Marked.Set();
            }
        }

        [Fact]
        public void MethodSynchronizerRunsTheMethodOnTheControlThread()
        {
            // The first delegate builds the form and the second receives it along with uiThread,
            // the managed id that WhereAmI and MarkedOn are compared with.
            UiThread.Run(() => new Synchronized(), (form, uiThread) =>
            {
                Assert.Equal(uiThread, form.WhereAmI());

                form.Mark();
                // A zero-timeout wait must fail, because BeginInvoke mode only queues Mark and the
                // 200 ms sleep is still pending.
                Assert.False(form.Marked.WaitOne(0));
                // Waits up to 5 s for the queued call, then checks it ran on the same thread as
                // the Invoke-mode call.
                Assert.True(form.Marked.WaitOne(5000));
                Assert.Equal(uiThread, form.MarkedOn);
            });
        }

        /// <summary>
        /// Receives the asynchronous callbacks and any exception from the background body; Done is
        /// set in OnComplete so tests can block until the work ends.
        /// </summary>
        private sealed class Worker : IAsynchronous, IExceptionHandler
        {
            public Exception Caught;
            public string Started;
            public bool Completed;
            public bool RanOnPool;
            public ManualResetEvent Done = new ManualResetEvent(false);

            [Asynchronous(AsynchronousMode.Real, "working")]
            public void Run()
            {
                Thread.Sleep(200);
                RanOnPool = Thread.CurrentThread.IsThreadPoolThread;
            }

            [Asynchronous(AsynchronousMode.Virtual)]
            public int Compute(int value)
            {
                if (value < 0) throw new ArgumentException("negative");
                RanOnPool = Thread.CurrentThread.IsThreadPoolThread;
                return value * 2;
            }

            [Asynchronous(AsynchronousMode.Real)]
            public void Fail() { throw new InvalidOperationException("failed"); }

            void IExceptionHandler.Handle(Exception ex) { Caught = ex; }

            /// <summary>
            /// Resetting Completed here means each run starts from false, so a stale true from an
            /// earlier call cannot pass the test.
            /// </summary>
            public void OnStart(string message) { Started = message; Completed = false; }
            public void OnTick(Thread thread) { }
            public void OnComplete() { Completed = true; Done.Set(); }
        }

        [Fact]
        public void AsynchronousRealReturnsAtOnceAndRunsTheBodyOnThePool()
        {
            var worker = new Worker();

            worker.Run();

            // Right after Run returns, OnStart has received "working" but OnComplete has not
            // fired, since the body is still sleeping 200 ms.
            Assert.Equal("working", worker.Started);
            Assert.False(worker.Completed);
            Assert.True(worker.Done.WaitOne(5000));
            Assert.True(worker.RanOnPool);

            // Clears the signal left by Run so the next wait only succeeds once Fail has
            // completed.
            worker.Done.Reset();
            worker.Fail();
            Assert.True(worker.Done.WaitOne(5000));
            // The handler receives a wrapper, so the thrown InvalidOperationException is looked
            // for as its InnerException.
            Assert.IsType<InvalidOperationException>(worker.Caught.InnerException);
        }

        [Fact]
        public void AsynchronousVirtualWaitsForTheValueAndRethrows()
        {
            var worker = new Worker();

            Assert.Equal(42, worker.Compute(21));
            Assert.True(worker.Completed);
            Assert.True(worker.RanOnPool);
            // Compute(-1) throws ArgumentException in the body; in Virtual mode the test expects
            // the caller to get it back wrapped in TargetInvocationException.
            var error = Assert.Throws<TargetInvocationException>(() => worker.Compute(-1));
            Assert.IsType<ArgumentException>(error.InnerException);
        }

        /// <summary>
        /// Holds a plain field-backed property and two events that nothing in this class raises;
        /// the test expects the named-events aspect to raise them around the setter.
        /// </summary>
        private sealed class Named
        {
            private string name;

            public event CancelEventHandler NameChanging;
            public event EventHandler NameChanged;

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
        }

        [Fact]
        public void NamedEventsRaiseChangingAndChangedAroundTheSetter()
        {
            // The initializer sets "a" before any handler is attached, so both counters start from
            // zero.
            var target = new Named { Name = "a" };
            int changing = 0, changed = 0;
            bool cancel = false;
            target.NameChanging += (sender, e) => { changing++; e.Cancel = cancel; };
            target.NameChanged += (sender, e) => changed++;

            target.Name = "b";
            Assert.Equal("b", target.Name);
            Assert.Equal(1, changing);
            Assert.Equal(1, changed);

            // Assigning the value the property already holds raises neither event, leaving both
            // counts at 1.
            target.Name = "b";
            Assert.Equal(1, changing);
            Assert.Equal(1, changed);

            // The Changing handler now cancels: the setter runs its check (changing 1 → 2) but
            // keeps "b" and skips Changed (stays 1).
            cancel = true;
            target.Name = "c";
            Assert.Equal("b", target.Name);
            Assert.Equal(2, changing);
            Assert.Equal(1, changed);
        }

        private sealed class IconForm : Form
        {
            public static readonly string Caption = "Icon";
        }

        /// <summary>
        /// Stores whatever EnableIcon receives; the test expects a newly constructed instance to
        /// already hold the provider's icon.
        /// </summary>
        private sealed class IconAware : IIconAware
        {
            public Icon Icon;

            public void EnableIcon(Icon icon) { Icon = icon; }
        }

        [Fact]
        public void IconInjectorGivesFormsAndIconAwareObjectsTheProvidedIcon()
        {
            // The using disposes the form; only construction is needed for the injector to set
            // Icon and ShowIcon.
            using (var form = new IconForm { Text = IconForm.Caption })
            {
                Assert.Same(TestIconProvider.Icon, form.Icon);
                Assert.True(form.ShowIcon);
            }
            Assert.Same(TestIconProvider.Icon, new IconAware().Icon);
        }
    }
}
