/*
 * Lets the user edit product-discussion settings for a forum, using a forum object and a group of
 * layout-module tags. UpdateGui must run before UpdateGuiData. UpdateGui fills the captions and
 * the three email-format items. UpdateGuiData loads the tag groups and calls loadValues, which
 * sets cbDiscEmailFormat.SelectedIndex; on an empty list that throws. loadValues raises the
 * disableEvents flag while it copies stored values into the controls. Once it clears the flag,
 * each control's handler writes the user's change into a tag value or forum property and calls
 * DataChanged. Save then persists the forum and the tag groups.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{


    public partial class DiscControl : UserControl
    {


        /// <summary>
        /// The forum being edited: its profile membership, its AnswerOnlyAdmin flag and the name of
        /// its tag groups. UpdateGuiData hides the whole control while this is null.
        /// </summary>
        private Quaretix.InShop.Modules.Discussions.Forum _Forum;
        /// <summary>
        /// Raised by tgc_SaveTextEvent after the hosted text group asks to save.
        /// </summary>
        public event DiscControl.SaveTextEventHandler SaveTextEvent;
        private int _EnabledTextID = 3136;
        private bool _ReplyGroupEnabled = true;
        /// <summary>
        /// Name of the tag holding report-mail settings. If loadValues finds no such tag, it
        /// disables gbDiscEmail.
        /// </summary>
        private string _TagEmail = "DiscussionEmailReport";
        /// <summary>
        /// Name of the tag holding one boolean per required or shown input field. If it is missing,
        /// gbDiscCheck is disabled.
        /// </summary>
        private string _TagInputFields = "ObligedEntriesForDiscussion";
        /// <summary>
        /// Name of the tag holding AccessType and CaptchaEnabled. If it is missing, the show-type
        /// group and the captcha box are disabled.
        /// </summary>
        private string _TagRights = "Disc_Settings";
        /// <summary>
        /// Passed whole to TextGroupControl. An empty value leaves the texts tab without a text
        /// editor.
        /// </summary>
        private string _TextGroupID = "Discussions_Texts,Disc_MailReplyGroup,Disc_MailReportGroup,";
        private bool _readOnly = false;
        /// <summary>
        /// Tag groups named by the forum, set in UpdateGuiData. While it stays null the settings
        /// panel is hidden, so the handlers that read it cannot be reached from that panel.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagGroups tagGroups = null;
        /// <summary>
        /// True only inside loadValues. It makes the handlers skip writing back values that were
        /// just loaded and skip flagging data as changed. Lines placed before the check, such as
        /// the dependent Enabled updates, still run during loading.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// Builds the child controls only. Captions come from UpdateGui and values from
        /// UpdateGuiData.
        /// </summary>
        public DiscControl()
        {
            InitializeComponent();
        }

        public delegate void SaveTextEventHandler(object sender);



        public int EnabledTextID
        {
            get
            {
                return _EnabledTextID;
            }
            set
            {
                _EnabledTextID = value;
            }
        }




        /// <summary>
        /// Read by UpdateGui to show or hide the reply group box.
        /// </summary>
        public bool ReplyGroupEnabled
        {
            get
            {
                return _ReplyGroupEnabled;
            }
            set
            {
                _ReplyGroupEnabled = value;
            }
        }


        public string TagEmail
        {
            get
            {
                return _TagEmail;
            }
            set
            {
                _TagEmail = value;
            }
        }

        public string TagInputFields
        {
            get
            {
                return _TagInputFields;
            }
            set
            {
                _TagInputFields = value;
            }
        }

        public string TagRights
        {
            get
            {
                return _TagRights;
            }
            set
            {
                _TagRights = value;
            }
        }

        public string TextGroupID
        {
            get
            {
                return _TextGroupID;
            }
            set
            {
                _TextGroupID = value;
            }
        }

        public Quaretix.InShop.Modules.Discussions.Forum Forum
        {
            get
            {
                return _Forum;
            }
            set
            {
                _Forum = value;
            }
        }


        /// <summary>
        /// Read by UpdateGui to lock the editors, by UpdateGuiData to pass on to the text group,
        /// and by the text-group handlers to skip saving and change flags.
        /// </summary>
        public bool  ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
            }
        }

        /// <summary>
        /// Copies the forum state and three tags into the controls. Each tag is optional, and its
        /// group is disabled when absent. The finally block clears disableEvents even when a cast
        /// on a stored value throws.
        /// </summary>
        private void loadValues(Quaretix.InShop.LayoutModule.LayoutModule layoutModule)
        {
            disableEvents = true;
            try
            {
                // The basic mail tag supplies fallback addresses for email fields whose own value
                // is empty.
                Quaretix.InShop.LayoutModule.Tag mailBasicTag = layoutModule.GetTag("MailBasic");

                string mailBasicTagRecipientAddress = (string)mailBasicTag.GetTagValue("RecipientAddress");
                string mailBasicTagSenderAddress = (string)mailBasicTag.GetTagValue("SenderAddress");

                // Changing Checked here raises chbDiscEnabled_CheckedChanged. That handler updates
                // tcSettings.Enabled before its disableEvents check, so loading this value also
                // enables or disables the tabs.
                chbDiscEnabled.Checked = _Forum.ForumInProfileCollection.ForumIsDefinedForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);



                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagRights);
                if (tag == null)
                {
                    gbDiscShowType.Enabled = false;
                    chbDiscCaptcha.Enabled = false;
                }
                else
                {
                    gbDiscShowType.Enabled = true;
                    chbDiscCaptcha.Enabled = true;

                    // Lowercasing makes the match case-insensitive: a stored "WriteLogin" selects
                    // rbDiscWriteLogin. Any unknown value selects rbDiscShowAll.
                    switch (((string)tag.GetTagValue("AccessType")).ToLower())
                    {
                        case "writeall":
                            rbDiscShowAll.Checked = true;
                            break;
                        case "writelogin":
                            rbDiscWriteLogin.Checked = true;
                            break;
                        case "showlogin":
                            rbDiscShowLogin.Checked = true;
                            break;
                        default:
                            rbDiscShowAll.Checked = true;
                            break;

                    }

                    // Unboxing cast, so the stored value must be a bool.
                    chbDiscCaptcha.Checked = (bool)tag.GetTagValue("CaptchaEnabled");



                }

                // Both buttons are set explicitly, so neither is left checked from an earlier
                // load.
                rbDiscReplyAdmin.Checked = _Forum.AnswerOnlyAdmin;
                rbDiscReplyAll.Checked = !_Forum.AnswerOnlyAdmin;



                tag = tagGroups.Tags.FindTag(_TagEmail);
                if (tag == null)
                {
                    gbDiscEmail.Enabled = false;
                }
                else
                {
                    gbDiscEmail.Enabled = true;
                    chbDiscSendEnabled.Checked = (bool)tag.GetTagValue("SendReportsToAdmin");


                    // For example, an empty stored RecipientAddress displays the basic mail
                    // recipient instead. Events are suppressed here, so that fallback reaches the
                    // tag only if the user later edits the field.
                    leDiscRecEmail.Text = (string)tag.GetTagValue("RecipientAddress");
                    if (string.IsNullOrEmpty(leDiscRecEmail.Text)) leDiscRecEmail.Text = mailBasicTagRecipientAddress;
                    leDiscAdminEmail.Text = (string)tag.GetTagValue("AdminAddress");
                    if (string.IsNullOrEmpty(leDiscAdminEmail.Text)) leDiscAdminEmail.Text = mailBasicTagRecipientAddress;
                    leDiscSenderEmail.Text = (string)tag.GetTagValue("SenderAddress");
                    if (string.IsNullOrEmpty(leDiscSenderEmail.Text)) leDiscSenderEmail.Text = mailBasicTagSenderAddress;

                    // This match is case-sensitive, unlike AccessType. Indexes 0, 1 and 2 must
                    // match the order UpdateGui adds the items in. An unknown or null value
                    // selects index 0, which stands for html.
                    switch ((string)tag.GetTagValue("MailFormat"))
                    {
                        case "html":
                            cbDiscEmailFormat.SelectedIndex = 0;
                            break;
                        case "text":
                            cbDiscEmailFormat.SelectedIndex = 1;
                            break;
                        case "alternateview":
                            cbDiscEmailFormat.SelectedIndex = 2;
                            break;
                        default:
                            cbDiscEmailFormat.SelectedIndex = 0;
                            break;
                    }
                }


                // Each key below is unboxed as bool and uses the same name the matching handler
                // writes.
                tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag == null)
                {
                    gbDiscCheck.Enabled = false;
                }
                else
                {
                    gbDiscCheck.Enabled = true;
                    chbDiscName.Checked = (bool)tag.GetTagValue("Name");
                    chbDiscSubject.Checked = (bool)tag.GetTagValue("Subject");
                    chbDiscEmail.Checked = (bool)tag.GetTagValue("Email");
                    chbDiscBody.Checked = (bool)tag.GetTagValue("Body");
                    chbDiscWWW.Checked = (bool)tag.GetTagValue("WWW");
                    chbDiscValidWW.Checked = (bool)tag.GetTagValue("ValidWWW");
                    chbDiscValidEmail.Checked = (bool)tag.GetTagValue("ValidEmail");
                    chbDiscField1.Checked = (bool)tag.GetTagValue("Field1Enabled");
                    chbDiscField2.Checked = (bool)tag.GetTagValue("Field2Enabled");
                }
            }
            finally
            {
                disableEvents = false;
            }
        }


        /// <summary>
        /// Hides the control when there is no forum. Otherwise it loads the forum's tag groups,
        /// fills the controls and rebuilds the texts tab.
        /// </summary>
        internal void UpdateGuiData(Quaretix.InShop.LayoutModule.LayoutModule layoutModule)
        {
            if (_Forum != null)
            {
                Visible = true;
                


                if (!string.IsNullOrEmpty(_Forum.TagGroups))
                {
                    try
                    {
                        // A failed lookup is swallowed, so tagGroups keeps its previous value,
                        // which is null on the first call.
                        tagGroups = layoutModule.GetTagGroups(_Forum.TagGroups);
                    }
                    catch
                    {
                    }
                }


                // Without tag groups, loading and the texts tab are skipped. The enable checkbox
                // and tab control stay visible.
                if (tagGroups == null)
                {
                    pDiscSettings.Visible = false;
                    return;
                }
                else pDiscSettings.Visible = true;



                // Needs tagGroups to be non-null and the email-format items already added by
                // UpdateGui.
                loadValues(layoutModule);

                if (!string.IsNullOrEmpty(this.TextGroupID))
                {
                    // A new text editor is created on each call. Clearing tpTexts first keeps only
                    // one hosted there.
                    TextGroupControl tgc = new TextGroupControl(this.TextGroupID);
                    tgc.Dock = DockStyle.None;
                    tpTexts.Controls.Clear();
                    tgc.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(tgc_DataChangedEvent);
                    tgc.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(tgc_SaveTextEvent);
                    tpTexts.Controls.Add(tgc);
                    tgc.Dock = DockStyle.Fill;
                    tgc.ReadOnly = this.ReadOnly;
                }

            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// A save request from the text editor saves this control's data only when editable. The
        /// event is then passed on to this control's own subscribers.
        /// </summary>
        private void tgc_SaveTextEvent(object sender)
        {
            if (!this.ReadOnly) Save();
            this.SaveTextEvent(sender);
        }

        /// <summary>
        /// Edits in the text editor are flagged as changes only when the control is editable.
        /// </summary>
        private void tgc_DataChangedEvent(object sender)
        {
            if (!this.ReadOnly) DataChanged();
        }


        /// <summary>
        /// Sets every caption from the language manager by numeric ID. It shows or hides the reply
        /// group and rebuilds the email-format list. When ReadOnly is set, it locks the editors.
        /// </summary>
        internal void UpdateGui()
        {
            this.chbDiscEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3135);
            this.gbDiscShowType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3136); //Zobrazení a psaní příspěvků
            this.rbDiscShowAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3137); //Zobrazavat všem zákazníkům
            this.rbDiscWriteLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3138); // Zobrazovat všem, psát až po přihlášení
            this.rbDiscShowLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3139); //Zobrazovat jen registrovaným
            this.gbDiscReply.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3140); // Možnost odpovídat na diskuzní příspěvky
            this.rbDiscReplyAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3141);//Bez omezení
            this.rbDiscReplyAdmin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3142); // Jen adminitrátor
            this.gbDiscEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3143); // Emalová komunikace
            this.chbDiscSendEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3144);
            this.leDiscRecEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3145); // Na adresu
            this.leDiscAdminEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3146); // Email administrátora
            this.leDiscSenderEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3147); //Odesílat z adresy
            this.gbDiscCheck.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3148); // Kontrola vstupních údajů
            this.chbDiscCaptcha.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3149); //Zapnout antispamovou kontrolu (captcha)
            this.chbDiscName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3150); //Vyžadovat vyplněné jméno přihlášeného
            this.chbDiscSubject.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3151); //Vyžadovat předmět příspěvku
            this.chbDiscBody.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3152); //Vyžadovat příspěvek
            this.chbDiscEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3153); //Vyžadovat email
            this.chbDiscValidEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3154); //Kontrolovat validitu emailu
            this.chbDiscWWW.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3155); //Vyžadovat WWW adresu
            this.chbDiscValidWW.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3156); //Kontrolovat validitu adresy
            this.chbDiscField1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3157); //Zobrazovat další pole 1
            this.chbDiscField2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3159); //Zobrazovat další pole 2
            
            this.tpTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3248); // Texty
            this.tpConfiguration.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3247); // Konfigurace

            gbDiscReply.Visible = this.ReplyGroupEnabled;
            lFormatEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3163);
            // Clearing first keeps exactly three items on repeated calls. loadValues and
            // cbDiscEmailFormat_SelectedIndexChanged both index into them as html, text and
            // alternateview.
            cbDiscEmailFormat.Items.Clear();
            cbDiscEmailFormat.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3161));
            cbDiscEmailFormat.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3162));
            cbDiscEmailFormat.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3164));
            // Disabling the panel disables all four group boxes inside it. The texts tab is
            // covered separately through the text editor's ReadOnly.
            if (ReadOnly)
            {
                chbDiscEnabled.Enabled = false;
                pDiscSettings.Enabled = false;
            }
        }



        /// <summary>
        /// Persists the forum and the tag groups, each only if it has been set.
        /// </summary>
        internal void Save()
        {
            if (_Forum != null) _Forum.Save(true);
            if (tagGroups != null) tagGroups.Save(true);
        }



        /// <summary>
        /// Shared by all three access-type buttons. Checking one button also raises CheckedChanged
        /// on the button it unchecks, so this runs twice. Each run writes whichever button is
        /// currently checked, so the stored value ends the same. The change is flagged only when
        /// the rights tag exists.
        /// </summary>
        private void rbDiscShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagRights);
                if (tag != null)
                {
                    if (rbDiscShowAll.Checked) tag.SetTagValue("AccessType", "writeall");
                    if (rbDiscWriteLogin.Checked) tag.SetTagValue("AccessType", "writelogin");
                    if (rbDiscShowLogin.Checked) tag.SetTagValue("AccessType", "showlogin");
                    DataChanged();
                }
            }
        }

        /// <summary>
        /// Flags a change even when the rights tag is missing; the value is then only held by the
        /// checkbox.
        /// </summary>
        private void chbDiscCaptcha_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagRights);
                if (tag != null) tag.SetTagValue("CaptchaEnabled", chbDiscCaptcha.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// This and the following checkbox handlers follow one pattern. Each writes a single
        /// boolean key in the input-fields tag under the name loadValues reads, then flags a
        /// change.
        /// </summary>
        private void chbDiscName_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("Name", chbDiscName.Checked);
                DataChanged();
            }
        }

        private void chbDiscSubject_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("Subject", chbDiscSubject.Checked);
                DataChanged();
            }
        }

        private void chbDiscBody_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("Body", chbDiscBody.Checked);
                DataChanged();
            }
        }

        private void chbDiscEmail_CheckedChanged(object sender, EventArgs e)
        {
            // The valid-email option can be used only while email is required. Its own checked
            // state is kept when it is disabled.
            chbDiscValidEmail.Enabled = chbDiscEmail.Checked;
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("Email", chbDiscEmail.Checked);
                DataChanged();
            }
        }

        private void chbDiscWWW_CheckedChanged(object sender, EventArgs e)
        {
            // Same dependency for the web address and its validity check.
            chbDiscValidWW.Enabled = chbDiscWWW.Checked;
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("WWW", chbDiscWWW.Checked);
                DataChanged();
            }
        }

        private void chbDiscField1_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("Field1Enabled", chbDiscField1.Checked);
                DataChanged();
            }
        }

        private void chbDiscField2_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("Field2Enabled", chbDiscField2.Checked);
                DataChanged();
            }
        }

        private void chbDiscValidEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("ValidEmail", chbDiscValidEmail.Checked);
                DataChanged();
            }
        }

        private void chbDiscValidWW_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagInputFields);
                if (tag != null) tag.SetTagValue("ValidWWW", chbDiscValidWW.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// The recipient field is editable only while admin reports are sent. This runs during
        /// loading as well.
        /// </summary>
        private void chbDiscSendEnabled_CheckedChanged(object sender, EventArgs e)
        {
            leDiscRecEmail.Enabled = chbDiscSendEnabled.Checked;
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagEmail);
                if (tag != null) tag.SetTagValue("SendReportsToAdmin", chbDiscSendEnabled.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// Stored trimmed, so typing " x " stores "x". The next load shows the trimmed value.
        /// </summary>
        private void leDiscRecEmail_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagEmail);
                if (tag != null) tag.SetTagValue("RecipientAddress", leDiscRecEmail.Text.Trim());
                DataChanged();
            }
        }

        private void leDiscAdminEmail_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagEmail);
                if (tag != null) tag.SetTagValue("AdminAddress", leDiscAdminEmail.Text.Trim());
                DataChanged();
            }
        }

        private void leDiscSenderEmail_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagEmail);
                if (tag != null) tag.SetTagValue("SenderAddress", leDiscSenderEmail.Text.Trim());
                DataChanged();
            }
        }

        /// <summary>
        /// Maps the selected index back to the stored string, in the reverse of loadValues. Index
        /// -1 matches no case, so nothing is written, but a change is still flagged.
        /// </summary>
        private void cbDiscEmailFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                Quaretix.InShop.LayoutModule.Tag tag = tagGroups.Tags.FindTag(_TagEmail);
                switch (cbDiscEmailFormat.SelectedIndex)
                {
                    case 0:
                        tag.SetTagValue("MailFormat", "html");
                        break;
                    case 1:
                        tag.SetTagValue("MailFormat", "text");
                        break;
                    case 2:
                        tag.SetTagValue("MailFormat", "alternateview");
                        break;
                }
                DataChanged();
            }
        }

        /// <summary>
        /// Shared by both reply buttons, so one user click runs it for the unchecked button and
        /// then the checked one. The flag always ends matching the checked button.
        /// </summary>
        private void rbDiscReplyAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                if (rbDiscReplyAdmin.Checked) _Forum.AnswerOnlyAdmin = true;
                if (rbDiscReplyAll.Checked) Forum.AnswerOnlyAdmin = false;

                DataChanged();
            }
        }


        /// <summary>
        /// Every edit path funnels through this single application-wide change notification.
        /// </summary>
        public void DataChanged()
        {
            InstanceInfo.Instance.DataChanged();
        }

        /// <summary>
        /// tcSettings follows the checkbox even while events are suppressed. The active profile is
        /// added only if missing and removed only if present. Checking the box when the forum is
        /// already defined for the profile therefore changes no data but still flags a change.
        /// </summary>
        private void chbDiscEnabled_CheckedChanged(object sender, EventArgs e)
        {
            tcSettings.Enabled = chbDiscEnabled.Checked;
            if (!disableEvents)
            {
                if (chbDiscEnabled.Checked && !_Forum.ForumInProfileCollection.ForumIsDefinedForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey))
                {
                    _Forum.AddProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile);
                }
                else
                {
                    if (!chbDiscEnabled.Checked && _Forum.ForumInProfileCollection.ForumIsDefinedForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey))
                    {
                        // FindForProfile can return -1, so removal runs only for a found index.
                        int arrayIndex = _Forum.ForumInProfileCollection.FindForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                        if (arrayIndex > -1) _Forum.ForumInProfileCollection.Remove(arrayIndex);
                    }
                }
                DataChanged();
            }

        }

        private void linkLblWebAdmin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowAdministration();
        }

        /// <summary>
        /// Builds the shop's web administration address from the configured server and opens it
        /// through a new process. The first open form shows a wait cursor meanwhile. The outer
        /// finally restores that cursor on every path, including the early returns.
        /// </summary>
        private void ShowAdministration()
        {
            try
            {
                try
                {
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();

                    Application.OpenForms[0].Cursor =  Cursors.WaitCursor;

                    #region "Browse Administration"

                    string url = InstanceInfo.Infrastructure.ShopInfo.WWWServer;

                    // An empty server setting shows an error dialog and stops. The finally block
                    // still resets the cursor.
                    if (url == "")
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    try
                    {
                        if (!url.StartsWith("http"))
                        {
                            string protocol = "http:";
                            if (InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled) protocol = "https:";

                            url = protocol + "//" + url;
                        }

                        proc.StartInfo.FileName = url + "/inshop/admin/default.aspx";
                        proc.Start();
                    }
                    catch (Exception)
                    {
                        // The message is formatted with the full path that failed to open.
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2534), proc.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    #endregion
                }
                catch (Exception)
                {

                }
            }
            finally
            {
                // Runs after both early returns and after any swallowed exception.
                Application.OpenForms[0].Cursor = Cursors.Default;
            }
        }
    }





}
