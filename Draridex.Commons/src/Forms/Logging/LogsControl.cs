/*
 * Shows a logging service's entries in a three-column list and keeps the list live by handling the
 * service's NewEntry event. A context menu offers copy, show-by-source, autoscroll and save
 * commands. SetService has to come before any reload: it swaps the event subscription, stores the
 * sources and tags, binds the menu once the control exists, and refills the list. The enabled set
 * of sources is shared with the Show submenu builder, which toggles it and calls back through
 * IRefreshable.Refresh. Entries are filtered through IsValid both on arrival and on reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Draridex.Commons.Forms.Logging.Commands;
using Draridex.Commons.Aspects.WinForms.Synchronization;
using System.Runtime.CompilerServices;

namespace Draridex.Commons.Forms.Logging
{
    public class LogsControl : UserControl, IRefreshable
    {
        private bool enableAutoScroll = false;
        private ILoggingManager service;
        private IContainer components;
        private ListView lvLogs;
        private ColumnHeader chContent;
        private ContextMenuStrip ctxMain;
        private ToolStripMenuItem ctxMainCopy;
        private ToolStripMenuItem ctxMainSaveAttachment;
        private ToolStripMenuItem ctxMainSaveAllAs;
        private ToolStripMenuItem ctxMainShow;
        private ToolStripMenuItem ctxMainAutoscroll;
        /// <summary>
        /// Empty until SetService runs; an empty sources array turns off the no-enabled-source
        /// rejection in IsValid.
        /// </summary>
        private LogSource[] sources = new LogSource[0];
        private string[] tags = new string[0];
        /// <summary>
        /// Shared by reference with ShowCommandBuilder, so this set must be changed in place and
        /// never replaced, or the submenu would toggle a set this control no longer reads.
        /// </summary>
        private HashSet<LogSource> enabled = new HashSet<LogSource>();

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public LogsControl()
        {
            this.InitializeComponent();
            this.lvLogs.Spring(this.chContent);
            // Matches the DefaultValue attribute, so the designer treats 100 as unchanged.
            this.VisibleEntries = 100;
        }
        // -------------------------------------------------- PROPERTIES -------------------------------------------------- //
        [DefaultValue(false)]
        [Browsable(true)]
        public bool EnableAutoScroll
        {
            get { return this.enableAutoScroll; }
            set
            {
                this.enableAutoScroll = value;
                this.ctxMainAutoscroll.Checked = value;
            }
        }
        [Browsable(true)]
        [DefaultValue(100)]
        public int VisibleEntries
        {
            get;
            set;
        }

        // -------------------------------------------------- METHODS -------------------------------------------------- //
        protected override void OnLoad(EventArgs e)
        {
            // The menu is bound once the control has both loaded and a service; SetService binds
            // it when it comes later.
            if (this.service != null)
            {
                this.BindMenu();
            }

            // Scrolls to the newest row for entries already present at load time; rows added later
            // are scrolled in OnLogReceived.
            if(this.EnableAutoScroll && this.lvLogs.Items.Count > 0)
            {
                this.lvLogs.Items.OfType<ListViewItem>().Last().EnsureVisible();
            }
            base.OnLoad(e);
        }

        private void BindMenu()
        {
            // Each builder gets the service, sources and tags held when the menu is bound.
            this.ctxMain.Bind(this.ctxMainCopy, (new CopyCommandBuilder(this.FindForm(), this.lvLogs,
                this.service, this.sources, this.tags)));

            this.ctxMain.Bind(this.ctxMainShow, (new ShowCommandBuilder(this.FindForm(), this,
                this.sources, this.enabled)));

            this.ctxMain.Bind(this.ctxMainSaveAttachment, (new SaveAttachmentCommandBuilder(this.FindForm(), this.lvLogs,
                this.service, this.sources)));

            this.ctxMain.Bind(this.ctxMainSaveAllAs, new SaveAsCommand(this.FindForm(), this.lvLogs,
                this.service, this.sources, this.tags));
        }
        /// <summary>
        /// Synchronized locks on this instance, so SetService, Enable, Refresh and OnLogReceived
        /// never run their bodies at once. The service must not be null, since the handler is
        /// attached to it unconditionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetService(ILoggingManager service, LogSource[] sources, string[] tags)
        {
            if (this.service != null)
            {
                // Detaching from the previous service first stops a replaced service from still
                // adding its entries here.
                this.service.NewEntry -= new EventHandler<LogEntryEventArgs>(this.OnLogReceived);
            }
            this.service = service;
            this.sources = sources;
            this.tags = tags;
            this.service.NewEntry += new EventHandler<LogEntryEventArgs>(this.OnLogReceived);
            // A control that loaded without a service gets its menu now.
            if (this.Created && this.ctxMain.Tag == null)
            {
                this.BindMenu();
            }
            // Cleared before refilling so rows from the old service do not remain.
            this.lvLogs.Items.Clear();
            this.Fill();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Enable(params LogSource[] sources)
        {
            // Duplicates are ignored by the HashSet. Fill reads the service, so SetService must
            // have been called before this.
            foreach(LogSource source in sources)
            {
                this.enabled.Add(source);
            }
            this.lvLogs.Items.Clear();
            this.Fill();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.service != null)
            {
                // Without this, the service would keep a reference to the control and keep calling
                // it after its handle is gone.
                this.service.NewEntry -= new EventHandler<LogEntryEventArgs>(this.OnLogReceived);
            }
            base.OnHandleDestroyed(e);
        }


        /// <summary>
        /// Column order Date, Thread, Content matches the headers; Tag keeps the LogEntry itself
        /// with its row.
        /// </summary>
        private ListViewItem BuildItem(LogEntry entry)
        {
            string[] str = new string[] { entry.Date.ToString(), entry.Thread.ToString(), entry.Content };
            return new ListViewItem(str) { Tag = entry };
        }

        [MethodImpl(MethodImplOptions.Synchronized), MethodSynchronizer(MethodSynchronizerMode.BeginInvoke)]
        private void OnLogReceived(object sender, LogEntryEventArgs e)
        {
            if (this.Disposing) return;

            // 1) Filtro il messaggio
            if (!this.IsValid(e.Entry)) return;

            // 2) Aggiungo la entry alla lista
            ListViewItem ctrl = this.BuildItem(e.Entry);
            this.lvLogs.Items.Add(ctrl);

            // 2) Se ho raggiunto il limite di elementi allora cancello parte della lista visibile
            if ((this.VisibleEntries * 6 / 5) <= this.lvLogs.Items.Count)
            {
                // ToArray takes the items first, because the Items collection cannot be changed
                // while it is being enumerated.
                foreach (ListViewItem item in this.lvLogs.Items.OfType<ListViewItem>().Take(this.VisibleEntries * 4 / 10).ToArray())
                {
                    this.lvLogs.Items.Remove(item);
                }
            }
            if (this.EnableAutoScroll)
            {
                ctrl.EnsureVisible();
            }
        }

        private void OnAutoscrollChanged(object sender, EventArgs e)
        {
            // Copies the menu item's check mark after the click into the property; the setter
            // writes the same value back to the item.
            this.EnableAutoScroll = this.ctxMainAutoscroll.Checked;
        }

        private bool IsValid(LogEntry entry)
        {
            // With sources known but none enabled, every entry is rejected. Otherwise the entry
            // goes through the same Filter extension, by enabled sources and tags, as a
            // one-element array, and it is valid if it survives.
            if(this.sources.Length > 0 && this.enabled.Count == 0)
            {
                return false;
            }
            return (new LogEntry[] { entry }).Filter(this.enabled.ToArray(), this.tags).Any();
        }

        private void Fill()
        {
            // Reversing, taking and reversing back keeps the last VisibleEntries entries in their
            // original order: 250 entries with VisibleEntries 100 give entries 151 to 250.
            // Filtering comes after the cut, so fewer rows than VisibleEntries may show.
            IEnumerable<ListViewItem> items = service.GetAllEntries(this.enabled.ToArray()).Reverse()
                .Take(this.VisibleEntries).Reverse().Where(entry => this.IsValid(entry))
                .Select(entry => this.BuildItem(entry));
            this.lvLogs.Items.AddRange(items.ToArray());
        }
        /// <summary>
        /// Called by the Show submenu after a source is toggled; reloads the list under the new
        /// enabled set.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        void IRefreshable.Refresh()
        {
            this.lvLogs.Items.Clear();
            this.Fill();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns ctxMain, so disposing it also disposes the context menu.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the list with Date, Thread and Content columns plus the context menu; Autoscroll
        /// toggles itself on click and is the only item wired here, while the others get their
        /// commands in BindMenu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lvLogs = new ListView();
            this.chContent = new ColumnHeader();
            this.ctxMain = new ContextMenuStrip(this.components);
            this.ctxMainCopy = new ToolStripMenuItem();
            this.ctxMainShow = new ToolStripMenuItem();
            this.ctxMainSaveAllAs = new ToolStripMenuItem();
            this.ctxMainSaveAttachment = new ToolStripMenuItem();
            this.ctxMainAutoscroll = new ToolStripMenuItem();
            ColumnHeader chDate = new ColumnHeader();
            ColumnHeader chThread = new ColumnHeader();
            ToolStripSeparator ctxMainSep01 = new ToolStripSeparator();
            this.ctxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // chDate
            // 
            chDate.Text = "Date";
            chDate.Width = 120;
            // 
            // chThread
            // 
            chThread.Text = "Thread";
            chThread.TextAlign = HorizontalAlignment.Center;
            chThread.Width = 50;
            // 
            // ctxMainSep01
            // 
            ctxMainSep01.Name = "ctxMainSep01";
            ctxMainSep01.Size = new Size(159, 6);
            // 
            // lvLogs
            // 
            this.lvLogs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvLogs.BorderStyle = BorderStyle.FixedSingle;
            this.lvLogs.Columns.AddRange(new ColumnHeader[] {
                chDate,
                chThread,
                this.chContent});
            this.lvLogs.ContextMenuStrip = this.ctxMain;
            this.lvLogs.FullRowSelect = true;
            this.lvLogs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvLogs.Location = new Point(0, 0);
            this.lvLogs.MultiSelect = false;
            this.lvLogs.Name = "lvLogs";
            this.lvLogs.Size = new Size(570, 219);
            this.lvLogs.TabIndex = 1;
            this.lvLogs.UseCompatibleStateImageBehavior = false;
            this.lvLogs.View = View.Details;
            // 
            // chContent
            // 
            this.chContent.Text = "Content";
            this.chContent.Width = 370;
            // 
            // ctxMain
            // 
            this.ctxMain.Items.AddRange(new ToolStripItem[] {
                this.ctxMainCopy,
                this.ctxMainShow,
                this.ctxMainAutoscroll,
                ctxMainSep01,
                this.ctxMainSaveAllAs,
                this.ctxMainSaveAttachment});
            this.ctxMain.Name = "ctxMain";
            this.ctxMain.Size = new Size(163, 142);
            // 
            // ctxMainCopy
            // 
            this.ctxMainCopy.Name = "ctxMainCopy";
            this.ctxMainCopy.Size = new Size(162, 22);
            this.ctxMainCopy.Text = "Copy";
            // 
            // ctxMainShow
            // 
            this.ctxMainShow.Name = "ctxMainShow";
            this.ctxMainShow.Size = new Size(162, 22);
            this.ctxMainShow.Text = "Show";
            // 
            // ctxMainSaveAllAs
            // 
            this.ctxMainSaveAllAs.Name = "ctxMainSaveAllAs";
            this.ctxMainSaveAllAs.Size = new Size(162, 22);
            this.ctxMainSaveAllAs.Text = "Save all as...";
            // 
            // ctxMainSaveAttachment
            // 
            this.ctxMainSaveAttachment.Name = "ctxMainSaveAttachment";
            this.ctxMainSaveAttachment.Size = new Size(162, 22);
            this.ctxMainSaveAttachment.Text = "Save attachment";
            // 
            // ctxMainAutoscroll
            // 
            this.ctxMainAutoscroll.CheckOnClick = true;
            this.ctxMainAutoscroll.Name = "ctxMainAutoscroll";
            this.ctxMainAutoscroll.Size = new Size(162, 22);
            this.ctxMainAutoscroll.Text = "Autoscroll";
            this.ctxMainAutoscroll.Click += new EventHandler(this.OnAutoscrollChanged);
            // 
            // LogsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvLogs);
            this.Name = "LogsControl";
            this.Size = new Size(570, 219);
            this.ctxMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
