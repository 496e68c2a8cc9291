/*
 * Tests the WinForms extension methods that bind commands and submenu builders to menu items, tie
 * buttons to a list view's selection, and add helpers for notify icons, status strip mode buttons,
 * text boxes, ordering and streams. Raise calls protected On* handlers through reflection, so
 * events can be simulated without real mouse input or visible menus. TestCommand and TestBuilder
 * record their executions and builds, so each test can see when a binding queried or ran them.
 * Several tests show real forms inside using blocks, so the handles they create are disposed at
 * the end of each test.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Xunit;

namespace Draridex.Tests
{
    public class CommonsFormsTests
    {
        /// <summary>
        /// Enabled feeds OnCanExecute, Executed counts successful runs and Fail makes OnExecute
        /// throw, so one class can exercise the enabled, disabled and failing paths.
        /// </summary>
        private sealed class TestCommand : CommandBase
        {
            public bool Enabled = true;
            public int Executed;
            public bool Fail;

            public TestCommand(Form owner) : base(owner) { }

            protected override bool OnCanExecute() { return Enabled; }

            protected override void OnExecute()
            {
                if (Fail) throw new InvalidOperationException("command failed");
                Executed++;
            }
        }

        /// <summary>
        /// Builds one menu item per entry in Names and counts OnBuild calls in Built; OnIsAvailable
        /// always answers true.
        /// </summary>
        private sealed class TestBuilder<TOwner> : CommandBuilderBase<TOwner, ToolStripItem>
        {
            public string[] Names = new string[0];
            public int Built;

            public TestBuilder(Form owner) : base(owner) { }

            protected override bool OnIsAvailable() { return true; }

            protected override System.Collections.Generic.IEnumerable<ToolStripItem> OnBuild(TOwner owner)
            {
                Built++;
                // Select is lazy, so the menu items are only created when the binding enumerates
                // the result.
                return Names.Select(name => new ToolStripMenuItem(name));
            }
        }

        /// <summary>
        /// Looks up a non-public instance method on the declaring type and invokes it with the one
        /// argument; if the method is virtual, Invoke still runs the target's override.
        /// </summary>
        private static void Raise(object target, Type declaring, string method, EventArgs args)
        {
            declaring.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { args });
        }

        [Fact]
        public void ContextMenuBindingRefreshesCommandsAndBuildsSubmenusOnOpening()
        {
            using (var form = new Form())
            using (var strip = new ContextMenuStrip())
            {
                var run = new ToolStripMenuItem("Run");
                var more = new ToolStripMenuItem("More");
                strip.Items.AddRange(new ToolStripItem[] { run, more });
                var command = new TestCommand(form) { Enabled = false };
                var builder = new TestBuilder<ContextMenuStrip>(form) { Names = new[] { "a", "b" } };
                strip.Bind(run, command);
                strip.Bind(more, builder);

                // Opening the strip refreshes both bindings: the disabled command turns Run off,
                // and the builder's two names become More's submenu, which enables More.
                Raise(strip, typeof(ToolStripDropDown), "OnOpening", new CancelEventArgs());
                Assert.False(run.Enabled);
                Assert.Equal(new[] { "a", "b" }, more.DropDownItems.Cast<ToolStripItem>().Select(x => x.Text));
                Assert.True(more.Enabled);

                command.Enabled = true;
                // With no names the next opening leaves More without children, and the test
                // expects More to be disabled.
                builder.Names = new string[0];
                Raise(strip, typeof(ToolStripDropDown), "OnOpening", new CancelEventArgs());
                Assert.True(run.Enabled);
                Assert.False(more.Enabled);

                // Run is enabled now, so the click reaches OnExecute once.
                run.PerformClick();
                Assert.Equal(1, command.Executed);
            }
        }

        [Fact]
        public void MainMenuBindingRefreshesOnDropDownAndBuildsStaticBuildersOnce()
        {
            using (var form = new Form())
            {
                var menu = new MenuStrip();
                var file = new ToolStripMenuItem("File");
                var open = new ToolStripMenuItem("Open");
                var recent = new ToolStripMenuItem("Recent");
                file.DropDownItems.AddRange(new ToolStripItem[] { open, recent });
                menu.Items.Add(file);
                // The menu is placed on a form that is then shown, so File's dropdown can actually
                // open.
                form.Controls.Add(menu);
                var command = new TestCommand(form) { Enabled = false };
                var builder = new TestBuilder<MenuStrip>(form) { Names = new[] { "x.txt" } };
                menu.Bind(recent, builder);
                menu.Bind(open, command);

                // File's dropdown is opened and closed twice, so the refresh path runs more than
                // once; Built then records how many times OnBuild ran in total.
                form.Show();
                file.ShowDropDown();
                file.HideDropDown();
                file.ShowDropDown();
                file.HideDropDown();

                Assert.False(open.Enabled);
                Assert.Equal("x.txt", recent.DropDownItems[0].Text);
                Assert.True(recent.Enabled);
                Assert.Equal(2, builder.Built);
            }
        }

        [Fact]
        public void FailingCommandShowsItsErrorOwnedByTheFormAndTheMenuGoesOn()
        {
            using (var form = new Form { Text = "Owner" })
            using (var strip = new ContextMenuStrip())
            {
                // The form is shown before the click, since the test expects it to own the error
                // dialog.
                form.Show();
                var run = new ToolStripMenuItem("Run");
                strip.Items.Add(run);
                var command = new TestCommand(form) { Fail = true };
                strip.Bind(run, command);
                string shown = null;
                Form shownOwner = null;

                // The callback receives the dialog that appears as box, and gathers its string
                // instance fields plus its caption so the text can be searched whichever field
                // holds it. Closing it lets the click return.
                Dialogs.Answer(run.PerformClick, box =>
                {
                    shown = string.Join(" ", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Select(x => x.GetValue(box)).OfType<string>().Concat(new[] { box.Text }));
                    shownOwner = box.Owner;
                    box.Close();
                });

                // Both the exception message and the owner form's caption "Owner" must appear
                // somewhere in the dialog's text.
                Assert.Contains("command failed", shown);
                Assert.Contains("Owner", shown);
                Assert.Same(form, shownOwner);
                // Once Fail is cleared the same binding keeps working, so a failed command does
                // not break the menu item.
                command.Fail = false;
                run.PerformClick();
                Assert.Equal(1, command.Executed);
            }
        }

        [Fact]
        public void ListViewBindersFollowTheSelection()
        {
            using (var form = new Form())
            {
                var list = new ListView { View = View.Details, Width = 200 };
                var column = new ColumnHeader { Width = 100 };
                list.Columns.Add(column);
                Button up = new Button(), down = new Button(), add = new Button(), edit = new Button(), remove = new Button();
                form.Controls.AddRange(new Control[] { list, up, down, add, edit, remove });
                list.Items.AddRange(new[] { new ListViewItem("a") { Tag = 1 }, new ListViewItem("b") { Tag = 2 }, new ListViewItem("c") });
                // Spring is set while the list is 200 px wide with a 100 px column; widening the
                // list to 260 then gives the column the extra 60 px (100 + 60 = 160).
                list.Spring(column);
                list.BindUpAndDown(up, down);
                list.BindNewEditAndRemove(add, edit, remove);
                form.Show();
                // Processes pending window messages after Show, before the width change and
                // selection steps run.
                Application.DoEvents();

                list.Width = 260;
                Assert.Equal(160, column.Width);

                // With the middle row selected every move, edit and remove button is expected to
                // be on, since the row can go both up and down.
                list.Items[1].Selected = true;
                Assert.True(up.Enabled && down.Enabled && edit.Enabled && remove.Enabled);
                // Values come from the items' Tag, so selecting "b" yields [2].
                Assert.Equal(new[] { 2 }, list.GetSelectedValues<int>());
                up.PerformClick();
                Assert.Equal("b", list.Items[0].Text);
                // After moving up, the order is b(2), a(1), c(no Tag); GetAllValues returns [2,
                // 1], so the untagged row adds no value.
                Assert.Equal(new[] { 2, 1 }, list.GetAllValues<int>());

                list.Items[0].Selected = true;
                // For this multi-row selection that includes the top row, up and edit are expected
                // off and remove still on.
                list.Items[2].Selected = true;
                Assert.False(up.Enabled);
                Assert.False(edit.Enabled);
                Assert.True(remove.Enabled);
                // Disabling the list itself turns the bound buttons off, add included, regardless
                // of the selection.
                list.Enabled = false;
                Assert.False(add.Enabled || remove.Enabled || down.Enabled);
            }
        }

        [Fact]
        public void DefaultActionClicksTheItemOnDoubleClickOfAFocusedRow()
        {
            using (var form = new Form())
            {
                var list = new ListView { View = View.Details };
                form.Controls.Add(list);
                var clicks = 0;
                // The item starts disabled and counts its Click events, which tells the test
                // whether the double-click reached it.
                var item = new ToolStripMenuItem("Edit") { Enabled = false };
                item.Click += (sender, e) => clicks++;
                list.BindDefaultAction(item);
                form.Show();
                var args = new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0);

                // No row is focused yet, so the double-click is expected to do nothing.
                Raise(list, typeof(Control), "OnMouseDoubleClick", args);
                Assert.Equal(0, clicks);
                list.Items.Add("a");
                list.FocusedItem = list.Items[0];
                // With a focused row the same double-click produces exactly one Click, even though
                // the item was created disabled.
                Raise(list, typeof(Control), "OnMouseDoubleClick", args);
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void NotifyIconShowsMessagesAndBringsTheApplicationBack()
        {
            using (var form = new Form { Text = "App" })
            using (var icon = new NotifyIcon { Icon = System.Drawing.SystemIcons.Application })
            {
                // Binding copies the form's caption "App" into the icon's tooltip text.
                icon.Bind(form);
                Assert.Equal("App", icon.Text);
                form.Show();

                var clicked = 0;
                icon.ShowMessage("done", TimeSpan.FromSeconds(5), () => clicked++);
                Assert.True(icon.Visible);
                // Single requires exactly one balloon window among the open forms after
                // ShowMessage.
                var balloon = Application.OpenForms.Cast<Form>().Single(x => x.GetType().Name == "BalloonWindow");
                Raise(balloon, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // The mouse-down on the balloon and the balloon-tip click together are expected to
                // run the callback once and hide the icon.
                Raise(icon, typeof(NotifyIcon), "OnBalloonTipClicked", EventArgs.Empty);
                Assert.Equal(1, clicked);
                Assert.False(icon.Visible);

                icon.ShowMessage("again");
                // ShowApplication makes the form visible again and hides the tray icon, even while
                // a message is showing.
                icon.ShowApplication();
                Assert.True(form.Visible);
                Assert.False(icon.Visible);
            }
        }

        [Fact]
        public void ModeButtonTogglesAndReportsTheMode()
        {
            using (var strip = new StatusStrip())
            {
                bool? mode = null;
                // The strip gets exactly one new item, and its callback receives the new mode
                // after each click.
                strip.AddModeButton("Offline", on => mode = on);
                var button = strip.Items.Cast<ToolStripItem>().Single();

                // The first click reports true and the second false, so each click flips the mode.
                button.PerformClick();
                Assert.Equal(true, mode);
                button.PerformClick();
                Assert.Equal(false, mode);
            }
        }

        [Fact]
        public void TextAndStringChecks()
        {
            var box = new TextBox { Text = " 10 " };
            // The text is trimmed before parsing, and the range includes its upper bound: " 10 "
            // falls within 1..10.
            Assert.True(box.IsNumberBetween(1, 10));
            Assert.False(box.IsNumberBetween(11, 20));
            Assert.Equal(10, box.GetNumber());
            Assert.False(box.IsEmpty());
            Assert.False(box.IsValidUri());
            box.Text = "http://example.org/a";
            Assert.True(box.IsValidUri());
            // Whitespace-only text counts as empty and fails any number check.
            box.Text = "  ";
            Assert.True(box.IsEmpty());
            Assert.False(box.IsNumberBetween(0, 10));
            // A relative path is not accepted as a URI.
            Assert.False("a/b".IsValidUri());
            Assert.False("x".IsNumberBetween(0, 1));
            Assert.False(new Form().IsDesignMode());
        }

        [Fact]
        public void OrderByModelPutsUnknownKeysLast()
        {
            // Keys listed in the model come first in model order (b, a), and x, which the model
            // lacks, goes last.
            var ordered = new[] { "x", "a", "b" }.OrderBy(s => s, new[] { "b", "a" });

            Assert.Equal(new[] { "b", "a", "x" }, ordered);
        }

        [Fact]
        public void StreamExtensionsReadCopyAndClose()
        {
            // 3000 bytes whose values wrap at 256 through the byte cast, large enough to need more
            // than one small read.
            var data = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            Assert.Equal(data, new MemoryStream(data).ReadBytesToEnd());
            // Asking for 4 bytes from a 2-byte stream gives a 4-byte array whose missing tail
            // stays zero.
            Assert.Equal(new byte[] { 0, 1, 0, 0 }, new MemoryStream(new byte[] { 0, 1 }).ReadBytes(4));
            Assert.Equal("text", new MemoryStream(System.Text.Encoding.UTF8.GetBytes("text")).ReadStringToEnd());

            var source = new MemoryStream(data);
            var target = new MemoryStream();
            long total = 0;
            // The progress callback receives the running total, which ends at 3000, and the copy
            // then disposes the source, so ReadByte throws ObjectDisposedException.
            source.CopyTo(target, t => total = t, part => { });
            Assert.Equal(3000, total);
            Assert.Equal(data, target.ToArray());
            Assert.Throws<ObjectDisposedException>(() => source.ReadByte());
        }
    }
}
