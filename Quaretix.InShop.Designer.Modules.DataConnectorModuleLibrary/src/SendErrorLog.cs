/*
 * Modal dialog for editing the sender, recipient, subject and free text of an error report before
 * it is sent. The constructor builds a fixed layout and prefills the first three fields. The
 * properties read the current text back. OK and Cancel close the dialog through their DialogResult
 * values, and Enter and Esc trigger them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Odeslani chyby vymeny podpore: odesilatel, prijemce, predmet a zprava (ActionResult k ni prida cestu
    /// k logum, ktere nahraje na FTP obchodu).
    /// </summary>
    public class SendErrorLog : Form
    {
        private readonly TextBox txtFrom = new TextBox();
        private readonly TextBox txtTo = new TextBox();
        private readonly TextBox txtSubject = new TextBox();
        private readonly TextBox txtMessage = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };

        public SendErrorLog(string from, string to, string subject)
        {
            Text = "Odeslat chybu";
            ClientSize = new Size(460, 320);
            StartPosition = FormStartPosition.CenterParent;
            int top = 10;
            // Lays out three label and text box rows 28 px apart, with tops at 10, 38 and 66.
            // After the loop, top is 94.
            foreach (var field in new[] { new { Label = "Od:", Box = txtFrom }, new { Label = "Komu:", Box = txtTo }, new { Label = "Předmět:", Box = txtSubject } })
            {
                Controls.Add(new Label { Text = field.Label, Location = new Point(10, top + 3), AutoSize = true });
                field.Box.SetBounds(80, top, 370, 20);
                Controls.Add(field.Box);
                top += 28;
            }
            // The message box fills the remaining height: 320 − 94 − 45 = 181 px. It ends at 275,
            // just above the buttons at 285.
            txtMessage.SetBounds(10, top, 440, 320 - top - 45);
            Controls.Add(txtMessage);
            Button ok = new Button { Text = "Odeslat", DialogResult = DialogResult.OK, Location = new Point(290, 285) };
            Button cancel = new Button { Text = "Zrušit", DialogResult = DialogResult.Cancel, Location = new Point(375, 285) };
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter clicks OK and Esc clicks Cancel. Because each button has a DialogResult,
            // clicking it closes the modal dialog with that result.
            AcceptButton = ok;
            CancelButton = cancel;
            txtFrom.Text = from;
            txtTo.Text = to;
            txtSubject.Text = subject;
        }

        /// <summary>
        /// The property getters return the text at the moment they are read, so the caller should
        /// read them after ShowDialog returns OK.
        /// </summary>
        public string From
        {
            get { return txtFrom.Text; }
        }

        public string To
        {
            get { return txtTo.Text; }
        }

        public string Subject
        {
            get { return txtSubject.Text; }
        }

        public string Message
        {
            get { return txtMessage.Text; }
        }
    }
}
