/*
 * Ties New, Edit and Remove buttons to a list view's selection and enabled state, and makes a
 * double-click on the list press Edit. Any button may be null and is then skipped. Enable does not
 * set the button states itself; they are first set by the next selection or enabled change.
 */
namespace Draridex.Commons.Extensions.Binders.ListViewElement
{
    using System;
    using System.Windows.Forms;

    internal sealed class NewEditAndRemoveBinder : IBinder
    {
        private ListView target;
        private Button newButton;
        private Button editButton;
        private Button removeButton;

        public NewEditAndRemoveBinder(ListView target, Button newButton, Button editButton, Button removeButton)
        {
            this.target = target;
            this.newButton = newButton;
            this.editButton = editButton;
            this.removeButton = removeButton;
        }

        public void Enable()
        {
            target.SelectedIndexChanged += OnSelectionChanged;
            target.DoubleClick += OnDoubleClick;
            target.EnabledChanged += OnSelectionChanged;
        }

        public void Disable()
        {
            target.SelectedIndexChanged -= OnSelectionChanged;
            target.DoubleClick -= OnDoubleClick;
            target.EnabledChanged -= OnSelectionChanged;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            bool enabled = target.Enabled;
            bool selected = (target.SelectedIndices.Count > 0);
            bool multipleSelected = target.SelectedIndices.Count > 1;
            if (newButton != null) {
                newButton.Enabled = enabled;
            }
            if (editButton != null) {
                // Example: with two rows selected in an enabled list, Edit is disabled and Remove
                // enabled. With no row selected, only New is enabled. A disabled list disables all
                // three.
                editButton.Enabled = (enabled && (selected) && (!multipleSelected));
            }
            if (removeButton != null) {
                removeButton.Enabled = (!enabled ? false : selected);
            }
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (editButton != null) {
                editButton.PerformClick();
            }
        }
    }
}
