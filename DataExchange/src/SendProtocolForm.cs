/*
 * Shows a dialog that collects an email address, a subject and a note, with captions taken from
 * LangManager, and keeps it open after OK until the address and subject pass a check. The
 * constructor builds the controls and then overwrites the designer captions. The Email, Subject
 * and Note properties give the trimmed text. The check runs in the FormClosing handler, because
 * btnOK carries DialogResult.OK and closes the form without any code in its click handler.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.DataExchange
{
    public partial class SendProtocolForm : Form
    {
        public SendProtocolForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it overwrites captions the designer set and
            // themes controls that must already exist.
            UpdateGui();
        }

        public string Email
        {
            get { return lEmail.Text.Trim(); }
        }
        public string Subject
        {
            get { return lSubject.Text.Trim(); }
        }
        public string Note
        {
            get { return lNote.Text.Trim(); }
        }
        private void UpdateGui()
        {
            this.avThinPanel1.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.SUBJECT_SENDING_PROTOCOL);
            this.lNote.LabelText = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.NOTE_SENDING_PROTOCOL);
            this.lSubject.LabelText = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.SUBJECT_EMAIL_IMPORTANT);
            this.lEmail.LabelText = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.NAME_EMAIL);
            // The subject box starts filled with a localized text, so the empty-subject check
            // passes unless the user clears it.
            this.lSubject.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.NOTE_IMPORTANT);
            this.btnOK.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.BTN_OK);
            this.btnCancel.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.BUTTON_CAPTION_CANCEL);

            ThemeColorManager.ThemeForm(this);
        }

        private void avThinPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {

        }

        private bool MailValidation(string mail)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(mail, @"\S+@\S+\.\S+");
        }

        private void SendProtocolForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is checked, so Cancel closes the form with no validation.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // The trimmed address is written back into the box, so the user sees the value
                // that was checked.
                lEmail.Text = lEmail.Text.Trim();
                e.Cancel = !MailValidation(lEmail.Text);

                if (!e.Cancel)
                    e.Cancel = lSubject.Text.Trim() == string.Empty;

                // The same ERROR_EMAIL message is shown whether the address or the empty subject
                // stopped the close, and the label stays visible on later tries.
                if (e.Cancel)
                {
                    lError.Visible = true;
                    lError.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString(LangID.ERROR_EMAIL);
                }
            }
        }

        private void lError_Click(object sender, EventArgs e)
        {

        }
    }
}
