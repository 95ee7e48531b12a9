using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Choice of the auction category for new auctions (MethodInvoker.CreateAuctions): the category tree of the module's
    /// provider in a dialog; null when the dialog is cancelled or no category is selected.
    /// </summary>
    public static class AuctionCategorySelectorHelper
    {
        public static AuctionCategory ShowDialog()
        {
            using (Form form = new Form())
            {
                TreeControl tree = new TreeControl();
                tree.Dock = DockStyle.Fill;
                tree.UpdateGuiData(InstanceInfo.Instance.AuctionProvider);

                Button btnOK = new Button();
                btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C163_OK);
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Location = new Point(220, 8);
                Button btnCancel = new Button();
                btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.C164_Cancel);
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(305, 8);
                Panel buttons = new Panel();
                buttons.Dock = DockStyle.Bottom;
                buttons.Height = 40;
                buttons.Controls.Add(btnOK);
                buttons.Controls.Add(btnCancel);

                form.Text = tree.Header;
                form.ClientSize = new Size(390, 450);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(tree);
                form.Controls.Add(buttons);
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;

                // the selection is taken while the tree still shows it
                AuctionCategory selected = null;
                form.FormClosing += (sender, e) => selected = tree.GetSelectedCategory();
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                return selected;
            }
        }
    }
}
