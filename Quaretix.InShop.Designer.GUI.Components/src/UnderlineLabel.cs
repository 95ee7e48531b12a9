/*
 * Draws a horizontal gradient bar over a standard label, after the base class has painted the
 * text. Each property setter stores its value and calls Invalidate, so the bar is redrawn with the
 * new position, size or colours.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Popisek podtrzeny prechodovou carou: cara zacina v bode (LineStartLeft, LineStartTop),
	/// je GradientLength px dlouha a GradientHeight px vysoka a prechazi z GradientStartColor
	/// do GradientEndColor.
	/// </summary>
	public class UnderlineLabel : Label
	{
		private Color gradientStartColor = SystemColors.ControlDark;
		private Color gradientEndColor = SystemColors.Control;
		private int gradientHeight = 1;
		private int gradientLength = 100;
		private int lineStartLeft;
		private int lineStartTop = 14;

		public Color GradientStartColor { get { return gradientStartColor; } set { gradientStartColor = value; Invalidate(); } }
		public Color GradientEndColor { get { return gradientEndColor; } set { gradientEndColor = value; Invalidate(); } }
		public int GradientHeight { get { return gradientHeight; } set { gradientHeight = value; Invalidate(); } }
		public int GradientLength { get { return gradientLength; } set { gradientLength = value; Invalidate(); } }
		public int LineStartLeft { get { return lineStartLeft; } set { lineStartLeft = value; Invalidate(); } }
		public int LineStartTop { get { return lineStartTop; } set { lineStartTop = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// A zero or negative length or height would leave nothing to fill, and the gradient
			// brush would be built on an empty rectangle, so painting stops after the label text.
			if (gradientLength <= 0 || gradientHeight <= 0) return;

			Rectangle line = new Rectangle(lineStartLeft, lineStartTop, gradientLength, gradientHeight);
			// The brush rectangle is one pixel wider on each side than the filled bar. For
			// example, a bar at X=0 with width 100 gets a brush spanning -1 to 101, so every
			// filled pixel takes its colour from inside the gradient.
			using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(line.X - 1, line.Y, line.Width + 2, line.Height),
				gradientStartColor, gradientEndColor, LinearGradientMode.Horizontal))
				e.Graphics.FillRectangle(brush, line);
		}
	}
}
