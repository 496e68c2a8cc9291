/*
 * Runs a WinForms form on a separate STA thread while the test body runs on the caller's thread.
 * The caller waits until the form is shown, or until creating it fails, then passes the form and
 * the UI thread's id to the body. Afterwards it closes the form on its own thread and waits for
 * that thread to end.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Draridex.Tests
{
    /// <summary>
    /// Runs a form on its own thread with a message loop, and the test body on the calling thread.
    /// </summary>
    internal static class UiThread
    {
        public static void Run<TForm>(Func<TForm> create, Action<TForm, int> body) where TForm : Form
        {
            TForm form = null;
            int id = 0;
            Exception failure = null;
            var shown = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    form = create();
                    id = Thread.CurrentThread.ManagedThreadId;
                    form.Shown += (sender, e) => shown.Set();
                    Application.Run(form);
                }
                catch (Exception e) { failure = e; shown.Set(); }
            });
            // WinForms needs a single-threaded apartment thread for its message loop.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Shown is also set when creation fails, so a failure ends the wait at once instead of
            // after 20 seconds.
            Assert(shown.WaitOne(20000), "the form did not show");
            try
            {
                // Rethrows the exception from the UI thread on the test thread.
                if (failure != null) throw failure;
                body(form, id);
            }
            finally
            {
                if (form != null && form.IsHandleCreated)
                    form.BeginInvoke((Action)form.Close);
                thread.Join(10000);
            }
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new TimeoutException(message);
        }
    }
}
