/*
 * Hosts one settings page at a time for the external tools module. A tree item's ID goes through
 * ShowPage to createPage, which builds the matching page. The page then gets one lazily created
 * LayoutModule, shared by every later page, along with the control's read-only flag, and loads its
 * settings. The save button's Enabled state doubles as the changed flag: pages set it through
 * ChangeData, and SaveSettings clears it after a successful save and then clears the Designer
 * cache. AskAndSave runs before a page is replaced and also from the module's DisposingInstance
 * before the control is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Marketing;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// The external tools module's view: the page of the selected tree item (ShowPage) under its description and image,
    /// and the button that saves it. A page reports its changes through ChangeData, which enables the button; pages
    /// are read-only without the right MANAGER.SETTING.CHANGE. Leaving a changed page asks whether to save it.
    /// </summary>
    public class ModuleControl : UserControl
    {
        private ToolStrip toolStrip;
        private ToolStripButton btnSaveChanges;
        private Panel pnlDescription;
        private PictureBox pbImage;
        private Label lblDescription;
        private Panel pnlClientArea;
        /// <summary>
        /// A null activePage with activePageID -1 means no page is shown; the tree item IDs are
        /// positive, so the first ShowPage never matches -1.
        /// </summary>
        private ISettingsInterface activePage = null;
        private int activePageID = -1;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;

        public ModuleControl()
        {
            InitializeComponent();
            // Without infrastructure the control is read-only, and the language calls below are
            // skipped.
            ReadOnly = InstanceInfo.Infrastructure == null || !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
            if (InstanceInfo.Infrastructure != null)
            {
                btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1174);
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            }
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// The client panel is added first and the tool strip last, so docking places the strip at
        /// the top, the description under it, and the client panel fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new ToolStrip();
            this.btnSaveChanges = new ToolStripButton();
            this.pnlDescription = new Panel();
            this.pbImage = new PictureBox();
            this.lblDescription = new Label();
            this.pnlClientArea = new Panel();
            this.toolStrip.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btnSaveChanges });
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 0;
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Text = "Uložit změny";
            this.btnSaveChanges.Click += new EventHandler(this.btnSaveChanges_Click);
            // 
            // pnlDescription
            // 
            this.pnlDescription.Controls.Add(this.lblDescription);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = DockStyle.Top;
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Size = new Size(600, 44);
            this.pnlDescription.TabIndex = 1;
            // 
            // pbImage
            // 
            this.pbImage.Location = new Point(6, 6);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new Size(32, 32);
            this.pbImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbImage.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblDescription.Location = new Point(46, 6);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(548, 32);
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.AutoScroll = true;
            this.pnlClientArea.Dock = DockStyle.Fill;
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.TabIndex = 2;
            // 
            // ModuleControl
            // 
            this.Controls.Add(this.pnlClientArea);
            this.Controls.Add(this.pnlDescription);
            this.Controls.Add(this.toolStrip);
            this.Name = "ModuleControl";
            this.Size = new Size(600, 500);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The user lacks the right to change the settings: pages only show them.
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Set by the page: true when it holds unsaved changes (enables saving unless read-only).
        /// </summary>
        public bool ChangeData
        {
            get { return btnSaveChanges.Enabled; }
            // Read-only wins: setting true while ReadOnly is true still leaves the button
            // disabled, so the getter then reports false.
            set { btnSaveChanges.Enabled = value && !ReadOnly; }
        }

        /// <summary>
        /// The page shown now, null before the first tree item is selected.
        /// </summary>
        public ISettingsInterface ActivePage
        {
            get { return activePage; }
        }

        /// <summary>
        /// Shows the page of the tree item; the page shown before is saved first when the user wants.
        /// </summary>
        public void ShowPage(int treeItemID)
        {
            // Reselecting the shown item does nothing, so its unsaved changes are neither asked
            // about nor dropped.
            if (treeItemID == activePageID)
                return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Must run before the old page is disposed, because asking reads that page's
                // DataChanged and Description.
                AskAndSave();
                if (activePage != null)
                {
                    ((Control)activePage).Dispose();
                    activePage = null;
                    activePageID = -1;
                }

                ISettingsInterface page = createPage(treeItemID);
                // An unknown ID returns here after the old page is already gone; the finally block
                // still clears ChangeData.
                if (page == null)
                    return;
                if (layoutModule == null)
                    layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                        InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
                // Both are assigned before LoadSettings, because the page reads its tags from the
                // layout module while loading.
                page.LayoutModule = layoutModule;
                page.ReadOnly = ReadOnly;
                activePage = page;
                activePageID = treeItemID;
                lblDescription.Text = page.Description;
                pbImage.Image = page.Image;
                page.LoadSettings();
                Control control = (Control)page;
                control.Dock = DockStyle.Fill;
                pnlClientArea.Controls.Add(control);
                control.BringToFront();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // Runs after LoadSettings, so any ChangeData a page raises while filling its
                // controls does not leave the save button enabled.
                ChangeData = false;
                Cursor.Current = Cursors.Default;
            }
        }

        private static ISettingsInterface createPage(int treeItemID)
        {
            switch (treeItemID)
            {
                case ExternalToolsSupportModule.LiveChatTreeItemId:
                    return new LiveChatSetting();
                case ExternalToolsSupportModule.OpenSearchTreeItemId:
                    return new OpenSearch();
                case ExternalToolsSupportModule.RSSTreeItemId:
                    return new RSS();
                case ExternalToolsSupportModule.SocialNetworksTreeItemId:
                    return new SocialNetworks();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Saves the page shown; a page that refuses to save (read-only, licence) keeps its changes.
        /// </summary>
        public bool SaveSettings()
        {
            if (activePage == null || ReadOnly)
                return false;
            bool saved = activePage.SaveSettings();
            if (saved)
            {
                ChangeData = false;
                try
                {
                    // A cache failure is only logged; the method still returns true because the
                    // page's own save already succeeded.
                    InstanceInfo.Infrastructure.CacheManager.ClearCache();
                }
                catch (Exception ex)
                {
                    ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                }
            }
            return saved;
        }

        /// <summary>
        /// A changed page is saved when the user answers Yes; answering No discards its changes.
        /// </summary>
        public void AskAndSave()
        {
            // Checks the page's own DataChanged rather than the button state.
            if (activePage == null || ReadOnly || !activePage.DataChanged)
                return;
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1166),
                string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1167), activePage.Description),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SaveSettings();
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }
    }
}
