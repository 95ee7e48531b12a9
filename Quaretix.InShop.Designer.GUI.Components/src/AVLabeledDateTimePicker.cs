/*
 * Adds a caption label to the nullable date picker. All label properties are passed to an
 * AttachedLabel bound to this control, which keeps the label in the picker's parent beside it and
 * moves it whenever its text, font, position or spacing changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// NullableDateTimePicker s popiskem (LabelText, LabelFont, LabelPosition, LabelSpacing)
	/// umistenym vedle pole.
	/// </summary>
	public class AVLabeledDateTimePicker : NullableDateTimePicker
	{
		private readonly AttachedLabel label;

		public AVLabeledDateTimePicker()
		{
			label = new AttachedLabel(this);
		}

		/// <summary>
		/// Exposes the label control itself, which AttachedLabel positions; it is hidden from the
		/// property browser.
		/// </summary>
		[Browsable(false)]
		public Label Label
		{
			get { return label.Label; }
		}

		public string LabelText
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		public Font LabelFont
		{
			get { return label.Font; }
			set { label.Font = value; }
		}

		public LabelPosition LabelPosition
		{
			get { return label.Position; }
			set { label.Position = value; }
		}

		public int LabelSpacing
		{
			get { return label.Spacing; }
			set { label.Spacing = value; }
		}
	}
}
