/*
 * Edits the settings of one domain alias and posts them to the shop's web service. A caller first
 * passes a SettingDomain to SetValues, which copies it into the string fields below. On Load the
 * combo boxes are filled from the codebooks loaded in the constructor and preselected while an
 * event lock is held, so the selection handlers do not overwrite those fields. After that, each UI
 * handler writes the user's choice back into a field. The send button builds a URL-encoded form
 * from the fields and posts it through a chain of asynchronous WebRequest callbacks, which marshal
 * back to the UI thread to report the result and re-enable the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Commands;
using Quaretix.InShop.Designer.GUI.Controls;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile {
    /// <summary>
    /// Komponenta zobrazující detail aliasu domény
    /// </summary>
    public partial class AliasesControlDetail : UserControl
    {
        #region CUSTOM EVENTS
        //tento event je vyvolán po úspěšném odeslání nastavení
        public event EventHandler<EventArgs> OnSaveFinish;
        //tento event je pouze pro notifikace surové událost odeslání dat
        private event EventHandler<EventArgs> OnSend;
        #endregion

        #region Pole

        /// <summary>
        /// Domain name shown in lblDomain on Load and sent as the domain form field.
        /// </summary>
        string bareDomain = "";

        /// <summary>
        /// Country text codes, language and currency unique IDs. An empty string means not set and
        /// is posted as an empty field value.
        /// </summary>
        string country = "";
        string languageUID = "";
        string currency = "";

        /// <summary>
        /// Unique ID of the chosen category. The filter flag is only editable while a category is
        /// set, because the checkbox is disabled otherwise.
        /// </summary>
        string categoryUID = "";
        bool filterByCategory = false;

        /// <summary>
        /// Unique IDs of the preselected delivery and payment methods, set through the codebook
        /// dialogs and emptied by the Cleared events.
        /// </summary>
        string defaultDeliveryUID = "";
        string defaultPaymentUID = "";

        string targetCountry = "";
        string skinUID = "";

        /// <summary>
        /// Extra key/value pairs posted as a single others field. SetValues assigns sd.Others
        /// itself, so this dictionary is the same object the SettingDomain holds.
        /// </summary>
        private Dictionary<string, string> others = new Dictionary<string, string>();

        /// <summary>
        /// zámek pro rekurzívní se volání vyvolaných událostí z ostatních událostí
        /// </summary>
        private int _eventsLock = 0;

        #endregion

        #region Vlastnosti
        /// <summary>
        /// True from the start of a send until the response arrives or the send fails. Only the
        /// send methods set it.
        /// </summary>
        public bool IsSending
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Set to true as soon as the user clicks send, before the outcome is known, and also when
        /// the send fails.
        /// </summary>
        public bool SettingChanged
        {
            get;
            set;
        }
        #endregion 

        #region Konstruktory
        /// <summary>
        /// The codebooks are loaded only when InstanceInfo.Infrastructure exists. Otherwise the
        /// collections stay null, as in the designer, where ShowDataComboBoxs returns before using
        /// them.
        /// </summary>
        public AliasesControlDetail()
        {
            InitializeComponent();

            if (InstanceInfo.Infrastructure != null) {
                countries = InstanceInfo.Infrastructure.BusinessCore.GetCountries();
                langs = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
                currencies = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();

                rootLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot();
                skins = new Quaretix.InShop.LayoutModule.SkinCollection(InstanceInfo.Infrastructure.BusinessCore, "allskins");

                // Localization runs after InitializeComponent so that the child controls it
                // translates already exist.
                if (InstanceInfo.Infrastructure.LanguageManager != null) InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            }

        }
        #endregion

        #region Metody

        /// <summary>
        /// Must be called before the control's Load, because Load reads these fields to preselect
        /// the combos. A later call changes what is sent but does not refresh the combos.
        /// </summary>
        public void SetValues(string bareDomain, SettingDomain sd)
        {
            this.bareDomain = bareDomain;

            country = sd.CountryCode;
            languageUID = sd.LanguageCode;
            currency = sd.CurrencyCode;
            categoryUID = sd.CategoryCode;
            filterByCategory = sd.FilterByCategory;
            defaultDeliveryUID = sd.DefaultDeliveryUID;
            defaultPaymentUID = sd.DefaultPaymentUID;
            skinUID = sd.SkinUID;
            targetCountry = sd.TargetCountryCode;
            others = sd.Others;

            // With an empty category code, _selectedCategory keeps its previous value, which is
            // null on a new control.
            if (!String.IsNullOrEmpty(categoryUID))
            {
                _selectedCategory = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(categoryUID);
            }
        }
        #endregion

        #region UI events
        
        private void AliasesControlDetail_Load(object sender, EventArgs e) {
            lblDomain.Text = bareDomain;
            ShowDataComboBoxs();
        }

        /// <summary>
        /// A counter rather than a flag, so nested lock/unlock pairs only release when the
        /// outermost one unlocks.
        /// </summary>
        private void lockEvents() {
            _eventsLock++;
        }

        private void unlockEvents() {
            // The check keeps the counter from going below zero if unlock is called more often
            // than lock.
            if (_eventsLock > 0) _eventsLock--;
        }

        private bool eventsLocked() {
            return _eventsLock > 0;
        }

        /// <summary>
        /// Each combo gets the localized placeholder at index 0, followed by the collection items,
        /// so item i of a collection sits at combo index i + 1. All selections are made while
        /// locked, so each field keeps the value from SetValues even if the combo cannot show that
        /// value.
        /// </summary>
        private void ShowDataComboBoxs()
        {
            lockEvents();

            try
            {
                // Falls back to the literal key "emptyValue" when no language manager is
                // available.
                string emptyValue = getText("emptyValue");

                #region Poplatnost {
                cmbCountry.Items.Add(emptyValue);

                //je v designu
                if (this.DesignMode) return;

                for (int i = 0; i < countries.Count; i++)
                {
                    cmbCountry.Items.Add(countries[i]);
                }

                if (!String.IsNullOrEmpty(country))
                {
                    // Countries are looked up by their code through the indexer, while language,
                    // currency and skin below are looked up by unique ID.
                    cmbCountry.SelectedItem = countries[country];
                }
                else cmbCountry.SelectedIndex = 0;
                #endregion

                #region Cílová země {
                cmbTargetCountry.Items.Add(emptyValue);
                for (int i = 0; i < countries.Count; i++)
                {
                    cmbTargetCountry.Items.Add(countries[i]);
                }

                if (!String.IsNullOrEmpty(targetCountry))
                {
                    cmbTargetCountry.SelectedItem = countries[targetCountry];
                }
                else cmbTargetCountry.SelectedIndex = 0;
                #endregion

                #region Jazyk {
                cmbLanguage.Items.Add(emptyValue);
                for (int i = 0; i < langs.Count; i++)
                {
                    cmbLanguage.Items.Add(langs[i]);

                }

                if (!String.IsNullOrEmpty(languageUID))
                {
                    cmbLanguage.SelectedItem = langs.FindByUniqueID(languageUID) as Language;
                }
                else cmbLanguage.SelectedIndex = 0;
                #endregion

                #region Měna {
                cmbCurrency.Items.Add(emptyValue);
                for (int i = 0; i < currencies.Count; i++)
                {
                    cmbCurrency.Items.Add(currencies[i]);
                }

                if (!String.IsNullOrEmpty(currency))
                {
                    cmbCurrency.SelectedItem = currencies.FindByUniqueID(currency);
                }
                else cmbCurrency.SelectedIndex = 0;
                #endregion

                #region Category {
                //nastavit název kategorie v textovém poli
                if (!String.IsNullOrEmpty(categoryUID))
                {
                    // If SetValues could not resolve the category, the text shows the localized
                    // unknownCategory prefix followed by the raw ID.
                    if (_selectedCategory != null)
                        tbCategory.Text = _selectedCategory.Name;
                    else
                        tbCategory.Text = getText("unknownCategory") + categoryUID;

                    // Setting Checked here fires CheckedChanged, but the handler returns while
                    // locked. The field already holds the same value.
                    chkFilterByCategory.Checked = filterByCategory;
                    chkFilterByCategory.Enabled = true;
                }
                else chkFilterByCategory.Enabled = false;
                #endregion
                
                #region default delivery {
                // Delivery and payment names are resolved per ID. A lookup failure shows a
                // fallback text instead of throwing.
                if (!String.IsNullOrEmpty(defaultDeliveryUID))
                {
                    leDefaultDelivery.Text = getDeliveryName(defaultDeliveryUID);
                }
                #endregion

                #region default payment {
                if (!String.IsNullOrEmpty(defaultPaymentUID))
                {
                    leDefaultPayment.Text = getPaymentName(defaultPaymentUID);
                }
                #endregion

                #region Vzhled {
                cmbSkin.Items.Add(emptyValue);
                for (int i = 0; i < skins.Count; i++)
                {
                    cmbSkin.Items.Add(skins[i]);
                }

                if (!String.IsNullOrEmpty(skinUID))
                {
                    cmbSkin.SelectedItem = skins.FindByUniqueID(skinUID);
                }
                else cmbSkin.SelectedIndex = 0;
                #endregion
            }
            finally {
                // The finally block keeps the counter balanced on exceptions and on the
                // design-mode return.
                unlockEvents();
            }
        }

        /// <summary>
        /// Returns the key itself when no localization is available, e.g. getText("x") gives "x".
        /// </summary>
        private string getText(string key) {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            else
                return key;
        }

        /// <summary>
        /// Any exception, including a null result whose Name access fails, becomes a readable
        /// fallback text that includes the UID.
        /// </summary>
        private string getDeliveryName(string uid) {
            try {
                DeliveryMethod delivery = InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethod(uid);
                return delivery.Name;
            }
            catch (Exception) {
                return "Neznámá doprava: " + uid;
            }
        }

        private string getPaymentName(string uid) {
            try {
                PaymentMethod delivery = InstanceInfo.Infrastructure.BusinessCore.GetPaymentMethod(uid);
                return delivery.Name;
            }
            catch (Exception) {
                return "Neznámá platba: " + uid;
            }
        }

        /// <summary>
        /// Builds the skin for the current user's nest ID and returns its name. Any failure gives a
        /// fallback text with the UID.
        /// </summary>
        private string getSkinName(string uid) {
            try {
                Quaretix.InShop.LayoutModule.Skin skin = new Quaretix.InShop.LayoutModule.Skin(InstanceInfo.Infrastructure.BusinessCore, uid, InstanceInfo.Infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);
                return skin.Name;
            }
            catch (Exception) {
                return "Neznámý vzhled: " + uid;
            }
        }

        
        private void AliasesControlDetail_OnSend(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Odemčení uživatelského rozhraní pokud jeho vstup obsahuje multihtread
        /// </summary>
        private void sendingFinished()
        {
            // Web callbacks run off the UI thread, so the method re-enters itself through Invoke.
            // The buttons are only touched while the control is not disposed, but IsSending is
            // cleared either way.
            if (this.InvokeRequired) { this.Invoke(new Action(sendingFinished)); }
            else
            {
                if (!this.IsDisposed)
                {
                    this.btnClose.Enabled = true;
                    this.btnSendSetting.Enabled = true;
                }
                this.IsSending = false;
            }
        }

        /// <summary>
        /// A relative path that ShopInfo.getWebServiceUrl combines with the shop's service address.
        /// </summary>
        private const string sSendSetLayDomainPage = "caconnect/service.asmx/SetValuesDomain";
        /// <summary>
        /// Odešle data nastavení aliasu domény
        /// </summary>
        private void AsyncSendSettingToLAY_InputCondition()
        {
            string setDomainWSUrli = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl(sSendSetLayDomainPage);
            try
            {
                IsSending = true;

                WebRequest myWebRequest = WebRequest.Create(setDomainWSUrli);
                myWebRequest.Timeout = 15000;
                myWebRequest.ContentType = "application/x-www-form-urlencoded";
                myWebRequest.Method = "POST";
                // The request is passed as the async state so that the callback can retrieve it.
                // This method returns immediately, and the buttons stay disabled until
                // sendingFinished runs.
                myWebRequest.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallbackSettingToLAY), myWebRequest);
            }
            catch (Exception ex)
            {
                // A failure before the async chain starts would otherwise leave the buttons
                // disabled.
                sendingFinished();

                if (!this.IsDisposed && this.Visible)
                {
                    MessageBox.Show(ex.ToString(), "ConnectHttpWebRequest");
                }
            }
        }

        /// <summary>
        /// Zapíše data nastavení domény do požadavku
        /// </summary>
        private void GetRequestStreamCallbackSettingToLAY(IAsyncResult asynchronousResult)
        {
            HttpWebRequest webRequest = null;

            try
            {
                // WebRequest.Create returns an HttpWebRequest for http and https URLs, which makes
                // this cast valid for the service URL.
                webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
                Stream requestStream = webRequest.EndGetRequestStream(asynchronousResult);
                // The form is built on the callback thread from the field values as they are at
                // this moment.
                string postData = GetPostData();
                // The values are already percent-escaped, so the body is mostly ASCII. For
                // example, filterbycategory is written as True or False.
                byte[] postBuffer = Encoding.UTF8.GetBytes(postData);
                requestStream.Write(postBuffer, 0, postBuffer.Length);
                requestStream.Close();
                // On success sendingFinished is not called here, because the response callback
                // does it in its finally block.
                webRequest.BeginGetResponse(new AsyncCallback(GetResponseCallbackSettingToLAY), webRequest);
            }
            catch (Exception ex)
            {
                sendingFinished();

                if (!this.IsDisposed && this.Visible)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void GetResponseCallbackSettingToLAY(IAsyncResult asynchronousResult)
        {
            // Cleared at once. The finally block below also re-enables the buttons on the UI
            // thread.
            this.IsSending = false;

            HttpWebRequest webRequest = null;
            try
            {
                webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.EndGetResponse(asynchronousResult))
                {
                    using (Stream responseStream = httpWebResponse.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(responseStream))
                        {
                            string output = streamReader.ReadToEnd();
                            // Success is a plain substring match for the result element. Any other
                            // response, including a false result, counts as a failure.
                            if (output.IndexOf("<Result>true</Result>") != -1)
                            {
                                string textResult = "Nastavení domény bylo odesláno na server.";

                                // Raised on the callback thread with null event args, before
                                // SendOK switches to the UI thread.
                                if (OnSend != null)
                                    OnSend.Invoke(this, null);

                                SendOK(textResult);

                            }
                            else
                            {
                                if (!this.IsDisposed && this.Visible)
                                {
                                    MessageBox.Show("Chyba při ukládaní dat", "Chyba");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (!this.IsDisposed && this.Visible)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {
                // Runs after success, an error response and an exception alike, so the buttons
                // always come back.
                sendingFinished();
            }
        }

        private void SendOK(string textResult)
        {
            // Marshals to the UI thread, then raises OnSaveFinish with null args before showing
            // the confirmation.
            if (this.InvokeRequired) { this.Invoke(new Action<string>(SendOK), textResult); }
            else
            {

                if (OnSaveFinish != null)
                {
                    OnSaveFinish.Invoke(this, null);
                }

                if (!this.IsDisposed && this.Visible)
                {
                    MessageBox.Show(textResult, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
       
        /// <summary>
        /// Vrací textová data pro odeslání na server
        /// </summary>
        /// <returns>data formuláře</returns>
        private string GetPostData()
        {
            //user
            string user = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
            // The exchange credentials are sent in the form body, escaped like every other value.
            string pass = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;

            string postData = "";
            // Each value is escaped separately. For example, a domain "a b" becomes domain=a%20b,
            // and an empty currency becomes currency= with nothing after it.
            postData = "userName=" + encodeData(user) + "&password=" + encodeData(pass) + "&domain=" + encodeData(bareDomain)
                 + "&idLanguage=" + encodeData(languageUID)
                 + "&currency=" + encodeData(currency)
                 + "&country=" + encodeData(country)
                 + "&targetcountry=" + encodeData(targetCountry)
                 + "&category=" + encodeData(categoryUID)
                 + "&filterbycategory=" + filterByCategory.ToString()
                 + "&skinuid=" + encodeData(skinUID)
                 + "&defaultdelivery=" + encodeData(defaultDeliveryUID)
                 + "&defaultpayment=" + encodeData(defaultPaymentUID);

            // The pairs are joined first and then escaped as one value. For example, {x:"1",
            // y:"2"} becomes "x=1&y=2" and then others=x%3D1%26y%3D2, so the inner & and = do not
            // split the outer form.
            if (others != null && others.Count > 0) {
                string dataOthers = getOthersAsString(others);
                postData += "&others=" + encodeData(dataOthers);
            }
            else
                postData += "&others=";

            return postData;
        }


        /// <summary>
        /// Vrací kódovanou a enkodovanou hodnotu
        /// </summary>
        /// <param name="value">Textová hodnota k zakodování</param>
        /// <returns>Zakodovaný řetězec</returns>
        private string encodeData(string value) {
            // Null and empty both become an empty string, so the server receives the same value
            // for either.
            if (String.IsNullOrEmpty(value)) return String.Empty;

            // EscapeDataString percent-encodes reserved characters, e.g. "a&b" becomes "a%26b".
            string s = Uri.EscapeDataString(value);
            return s;
        }

        private string getOthersAsString(Dictionary<string, string> table) {
            // ve formatu
            // key1=value1&key2=value2&key3=value3 ...
            string others = string.Empty;
            // Pairs come out in the dictionary's enumeration order. Keys and values are joined as
            // they are, without escaping.
            foreach (string key in table.Keys) {
                string line = key + "=" + table[key];

                // Each pair contains "=", so it is never empty. After the first pair, others is
                // non-empty and every later pair gets one & before it.
                if (!string.IsNullOrEmpty(others))
                    others += "&";

                others += line;
            }

            return others;
        }
       

        private void btnSendSetting_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled until sendingFinished re-enables them, which keeps the
            // user from starting a second send or closing mid-send.
            this.btnClose.Enabled = false;
            this.btnSendSetting.Enabled = false;

            SettingChanged = true;
            AsyncSendSettingToLAY_InputCondition();
        }

        private void cmbCountry_SelectedValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            // Index 0 is the placeholder, so selecting it clears the code. The next check is a
            // separate if, but it does not match for the placeholder string.
            if (cmbCountry.SelectedItem == null || cmbCountry.SelectedIndex == 0) {
                country = "";
            }

            if (cmbCountry.SelectedItem != null && cmbCountry.SelectedItem is Country)
            {
                Country selCountry = cmbCountry.SelectedItem as Country;
                if (selCountry != null)
                    country = selCountry.TextCode;
            }
        }

        private void cmbLanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            // Language is stored by UniqueID, unlike the country handlers, which store TextCode.
            if (cmbLanguage.SelectedItem == null || cmbLanguage.SelectedIndex == 0) {
                languageUID = "";
            }
            else if (cmbLanguage.SelectedItem is Language)
            {
                Language selLang = cmbLanguage.SelectedItem as Language;
                languageUID = selLang.UniqueID;
            }
        }

        private void cmbCurrency_SelectedValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            if (cmbCurrency.SelectedItem == null || cmbCurrency.SelectedIndex == 0) {
                currency = "";
            }
            else if (cmbCurrency.SelectedItem is Currency) {
                Currency selCurrency = cmbCurrency.SelectedItem as Currency;
                currency = selCurrency.UniqueID;
            }
        }

        //metoda volající dialogové okno pro zvolení kategorie
        private void btnSelectLevel_Click(object sender, EventArgs e)
        {

            // Only menu-type levels can be picked, and the current category is passed in as the
            // preselection. A null result means the dialog was cancelled.
            var level = CategorySelectorHelper.ShowDialog(this.ParentForm, _selectedCategory, new List<EnumLevelType> { EnumLevelType.ltMenu });

            //pokud uživatel vybral kategorii
            if (level != null)
            {
                // The checkbox is enabled but its checked state is kept, so filterByCategory keeps
                // its previous value.
                chkFilterByCategory.Enabled = true;
                tbCategory.Text = level.Name;
                _selectedCategory = level;
                // The level's UniqueID is stored here. The value from SetValues is the
                // SettingDomain's CategoryCode, which is resolved there through
                // GetLevelByExternalID.
                categoryUID = _selectedCategory.UniqueID;
            }
        }

        //metoda pro odstranění text. pole kategorie + atributy kategorie
        private void btnUnselectLevel_Click(object sender, EventArgs e) {
            //pokud uživatel odška zoznam kategorií, potom je potřeba zmizíkovat text. pole 
            tbCategory.Text = string.Empty;
            // Unchecking below happens while events are unlocked, so CheckedChanged also resets
            // filterByCategory to false.
            categoryUID = string.Empty;
            _selectedCategory = null;
            chkFilterByCategory.Checked = false;
            chkFilterByCategory.Enabled = false;
        }

        /// <summary>
        /// Vrací http cestu jako string
        /// </summary>
        /// <returns></returns>
        private string getSetDomain()
        {
            string setDomain = "";
            string domain = InstanceInfo.Infrastructure.ShopInfo.Domain;
            bool httpsIsEnabled = InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled;

            if (httpsIsEnabled)
            {
                setDomain = "https://" + domain;
            }
            else
            {
                setDomain = "http://" + domain;
            }

            return setDomain;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DeliveryMethodsCodebook codebook = new DeliveryMethodsCodebook();
            // Single-selection codebook. Anything other than exactly one selected item, such as a
            // cancel, leaves the current delivery unchanged.
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                DeliveryMethod selectedMethod = (DeliveryMethod)selectedItems[0];
                defaultDeliveryUID = selectedMethod.UniqueID;
                leDefaultDelivery.Text = selectedMethod.Name;
            }
        }

        /// <summary>
        /// Shared by both country combos. The placeholder string is not a Country, so it passes
        /// through unchanged.
        /// </summary>
        private void cmbCountry_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is Country)
            {
                e.Value = ((Country)e.Value).Name;
            }
        }

        private void cmbLanguage_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is Language)
            {
                e.Value = ((Language)e.Value).Name;
            }
        }

        private void cmbTargetCountry_SelectedValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            // Mirrors cmbCountry_SelectedValueChanged, but writes targetCountry.
            if (cmbTargetCountry.SelectedItem == null || cmbTargetCountry.SelectedIndex == 0) {
                targetCountry = "";
            }

            if (cmbTargetCountry.SelectedItem != null && cmbTargetCountry.SelectedItem is Country)
            {
                Country selCountry = cmbTargetCountry.SelectedItem as Country;
                if (selCountry != null)
                    targetCountry = selCountry.TextCode;
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            PaymentsCodebook codebook = new PaymentsCodebook();
            // Same pattern as the delivery picker, but for payment methods.
            List<BaseBusinessObject> selectedItems = CodebookHelper.ShowCodebookForSelection(false, codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (selectedItems.Count == 1)
            {
                PaymentMethod selectedMethod = (PaymentMethod)selectedItems[0];
                defaultPaymentUID = selectedMethod.UniqueID;
                leDefaultPayment.Text = selectedMethod.Name;
            }
        }

        /// <summary>
        /// Only the stored ID is reset here. Delivery and payment have no checkbox to reset.
        /// </summary>
        private void leDefaultDelivery_Cleared(object sender, EventArgs e)
        {
            defaultDeliveryUID = string.Empty;
        }

        private void leDefaultPayment_Cleared(object sender, EventArgs e)
        {
            defaultPaymentUID = string.Empty;
        }

        /// <summary>
        /// Unlike btnUnselectLevel_Click, this leaves the checkbox as it is, so filterByCategory
        /// keeps its value and is still posted.
        /// </summary>
        private void tbCategory_Cleared(object sender, EventArgs e)
        {
            categoryUID = string.Empty;
            _selectedCategory = null;
        }

        private void cmbCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cmbCurrency_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is Currency)
            {
                e.Value = ((Currency)e.Value).Name;
            }
        }

        private void cmbSkin_SelectedValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            // Index 0 or no selection clears the skin. Otherwise the skin's UniqueID is stored.
            if (cmbSkin.SelectedItem == null || cmbSkin.SelectedIndex == 0) {
                skinUID = "";
            }
            else if (cmbSkin.SelectedItem is Quaretix.InShop.LayoutModule.Skin) {
                Quaretix.InShop.LayoutModule.Skin skin = cmbSkin.SelectedItem as Quaretix.InShop.LayoutModule.Skin;
                skinUID = skin.UniqueID;
            }
        }

        /// <summary>
        /// Shows the skin name in the list. The placeholder string is left as it is.
        /// </summary>
        private void cmbSkin_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is Quaretix.InShop.LayoutModule.Skin)
            {
                Quaretix.InShop.LayoutModule.Skin mobileSkin = (Quaretix.InShop.LayoutModule.Skin)e.Value;
                e.Value = mobileSkin.Name;
            }
        }

        private void tbCategory_TextChanged(object sender, EventArgs e)
        {

        }

        private void chkFilterByCategory_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while ShowDataComboBoxs sets the initial checked state, because the field
            // already holds that value.
            if (eventsLocked())
                return;

            filterByCategory = chkFilterByCategory.Checked;
        }
        #endregion
    }
}
