/*
 * Keeps a context menu's items in step with their commands each time the menu opens. Commands and
 * builders are registered per menu item, and each command's Execute is wired to its item's Click
 * at registration. While enabled, the Opening handler first sets each registered top-level item's
 * Enabled from CanExecute. It then rebuilds each builder item's drop-down and applies the same
 * check to the new children.
 */
namespace Draridex.Commons.Extensions.Binders.ContextMenuStripElement
{
    using Commands;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    internal sealed class OpeningBinder : IBinder
    {
        private ContextMenuStrip strip;
        /// <summary>
        /// Both maps are keyed by menu item, so Dictionary.Add throws if the same item is
        /// registered twice.
        /// </summary>
        private Dictionary <ToolStripMenuItem, ICommand> commands;
        private Dictionary <ToolStripMenuItem, ICommandBuilder <ContextMenuStrip, ToolStripItem>> builders;

        public OpeningBinder(ContextMenuStrip strip)
        {
            this.strip = strip;
            commands = new Dictionary <ToolStripMenuItem, ICommand>();
            builders = new Dictionary <ToolStripMenuItem, ICommandBuilder <ContextMenuStrip, ToolStripItem>>();
        }

        public void Enable()
        {
            strip.Opening += OnStripOpening;
        }

        public void Disable()
        {
            strip.Opening -= OnStripOpening;
        }

        public void AddCommand(ToolStripMenuItem item, ICommand command)
        {
            commands.Add(item, command);
            // The Click handler is attached here rather than in Enable, so Disable does not detach
            // it.
            item.Click += (sender, args) => command.Execute();
        }

        public void AddBuilder(ToolStripMenuItem item, ICommandBuilder <ContextMenuStrip, ToolStripItem> builder)
        {
            builders.Add(item, builder);
        }

        private void OnStripOpening(object sender, CancelEventArgs e)
        {
            ProcessCommands(strip.Items);
            ProcessBuilders();
        }

        private void ProcessCommands(ToolStripItemCollection items)
        {
            var association =
                from item in items.OfType <ToolStripMenuItem>()
                join entry in commands
                on item equals entry.Key
                select new {
                    Item = item,
                    Command = entry.Value
                };
            // Only items found both in the collection and in the map are touched; all others keep
            // their Enabled state.
            foreach (var x in association.ToArray()) {
                x.Item.Enabled = x.Command.CanExecute();
            }
        }

        private void ProcessBuilders()
        {
            var association =
                from item in strip.Items.OfType <ToolStripMenuItem>()
                join entry in builders
                on item equals entry.Key
                select new {
                    Item = item,
                    Builder = entry.Value
                };
            foreach (var x in association.ToArray()) {
                // Clearing first stops the children from earlier openings from piling up. Example:
                // if a builder returns no items, the drop-down ends up empty, so the item is
                // disabled below even when IsAvailable is true.
                x.Item.DropDownItems.Clear();
                (x.Item).DropDownItems.AddRange(x.Builder.Build(strip));
                ProcessCommands(x.Item.DropDownItems);
                x.Item.Enabled = x.Builder.IsAvailable() && x.Item.DropDownItems.Count > 0;
            }
        }
    }
}
