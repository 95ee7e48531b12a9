using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Textove pole bez ramecku, ktere prijme pruhlednou barvu pozadi (napr. vyhledavani na panelu
	/// nastenky): pruhledne pozadi se kresli barvou pozadi rodice.
	/// </summary>
	public class MKTransparentTextBox : TextBox
	{
		public MKTransparentTextBox()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BorderStyle = BorderStyle.None;
		}

		public override Color BackColor
		{
			get
			{
				Color color = base.BackColor;
				if (color.A < 255 && Parent != null)
					return Parent.BackColor.A == 255 ? Parent.BackColor : SystemColors.Window;
				return color;
			}
			set { base.BackColor = value; }
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			Invalidate();
		}
	}
}
