/*
 * Hosts the mailing module's logic: it builds the tabbed screen, shows the state of the last
 * mailing, and launches mailing jobs in a separate exchange window. The constructor runs UpdateGUI
 * and then LoadSettings. UpdateGUI creates the child controls that LoadSettings later fills, so
 * that order matters. Each job (send, test send, complete the previous mailing, config) checks or
 * sets a shared running flag, creates an ExchangeForm and runs it asynchronously. The form's
 * completion callback clears the flag, disposes the form, clears the cache and reloads the
 * last-mailing state so the history tab shows the new result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Holds the one exchange window currently in use; each job overwrites it, and
        /// DisposeExchangeForm closes it and sets it back to null.
        /// </summary>
        private ExchangeForm exchangeForm = null;
        private emailNews emailNews = null;
        TextGroupControl txControl = null;
        private TagGroupControl groupControl = null;
        /// <summary>
        /// Both rights start as granted but are overwritten from the infrastructure's access checks
        /// in UpdateGUI before any handler can read them.
        /// </summary>
        private bool _settingChangeGranted = true;
		private bool _marketingChangeGranted = true;
        private bool disableEvents = false;
        /// <summary>
        /// Names the control properties that FormPlacementManager restores per module instance; it
        /// must be set before LoadSettings runs.
        /// </summary>
        private string[] PropertiesForSave;


        #region General

        /// <summary>
        /// Local guard against starting a second exchange from this control. ExchangeInit sets it,
        /// ExchangeCompleted clears it, and the error paths of the send and complete jobs reset it
        /// by hand.
        /// </summary>
        private bool _ExchangeRunning = false;
        public bool ExchangeRunning
        {
            get { return _ExchangeRunning; }
            set { _ExchangeRunning = value; }
        }

        /// <summary>
        /// Ikona modulu
        /// </summary>
        public Image Image
        {
            get { return Properties.Resources.email_edit; }
        }
        #endregion

        public ModuleControl()
        {
            InitializeComponent();

            // Splitting on ';' gives a one-element array here, so only the info panel's visibility
            // is persisted.
            PropertiesForSave = "infoPanel1.Visible".Split(';');

            UpdateGUI();

            LoadSettings();
        }

        /// <summary>
        /// Nastaví texty a ovládací prvky modulu
        /// </summary>
        private void UpdateGUI()
        {	

			// Rights are read first because the bSend, txControl and groupControl settings below
			// depend on them.
			_settingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
			_marketingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.MARKETING.CHANGE");

            // Hlavička okna
            tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2165);
            lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2191);


            // Texty na záložkách
            tMailingControl.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2192);
            tMailingConfig.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2193);

            gpLastMailingState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2194);
            lDate.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2195);
            lState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2196);
            lSendedCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2197);
            lNotSendedCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2198);
            lMessage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2199);
            bCompleteMailing.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2200);

            gpNewMailSending.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2201);
            cbWithPreview.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2202);
            rbSendSelectedCustomers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3259);
            rbSendAllCustomers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3258);
            tpMailingHistory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3260);
			
            bSend.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2203);
			// Sending needs the marketing right; the setting right alone does not enable the
			// button.
			bSend.Enabled = _marketingChangeGranted;
           
            //zalozka texty
            tpTexts.Controls.Clear();
            tpTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3539);
            txControl = new TextGroupControl("4B8DA840-B0E3-45D6-A032-9BAEB3C90D20"); //texty pro newsletter
            txControl.Dock = DockStyle.Fill;
            //zakladka texty - nastaveni pristupu
            txControl.ReadOnly = !_marketingChangeGranted && !_settingChangeGranted;
            tpTexts.Controls.Add(txControl);

            //zalozka konfigurace
            tMailingConfig.Controls.Clear();
            groupControl = new TagGroupControl();
            groupControl.Infrastructure = InstanceInfo.Infrastructure;
            groupControl.TagGroupID = "Newsletter";
            groupControl.Dock = DockStyle.Fill;
            groupControl.InfoPanel = infoPanel1;
            // The config control shares this module's info panel, which is why tMailing_Selected
            // delegates the info text for this tab to groupControl.
            groupControl.FixedInfoText = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.FixedInfoText");
            //zakladka konfigurace - nastaveni pristupu
            groupControl.ReadOnly = !_settingChangeGranted && !_marketingChangeGranted;
            tMailingConfig.Controls.Add(groupControl);

            // Seznam skupin
            AccountGroupCollection col = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
            // Replaces the placeholder items set in the designer with real AccountGroup objects.
            // chbGroups_Format supplies their display names, and SendNewMailingExchange reads
            // their UniqueID.
            chbGroups.Items.Clear();
            for (int i = 0; i < col.Count; i++)
            { chbGroups.Items.Add(col[i]); }
            
            //zalozka odesl novinek neregistrovanym
            tpNewsEmailUnregistered.Controls.Clear();
            emailNews = new emailNews();
            emailNews.Dock = DockStyle.Fill;
            emailNews.UpdateGui();

            tpNewsEmailUnregistered.Controls.Add(emailNews);
            tpNewsEmailUnregistered.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3232);

            chbWithPersonalisation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3257);

            //infoPanel
            infoPanel1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText1");

            // Called after all child controls are added, so the newly created tab contents are
            // part of the control tree it is given.
            ThemeColorManager.ThemeForm(this);
        }

        #region Nacteni/ulozeni nastaveni vzhledu okna

        /// <summary>
        /// Nacist nastaveni
        /// </summary>
        private void LoadSettings()
        {
            // Every failure in this method, including a failed restore, is logged and swallowed. A
            // failure before the query leaves the history labels at their previous values.
            try
            {
                InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(
                    this,
                    InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(),
                    PropertiesForSave);

                // emailNews and groupControl are created in UpdateGUI, so this method depends on
                // UpdateGUI having run first.
                emailNews.UpdateGuiData();
                groupControl.LoadTags();

                // Only the first row returned by the procedure is shown; columns are read by
                // position, with 1 as the message text, 2 the date, 3 the state code, 4 the sent
                // count and 5 the not-sent count.
                using (SqlDataReader dr = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.StoredProcedure, "EXCH_sp_read_last_Mailing"))
                {
                    if (dr.Read())
                    {
                        lDate_Value.Text = dr.GetDateTime(2).ToString();

                        int success = dr.GetInt32(3);
                        // A state code below 3 marks the last mailing as unfinished, shown in red,
                        // and is the only shown path that enables bCompleteMailing, which starts
                        // disabled in the designer.
                        if (success < 3 /*neprevedeno, chyba, preruseno*/)
                        {
                            bCompleteMailing.Enabled = true;
                            lState_Value.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2204);
                            lState_Value.ForeColor = Color.Red;
                        }
                        else
                        {
                            lState_Value.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2205);
                            lState_Value.ForeColor = Color.Green;
						}

						// A stored int.MinValue is treated as a missing count and shown as 0.
						int sendedCount = dr.GetInt32(4) == int.MinValue ? 0 : dr.GetInt32(4);
						int notSendedCount = dr.GetInt32(5) == int.MinValue ? 0 : dr.GetInt32(5);

						// The sent figure excludes failed messages: sent 120 and not sent 7 shows
						// 113. If not sent exceeds sent, for example 130 against 120, the result
						// is clamped to 0.
						int sendedRealCount = sendedCount - notSendedCount;
						if (sendedRealCount < 0) sendedRealCount = 0;

                        lSendedCount_Value.Text = sendedRealCount.ToString();
                        lSendedCount_Value.ForeColor = Color.Green;

                        lNotSendedCount_Value.Text = notSendedCount.ToString();
                        lNotSendedCount_Value.ForeColor = Color.Red;

                        string message = dr.GetString(1);
                        if (message == null)
                            message = string.Empty;
                        rtbMessage_Value.Text = message;
                    }
                }
            }
            catch (Exception err)
            { ProtocolSender.Instance.LogException(err, InstanceInfo.Infrastructure); }
        }

        /// <summary>
        /// Ulozit nastaveni
        /// </summary>
        private void SaveSettings()
        {
            // Saves under the module instance's unique ID, the same key LoadSettings restores
            // from.
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
        }
        #endregion

        #region Exchange

		/// <summary>
		/// Provest kontroly před Exchange
		/// </summary>
		internal void CheckExchange()
		{
			// Throws instead of returning a value, so callers wrap it in a try that catches
			// ELocalExchangeRunning to show the message.
			if (this._ExchangeRunning)
				throw new ELocalExchangeRunning(InstanceInfo.Infrastructure.LanguageManager.GetString(2206));
		}

		/// <summary>
		/// Zahájit Exchange
		/// </summary>
		internal void ExchangeInit()
		{
			// Set just before the exchange window is shown; ExchangeCompleted is the normal place
			// it returns to false.
			_ExchangeRunning = true;
		}

        /// <summary>
        /// Dokonceni predchoziho odeslani
        /// </summary>
        private void bCompleteMailing_Click(object sender, EventArgs e)
        {
            // The local running check happens only after the user confirms; a refusal by the
            // remote side is reported separately from the local one.
            if (DialogResult.Yes == MessageBox.Show("Dokončit odesílání předchozí zprávy?", "Dokončení předchozí zprávy", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    CheckExchange();

                    try
                    {
                        CompleteMailingExchange();
                    }
                    catch (ERemoteExchangeRunning erEx)
                    {
                        MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (ELocalExchangeRunning erEx)
                {
                    MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                { }
            }
        }

        /// <summary>
        /// Dokonceni predchoziho odeslani
        /// </summary>
        private void CompleteMailingExchange()
        {
            try
            {
                // Subscribing before RunActionAsync ensures the completion callback is attached
                // before the job can finish.
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += ExchangeCompleted;
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.emCompleteMailing;


                try
                {
                    ExchangeInit();

                    exchangeForm.Show();
                    exchangeForm.Focus();

                    // Starts the job without waiting; the result arrives later through
                    // ExchangeCompleted.
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning erEx)
                {
                    MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The callback will not fire for a refused start, so the flag and window are
                    // cleaned up here to allow another attempt.
                    _ExchangeRunning = false;
                    DisposeExchangeForm();
                }
            }
            catch (ELocalExchangeRunning erEx)
            {
                MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Odeslani nove zpravy
        /// </summary>
        private void bSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks the flag directly rather than through CheckExchange, so a running
                // exchange gives an informational dialog instead of an error.
                if (ExchangeRunning)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2206),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (DialogResult.Yes == MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2994), InstanceInfo.Infrastructure.LanguageManager.GetString(2995), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    SendNewMailingExchange();
            }
            catch (ELocalExchangeRunning erEx)
            {
                MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception err)
            { ProtocolSender.Instance.LogException(err, InstanceInfo.Infrastructure); }
        }

        /// <summary>
        /// Odeslani nove zpravy
        /// </summary>
        private void SendNewMailingExchange()
        {
            try
            {
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += ExchangeCompleted;
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.emSendMailing;

                // rbSendAllCustomers_CheckedChanged forces personalisation on whenever selected
                // groups is chosen. That gives three cases: selected groups gives the checked
                // groups' IDs, all customers with personalisation gives an empty list, and no
                // personalisation gives null.
                if (chbWithPersonalisation.Checked)
                {
                    List<string> groups = new List<string>();
                    if (rbSendSelectedCustomers.Checked)
                    {
                        foreach (AccountGroup group in chbGroups.CheckedItems)
                            groups.Add(group.UniqueID);
                    }
                    exchangeForm.ExchangeClientControl.AccountGroups = groups;
                }
                else
                    exchangeForm.ExchangeClientControl.AccountGroups = null;

                // Passes the preview choice to the exchange control; the checkbox is checked by
                // default in the designer.
                exchangeForm.ExchangeClientControl.ShowMailingPreview = cbWithPreview.Checked;

                //naplnit protokol adresarem v profilu uzivatele
                exchangeForm.ExchangeClientControl.ProtocolPath = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                //naplnit definici protokolu pro xml scehma
                exchangeForm.ExchangeClientControl.ExportXmlSchema = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "mailing.xml");

                try
                {
                    ExchangeInit();

                    // Unlike the complete and config jobs, this window is shown owned by the
                    // control's parent form.
                    exchangeForm.Show(this.ParentForm);
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning erEx)
                {
                    MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _ExchangeRunning = false;
                    // Same recovery as in CompleteMailingExchange: reset the flag and release the
                    // window so the user can retry.
                    DisposeExchangeForm();
                }
            }
            catch (ELocalExchangeRunning erEx)
            {
                MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Konfigurace Mailing 
        /// </summary>
        private void MailingConfigExchange()
        {
            try
            {
                // Same setup as the send job, but with the config method and without group,
                // personalisation or preview settings.
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += ExchangeCompleted;
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.emMailingConfig;

                //naplnit protokol adresarem v profilu uzivatele
                exchangeForm.ExchangeClientControl.ProtocolPath = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                //naplnit definici protokolu pro xml scehma
                exchangeForm.ExchangeClientControl.ExportXmlSchema = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "mailing.xml");

                try
                {
                    ExchangeInit();

                    exchangeForm.Show();
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning erEx)
                {
                    MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (ELocalExchangeRunning erEx)
            {
                MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Zavrit okno pro Exchange
        /// </summary>
        private void DisposeExchangeForm()
        {
            // Repeated calls are harmless: once the field is null, nothing happens.
            if (exchangeForm != null)
            {
                try
                {
                    // Errors from DeInitCore or Close are ignored, so the finally block always
                    // disposes the window and clears the field.
                    exchangeForm.ExchangeClientControl.DeInitCore("Mailing.ModuleControl.DisposeExchangeForm");
                    exchangeForm.Close();
                }
                catch (Exception)
                { }
                finally
                {
                    exchangeForm.Dispose();
                    exchangeForm = null;
                }
            }
        }

        /// <summary>
        /// Výsledek Exchange
        /// </summary>
        void ExchangeCompleted(ResultData Args)
        {
            try
            {
                string Text = string.Empty;
                MessageBoxIcon icon = MessageBoxIcon.Error;

                // Cleared before anything else, so a failure later in this handler still leaves
                // the module able to start a new exchange.
                ExchangeRunning = false;

                //zobrazit vysledek prubehu
                switch (Args.Result)
                {
                    case EnumFinishState.efsDone:
                        Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2208);
                        icon = MessageBoxIcon.Information;
                        break;
                    case EnumFinishState.efsWarning:
                        Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2209);
                        icon = MessageBoxIcon.Error;
                        break;
                    case EnumFinishState.efsError:
                        // The exception text, when present, is appended on a new line after the
                        // localized error message.
                        if (Args.Error != null)
                            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2210) + '\n' + Args.Error.Message;
                        else
                            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2210);
                        icon = MessageBoxIcon.Warning;
                        break;
                    case EnumFinishState.efsUnknown:
                    // Any finish state not listed above gets the same message and error icon as
                    // efsUnknown.
                    default:
                        Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2207);
                        icon = MessageBoxIcon.Error;
                        break;
                }

                // The window is released before the modal message box, so the box is not shown
                // over the finished exchange window.
                this.DisposeExchangeForm();
                MessageBox.Show(Text, InstanceInfo.Infrastructure.LanguageManager.GetString(2211), MessageBoxButtons.OK, icon);

                //vycistit cache
                InstanceInfo.Infrastructure.CacheManager.ClearCache();
                // Reloads the last-mailing row so the history tab reflects the exchange that just
                // ended.
                LoadSettings();
            }
            catch (Exception err)
            { ProtocolSender.Instance.LogException(err, InstanceInfo.Infrastructure); }
        }

        #endregion

        #region DBExchage

        /// <summary>
        /// Odeslat testovací zprávu
        /// </summary>
        private void btnSendTest_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2997), InstanceInfo.Infrastructure.LanguageManager.GetString(2996), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    // Goes through the same send path as bSend, including the group,
                    // personalisation and preview settings of the send tab.
                    CheckExchange();

                    try
                    {
                        SendNewMailingExchange();
                    }
                    catch (ERemoteExchangeRunning erEx)
                    {
                        MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (ELocalExchangeRunning erEx)
                {
                    MessageBox.Show(erEx.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                { }
            }

        }
        #endregion

        /// <summary>
        /// Vyber zalozky v nahore
        /// </summary>
        private void tMailing_Selected(object sender, TabControlEventArgs e)
        {
            // The history tab has no branch, so selecting it keeps whatever info text was shown
            // before.
            if (tMailing.SelectedTab == tMailingControl)
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText1");
            else if (tMailing.SelectedTab == tMailingConfig)
                groupControl.UpdateInfoPanelForCurrentProperty();
            else if (tMailing.SelectedTab == tpTexts)
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText3");
            else if (tMailing.SelectedTab == tpNewsEmailUnregistered)
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText4");
        }

        /// <summary>
        /// Zaznamena v nastaveni ukazani informacniho panelu
        /// </summary>
        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            // Persists the current visibility on every VisibleChanged event, using the property
            // list set in the constructor.
            SaveSettings();
        }



        private void lSendedCount_Click(object sender, EventArgs e)
        {

        }

        private void chbGroups_Format(object sender, ListControlConvertEventArgs e)
        {
            // Items that are not AccountGroup keep their default display text.
            if (e.ListItem is AccountGroup)
                e.Value = (e.ListItem as AccountGroup).Name;
        }


        /// <summary>
        /// Both radio buttons share this handler. With selected groups checked, the group list is
        /// enabled and personalisation is disabled and forced on. With all customers checked, the
        /// list is disabled and personalisation is enabled and cleared.
        /// </summary>
        private void rbSendAllCustomers_CheckedChanged(object sender, EventArgs e)
        {
            chbGroups.Enabled = rbSendSelectedCustomers.Checked;
            chbWithPersonalisation.Enabled = ! rbSendSelectedCustomers.Checked;
            chbWithPersonalisation.Checked = ! chbWithPersonalisation.Enabled;
        }
    }
}
