/*
 * Hosts a product discussion editor (a DiscControl) on a tab page and saves its changes through a
 * save button, a callback from the editor, or a data-exchange toolstrip. The constructor first
 * works out read-only access, then builds the GUI, which creates the editor, and only then loads
 * data into it. DataChanged arms the save button, and SaveSettings uses that enabled state as its
 * "unsaved changes" flag, clearing it after a save. Layout settings such as the info panel's
 * visibility are stored on every save and whenever that panel is shown or hidden.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Discussions;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Must be set before UpdateGui, which copies it to the editor.
        /// </summary>
        public bool ReadOnly { get; set; }
        DiscControl cBook = null;
        DiscControl cDisc = null;
        Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        const string HEUREKA_TEXT = "Heureka_CustomerConfirm";
        Quaretix.InShop.LayoutModule.UserText userText = null;
        /// <summary>
        /// Semicolon-separated property paths restored per module instance; the one entry here
        /// yields an array of one element.
        /// </summary>
        string[] PropertiesToLoad;

        public ModuleControl() : base()
        {
            InitializeComponent();
            this.layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                                                                           InstanceInfo.Infrastructure.LogObject,
                                                                           InstanceInfo.Infrastructure.CacheManager,
                                                                           InstanceInfo.Infrastructure.BusinessCore);
            this.PropertiesToLoad = "infoPanel1.Visible".Split(';');
            this.ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.MARKETING.CHANGE|MANAGER.SETTING.CHANGE");
            // UpdateGui has to run before LoadSettings, because loading hands the forum to cDisc,
            // which UpdateGui creates; a failed load disables the whole control.
            UpdateGui();
            this.Enabled = LoadSettings();
            // The save button starts disabled after loading, so nothing counts as a pending change
            // yet.
            btnSaveChanges.Enabled = false;
            DataExchangeStrip des = new DataExchangeStrip();
            tsScript.Items.Add(des);
            DataExchangeStrip.SyncStructure syncStruct = new DataExchangeStrip.SyncStructure();
            // Lets pending edits be saved before the strip uploads or synchronizes.
            des.BeforeAction += new EventHandler(this.BeforeAction);
            syncStruct.DownloadAll = true;
            syncStruct.SyncType = "WEBCONFIG";
            syncStruct.UploadAll = true;
            syncStruct.UploadChanges = true;
            syncStruct.DownloadChanges = false;
            syncStruct.SyncEnabled = false;
            des.Infrastructure = InstanceInfo.Infrastructure;
            des.LoadStrips(syncStruct);
        }

        private void BeforeAction(object sender, EventArgs e)
        {
            // Saves only for the sync and upload buttons, and only when unsaved changes exist;
            // passing false skips the confirmation prompt.
            if ((sender != null) && (sender is ToolStripButton))
                if ((btnSaveChanges.Enabled) && ((((sender as ToolStripButton).Name == "tsSync") || ((sender as ToolStripButton).Name == "tsUploadAll")) || ((sender as ToolStripButton).Name == "tsUploadChanges"))) SaveSettings(false);
        }

        /// <summary>
        ///  Nacitani
        /// </summary>
        public bool LoadSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(), PropertiesToLoad);
            return UpdateGuiData();
        }

        /// <summary>
        ///  Ukladani
        /// </summary>
        public bool SaveSettings(Boolean force)
        {
            // User layout settings are stored on every call, even when there is nothing else to
            // save.
            this.SaveUserSettings();
            if (btnSaveChanges.Enabled)
            {
                bool doSave = true;
                // With force set, the user is asked to confirm; any answer but Yes keeps the
                // changes unsaved and the button enabled, yet the method still returns true.
                if (force) doSave = (StandardHTMLDialog.Show(this.ParentForm.Text, InstanceInfo.Infrastructure.LanguageManager.GetString(3165), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                if (doSave)
                {
                        this.cDisc.Save();
                        this.btnSaveChanges.Enabled = false;
                }
            }
            return true;
        }

        private void SaveUserSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
        }

        // Slouzi k prekresleni GUI pri startu
        private void UpdateGui()
        {
            lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3132);
            this.tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3132);
            tpdisc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3133);
            // Takes the visitor book tab out of the tab control, so only the product discussion
            // tab remains visible.
            tcDiscussion.TabPages.Remove(tbBook);   // Deaktivace tabu
            btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(261);
            // Each call clears the tab and builds a new editor wired to this control's save
            // callback.
            tpdisc.Controls.Clear();
            this.cDisc = new DiscControl();
            this.cDisc.ReadOnly = ReadOnly;
            this.cDisc.SaveTextEvent += new DiscControl.SaveTextEventHandler(this.cDisc_SaveTextEvent);
            tpdisc.Controls.Add(this.cDisc);
            this.cDisc.Dock = DockStyle.Fill;
            cDisc.UpdateGui();
            this.infoPanel1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            this.infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("DiscussionModuleControl.InfoText");
            this.lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("DiscussionModuleControl.HeaderSubtitle");
        }

        private void cDisc_SaveTextEvent(Object sender)
        {
            // Editor-initiated saves go through without a prompt.
            if (!this.ReadOnly) SaveSettings(false);
        }

        internal void ChangeLanguage()
        {
            try
            {
                // Refreshes only the data, not the label texts set in UpdateGui; any error is
                // ignored.
                UpdateGuiData();
            }
            catch { }
        }

        //Slouzi k aktualizaci dat v GUI
        private bool UpdateGuiData()
        {
            try
            {
                Quaretix.InShop.Modules.Discussions.Forum forum = null;
                try
                {
                    forum = new Quaretix.InShop.Modules.Discussions.Forum(InstanceInfo.Infrastructure.BusinessCore, "VISITORBOOK", 1, true);
                }
                catch { }

                forum = null;

                // If this constructor throws, the exception is swallowed and the editor receives a
                // null forum.
                try
                {
                    forum = new Quaretix.InShop.Modules.Discussions.Forum(InstanceInfo.Infrastructure.BusinessCore, "PRODUCTDISCUSSION", 1, true);
                }
                catch { }
                cDisc.Forum = forum;
                cDisc.UpdateGuiData(this.layoutModule);

                return true;
            }
            catch
            {
                // Any failure in the editor's update makes LoadSettings return false, which leaves
                // the control disabled.
                return false;
            }
        }

        //Obsluha tlacitka pro ulozeni GUI do pameti
        public void DataChanged()
        {
            // In read-only mode the save button never becomes enabled, so SaveSettings skips the
            // editor save.
            this.btnSaveChanges.Enabled = !ReadOnly;
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            if (!ReadOnly) SaveSettings(false);
        }

        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            // Stores the panel's new visibility at once, so it is restored on the next load.
            this.SaveUserSettings();
        }
    }
}
