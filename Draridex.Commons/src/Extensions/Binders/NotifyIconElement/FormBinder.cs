/*
 * Sends a form to the notification icon when it is minimized and brings it back, and shows balloon
 * messages that carry an optional click action. The constructor records the form's window state
 * and points the icon's Tag at this binder. Enable attaches the handlers and Disable detaches
 * them. Double-click restores the form through ShowApplication. ShowMessage stores a single
 * pending action, which a balloon click runs once and a balloon close discards.
 */
using System;
using System.Windows.Forms;

namespace Draridex.Commons.Extensions.Binders.NotifyIconElement
{
    internal sealed class FormBinder: IBinder
    {
        #region Private fields
        private NotifyIcon icon;
        private Form form;
        /// <summary>
        /// The last non-minimized window state, which ShowApplication restores.
        /// </summary>
        private FormWindowState state;
        private Action action;
        #endregion

        #region IBinder methods
        public void Enable()
        {
            form.Resize += OnResize;
            icon.BalloonTipClicked += OnBalloonClicked;
            icon.BalloonTipClosed += OnBalloonClosed;
            icon.DoubleClick += OnDoubleClick;
        }

        public void Disable()
        {
            form.Resize -= OnResize;
            icon.BalloonTipClicked -= OnBalloonClicked;
            icon.BalloonTipClosed -= OnBalloonClosed;
            icon.DoubleClick -= OnDoubleClick;
        }
        #endregion

        #region Public methods
        public void ShowApplication()
        {
            form.Show();
            form.WindowState = state;
            icon.Visible = false;
        }

        public void ShowMessage(string message, TimeSpan period, Action action)
        {
            // Rounds to whole milliseconds; for example, 2.5 s gives 2500. Convert.ToInt32 throws
            // for periods beyond the int range.
            var millis = Convert.ToInt32(Math.Round(period.TotalMilliseconds));

            // A newer message replaces any pending action.
            this.action = action;

            icon.Visible = true;
            icon.ShowBalloonTip(millis, form.Text, message, ToolTipIcon.Info);
        }
        #endregion

        #region Constructors
        public FormBinder(NotifyIcon icon, Form form)
        {
            this.icon = icon;
            this.icon.Tag = this;
            this.icon.Text = form.Text;
            this.form = form;
            // If the form starts minimized, ShowApplication restores Minimized until a Resize
            // records another state.
            this.state = form.WindowState;
        }
        #endregion

        #region Event handling
        private void OnResize(object sender, EventArgs e)
        {
            // The state is not updated on minimize, so the earlier normal or maximized state
            // survives for restoring.
            if(form.WindowState == FormWindowState.Minimized)
            {
                icon.Visible = true;
                form.Hide();
            }
            else
            {
                state = form.WindowState;
            }
        }

        private void OnBalloonClicked(object sender, EventArgs e)
        {
            // Run before the icon is hidden: hiding it may close the balloon, which drops the action.
            if(action != null)
            {
                action();
                // Cleared after running so that a later click or close cannot repeat it.
                action = null;
            }
            // The icon stays visible while the form is hidden as minimized, since it is the way
            // back to the form.
            if(form.WindowState != FormWindowState.Minimized)
            {
                icon.Visible = false;
            }
        }

        private void OnBalloonClosed(object sender, EventArgs e)
        {
            if(form.WindowState != FormWindowState.Minimized)
            {
                icon.Visible = false;
            }
            action = null;
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            ShowApplication();
        }
        #endregion
    }
}
