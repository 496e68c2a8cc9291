using System.Windows.Forms;
using Draridex.Commons.Extensions.Binders.ContextMenuStripElement;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a context menu strip.
    /// </summary>
    public static class ContextMenuStripExtensions
    {
        /// <summary>
        /// Binds a command to a menu strip item.
        /// </summary>
        /// <param name="target">A context menu strip.</param>
        /// <param name="item">A menu strip item.</param>
        /// <param name="command">A command.</param>
        public static void Bind(this ContextMenuStrip target, ToolStripMenuItem item, ICommand command)
        {
            // The strip's Tag holds its single binder; a Tag already set to another type makes
            // this cast throw.
            var binder = (OpeningBinder)target.Tag;
            if (binder == null)
            {
                // The binder is created and enabled only once per strip, so later calls add to the
                // same binder.
                target.Tag = binder = new OpeningBinder(target);
                binder.Enable();
            }

            binder.AddCommand(item, command);
        }

        /// <summary>
        /// Binds a command builder to a menu strip item.
        /// </summary>
        /// <param name="target">A context menu strip.</param>
        /// <param name="item">A parental item.</param>
        /// <param name="builder">A command builder.</param>
        public static void Bind(this ContextMenuStrip target, ToolStripMenuItem item, ICommandBuilder<ContextMenuStrip, ToolStripItem> builder)
        {
            // Same Tag contract as the command overload: both overloads share one binder per
            // strip.
            var binder = (OpeningBinder)target.Tag;
            if (binder == null)
            {
                target.Tag = binder = new OpeningBinder(target);
                binder.Enable();
            }

            binder.AddBuilder(item, builder);
        }
    }
}
