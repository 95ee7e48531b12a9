using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Tlacitko, ktere se pri najeti mysi zvyrazni: ploche tlacitko (FlatStyle.Flat) dostane pri
	/// najeti ramecek a svetle pozadi HoverBackColor, jinak zustava bez ramecku.
	/// </summary>
	public class PKHoverButton : Button
	{
		private bool hover;

		public PKHoverButton()
		{
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			HoverBackColor = Color.FromArgb(229, 238, 250);
			HoverBorderColor = Color.FromArgb(150, 170, 200);
		}

		public Color HoverBackColor { get; set; }

		public Color HoverBorderColor { get; set; }

		/// <summary>
		/// Je nad tlacitkem mys.
		/// </summary>
		public bool IsHovered
		{
			get { return hover; }
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			hover = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hover = false;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			if (!hover || !Enabled || FlatStyle != FlatStyle.Flat)
				return;
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(70, HoverBackColor)))
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
			using (Pen pen = new Pen(HoverBorderColor))
				pevent.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}
}
