/*
 * Lists the error items of an exchange protocol in a five-column table and shows a tip for the
 * selected row below it. The caller sets LanguageManager and ErrorList before showing the form.
 * OnShown then loads the tips and fills the rows, and each row's Tag keeps its ErrorItem so the
 * selection handler can look up the matching tip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Seznam chybnych polozek protokolu vymeny: akce, externi ID, druh chyby, podrobnosti
    /// a popis; pod seznamem tip k vybrane polozce.
    /// </summary>
    public class FormProtocolErrorItems : Form
    {
        private readonly ListView listView = new ListView();
        private readonly Label lblTip = new Label();
        private readonly Button buttonClose = new Button();
        private ErrorTips tips;

        public FormProtocolErrorItems()
        {
            Text = "Chybné položky";
            ClientSize = new Size(720, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Akce", 110);
            listView.Columns.Add("Externí ID", 90);
            listView.Columns.Add("Druh chyby", 170);
            listView.Columns.Add("Podrobnosti", 150);
            listView.Columns.Add("Popis", 180);
            listView.SetBounds(12, 12, 696, 320);
            listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView.SelectedIndexChanged += listView_SelectedIndexChanged;

            lblTip.SetBounds(12, 338, 696, 44);
            lblTip.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            buttonClose.Text = "Zavřít";
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.SetBounds(323, 388, 75, 23);
            // Anchored to the bottom only, the button keeps its centred horizontal position as the
            // form is resized: 323 plus half of 75 is about half of 720.
            buttonClose.Anchor = AnchorStyles.Bottom;

            Controls.Add(listView);
            Controls.Add(lblTip);
            Controls.Add(buttonClose);
            // The same button is both the accept and the cancel button, so Enter and Esc both
            // close the form with OK.
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
        }

        public LanguageManager LanguageManager { get; set; }

        public List<ErrorItem> ErrorList { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            tips = new ErrorTips();
            // The tips file is first sought for the current language. If that yields no stream, a
            // fixed embedded resource is used instead.
            System.IO.Stream s = Dialogs.ResourceLoader.GetEmbeddedFile(LanguageManager, "ExchangeErrorTips.xml");
            if (s == null) s = Dialogs.ResourceLoader.GetEmbeddedFile((LanguageManager)null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
            tips.load(s);

            listView.Items.Clear();
            if (ErrorList == null) return;
            foreach (ErrorItem error in ErrorList)
            {
                // An explicit Caption wins; otherwise the caption for the known error type is
                // used.
                string type = string.IsNullOrEmpty(error.Caption) ? ErrorItem.getErrorTypeCaption(error.knownErrorType) : error.Caption;
                ListViewItem item = new ListViewItem(new string[] { error.Action, error.ExternalID, type, error.errorRemark, error.Description });
                item.Tag = error;
                listView.Items.Add(item);
            }
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tips are loaded in OnShown before any row exists, so a selection always finds them.
            // With no selection the tip label is cleared.
            ErrorItem error = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0].Tag as ErrorItem : null;
            ErrorTip tip = error != null ? tips.getItem(error) : null;
            // The long text, when present, goes on a second line under the short one.
            lblTip.Text = tip == null ? string.Empty : tip.shortText + (string.IsNullOrEmpty(tip.longText) ? "" : "\n" + tip.longText);
        }
    }
}
