using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Pomocne kresleni pro prvky Designeru.
	/// </summary>
	public static class GraphicUtils
	{
		/// <summary>
		/// Cesta obdelniku se zaoblenymi rohy o polomeru radius.
		/// </summary>
		public static GraphicsPath RoundRectanglePath(float x, float y, float width, float height, float radius)
		{
			GraphicsPath path = new GraphicsPath();
			float diameter = Math.Min(radius * 2, Math.Min(width, height));
			if (diameter <= 0)
			{
				path.AddRectangle(new RectangleF(x, y, width, height));
				return path;
			}
			path.AddArc(x, y, diameter, diameter, 180, 90);
			path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
			path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
			path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
			path.CloseFigure();
			return path;
		}

		/// <summary>
		/// Vyplni (brush, muze byt null) a orami (pen, muze byt null) obdelnik se zaoblenymi rohy.
		/// </summary>
		public static void DrawRoundRectangle(Graphics graphics, Pen pen, Brush brush, float x, float y, float width, float height, float radius)
		{
			if (width <= 0 || height <= 0) return;
			SmoothingMode smoothing = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (GraphicsPath path = RoundRectanglePath(x, y, width, height, radius))
			{
				if (brush != null) graphics.FillPath(brush, path);
				if (pen != null) graphics.DrawPath(pen, path);
			}
			graphics.SmoothingMode = smoothing;
		}
	}
}
