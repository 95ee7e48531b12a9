/*
 * A settings page that keeps the link to an economic system in a global settings section and
 * subsection, both coded ESSETTINGS, read and written through BusinessCore. LoadSettings must run
 * first: it assigns core, which SaveSettings and the default price-list lookups use. LoadSettings
 * fills read-only text boxes for language, currency, country and four price lists, keeping the
 * chosen business object in each box's Tag. SaveSettings writes those objects' UniqueIDs back. The
 * enableEvents flag is cleared while the code fills controls itself, so only user edits set
 * dataChanged and raise DataChangedEvent. Ctrl+S on any wired control saves at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Settings.Properties;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    [TabID(900150)]
    public partial class ESSetting : UserControl, ISettingsInterface, IReportsChanges
    {
        /// <summary>
        /// Keys inside the ESSETTINGS subsection. LoadPriceList builds its key as PRICELIST plus a
        /// letter, so "PRICELIST" + "A" gives "PRICELISTA", the same key SaveSettings writes
        /// through PRICELISTA; the two must stay in step.
        /// </summary>
        const string ESSETTINGS = "ESSETTINGS";
        const string ESEnabled = "ESEnabled";
        const string DEFLANG = "DEFLANG";
        const string DEFCURR = "DEFCURR";
        const string DEFCOUNTRY = "DEFCOUNTRY";
        const string DEFPRICELIST = "DEFPRICELIST";
        const string PRICELIST = "PRICELIST";
        const string PRICELISTA = "PRICELISTA";
        const string PRICELISTB = "PRICELISTB";
        const string PRICELISTC = "PRICELISTC";
        const string PRICELISTD = "PRICELISTD";
        const string RESTRICTIONS = "RESTRICTIONS";

        /// <summary>
        /// enableEvents stays false while the controls are built and labeled, so none of that setup
        /// counts as a user change.
        /// </summary>
        public ESSetting()
        {
            enableEvents = false;
            InitializeComponent();
            UpdateGUI();
            enableEvents = true;
        }

        bool _readOnly = false;

        /// <summary>
        /// Setting true disables the enable checkbox and the whole panel. Setting false does not
        /// enable them again; chESEnabled_CheckedChanged is what next recomputes the panel's
        /// Enabled state.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                this._readOnly = value;
                if (this._readOnly)
                {
                    chESEnabled.Enabled = false;
                    pESSetting.Enabled = false;
                }
            }
        }

        /// <summary>
        /// enableEvents gates change reporting. core is null until LoadSettings runs. restrictions
        /// holds the text returned by ESExportRestrictions and is stored as is. dataChanged is what
        /// DataChanged reports. While disableEvent is true, the picker handlers do nothing.
        /// </summary>
        bool enableEvents = false;
        BusinessCore core = null;
        string restrictions = String.Empty;
        bool dataChanged = false;
        bool disableEvent = false;

        /// <summary>
        /// Replaces the designer texts with localized strings looked up by numeric ID. The
        /// restrictions button text is two such strings joined.
        /// </summary>
        private void UpdateGUI()
        {
            enableEvents = false;
            chbStoreSelect.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2451);
            btnRestrictions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2712) + InstanceInfo.Infrastructure.LanguageManager.GetString(2715);
            chESEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2906);
            enableEvents = true;
        }

        /// <summary>
        /// The panel is enabled only when the box is checked and the page is not read-only, e.g.
        /// checked with ReadOnly true leaves it disabled. This runs even during loading, but a
        /// change is reported only when enableEvents is true.
        /// </summary>
        private void chESEnabled_CheckedChanged(object sender, EventArgs e)
        {
            pESSetting.Enabled = (chESEnabled.Checked && !ReadOnly);
            if (enableEvents)
                this.dataChanged = true;
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);

        }

        #region ISettingsInterface Members

        string ISettingsInterface.Description
        {
            // Localized page title taken from the language manager.
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(2143); }
        }

        bool ISettingsInterface.DataChanged
        {
            get { return dataChanged; }
        }


        Image ISettingsInterface.Image
        {
            get { return Resources.ServerComunicationSettings; }
        }

        public event DataChangedEventHandler DataChangedEvent;

        /// <summary>
        /// Always empty.
        /// </summary>
        public string SyncType
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Needs core from LoadSettings. A missing section is created and saved before a subsection
        /// is added, and a new subsection is saved again before values are set. An existing section
        /// is first put into update mode with PrepareForUpdate. Values are then written under
        /// subsection code ESSETTINGS and the section is saved. Returns true whenever it finishes;
        /// exceptions from the business layer propagate.
        /// </summary>
        bool ISettingsInterface.SaveSettings()
        {
            GlobalSettSection globalSettSection = core.GetGlobalSettSection(ESSETTINGS);
            if (globalSettSection == null)
            {
                globalSettSection = core.CreateGlobalSettSection();
                globalSettSection.SectionCode = ESSETTINGS;
                globalSettSection.TextID = ESSETTINGS;
                globalSettSection.Save();
            }
            else
                globalSettSection.PrepareForUpdate();

            GlobalSettSubSection subSection = globalSettSection.FindSubSection(ESSETTINGS);
            if (subSection == null)
            {
                subSection = globalSettSection.AddNewSubSection();
                subSection.SubSectionCode = ESSETTINGS;
                globalSettSection.Save();
            }
            globalSettSection.SetValue(ESSETTINGS, ESEnabled, chESEnabled.Checked);
            globalSettSection.SetValue(ESSETTINGS, DEFLANG, GetLangExt());
            globalSettSection.SetValue(ESSETTINGS, DEFCURR, GetCurrExt());
            globalSettSection.SetValue(ESSETTINGS, DEFCOUNTRY, GetCountryExt());
            // A null restrictions text is stored as an empty string, so the value written is never
            // null.
            globalSettSection.SetValue(ESSETTINGS, RESTRICTIONS, restrictions == null ? String.Empty : restrictions);
            globalSettSection.SetValue(ESSETTINGS, PRICELISTA, GetPriceListExt(tbPriceListA));
            globalSettSection.SetValue(ESSETTINGS, PRICELISTB, GetPriceListExt(tbPricelistB));
            globalSettSection.SetValue(ESSETTINGS, PRICELISTC, GetPriceListExt(tbPriceListC));
            globalSettSection.SetValue(ESSETTINGS, PRICELISTD, GetPriceListExt(tbPriceListD));

            globalSettSection.Save();
            // The import dialog flag goes to config\config.xml only when LoadSettings made the
            // checkbox visible. Otherwise the config file is not touched.
            if (chbStoreSelect.Visible == true)
            {
                InstanceInfo.Infrastructure.ConfigManager.WriteValue("ImportES", "ShowDialog", (chbStoreSelect.Checked ? "1" : "0"));
                InstanceInfo.Infrastructure.ConfigManager.SaveConfig(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, @"config\config.xml"));
            }
            return true;
        }

        /// <summary>
        /// The Tag holds the object chosen at load time or in the picker; null is written when no
        /// object is set.
        /// </summary>
        private string GetLangExt()
        {
            if (tbLangs.Tag != null)
                return ((Language)tbLangs.Tag).UniqueID;
            else
                return null;
        }

        private string GetCurrExt()
        {
            if (tbCurr.Tag != null)
                return ((Currency)tbCurr.Tag).UniqueID;
            return null;
        }

        private string GetCountryExt()
        {
            if (tbCountry.Tag != null)
                return ((Country)tbCountry.Tag).UniqueID;
            return null;
        }

        /// <summary>
        /// Shared by all four price-list boxes; returns null when the box has no PriceList in its
        /// Tag.
        /// </summary>
        private string GetPriceListExt(TextBox plBox)
        {
            if (plBox.Tag != null)
                return ((PriceList)plBox.Tag).UniqueID;
            return null;
        }

        /// <summary>
        /// Each stored UniqueID is looked up as an external ID of the object type with that config
        /// name. When there is no stored ID or no match, the code falls back: language to the
        /// active language, currency and country to the price module defaults, price lists to
        /// PRICELIST_GROUP plus the letter. If the section or subsection is missing, isEnabled
        /// stays false and every field gets these defaults, with the checkbox unchecked.
        /// </summary>
        bool ISettingsInterface.LoadSettings()
        {
            enableEvents = false;
            {
                bool isEnabled = false;
                core = InstanceInfo.Infrastructure.BusinessCore;
                GlobalSettSection globalSettSection = core.GetGlobalSettSection(ESSETTINGS);
                if (globalSettSection != null)
                {
                    GlobalSettSubSection subSection = globalSettSection.FindSubSection(ESSETTINGS);
                    if (subSection != null)
                    {
                        object val = subSection.GetSettValue(ESEnabled);
                        // A missing ESEnabled value counts as false.
                        chESEnabled.Checked = val != null ? (bool)val : false;

                        //load language
                        ISObjectBase sObjLangs = null;
                        string defaultLanguage = (string)subSection.GetSettValue(DEFLANG);
                        if (defaultLanguage != null)
                            sObjLangs = core.GetISObjectByExternalID(core.GetISObjectTypeByConfigName("Language"), defaultLanguage);
                        if (sObjLangs == null)
                            sObjLangs = core.ActiveLanguage;
                        tbLangs.Tag = sObjLangs;
                        tbLangs.Text = FormatLang(sObjLangs as Language);

                        restrictions = (string)subSection.GetSettValue(RESTRICTIONS);
                        if (restrictions == null)
                            restrictions = String.Empty;

                        //load currency
                        string defaultCurr = (string)subSection.GetSettValue(DEFCURR);
                        // sObjLangs is reused for each object type, so it is reset here to keep
                        // the previous lookup from leaking into the currency fallback check.
                        sObjLangs = null;
                        if (defaultCurr != null)
                            sObjLangs = core.GetISObjectByExternalID(core.GetISObjectTypeByConfigName("Currency"), defaultCurr);
                        if (sObjLangs == null)
                            sObjLangs = core.PriceModule.DefaultCurrency;
                        tbCurr.Tag = sObjLangs;
                        tbCurr.Text = FormatCurrency(sObjLangs as Currency);

                        //load country
                        string defaultCountry = (string)subSection.GetSettValue(DEFCOUNTRY);
                        sObjLangs = null;
                        if (defaultCountry != null)
                            sObjLangs = core.GetISObjectByExternalID(core.GetISObjectTypeByConfigName("Country"), defaultCountry);
                        if (sObjLangs == null)
                            sObjLangs = core.PriceModule.DefaultCountry;
                        tbCountry.Tag = sObjLangs;
                        tbCountry.Text = FormatCountry(sObjLangs as Country);

                        //load prices A,B,C,D
                        LoadPriceList(tbPriceListA, "A", subSection);
                        LoadPriceList(tbPricelistB, "B", subSection);
                        LoadPriceList(tbPriceListC, "C", subSection);
                        LoadPriceList(tbPriceListD, "D", subSection);

                        isEnabled = true;
                    }
                }
                if (!isEnabled)
                {
                    chESEnabled.Checked = false;
                    tbLangs.Tag = core.ActiveLanguage;
                    tbLangs.Text = FormatLang(core.ActiveLanguage);
                    tbCountry.Tag = core.PriceModule.DefaultCountry;
                    tbCountry.Text = FormatCountry(core.PriceModule.DefaultCountry);
                    tbCurr.Tag = core.PriceModule.DefaultCurrency;
                    tbCurr.Text = FormatCurrency(core.PriceModule.DefaultCurrency);
                    LoadDefaultPriceList(tbPriceListA, "A");
                    LoadDefaultPriceList(tbPricelistB, "B");
                    LoadDefaultPriceList(tbPriceListC, "C");
                    LoadDefaultPriceList(tbPriceListD, "D");
                }
            }

            //show/non show dialog when import
            chbStoreSelect.Visible = false;
            // The checkbox shows only when config has an ImportES section, ShowDialog is "0" and
            // CSCount is above 1. For example, ShowDialog "0" with CSCount "3" shows it unchecked.
            // Once the user checks it and saves, "1" is written, so on the next load it stays
            // hidden. Int32.Parse throws if CSCount is not an integer.
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists("ImportES") == true)
            {
                string show = InstanceInfo.Infrastructure.ConfigManager.ReadValue("ImportES", "ShowDialog");
                int storesNumber = Int32.Parse(InstanceInfo.Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "CSCount"));
                if (show == "0" && storesNumber > 1)
                {
                    chbStoreSelect.Visible = true;
                    chbStoreSelect.Checked = false;
                }
            }
            enableEvents = true;
            return true;
        }

        /// <summary>
        /// Builds the external ID from the letter, e.g. "A" gives "PRICELIST_GROUPA", and casts the
        /// result to PriceList.
        /// </summary>
        PriceList GetDefaultPriceList(string PriceList)
        {
            return (PriceList)core.GetISObjectByExternalID(core.GetISObjectTypeByConfigName("PriceList"), "PRICELIST_GROUP" + PriceList);
        }

        void LoadDefaultPriceList(TextBox txBox, string PriceList)
        {
            txBox.Tag = GetDefaultPriceList(PriceList);
            txBox.Text = FormatPriceList(txBox.Tag as PriceList);
        }

        /// <summary>
        /// A stored ID that no longer resolves falls back to the group default for the same letter.
        /// </summary>
        void LoadPriceList(TextBox txBox, string PriceList, GlobalSettSubSection subSection)
        {
            string plExt = (string)subSection.GetSettValue(PRICELIST + PriceList);
            ISObjectBase sObjLangs = null;
            if (plExt != null)
                sObjLangs = core.GetISObjectByExternalID(core.GetISObjectTypeByConfigName("PriceList"), plExt);
            if (sObjLangs == null)
                sObjLangs = GetDefaultPriceList(PriceList);
            txBox.Tag = sObjLangs;
            txBox.Text = FormatPriceList(sObjLangs as PriceList);
        }

        /// <summary>
        /// Shows the currency as "Name (Code)", while the country and language formats use UniqueID
        /// in the parentheses.
        /// </summary>
        string FormatCurrency(Currency curr)
        {
            return String.Format("{0} ({1})", curr.Name, curr.Code);
        }

        string FormatPriceList(PriceList pl)
        {
            return String.Format("{0}", pl.TextID);
        }

        string FormatCountry(Country country)
        {
            return String.Format("{0} ({1})", country.Name, country.UniqueID);
        }

        string FormatLang(Language lang)
        {
            return String.Format("{0} ({1})", lang.Name, lang.UniqueID);
        }

        #endregion

        /// <summary>
        /// Language picker. The choice is taken only when exactly one item comes back, so a
        /// cancelled or multiple selection leaves the box as it was. A null item shows localized
        /// string 223 instead of a name. Because the Tag is set before the text, the TextChanged
        /// handler also raises DataChangedEvent when the text actually changes.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (!disableEvent)
            {
                List<BaseBusinessObject> codelist = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                if (codelist.Count == 1)
                {
                    tbLangs.Tag = (Language)codelist[0];
                    if (tbLangs.Tag == null)
                        tbLangs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                    else
                        tbLangs.Text = FormatLang((Language)codelist[0]);
                    dataChanged = true;
                }
            }
        }

        /// <summary>
        /// Currency picker, following the same rules as the language picker: exactly one item,
        /// string 223 for null, dataChanged set.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (!disableEvent)
            {
                List<BaseBusinessObject> codelist = CodebookHelper.ShowCodebookForSelection(false, new CurrenciesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                if (codelist.Count == 1)
                {
                    tbCurr.Tag = (Currency)codelist[0];
                    if (tbCurr.Tag == null)
                        tbCurr.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                    else
                        tbCurr.Text = FormatCurrency((Currency)codelist[0]);
                    dataChanged = true;
                }
            }
        }

        /// <summary>
        /// Returns null when pickers are suppressed, when the codebook returns no item, or when it
        /// returns more than one.
        /// </summary>
        PriceList ShowPriceList()
        {
            if (!disableEvent)
            {
                List<BaseBusinessObject> codelist = CodebookHelper.ShowCodebookForSelection(false, new PriceListsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                if (codelist.Count == 1)
                {
                    PriceList pl = (PriceList)codelist[0];
                    return pl;
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the box only when a price list is picked. This method does not set dataChanged
        /// itself; the change is reported through the box's TextChanged handler, so picking a list
        /// with the same TextID reports nothing.
        /// </summary>
        void ShowPriceList(TextBox txbox)
        {
            if (!disableEvent)
            {
                PriceList pl = ShowPriceList();
                if (pl != null)
                {
                    txbox.Tag = pl;
                    txbox.Text = FormatPriceList(pl);
                }
            }
        }

        /// <summary>
        /// Country picker, following the same rules as the language picker.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (!disableEvent)
            {
                List<BaseBusinessObject> codelist = CodebookHelper.ShowCodebookForSelection(false, new CountriesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                if (codelist.Count == 1)
                {
                    tbCountry.Tag = (Country)codelist[0];
                    if (tbCountry.Tag == null)
                        tbCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(223);
                    else
                        tbCountry.Text = FormatCountry((Country)codelist[0]);
                    dataChanged = true;
                }
            }
        }

        /// <summary>
        /// The four picker buttons map in order to price lists A, B, C and D.
        /// </summary>
        private void btnSelPriceList_Click(object sender, EventArgs e)
        {
            ShowPriceList(tbPriceListA);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ShowPriceList(tbPricelistB);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ShowPriceList(tbPriceListC);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            ShowPriceList(tbPriceListD);
        }

        /// <summary>
        /// A change to the import dialog option is recorded and reported only outside programmatic
        /// loading.
        /// </summary>
        private void chbStoreSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// The dialog opens prefilled with the current restrictions text. Only OK replaces it and
        /// reports a change; cancelling keeps the old text.
        /// </summary>
        private void btnRestrictions_Click(object sender, EventArgs e)
        {
            ESExportRestrictions setting = new ESExportRestrictions();
            setting.UpdateGui();
            setting.UpdateGuiData(restrictions);
            if (setting.ShowDialog ( this) == DialogResult.OK)
            {
                restrictions = setting.GettSetting();
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }

        }

        #region Handlery zmeny dialogu        

        /// <summary>
        /// Every TextChanged handler below follows one rule: while enableEvents is false (loading
        /// or construction) nothing is recorded; otherwise dataChanged is set and DataChangedEvent
        /// is raised with the changed box as sender.
        /// </summary>
        private void tbLangs_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void tbPriceListC_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void tbCurr_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void tbCountry_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }


        private void tbPriceListA_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void tbPricelistB_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void tbPriceListD_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                this.dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// Raised after a Ctrl+S save finishes, with the control that had focus as sender.
        /// </summary>
        public delegate void SaveTextEventHandler(object sender);
        public event SaveTextEventHandler SaveTextEvent;

        #endregion

        /// <summary>
        /// Wired to the KeyDown event of every interactive control, so Ctrl+S saves from anywhere
        /// on the page. If the save throws, the exception is logged and swallowed, and
        /// SaveTextEvent is not raised.
        /// </summary>
        private void ESSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.S)
                {
                    (this as ISettingsInterface).SaveSettings();
                    if (SaveTextEvent != null) SaveTextEvent(sender);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }
}
