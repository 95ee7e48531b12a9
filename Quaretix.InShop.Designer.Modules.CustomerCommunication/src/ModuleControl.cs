/*
 * Client surface of the customer communication module: a fixed three-node tree on the left picks a
 * message type, pTags hosts a tag group control and pText hosts a recomendedtexts editor for that
 * type's subject and body texts. The texts field always points at the editor for the current node;
 * treeView1_BeforeSelect, DataChanged and UpdateData read it, and Mailing.DisposingInstance uses
 * the last two before it disposes the control. Everything reads InstanceInfo.Infrastructure and
 * InstanceInfo.ModuleInstance, so Mailing.InitInfrastructure must run before
 * Mailing.CreatingInstance constructs this control. The info panel's visibility is a user
 * preference stored through FormPlacementManager under the module GUID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Actions;


using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;





namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    /// <summary>
    /// Instance UserControlu s klientským prostředím modulu CustomerCommunication
    /// </summary>
    public partial class ModuleControl : UserControl
    {
        private TreeView treeView1;
        private Panel panel5;
        private GUI.Components.AVThickPanel avThickPanel1;
        private Panel panel1;
        private Panel pTags;
        private Panel pText;
        private ToolStrip toolStrip1;
        private Label lblHeaderSubtitle;
        private GUI.Components.InfoPanel infoPanel1;
        private Button btnShowInfoPanel;
        /// <summary>
        /// Datový obsah 
        /// </summary>

        private bool _infoPanelVisible = true;
        /// <summary>
        /// Set by setIsInfo from whether the localized info text is non-empty; while false, both
        /// the info panel and its show button stay hidden whatever the preference says.
        /// </summary>
        private bool _isInfo = false;  // pokud je text pro info panel nastaven

        /// <summary>
        /// Created anew by each UpdateGui call and placed into pTags.
        /// </summary>
        Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl tagGroupControl = null;
        /// <summary>
        /// Editor for the selected node; stays null until a node's editor is created, so
        /// DataChanged reports false before then.
        /// </summary>
        recomendedtexts texts = null;
                
 


        /// <summary>
        /// Vytvoření klientské části modulu CustomerCommunication
        /// </summary>
        public ModuleControl()
        {
            // Must run before UpdateGui, which indexes Nodes[0] to Nodes[2] and the panels created
            // here.
            InitializeComponent(); // Volání generického nativního vytvoření klientské plochy
            UpdateGui(); // Zobrazení informací v klientském prostředí
            GUI.Components.DataExchangeStrip d = new  GUI.Components.DataExchangeStrip();
            this.toolStrip1.Items.Add(d);

            
			// Sync settings for the data exchange strip: full download and upload plus upload of
			// changes, no download of changes, with syncing itself turned off.
			GUI.Components.DataExchangeStrip.SyncStructure ss=new GUI.Components.DataExchangeStrip.SyncStructure();
			ss.DownloadAll=true;
			ss.SyncType="WEBCONFIG";
			ss.UploadAll=true;
			ss.UploadChanges=true;
			ss.DownloadChanges=false;
            ss.SyncEnabled=false;  
			
            // Infrastructure is assigned before LoadStrips is called with the structure.
            d.Infrastructure=InstanceInfo.Infrastructure;
			d.LoadStrips(ss);


            // LoadSettings restores only the properties named here. InfoPanelVisible's setter
            // checks _isInfo, which UpdateGui has already set, so a restored false hides the panel
            // and shows the button at once.
            this.PropertiesToLoad = "InfoPanelVisible".Split(new char[] { ';' });
            LoadSettings();
    
        }

        #region Info panel
        /// <summary>
        /// The setter goes through setInfoPanelVisible, so every change, including the one made by
        /// LoadSettings, is saved again.
        /// </summary>
        public bool InfoPanelVisible
        {
            get { return _infoPanelVisible; }
            set
            {
                setInfoPanelVisible(value);
            }
        }

        /// <summary>
        /// The preference is stored even when there is no info text, so it applies if setIsInfo
        /// later turns the panel on; the button is always the opposite of the panel.
        /// </summary>
        private void setInfoPanelVisible(bool value)
        {
            _infoPanelVisible = value;
            if (_isInfo)
            {
                infoPanel1.Visible = value;
                btnShowInfoPanel.Visible = !value;
            }
            SaveSettings();

        }

        /// <summary>
        /// With no text, both controls are hidden; otherwise the stored preference decides which of
        /// the two is shown.
        /// </summary>
        private void setIsInfo(bool value)
        {
            _isInfo = value;
            if (!_isInfo)
            {
                infoPanel1.Visible = false;
                btnShowInfoPanel.Visible = false;
            }

            else
            {
                btnShowInfoPanel.Visible = !_infoPanelVisible;
                infoPanel1.Visible = _infoPanelVisible;
            }
        }

        private void SaveSettings()
        {
            // The module GUID string is the storage key, shared by SaveSettings and LoadSettings.
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
        }

        private void LoadSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(), PropertiesToLoad);
        }
        #endregion
        /// <summary>
        /// Property names passed to LoadProperties; set in the constructor to the single entry
        /// InfoPanelVisible.
        /// </summary>
        public string[] PropertiesToLoad { get; set; }





        /// <summary>
        /// Zobrazení aktuálních informací v klientské části
        /// </summary>
        private void UpdateGui()
        {
            // The tag group control exists before treeView1.SelectedNode is set below, so
            // treeView1_AfterSelect can call SelectTag on it.
            tagGroupControl = new TagGroupControl();
            tagGroupControl.Infrastructure = InstanceInfo.Infrastructure;
            tagGroupControl.TagGroupID = "CustomerCommunication";


            // Node order comes from InitializeComponent: 0 is the product query form, 1 the better
            // price form, 2 the product recommendation; captions and tooltips are replaced by
            // localized strings.
            treeView1.Nodes[0].Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2528);
            treeView1.Nodes[1].Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2529);
            treeView1.Nodes[2].Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2530);

            treeView1.Nodes[0].ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2523);
            treeView1.Nodes[1].ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2524);
            treeView1.Nodes[2].ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2525);
            treeView1.SelectedNode = treeView1.Nodes[0];
            tagGroupControl.Dock = DockStyle.Fill;
            // Clearing first leaves the new tag group control as the panel's only child.
            pTags.Controls.Clear();

            pTags.Controls.Add(tagGroupControl);
            tagGroupControl.Dock = DockStyle.Fill;
            tagGroupControl.HideTags();
            tagGroupControl.LoadTags();

            // Tags are editable only when the MANAGER.MARKETING.CHANGE access is granted.
            tagGroupControl.ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.MARKETING.CHANGE");


            lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.HeaderSubtitle");

            infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.InfoText");

            tagGroupControl.InfoPanel = infoPanel1;


            tagGroupControl.FixedInfoText = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.FixedInfoText");

            // The info panel is used only when its localized text is non-empty.
            setIsInfo(!String.IsNullOrEmpty(infoPanel1.Text));


        }


        /// <summary>
        /// Informace o tom, zdali v Instanci doškoloval k nějaké změně
        /// </summary>
        /// <returns></returns>
        public bool DataChanged()
        {
            return (texts!=null && texts.Changed);
        }
        /// <summary>
        /// Necháme control uložit nové údaje do původního objektu - v těchto datech teď máme upravené údaje
        /// </summary>
        public void UpdateData()
        {
            // Writes the edited texts back only when something changed; Mailing.DisposingInstance
            // calls this after the user answers Yes.
            if (DataChanged())
                texts.UpdateObjectData();
        }

        /// <summary>
        /// Each branch selects a tag, empties pText, creates a fresh editor bound to two UserText
        /// keys and loads it; for example, node 1 selects tag BetterPriceForm and binds
        /// BetterPriceFormSubject and BetterPriceFormNote. texts is replaced before the try block,
        /// so later change checks look at the new editor.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

            if (e.Node == treeView1.Nodes[0])
            {
                tagGroupControl.SelectTag("ProductQueryForm");
                pText.Visible = true;
                pText.Controls.Clear();
              
                texts=new recomendedtexts();
                try
                {

                    texts.SubjectUserText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "ProductQueryFormSubject");
                    texts.BodyUserText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "ProductQueryFormNote");

                    pText.Controls.Add(texts);
                    texts.Dock = DockStyle.Fill;
                    texts.UpdateGui();
                    texts.UpdateGuiData();
                }
                catch (Exception) { }



            }
            else if (e.Node == treeView1.Nodes[1])
            {
                tagGroupControl.SelectTag("BetterPriceForm");

                pText.Visible = true;
                pText.Controls.Clear();

                recomendedtexts texts2 = new recomendedtexts();
                texts = texts2;
                try
                {

                    texts2.SubjectUserText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "BetterPriceFormSubject");
                    texts2.BodyUserText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "BetterPriceFormNote");

                    pText.Controls.Add(texts2);
                    texts2.Dock = DockStyle.Fill;
                    texts2.UpdateGui();
                    texts2.UpdateGuiData();
                }
                catch (Exception ) { }
            }
            else
                if (e.Node == treeView1.Nodes[2])
                {
                    tagGroupControl.SelectTag("ProductRecomendation");

                    pText.Visible = true;
                    pText.Controls.Clear();

                    recomendedtexts texts3 = new recomendedtexts();
                    texts = texts3;
                    try
                    {

                        texts3.SubjectUserText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "RecommendProductSubject");
                        texts3.BodyUserText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "RecommendProductBody");

                        pText.Controls.Add(texts3);
                        texts3.Dock = DockStyle.Fill;
                        texts3.UpdateGui();
                        texts3.UpdateGuiData();
                    }
                    catch (Exception ) { }



                }
                
        }

        private void label1_Resize(object sender, EventArgs e)
        {

        }

        private void c_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs before treeView1_AfterSelect replaces texts. With unsaved changes, Yes saves them,
        /// No lets the selection move on without saving, and Cancel keeps the current node
        /// selected.
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (texts!=null && texts.Changed)
            {
                switch (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2526), InstanceInfo.Infrastructure.LanguageManager.GetString(2527), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        texts.UpdateObjectData();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }

            }
        }

        private void pTags_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btnShowInfoPanel_Click(object sender, EventArgs e)
        {
            // Goes through the property so the choice is persisted.
            InfoPanelVisible = true;
        }

        private void infoPanel1_CloseClicked(object sender, EventArgs e)
        {
            // Same path as the show button: hides the panel, shows the button and saves the
            // preference.
            InfoPanelVisible = false;
        }
    }
}
