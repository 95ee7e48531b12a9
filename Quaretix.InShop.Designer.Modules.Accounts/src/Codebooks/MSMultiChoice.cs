/*
 * Builds a question dialog in code whose choice controls are supplied by the caller through
 * AddControl before it is shown. The same controls are kept in a list, so after closing the caller
 * reads their state from ListOfControls, together with Result and DoTheSameForAll.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Dialog s otazkou a volbami (prepinace, zaskrtavatka), ktere do nej vlozi volajici (AddControl);
	/// po zavreni dava Result (OK / Cancel), vlozene volby (ListOfControls) a priznak "Stejne pro vsechny"
	/// (DoTheSameForAll) pro hromadne akce.
	/// </summary>
	public class MSMultiChoice : Form
	{
		private readonly DesignerInfrastructure infrastructure;
		private readonly Label lblMessage = new Label();
		private readonly FlowLayoutPanel pnlChoices = new FlowLayoutPanel();
		private readonly CheckBox chbSameForAll = new CheckBox();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();
		private readonly List<Control> controls = new List<Control>();

		public MSMultiChoice(DesignerInfrastructure infrastructure, string message)
		{
			this.infrastructure = infrastructure;
			Font = new Font("Tahoma", 8.25f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(420, 220);
			// Result starts as Cancel, so a form that is never closed still reports Cancel.
			Result = DialogResult.Cancel;

			lblMessage.Dock = DockStyle.Top;
			lblMessage.Height = 48;
			lblMessage.Padding = new Padding(8);
			lblMessage.Text = message;

			pnlChoices.Dock = DockStyle.Fill;
			pnlChoices.FlowDirection = FlowDirection.TopDown;
			pnlChoices.Padding = new Padding(16, 0, 0, 0);

			Panel pnlButtons = new Panel();
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 36;
			chbSameForAll.Text = text("SameForAll", "Stejně pro všechny");
			chbSameForAll.Location = new Point(8, 8);
			chbSameForAll.AutoSize = true;
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(246, 6);
			btnCancel.Text = text("Cancel", "Storno");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(330, 6);
			pnlButtons.Controls.AddRange(new Control[] { chbSameForAll, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			Controls.Add(pnlChoices);
			Controls.Add(pnlButtons);
			// Docked controls are added fill first and top last. The message and the button bar
			// therefore take their edges, and the choices panel fills whatever space remains.
			Controls.Add(lblMessage);
			ThemeColorManager.ThemeForm(this);
		}

		/// <summary>
		/// Prida volbu; prvni vlozeny prepinac je vybrany.
		/// </summary>
		public void AddControl(Control control)
		{
			control.AutoSize = true;
			RadioButton radio = control as RadioButton;
			// Only the first RadioButton added is checked. The search runs before this control
			// joins the list, so later radio buttons keep their own state. Other control types are
			// added unchanged except for AutoSize.
			if (radio != null && controls.Find(c => c is RadioButton) == null)
				radio.Checked = true;
			controls.Add(control);
			pnlChoices.Controls.Add(control);
		}

		public List<Control> ListOfControls
		{
			get { return controls; }
		}

		public DialogResult Result { get; private set; }

		public bool DoTheSameForAll
		{
			get { return chbSameForAll.Checked; }
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Any close other than OK, including the title bar's close box, is reported as Cancel.
			Result = DialogResult == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel;
			base.OnFormClosed(e);
		}

		private string text(string key, string defaultText)
		{
			// Falls back to the given Czech text when there is no infrastructure, no language
			// manager, or an empty string for the key.
			string value = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(this, key) : null;
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}
}
