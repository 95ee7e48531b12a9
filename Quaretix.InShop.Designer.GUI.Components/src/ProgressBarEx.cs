using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Ukazatel prubehu se dvema pruhy: sedy pruh prednacitani (PreloadingValue z PreloadingMaximum)
	/// lezi pod zelenym pruhem hodnoty (Value z Maximum); uprostred je hodnota v procentech.
	/// Kresli se sam (UserPaint), takze oba pruhy vypadaji stejne na kazde platforme.
	/// </summary>
	public class ProgressBarEx : ProgressBar
	{
		private int preloadingMaximum = 100;
		private int preloadingValue;

		public ProgressBarEx()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public ProgressBarEx(IContainer container)
			: this()
		{
			container.Add(this);
		}

		/// <summary>
		/// Maximum pruhu prednacitani; zmena se projevi pri dalsim prekresleni.
		/// </summary>
		[DefaultValue(100)]
		public int PreloadingMaximum
		{
			get { return preloadingMaximum; }
			set { preloadingMaximum = value; }
		}

		/// <summary>
		/// Hodnota pruhu prednacitani; zmena pruh prekresli.
		/// </summary>
		[DefaultValue(0)]
		public int PreloadingValue
		{
			get { return preloadingValue; }
			set
			{
				if (value == preloadingValue) return;
				preloadingValue = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = ClientRectangle;
			g.Clear(BackColor);
			ControlPaint.DrawBorder(g, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);

			Rectangle inner = Rectangle.Inflate(bounds, -2, -2);
			fill(g, inner, preloadingValue, preloadingMaximum, Color.Silver);
			fill(g, inner, base.Value - Minimum, Maximum - Minimum, Color.LightSeaGreen);

			TextRenderer.DrawText(g, base.Value.ToString() + " %", Font, inner, ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		private static void fill(Graphics g, Rectangle inner, int value, int maximum, Color color)
		{
			if (value <= 0 || maximum <= 0) return;
			int width = (int)Math.Round(inner.Width * Math.Min(1.0, (double)value / maximum));
			using (SolidBrush brush = new SolidBrush(color))
				g.FillRectangle(brush, inner.X, inner.Y, width, inner.Height);
		}
	}
}
