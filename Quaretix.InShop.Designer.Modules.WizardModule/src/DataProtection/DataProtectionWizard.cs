/*
 * Builds a wizard form for data protection steps. On Load it registers five pages in a fixed
 * order. It can begin at the password hashing page or the legacy reason assignment page, depending
 * on the two flags. It suspends the "DashBoard" module while the wizard runs and resumes it when
 * the form closes. Set the flags before the form loads, because Load reads them only once.
 */
using GUI.Components.Forms;
using GUI.Components.Forms.Wizards;
using GUI.Components.Generator;
using LayoutModule.Common;
using LayoutModule.ProfileClass;
using Settings;
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule.DataProtection;

namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
	public class DataProtectionWizard : DefaultWizard
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Checked before OnlyInitLegacyPage, so if both are true the wizard starts at the password
		/// hashing page.
		/// </summary>
		public bool OnlyHashingPage { get; set; }

		public bool OnlyInitLegacyPage { get; set; }

		public DataProtectionWizard()
		{
			InitializeComponent();

      this.pbHeadLineIco.Image = null;
      this.pbHeadLineIco.BackgroundImage = global::WizardModule.Properties.Resources.encrypted;
      this.pbHeadLineIco.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;

      System.Drawing.Bitmap b = global::WizardModule.Properties.Resources.database_key;
      // Turns the resource bitmap into an icon handle so it can serve as the form's window icon.
      IntPtr h = b.GetHicon();
      this.Icon = System.Drawing.Icon.FromHandle(h);

      IsCancelAtLastPageEnabled = true;
    }

		private void DataProtectionWizard_Load(object sender, EventArgs e)
		{
			AddWizardPage(new WizardPageStart());
			AddWizardPage(new BackupPage());
			AddWizardPage(new EncryptionPage());
			AddWizardPage(new PasswordHashingPage());

			AddWizardPage(new InitLegacyReasonAssignmentPage());

			// Stays null when neither flag is set, and is passed to StartWizard unchanged.
			string userPageKeyOnStart = null;

			if (OnlyHashingPage)
				userPageKeyOnStart = PasswordHashingPage.Key;
			else if (OnlyInitLegacyPage)
				userPageKeyOnStart = InitLegacyReasonAssignmentPage.Key;

			// Paired with the "Resume" call in FormClosed.
			InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("DashBoard", "Suspend");
			StartWizard(userPageKeyOnStart);
		}

		private void DataProtectionWizard_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void DataProtectionWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs on every close and undoes the "Suspend" issued in Load.
			InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("DashBoard", "Resume");
		}

		/// <summary>
		/// Uklid prostredku pouzitych AplikaceUi.
		/// </summary>
		/// <param name="disposing">true pokud dojde k nasilnemu uvolneni.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows AplikaceUi Designer generated code

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlWizardPages
			// 
			this.pnlWizardPages.Size = new System.Drawing.Size(585, 334);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(601, 8);
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point(418, 8);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(499, 8);
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(-11, 410);
			this.panel2.Size = new System.Drawing.Size(738, 56);
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(714, 69);
			// 
			// DataProtectionWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(715, 453);
			this.Name = "DataProtectionWizard";
			this.Text = "Zabezpečení osobních údajů";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataProtectionWizard_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DataProtectionWizard_FormClosed);
			this.Load += new System.EventHandler(this.DataProtectionWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
    #endregion
	}
}
