using System;
using System.Windows.Forms;
using Draridex.Commons.Extensions.Binders.NotifyIconElement;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a notify icon.
    /// </summary>
    public static class NotifyIconExtensions
    {
        /// <summary>
        /// Binds a main application form to restore whenever an application is activated.
        /// </summary>
        /// <param name="target">A notify icon.</param>
        /// <param name="form">A main application form.</param>
        public static void Bind(this NotifyIcon target, Form form)
        {
            // ShowApplication and ShowMessage read the icon's Tag as a FormBinder, so Bind must
            // come first.
            new FormBinder(target, form).Enable();
        }

        /// <summary>
        /// Shows the main application form.
        /// </summary>
        /// <param name="target">A notify icon.</param>
        public static void ShowApplication(this NotifyIcon target)
        {
            // Without an earlier Bind, Tag is null and the call fails; another object in Tag makes
            // the cast throw.
            var binder = (FormBinder)target.Tag;
            binder.ShowApplication();
        }

        /// <summary>
        /// Shows a message for 30 seconds.
        /// </summary>
        /// <param name="target">A notify icon.</param>
        /// <param name="message">A message.</param>
        public static void ShowMessage(this NotifyIcon target, string message)
        {
            // Thirty seconds is the default period used by this overload.
            target.ShowMessage(message, TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Shows a message for specified amount of time.
        /// </summary>
        /// <param name="target">A notify icon.</param>
        /// <param name="message">A message.</param>
        /// <param name="period">A period of time.</param>
        public static void ShowMessage(this NotifyIcon target, string message, TimeSpan period)
        {
            // A null action means clicking the message does nothing extra.
            target.ShowMessage(message, period, null);
        }

        /// <summary>
        /// Shows a message for certain amount of time and with an action when the message is clicked.
        /// </summary>
        /// <param name="target">A notify icon.</param>
        /// <param name="message">A message.</param>
        /// <param name="period">A message time.</param>
        /// <param name="action">An action.</param>
        public static void ShowMessage(this NotifyIcon target, string message, TimeSpan period, Action action)
        {
            // Requires an earlier Bind for this icon, as with ShowApplication.
            var binder = (FormBinder)target.Tag;
            binder.ShowMessage(message, period, action);
        }
    }
}
