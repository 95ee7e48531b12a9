/*
 * Provides a settings page for turning live chat on or off, choosing one of two chat services and
 * entering that service's key or embed code. LoadSettings finds or creates the LIVECHAT tag in the
 * EXTERNALTOOLS tag group of the assigned layout module and copies its values into the controls
 * while control events are muted. After loading, the event handlers write each edit straight into
 * that tag and mark the data as changed. SaveSettings checks the licence restriction for live chat
 * and then persists the whole tag group. LayoutModule must be set before LoadSettings, and
 * LoadSettings must run before any handler touches the tag.
 */
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// Settings page shown through ISettingsInterface; it holds the loaded tag between LoadSettings
    /// and SaveSettings.
    /// </summary>
    public class LiveChatSetting : UserControl, ISettingsInterface
    {

        /// <summary>
        /// Address shown and opened for the first service in the combo.
        /// </summary>
        private const string ZopimLink = "https://www.zopim.com/";
        /// <summary>
        /// Address shown and opened for the second service in the combo.
        /// </summary>
        private const string SmartSuppLink = "https://www.smartsupp.com/cs/";
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.ComboBox cbLiveChatService;
        private System.Windows.Forms.Label lblSelectService;
        private System.Windows.Forms.Label lblExternalServiceNote;
        private System.Windows.Forms.CheckBox chkLiveChatEnabled;
        private System.Windows.Forms.LinkLabel linkService;
        private System.Windows.Forms.Panel pnlSetting;
        private System.Windows.Forms.RichTextBox txDescription;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox tbCode;
        /// <summary>
        /// Layout module whose tag groups are read; assigned through the LayoutModule property
        /// before LoadSettings.
        /// </summary>
        LayoutModule.LayoutModule layModule = null;
        /// <summary>
        /// The LIVECHAT tag that every handler writes to; it stays null until LoadSettings finds or
        /// creates it.
        /// </summary>
        LayoutModule.Tag tag = null;
        /// <summary>
        /// Tag group that owns the tag; SaveSettings saves the whole group, not just the tag.
        /// </summary>
        TagGroups tagGroups = null;
        /// <summary>
        /// Set by ChangeData and cleared only by a successful SaveSettings.
        /// </summary>
        private bool _dataChanged = false;
        /// <summary>
        /// While true, the change handlers skip writing to the tag, so filling controls from code
        /// does not echo values back as user edits.
        /// </summary>
        private bool EventsDisabled = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the designer controls first and then hands the control to the language manager,
        /// so the localized texts replace the designer defaults.
        /// </summary>
        public LiveChatSetting()
        {
            InitializeComponent();
            UpdateGui();
        }

        /// <summary>
        /// Must be assigned before LoadSettings, which dereferences it without a null check.
        /// </summary>
        public LayoutModule.LayoutModule LayoutModule {
            get { return layModule; }
            set { layModule = value; }
        }

        #region ISettingsInterface Members
        /// <summary>
        /// Text looked up under the Description key in this control's language resources.
        /// </summary>
        public string Description {
            get { return getText("Description"); }
        }

        public bool DataChanged { get { return _dataChanged; } }

        public System.Drawing.Image Image { get { return Properties.Resources.livechat; } }

        /// <summary>
        /// When true, SaveSettings refuses to save and ChangeData sets no dirty flags, but the
        /// handlers still write edits into the tag.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Returns false, with nothing persisted, when the page is read-only or when live chat is
        /// enabled but the licence does not allow it.
        /// </summary>
        public bool SaveSettings()
        {
            if (ReadOnly)
                return false;

            if (chkLiveChatEnabled.Checked)
            {
                // The restriction check only runs when live chat is switched on, so a disabled
                // setting can always be saved.
                if (!CheckRestrictions())
                {
                    return false;
                }
            }

            // tag is assigned only after tagGroups was found, so a non-null tag means tagGroups is
            // non-null as well.
            if (tag != null)
            {
                tagGroups.Save(true);
            }
            // Clears both the page flag and the global flag that ChangeData set.
            _dataChanged = false;
            InstanceInfo.Instance.ChangeData = false;
            return true;
        }
        /// <summary>
        /// Fills the controls from the LIVECHAT tag; it always returns true, and when the tag group
        /// is missing the controls keep their current values.
        /// </summary>
        public bool LoadSettings()
        {
            // Setting Checked, SelectedIndex and Text below raises the change handlers; this flag
            // stops them from writing the loaded values back and marking the data dirty.
            EventsDisabled = true;
            try
            {                
                Object val = null;

                // Throws if LayoutModule was never assigned.
                tagGroups = layModule.GetTagGroups("EXTERNALTOOLS");
                if (tagGroups != null)
                {
                    tag = tagGroups.Tags.FindTag("LIVECHAT");
                    if (tag == null)
                    {
                        // A new tag is created on first use, so later handlers always have
                        // somewhere to write.
                        tag = tagGroups.CreateTag();
                        tag.Name = "LIVECHAT";
                    }
                }
                if (tag != null)
                {
                    // A missing description is filled in and saved immediately, independently of
                    // SaveSettings.
                    if (string.IsNullOrEmpty(tag.Description))
                    {
                        tag.Description = "Live chat";
                        tag.Save();
                    }

                    // Anything other than a stored bool, including no value at all, loads as
                    // unchecked.
                    val = tag.GetTagValue("Enabled");
                    if (val != null && val is bool)
                        chkLiveChatEnabled.Checked = (bool)val;
                    else
                        chkLiveChatEnabled.Checked = false;

                    //kontrola restrikci je jen v pripade ze je zacrkle livechat
                    if (chkLiveChatEnabled.Checked)
                    {
                        // Runs only to show the licence message when live chat is already on; its
                        // result is ignored here, so the checkbox stays checked.
                        CheckRestrictions();
                    }

                    // Falls back to the first service when no string is stored; the combo index
                    // for any unknown name is 0 as well.
                    string serName = "Zopim";
                    val = tag.GetTagValue("Service");
                    if (val != null && val is string)
                        serName = val.ToString();
                    // The stored name is used as given for the key and code tag names and label
                    // keys below, while the combo maps it case-insensitively.
                    cbLiveChatService.SelectedIndex = getServiceComboIndex(serName);

                    string key = string.Empty;
                    // Values are kept per service, for example "SmartSupp_Key", so switching
                    // services keeps each service's key.
                    val = tag.GetTagValue(serName + "_Key");
                    if (val != null && val is string)
                        key = val.ToString();
                    tbKey.Text = key;
                    lblKey.Text = getText("lblKey." + serName);

                    lblCode.Text = getText("lblCode." + serName);

                    string code = string.Empty;
                    val = tag.GetTagValue(serName + "_Code");
                    // Unlike the key, any stored type is accepted here and converted with
                    // ToString.
                    if (val != null)
                        code = val.ToString();
                    tbCode.Text = code;

                    // The key and code boxes share one position, so exactly one pair of label and
                    // box is shown: the code pair for the first service, the key pair for any
                    // other name.
                    var codeIsVisible = getCodeIsVisible(serName);
                    tbCode.Visible = codeIsVisible;
                    lblCode.Visible = codeIsVisible;

                    tbKey.Visible = !codeIsVisible;
                    lblKey.Visible = !codeIsVisible;

                    // An unknown service yields an empty address, so the link shows no text and
                    // clicking does nothing.
                    var link = getLinkByService(serName);
                    linkService.Text = link;
                    LinkLabel.Link linkJoin = new LinkLabel.Link();
                    linkJoin.LinkData = link;
                    linkService.Links.Clear();
                    linkService.Links.Add(linkJoin);
                    
                }

                // Set here because the CheckedChanged handler may not fire when the loaded value
                // equals the current one.
                pnlSetting.Enabled = chkLiveChatEnabled.Checked;
            }
            finally
            {
                // Handlers are re-enabled even if loading threw, so a failed load does not leave
                // the page ignoring edits.
                EventsDisabled = false;
            }
            return true;
        }

        /// <summary>
        /// Case-insensitive match on the first service's name; null or empty gives false.
        /// </summary>
        private bool getCodeIsVisible(string serviceName)
        {
            if (!string.IsNullOrEmpty(serviceName) && serviceName.ToLower() == "zopim")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Dirty flags are set only when the page is editable.
        /// </summary>
        public void ChangeData()
        {
            if (ReadOnly)
                return;

            _dataChanged = true;
            InstanceInfo.Instance.ChangeData = true;
        }
        #endregion


        /// <summary>
        /// Returns false only when a "livechat_enabled" restriction with value false is found while
        /// the checkbox is checked; in every other case, including demo mode, no loaded data or an
        /// exception, it returns true.
        /// </summary>
        private bool CheckRestrictions()
        {
            var restrictionsOK = true;
            try
            {
                // Restriction data is loaded here on demand, so it reflects the current state each
                // time the check runs.
                MSRestrictions.Instance.TryLoadData();
                // Demo mode skips the restriction list, so live chat is allowed.
                if (MSRestrictions.Instance.IsDemo)
                {
                    //v demu zapnuto                    
                }
                else if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
                {

                    // The first entry with the "livechat_enabled" key decides the result; the loop
                    // stops there.
                    foreach (var restProxy in MSRestrictions.Instance.RestrictionProxyList)
                    {
                        if (restProxy.Key == "livechat_enabled")
                        {
                            // A value that is not a bool throws here; the catch below logs it and
                            // the method still returns true.
                            var restValueBool = (bool)restProxy.Value;
                            if (chkLiveChatEnabled.Checked && !restValueBool)
                            {
                                restrictionsOK = false;
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(MSG_CONSTS.INFORMATION),
                              string.Format(getText("errLicenceBroken"), restProxy.Licence),
                              System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            // Stops after the first matching entry whether or not it blocked the
                            // setting.
                            break;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Failures are logged rather than shown, and the setting is treated as allowed.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }

            return restrictionsOK;
        }

        /// <summary>
        /// Must mirror the item order set in InitializeComponent; unknown names fall back to index
        /// 0.
        /// </summary>
        private int getServiceComboIndex(string serviceName)
        {
            switch (serviceName.ToUpper())
            {
                case "ZOPIM":
                    return 0;
                case "SMARTSUPP":
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of getServiceComboIndex; index -1 or any index above 1 gives an empty name, so
        /// tag names then become just "_Key" or "_Code".
        /// </summary>
        private string getServiceNameByComboIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return "Zopim";
                case 1:
                    return "SmartSupp";
            }

            return string.Empty;
        }

        /// <summary>
        /// Case-insensitive; unknown names give an empty address.
        /// </summary>
        private string getLinkByService(string serviceName)
        {
            switch (serviceName.ToUpper())
            {
                case "ZOPIM":
                    return ZopimLink;
                case "SMARTSUPP":
                    return SmartSuppLink;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Looks up the key within this control's own language resources.
        /// </summary>
        private string getText(string key) {
            return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        }

        /// <summary>
        /// Applies the language manager's texts to this control's child controls.
        /// </summary>
        private void UpdateGui() {
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region Events

        /// <summary>
        /// LinkData holds the service address set when loading or switching services; an empty
        /// address is ignored.
        /// </summary>
        private void linkService_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var link = e.Link.LinkData as string;

            if (!string.IsNullOrEmpty(link))
                Process.Start(link);
        }

        /// <summary>
        /// Stores the trimmed key under "&lt;service&gt;_Key" on every keystroke; any exception is
        /// logged and swallowed.
        /// </summary>
        private void tbKey_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {

                    var selectedService = getServiceNameByComboIndex(cbLiveChatService.SelectedIndex);
                    //zapsani keye
                    tag.SetTagValue(selectedService + "_Key", tbKey.Text.Trim(), true);
                    // The property's description is filled only once, when it is still empty, and
                    // the property is then hidden in both visibility flags.
                    var prop = tag.GetTagProperty(selectedService + "_Key");
                    if (prop != null && string.IsNullOrEmpty(prop.Description))
                    {
                        prop.Description = "Klíč služby " + selectedService;
                        prop.Hidden = true;
                        prop.ManagerHidden = true;
                    }
                    // Marks the page dirty after the key is written.
                    ChangeData();
                }

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores the chosen service and reloads that service's key, code, labels, visible box and
        /// link.
        /// </summary>
        private void cbLiveChatService_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Muted while tbKey and tbCode are refilled below, otherwise their handlers
                    // would save the loaded values back, and the code handler would also blank the
                    // key box.
                    EventsDisabled = true;
                    try
                    {
                        var selectedService = getServiceNameByComboIndex(cbLiveChatService.SelectedIndex);

                        // The service name written here is what LoadSettings reads back to select
                        // the combo item.
                        tag.SetTagValue("Service", selectedService, true);
                        LayoutModule.TagProperties prop = tag.GetTagProperty("Service");
                        if (prop != null && string.IsNullOrEmpty(prop.Description))
                        {
                            prop.Description = "Služba";
                            prop.Hidden = true;
                            prop.ManagerHidden = true;
                        }

                        // Label texts come from per-service resource keys such as "lblKey.Zopim".
                        lblKey.Text = getText("lblKey." + selectedService);
                        lblCode.Text = getText("lblCode." + selectedService);
                        //natahne se klic pro danou sluzbu
                        string key = string.Empty;
                        var val = tag.GetTagValue(selectedService + "_Key");
                        if (val != null && val is string)
                            key = val.ToString();

                        prop = tag.GetTagProperty(selectedService + "_Key");
                        if (prop != null && string.IsNullOrEmpty(prop.Description))
                        {
                            prop.Description = "Klíč služby " + selectedService;
                            prop.Hidden = true;
                            prop.ManagerHidden = true;
                        }

                        // A service with no stored key shows an empty box; the hidden key property
                        // description is filled above even before any key exists.
                        tbKey.Text = key;

                        string code = string.Empty;
                        val = tag.GetTagValue(selectedService + "_Code");
                        if (val != null && val is string)
                            code = val.ToString();

                        prop = tag.GetTagProperty(selectedService + "_Code");
                        if (prop != null && string.IsNullOrEmpty(prop.Description))
                        {
                            prop.Description = "Kód služby " + selectedService;
                            prop.Hidden = true;
                            prop.ManagerHidden = true;
                        }

                        tbCode.Text = code;

                        // Same visibility rule as in LoadSettings: the code box for the first
                        // service, the key box for the other.
                        var codeIsVisible = getCodeIsVisible(selectedService);
                        tbCode.Visible = codeIsVisible;
                        lblCode.Visible = codeIsVisible;

                        tbKey.Visible = !codeIsVisible;
                        lblKey.Visible = !codeIsVisible;

                        var link = getLinkByService(selectedService);
                        linkService.Text = link;
                        LinkLabel.Link linkJoin = new LinkLabel.Link();
                        linkJoin.LinkData = link;
                        linkService.Links.Clear();
                        linkService.Links.Add(linkJoin);
                    }
                    finally {
                        EventsDisabled = false;
                    }

                    // Called outside the muted block, after EventsDisabled is false again.
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores whether live chat is enabled and enables or disables the service panel to match.
        /// </summary>
        private void chkLiveChatEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Runs before the EventsDisabled check, so the panel also follows the checkbox while
            // loading.
            pnlSetting.Enabled = chkLiveChatEnabled.Checked;

            try
            {
                if (!EventsDisabled)
                {
                    //zapsani jestli je live chat povolen
                    tag.SetTagValue("Enabled", chkLiveChatEnabled.Checked, true);
                    // Property description and hidden flags are set only the first time, while the
                    // description is empty.
                    LayoutModule.TagProperties prop = tag.GetTagProperty("Enabled");
                    if (prop != null && string.IsNullOrEmpty(prop.Description))
                    {
                        prop.Description = "Live chat povolen";
                        prop.Hidden = true;
                        prop.ManagerHidden = true;
                    }

                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        /// <summary>
        /// Only the background tint from validate is used here; the result is not checked.
        /// </summary>
        private void tbKey_Leave(object sender, EventArgs e)
        {
            validate();
        }

        /// <summary>
        /// An empty or whitespace-only key is tinted when live chat is on, for example "  " trims
        /// to empty and gives false; otherwise the normal window colour is restored and true is
        /// returned.
        /// </summary>
        private bool validate()
        {
            if (chkLiveChatEnabled.Checked)
            {
                if (tbKey.Text.Trim() == string.Empty)
                {
                    tbKey.BackColor = System.Drawing.Color.LightSalmon;
                    return false;
                }
                else
                {
                    tbKey.BackColor = System.Drawing.SystemColors.Window;
                    return true;
                }
            }
            else
            {
                tbKey.BackColor = System.Drawing.SystemColors.Window;
                return true;
            }
        }

        /// <summary>
        /// Stores the trimmed code under "&lt;service&gt;_Code" and then empties the key box.
        /// </summary>
        private void tbCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Muted so that emptying tbKey below does not fire its handler and write an
                    // empty key to the tag; the stored key value stays as it was.
                    EventsDisabled = true;
                    try
                    {
                        var selectedService = getServiceNameByComboIndex(cbLiveChatService.SelectedIndex);
                        //zapsani kodu
                        tag.SetTagValue(selectedService + "_Code", tbCode.Text.Trim(), true);
                        var prop = tag.GetTagProperty(selectedService + "_Code");
                        if (prop != null && string.IsNullOrEmpty(prop.Description))
                        {
                            prop.Description = "Kód služby " + selectedService;
                            prop.Hidden = true;
                            prop.ManagerHidden = true;
                        }
                        //vycistit klic
                        tbKey.Text = string.Empty;
                    }
                    finally {
                        // Restored in finally so that a failed tag write does not leave every
                        // handler muted.
                        EventsDisabled = false;
                    }
                    // Marks the page dirty once the code is stored.
                    ChangeData();
                }

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        #endregion

        /// <summary>
        /// Disposes designer components, then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the code box and its label start hidden, with the key box and label in
        /// the same spot, and the combo items must stay in the order used by getServiceComboIndex
        /// and getServiceNameByComboIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlSetting = new System.Windows.Forms.Panel();
            this.linkService = new System.Windows.Forms.LinkLabel();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.cbLiveChatService = new System.Windows.Forms.ComboBox();
            this.lblSelectService = new System.Windows.Forms.Label();
            this.lblExternalServiceNote = new System.Windows.Forms.Label();
            this.chkLiveChatEnabled = new System.Windows.Forms.CheckBox();
            this.txDescription = new System.Windows.Forms.RichTextBox();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.pnlSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.pnlSetting);
            this.pnlMain.Controls.Add(this.lblExternalServiceNote);
            this.pnlMain.Controls.Add(this.chkLiveChatEnabled);
            this.pnlMain.Location = new System.Drawing.Point(0, 54);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(593, 297);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlSetting
            // 
            this.pnlSetting.Controls.Add(this.lblCode);
            this.pnlSetting.Controls.Add(this.tbCode);
            this.pnlSetting.Controls.Add(this.linkService);
            this.pnlSetting.Controls.Add(this.tbKey);
            this.pnlSetting.Controls.Add(this.lblKey);
            this.pnlSetting.Controls.Add(this.cbLiveChatService);
            this.pnlSetting.Controls.Add(this.lblSelectService);
            this.pnlSetting.Location = new System.Drawing.Point(26, 54);
            this.pnlSetting.Name = "pnlSetting";
            this.pnlSetting.Size = new System.Drawing.Size(543, 226);
            this.pnlSetting.TabIndex = 7;
            // 
            // linkService
            // 
            this.linkService.AutoSize = true;
            this.linkService.Location = new System.Drawing.Point(245, 27);
            this.linkService.Name = "linkService";
            this.linkService.Size = new System.Drawing.Size(0, 13);
            this.linkService.TabIndex = 6;
            this.linkService.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkService_LinkClicked);
            // 
            // tbKey
            // 
            this.tbKey.Location = new System.Drawing.Point(11, 85);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(449, 20);
            this.tbKey.TabIndex = 5;
            this.tbKey.TextChanged += new System.EventHandler(this.tbKey_TextChanged);
            this.tbKey.Leave += new System.EventHandler(this.tbKey_Leave);
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(8, 69);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(29, 13);
            this.lblKey.TabIndex = 4;
            this.lblKey.Text = "Klíč:";
            // 
            // cbLiveChatService
            // 
            this.cbLiveChatService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLiveChatService.FormattingEnabled = true;
            this.cbLiveChatService.Items.AddRange(new object[] {
            "Zopim",
            "SmartSupp"});
            this.cbLiveChatService.Location = new System.Drawing.Point(11, 26);
            this.cbLiveChatService.Name = "cbLiveChatService";
            this.cbLiveChatService.Size = new System.Drawing.Size(195, 21);
            this.cbLiveChatService.TabIndex = 3;
            this.cbLiveChatService.SelectedIndexChanged += new System.EventHandler(this.cbLiveChatService_SelectedIndexChanged);
            // 
            // lblSelectService
            // 
            this.lblSelectService.AutoSize = true;
            this.lblSelectService.Location = new System.Drawing.Point(7, 6);
            this.lblSelectService.Name = "lblSelectService";
            this.lblSelectService.Size = new System.Drawing.Size(199, 13);
            this.lblSelectService.TabIndex = 2;
            this.lblSelectService.Text = "Zvolte službu, kterou si přejete využívat:";
            // 
            // lblExternalServiceNote
            // 
            this.lblExternalServiceNote.AutoSize = true;
            this.lblExternalServiceNote.Location = new System.Drawing.Point(307, 17);
            this.lblExternalServiceNote.Name = "lblExternalServiceNote";
            this.lblExternalServiceNote.Size = new System.Drawing.Size(179, 13);
            this.lblExternalServiceNote.TabIndex = 1;
            this.lblExternalServiceNote.Text = "Vyžaduje registraci na externí službě";
            // 
            // chkLiveChatEnabled
            // 
            this.chkLiveChatEnabled.AutoSize = true;
            this.chkLiveChatEnabled.Location = new System.Drawing.Point(17, 16);
            this.chkLiveChatEnabled.Name = "chkLiveChatEnabled";
            this.chkLiveChatEnabled.Size = new System.Drawing.Size(155, 17);
            this.chkLiveChatEnabled.TabIndex = 0;
            this.chkLiveChatEnabled.Text = "Zapnout použití Live Chatu";
            this.chkLiveChatEnabled.UseVisualStyleBackColor = true;
            this.chkLiveChatEnabled.CheckedChanged += new System.EventHandler(this.chkLiveChatEnabled_CheckedChanged);
            // 
            // txDescription
            // 
            this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.txDescription.Location = new System.Drawing.Point(0, 0);
            this.txDescription.Name = "txDescription";
            this.txDescription.ReadOnly = true;
            this.txDescription.Size = new System.Drawing.Size(594, 42);
            this.txDescription.TabIndex = 29;
            this.txDescription.TabStop = false;
            this.txDescription.Text = "";
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(11, 85);
            this.tbCode.Multiline = true;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(515, 138);
            this.tbCode.TabIndex = 7;
            this.tbCode.Visible = false;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(8, 69);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(29, 13);
            this.lblCode.TabIndex = 8;
            this.lblCode.Text = "Klíč:";
            this.lblCode.Visible = false;
            // 
            // LiveChatSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txDescription);
            this.Controls.Add(this.pnlMain);
            this.Name = "LiveChatSetting";
            this.Size = new System.Drawing.Size(594, 352);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlSetting.ResumeLayout(false);
            this.pnlSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
