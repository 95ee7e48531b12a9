/*
 * Provides the editor for the shop's Google Analytics and Tag Manager settings. The settings are
 * typed properties of one layout tag inside a tag group, and the per-language tracking codes are
 * language texts of one user text. Both are found or created on load and written back by
 * SaveSettings. Controls are filled from the tag while eventsEnabled is false; once it is true,
 * each change handler writes into the tag or user text and enables the Save button. A data
 * exchange strip and a server status panel are added at run time, and sync or upload actions save
 * pending edits first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using Quaretix.InShop.ApplicationTemplate;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.IActualContent;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Codebooks.StringExtension;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Controls.MasterDetail;
using Quaretix.InShop.LayoutModule;


namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
    [Localisation(ControlName = "GoogleAnalyticsModuleControl")]
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Gives access to the tag groups and user texts. It is created in the constructor after
        /// InitializeComponent, and LoadSettings and LoadUserTexts depend on it.
        /// </summary>
        LayoutModule.LayoutModule layoutModule = null;

        /// <summary>
        /// Tag group holding the settings tag. It is saved by SaveSettings and, when first created,
        /// by LoadSettings.
        /// </summary>
        private LayoutModule.TagGroups tagGroups = null;
        /// <summary>
        /// Settings tag whose properties the change handlers write into. It stays null until
        /// LoadSettings has run.
        /// </summary>
        private LayoutModule.Tag tag = null;
        /// <summary>
        /// User text whose per-language texts hold the codes shown in the language grid.
        /// LoadLanguages and the grid's CellEndEdit handler call LoadUserTexts first if it is still
        /// null.
        /// </summary>
        private LayoutModule.UserText userText;
        private const string GOOGLEANALYTICS_TAGGROUP = "GoogleAnalytics";
        private const string GOOGLEANALYTICS_TAG = "GoogleAnalytics";
        private const string GOOGLEANALYTICS_TEXTGROUP = "GoogleAnalytics";
        /// <summary>
        /// Name of the boolean property that is true when the order currency follows the language
        /// and false when one currency from cbCurrencies is used for all.
        /// </summary>
        private const string CURRENCYFORLANGUAGE = "DefaultCurrencyForLangEnabled";
        private const string DEFAULTCURRENCY = "DefaultCurrency";
        private const string GA_CODE = "GoogleAnalytics_Code";

        private const string CZECH = "CS";
        private const string SLOVAK = "SK";
        private const string ENGLISH = "EN";
        private const string DEUTCH = "DE";

        /// <summary>
        /// Guards every change handler. Setting control values during loading raises the same
        /// events as user edits, so the handlers only write to the tag and enable Save while this
        /// is true.
        /// </summary>
        bool eventsEnabled = false;

        /// <summary>
        /// Default currency id read by LoadSettings. LoadCurrencies uses it to preselect the
        /// matching combo item, so it must be set first.
        /// </summary>
        private string selectedUniqueId = string.Empty;

        /// <summary>
        /// Editability
        /// </summary>
        public bool ReadOnly { set; get; }


        /// <summary>
        /// Order matters here. The controls must exist before layoutModule and the strips are set
        /// up, and LoadSettings must run before LoadCurrencies, which needs selectedUniqueId. It
        /// must also run before LoadLanguages, which uses the user text LoadSettings loads. Any
        /// exception is logged and leaves the control partly filled.
        /// </summary>
        public ModuleControl()
        {
            try
            {
                // Access is checked with one permission string joining two rights; without that
                // access, UpdateGui hides Save and disables the settings panel.
                ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.MARKETING.CHANGE|MANAGER.SETTING.CHANGE");

                // Keeps handlers fired by InitializeComponent and LoadSettings from writing to a
                // tag that is not loaded yet; the finally block switches them on.
                eventsEnabled = false;

                InitializeComponent();

                layoutModule = new LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject,
                        InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);


                DataExchangeStrip deStrip = new DataExchangeStrip();
                // Index 1 places the exchange buttons between Save, which is item 0, and the home
                // button.
                toolStrip1.Items.Insert(1, deStrip);
                DataExchangeStrip.SyncStructure syncStruct = new DataExchangeStrip.SyncStructure();
                // Lets pending edits be saved before a sync or upload runs; see BeforeAction.
                deStrip.BeforeAction += BeforeAction;
                syncStruct.DownloadAll = true;
                syncStruct.SyncType = "WEBCONFIG";
                syncStruct.UploadAll = true;
                syncStruct.UploadChanges = true;
                syncStruct.DownloadChanges = false;
                syncStruct.SyncEnabled = false;
                deStrip.Infrastructure = InstanceInfo.Infrastructure;
                deStrip.LoadStrips(syncStruct);

                //info o serveru
                string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                // The section name comes from the warehouse index, so index 2 reads section
                // "Shop.Connection.2". Missing entries leave empty strings.
                string wwwAddress = string.Empty;
                string serverUser = string.Empty;
                string serverPassword = string.Empty;
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section)
                    && InstanceInfo.Infrastructure.ConfigManager.ValueExists(section, "WWWAddress"))
                {
                    wwwAddress = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress");
                }
                // User and password are read only as a pair. If either is missing, both stay
                // empty.
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section)
                    && InstanceInfo.Infrastructure.ConfigManager.ValueExists(section, "ServerUser")
                    && InstanceInfo.Infrastructure.ConfigManager.ValueExists(section, "ServerPassword"))
                {
                    serverUser = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "ServerUser");
                    serverPassword = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "ServerPassword");
                }
                MSServiceStatusPanel pnlServerInfo = new MSServiceStatusPanel(wwwAddress, GOOGLEANALYTICS_TAGGROUP, InstanceInfo.Infrastructure);
                pnlServerInfo.ServerUser = serverUser;
                pnlServerInfo.ServerPassword = serverPassword;
                pnlServerInfo.Top = infoPanel1.Top + infoPanel1.Height;
                pnlServerInfo.Width = this.Width;
                panel2.Controls.Add(pnlServerInfo);
                // Docking is laid out from the back of the z-order to the front. Bringing this
                // panel forward and then the fill-docked client area places the status panel below
                // the existing top-docked panels, with the client area taking the rest.
                pnlServerInfo.BringToFront();
                pnlServerInfo.Dock = DockStyle.Top;
                pnlClientArea.BringToFront();

                UpdateGui();
                // The whole control is disabled if LoadSettings returns false.
                this.Enabled = LoadSettings();

                LoadLanguages();
                LoadCurrencies();


                tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3120);

            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
            finally
            {
                eventsEnabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the grid with one row per language: a hidden unique id, which CellEndEdit uses
        /// to find the language; a read-only "Name (ID)" column, such as "English (EN)"; and the
        /// editable code. Missing or empty codes show a bracketed placeholder. Languages not in the
        /// active profile's list are tinted LightSalmon.
        /// </summary>
        private void LoadLanguages()
        {
            try
            {
                LanguageCollection languages = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
                ProfileLanguageCollection profileLanguages = (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile).ProfileLanguages;
                dgvOtherLanguages.Columns.Clear();
                dgvOtherLanguages.Columns.Add("UniqueId", InstanceInfo.Infrastructure.LanguageManager.GetString(3655));
                dgvOtherLanguages.Columns.Add("Language", InstanceInfo.Infrastructure.LanguageManager.GetString(2098));
                dgvOtherLanguages.Columns.Add("GoogleCode", InstanceInfo.Infrastructure.LanguageManager.GetString(3654));
                dgvOtherLanguages.Columns[0].Visible = false;
                dgvOtherLanguages.Columns[1].Width = 200;
                dgvOtherLanguages.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgvOtherLanguages.Columns[2].MinimumWidth = 200;
                // Ensures the user text exists before its language texts are read.
                if (userText == null)
                    LoadUserTexts();
                foreach (Language language in languages)
                {
                    int index = -1;
                    string languageID = language.UniqueID;
                    // Looks up the text for the active profile and this language. If there is
                    // none, the placeholder row is added.
                    UserLanguageText text = userText.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile, language);
                    if (text == null || string.IsNullOrEmpty(text.Text))
                        index = dgvOtherLanguages.Rows.Add(new object[] { language.UniqueID, language.Name + " (" + language.UniqueID + ")", "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")" });
                    else
                        index = dgvOtherLanguages.Rows.Add(new object[] { language.UniqueID, language.Name + " (" + language.UniqueID + ")", text.Text });
                    if (profileLanguages.FindBylanguage(language.IDLanguage) == null)
                        dgvOtherLanguages.Rows[index].DefaultCellStyle.BackColor = Color.LightSalmon;
                }
                dgvOtherLanguages.Columns[0].ReadOnly = true;
                dgvOtherLanguages.Columns[1].ReadOnly = true;
                // Makes the font of the id column's cell template bold, starting from the grid
                // font when the template has none.
                if (dgvOtherLanguages.Columns[0].CellTemplate.Style.Font == null)
                    dgvOtherLanguages.Columns[0].CellTemplate.Style.Font = new Font(dgvOtherLanguages.Font, FontStyle.Bold);
                else
                    dgvOtherLanguages.Columns[0].CellTemplate.Style.Font = new Font(dgvOtherLanguages.Columns[0].CellTemplate.Style.Font, FontStyle.Bold);
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Fills the combo with one CurrencyItem per currency. It selects the item whose id equals
        /// selectedUniqueId; if no id matches or the stored id is empty, nothing is selected.
        /// </summary>
        private void LoadCurrencies()
        {
            try
            {
                CurrencyCollection currencies = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
                cbCurrencies.Items.Clear();
                CurrencyItem item = null;
                foreach (Currency currency in currencies)
                {
                    item = new CurrencyItem(currency.UniqueID, currency.Name);
                    cbCurrencies.Items.Add(item);
                    if (currency.UniqueID == selectedUniqueId)
                    {
                        cbCurrencies.SelectedItem = item;
                    }
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Runs before a data exchange action. Only the sync and the two upload buttons save first,
        /// and only when Save is enabled, meaning there are edits the user has not saved. Download
        /// actions send nothing, so they skip this.
        /// </summary>
        private void BeforeAction(object sender, EventArgs e)
        {
            try
            {
                if (sender != null
                    && sender is ToolStripButton
                    && btnSaveChanges.Enabled
                    && ((sender as ToolStripButton).Name == "tsSync"
                    || (sender as ToolStripButton).Name == "tsUploadAll"
                    || (sender as ToolStripButton).Name == "tsUploadChanges"))
                    SaveSettings();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Validates, then saves the tag group before the user text. It returns false when
        /// validation fails, showing a warning and focusing the code box, and also when saving
        /// throws, after the exception is logged. btnSaveChanges_Click clears the Save button only
        /// on true.
        /// </summary>
        public bool SaveSettings()
        {
            try
            {
                if (!CheckData())
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3120), InstanceInfo.Infrastructure.LanguageManager.GetString(3121),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txGACode.Focus();
                    return false;
                }
                tagGroups.Save(true);
                userText.Save(true);
                return true;
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
            return false;
        }

        /// <summary>
        /// Fails only when tracking is enabled and the main code is blank after trimming. For
        /// example, a code of "   " with the box checked fails, while any code passes with tracking
        /// off.
        /// </summary>
        private bool CheckData()
        {
            if (chbGAEnabled.Checked && string.IsNullOrEmpty(txGACode.Text.Trim()))
                return false;
            return true;
        }

        /// <summary>
        /// Finds or creates the settings tag group and tag, then copies each property into its
        /// control with a default when it is missing or of the wrong type. Callers must clear
        /// eventsEnabled first so these assignments are not written back as edits. It ends by
        /// loading the user text.
        /// </summary>
        public bool LoadSettings()
        {
            try
            {
                int version = 4;
                object val;
                // A failed lookup is swallowed and handled like a missing group. On a reload, a
                // failure leaves the group from the previous load in the field.
                try
                {
                    tagGroups = layoutModule.GetTagGroups(GOOGLEANALYTICS_TAGGROUP);
                }
                catch { }
                if (tagGroups == null)
                {
                    tagGroups = layoutModule.CreateTagGroup();
                    tagGroups.ISObject.ExternalID = GOOGLEANALYTICS_TAGGROUP;
                    tagGroups.Name = GOOGLEANALYTICS_TAGGROUP;
                    tagGroups.Description = "Google E-komerce";
                }
                try
                {
                    tag = tagGroups.Tags.FindTag(GOOGLEANALYTICS_TAG);
                }
                catch { }
                // A new tag gets the full set of eight typed properties and is saved at once, so
                // later loads find it.
                if (tag == null)
                {
                    tag = new LayoutModule.Tag(InstanceInfo.Infrastructure.BusinessCore);
                    tag.TagGroups = tagGroups;
                    tag.Name = GOOGLEANALYTICS_TAG;
                    tag.Description = "Google E-komerce";
                    tag.TagGroups.Tags.Add(tag);
                    LayoutModule.TagProperties tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.Name = "Enabled";
                    tp.TagItem = tag;
                    tp.strType = "System.Boolean";
                    tp.TextID = "Enabled";
                    tp.Description = "Povolit sledování";
                    tag.TagProperties.Add(tp);
                    tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "GAVersion";
                    tp.strType = "System.Int16";
                    tp.TextID = "GAVersion";
                    tp.Description = "Verze GA";
                    tag.TagProperties.Add(tp);
                    tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "OrdersEnabled";
                    tp.strType = "System.Boolean";
                    tp.TextID = "OrdersEnabled";
                    tp.Description = "Povolit sledování objednávek";
                    tag.TagProperties.Add(tp);
                    tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "Code";
                    tp.strType = "System.String";
                    tp.TextID = "Code";
                    tp.Description = "Kód webu";
                    tag.TagProperties.Add(tp);
					tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
					tp.TagItem = tag;
					tp.Name = CURRENCYFORLANGUAGE;
					tp.strType = "System.Boolean";
					tp.TextID = CURRENCYFORLANGUAGE;
					tp.Description = "Výchozí měna pro objednávky.";
					// Only this property gets an initial value, so a new tag starts with the
					// currency following the language.
					tp.SetValue(CURRENCYFORLANGUAGE, "true");
					tag.TagProperties.Add(tp);
					tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = DEFAULTCURRENCY;
                    tp.strType = "System.String";
                    tp.TextID = DEFAULTCURRENCY;
                    tp.Description = "Vybraná měna";
                    tag.TagProperties.Add(tp);
                    tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "TagManagerEnabled";
                    tp.strType = "System.Boolean";
                    tp.TextID = "TagManagerEnabled";
                    tp.Description = "Povolit Tag Manager";
                    tag.TagProperties.Add(tp);
                    tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "TagManagerCode";
                    tp.strType = "System.String";
                    tp.TextID = "TagManagerCode";
                    tp.Description = "ID Tag Manageru";
                    tag.TagProperties.Add(tp);
                    version = 4;
                    tagGroups.Save();
                }
                val = tag.GetTagValue("Enabled");
                if (val != null && val is bool)
                    chbGAEnabled.Checked = (bool)val;
                else
                    chbGAEnabled.Checked = false;
                // The stored version falls back to 4 when absent. The combo stays editable only
                // for version 3: a stored 3 lets the user switch to 4, while a stored 4 locks it.
                int curVersion = tag.GetIntTagValue("GAVersion", version);
                cbVersion.SelectedItem = curVersion.ToString();
                if (curVersion != 3)
                    cbVersion.Enabled = false;
                chkTagManagerEnabled.Checked = tag.GetBoolTagValue("TagManagerEnabled", false);
                leTagManagerCode.Text = tag.GetStrTagValue("TagManagerCode");
                val = tag.GetTagValue("OrdersEnabled");
                if (val != null && val is bool)
                    chbGAOrdersEnabled.Checked = (bool)val;
                else
                    chbGAOrdersEnabled.Checked = false;
                val = tag.GetTagValue("Code");
                if (val != null && val is string)
                    txGACode.Text = (string)val;
                else txGACode.Text = string.Empty;
				// Sets both radio buttons explicitly, so the combo's enabled state follows through
				// their handlers, which run even while eventsEnabled is false.
				val = tag.GetTagValue(CURRENCYFORLANGUAGE);
				if (val != null && val is bool)
				{
					rbLanguageCurrency.Checked = (bool)val;
					rbOnlyCurrency.Checked = !(bool)val;
				}
				else
				{
					rbLanguageCurrency.Checked = true;
					rbOnlyCurrency.Checked = false;
				}
				val = tag.GetTagValue(DEFAULTCURRENCY);
				if (val != null && val is string)
					selectedUniqueId = (string)val;
				else
					selectedUniqueId = string.Empty;
				// Per-language codes live in the user text, which is loaded after the tag.
				LoadUserTexts();
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }

            return true;
        }

        /// <summary>
        /// Finds the user text by its identifier or creates it with empty default texts for four
        /// languages, marks it built in and saves it. A lookup failure is swallowed and leads to
        /// creation.
        /// </summary>
        private void LoadUserTexts()
        {
            try
            {
                try
                {
                    userText = layoutModule.GetUserText(GA_CODE);
                }
                catch { }
                if (userText == null)
                {
                    userText = layoutModule.CreateUserText();
                    userText.ISObject.ExternalID = GA_CODE;
                    userText.UserTextIdentifier = GA_CODE;
                    userText.DefaultTextCS = string.Empty;
                    userText.DefaultTextEN = string.Empty;
                    userText.DefaultTextSK = string.Empty;
                    userText.DefaultTextDE = string.Empty;
                    userText.ISObject.AssignAsBultIn();
                    userText.Save();
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Sets localized captions before the settings are loaded, then lets the language manager
        /// localize the rest of the control. In read-only mode it hides Save and disables the whole
        /// settings area.
        /// </summary>
        private void UpdateGui()
        {
            try
            {
                txGACode.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3123);
                chbGAEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3122);
                chbGAOrdersEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3124);
                lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3120);
                btnSaveChanges.Text = btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(3125);
                tsGAHome.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                tsGAHome.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3126);
                lblOtherLanguages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3653);
                rbLanguageCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3689);
                rbOnlyCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3690);
                infoPanel1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("GoogleAnalyticsModuleControl.InfoText");
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

                if (ReadOnly)
                {
                    btnSaveChanges.Visible = false;
                    chbGAEnabled.Enabled = false;
                    pnlGA.Enabled = false;
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Returns the new value and enables Save when it differs from the current text. An
        /// identical value is returned unchanged without marking the form dirty. If an exception
        /// occurs, it is logged and an empty string is returned.
        /// </summary>
        private string UpdateText(string defaultText, string newValue)
        {
            try
            {
                if (defaultText == newValue)
                    return defaultText;
                if (string.IsNullOrEmpty(newValue))
                {
                    btnSaveChanges.Enabled = true;
                }
                else
                {
                    btnSaveChanges.Enabled = true;
                }
                return newValue;
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure, "defaultText: " + defaultText + ", newValue:" + newValue);
                return string.Empty;
            }
        }

        private void chbGAEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs even during loading, so the settings panel's enabled state always matches
                // the loaded checkbox.
                pGASettings.Enabled = chbGAEnabled.Checked;
                if (eventsEnabled)
                {
                    tag.SetTagValue("Enabled", chbGAEnabled.Checked);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void txGACode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    // The code is stored trimmed, so surrounding spaces never reach the tag.
                    tag.SetTagValue("Code", txGACode.Text.Trim());
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void chbGAOrdersEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    tag.SetTagValue("OrdersEnabled", chbGAOrdersEnabled.Checked);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Save stays enabled when SaveSettings fails, so the user can correct the data and retry.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveSettings())
                    btnSaveChanges.Enabled = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void tsGAHome_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the analytics web page by starting the address as a process, which hands
                // it to the shell's default handler.
                Process process = new Process();
                process.StartInfo.FileName = "http://www.google.cz/analytics/";
                process.Start();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Re-reads the settings each time the control becomes visible, with handlers switched off
        /// during the load. Only LoadSettings is rerun; the language grid and currency list are not
        /// rebuilt.
        /// </summary>
        private void ModuleControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as ModuleControl).Visible)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    eventsEnabled = false;
                    LoadSettings();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                eventsEnabled = true;
            }
        }

        private void rbOnlyCurrency_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The currency combo is usable only when one currency applies to all languages.
                cbCurrencies.Enabled = rbOnlyCurrency.Checked;
                if (eventsEnabled)
                {
                    // Both radio handlers store the language-currency state, so the stored value
                    // is correct whichever button raised the event.
                    tag.SetTagValue(CURRENCYFORLANGUAGE, rbLanguageCurrency.Checked);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void rbLanguageCurrency_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbCurrencies.Enabled = rbOnlyCurrency.Checked;
                if (eventsEnabled)
                {
                    tag.SetTagValue(CURRENCYFORLANGUAGE, rbLanguageCurrency.Checked);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbCurrencies_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    // The combo holds only CurrencyItem objects, so the selection is cast directly
                    // to read its id.
                    CurrencyItem item = (CurrencyItem)cbCurrencies.SelectedItem;
                    tag.SetTagValue(DEFAULTCURRENCY, item.UniqueId);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores an edited language code. The text is trimmed, and text matching the placeholder,
        /// ignoring case, counts as empty. The language is found through the hidden id in column 0.
        /// Its text for the active profile is updated through UpdateText and flagged with
        /// UseUserText. An emptied cell gets the placeholder back.
        /// </summary>
        private void dgvOtherLanguages_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    string newText = dgvOtherLanguages.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null ? string.Empty : dgvOtherLanguages.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Trim();
                    string notSetText = "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")";
                    if (string.Compare(newText, notSetText, true) == 0)
                        newText = string.Empty;
                    string langUniqueId = dgvOtherLanguages.Rows[e.RowIndex].Cells[0].Value.ToString();
                    if (userText == null)
                        LoadUserTexts();
                    LanguageCollection languages = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
                    foreach (Language l in languages)
                    {
                        if (l.UniqueID == langUniqueId)
                        {
                            UserLanguageText languageText = userText.AddLanguageText(l, InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile);
                            if (languageText != null)
                            {
                                languageText.Text = UpdateText(languageText.GetText(), newText);
                                languageText.UseUserText = true;
                                if (string.IsNullOrEmpty(newText))
                                    dgvOtherLanguages.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "ColumnIndex: " + e.ColumnIndex + ", RowIndex: " + e.RowIndex);
            }
        }

        private void chkTagManagerEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs even during loading, so the code box's enabled state follows the loaded
                // checkbox.
                leTagManagerCode.Enabled = chkTagManagerEnabled.Checked;
                if (eventsEnabled)
                {
                    tag.SetTagValue("TagManagerEnabled", chkTagManagerEnabled.Checked, true);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void leTagManagerCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    tag.SetTagValue("TagManagerCode", leTagManagerCode.Text.Trim(), true);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                {
                    // The items are "3" and "4", so the parsed version is one of those.
                    int newVersion = int.Parse(cbVersion.Text.Trim());
                    tag.SetTagValue("GAVersion", newVersion, true);
                    btnSaveChanges.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }

}
