/*
 * Shows one auction deal's contact details in a read-only dialog. The caller builds the form, then
 * calls UpdateGui to set the localized title and UpdateGuiData to fetch the deal's contact through
 * a new AukroConnector. UpdateGuiData copies the contact's fields into six labeled edits, which
 * the designer makes read-only. The form keeps no state beyond its controls.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Aukro;
using AukroService3 = Quaretix.InShop.Modules.Aukro.AukroService3;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
	public class ShowContactForm : System.Windows.Forms.Form
	{
		private AVLabeledEdit eHodnocení;
		private AVLabeledEdit ePhone;
		private AVLabeledEdit eEmail;
		private AVLabeledEdit eAddress;
		private AVLabeledEdit eName;
		private AVLabeledEdit eNickName;
		private Panel panel1;
		/// <summary>
		/// The form uses this button as both AcceptButton and CancelButton, with DialogResult
		/// Cancel, so Enter, Escape and a click all close a modal showing with Cancel.
		/// </summary>
		private Button btnClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ShowContactForm()
		{
			InitializeComponent();
		}

		#region Own Methods

        public void UpdateGui()
        {
            // Replaces the placeholder title "ShowContactForm" that InitializeComponent sets, so
            // call it after construction.
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4318);
        }

        /// <summary>
        /// Each call builds its own connector and logs in before asking for the contact, so the
        /// form keeps no connection between calls.
        /// </summary>
        public void UpdateGuiData(AuctionDeal auctionDeal)
        {
            AukroConnector conn = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            conn.url = AuctionsCodebook.GetShopDomain();
            conn.getLogin();

            AukroService3.MyContactList cont = conn.getContact(auctionDeal);

            this.eNickName.Text = cont.contactNick;
            // A contact with no names shows a single space.
            this.eName.Text = cont.contactFirstName + " " + cont.contactLastName;
            this.ePhone.Text = cont.contactPhone;
            this.eEmail.Text = cont.contactEmail;
            // String concatenation treats null parts as empty. Street "Main 1", city "Brno" and
            // postcode "60200" give "Main 1 Brno,60200", with no space after the comma. A contact
            // with none of these shows " ,".
            this.eAddress.Text = cont.contactStreet + " " + cont.contactCity + "," + cont.contactPostcode;
            this.eHodnocení.Text = cont.contactRating;
        }

		/// <summary>
		/// Disposes the designer's component container when it exists, then lets the base class
		/// release the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.eHodnocení = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ePhone = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eNickName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.eHodnocení);
            this.panel1.Controls.Add(this.ePhone);
            this.panel1.Controls.Add(this.eEmail);
            this.panel1.Controls.Add(this.eAddress);
            this.panel1.Controls.Add(this.eName);
            this.panel1.Controls.Add(this.eNickName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(472, 219);
            this.panel1.TabIndex = 0;
            // 
            // eHodnocení
            // 
            this.eHodnocení.AcceptsReturn = true;
            this.eHodnocení.AcceptsTab = true;
            this.eHodnocení.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eHodnocení.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.eHodnocení.LabelSpacing = 8;
            this.eHodnocení.LabelText = "Hodnocení";
            this.eHodnocení.Location = new System.Drawing.Point(166, 179);
            this.eHodnocení.Name = "eHodnocení";
            this.eHodnocení.ReadOnly = true;
            this.eHodnocení.Size = new System.Drawing.Size(117, 20);
            this.eHodnocení.TabIndex = 21;
            // 
            // ePhone
            // 
            this.ePhone.AcceptsReturn = true;
            this.ePhone.AcceptsTab = true;
            this.ePhone.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ePhone.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ePhone.LabelSpacing = 8;
            this.ePhone.LabelText = "Telefon";
            this.ePhone.Location = new System.Drawing.Point(166, 140);
            this.ePhone.Name = "ePhone";
            this.ePhone.ReadOnly = true;
            this.ePhone.Size = new System.Drawing.Size(138, 20);
            this.ePhone.TabIndex = 19;
            // 
            // eEmail
            // 
            this.eEmail.AcceptsReturn = true;
            this.eEmail.AcceptsTab = true;
            this.eEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.eEmail.LabelSpacing = 8;
            this.eEmail.LabelText = "Email";
            this.eEmail.Location = new System.Drawing.Point(166, 105);
            this.eEmail.Name = "eEmail";
            this.eEmail.ReadOnly = true;
            this.eEmail.Size = new System.Drawing.Size(196, 20);
            this.eEmail.TabIndex = 18;
            // 
            // eAddress
            // 
            this.eAddress.AcceptsReturn = true;
            this.eAddress.AcceptsTab = true;
            this.eAddress.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.eAddress.LabelSpacing = 8;
            this.eAddress.LabelText = "Adresa";
            this.eAddress.Location = new System.Drawing.Point(166, 70);
            this.eAddress.Name = "eAddress";
            this.eAddress.ReadOnly = true;
            this.eAddress.Size = new System.Drawing.Size(196, 20);
            this.eAddress.TabIndex = 17;
            // 
            // eName
            // 
            this.eName.AcceptsReturn = true;
            this.eName.AcceptsTab = true;
            this.eName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.eName.LabelSpacing = 8;
            this.eName.LabelText = "Jméno a příjmení";
            this.eName.Location = new System.Drawing.Point(166, 44);
            this.eName.Name = "eName";
            this.eName.ReadOnly = true;
            this.eName.Size = new System.Drawing.Size(273, 20);
            this.eName.TabIndex = 16;
            // 
            // eNickName
            // 
            this.eNickName.AcceptsReturn = true;
            this.eNickName.AcceptsTab = true;
            this.eNickName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eNickName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.eNickName.LabelSpacing = 8;
            this.eNickName.LabelText = "Nick";
            this.eNickName.Location = new System.Drawing.Point(166, 18);
            this.eNickName.Name = "eNickName";
            this.eNickName.ReadOnly = true;
            this.eNickName.Size = new System.Drawing.Size(196, 20);
            this.eNickName.TabIndex = 15;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(402, 231);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // ShowContactForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(482, 259);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.Name = "ShowContactForm";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
            this.Text = "ShowContactForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
