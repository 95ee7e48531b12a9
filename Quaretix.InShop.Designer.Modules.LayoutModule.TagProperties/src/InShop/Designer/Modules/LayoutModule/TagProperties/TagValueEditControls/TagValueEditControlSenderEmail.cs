/*
 * Edits an email sender tag value, stored as one of three strings: "businessman", "Name <address>"
 * or a bare address. The TagProperty setter decides whether the businessman option is offered and
 * fills its label. After that, the TagValue getter and setter convert between the string and the
 * radio buttons and textboxes. TagProperty should be set before TagValue, because the setter reads
 * IsBusinessmanVisible from the property. The eventDisabled flag stops programmatic assignments
 * from clearing _IsDefault.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using System.Text.RegularExpressions;

using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    public class TagValueEditControlSenderEmail: UserControl, ITagValueEditControl
    {
        Quaretix.InShop.LayoutModule.TagProperties tagProperty;

        bool eventDisabled = false;
        bool _IsDefault = false;

        const string EmailPattern = @"^[a-zA-Z][\w\.-]*@[a-zA-Z0-9][\w\.-]*\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";

        private System.Windows.Forms.TextBox tbDisplayName;
        private RadioButton rbBusinessman;
        private RadioButton rbCustom;
        private Label lbBusinessmanEmail;
        private Label lblDisplayName;
        private Label lblEmail;
        private System.Windows.Forms.TextBox tbEmailAddress;
        private Label lblOptional;
        private Label lblSMTP;
        private Designer.Modules.LayoutModule.Profile.Controls.SMTPCombo smtpCombo1;

        private System.ComponentModel.IContainer components = null;

        public TagValueEditControlSenderEmail()
        {
            InitializeComponent();
            
            

            // Localization runs after InitializeComponent, so every child control exists when it
            // is localized.
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        public object TagValue
        {
            get
            {
                return getFullEmailAddress();
            }
            set
            {
                setFullEmailAddress((string) value);
            }
        }


        /// <summary>
        /// You should set the appropriate TagProperty instance first
        /// </summary>
        [Browsable(false)]
        public Quaretix.InShop.LayoutModule.TagProperties TagProperty
        {
            get
            {
                return this.tagProperty;
            }
            set
            {
                tagProperty = value;
                UpdateGUIData();
            }
        }

        private string getText(string key)
        {
            // Prefixes the key with the runtime type name, for example
            // "TagValueEditControlSenderEmail.address.unset".
            string globalKey = this.GetType().Name + "."+key;
            string result = InstanceInfo.Infrastructure.LanguageManager.GetString(globalKey);
            return result;
        }


        private void UpdateGUIData()
        {
            // The SMTP combo gets its infrastructure here, so it has none until TagProperty is
            // set.
            smtpCombo1.Infrastructure = InstanceInfo.Infrastructure;
            bool businessmanVisible = IsBusinessmanVisible;
            
            rbBusinessman.Visible = businessmanVisible;
            rbCustom.Visible = businessmanVisible;
            lbBusinessmanEmail.Visible = businessmanVisible;

            // When the businessman choice is hidden, the custom option is forced, so the getter
            // never returns "businessman" in that state.
            if (!businessmanVisible)
            {
                rbCustom.Checked = true;
            }
            else
            {
                lbBusinessmanEmail.Text = getMainBusinessmanEmail();

                if (string.IsNullOrEmpty(lbBusinessmanEmail.Text))
                    lbBusinessmanEmail.Text = getText("address.unset");
            }
        }

        private void tbValue_Leave(object sender, EventArgs e)
        {
            tbDisplayName.Text = tbDisplayName.Text.Trim();
        }

        #region ITagValueEditControl Members

        public bool IsDefault
        {
            get { 
                return _IsDefault;
            }
        }


        public bool IsBusinessmanVisible
        {
            get
            {
                return getIsBusinessmanVisible();
            }
        }

        public void SetDefault()
        {
            _IsDefault = true;
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
        }

        #endregion

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            // Runs for both textboxes and for programmatic changes too, keeping the SMTP combo's
            // sender in step with the trimmed address field even while eventDisabled is set.
            smtpCombo1.Sender = tbEmailAddress.Text.Trim();
            
            if (!eventDisabled)
                _IsDefault = false;
        }

        private string getFullEmailAddress()
        {
            string result = string.Empty;

            if (rbCustom.Checked)
            {
                string name = tbDisplayName.Text.Trim();
                if (!string.IsNullOrEmpty(name))
                {
                    result = name + " <";
                    result += tbEmailAddress.Text.Trim() + ">";
                }
                else
                    result = tbEmailAddress.Text.Trim();
            }
            else
                result = @"businessman";

            return result;
        }

        private void setFullEmailAddress(string value)
        {
            eventDisabled = true;

            try
            {
                //obchodník
                if ((this.IsBusinessmanVisible) && ((string.IsNullOrEmpty(value)) || (value == @"businessman")))
                    rbBusinessman.Checked = true;
                else
                {
                    string name = string.Empty;
                    string email = value;

                    rbCustom.Checked = true;

                    if (value != null && value.Contains("<"))
                    {
                        email = splitAddressName(value, out name);
                    }

                    tbDisplayName.Text = name;
                    tbEmailAddress.Text = email;
                }

                // Called directly because CheckedChanged does not fire when Checked keeps its
                // value, so the enabled state of the fields might otherwise not match the selected
                // option.
                rbCustom_CheckedChanged(rbCustom, EventArgs.Empty);
            }
            finally
            {
                // The finally block restores the flag even if parsing throws.
                eventDisabled = false;
            }
        }

        private string splitAddressName(string emailAddress, out string displayName)
        {
            displayName = null;

            if( emailAddress == null)
                return null;

            emailAddress = emailAddress.Trim();

            if (emailAddress.Contains("<"))
            {
                int startIndex = emailAddress.IndexOf('<');
                if (startIndex >= 0)
                {
                    int endIndex = emailAddress.IndexOf('>', startIndex + 1);

                    displayName = emailAddress.Substring(0, startIndex).Trim();

                    int substrLength = endIndex - startIndex - 1;
                    string mailAddress = string.Empty;

                    if (substrLength > 0)
                        mailAddress = emailAddress.Substring(startIndex + 1, substrLength).Trim();
                    else
                        mailAddress = emailAddress.Substring(startIndex + 1).Trim();

                    return mailAddress;
                }
                else
                    return emailAddress;
            }
            else
                return emailAddress;
        }

        private bool ValidEmail(string email)
        {
            if (!String.IsNullOrEmpty(email))
            {
                try
                {
                    if (Regex.IsMatch(email.Trim(), EmailPattern))
                        return true;
                    else
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
                return false;
        }

        private void rbCustom_CheckedChanged(object sender, EventArgs e)
        {
            bool c = rbCustom.Checked;

            lblDisplayName.Enabled = c;
            lblEmail.Enabled = c;

            tbDisplayName.Enabled = c;
            tbEmailAddress.Enabled = c;

            smtpCombo1.Enabled = c;
            lblSMTP.Enabled = c;

            if (!eventDisabled)
            {
                _IsDefault = false;
            }
        }

        private void tbEmailAddress_Leave(object sender, EventArgs e)
        {
            tbEmailAddress.Text = tbEmailAddress.Text.Trim();
        }

        /// <summary>
        /// The comparison ignores case, using ToUpper on both the property name and the tag name.
        /// </summary>
        private bool getIsMainSenderAddress()
        {
            //Pokud tento prop reprezentuje SenderAddress v MailBasic, pak se nezobrazuje vychozi adresa obchodnika
            if (tagProperty == null)
                return false;

            if ((tagProperty.Name.ToUpper() == "SENDERADDRESS") && (tagProperty.Tag.Name.ToUpper() == "MAILBASIC"))
                return true;
            else
                return false;
        }

        private bool getIsBusinessmanVisible()
        {
            if (getIsMainSenderAddress())
                return false;

            if (tagProperty != null)
            {
                // The businessman choice is offered only when the property's default string is
                // exactly "businessman" and the property is not the MailBasic sender address
                // itself.
                if (tagProperty.StrDefaultValue == @"businessman")
                    return true;
            }
            return false;
        }

        private string getMainBusinessmanEmail()
        {
            Tag mailBasic = InstanceInfo.LayoutModule.GetTag("MailBasic");
            // The businessman address is MailBasic's current SenderAddress value as a string, or
            // empty when that value is null.
            object mainSenderAddress = mailBasic.GetTagValue("SenderAddress");
            if (mainSenderAddress != null)
            {
                string result = mainSenderAddress.ToString();
                return result;
            }
            else
                return string.Empty;
        }



        /// <summary> 
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbDisplayName = new System.Windows.Forms.TextBox();
            this.rbBusinessman = new System.Windows.Forms.RadioButton();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.lbBusinessmanEmail = new System.Windows.Forms.Label();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmailAddress = new System.Windows.Forms.TextBox();
            this.lblOptional = new System.Windows.Forms.Label();
            this.lblSMTP = new System.Windows.Forms.Label();
            this.smtpCombo1 = new Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls.SMTPCombo();
            this.SuspendLayout();
            // 
            // tbDisplayName
            // 
            this.tbDisplayName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDisplayName.Location = new System.Drawing.Point(125, 72);
            this.tbDisplayName.Name = "tbDisplayName";
            this.tbDisplayName.Size = new System.Drawing.Size(242, 21);
            this.tbDisplayName.TabIndex = 0;
            this.tbDisplayName.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            this.tbDisplayName.Leave += new System.EventHandler(this.tbValue_Leave);
            // 
            // rbBusinessman
            // 
            this.rbBusinessman.AutoSize = true;
            this.rbBusinessman.Location = new System.Drawing.Point(10, 13);
            this.rbBusinessman.Name = "rbBusinessman";
            this.rbBusinessman.Size = new System.Drawing.Size(154, 17);
            this.rbBusinessman.TabIndex = 1;
            this.rbBusinessman.TabStop = true;
            this.rbBusinessman.Text = "Výchozí adresa obchodníka";
            this.rbBusinessman.UseVisualStyleBackColor = true;
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(10, 52);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(44, 17);
            this.rbCustom.TabIndex = 1;
            this.rbCustom.TabStop = true;
            this.rbCustom.Text = "Jiná";
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
            // 
            // lbBusinessmanEmail
            // 
            this.lbBusinessmanEmail.AutoSize = true;
            this.lbBusinessmanEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbBusinessmanEmail.Location = new System.Drawing.Point(125, 33);
            this.lbBusinessmanEmail.Name = "lbBusinessmanEmail";
            this.lbBusinessmanEmail.Size = new System.Drawing.Size(78, 13);
            this.lbBusinessmanEmail.TabIndex = 2;
            this.lbBusinessmanEmail.Text = "(nenastaveno)";
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Location = new System.Drawing.Point(25, 77);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new System.Drawing.Size(94, 13);
            this.lblDisplayName.TabIndex = 3;
            this.lblDisplayName.Text = "Zobrazené jméno:";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(26, 103);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(89, 13);
            this.lblEmail.TabIndex = 5;
            this.lblEmail.Text = "Emailová adresa:";
            // 
            // tbEmailAddress
            // 
            this.tbEmailAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmailAddress.Location = new System.Drawing.Point(126, 100);
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new System.Drawing.Size(242, 21);
            this.tbEmailAddress.TabIndex = 4;
            this.tbEmailAddress.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            this.tbEmailAddress.Leave += new System.EventHandler(this.tbEmailAddress_Leave);
            // 
            // lblOptional
            // 
            this.lblOptional.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOptional.AutoSize = true;
            this.lblOptional.Location = new System.Drawing.Point(368, 76);
            this.lblOptional.Name = "lblOptional";
            this.lblOptional.Size = new System.Drawing.Size(65, 13);
            this.lblOptional.TabIndex = 11;
            this.lblOptional.Text = "(nepovinné)";
            // 
            // lblSMTP
            // 
            this.lblSMTP.AutoSize = true;
            this.lblSMTP.Location = new System.Drawing.Point(25, 127);
            this.lblSMTP.Name = "lblSMTP";
            this.lblSMTP.Size = new System.Drawing.Size(61, 13);
            this.lblSMTP.TabIndex = 5;
            this.lblSMTP.Text = "SMTP účet:";
            // 
            // smtpCombo1
            // 
            this.smtpCombo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.smtpCombo1.Infrastructure = null;
            this.smtpCombo1.Location = new System.Drawing.Point(125, 128);
            this.smtpCombo1.Name = "smtpCombo1";
            this.smtpCombo1.Sender = null;
            this.smtpCombo1.Size = new System.Drawing.Size(308, 25);
            this.smtpCombo1.TabIndex = 12;
            // 
            // TagValueEditControlSenderEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.smtpCombo1);
            this.Controls.Add(this.lblOptional);
            this.Controls.Add(this.lblSMTP);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.tbEmailAddress);
            this.Controls.Add(this.lblDisplayName);
            this.Controls.Add(this.lbBusinessmanEmail);
            this.Controls.Add(this.rbCustom);
            this.Controls.Add(this.rbBusinessman);
            this.Controls.Add(this.tbDisplayName);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlSenderEmail";
            this.Size = new System.Drawing.Size(444, 156);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
