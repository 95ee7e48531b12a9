/*
 * A wizard page where the user picks a SQL Server instance, either from a filtered list or typed
 * by hand, chooses Windows or SQL authentication and names the data store. PageShow fills the list
 * on the first display. Radio and edit handlers route through UpdatePanelStates and UpdateButtons,
 * so the wizard's action buttons follow the current input. GetNextPageIndex builds the server name
 * from the active mode and checks whether the store already exists. If it does not, it records
 * every choice as a wizard internal parameter for later pages. Wizard must be set before PageShow,
 * and Infrastructure before UpdateGUI, because those methods dereference them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WizardPages
{
	/// <summary>
	/// Podstranka pre urcenie udajov systemu.
	/// </summary>
	public class WizardPage4 : System.Windows.Forms.UserControl, IWizardPage
	{
		#region Members

		/// <summary>
		/// //Inkapsulovane informacie o designery //
		/// </summary>
		DesignerInfrastructure		infrastructure;
		/// <summary>
		/// Referencia na Owner okno - designer //
		/// </summary>
        Wizard                  wizard;
		private System.Windows.Forms.RadioButton rbAuto;

        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePassword;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leLogin;
		private System.Windows.Forms.RadioButton rbUserMode;
		private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlUserMode;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leServerName;
		private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlAuto;
		private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLogin;
		private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel1;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbStoreName;
        private RadioButton rbWA;
        private RadioButton rbSql;
        private Panel panel1;
        private ComboBox lbServers;
        private System.ComponentModel.IContainer components = null;
        private CheckBox chbEnableStore;

        #endregion //of Members

        #region Init

        public WizardPage4()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion //of Init

		#region Implementacia interface IWizardPage

		/// <summary>
		/// * Zaregistruje Infrastructure aplikacie + vyvola Init aktualne zobrazanej
		/// podstranky.
		/// </summary>
		public DesignerInfrastructure Infrastructure 
		{
			get { return this.infrastructure;}
			set { this.infrastructure = value; }
		}

		/// <summary>
		/// Zaregistruje owner okno //
		/// </summary>
		public Wizard Wizard 
		{
			get { return this.wizard;}
			set { this.wizard = value; }
		}

		/// <summary>
		/// Volana vzdy pri zobrazeni dannej podstranky.		
		/// </summary>
		public void PageShow(bool firstShow)
		{
			// On later displays the list and defaults are left as the user edited them, and only
			// the derived button and panel state is recomputed.
			if (!firstShow)
			{
				UpdateButtons();
				UpdatePanelStates();
				return;
			}

			tbStoreName.Text = wizard.GetDefaultStoreName();

			// Windows authentication starts selected, which through rbWA_CheckedChanged disables
			// the login and password edits.
			rbWA.Checked = true;

			// BeginUpdate and EndUpdate sit in try/finally so the combo redraws again even if
			// enumerating the instances throws.
			lbServers.BeginUpdate();
			try
			{
				lbServers.Items.Clear();
				// Only instances whose version SQLInstaller accepts are offered. The combo holds
				// the SQLServerInstanceInfo objects themselves, and lbServers_Format supplies
				// their display text.
				foreach (SQLServerInstanceInfo instance in wizard.SqlServerInstances)
					if (SQLInstaller.IsSuportedSQLVersion(instance.Version))
					{
						lbServers.Items.Add(instance);
					}

				// Selecting the first entry fires SelectedIndexChanged. If no instance passes the
				// filter, the index stays at -1 and UpdateButtons keeps automatic mode not ready.
				if (lbServers.Items.Count > 0)
					lbServers.SelectedIndex = 0;
			}
			finally
			{
				lbServers.EndUpdate();
			}

			UpdateButtons();
			UpdatePanelStates();
		}

		public void UpdateGUI()
		{
			// The designer-time texts are replaced with strings looked up by numeric id, so this
			// must run after Infrastructure is assigned.
			this.rbAuto.Text = infrastructure.LanguageManager.GetString(1688);
			this.rbUserMode.Text = infrastructure.LanguageManager.GetString(1689);
			this.leLogin.LabelText = infrastructure.LanguageManager.GetString(1691);
			this.lePassword.LabelText = infrastructure.LanguageManager.GetString(1692);
			this.leServerName.LabelText = infrastructure.LanguageManager.GetString(1693);
			this.tbStoreName.LabelText = infrastructure.LanguageManager.GetString(2288);
			this.rbWA.Text = infrastructure.LanguageManager.GetString(2279);
			this.rbSql.Text = infrastructure.LanguageManager.GetString(2280);
	  
			this.underlineLabel1.Text = infrastructure.LanguageManager.GetString(1687);
			this.ulLogin.Text = infrastructure.LanguageManager.GetString(1690);
            chbEnableStore.Text = infrastructure.LanguageManager.GetString(2621);
		}

		/// <summary>
		/// Going back always leads to page 2. Going forward leads to page 5 when IsExistWareHouse
		/// reports the store already exists on the chosen server, and otherwise to page 6 after the
		/// parameters are stored.
		/// </summary>
		public int GetNextPageIndex(bool nextBottonPressed)
		{
			// Ak sa Vraciame do Wizardu
			if (!nextBottonPressed)
				return 2;
            Wizard.EnumDuplicateWareHouseReason reason;
            string server;
            // Automatic mode takes FullName of the selected instance, which UpdateButtons requires
            // before it reports ready. Manual mode takes the text already normalized by
            // leServerName_Leave.
            if (rbAuto.Checked)
                server = ((SQLServerInstanceInfo)this.lbServers.SelectedItem).FullName;
			else 
				server = this.leServerName.Text;

            if (wizard.IsExistWareHouse(tbStoreName.Text, server, "", true, out reason))
            {
                return 5;
            }


            // These keys are read by later pages. UID and PWD are stored even under Windows
            // authentication, with WA telling which applies.
            wizard.AddToInternalParameters("OkayIndex", 8);
            wizard.AddToInternalParameters("ReturnIndex", 5);
            wizard.AddToInternalParameters("ServerName", server);
			wizard.AddToInternalParameters("UID", leLogin.Text);
			wizard.AddToInternalParameters("PWD", lePassword.Text);
            wizard.AddToInternalParameters("WA", rbWA.Checked);
            wizard.AddToInternalParameters("StoreName", tbStoreName.Text);
			wizard.AddToInternalParameters("EnableStore", this.chbEnableStore.Checked);
			return 6;
        
		}

		#endregion //of Implementacia interface IWizardPage

		/// <summary>
		/// Format handler pre cobox na  SQL instancie
		/// </summary>
		private void cbServers_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
		{
			e.Value = ((SQLServerInstanceInfo)e.ListItem).FullName;
		}

		/// <summary>
		/// Format handler pre listbox  SQL instancie
		/// </summary>
		private void lbServers_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
		{
			// The local default instance is shown under a localized name, and every other instance
			// in upper case. The version, or a localized placeholder if it is empty, follows in
			// parentheses, so "srv\inst" with version "9.00" displays as "SRV\INST  (9.00)".
			SQLServerInstanceInfo ii = (SQLServerInstanceInfo)e.ListItem;
			string name;
			if (ii.IsLocal && (string.Compare(ii.FullName,  "(local)", true) == 0))
			{
				name = infrastructure.LanguageManager.GetString(1709);
			}
			else
			{
				name = ii.FullName.ToUpper();
			}


			// Version
			if (ii.Version != string.Empty)
				name = name + "  (" + ii.Version + ")";
			else
				name = name + "  (" + infrastructure.LanguageManager.GetString(1661) + ")";

			e.Value = name;
		}

		/// <summary>
		/// Handle updetu sever modu pri odchode z editu
		/// </summary>
		private void leServerName_Leave(object sender, System.EventArgs e)
		{
			// Odstranim uvodny backslash, nahradim '/' na "\" + viacnasobne "\\" na "\"
			string s = leServerName.Text.Trim().Replace("/", "\\");
			// Replace runs in a loop because one pass turns three backslashes into two. For
			// example, " /srv//inst " becomes "\srv\\inst", then "\srv\inst", and finally
			// "srv\inst" once the leading backslash is removed.
			while (s.IndexOf("\\\\") > -1)
				s = s.Replace("\\\\", "\\");
			       
			if (s.StartsWith("\\"))
				s = s.Remove(0, 1);
			leServerName.Text = s;
		}

		/// <summary>
		/// Zapne a vypne tlacidla na zaklade udajov.
		/// </summary>
		private void UpdateButtons()
		{
		   	// Automatic mode is ready when an instance is selected. Manual mode is ready when a
		   	// server name is typed. Both also need a login unless Windows authentication is
		   	// checked; the password may be empty.
		   	bool ok = false;
			if (rbAuto.Checked)
			{
				if (this.lbServers.SelectedIndex >= 0 && this.lbServers.Items.Count > 0)
				{
					if (leLogin.Text != string.Empty || rbWA.Checked)
					{
						ok = true;
					}
				}
			}
			else
			{
				if ((leServerName.Text != string.Empty) && (leLogin.Text != string.Empty || rbWA.Checked))
					ok = true;
			}
		
			// Only the third flag depends on the input; the first two are always passed as true.
			wizard.UpdateWizardButtons(true, true, ok);
		}

		/// <summary>
		/// zmena textu v leServerName edite
		/// </summary>
		private void leServerName_TextChanged(object sender, System.EventArgs e)
		{
			// This handler is shared by the server name, login and password edits, so any
			// keystroke in them re-evaluates readiness.
			this.UpdateButtons();
		}

		/// <summary>
		/// zmena selectu v combobox
		/// </summary>
		private void lbServers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Zapne a vypne panely podla zvoleneho radia
		/// </summary>
		private void UpdatePanelStates()
		{
			// Only the panel belonging to the checked source radio accepts input, so the inactive
			// source cannot be edited.
			pnlAuto.Enabled = rbAuto.Checked;
			pnlUserMode.Enabled = rbUserMode.Checked;
		}

		/// <summary>
		/// Reakcie na zmeny radio buttonov
		/// </summary>
		private void RadiosCheckedChanged(object sender, System.EventArgs e)
		{
			// Panels are updated before buttons so that readiness is judged under the newly chosen
			// mode.
			this.UpdatePanelStates();
			this.UpdateButtons();
		}

		private void WizardPage4_VisibleChanged(object sender, System.EventArgs e)
		{
			bool tn = false;
			if (this.wizard.InternalParameters.ContainsKey("Connect"))
				tn = (bool)this.wizard.InternalParameters["Connect"];
		}

		private void lDb_Click(object sender, System.EventArgs e)
		{
		
		}

        private void rbWA_CheckedChanged(object sender, EventArgs e)
        {
            // rbWA and rbSql share this handler, and the credential edits are enabled only while
            // SQL authentication is checked.
            leLogin.Enabled = rbSql.Checked;
            lePassword.Enabled = rbSql.Checked;

        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.rbUserMode = new System.Windows.Forms.RadioButton();
            this.rbWA = new System.Windows.Forms.RadioButton();
            this.rbSql = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbEnableStore = new System.Windows.Forms.CheckBox();
            this.tbStoreName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlUserMode = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.leServerName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlAuto = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.lbServers = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.pnlUserMode.SuspendLayout();
            this.pnlAuto.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAuto
            // 
            this.rbAuto.AutoSize = true;
            this.rbAuto.Checked = true;
            this.rbAuto.Location = new System.Drawing.Point(22, 83);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(116, 17);
            this.rbAuto.TabIndex = 1;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "Vybrat ze seznamu";
            this.rbAuto.UseVisualStyleBackColor = true;
            this.rbAuto.CheckedChanged += new System.EventHandler(this.RadiosCheckedChanged);
            // 
            // rbUserMode
            // 
            this.rbUserMode.AutoSize = true;
            this.rbUserMode.Location = new System.Drawing.Point(22, 144);
            this.rbUserMode.Name = "rbUserMode";
            this.rbUserMode.Size = new System.Drawing.Size(155, 17);
            this.rbUserMode.TabIndex = 3;
            this.rbUserMode.Text = "Zadat nazev serveru rucne";
            this.rbUserMode.UseVisualStyleBackColor = true;
            this.rbUserMode.CheckedChanged += new System.EventHandler(this.RadiosCheckedChanged);
            // 
            // rbWA
            // 
            this.rbWA.AutoSize = true;
            this.rbWA.Location = new System.Drawing.Point(32, 3);
            this.rbWA.Name = "rbWA";
            this.rbWA.Size = new System.Drawing.Size(119, 17);
            this.rbWA.TabIndex = 23;
            this.rbWA.TabStop = true;
            this.rbWA.Text = "WindowsAutorizace";
            this.rbWA.UseVisualStyleBackColor = true;
            this.rbWA.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // rbSql
            // 
            this.rbSql.AutoSize = true;
            this.rbSql.Location = new System.Drawing.Point(187, 3);
            this.rbSql.Name = "rbSql";
            this.rbSql.Size = new System.Drawing.Size(97, 17);
            this.rbSql.TabIndex = 24;
            this.rbSql.TabStop = true;
            this.rbSql.Text = "SQL autorizace";
            this.rbSql.UseVisualStyleBackColor = true;
            this.rbSql.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbSql);
            this.panel1.Controls.Add(this.rbWA);
            this.panel1.Location = new System.Drawing.Point(16, 239);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(322, 25);
            this.panel1.TabIndex = 25;
            // 
            // chbEnableStore
            // 
            this.chbEnableStore.AutoSize = true;
            this.chbEnableStore.Location = new System.Drawing.Point(56, 38);
            this.chbEnableStore.Name = "chbEnableStore";
            this.chbEnableStore.Size = new System.Drawing.Size(282, 17);
            this.chbEnableStore.TabIndex = 29;
            this.chbEnableStore.Text = "Zpřístupnit datový sklad ostatním uživatelům počítače";
            this.chbEnableStore.UseVisualStyleBackColor = true;
            // 
            // tbStoreName
            // 
            this.tbStoreName.AcceptsReturn = true;
            this.tbStoreName.AcceptsTab = true;
            this.tbStoreName.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbStoreName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbStoreName.LabelSpacing = 8;
            this.tbStoreName.LabelText = "Název datového skladu";
            this.tbStoreName.Location = new System.Drawing.Point(135, 11);
            this.tbStoreName.Name = "tbStoreName";
            this.tbStoreName.Size = new System.Drawing.Size(203, 21);
            this.tbStoreName.TabIndex = 22;
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 14;
            this.underlineLabel1.Location = new System.Drawing.Point(13, 65);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(354, 15);
            this.underlineLabel1.TabIndex = 20;
            this.underlineLabel1.Text = "Vyberte SQL server na kterém chcete vytvořit datový sklad";
            // 
            // ulLogin
            // 
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLogin.GradientHeight = 1;
            this.ulLogin.GradientLength = 80;
            this.ulLogin.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLogin.LineStartLeft = 0;
            this.ulLogin.LineStartTop = 14;
            this.ulLogin.Location = new System.Drawing.Point(13, 221);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(312, 15);
            this.ulLogin.TabIndex = 19;
            this.ulLogin.Text = "Prihlasovaci udaje";
            // 
            // lePassword
            // 
            this.lePassword.AcceptsReturn = true;
            this.lePassword.AcceptsTab = true;
            this.lePassword.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePassword.LabelSpacing = 8;
            this.lePassword.LabelText = "Zadejte heslo";
            this.lePassword.Location = new System.Drawing.Point(144, 292);
            this.lePassword.Name = "lePassword";
            this.lePassword.PasswordChar = '●';
            this.lePassword.Size = new System.Drawing.Size(156, 21);
            this.lePassword.TabIndex = 9;
            this.lePassword.TextChanged += new System.EventHandler(this.leServerName_TextChanged);
            // 
            // leLogin
            // 
            this.leLogin.AcceptsReturn = true;
            this.leLogin.AcceptsTab = true;
            this.leLogin.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leLogin.LabelSpacing = 8;
            this.leLogin.LabelText = "Prihlasovaci jmeno";
            this.leLogin.Location = new System.Drawing.Point(144, 265);
            this.leLogin.Name = "leLogin";
            this.leLogin.Size = new System.Drawing.Size(156, 21);
            this.leLogin.TabIndex = 8;
            this.leLogin.TextChanged += new System.EventHandler(this.leServerName_TextChanged);
            // 
            // pnlUserMode
            // 
            this.pnlUserMode.Controls.Add(this.leServerName);
            this.pnlUserMode.Location = new System.Drawing.Point(48, 167);
            this.pnlUserMode.Name = "pnlUserMode";
            this.pnlUserMode.Size = new System.Drawing.Size(290, 42);
            this.pnlUserMode.TabIndex = 4;
            // 
            // leServerName
            // 
            this.leServerName.AcceptsReturn = true;
            this.leServerName.AcceptsTab = true;
            this.leServerName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.leServerName.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leServerName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.leServerName.LabelSpacing = 0;
            this.leServerName.LabelText = "Nazev instance";
            this.leServerName.Location = new System.Drawing.Point(8, 18);
            this.leServerName.Name = "leServerName";
            this.leServerName.Size = new System.Drawing.Size(244, 21);
            this.leServerName.TabIndex = 0;
            this.leServerName.TextChanged += new System.EventHandler(this.leServerName_TextChanged);
            this.leServerName.Leave += new System.EventHandler(this.leServerName_Leave);
            // 
            // pnlAuto
            // 
            this.pnlAuto.Controls.Add(this.lbServers);
            this.pnlAuto.Location = new System.Drawing.Point(48, 103);
            this.pnlAuto.Name = "pnlAuto";
            this.pnlAuto.Size = new System.Drawing.Size(290, 35);
            this.pnlAuto.TabIndex = 2;
            // 
            // lbServers
            // 
            this.lbServers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lbServers.FormattingEnabled = true;
            this.lbServers.Location = new System.Drawing.Point(0, 0);
            this.lbServers.Name = "lbServers";
            this.lbServers.Size = new System.Drawing.Size(290, 21);
            this.lbServers.TabIndex = 0;
            this.lbServers.SelectedIndexChanged += new System.EventHandler(this.lbServers_SelectedIndexChanged);
            this.lbServers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbServers_Format);
            // 
            // WizardPage4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chbEnableStore);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbStoreName);
            this.Controls.Add(this.underlineLabel1);
            this.Controls.Add(this.ulLogin);
            this.Controls.Add(this.lePassword);
            this.Controls.Add(this.leLogin);
            this.Controls.Add(this.pnlUserMode);
            this.Controls.Add(this.rbUserMode);
            this.Controls.Add(this.pnlAuto);
            this.Controls.Add(this.rbAuto);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage4";
            this.Padding = new System.Windows.Forms.Padding(10, 20, 20, 20);
            this.Size = new System.Drawing.Size(365, 342);
            this.VisibleChanged += new System.EventHandler(this.WizardPage4_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlUserMode.ResumeLayout(false);
            this.pnlUserMode.PerformLayout();
            this.pnlAuto.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
