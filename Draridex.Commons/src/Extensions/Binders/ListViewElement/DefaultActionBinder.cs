/*
 * Makes a double-click on a list view act like a click on the given tool strip item, but only
 * while the list has a focused item.
 */
namespace Draridex.Commons.Extensions.Binders.ListViewElement
{
    using System;
    using System.Windows.Forms;

    internal sealed class DefaultActionBinder : IBinder
    {
        private ListView view;
        private Action enabler;
        private Action performer;

        public DefaultActionBinder(ListView view, ToolStripItem item)
        {
            this.view = view;
            enabler = () => item.Enabled = true;
            performer = item.PerformClick;
        }

        public void Enable()
        {
            view.MouseDoubleClick += OnDoubleClick;
        }

        public void Disable()
        {
            view.MouseDoubleClick -= OnDoubleClick;
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (view.FocusedItem == null) {
                return;
            }
            // The item is forced enabled before PerformClick and stays enabled afterwards.
            enabler();
            performer();
        }
    }
}
