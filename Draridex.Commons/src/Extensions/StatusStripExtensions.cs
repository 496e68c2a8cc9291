/*
 * Adds a toggle button to a status strip that switches between off (light gray) and on (red) on
 * each click and passes the new state to a callback. The binder keeps the button's state in its
 * Tag as a boolean, which starts as false when the button is created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Draridex.Commons.Forms;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a status strip.
    /// </summary>
    public static class StatusStripExtensions
    {
        /// <summary>
        /// Adds a mode button.
        /// </summary>
        /// <param name="target">A status strip.</param>
        /// <param name="name">A name.</param>
        /// <param name="onChanged">A callback when changed.</param>
        public static void AddModeButton(this StatusStrip target, string name, Action<bool> onChanged)
        {
            new ModeButtonBinder(target, name, onChanged).Enable();
        }

        private sealed class ModeButtonBinder
        {
            private StatusStrip strip;
            private string name;
            private Action<bool> onChanged;
            private ToolStripButton button;

            public ModeButtonBinder(StatusStrip strip, string name, Action<bool> onChanged)
            {
                this.strip = strip;
                this.name = name;
                this.onChanged = onChanged;
            }

            public void Enable()
            {
                // Tag must start as a bool because OnClick unboxes it, so the button starts in the
                // off state.
                button = new ToolStripButton(name) { ForeColor = Color.LightGray, Tag = false };
                strip.Items.Add(button);
                button.Click += OnClick;
            }

            /// <summary>
            /// This depends on Enable having run first, since it uses the button that Enable
            /// created.
            /// </summary>
            public void Disable()
            {
                strip.Items.Remove(button);
                button.Click -= OnClick;
            }

            private void OnClick(object sender, EventArgs e)
            {
                // Tag holds the current state, and a click inverts it: off becomes red and true
                // and calls onChanged(true), while on returns to gray and false and calls
                // onChanged(false).
                if ((bool)button.Tag)
                {
                    button.ForeColor = Color.LightGray;
                    button.Tag = false;
                    onChanged(false);
                }
                else
                {
                    button.ForeColor = Color.Red;
                    button.Tag = true;
                    onChanged(true);
                }
            }
        }

    }
}
