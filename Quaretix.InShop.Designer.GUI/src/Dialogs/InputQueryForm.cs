/*
 * Builds a fixed-size modal dialog that asks for one line of text, with a heading panel, a
 * labelled edit and OK and Storno buttons. Callers set the heading, the label and the text through
 * the exposed controls, show the dialog modally and read the edit when the result is OK.
 * InputQueryCheckForm derives from this form and relies on the anchors chosen here.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// Dialog pro zadani textu (viz InputQuery.Show): titulkovy pruh, pole s popiskem nad nim
	/// a tlacitka OK (Enter) a Storno (Esc).
	/// </summary>
	public class InputQueryForm : Form
	{
		private readonly AVThinPanel thinPanel = new AVThinPanel();
		private readonly AVLabeledEdit labeledEdit = new AVLabeledEdit();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();

		public InputQueryForm()
		{
			Font = new Font("Tahoma", 8.25f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 130);

			thinPanel.Dock = DockStyle.Top;
			thinPanel.Height = 25;

			labeledEdit.LabelPosition = LabelPosition.Top;
			labeledEdit.LabelSpacing = 2;
			labeledEdit.SetBounds(12, 52, 336, 21);
			// The edit is anchored to the top and the buttons below it to the bottom right. When a
			// subclass enlarges the client area, the buttons slide down and leave a gap under the
			// edit.
			labeledEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(192, 95, 75, 23);
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			buttonCancel.Text = "Storno";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(273, 95, 75, 23);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Controls.Add(labeledEdit);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			Controls.Add(thinPanel);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ActiveControl = labeledEdit;
		}

		public AVThinPanel ThinPanel
		{
			get { return thinPanel; }
		}

		public AVLabeledEdit LabeledEdit
		{
			get { return labeledEdit; }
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
