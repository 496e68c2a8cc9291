/*
 * Makes one list view column take up every change in the list's width, so growing the list by some
 * pixels grows that column by the same amount. A width the user sets on that column by hand
 * becomes the base for later resizes.
 */
namespace Draridex.Commons.Extensions.Binders.ListViewElement
{
    using System;
    using System.Windows.Forms;

    internal sealed class SpringBinder : IBinder
    {
        private ListView target;
        private ColumnHeader column;
        private int targetWidth;
        private int columnWidth;
        /// <summary>
        /// Set while OnResize changes the column, so OnColumnWidthChanged does not take that change
        /// for a manual one.
        /// </summary>
        private bool working = false;

        public SpringBinder(ListView target, ColumnHeader column)
        {
            this.target = target;
            this.targetWidth = target.Width;
            this.column = column;
            this.columnWidth = column.Width;
        }

        public void Enable()
        {
            target.Resize += OnResize;
            target.ColumnWidthChanged += OnColumnWidthChanged;
        }

        public void Disable()
        {
            target.Resize -= OnResize;
            target.ColumnWidthChanged -= OnColumnWidthChanged;
        }

        private void OnResize(object sender, EventArgs e)
        {
            int delta = (target.Width - targetWidth);
            // Example: the list goes from 400 to 450 wide, so a 200-wide column becomes 250. A
            // zero width is ignored and both stored widths are kept, so a later return to the old
            // width gives no delta.
            if ((delta != 0) && (target.Width != 0)) {
                working = true;
                column.Width = (columnWidth + delta);
                targetWidth = target.Width;
                columnWidth = column.Width;
                working = false;
            }
        }

        private void OnColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (working || (e.ColumnIndex != column.Index)) {
                return;
            }
            columnWidth = target.Columns[e.ColumnIndex].Width;
        }
    }
}
