/*
 * Extends the text-input dialog with one check box below the edit and grows the window to fit it;
 * callers set CheckCaption and CheckState before showing the dialog and read CheckState
 * afterwards.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// Dialog pro zadani textu se zaskrtavacim polickem pod polem.
	/// </summary>
	public class InputQueryCheckForm : InputQueryForm
	{
		private readonly CheckBox checkBox = new CheckBox();

		public InputQueryCheckForm()
		{
			// The base constructor has already laid out the form, so the 24 extra pixels move the
			// bottom-anchored buttons down while the top-anchored edit stays put. With a 360x130
			// client area and the edit bottom at 73, the box lands at (12, 81) and the buttons
			// move from y 95 to 119.
			ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + 24);
			checkBox.AutoSize = true;
			checkBox.Location = new System.Drawing.Point(LabeledEdit.Left, LabeledEdit.Bottom + 8);
			Controls.Add(checkBox);
		}

		public string CheckCaption
		{
			get { return checkBox.Text; }
			set { checkBox.Text = value; }
		}

		public bool CheckState
		{
			get { return checkBox.Checked; }
			set { checkBox.Checked = value; }
		}
	}
}
