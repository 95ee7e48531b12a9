/*
 * Shows a toolbar drop-down with sync, upload and download actions for one kind of data, and sends
 * each click to the "Exchange" module's RunExchangeFromAgend method through the infrastructure's
 * inter-module invoker. LoadStrips takes a SyncStructure, keeps only the buttons whose flags are
 * set, stores the structure and calls UpdateGui. UpdateGui builds localized captions from the
 * structure's SyncType and wires up the click handlers once. Each handler raises BeforeAction and
 * then passes on SyncType, a bool that is true only for the "all" buttons, and an int that is 0
 * for sync, 1 for upload and 2 for download.
 */
using Quaretix.InShop.Designer.Modules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class DataExchangeStrip : ToolStripDropDownButton
    {
        #region Members

        /// <summary>
        /// Supplies LanguageManager and InterModuleMethodInvoker. While this is null, UpdateGui
        /// returns early, so no captions are set and no click handlers are attached.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        
        /// <summary>
        /// Holds the structure last given to LoadStrips. SetSyncType can change its SyncType, which
        /// is read again on every caption build and every click.
        /// </summary>
        private SyncStructure _structure;
        private ToolStripButton tsSync;
        private ToolStripButton tsDownloadChanges;
        private ToolStripButton tsDownloadAll;
        private ToolStripButton tsUploadChanges;
        private ToolStripButton tsUploadAll;
        /// <summary>
        /// Becomes true once UpdateGui has attached the five click handlers, so later refreshes do
        /// not subscribe them again and make one click run the exchange several times.
        /// </summary>
        bool SyncHandled = false;

        /// <summary>
        /// LoadStrips reads the flags to choose which buttons are shown. SyncType is matched
        /// without regard to case by the label lookups and is passed to the exchange module
        /// unchanged.
        /// </summary>
        public struct SyncStructure
        {
            public bool SyncEnabled;
            public bool UploadChanges;
            public bool UploadAll;
            public bool DownloadChanges;
            public bool DownloadAll;
            public string SyncType;
        }

        #endregion


        public DataExchangeStrip()
        {
            InitializeComponent();
        }

        public EventHandler BeforeAction;

        public DesignerInfrastructure Infrastructure
        { 
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        /// <summary>
        /// Maps the lower-cased SyncType to a string id for LanguageManager.GetString, and any
        /// unknown type gives -1. For example, "Orders" lower-cases to "orders" and returns 1226.
        /// SyncType must not be null, because ToLower is called on it directly.
        /// </summary>
        private int GetAgendLabel()
        {
            switch (_structure.SyncType.ToLower())
            {
                case "catalogue":
                    return 1224;
                case "orders":
                    return 1226;
                case "customers":
                    return 1225;
                case "settings":
                    return 1227;
                case "layout":
                    return 1246;
                case "webconfig":
                    return 1228;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Uses the same matching as GetAgendLabel but returns the ids used in the two "all"
        /// captions. An unknown type again gives -1.
        /// </summary>
        private int GetAgendLabelAll()
        {
            switch (_structure.SyncType.ToLower())
            {
                case "catalogue":
                    return 1229;
                case "orders":
                    return 1231;
                case "customers":
                    return 1230;
                case "settings":
                    return 1232;
                case "layout":
                    return 1247;
                case "webconfig":
                    return 1233;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Every caption is a language format string filled with the label for the current
        /// SyncType.
        /// </summary>
        public void UpdateGui()
        {
            if (infrastructure == null) return;

            this.Text = string.Format(infrastructure.LanguageManager.GetString(1217), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            this.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1218), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            tsDownloadAll.Text = string.Format(infrastructure.LanguageManager.GetString(1223), infrastructure.LanguageManager.GetString(GetAgendLabelAll()));
            // Text and ToolTipText both get the raw format string here, and only Text is formatted
            // on the next line, so the tooltip keeps the unformatted string.
            tsDownloadChanges.Text = tsDownloadChanges.ToolTipText = infrastructure.LanguageManager.GetString(1222);
            tsDownloadChanges.Text = string.Format(tsDownloadChanges.Text, infrastructure.LanguageManager.GetString(GetAgendLabel()));
            tsSync.Text = tsSync.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1219), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            tsUploadAll.Text = tsUploadAll.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1221), infrastructure.LanguageManager.GetString(GetAgendLabelAll()));
            tsUploadChanges.Text = tsUploadChanges.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1220), infrastructure.LanguageManager.GetString(GetAgendLabel()));

            // Handlers are attached here rather than in the constructor, so they exist only once
            // infrastructure is set.
            if (!SyncHandled)
            {
                this.tsSync.Click += new System.EventHandler(this.tsSync_Click);
                this.tsUploadAll.Click += new System.EventHandler(this.tsSendAll_Click);
                this.tsUploadChanges.Click += new System.EventHandler(this.tsSendChanges_Click);
                this.tsDownloadAll.Click += new EventHandler(tsDownloadAll_Click);
                this.tsDownloadChanges.Click += new EventHandler(tsDownloadChanges_Click);
                SyncHandled = true;
            }

        }

        private void tsSync_Click(object sender, EventArgs e)
        {
            if (BeforeAction != null)
                BeforeAction(sender, e);
            // Sync passes false and 0, and unlike the other handlers it leaves the strip enabled
            // while the call runs.
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { _structure.SyncType, false, (int)0 });

        }
        private void tsSendChanges_Click(object sender, EventArgs e)
        {
            // The strip stays disabled from here until the exchange call returns.
            this.Enabled = false;
            if (BeforeAction != null)
                BeforeAction(sender, e);
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { _structure.SyncType, false, (int)1 });
            this.Enabled = true;
        }
        private void tsSendAll_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            if (BeforeAction != null)
                BeforeAction(sender, e);
            // Upload all differs from upload changes only in passing true instead of false.
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { _structure.SyncType, true, (int)1 });
            this.Enabled = true;
        }

        private void tsDownloadChanges_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            if (BeforeAction != null)
                BeforeAction(sender, e);
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { _structure.SyncType, false, (int)2 });
            this.Enabled = true;

        }

        private void tsDownloadAll_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            if (BeforeAction != null)
                BeforeAction(sender, e);
            // Download all passes true with 2, and download changes passes false with 2.
            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { _structure.SyncType, true, (int)2 });
            this.Enabled = true;
        }

        /// <summary>
        /// Clearing first drops the five buttons that InitializeComponent added and any left from
        /// an earlier call. The chosen buttons are then added in this fixed order, not in the
        /// designer's order.
        /// </summary>
        public void LoadStrips(SyncStructure structure)
        {
            this.DropDownItems.Clear();

            

            if (structure.SyncEnabled)
                DropDownItems.Add(tsSync);
            if (structure.UploadChanges)
                DropDownItems.Add(tsUploadChanges);
            if (structure.UploadAll)
                DropDownItems.Add(tsUploadAll);
            if (structure.DownloadChanges)
                DropDownItems.Add(tsDownloadChanges);
            if (structure.DownloadAll)
                DropDownItems.Add(tsDownloadAll);

            _structure = structure;
            UpdateGui();
        }

        /// <summary>
        /// Only the stored type changes here: captions stay stale until UpdateGui or LoadStrips
        /// runs again, while clicks use the new type at once.
        /// </summary>
        public void SetSyncType(string syncType)
        {
            _structure.SyncType = syncType;
        }
        #region Component Designer generated code


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        /// <summary>
        /// Creates the five buttons and adds all of them, and LoadStrips later replaces that list
        /// with the chosen subset.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataExchangeStrip));
            tsSync = new System.Windows.Forms.ToolStripButton();
            tsDownloadChanges = new System.Windows.Forms.ToolStripButton();
            tsDownloadAll = new System.Windows.Forms.ToolStripButton();
            tsUploadChanges = new System.Windows.Forms.ToolStripButton();
            tsUploadAll = new System.Windows.Forms.ToolStripButton();
            tsSync.Image = ((System.Drawing.Image)(resources.GetObject("tsSync.Image")));
            tsSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsSync.Name = "tsSync";
            tsSync.Size = new System.Drawing.Size(105, 20);
            tsSync.Text = "toolStripButton1";
            tsDownloadChanges.Image = ((System.Drawing.Image)(resources.GetObject("tsDownloadChanges.Image")));
            tsDownloadChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsDownloadChanges.Name = "tsDownloadChanges";
            tsDownloadChanges.Size = new System.Drawing.Size(105, 20);
            tsDownloadChanges.Text = "toolStripButton2";
            tsDownloadAll.Image = ((System.Drawing.Image)(resources.GetObject("tsDownloadAll.Image")));
            tsDownloadAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsDownloadAll.Name = "tsDownloadAll";
            tsDownloadAll.Size = new System.Drawing.Size(105, 20);
            tsDownloadAll.Text = "toolStripButton3";
            tsUploadChanges.Image = ((System.Drawing.Image)(resources.GetObject("tsUploadChanges.Image")));
            tsUploadChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsUploadChanges.Name = "tsUploadChanges";
            tsUploadChanges.Size = new System.Drawing.Size(105, 20);
            tsUploadChanges.Text = "toolStripButton4";
            tsUploadAll.Image = ((System.Drawing.Image)(resources.GetObject("tsUploadAll.Image")));
            tsUploadAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsUploadAll.Name = "tsUploadAll";
            tsUploadAll.Size = new System.Drawing.Size(105, 20);
            tsUploadAll.Text = "toolStripButton5";
            DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsSync, tsDownloadChanges, tsDownloadAll, tsUploadChanges, tsUploadAll });
            Image = Properties.Resources.sync;
            Size = new System.Drawing.Size(25, 96);
        }

        private IContainer components = null;

        #endregion
    }
}
