/*
 * A login dialog built in code asks for a user name and password and shows the warehouse and
 * server names the caller assigns. It also offers a remember option, which the caller reads
 * through RememberLogin. The constructor fills the name from the config section. Every time the
 * form is shown, the password is cleared and focus goes to the first field still to fill.
 * SaveLastUsername writes the trimmed name back to that section and saves the whole config file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Prihlasovaci dialog: jmeno a heslo uctu ve zvolenem datovem skladu, volba zapamatovani udaju.
	/// Posledni prihlasene jmeno se uklada do konfigurace a dialog ho priste nabidne.
	/// </summary>
	public class frmLogin : Form
	{
		private const string CONFIG_SECTION_NAME = "Shop.BusinessLayer.Login";
		private const string LAST_USERNAME_KEY = "LastUsername";

		private Label lblInfo;
		private Label lblWarehouse;
		private Label lblServer;
		private TextBox txtUsername;
		private TextBox txtPassword;
		private CheckBox chkRemember;
		private Button btnOK;
		private Button btnCancel;

		public frmLogin()
		{
			InitializeComponent();
			ThemeColorManager.ThemeForm(this);
			// The stored name goes straight into the box, and the Shown handler then moves focus
			// to the password box whenever this text is non-empty.
			txtUsername.Text = Designer.Infrastructure.ConfigManager.ReadValue(CONFIG_SECTION_NAME, LAST_USERNAME_KEY);
		}

		private void InitializeComponent()
		{
			Languages.LanguageManager lm = Designer.Infrastructure.LanguageManager;

			Text = lm.GetString(17);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = true;
			Font = new Font("Tahoma", 8.25F);
			ClientSize = new Size(360, 210);

			lblInfo = new Label();
			lblInfo.Text = lm.GetString(18);
			lblInfo.SetBounds(12, 12, 336, 18);

			lblWarehouse = new Label();
			lblWarehouse.SetBounds(12, 36, 336, 18);

			lblServer = new Label();
			lblServer.SetBounds(12, 56, 336, 18);

			Label lblUsername = new Label();
			lblUsername.Text = lm.GetString(19);
			lblUsername.SetBounds(12, 87, 110, 18);
			txtUsername = new TextBox();
			txtUsername.Name = "txtUsername";
			txtUsername.SetBounds(128, 84, 220, 21);

			Label lblPassword = new Label();
			lblPassword.Text = lm.GetString(20);
			lblPassword.SetBounds(12, 114, 110, 18);
			txtPassword = new TextBox();
			txtPassword.Name = "txtPassword";
			txtPassword.UseSystemPasswordChar = true;
			txtPassword.SetBounds(128, 111, 220, 21);

			chkRemember = new CheckBox();
			chkRemember.Text = lm.GetString(2258);
			chkRemember.SetBounds(128, 138, 220, 20);

			btnOK = new Button();
			btnOK.Text = lm.GetString(10);
			btnOK.DialogResult = DialogResult.OK;
			btnOK.SetBounds(192, 172, 75, 25);

			btnCancel = new Button();
			btnCancel.Text = lm.GetString(13);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(273, 172, 75, 25);

			Controls.AddRange(new Control[] { lblInfo, lblWarehouse, lblServer, lblUsername, txtUsername, lblPassword, txtPassword, chkRemember, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Shown += new EventHandler(frmLogin_Shown);
		}

		private void frmLogin_Shown(object sender, EventArgs e)
		{
			// heslo se pri kazdem zobrazeni zadava znovu
			txtPassword.Text = string.Empty;
			if (txtUsername.Text.Length > 0)
				txtPassword.Focus();
			else
				txtUsername.Focus();
		}

		public string Username
		{
			// Trimmed, so "  bob " is returned as "bob"; Password, by contrast, is returned
			// exactly as typed.
			get { return txtUsername.Text.Trim(); }
			set { txtUsername.Text = value; }
		}

		public string Password
		{
			get { return txtPassword.Text; }
			set { txtPassword.Text = value; }
		}

		public string WarehouseName
		{
			// Tag keeps the bare name given to the setter while Text holds the localised caption,
			// so this returns null until a value has been set.
			get { return lblWarehouse.Tag as string; }
			set
			{
				lblWarehouse.Tag = value;
				lblWarehouse.Text = Designer.Infrastructure.LanguageManager.GetString(21) + ": " + value;
			}
		}

		public string ServerName
		{
			get { return lblServer.Tag as string; }
			set
			{
				lblServer.Tag = value;
				lblServer.Text = Designer.Infrastructure.LanguageManager.GetString(1969) + " " + value;
			}
		}

		public bool RememberLogin
		{
			get { return chkRemember.Checked; }
		}

		/// <summary>
		/// Ulozi jmeno uspesne prihlaseneho uzivatele do konfigurace.
		/// </summary>
		public void SaveLastUsername()
		{
			// Only UnauthorizedAccessException is caught; any other failure in writing or saving
			// the config propagates to the caller.
			try
			{
				Designer.Infrastructure.ConfigManager.WriteValue(CONFIG_SECTION_NAME, LAST_USERNAME_KEY, Username);
				Designer.Infrastructure.ConfigManager.SaveConfig(Path.Combine(Designer.Infrastructure.DesignerPaths.Config, "Config\\config.xml"));
			}
			catch (UnauthorizedAccessException exc)
			{
				// konfigurace muze byt jen pro cteni (program v chranenem adresari); jmeno se pak nepamatuje
				Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
			}
		}
	}
}
