/*
 * Shows one attribute's edit panel for one auction in a fixed dialog, and undoes the edit unless
 * the dialog ends with OK. UpdateGuiData must be called before the dialog is shown. It stores the
 * column and the auction, captures the current value, then builds and fills the panel. The check
 * list and combobox panels write each user change straight into the auction, so the auction
 * already holds the new value while the dialog is open. OnFormClosed puts the captured value back
 * on any result other than OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Collective replacement of one attribute (AuctionsCodebook.UpdateParams): the attribute's edit panel over the auction
    /// the menu was opened on; the value written there is copied to the other auctions after OK. Cancel gives the
    /// auction its former value back.
    /// </summary>
    public class CollectiveReplacement : Form
    {
        private Panel pContent;
        private Button btnOK;
        private Button btnCancel;

        private AttributeColumn column = null;
        private Auction auction = null;
        /// <summary>
        /// Read before the panel is attached; a null value is captured too and passed back
        /// unchanged on cancel.
        /// </summary>
        private string formerValue = null;

        public CollectiveReplacement()
        {
            pContent = new Panel();
            pContent.Dock = DockStyle.Fill;
            pContent.AutoScroll = true;
            btnOK = new Button();
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(200, 8);
            btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C163_OK);
            btnCancel = new Button();
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(285, 8);
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C164_Cancel);
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);

            Controls.Add(pContent);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(370, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CollectiveReplacementAction);
        }

        /// <summary>
        /// The edit panel of the column's form type (as in the auction editor) over the auction's value.
        /// </summary>
        public void UpdateGuiData(AttributeColumn column, Auction auction)
        {
            this.column = column;
            this.auction = auction;
            formerValue = auction.GetPropertyValue(column.AuctionFID);

            IpAttribute panel;
            // The form type chooses the panel. Types 4 and 5 share the combobox, and any type not
            // listed, for example 1 or 7, gets the plain string panel.
            switch (column.IDType)
            {
                case 2: panel = new pAttributeInt(); break;
                case 3: panel = new pAttributeFloat(); break;
                case 4:
                case 5: panel = new pAttributeCombobox(); break;
                case 6: panel = new pAttributeCheckListbox(); break;
                case 8: panel = new pAttributeTextarea(); break;
                case 9: panel = new pAttributeDateTime(); break;
                case 13: panel = new pAttributeDate(); break;
                default: panel = new pAttributeString(); break;
            }
            // Clearing first makes a second call replace the panel instead of stacking another one
            // under it.
            pContent.Controls.Clear();
            (panel as Control).Dock = DockStyle.Top;
            pContent.Controls.Add(panel as Control);
            // UpdateGui must run first, because the check list and combobox panels keep the column
            // there and read its AuctionFID and options in UpdateGuiData.
            panel.UpdateGui(column);
            panel.UpdateGuiData(auction);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cancel, Esc and the close box all end here with a result other than OK. auction is
            // null only if UpdateGuiData was never called, and then there is nothing to restore.
            if (DialogResult != DialogResult.OK && auction != null)
                auction.SetPropertyValue(column.AuctionFID, formerValue);
            base.OnFormClosed(e);
        }
    }
}
