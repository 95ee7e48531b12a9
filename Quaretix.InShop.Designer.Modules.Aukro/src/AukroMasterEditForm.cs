/*
 * Extends the master edit form with a verify button anchored at the bottom left. When the owning
 * codebook is an AuctionsCodebook, clicking the button takes the Auction being edited in the
 * hosted AuctionCodebookEdit. It checks that auction through an AukroConnector pointed at the shop
 * domain and reports the result in a message box. VerifyEnabled lets callers enable or disable the
 * button.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class AukroMasterEditForm : MasterEditForm
    {
        private System.Windows.Forms.Button btnVerifyAuction;
        public AukroMasterEditForm(string name, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, EditorModes editorMode) :
            base(name, infrastructure, invoker,editorMode)
        {
            // The button must exist before UpdateGui replaces its placeholder caption with
            // localized text.
            InitializeComponents();
            UpdateGui();
        }

        private void InitializeComponents()
        {
            this.btnVerifyAuction = new System.Windows.Forms.Button();
            this.btnVerifyAuction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnVerifyAuction.Location = new System.Drawing.Point(4, 137);
            this.btnVerifyAuction.Name = "btnVerifyAuction";
            this.btnVerifyAuction.Size = new System.Drawing.Size(75, 23);
            this.btnVerifyAuction.TabIndex = 12;
            this.btnVerifyAuction.Text = "button1";
            this.btnVerifyAuction.UseVisualStyleBackColor = true;
            this.btnVerifyAuction.Click +=new EventHandler(btnVerifyAuction_Click);
            this.Controls.Add(this.btnVerifyAuction);
        }

        private void btnVerifyAuction_Click(object sender, EventArgs e)
        {
            // For any other codebook type, the click does nothing.
            if (this.Codebook is AuctionsCodebook)
            {
                // This assumes the hosted control is an AuctionCodebookEdit. A null item, for
                // example before anything is loaded, skips verification.
                Auction auc = (this.ClientUserControl as AuctionCodebookEdit).ActualItem as Auction;
                if (auc != null)
                {
                    AukroConnector ac = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
                    ac.url = AuctionsCodebook.GetShopDomain();
                    (this.Codebook as AuctionsCodebook).VerifyAuction(ac, auc);
                    // IsVerified is read through Value, which relies on VerifyAuction having set
                    // it. On failure, VerifyMessage is inserted into the localized text.
                    if (auc.IsVerified.Value)
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4182));
                    else
                        MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4183), auc.VerifyMessage));
                }
            }
        }

        public bool VerifyEnabled
        {
            get { return this.btnVerifyAuction.Enabled; }
            set { this.btnVerifyAuction.Enabled = value; }
        }

        private void UpdateGui()
        {
            btnVerifyAuction.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4181);
        }
    }
}
