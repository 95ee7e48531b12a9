/*
 * Edits the settings of a shop profile: the selected price list, category, language, payment and
 * delivery, the shop name, the merchant e-mail addresses, and the welcome-page URLs. The
 * constructor builds the LayoutModule and fills the profile combo. LoadSettings then selects the
 * active profile, and the combo's change event routes through LoadProfileParams, which fills the
 * fields and rebuilds the welcome-page URL control. Edits change Profile objects held in
 * `profiles` in memory and enable btnSave, whose Enabled state is the unsaved-changes flag.
 * UpdateObject validates the inputs and writes everything back. Handlers find the current profile
 * as profiles[cbProfiles.SelectedIndex], so combo items and the collection must keep the same
 * order.
 */
namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.LayoutModule;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.UrlReferences;

    public partial class ModuleControl : UserControl
    {
        const string EmailPattern = @"^[a-zA-Z][\w\.-]*@[a-zA-Z0-9][\w\.-]*\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";

        /// <summary>
        /// Created lazily the first time the domains tab is selected; null until then.
        /// </summary>
        private AliasesControl aliasesControl;

        #region Privates

        private LayoutModule layoutModule = null;
        /// <summary>
        /// Loaded by LoadProfiles in the same order as the items in cbProfiles, so a combo index is
        /// also an index into this collection.
        /// </summary>
        private ProfileCollection profiles = null;

        /// <summary>
        /// Created once by LoadTexts and reused, so UpdateObject saves the same UserText instance
        /// that was loaded.
        /// </summary>
        private UserText shopText = null;
        /// <summary>
        /// Distinct template sets used by skins across all profiles. It feeds the slider-button
        /// visibility of the URL control.
        /// </summary>
        private List<TemplateSet> _usedTemplates;
        /// <summary>
        /// Set while LoadSettings fills fields from stored data, so the TextChanged handlers do not
        /// mark the form as changed.
        /// </summary>
        private bool eventsDisabled = false;
        /// <summary>
        /// Replaced by LoadMainPage whenever the profile or active language differs from the one it
        /// was built for.
        /// </summary>
        private UrlReferenceControl urlControl = null;
        /// <summary>
        /// Created on first use by EnsureTemplateOptionsXmlLoaded. It must exist before
        /// LoadMainPage reads slider visibility from it.
        /// </summary>
        private Quaretix.InShop.Designer.DesignerUtilities.TemplateOptionsProvider templateOptionsProvider;


        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleControl()
        {
            InitializeComponent();
            // The domains tab starts hidden. toggleAliasesVisible puts it back on Ctrl+Shift+A
            // over the tabs, or on Ctrl+double-click on the title label.
            tabControl1.TabPages.Remove(tbManageDomains);

            //vytvoření objektů vytvářených ve stylu je to lepší designer
            CreateComponentsEx();
            // Must come after CreateComponentsEx, because UpdateGui calls LoadProfiles, which
            // reads layoutModule.
            UpdateGui();

            DataExchangeStrip dataStrip = new DataExchangeStrip();
            tsStrip.Items.Add(dataStrip);
            DataExchangeStrip.SyncStructure syncStruct = new DataExchangeStrip.SyncStructure();
            // Lets pending profile edits be saved before the strip runs a sync or an upload; see
            // BeforeAction.
            dataStrip.BeforeAction += new EventHandler(this.BeforeAction);
            syncStruct.DownloadAll = true;
            syncStruct.SyncType = "WEBCONFIG";
            syncStruct.UploadAll = true;
            syncStruct.UploadChanges = true;
            syncStruct.DownloadChanges = false;
            syncStruct.SyncEnabled = false;
            dataStrip.Infrastructure = InstanceInfo.Infrastructure;
            dataStrip.LoadStrips(syncStruct);

            // These assignments run after UpdateGui and its LocalizeControl pass, so their values
            // are the ones that stay on screen.
            avThinPanelBasicParameters.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3570);;
            avThinPanelEmailForBusinessman.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2622);
            lblBasicInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2614); ;
            tpConfig.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2614);
        }

        #endregion

        #region API
        /// <summary>
        /// nacteni a inicializace all ovladacich prvku
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                // Selecting the profile and loading texts raises TextChanged on several fields.
                // With the flag set, those events only refresh dependent UI and leave btnSave
                // untouched; the finally block restores the flag even if loading throws.
                eventsDisabled = true;
                // Changing the combo index raises cbProfiles_SelectedIndexChanged, which fills the
                // profile fields through LoadProfileParams.
                SelectProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile);
                LoadTexts();

                txMerchantReceiver.Text = layoutModule.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString();
                // Assigned before the sender text below. Setting that text raises
                // txMerchantSender_TextChanged, which passes the sender to the combo and reads its
                // selected SMTP setting.
                smtpCombo1.Infrastructure = InstanceInfo.Infrastructure;

                txMerchantSender.Text = layoutModule.GetTag("MailBasic").GetTagValue("SenderAddress").ToString();

                // Cleared again, because the combo selection handlers reached during loading can
                // still enable the button.
                btnSave.Enabled = false;

                EnsureTemplateOptionsXmlLoaded(false);

                // Recomputed here so slider visibility reflects template sets currently used by
                // any profile.
                _usedTemplates = getUsedTemplateSets();
                if (urlControl != null)
                    urlControl.SliderButtonVisible = templateOptionsProvider.getIsSliderVisible(_usedTemplates);
            }
            finally
            {
                eventsDisabled = false;
            }
        }


        public void LoadTexts()
        {
            // Looks up the shop name text for the active profile and active language. If no entry
            // exists, the field is shown empty.
            if (shopText == null) shopText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "ShopName");
            UserLanguageText obj = shopText.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
            if (obj != null) txShopName.Text = obj.Text; else txShopName.Text = String.Empty;
        }

        /// <summary>
        /// prehodi gui do combinace aktualne vybrane kultury
        /// </summary>
        void UpdateGui()
        {
            // Sets captions for the current UI language and then reloads the profile list. Loading
            // the list leaves nothing to save, so the method ends with Save disabled.
            tpHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2612);
            btnSave.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2613);

            tpConfig.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2614);
            tbWelcomePage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2615);
            tsLabelProfile.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2616);

            avThinPanelEmailForBusinessman.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2622);
            txMerchantReceiver.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2623);
            txMerchantSender.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2624);
            txShopName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2625);
            leDefaultPayment.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2937);
            leDefaultDelivery.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2936);

            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("normal", this, "LayoutModuleProfileModuleControl");

            LoadProfiles();
            btnSave.Enabled = false;
        }

        private void SelectProfile(Profile profile)
        {
            // Compares primary keys rather than object references, because `profiles` is a freshly
            // loaded collection. The loop bound is the combo count, which LoadProfiles keeps equal
            // to the collection count. If no key matches, the selection is left unchanged.
            for (int i = 0; i < cbProfiles.Items.Count; i++)
            {
                if ((profiles[i] as Profile).PrimaryKey == profile.PrimaryKey)
                {
                    cbProfiles.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Nacteni dostupnych profilu do combo boxu
        /// </summary>
        public void LoadProfiles()
        {
            // Each call fetches a new collection, so Profile objects edited earlier but not saved
            // are replaced by fresh ones.
            profiles = layoutModule.GetProfiles();
            cbProfiles.BeginUpdate();
            try
            {
                cbProfiles.Items.Clear();
                for (int i = 0; i <= profiles.Count - 1; i++)
                    cbProfiles.Items.Add(((Profile)profiles[i]).ISObject.TextID);
            }
            finally
            {
                cbProfiles.EndUpdate();
            }
            // The profile chooser is shown only when there are more than two profiles. With one or
            // two profiles, both the label and the combo stay hidden.
            tsLabelProfile.Visible = cbProfiles.Items.Count > 2;
            cbProfiles.Visible = cbProfiles.Items.Count > 2;
        }


        #endregion

        private void CreateComponentsEx()
        {
            layoutModule = new LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                InstanceInfo.Infrastructure.LogObject,
                InstanceInfo.Infrastructure.CacheManager,
                InstanceInfo.Infrastructure.BusinessCore);
        }

        /// <summary>
        /// ulozi zmenene hodnoty do db
        /// </summary>
        public void SaveSettings()
        {
            // btnSave.Enabled is the unsaved-changes flag. Nothing is asked when there are no
            // pending edits, and answering No discards nothing in memory.
            if (btnSave.Enabled)
            {
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2618),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    btnSave_Click(this.btnSave, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Nalazeni parametru zvoleneho profilu
        /// </summary>
        public void LoadProfileParams()
        {
            // SelectedIndex is -1 when nothing is selected, for example right after LoadProfiles
            // cleared the items; then no fields are loaded.
            if (cbProfiles.SelectedIndex > -1) LoadProfileParams((Profile)profiles[cbProfiles.SelectedIndex]);
        }

        /// <summary>
        /// Nacteni parametru profilu
        /// </summary>
        private void LoadProfileParams(Profile profile)
        {
            // Also runs on every profile change, so a template set newly used by another profile
            // is taken into account.
            EnsureTemplateOptionsXmlLoaded(false);
            _usedTemplates = getUsedTemplateSets();

            leDefaultCategory.EmptyText = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            leDefaultPriceList.EmptyText = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            leDefaultPayment.EmptyText = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            leDefaultDelivery.EmptyText = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            leDefaultLanguage.EmptyText = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            // Each reference may be null. An unset value shows as empty text, and the edit then
            // displays the EmptyText set above.
            if (profile.DefaultLevel != null) leDefaultCategory.Text = profile.DefaultLevel.Name; else leDefaultCategory.Text = String.Empty;
            if (profile.DefaultPriceList != null) leDefaultPriceList.Text = profile.DefaultPriceList.TextID; else leDefaultPriceList.Text = String.Empty;
            if (profile.DefaultPayment != null) leDefaultPayment.Text = profile.DefaultPayment.Name; else leDefaultPayment.Text = String.Empty;
            if (profile.DefaultDelivery != null) leDefaultDelivery.Text = profile.DefaultDelivery.Name; else leDefaultDelivery.Text = String.Empty;
            // Only the language marked as default within the profile is shown; other supported
            // languages are edited in the ProfileSupportedLanguages dialog.
            ProfileLanguage defLng = profile.ProfileLanguages.FindDefaultInProfile();
            if (defLng != null) leDefaultLanguage.Text = defLng.Language.Name; else leDefaultLanguage.Text = String.Empty;

            // Rebuilding the URL control discards its current state. It is rebuilt only when there
            // is none yet, the profile is different, or the active language has changed;
            // re-selecting the same profile keeps it.
            if (urlControl == null || urlControl.ISObjectBase.IDISObject != profile.IDISObject ||
                urlControl.ActiveLanguage.IDLanguage != InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage)
            {
                LoadMainPage(profile);
            }

        }

        /// <summary>
        /// Nacteni pouzitych url hlavni stranky
        /// </summary>
        public void LoadMainPage()
        {
            ((Profile)profiles[cbProfiles.SelectedIndex]).ISObject.UrlReferences.Refresh();
            // The reference collection is refreshed first, so the new control shows stored URLs
            // rather than cached ones.
            LoadMainPage((Profile)profiles[cbProfiles.SelectedIndex]);
        }

        public void LoadMainPage(Profile profile)
        {
            // Clears the tab page to remove the previous control before adding a new one. Only one
            // URL control is hosted at a time.
            tbWelcomePage.Controls.Clear();
            urlControl = new UrlReferenceControl(InstanceInfo.Infrastructure, null);
            urlControl.LayoutModule = layoutModule;

            // Requires templateOptionsProvider and _usedTemplates to be prepared;
            // LoadProfileParams sets both before calling this method.
            urlControl.SliderButtonVisible = templateOptionsProvider.getIsSliderVisible(_usedTemplates);

            urlControl.Dock = DockStyle.Fill;
            urlControl.ActiveLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
            tbWelcomePage.Controls.Add(urlControl);
            // Any URL edit marks the whole form as changed, so btnSave also covers the URL data
            // saved in btnSave_Click.
            urlControl.DataChanged += new EventHandler(urlControl_DataChanged);
            urlControl.ISObjectBase = profile;
        }

        #region Save

        public bool Changed
        {
            get
            {
                // Reads the Save button state, which every edit handler sets and a successful
                // UpdateObject clears.
                return btnSave.Enabled;
            }
        }

        /// <summary>
        /// ulozi zmenene hodnoty do db
        /// </summary>
        public void UpdateObject()
        {
            // Nothing is written unless the shop name and both addresses pass validation. In that
            // case btnSave stays enabled and the edits remain pending.
            if (CheckInputs())
            {
                (profiles[cbProfiles.SelectedIndex] as Profile).Save(false);
                // The saved profile also becomes the business core's active profile, so later
                // loads select it.
                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = profiles[cbProfiles.SelectedIndex] as Profile;

                shopText.TextValue = txShopName.Text;
                shopText.Save();

                //SMTP
                TagGroups group = layoutModule.GetTagGroups().FindTagGroup("EmailCommunication");
                // Recipient and sender addresses are both stored on the MailBasic tag of the
                // EmailCommunication group, the same values LoadSettings reads back.
                Tag tag = group.Tags.FindTag("MailBasic");
                tag.SetTagValue("RecipientAddress", txMerchantReceiver.Text.Trim());
                tag.SetTagValue("SenderAddress", txMerchantSender.Text.Trim());
                group.Save();

                // Persists the SMTP account chosen for the sender, which
                // smtpCombo1_SelectionChanged accepted earlier.
                smtpCombo1.SaveAssignments();

                btnSave.Enabled = false;
            }
        }

        private bool CheckInputs()
        {
            // Checks stop at the first failing field, so the user sees at most one error dialog
            // per save. The recipient may list several addresses separated by semicolons. The
            // sender may use the "Name <address>" form.
            return CheckInput(txShopName) &&
                ValidEmail(txMerchantReceiver, true, false) &&
                ValidEmail(txMerchantSender, false, true);
        }

        private bool ValidEmail(AVLabeledEdit edit, bool moreAddressesEnabled, bool displayNameEnabled)
        {
            if (CheckInput(edit))
            {
                // Validates the trimmed text. Whitespace-only input passes CheckInput, but becomes
                // empty after trimming and fails here.
                if (!ValidEmail(edit.Text.Trim(), moreAddressesEnabled, displayNameEnabled))
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                        String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    // Focuses the bad field and selects its text so the user can retype it
                    // directly.
                    edit.Focus();
                    edit.SelectAll();
                    return false;
                }
                else
                    return true;
            }
            else
            {
                return false;
            }
        }

        private bool CheckInput(AVLabeledEdit edit)
        {
            // Only null or empty text is rejected here; trimming and format checks happen in
            // ValidEmail.
            if (String.IsNullOrEmpty(edit.Text))
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                    String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                edit.Focus();
                return false;
            }
            else
                return true;
        }

        public void Save()
        {
            // Public entry point that runs the same validate-and-save path as clicking the Save
            // button.
            btnSave_Click(this, EventArgs.Empty);
        }
        #endregion Save

        #region PrivateMethods

        private List<TemplateSet> getUsedTemplateSets()
        {
            List<TemplateSet> result = new List<TemplateSet>();

            Dictionary<int, bool> usedIDs = new Dictionary<int, bool>();
            Dictionary<int, Skin> skinsByIDs = new Dictionary<int, Skin>();

            ProfileCollection tmpProfiles = layoutModule.GetProfiles();
            // Caching is turned off on the profile collection and on each condition collection
            // below, so the skin list is read afresh.
            tmpProfiles.CacheEnabled = false;

            foreach (Profile p in tmpProfiles)
            {
                p.AllSkinUsageConditions.CacheEnabled = false;

                // Keyed by skin ID so that a skin used by several profiles or conditions is taken
                // once.
                foreach (SkinUsageCondition c in p.AllSkinUsageConditions)
                    if (!skinsByIDs.ContainsKey(c.IDSkin))
                        skinsByIDs.Add(c.IDSkin, c.Skin);
            }

            foreach (int SkinID in skinsByIDs.Keys)
            {
                Skin s = skinsByIDs[SkinID];

                // Skins without a template set are skipped. Two skins sharing a template set add
                // it only once, via usedIDs. The result follows dictionary key order, which should
                // not be relied on.
                if (s.TemplateSet != null)
                {
                    if (!usedIDs.ContainsKey(s.TemplateSet.IDTemplateSet))
                    {
                        result.Add(s.TemplateSet);
                        usedIDs.Add(s.TemplateSet.IDTemplateSet, true);
                    }
                }
            }

            return result;
        }
        

        private bool isUsedTemplate(string name)
        {
            // Loads the list on first use. Names are compared case-insensitively through ToLower,
            // so "Basic" matches "basic".
            if (_usedTemplates == null) _usedTemplates = getUsedTemplateSets();
            foreach (TemplateSet s in _usedTemplates)
                if (s.Name.ToLower() == name.ToLower()) return true;
            return false;
        }

        private static string getTemplateOptionsXmlFileName()
        {
            // Resolves to a config folder that sits beside the designer's Bin folder:
            // Bin/../config/TemplateOptions_cfg.xml.
            string path = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, System.IO.Path.Combine("..", "config"));
            string filename = System.IO.Path.Combine(path, "TemplateOptions_cfg.xml");
            return filename;
        }

        private void EnsureTemplateOptionsXmlLoaded(bool force)
        {
            // The provider is created once, or again when force is true. If the file is missing,
            // the provider is still created but nothing is loaded, and later calls without force
            // do not try again.
            if (templateOptionsProvider == null | force)
            {
                templateOptionsProvider = new Quaretix.InShop.Designer.DesignerUtilities.TemplateOptionsProvider();
                string filename = getTemplateOptionsXmlFileName();

                if (System.IO.File.Exists(filename))
                {
                    templateOptionsProvider.Load(filename);
                }
            }
        }

        #endregion PrivateMethods

        #region Events

        private void btnSelectDefaultPriceList_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> objs = CodebookHelper.ShowCodebookForSelection(false, new PriceListsCodebook(),
                InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            // Exactly one selected item is required; cancelling or selecting nothing leaves the
            // profile unchanged.
            if (objs.Count == 1)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
                    // Prepares the profile for update before a property is changed. The change
                    // stays in memory until UpdateObject saves the profile.
                    profile.PrepareForUpdate();
                    profile.DefaultPriceList = (PriceList)objs[0];
                    // Redisplays all fields from the modified profile so the edit shows the new
                    // price list's text.
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void BeforeAction(object sender, EventArgs e)
        {
            // Saves pending edits only before the sync, upload-all and upload-changes buttons,
            // recognised by their names, so those actions send current data.
            if (sender != null && sender is ToolStripButton && btnSave.Enabled &&
                (((ToolStripButton)sender).Name == "tsSync" || ((ToolStripButton)sender).Name == "tsUploadAll" ||
                ((ToolStripButton)sender).Name == "tsUploadChanges"))
                btnSave_Click(this.btnSave, EventArgs.Empty);
        }

        private void btnSelectDefaultCategory_Click(object sender, EventArgs e)
        {
            // The category dialog returns null when nothing is chosen; then nothing changes.
            Level objs = CategorySelectorHelper.ShowDialog();
            if (objs != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
                    profile.PrepareForUpdate();
                    profile.DefaultLevel = objs;
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The dialog edits the profile's languages directly. Afterwards the fields are
            // reloaded and the form is marked changed whatever the dialog result.
            using (ProfileSupportedLanguages supportedLanguages = new ProfileSupportedLanguages())
            {
                supportedLanguages.Profile = (Profile)profiles[cbProfiles.SelectedIndex];
                supportedLanguages.ShowDialog();
            }
            LoadProfileParams((Profile)profiles[cbProfiles.SelectedIndex]);
            btnSave.Enabled = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            UpdateObject();
            // Saves welcome-page URL data through the control built by LoadMainPage.
            urlControl.SaveData();
        }

        private void cbProfiles_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads fields for the newly selected profile. Edits made to the previously selected
            // Profile object stay in memory in `profiles` until saved or reloaded.
            Profile prf = (profiles[cbProfiles.SelectedIndex]) as Profile;
            LoadProfileParams(prf);
        }

        private void txMerchantReceiver_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) btnSave.Enabled = true;
        }

        private void txMerchantSender_TextChanged(object sender, EventArgs e)
        {
            // Runs even while eventsDisabled is set, so loading also updates the SMTP combo and
            // the warning icon. Blank text leaves the previous sender in the combo.
            if (txMerchantSender.Text.Trim() != string.Empty)
            {
                smtpCombo1.Sender = txMerchantSender.Text.Trim();
                // The warning icon is shown while no SMTP account is assigned to this sender.
                pbSenderWarning.Visible = smtpCombo1.SelectedSMTPSetting == null;
            }

            if (!eventsDisabled) btnSave.Enabled = true;
        }

        private void txShopName_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
            {
                btnSave.Enabled = true;
            }
        }

        private void leDefaultPriceList_TextChanged(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Works the same way as the price list selection, but for delivery methods.
            DeliveryMethodsCodebook deliveryMethodsCodebook = new DeliveryMethodsCodebook();
            List<BaseBusinessObject> objs = CodebookHelper.ShowCodebookForSelection(false, deliveryMethodsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (objs.Count == 1)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
                    profile.PrepareForUpdate();
                    profile.DefaultDelivery = (DeliveryMethod)objs[0];
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Works the same way as the price list selection, but for payment methods.
            PaymentsCodebook paymentsCodebook = new PaymentsCodebook();
            List<BaseBusinessObject> objs = CodebookHelper.ShowCodebookForSelection(false, paymentsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (objs.Count == 1)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
                    profile.PrepareForUpdate();
                    profile.DefaultPayment = (PaymentMethod)objs[0];
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void tabPage2_Click(object sender, EventArgs e)
        {

        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        private void cbProfiles_Click(object sender, EventArgs e)
        {

        }

        private void urlControl_DataChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void btnSenderEmail_Click(object sender, EventArgs e)
        {
            // The hidden pnlSenderEmail panel is shown inside a popup with separate fields for
            // display name and address. Its fields are filled from the current sender text before
            // it opens.
            PKPopup popup = new PKPopup(pnlSenderEmail);

            showFullEmailAddress(txMerchantSender.Text);

            // A new handler is attached to each new popup. On close it writes the combined value
            // back unless the popup was cancelled.
            popup.Closed += new ToolStripDropDownClosedEventHandler(popup_Closed);
            popup.Show(txMerchantSender, new Point(0, 5));
        }

        void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            PKPopup pkSender = sender as PKPopup;
            if (!pkSender.Cancelled)
            {
                // Writing the text raises txMerchantSender_TextChanged, which marks the form as
                // changed and re-syncs the SMTP combo.
                txMerchantSender.Text = getFullSenderEmailAddress();
            }
        }

        private void showFullEmailAddress(string value)
        {
            try
            {
                
                string displayName = string.Empty;
                string emailAddress = value;
                // Without '<' the whole value goes into the address field and the display name
                // stays empty.
                if (value.Contains("<"))
                {
                    emailAddress = splitAddressName(value, out displayName);
                }
                
                tbDisplayName.Text = displayName;
                tbEmailAddress.Text = emailAddress;
                smtpCombo1.Sender = emailAddress;
            }
            finally
            {
            }
        }

        private string getFullSenderEmailAddress()
        {
            string value = string.Empty;
            string displayname = tbDisplayName.Text.Trim();
            if (!String.IsNullOrEmpty(displayname))
            {
                value = displayname + " <";
                value = value + tbEmailAddress.Text.Trim() + ">";
            }
            else
                value = tbEmailAddress.Text.Trim();
            return value;
        }


        private string splitAddressName(string emailAddress, out string displayName)
        {
            displayName = null;

            if (emailAddress == null)
                return null;


            emailAddress = emailAddress.Trim();

            if (emailAddress.Contains("<"))
            {
                int openBracketInx = emailAddress.IndexOf('<');

                if (openBracketInx < 0)
                    return emailAddress;
                else
                {
                    int closeBracketInx = emailAddress.IndexOf('>', openBracketInx + 1);

                    displayName = emailAddress.Substring(0, openBracketInx).Trim();

                    int lenghtOfName = closeBracketInx - openBracketInx - 1;
                    string result = string.Empty;


                    // When there is no '>', IndexOf gives -1, the computed length is negative, and
                    // everything after '<' is taken.
                    if (lenghtOfName > 0)
                        result = emailAddress.Substring(
                                        openBracketInx + 1,
                                        lenghtOfName).Trim();
                    else
                        result = emailAddress.Substring(openBracketInx + 1).Trim();

                    return result;
                }
            }
            else
                return emailAddress;
        }

        private bool ValidEmail(string email, bool moreAddressesEnabled, bool displayNameEnabled)
        {
            if (string.IsNullOrEmpty(email))
                return false;
            else if(moreAddressesEnabled)
            {
                string[] addresses = email.Split(';');
                bool allValid = true;
                foreach (string e in addresses)
                {
                    if (!ValidEmail(e, displayNameEnabled))
                        allValid = false;
                }
                return allValid;
            }
            else
                return ValidEmail(email, displayNameEnabled);
        }

        private bool ValidEmail(string email, bool displayNameEnabled)
        {
            if (!string.IsNullOrEmpty(email))
            {
                string displayName;
                // With display names allowed, only the part inside the angle brackets is matched
                // against EmailPattern. Otherwise any '<' makes the match fail.
                if (displayNameEnabled && email.Contains("<"))
                    email = splitAddressName(email, out displayName);

                try
                {
                    return Regex.IsMatch(email.Trim(), EmailPattern);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
                return false;
        }

        private void tabControl1_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tbManageDomains)
            {

            }
        }

        private void IncludeAliasesControl()
        {
            // Docked Fill and brought to the front so it takes the space left by the title panel
            // docked at the top and the info panel docked on the right.
            this.aliasesControl = new AliasesControl()
            {
                    Dock = System.Windows.Forms.DockStyle.Fill,
                    Name = "aliasesControl",
                    TabIndex = 0
            };
            this.SuspendLayout();
            this.tbManageDomains.Controls.Add(this.aliasesControl);
            this.aliasesControl.BringToFront();
            this.ResumeLayout();
        }

        private void tabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Shift && e.KeyCode == Keys.A)
            {
                toggleAliasesVisible();
            }
        }

        private void toggleAliasesVisible()
        {
            //Proste pridat/odebrat tam...
            if (!tabControl1.TabPages.Contains(tbManageDomains))
            {
                // Position 2 places the tab after the configuration and welcome-page tabs, which
                // are never removed.
                tabControl1.TabPages.Insert(2, tbManageDomains);
            }
            else
            {
                tabControl1.TabPages.Remove(tbManageDomains);
            }
        }

        private void lblBasicInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                toggleAliasesVisible();
            }
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tbManageDomains)
            {
                // Built on the first visit to the tab and refreshed on every later visit.
                if (this.aliasesControl == null) IncludeAliasesControl();
                this.aliasesControl.Refresh();
            }
        }

        private void leDefaultPriceList_Cleared(object sender, EventArgs e)
        {
                // Clearing removes the reference on the profile in memory and marks the form as
                // changed; the null is stored on the next save.
                Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
                profile.PrepareForUpdate();
                profile.DefaultPriceList = null;
                btnSave.Enabled = true;        
        }

        private void leDefaultCategory_Cleared(object sender, EventArgs e)
        {
            Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
            profile.PrepareForUpdate();
            profile.DefaultLevel = null;
            btnSave.Enabled = true;          
        }

        private void leDefaultDelivery_Cleared(object sender, EventArgs e)
        {
            Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
            profile.PrepareForUpdate();
            profile.DefaultDelivery = null;
            btnSave.Enabled = true;           
        }

        private void leDefaultPayment_Cleared(object sender, EventArgs e)
        {
            Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
            profile.PrepareForUpdate();
            profile.DefaultPayment = null;
            btnSave.Enabled = true;
        }

        private void smtpCombo1_SelectionChanged(object sender, EventArgs e)
        {
            // The SMTP assignment is accepted only when there is a sender address, and the form is
            // marked changed only when the combo reports the assignment actually changed.
            if (txMerchantSender.Text.Trim() != string.Empty)
            {
                pbSenderWarning.Visible = smtpCombo1.SelectedSMTPSetting == null;

                smtpCombo1.AcceptAssignment();
                if (smtpCombo1.AssignmentChanged) btnSave.Enabled = true;
            }
        }

        private void pbSenderWarning_Click(object sender, EventArgs e)
        {
            // Clicking the warning opens the same sender popup as the "..." button.
            btnSenderEmail_Click(sender, e);
        }

        private void tbEmailAddress_TextChanged(object sender, EventArgs e)
        {
            if (tbEmailAddress.Text.Trim() != string.Empty)
            {
                // Keeps the combo's sender in step with the address typed in the popup, so its
                // SMTP choice applies to that address. A blank field leaves the previous sender in
                // place.
                smtpCombo1.Sender = tbEmailAddress.Text.Trim();
            }
        }
        #endregion
    }
}
