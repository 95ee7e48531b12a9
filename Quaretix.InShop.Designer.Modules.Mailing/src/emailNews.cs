/*
 * Edits the settings of a newsletter sign-up form, which are stored as properties of one layout
 * tag, and exports or deletes subscriber addresses through the news web service. UpdateGui builds
 * the run-time parts of the control: the data exchange strip, the localized captions and the
 * embedded text editor for the texts tab. UpdateGuiData then loads the tag group and the tag into
 * fields and fills the controls. While it does this, _DisableEvents suppresses write-back. After
 * loading, each change handler writes its control's value into the tag with SetTagValue and
 * enables the save button, and Save persists the whole tag group. The handlers dereference tag, so
 * UpdateGuiData must have found the tag before the user edits anything.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules.Mailing.NewsService;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
    public partial class emailNews : UserControl
    {
        public emailNews()
        {
            InitializeComponent();
        }

        private void emailNews_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Marks the settings as having unsaved edits; Save is what turns the button off again.
        /// </summary>
        private void DataChanged()
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Aktualizuje gui.
        /// </summary>
        public void UpdateGui()
        {
            // strip pro verzovani a odeslani na server
            GUI.Components.DataExchangeStrip deStrip = new GUI.Components.DataExchangeStrip();

            // The strip is added at run time, so each call to UpdateGui appends another strip to
            // the toolbar.
            tsTools.Items.Add(deStrip);
            
            GUI.Components.DataExchangeStrip.SyncStructure syncStructure;

            syncStructure = new GUI.Components.DataExchangeStrip.SyncStructure();

            // Whenever the strip raises BeforeAction, the pending tag changes are persisted
            // through Save.
            deStrip.BeforeAction += new EventHandler(BeforeAction);

            // These flags and the WEBCONFIG sync type are handed to LoadStrips below, which
            // decides what they do.
            syncStructure.DownloadAll = true;
            syncStructure.SyncType = "WEBCONFIG";
            syncStructure.UploadAll = true;
            syncStructure.UploadChanges = true;
            syncStructure.DownloadChanges = false;
            syncStructure.SyncEnabled = false;

            deStrip.Infrastructure = InstanceInfo.Infrastructure;
            deStrip.LoadStrips(syncStructure);

            // Captions come from LanguageManager by numeric id and replace the texts set in the
            // designer.
            gbBasicSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3230);           
            gbOtherFields.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3231);
            tsCSV.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3236);
            tsXml.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3235);
            tsDownloadEmails.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3234);
            
            btnSave.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3233);

            lblFormPosition.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3646);
            cbCaptcha.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3112);
            cbConfirmEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3647);
            cbInfoEmailEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3648);
            tbInfoEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3649);
            cbShowCaption.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3650);

            gbBasicSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3230);
            cbFormEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3651);

            // An int added to a string is concatenated, so a label "Field " becomes "Field 1",
            // "Field 2" and "Field 3".
            cbField1Enabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3652) + 1;
            cbField2Enabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3652) + 2;
            cbField3Enabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3652) + 3;

            // Edits on the texts tab feed the same dirty flag and the same Save as the settings
            // tab, through the two events wired below.
            txControl = new LayoutModule.TextGroupControl("NEWSTAKING");
            txControl.Dock = DockStyle.Fill;
            txControl.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(txControl_SaveTextEvent);
            txControl.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(txControl_DataChangedEvent);
            tpNewsMailTexts.Controls.Add(txControl);
            tpNewsMailTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3541);
            tpNewsMailSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3540);

            // Localization and theming run last, so they also reach the strip and the text control
            // that were added above.
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            GUI.Components.ThemeColorManager.ThemeForm(this);
        }

        private void BeforeAction(object sender, EventArgs e)
        {
            Save();
        }

        private void txControl_DataChangedEvent(object sender)
        {
            DataChanged();
        }

        /// <summary>
        /// Any exception from Save is swallowed here. Save then stops before it can disable the
        /// button, and the line below keeps the button enabled so the user can retry.
        /// </summary>
        private void txControl_SaveTextEvent(object sender)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                btnSave.Enabled = true;
            }
        }

        public void UpdateGuiData()
        {
            // Assigning Checked and Text below still raises the change handlers. The flag makes
            // them skip SetTagValue and DataChanged, while they still update the Enabled state of
            // dependent controls. The finally block clears the flag even when loading throws.
            _DisableEvents = true;
            bool exist = false;
            try
            {
                // A new LayoutModule is built on each call from the shared infrastructure
                // services.
                Quaretix.InShop.LayoutModule.LayoutModule layout = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
                // tagGroups and tag stay in fields, because the handlers and Save work on these
                // same objects later.
                tagGroups = layout.GetTagGroups(TAGGROUPS_GENERAL);
                if (tagGroups != null)
                {
                    tag = tagGroups.Tags.FindTag(TAG_News);
                    if (tag != null) exist = true;
                }
                // When the group or the tag is not found, nothing below runs and the controls keep
                // their current values.
                if (exist)
                {
                    // Each cast assumes the property holds a bool or a string. A null value or
                    // another type throws here, and the exception propagates after the finally
                    // block.
                    cbFormEnabled.Checked = (bool)tag.GetTagValue("ShowForm");
                    cbFormEnabled.Text = tag.GetTagPropLabel("ShowForm");
                    toolTip.SetToolTip(cbFormEnabled, tag.GetTagPropDescription("ShowForm"));

                    Quaretix.InShop.LayoutModule.TagProperties posForms = tag.GetTagProperty("Positionform");
                    // The designer's two fixed entries are replaced by FormPositionItem objects.
                    // Each pairs PossibleTexts[i] with PossibleValues[i], so both lists are
                    // expected to have the same length.
                    cbFormPosition.Items.Clear();
                    for (int i = 0; i < posForms.PossibleTexts.Count; i++)
                    {
                        cbFormPosition.Items.Add(new FormPositionItem((string)posForms.PossibleTexts[i], posForms.PossibleValues[i].ToString()));
                    }
                    string footer = (string)tag.GetTagValue("Footer");
                    // An empty or missing value is treated as "footerandcols". The comparison
                    // ignores case: "COLS" selects rbFooterColls, and any value other than footer
                    // or cols selects the combined option.
                    if (string.IsNullOrEmpty(footer)) footer = "footerandcols";
                    switch (footer.ToLower())
                    {
                        case "footer": rbFooterOnlyFooter.Checked = true; break;
                        case "cols": rbFooterColls.Checked = true; break;
                        default:
                            rbFooterCollsFooter.Checked = true;
                            break;
                    }
                    // This runs after the items are added. IndexOf returns -1 when the stored
                    // value is not among the possible values, which leaves the combo with no
                    // selection.
                    cbFormPosition.SelectedIndex = posForms.PossibleValues.IndexOf(posForms.GetTagPropertyValue());
                    toolTip.SetToolTip(cbFormPosition, posForms.Description);

                    cbCaptcha.Checked = (bool)tag.GetTagValue("Captcha");
                    cbCaptcha.Text = tag.GetTagPropLabel("Captcha");
                    toolTip.SetToolTip(cbCaptcha, tag.GetTagPropDescription("Captcha"));

                    cbConfirmEmail.Checked = (bool)tag.GetTagValue("ConfirmEmail");
                    cbConfirmEmail.Text = tag.GetTagPropLabel("ConfirmEmail");
                    toolTip.SetToolTip(cbConfirmEmail, tag.GetTagPropDescription("ConfirmEmail"));

                    cbInfoEmailEnabled.Checked = (bool)tag.GetTagValue("InfoEmailEnabled");
                    cbInfoEmailEnabled.Text = tag.GetTagPropLabel("InfoEmailEnabled");
                    toolTip.SetToolTip(cbInfoEmailEnabled, tag.GetTagPropDescription("InfoEmailEnabled"));

                    tbInfoEmail.Text = (string)tag.GetTagValue("InfoEmail");
                    tbInfoEmail.LabelText = tag.GetTagPropLabel("InfoEmail");
                    toolTip.SetToolTip(tbInfoEmail, tag.GetTagPropDescription("InfoEmail"));

                    cbField1Enabled.Checked = (bool)tag.GetTagValue("Text1Enabled");
                    cbField1Enabled.Text = tag.GetTagPropLabel("Text1Enabled");
                    toolTip.SetToolTip(cbField1Enabled, tag.GetTagPropDescription("Text1Enabled"));

                    cbField2Enabled.Checked = (bool)tag.GetTagValue("Text2Enabled");
                    cbField2Enabled.Text = tag.GetTagPropLabel("Text2Enabled");
                    toolTip.SetToolTip(cbField2Enabled, tag.GetTagPropDescription("Text2Enabled"));

                    cbField3Enabled.Checked = (bool)tag.GetTagValue("Text3Enabled");
                    cbField3Enabled.Text = tag.GetTagPropLabel("Text3Enabled");
                    toolTip.SetToolTip(cbField3Enabled, tag.GetTagPropDescription("Text3Enabled"));

                    txField1.Text = (string)tag.GetTagValue("Text1");
                    txField1.LabelText = tag.GetTagPropLabel("Text1");
                    toolTip.SetToolTip(txField1, tag.GetTagPropDescription("Text1"));

                    txField2.Text = (string)tag.GetTagValue("Text2");
                    txField2.LabelText = tag.GetTagPropLabel("Text2");
                    toolTip.SetToolTip(txField2, tag.GetTagPropDescription("Text2"));

                    txField3.Text = (string)tag.GetTagValue("Text3");
                    txField3.LabelText = tag.GetTagPropLabel("Text3");
                    toolTip.SetToolTip(txField3, tag.GetTagPropDescription("Text3"));

                    // Unlike the other options, the caption checkbox keeps its localized text and
                    // only gets a tooltip from the tag.
                    cbShowCaption.Checked = (bool)tag.GetTagValue("Caption_Enabled");
                    toolTip.SetToolTip(cbShowCaption, tag.GetTagPropDescription("Caption_Enabled"));
                }
            }
            finally
            {
                _DisableEvents = false;
            }
        }

        /// <summary>
        /// Persists every change made through SetTagValue on the loaded tag group. Without a loaded
        /// group nothing is saved, but the button is still disabled; if tagGroups.Save throws, the
        /// button is left as it was.
        /// </summary>
        public void Save()
        {
            if (tagGroups != null) tagGroups.Save();
            btnSave.Enabled = false;
        }

        private void chbFormEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The two group boxes follow this checkbox even while events are disabled, so loading
            // also restores their enabled state.
            gbBasicSetting.Enabled = cbFormEnabled.Checked;
            gbOtherFields.Enabled = cbFormEnabled.Checked;
            if (!_DisableEvents)
            {
                tag.SetTagValue("showForm", cbFormEnabled.Checked);
                DataChanged();
            }
        }

        private void cbFormPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                if (cbFormPosition.SelectedItem != null)
                {
                    // The stored value is the item's Value, not its display text; a cleared
                    // selection writes nothing.
                    tag.SetTagValue("PositionForm", ((FormPositionItem)cbFormPosition.SelectedItem).Value);
                    DataChanged();
                }
            }
        }

        /// <summary>
        /// Shows the Key of an item when the item is a DictionaryEntry, and leaves other items to
        /// their default formatting.
        /// </summary>
        private void cbFormPosition_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is System.Collections.DictionaryEntry) e.Value = ((System.Collections.DictionaryEntry)e.ListItem).Key;
        }

        private void cbCaptcha_CheckedChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("Captcha", cbCaptcha.Checked);
                DataChanged();
            }
        }

        private void cbConfirmEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("ConfirmEmail", cbConfirmEmail.Checked);
                DataChanged();
            }
        }

        private void chbInfoemailenabled_CheckedChanged(object sender, EventArgs e)
        {
            // The address box is usable only while info emails are turned on; this runs during
            // loading too.
            tbInfoEmail.Enabled = cbInfoEmailEnabled.Checked;
            if (!_DisableEvents)
            {
                tag.SetTagValue("InfoEmailEnabled", cbInfoEmailEnabled.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// Each keystroke writes the whole current text into the tag and marks the data as changed.
        /// </summary>
        private void txInfoEmail_TextChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("InfoEmail", tbInfoEmail.Text);
                DataChanged();
            }
        }

        private void chbField1Enabled_CheckedChanged(object sender, EventArgs e)
        {
            // Each extra text field is enabled only while its "show field" checkbox is checked.
            txField1.Enabled = cbField1Enabled.Checked;
            if (!_DisableEvents)
            {
                tag.SetTagValue("Text1Enabled", cbField1Enabled.Checked);
                DataChanged();
            }
        }

        private void chbField2Enabled_CheckedChanged(object sender, EventArgs e)
        {
            txField2.Enabled = cbField2Enabled.Checked;
            if (!_DisableEvents)
            {
                tag.SetTagValue("Text2Enabled", cbField2Enabled.Checked);
                DataChanged();
            }
        }

        private void chbField3Enabled_CheckedChanged(object sender, EventArgs e)
        {
            txField3.Enabled = cbField3Enabled.Checked;
            if (!_DisableEvents)
            {
                tag.SetTagValue("Text3Enabled", cbField3Enabled.Checked);
                DataChanged();
            }
        }

        private void txField1_TextChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("Text1", txField1.Text);
                DataChanged();
            }
        }

        private void txField2_TextChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("Text2", txField2.Text);
                DataChanged();
            }
        }

        private void txField3_TextChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("Text3", txField3.Text);
                DataChanged();
            }
        }

        /// <summary>
        /// On failure the button stays enabled and the exception message is shown under the parent
        /// form's caption.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                btnSave.Enabled = false;
            }
            catch (Exception ex)
            {
                btnSave.Enabled = true;
                GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Reads the server address and the credentials from the config section for the current
        /// warehouse. For WarehouseIndex 2 the section is "Shop.Connection.2". When that section is
        /// missing, all three values stay empty strings.
        /// </summary>
        private string GetWWW(out string username, out string password)
        {
            string serviceURL = string.Empty;
            username = string.Empty;
            password = string.Empty;

            string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section))
            {
                serviceURL = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress");
                username = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "ServerUser");
                password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "ServerPassword");
            }
            return serviceURL;
        }

        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Exports the subscriber list to an XML file. The progress bar has two steps: 0 to 1
        /// covers the download, and 1 to 2 covers writing the file. Nothing is shown or downloaded
        /// when the user cancels the file dialog.
        /// </summary>
        private void veFormátuXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WaitForm.WaitFormHelper w = new WaitForm.WaitFormHelper(InstanceInfo.Infrastructure, true);
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = ".xml";
                saveFileDialog.Filter = "Xml soubor|*.xml";
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    w.SetProgressBarMaxValue(2);
                    w.SetProgressBarValue(0);
                    w.Show();
                    w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3241));
                    // The web service call is synchronous and blocks the UI thread until it
                    // returns.
                    NewsService.NewsResult result = DownloadAddress();
                    w.SetProgressBarValue(1);
                    w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3242));
                    // Only a non-null result whose Result flag is true counts as success;
                    // otherwise the service's Error text is shown.
                    if (result != null && result.Result)
                    {
                        WriteToXML(result, saveFileDialog.FileName);
                        w.SetProgressBarValue(2);
                        w.Hide();
                        w.Dispose();
                        GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3243), Path.GetFileName(saveFileDialog.FileName)), MessageBoxButtons.OK);
                    }
                    else
                    {
                        w.Hide();
                        w.Dispose();
                        GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), result.Error), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }                    
                }
            }
            catch (Exception ex)
            {
                w.Hide();
                w.Dispose();
                // Exceptions from the dialog, the download or the setup are logged, then reported
                // with the same failure text as a service error.
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (w!=null) w.Dispose();
            }
        }

        /// <summary>
        /// Follows the same flow as the XML export, but writes CSV through WriteToCSV.
        /// </summary>
        private void veFormátuCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WaitForm.WaitFormHelper w = new WaitForm.WaitFormHelper(InstanceInfo.Infrastructure, true);
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = ".csv";
                saveFileDialog.Filter = "CSV soubor|*.csv";
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    w.SetProgressBarMaxValue(2);
                    w.SetProgressBarValue(0);
                    w.Show();
                    w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3241));
                    NewsService.NewsResult result = DownloadAddress();
                    w.SetProgressBarValue(1);
                    w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3242));
                    if (result != null && result.Result)
                    {
                        WriteToCSV(result, saveFileDialog.FileName);
                        w.SetProgressBarValue(2);
                        w.Hide();
                        w.Dispose();
                        GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3243), Path.GetFileName(saveFileDialog.FileName)), MessageBoxButtons.OK);
                    }
                    else
                    {
                        w.Hide();
                        w.Dispose();
                        GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), result.Error), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex);
                w.Hide();
                w.Dispose();
                GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (w != null) w.Dispose();
            }
        }

        /// <summary>
        /// Writes UTF-8 with semicolon separators and overwrites any existing file. Errors are
        /// caught and shown here, not rethrown to the caller.
        /// </summary>
        private void WriteToCSV(NewsService.NewsResult result, string FileName)
        {
            try
            {
                StreamWriter tw = new StreamWriter(FileName, false, System.Text.Encoding.UTF8);

                try
                {
                    //write header
                    tw.WriteLine("Email;Text1;Text2;Text3;AddedOn;ConfirmedOn");
                    //write content
                    foreach ( RegisteredEmail r in result.Emails)
                    {
                        // Each field is quoted, and inner quotes are doubled: Text1 say "hi"
                        // becomes "say ""hi""". A missing ConfirmedOn becomes an empty field.
                        // Dates use ToString, so their format follows the current culture.
                        string line = string.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\";\"{4}\";\"{5}\"", r.Email.Replace("\"", "\"\""), r.Text1.Replace("\"", "\"\""),r.Text2.Replace("\"", "\"\""), r.Text3.Replace("\"", "\"\""), r.AddedOn.ToString().Replace("\"", "\"\""), r.ConfirmedOn.HasValue ? r.ConfirmedOn.ToString().Replace("\"", "\"\"") : "");
                        tw.WriteLine(line);
                    }
                    
                }
                finally
                {
                    
                    // Closing in finally flushes the rows already written and releases the file,
                    // even when a record throws.
                    tw.Close();
                }
            }
            catch (Exception ex)
            {
                GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Produces an EMAILS root with one Item element per address. ConfirmedOn is written only
        /// when it has a value.
        /// </summary>
        private void WriteToXML(NewsService.NewsResult result, string FileName)
        {
            try
            {

                XmlTextWriter tw = new XmlTextWriter(FileName, Encoding.UTF8);

                try
                {
                    tw.WriteStartDocument();
                    tw.WriteStartElement("EMAILS");
                    foreach (RegisteredEmail r in result.Emails)
                    {
                        tw.WriteStartElement("Item");
                        tw.WriteElementString("Email", r.Email);
                        tw.WriteElementString("Text1", r.Text1);
                        tw.WriteElementString("Text2", r.Text2);
                        tw.WriteElementString("Text3", r.Text3);
                        tw.WriteElementString("AddedOn", r.AddedOn.ToString());
                        if (r.ConfirmedOn.HasValue)tw.WriteElementString("ConfirmedOn", r.ConfirmedOn.ToString());
                        tw.WriteEndElement();
                    }
                }
                finally
                {
                    // WriteEndDocument closes any elements still open, so a partial file stays
                    // well-formed when a record fails.
                    tw.WriteEndDocument();
                    tw.Close();
                }
            }
            catch (Exception ex)
            {
                GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The credentials come from GetWWW, while the endpoint comes from the shop's web service
        /// URL for newsservice.asmx.
        /// </summary>
        private NewsService.NewsResult DownloadAddress()
        {
            string username;
            string password;
            string url = GetWWW(out username, out password);
            NewsService.NewsService service = new NewsService.NewsService();
            string serviceUrl = getWebServiceUrl("newsservice.asmx");
            service.Url = serviceUrl;
            return service.GetXml(username, password);
        }

        /// <summary>
        /// Uses the same credentials and endpoint as DownloadAddress, but calls the service's
        /// DeleteEmail for one address.
        /// </summary>
        private NewsService.NewsResult DeleteEmail(string email)
        {
            string username;
            string password;
            string url = GetWWW(out username, out password);
            NewsService.NewsService service = new NewsService.NewsService();
            string serviceUrl = getWebServiceUrl("newsservice.asmx");
            service.Url = serviceUrl;
            return service.DeleteEmail(username, password, email);
        }

        /// <summary>
        /// Resolves a service file name to a full URL through the shop info of the current
        /// instance.
        /// </summary>
        private static string getWebServiceUrl(string service)
        {
            return InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl(service);
        }


        private void chbCaption_CheckedChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                tag.SetTagValue("Caption_Enabled", cbShowCaption.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// This handler is shared by all three radio buttons. CheckedChanged fires on both the
        /// button being unchecked and the one being checked, so one switch calls it twice. Each
        /// call writes from the current state, so the last call stores the final choice: picking
        /// "cols" ends with Footer = "cols". The column combo and its label are disabled only for
        /// footer-only.
        /// </summary>
        private void rbFooterOnlyFooter_CheckedChanged(object sender, EventArgs e)
        {
            if (!_DisableEvents)
            {
                if (rbFooterOnlyFooter.Checked) tag.SetTagValue("Footer", "footer");
                else
                    if (rbFooterColls.Checked) tag.SetTagValue("Footer", "cols");
                    else tag.SetTagValue("Footer", "footerandcols");
            }

            lblFormPosition.Enabled = !rbFooterOnlyFooter.Checked;
            cbFormPosition.Enabled = !rbFooterOnlyFooter.Checked;

        }

        /// <summary>
        /// Asks for one address and deletes it through the service. An empty input or a cancelled
        /// dialog does nothing. A successful result that also carries an Error text shows that text
        /// with the address instead of the plain success message.
        /// </summary>
        private void tsDeleteEmail_Click(object sender, EventArgs e)
        {
            string windowsCaptionDeleteMail = getText("WindowCaptionDeleteEmail", "Odstranění emailové adresy ze seznamu");
            string windowTitle = getText("TitleDeleteEmail", "Zrušit registraci k odběru novinek");
            string subTitle = getText("subtitleDeleteEmail", "Odstranit emailovou adresu ze seznamu k rozesílání");
            string promptForEmail = getText("insertEmailAddress", "Zadejte emailovou adresu, kterou si přejete odstranit:");

            string email;
            if (GUI.Dialogs.InputQuery.Show(windowsCaptionDeleteMail, windowTitle, subTitle, promptForEmail, string.Empty, InstanceInfo.Infrastructure, out email))
            {
                if (!string.IsNullOrEmpty(email))
                {
                    try
                    {
                        NewsService.NewsResult result = DeleteEmail(email);
                        string msg = string.Empty;
                        if (result.Result)
                        {
                            msg = string.Format(getText("emailDeletedOK", "Adresa {0} byla úspěšně odstraněna"), email);
                            if (!string.IsNullOrEmpty(result.Error)) msg = string.Format(getText("emailDeletedWithMessage", "Výsledek odstranění adresy {0}: {1}"), email, result.Error);
                            GUI.Dialogs.StandardHTMLDialog.Show(windowsCaptionDeleteMail, msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            msg = string.Format(getText("emailDeleteFailed", "Adresu {0} nelze odstranit. Zpráva: {1}"), email, result.Error);
                            GUI.Dialogs.StandardHTMLDialog.Show(windowsCaptionDeleteMail, msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format(getText("emailDeleteFailed", "Adresu {0} nelze odstranit. Zpráva: {1}"), email, ex.Message);
                        GUI.Dialogs.StandardHTMLDialog.Show(windowsCaptionDeleteMail, msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up localized text by this control and a key, and falls back to defText when the
        /// lookup returns empty. Without infrastructure or a LanguageManager it returns the key
        /// itself: getText("TitleDeleteEmail", ...) then yields "TitleDeleteEmail".
        /// </summary>
        private string getText(string key, string defText)
        {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string res = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
                if (string.IsNullOrEmpty(res)) return defText;
                else return res;
            }
            else return key;
        }
    }
}
