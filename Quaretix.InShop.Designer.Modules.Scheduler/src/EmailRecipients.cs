/*
 * Dialog for setting the error-message recipient, the sender and the summary-report recipient used
 * by scheduled tasks. The constructor fills the three boxes from a ScheduledTaskSettings object.
 * It falls back to a default sender, and to the error recipient for reports. Each box is validated
 * when it loses focus and again on OK: its text is split into addresses and each address is
 * checked. The box is then rewritten with valid addresses first and invalid ones last, and the
 * invalid tail is selected and the box tinted. The texts are stored and saved, and the form
 * closed, only when every required box passes.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// V tomto dialogu lze nastavit emailové adresu pro odesilatele a 
    /// příjemce email zpráv.
    /// </summary>
    public partial class EmailRecipients
    {
        #region private members

        private ScheduledTaskSettings _Setting = new ScheduledTaskSettings();
        
        #endregion

        #region init

        public EmailRecipients()
        {
            InitializeComponent();
            // Captions can be replaced only after InitializeComponent has created the labels and
            // buttons. getText falls back to the built-in Czech text when there is no language
            // manager or no translated key.
            UpdateGUI();
            // Reading a setting may throw; the exception is swallowed and the box keeps its
            // previous text, which for the recipient is empty.
            try
            {
                tbRecipient.Text = _Setting.Email_recipient;
            }
            catch { }

            // Default sender, kept when the stored sender is empty or reading it throws.
            tbSender.Text = "no_reply@mailer.example";
            try
            {
                tbSender.Text = _Setting.Email_sender;
                if (string.IsNullOrEmpty(tbSender.Text))
                    tbSender.Text = "no_reply@mailer.example";

            }
            catch { }

            // The summary-report recipient defaults to the error recipient already placed in
            // tbRecipient, so this must follow that assignment.
            tbReportRecipient.Text = tbRecipient.Text;
            try
            {
                tbReportRecipient.Text = _Setting.Report_recipient;

                if (string.IsNullOrEmpty(tbReportRecipient.Text))
                    tbReportRecipient.Text = tbRecipient.Text;

            }
            catch { }
        }

        #region localization

        /// <summary>
        /// Updates captions.
        /// </summary>
        private void UpdateGUI()
        {
            lbRecipient.Text = getText("captionRecipient", "&Příjemce chybových zpráv");
            lbSender.Text = getText("captionSender", "&Odesílatel zpráv");
            lbReportRecipient.Text = getText("captionReportRecipient", "Příjemce &souhrnných zpráv (je-li odlišný od příjemce chyb)");
            this.Text = getText("WindowCaption", "Nastavení emailových adres pro zasílání zpráv");
            btnCancel.Text = getText("btnCancel", "Zrušit");
            btnSave.Text = getText("btnSave", "OK");
        }

        #endregion


        #endregion

        #region method btnCancel_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region validation

        /// <summary>
        /// Outcome of splitting one box's text: valid and invalid addresses in input order, plus
        /// Result, which stays false until IsValidEmailAddress sets it. The join methods treat null
        /// or empty lists as nothing and separate addresses with "; ".
        /// </summary>
        private class EmailValidityResult
        {
            public List<string> ValidEmails;
            public List<string> InvalidEmails;
            public string JoinAllEmails()
            {
                string s = string.Empty;

                if (ValidEmails != null && ValidEmails.Count > 0)
                {
                    s = string.Join("; ", ValidEmails.ToArray());
                }
                if (InvalidEmails != null && InvalidEmails.Count > 0)
                {
                    // The separator is added only after valid addresses, so invalid ones always
                    // form the tail of the text; checkBoxValidity relies on that to select them.
                    if (!string.IsNullOrEmpty(s)) s += "; ";
                    s += string.Join("; ", InvalidEmails.ToArray());
                }

                return s;
            }
            public string JoinInvalidEmails()
            {
                if (InvalidEmails != null && InvalidEmails.Count > 0)
                {
                    return string.Join("; ", InvalidEmails.ToArray());
                }
                else return string.Empty;
            }
            public string JoinValidEmails()
            {
                if (ValidEmails != null && ValidEmails.Count > 0)
                {
                    return string.Join("; ", ValidEmails.ToArray());
                }
                else return string.Empty;
            }
            public bool Result = false;
        }

        /// <summary>
        /// Zkontroluje jednu emailovou adresu.
        /// </summary>
        private static bool IsValidOneEmailAddress(string sEmail)
        {
            if (sEmail == null)
            {
                return false;
            }

            int iAtPosition = sEmail.IndexOf('@');
            int iLastAtPosition = sEmail.LastIndexOf('@');

            // Pre-check for exactly one '@' that is neither first nor last. "a@@b.cz" fails here
            // because the first and last '@' differ. "x@y" passes here but fails the pattern,
            // which needs a dot and a final part of two or more letters.
            if (iAtPosition > 0 && iLastAtPosition == iAtPosition && iAtPosition < sEmail.Length - 1)
            {
                return System.Text.RegularExpressions.Regex.IsMatch(sEmail, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}$");
            }
            return false;
        }

        /// <summary>
        /// Projede všechny emaily (oddělené mezerou, čárkou, středníkem)
        /// a rozdělí je na validní a nevalidní.
        /// </summary>
        /// <param name="text">Text obsahující emaily oddělěné mezerou, čárkou, středníkem</param>
        /// <returns>Result je true, jestliže všechny emaily jsou validní a je zadán alespoň jeden. False, jestliže 
        /// najde jeden a více nevalidních emailů nebo je text prázdný.</returns>
        private EmailValidityResult IsValidEmailAddress(string text)
        {
            EmailValidityResult res = new EmailValidityResult();
            res.ValidEmails = new List<string>();
            res.InvalidEmails = new List<string>();

            string[] emails = text.Split(new char[] { ';', ' ', ',' });
            res.Result = true;

            foreach (string em in emails)
            {
                string email = em.Trim();

                if (IsValidOneEmailAddress(email))
                {
                    res.ValidEmails.Add(email);
                }
                else
                {
                    // Empty items are dropped rather than counted as invalid; in the example only
                    // "bad" goes to InvalidEmails and makes Result false.
                    if (!string.IsNullOrEmpty(email))
                    {
                        res.InvalidEmails.Add(email);
                        res.Result = false;
                    }
                }
            }

            // Text holding no address at all, e.g. empty or only spaces, ends with Result false
            // because ValidEmails is empty.
            if (res.Result)
                res.Result = res.ValidEmails.Count > 0;

            return res;
        }

        #endregion

        #region saving data

        /// <summary>
        /// Jestliže jsou data validní, uloží je do konfigurace a zavře Form.
        /// Příjemce a odesílatel musí být vyplněni, příjemce souhrnných zpráv
        /// se kontroluje jen tehdy, je-li zadán.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // checkValidity also rewrites each checked box into its "; "-joined form, so that
            // normalized text is what gets stored.
            bool b = checkValidity();

            if (!b) return;

            _Setting.Email_recipient = tbRecipient.Text;
            _Setting.Email_sender = tbSender.Text;
            _Setting.Report_recipient = tbReportRecipient.Text;

            _Setting.Save();

            this.Close();
        }

        /// <summary>
        /// Zkontrolove all email boxes
        /// </summary>
        private bool checkValidity()
        {
            // Because of &&, the sender is checked only if the recipient passed, and the report
            // recipient only if both passed. Only the first failing box is therefore marked and
            // focused, and the flags passed in are then true.
            bool bret = checkBoxValidity(tbRecipient, lbError1);
            bret = bret && checkBoxValidity(tbSender, lbError2, bret, bret);
            
            // The summary-report recipient is optional: an empty box is accepted and saved empty.
            if (!string.IsNullOrEmpty(tbReportRecipient.Text))
                bret = bret && checkBoxValidity(tbReportRecipient, lbError3, bret, bret);

            return bret;
        }

        /// <summary>
        /// Zkontroluje validitu, textboxu s emailovými adresami + při chybě označí adresu a umístí do ni Focus = default behaviour
        /// </summary>
        private bool checkBoxValidity(TextBox textBox, Label lbError)
        {
            return checkBoxValidity(textBox, lbError, true, true);
        }

        /// <summary>
        /// Zkontroluje validitu, textboxu s emailovými adresami + při chybě označí adresu... 
        /// Parametr setFocusOnError určuje, zda chybný TextBox dostane Focus
        /// Parametr setFocusOnEmpty určuje, zda prázdný TextBox dostane Focus
        /// </summary>
        private bool checkBoxValidity(TextBox textBox, Label lbError, bool setFocusOnError, bool setFocusOnEmpty)
        {
            bool b = true;
            // The original text is kept because the box is rewritten below; it tells an empty box
            // from one holding only invalid addresses.
            string rozpracovane = textBox.Text;
            EmailValidityResult vrect = IsValidEmailAddress(textBox.Text);

            if (!vrect.Result)
            {
                textBox.BackColor = System.Drawing.Color.Coral;
                textBox.Text = vrect.JoinAllEmails();
                string selection = vrect.JoinInvalidEmails();
                int pos = textBox.Text.Length - selection.Length;
                int length = selection.Length;
                if (pos >= 0 && length > 0) textBox.Select(pos, length);

                lbError.Visible = true;
                // Empty input has its own message and focus flag. The Leave handlers pass false
                // for it, so leaving an empty box does not pull focus back, while OK still does.
                if (string.IsNullOrEmpty(rozpracovane))
                {
                    lbError.Text = getText("errEmailIsEmpty", "Emailová adresa musí být zadána");
                    if (setFocusOnEmpty) textBox.Focus();
                }
                else
                {
                    lbError.Text = getText("errEmailIsNotValid", "Emailová adresa je nevalidní");
                    if (setFocusOnError) textBox.Focus();
                }
                b = false;
            }
            else
            {
                textBox.Text = vrect.JoinValidEmails();

                lbError.Visible = false;
                textBox.BackColor = SystemColors.Window;
            }

            return b;
        }

        #endregion

        #region events

        private void EmailRecepient_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The designer wires both tbRecipient and tbSender to this Leave handler; the sender
        /// chooses the matching error label and any other control is ignored.
        /// </summary>
        private void tbRecipient_Leave(object sender, EventArgs e)
        {
            Label label;

            if (sender == tbRecipient) label = lbError1;
            else
                if (sender == tbSender) label = lbError2;
            else
                    if (sender == tbReportRecipient) label = lbError3;
            else return;

            // Focus is not pulled back to an invalid box when the Cancel button already has focus.
            bool focus = !btnCancel.Focused;

            checkBoxValidity(sender as TextBox, label, focus, false);
        }

        private void tbReportRecipient_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            bool focus = !btnCancel.Focused;

            if (!string.IsNullOrEmpty(tb.Text))
                checkBoxValidity(tb, lbError3, focus, false);
        }

        #endregion


        private void timer1_Tick(object sender, EventArgs e)
        {

        }
    }
}
