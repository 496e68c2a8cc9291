/*
 * Checks LoggingManager's recording and LogsControl's display of it. Entries go into a manager;
 * the control, given the manager with a list of sources and tags, shows a filtered tail of them as
 * ListView rows and builds a context menu. Most control tests host it in a shown form and pump
 * messages. The menu's Opening logic is triggered by reflection, its items are clicked directly,
 * and any save dialog they open is answered with Dialogs.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Draridex.Commons.Forms.Logging;
using Draridex.Commons.Logging;
using Xunit;

namespace Draridex.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Shared by every test; the tests filter and label menus by these sources.
        /// </summary>
        private static readonly LogSource Net = new LogSource("NET", "Network");
        private static readonly LogSource Disk = new LogSource("DSK", "Disk");

        [Fact]
        public void ManagerRecordsEntriesInOrderAndRaisesNewEntry()
        {
            var manager = new LoggingManager();
            ILogger logger = manager;
            LogEntry raised = null;
            manager.NewEntry += (sender, e) => raised = e.Entry;
            var attachment = new LogAttachmentInfo("dump", "/tmp/dump.bin");

            logger.Log(Net, LogLevel.Info, "first");
            // A tagged source still counts as Disk when entries are filtered by source below.
            logger.Log(Disk.Tag("io"), LogLevel.Fatal, "second", attachment);

            Assert.Equal("second", raised.Content);
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, raised.Thread);
            Assert.Same(LogLevel.Fatal, raised.Level);
            Assert.Same(attachment, raised.GetAttachments().Single());
            Assert.True((DateTime.Now - raised.Date).TotalSeconds < 5);
            // An empty source array means no filter, and entries come back in logging order.
            Assert.Equal(new[] { "first", "second" }, manager.GetAllEntries(new LogSource[0]).Select(x => x.Content));
            Assert.Equal(new[] { "second" }, manager.GetAllEntries(new[] { Disk }).Select(x => x.Content));
            Assert.Equal(0, manager.GetAllEntries(new[] { Net }).Single().AttachmentsCount);
        }

        /// <summary>
        /// Single fails unless the control holds exactly one ListView.
        /// </summary>
        private static ListView Rows(LogsControl control)
        {
            return control.Controls.OfType<ListView>().Single();
        }

        private static string[] Contents(LogsControl control)
        {
            return Rows(control).Items.Cast<ListViewItem>().Select(x => ((LogEntry)x.Tag).Content).ToArray();
        }

        private static Form Host(LogsControl control)
        {
            var form = new Form { Text = "Logs" };
            form.Controls.Add(control);
            form.Show();
            // Pumps pending messages so the shown form and its child control are fully created
            // before the test touches them.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void ControlShowsTheLastEntriesOfEnabledSourcesThatPassTheTags()
        {
            var manager = new LoggingManager();
            for (int i = 0; i < 4; i++)
            {
                manager.Log(Net.Tag("http"), LogLevel.Info, "net" + i);
                manager.Log(Disk, LogLevel.Info, "disk" + i);
            }
            manager.Log(Net, LogLevel.Info, "untagged");
            // The assertions show the control keeping one row fewer than this value: three gives
            // two rows here, and five gives four in the next test.
            var control = new LogsControl { VisibleEntries = 3 };

            // The tag filter "http" will drop the untagged Net entry, and Disk entries stay hidden
            // until Disk is enabled.
            control.SetService(manager, new[] { Net, Disk }, new[] { "http" });
            // No source is enabled yet, so no rows show.
            Assert.Empty(Contents(control));
            control.Enable(Net);

            // Net entries passing the tag filter are net0 to net3, and the last two remain.
            Assert.Equal(new[] { "net2", "net3" }, Contents(control));
            manager.Log(Net.Tag("http"), LogLevel.Info, "net4");
            manager.Log(Disk.Tag("http"), LogLevel.Info, "disk-http");
            // net4 pushes out net2. The Disk entry is hidden despite its tag because Disk is not
            // enabled.
            Assert.Equal(new[] { "net3", "net4" }, Contents(control));
        }

        [Fact]
        public void ControlTakesEntriesFromWorkerThreadsAndTrimsOldRows()
        {
            var manager = new LoggingManager();
            var control = new LogsControl { VisibleEntries = 5 };
            using (var form = Host(control))
            {
                // With empty source and tag lists the control shows every entry, without any
                // Enable call.
                control.SetService(manager, new LogSource[0], new string[0]);
                var worker = new Thread(() =>
                {
                    for (int i = 0; i < 6; i++) manager.Log(Net, LogLevel.Debug, "w" + i);
                });
                worker.Start();
                worker.Join();

                // Entries logged on the worker reach the rows only as the UI thread processes
                // messages, so this pumps until the last one appears or five seconds pass.
                Dialogs.Until(() => Contents(control).Contains("w5"));
                // Six entries leave the last four, w2 to w5.
                Assert.Equal(new[] { "w2", "w3", "w4", "w5" }, Contents(control));
                // The manager records the logging thread's id, not the thread that reads the
                // entries.
                Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, manager.GetAllEntries(new LogSource[0]).First().Thread);
            }
        }

        private static void Open(ContextMenuStrip menu)
        {
            // Calls the protected OnOpening handler directly, which raises Opening so the control
            // builds its menu without showing it on screen.
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(menu, new object[] { new CancelEventArgs() });
        }

        private static ToolStripMenuItem Item(ToolStripItemCollection items, string text)
        {
            // Single throws if the text matches no item or more than one, so a duplicated menu
            // item would fail here.
            return items.OfType<ToolStripMenuItem>().Single(x => x.Text == text);
        }

        [Fact]
        public void ControlGivenItsServiceAfterLoadingGetsItsMenu()
        {
            var manager = new LoggingManager();
            manager.Log(Net, LogLevel.Info, "late entry");
            var control = new LogsControl();
            using (var form = Host(control))
            {
                // The service is given after the form has loaded, and the menu must still be built
                // from it.
                control.SetService(manager, new[] { Net, Disk }, new string[0]);
                var menu = Rows(control).ContextMenuStrip;
                Open(menu);

                var copy = Item(menu.Items, "Copy");
                // The Copy submenu lists "All" first, then each source in the order given to
                // SetService.
                Assert.Equal(new[] { "All", "Network", "Disk" }, copy.DropDownItems.OfType<ToolStripMenuItem>().Select(x => x.Text));
                Item(copy.DropDownItems, "All").PerformClick();
                Assert.EndsWith("late entry", Clipboard.GetText());
            }
        }

        [Fact]
        public void ContextMenuCopiesShowsScrollsAndSaves()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var attachment = Path.Combine(folder, "dump.bin");
            File.WriteAllBytes(attachment, new byte[] { 1, 2, 3 });
            var manager = new LoggingManager();
            // The second attachment points to a file that does not exist; it must appear in the
            // menu but stay disabled, and be left out of the saved XML.
            manager.Log(Net, LogLevel.Info, "net entry", new LogAttachmentInfo("dump", attachment), new LogAttachmentInfo("gone", Path.Combine(folder, "none")));
            manager.Log(Disk, LogLevel.Warning, "disk entry");
            var control = new LogsControl();
            // This service is set before the form is shown, the opposite order to the previous
            // test.
            control.SetService(manager, new[] { Net, Disk }, new string[0]);
            control.Enable(Net);
            using (var form = Host(control))
            {
                var menu = Rows(control).ContextMenuStrip;
                Open(menu);
                var top = menu.Items.Cast<ToolStripItem>().Select(x => x.Text).ToArray();

                var copy = Item(menu.Items, "Copy");
                Assert.Equal(new[] { "All", "Network", "Disk" }, copy.DropDownItems.OfType<ToolStripMenuItem>().Select(x => x.Text));
                // Copying by source works even for Disk, whose entries are not shown.
                Item(copy.DropDownItems, "Disk").PerformClick();
                Assert.EndsWith("disk entry", Clipboard.GetText());
                Item(copy.DropDownItems, "All").PerformClick();
                // Two entries copied give two lines.
                Assert.Equal(2, Clipboard.GetText().Split('\n').Length);

                var show = Item(menu.Items, "Show");
                Assert.True(Item(show.DropDownItems, "Network").Checked);
                // Clicking a Show item enables its source, so both entries become rows.
                Item(show.DropDownItems, "Disk").PerformClick();
                Assert.Equal(new[] { "net entry", "disk entry" }, Contents(control));

                Item(menu.Items, "Autoscroll").PerformClick();
                Assert.True(control.EnableAutoScroll);

                var saveAttachment = Item(menu.Items, "Save attachment");
                // With no row selected there is no entry whose attachments could be saved.
                Assert.False(saveAttachment.Enabled);
                Rows(control).Items[0].Selected = true;
                Open(menu);
                // Reopening rebuilds the menu without adding duplicate top-level items.
                Assert.Equal(top, menu.Items.Cast<ToolStripItem>().Select(x => x.Text));
                Item(Item(menu.Items, "Copy").DropDownItems, "Network").PerformClick();
                Assert.EndsWith("net entry", Clipboard.GetText());
                Assert.True(saveAttachment.Enabled);
                Assert.Equal(new[] { "dump", "gone" }, saveAttachment.DropDownItems.Cast<ToolStripItem>().Select(x => x.Text));
                // The missing file's item is disabled.
                Assert.False(Item(saveAttachment.DropDownItems, "gone").Enabled);
                var copied = Path.Combine(folder, "copy.bin");
                // PerformClick opens a modal save dialog; Answer fills in the file name and
                // confirms it while the click is still running.
                Dialogs.Answer(Item(saveAttachment.DropDownItems, "dump").PerformClick, Dialogs.SaveAs(copied));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(copied));

                var saved = Path.Combine(folder, "logs.xml");
                Dialogs.Answer(Item(menu.Items, "Save all as...").PerformClick, Dialogs.SaveAs(saved));
                var entries = XDocument.Load(saved).Root.Elements("Entry").ToArray();
                Assert.Equal(new[] { "net entry", "disk entry" }, entries.Select(x => x.Element("Content").Value));
                // The attachment's bytes are embedded as text, and this string is the expected
                // encoding of the three bytes written above.
                Assert.Equal("AQID", entries[0].Element("Attachment").Value);
                // Only one Attachment element is written, because the missing file is left out.
                Assert.Single(entries[0].Elements("Attachment"));
            }
        }
    }
}
