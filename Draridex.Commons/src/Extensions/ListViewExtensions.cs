using System.Linq;
using System.Windows.Forms;
using Draridex.Commons.Extensions.Binders.ListViewElement;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a list view.
    /// </summary>
    public static class ListViewExtensions
    {
        /// <summary>
        /// Returns all list view items.
        /// </summary>
        /// <param name="target">A list view.</param>
        public static ListViewItem[] GetAllItems(this ListView target)
        {
            return target.Items.OfType<ListViewItem>().ToArray();
        }

        /// <summary>
        /// Returns values of all list view items.
        /// </summary>
        /// <param name="target">A list view.</param>
        public static T[] GetAllValues<T>(this ListView target)
        {
            // OfType skips items whose Tag is null or not a T, so the result can be shorter than
            // the item count.
            return target.GetAllItems().Select(x => x.Tag).OfType<T>().ToArray();
        }

        /// <summary>
        /// Returns selected list view items.
        /// </summary>
        /// <param name="target">A list view.</param>
        public static ListViewItem[] GetSelectedItems(this ListView target)
        {
            return target.SelectedItems.OfType<ListViewItem>().ToArray();
        }

        /// <summary>
        /// Returns values of selected list view items.
        /// </summary>
        /// <param name="target">A list view.</param>
        public static T[] GetSelectedValues<T>(this ListView target)
        {
            // Same filtering as GetAllValues: only selected items whose Tag is a T are returned.
            return target.GetSelectedItems().Select(x => x.Tag).OfType<T>().ToArray();
        }

        /// <summary>
        /// Binds a column header to fill all free space in a list view.
        /// </summary>
        /// <param name="target">A list view.</param>
        /// <param name="column">A column header.</param>
        public static void Spring(this ListView target, ColumnHeader column)
        {
            // The binder is not kept here, so the binding lasts as long as the list view holds the
            // binder's handlers.
            new SpringBinder(target, column).Enable();
        }

        /// <summary>
        /// Binds up and down buttons to move items.
        /// </summary>
        /// <param name="target">A list view.</param>
        /// <param name="upButton">A button to move up.</param>
        /// <param name="downButton">A button to move down.</param>
        public static void BindUpAndDown(this ListView target, Button upButton, Button downButton)
        {
            // Each call creates another binder; calling twice for the same buttons attaches the
            // behavior twice.
            new UpAndDownBinder(target, upButton, downButton).Enable();
        }

        /// <summary>
        /// Binds new, edit and remove buttons to work with a collection of items.
        /// </summary>
        /// <param name="target">A list view.</param>
        /// <param name="newButton">A button to add a new item.</param>
        /// <param name="editButton">A button to edit an item.</param>
        /// <param name="removeButton">A button to remove an item.</param>
        public static void BindNewEditAndRemove(this ListView target, Button newButton, Button editButton, Button removeButton)
        {
            // As with the other bindings, repeated calls add independent binders to the same
            // controls.
            new NewEditAndRemoveBinder(target, newButton, editButton, removeButton).Enable();
        }

        /// <summary>
        /// Executes a default action by a command.
        /// </summary>
        /// <param name="target">A list view.</param>
        public static void BindDefaultAction(this ListView target, ToolStripItem item)
        {
            // Binds the list view's default action to the given tool strip item.
            new DefaultActionBinder(target, item).Enable();
        }
    }
}
