/*
 * Keeps menu items in step with their commands and fills builder-backed submenus lazily, whenever
 * a parent menu's drop-down opens. AddCommand and AddBuilder record an item against its command or
 * builder, and hook the DropDownOpening event of the item's owner once. When that owner opens, its
 * direct children get Enabled from CanExecute. Builder-backed children are rebuilt if they are
 * empty or their builder is not static, and the rebuilt children are hooked and evaluated the same
 * way. Enable and Disable do nothing, because the hooks are attached at registration time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Extensions.Binders.MainMenuStripElement
{
    internal sealed class OpeningBinder: IBinder
    {
        #region Private fields
        private MenuStrip strip;
        private Dictionary<ToolStripMenuItem, ICommand> commands;
        private Dictionary<ToolStripMenuItem, ICommandBuilder<MenuStrip, ToolStripItem>> builders;
        private HashSet<ToolStripMenuItem> registered;
        #endregion

        #region Dynamic methods (IBinder)
        public void Enable()
        {
        }

        public void Disable()
        {
        }
        #endregion

        #region Public methods
        public void AddCommand(ToolStripMenuItem item, ICommand command)
        {
            // OwnerItem is null for an item not yet placed in a menu, and then no opening hook is
            // added for it. The explicit cast throws if the owner is not a ToolStripMenuItem.
            var owner = (ToolStripMenuItem)item.OwnerItem;
            if (owner != null)
            {
                RegisterOwner(owner);
            }
            
            // Add throws on an item that is already registered, before a second Click handler can
            // be attached.
            commands.Add(item, command);
            // Execute is called directly; CanExecute is only consulted when the owner's drop-down
            // opens.
            item.Click += (sender, args) => command.Execute();
        }

        public void AddBuilder(ToolStripMenuItem item, ICommandBuilder<MenuStrip, ToolStripItem> builder)
        {
            // As with commands, the owner's opening is what builds the submenu.
            var owner = (ToolStripMenuItem)item.OwnerItem;
            if (owner != null)
            {
                RegisterOwner(owner);
            }

            builders.Add(item, builder);
        }
        #endregion

        #region Constructors
        public OpeningBinder(MenuStrip strip)
        {
            this.strip = strip;
            commands = new Dictionary<ToolStripMenuItem, ICommand>();
            builders = new Dictionary<ToolStripMenuItem, ICommandBuilder<MenuStrip, ToolStripItem>>();
            registered = new HashSet<ToolStripMenuItem>();
        }
        #endregion

        #region Private methods
        private void RegisterOwner(ToolStripMenuItem owner)
        {
            // The set prevents a second subscription, which would process the same drop-down twice
            // per opening.
            if (!registered.Contains(owner))
            {
                owner.DropDownOpening += OnItemOpening;
                registered.Add(owner);
            }
        }

        private void OnItemOpening(object sender, System.EventArgs e)
        {
            var owner = (ToolStripMenuItem)sender;
            // Commands run first. Builder items rebuilt afterwards evaluate their own new children
            // through ProcessCommands.
            ProcessCommands(owner.DropDownItems);
            ProcessBuilders(owner.DropDownItems);
        }

        private void ProcessCommands(ToolStripItemCollection items)
        {
            // Join matches items by reference against the registered keys, so unregistered items
            // are skipped.
            var commands = items
                .OfType<ToolStripMenuItem>()
                .Join(
                    this.commands,
                    item => item,
                    entry => entry.Key,
                    (item, entry) => new { Item = item, Command = entry.Value })
                .ToArray();

            foreach (var entry in commands)
            {
                entry.Item.Enabled = entry.Command.CanExecute();
            }
        }
        private void ProcessBuilders(ToolStripItemCollection items)
        {
            var commands = items
                .OfType<ToolStripMenuItem>()
                .Join(
                    builders,
                    item => item,
                    entry => entry.Key,
                    (item, entry) => new { item, entry })
                .Where(e => e.item.DropDownItems.Count == 0 || !e.entry.Value.IsStatic())
                .Select(e => new { e.item, e.entry.Value })
                .ToArray();

            foreach (var entry in commands)
            {
                // Clearing first stops repeated builds from piling up copies.
                entry.item.DropDownItems.Clear();
                entry.item.DropDownItems.AddRange(entry.Value.Build(strip));
                // Hooks the rebuilt item so that opening it later processes its own children,
                // including nested builders.
                RegisterOwner(entry.item);
                ProcessCommands(entry.item.DropDownItems);
                // An empty build disables the item even if the builder is available: Build
                // returning no items gives Count 0, so Enabled is false.
                entry.item.Enabled = entry.Value.IsAvailable() && entry.item.DropDownItems.Count > 0;
            }
        }
        #endregion
    }
}
