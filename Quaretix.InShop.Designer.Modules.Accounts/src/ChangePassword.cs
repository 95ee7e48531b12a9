/*
 * Builds a password dialog entirely in code, then localizes and themes it. Callers preset Password
 * and RequestChange, show the dialog modally and read both back after OK. btnOK_Click blocks
 * closing while the password is empty or blank, so a password read after OK always has at least
 * one character that is not a space.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Zadani noveho hesla uctu (texty 206 az 211 jako ostatni dialogy hesla Designeru): heslo, jeho skryti
	/// a volba, ze si ho zakaznik musi pri pristim prihlaseni zmenit (RequestChange).
	/// </summary>
	public class ChangePassword : Form
	{
		private readonly AVThickPanel tpHeader = new AVThickPanel();
		private readonly Label lblPassword = new Label();
		private readonly TextBox tbPassword = new TextBox();
		private readonly CheckBox cbHidePassword = new CheckBox();
		private readonly CheckBox cbRequestChange = new CheckBox();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();

		public ChangePassword()
		{
			Font = new Font("Tahoma", 8.25f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(360, 170);

			tpHeader.Dock = DockStyle.Top;
			tpHeader.Height = 30;
			lblPassword.Location = new Point(12, 44);
			lblPassword.AutoSize = true;
			tbPassword.Location = new Point(12, 62);
			tbPassword.Width = 336;
			// Surrounding spaces are trimmed when focus leaves the box. Pressing Enter inside the
			// box triggers OK without leaving it, so no trim happens in that case.
			tbPassword.Leave += (sender, e) => tbPassword.Text = tbPassword.Text.Trim();
			cbHidePassword.Location = new Point(12, 90);
			cbHidePassword.AutoSize = true;
			// Text is hidden by default. The CheckedChanged handler reacts only to later changes,
			// so the initial masking is set separately below.
			cbHidePassword.Checked = true;
			cbHidePassword.CheckedChanged += (sender, e) => tbPassword.UseSystemPasswordChar = cbHidePassword.Checked;
			tbPassword.UseSystemPasswordChar = true;
			cbRequestChange.Location = new Point(12, 112);
			cbRequestChange.AutoSize = true;
			tbPassword.Name = "tbPassword";
			cbRequestChange.Name = "cbRequestChange";
			btnOK.Name = "btnOK";
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(192, 138);
			btnOK.Click += btnOK_Click;
			btnCancel.Name = "btnCancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(273, 138);
			Controls.AddRange(new Control[] { tbPassword, lblPassword, cbHidePassword, cbRequestChange, btnOK, btnCancel, tpHeader });
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			Text = InstanceInfo.Infrastructure.LanguageManager.GetString(206);
			tpHeader.Text = Text;
			lblPassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(208);
			cbHidePassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(209);
			// The check box and Cancel texts fall back to Czech defaults when the language manager
			// returns null or empty for them. The other texts are taken by number, with no
			// fallback.
			string requestChange = InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RequestChange");
			cbRequestChange.Text = string.IsNullOrEmpty(requestChange) ? "Vyžadovat změnu hesla při přihlášení" : requestChange;
			string cancel = InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Cancel");
			btnCancel.Text = string.IsNullOrEmpty(cancel) ? "Storno" : cancel;
			ThemeColorManager.ThemeForm(this);
			// Focus goes to the password box each time the form is shown.
			Shown += (sender, e) => tbPassword.Focus();
		}

		public string Password
		{
			get { return tbPassword.Text; }
			set { tbPassword.Text = value; }
		}

		/// <summary>
		/// Zakaznik si musi heslo pri pristim prihlaseni zmenit.
		/// </summary>
		public bool RequestChange
		{
			get { return cbRequestChange.Checked; }
			set { cbRequestChange.Checked = value; }
		}

		/// <summary>
		/// Prazdne heslo (i jen z mezer) se neprijme: okno zustane otevrene.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// This is true both for empty text and for text of spaces only, such as "   ".
			if (tbPassword.Text.Trim() == string.Empty)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(210),
					InstanceInfo.Infrastructure.LanguageManager.GetString(211),
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// The button has already set the form's DialogResult to OK. Resetting it to None
				// here keeps the modal form open, so the user can correct the password.
				DialogResult = DialogResult.None;
			}
		}
	}
}
