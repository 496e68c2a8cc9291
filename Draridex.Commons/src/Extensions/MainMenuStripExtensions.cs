using System.Windows.Forms;
using Draridex.Commons.Extensions.Binders.MainMenuStripElement;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a main menu strip.
    /// </summary>
    public static class MainMenuStripExtensions
    {
        /// <summary>
        /// Binds a command to a menu strip item.
        /// </summary>
        /// <param name="target">A main menu strip.</param>
        /// <param name="item">A menu strip item.</param>
        /// <param name="command">A command.</param>
        public static void Bind(this MenuStrip target, ToolStripMenuItem item, ICommand command)
        {
            // The menu strip's Tag holds its single binder; any other object in Tag makes this
            // cast throw.
            var binder = (OpeningBinder)target.Tag;
            if (binder == null)
            {
                // Created and enabled on first use only, so all items of one strip share a binder.
                target.Tag = binder = new OpeningBinder(target);
                binder.Enable();
            }

            binder.AddCommand(item, command);
        }

        /// <summary>
        /// Binds a command builder to a menu strip item.
        /// </summary>
        /// <param name="target">A main menu strip.</param>
        /// <param name="item">A parental item.</param>
        /// <param name="builder">A command builder.</param>
        public static void Bind(this MenuStrip target, ToolStripMenuItem item, ICommandBuilder<MenuStrip, ToolStripItem> builder)
        {
            // Shares the same binder as the command overload through the strip's Tag.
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
