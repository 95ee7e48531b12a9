/*
 * Shows one ProtocolException as a small two-column table of labelled rows plus a read-only text
 * box with the full message. The caller sets Exception, and optionally Tips, before showing the
 * form. OnShown looks up the tip for the exception and fills both views; a null Exception leaves
 * them empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Detail vyjimky z protokolu vymeny: druh chyby, tip (kratky a dlouhy text z Tips),
    /// podrobnosti a zprava systemu.
    /// </summary>
    public class FormProtocolException : Form
    {
        private readonly ListView listView = new ListView();
        private readonly RichTextBox textBox = new RichTextBox();
        private readonly Button buttonClose = new Button();

        public FormProtocolException()
        {
            Text = "Chyba datové výměny";
            ClientSize = new Size(560, 380);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.HeaderStyle = ColumnHeaderStyle.None;
            listView.Columns.Add("Popis", 150);
            listView.Columns.Add("Text", 380);
            listView.SetBounds(12, 12, 536, 170);
            listView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            textBox.ReadOnly = true;
            textBox.BackColor = SystemColors.Control;
            textBox.SetBounds(12, 190, 536, 148);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            buttonClose.Text = "Zavřít";
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.SetBounds(243, 346, 75, 23);
            buttonClose.Anchor = AnchorStyles.Bottom;

            Controls.Add(listView);
            Controls.Add(textBox);
            Controls.Add(buttonClose);
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
        }

        internal ErrorTips Tips { get; set; }

        public ProtocolException Exception { get; set; }

        private void add(string caption, string value, Color? color)
        {
            ListViewItem item = listView.Items.Add(caption);
            // Without turning this off, the list item would paint its subitems in its own colour
            // and the red value would not show.
            item.UseItemStyleForSubItems = false;
            ListViewItem.ListViewSubItem sub = item.SubItems.Add(value ?? string.Empty);
            if (color != null) sub.ForeColor = color.Value;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            listView.Items.Clear();
            if (Exception == null) return;

            // Rows appear in this order: error type, tip short text, details, system message, tip
            // long text. Each optional row is added only when its text is present.
            ErrorTip tip = Tips != null ? Tips.getItem(Exception) : null;
            // The known error type string wins; when it is empty, the exception name is shown.
            add("Druh chyby", string.IsNullOrEmpty(Exception.knownErrorTypeStr) ? Exception.Name : Exception.knownErrorTypeStr, null);
            if (tip != null) add("Popis", tip.shortText, Color.Red);
            if (!string.IsNullOrEmpty(Exception.errorRemark)) add("Detaily", Exception.errorRemark, null);
            add("Zpráva systému", Exception.Description, Color.Red);
            if (tip != null && !string.IsNullOrEmpty(tip.longText)) add("Tip", tip.longText, null);

            // With a tip whose short text is S and long text is L, this gives "S\nL\n\nName:
            // Description". With an empty long text it gives "S\n\nName: Description", and with no
            // tip only "Name: Description".
            textBox.Text = (tip != null ? tip.shortText + "\n" + (string.IsNullOrEmpty(tip.longText) ? "" : tip.longText + "\n") + "\n" : "")
                + Exception.Name + ": " + Exception.Description;
        }
    }
}
