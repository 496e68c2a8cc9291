/*
 * Moves the selected row of a list view up or down one place with two buttons, and enables each
 * button only when that move is possible. Only the first selected index is checked, and only the
 * first selected item is moved. Neither button may be null, because Enable subscribes to both
 * directly.
 */
namespace Draridex.Commons.Extensions.Binders.ListViewElement
{
    using System;
    using System.Windows.Forms;

    internal sealed class UpAndDownBinder : IBinder
    {
        private ListView target;
        private Button up;
        private Button down;

        public UpAndDownBinder(ListView target, Button up, Button down)
        {
            this.target = target;
            this.up = up;
            this.down = down;
        }

        public void Enable()
        {
            target.SelectedIndexChanged += OnSelectionChanged;
            target.EnabledChanged += OnSelectionChanged;
            up.Click += OnUp;
            down.Click += OnDown;
        }

        public void Disable()
        {
            target.SelectedIndexChanged -= OnSelectionChanged;
            target.EnabledChanged -= OnSelectionChanged;
            up.Click -= OnUp;
            down.Click -= OnDown;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            bool enabled = target.Enabled;
            bool selected = (target.SelectedIndices.Count > 0);
            // Example: with five rows and row 4 selected, last is true, so Down is disabled and Up
            // enabled.
            bool first = ((selected) && (target.SelectedIndices[0] == 0));
            bool last = ((selected) && (target.SelectedIndices[0] == (target.Items.Count - 1)));
            up.Enabled = (enabled && (selected) && (!first));
            down.Enabled = (enabled && (selected) && (!last));
        }

        private void OnUp(object sender, EventArgs e)
        {
            ListViewItem item = target.SelectedItems[0];
            int index = item.Index;
            // Removing the item and inserting it again at index minus one moves it; the Up
            // button's enabling rule keeps the index above zero here.
            target.Items.Remove(item);
            target.Items.Insert(index - 1, item);
        }

        private void OnDown(object sender, EventArgs e)
        {
            ListViewItem item = target.SelectedItems[0];
            int index = item.Index;
            // Reinserting at index plus one after the removal puts the item one place lower; Down
            // is disabled on the last row.
            target.Items.Remove(item);
            target.Items.Insert(index + 1, item);
        }
    }
}
