/*
 * Builds a fixed-size modal dialog that asks for one integer: a caption label on the left, a
 * numeric field on the right, and OK and Storno buttons that close it with their DialogResult.
 * Everything is set up in the constructor. Callers fill ThinPanel and InputCaption, seed
 * UpDown.Value, show the form modally and read UpDown.Value when the result is OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// Dialog pro zadani cisla (viz InputQuery.QueryCount): titulkovy pruh, popisek a pole
	/// s cislem, tlacitka OK (Enter) a Storno (Esc).
	/// </summary>
	public class InputQueryCountForm : Form
	{
		private readonly AVThinPanel thinPanel = new AVThinPanel();
		private readonly Label inputLabel = new Label();
		private readonly PKNumericUpDown upDown = new PKNumericUpDown();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();

		public InputQueryCountForm()
		{
			Font = new Font("Tahoma", 8.25f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 110);

			thinPanel.Dock = DockStyle.Top;
			thinPanel.Height = 25;

			inputLabel.AutoSize = true;
			inputLabel.Location = new Point(12, 42);

			upDown.SetBounds(160, 38, 128, 21);
			// Widening the range to the full int span lets any integer be entered. The control
			// holds its value as a decimal, so callers convert Value back.
			upDown.Minimum = int.MinValue;
			upDown.Maximum = int.MaxValue;
			upDown.ThousandsSeparator = true;
			upDown.SelectAllOnFocus = true;

			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(132, 75, 75, 23);

			buttonCancel.Text = "Storno";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(213, 75, 75, 23);

			Controls.Add(inputLabel);
			Controls.Add(upDown);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			Controls.Add(thinPanel);
			// Enter triggers OK and Esc triggers Storno, and each button's DialogResult then
			// closes the modal dialog with that result.
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			// Focus starts in the number field, so the user can type straight away.
			ActiveControl = upDown;
		}

		public AVThinPanel ThinPanel
		{
			get { return thinPanel; }
		}

		public string InputCaption
		{
			get { return inputLabel.Text; }
			set { inputLabel.Text = value; }
		}

		public NumericUpDown UpDown
		{
			get { return upDown; }
		}

		public Button ButtonOK
		{
			get { return buttonOK; }
		}

		public Button ButtonCancel
		{
			get { return buttonCancel; }
		}
	}
}
