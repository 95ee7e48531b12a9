// Stand-in for the chart library's DrawGraph (namespace System.Anoop.Graph) as the polls module (073) calls it: a 3-D
// pie chart of labelled values with a legend giving each value and its share, drawn with System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Anoop.Graph
{
	public class DrawGraph
	{
		private const int PieWidth = 220;
		private const int PieHeight = 130;
		private const int Depth = 18;
		private const int Margin = 10;
		private const int LegendRow = 18;

		private static readonly Color[] Palette =
		{
			Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.Gold, Color.MediumOrchid,
			Color.DarkCyan, Color.Chocolate, Color.HotPink, Color.OliveDrab, Color.SlateGray
		};

		private readonly string[] labels;
		private readonly float[] values;
		private readonly string hAxisTitle;
		private readonly string vAxisTitle;
		private readonly string fontFamily;
		private readonly int alpha;

		/// <summary>
		/// Labels and values pair by index; the axis titles are not drawn by a pie chart; alpha (0-255) is the opacity
		/// of the slices.
		/// </summary>
		public DrawGraph(string[] labels, float[] values, string hAxisTitle, string vAxisTitle, string fontFamily, int alpha)
		{
			if (labels == null || values == null || labels.Length != values.Length)
				throw new ArgumentException("Every value needs its label.");
			this.labels = labels;
			this.values = values;
			this.hAxisTitle = hAxisTitle;
			this.vAxisTitle = vAxisTitle;
			this.fontFamily = string.IsNullOrEmpty(fontFamily) ? FontFamily.GenericSansSerif.Name : fontFamily;
			this.alpha = Math.Max(0, Math.Min(255, alpha));
		}

		/// <summary>
		/// The pie (slices in proportion to the values, the first from the top clockwise) with its side, and the legend
		/// to its right. Without any positive value the pie is drawn empty.
		/// </summary>
		public Bitmap Draw3DPieGraph()
		{
			float total = 0;
			foreach (float value in values)
				if (value > 0)
					total += value;

			using (Font font = new Font(fontFamily, 8.25f))
			{
				int legendWidth = 0;
				using (Bitmap measure = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(measure))
					for (int i = 0; i < labels.Length; i++)
						legendWidth = Math.Max(legendWidth, (int)g.MeasureString(LegendText(i, total), font).Width + LegendRow + 4);

				int width = Margin * 3 + PieWidth + legendWidth;
				int height = Math.Max(Margin * 2 + PieHeight + Depth, Margin * 2 + labels.Length * LegendRow);
				Bitmap bitmap = new Bitmap(width, height);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.Clear(Color.White);
					Rectangle pie = new Rectangle(Margin, Margin, PieWidth, PieHeight);
					if (total <= 0)
					{
						for (int d = Depth; d > 0; d--)
							g.FillEllipse(Brushes.DarkGray, pie.X, pie.Y + d, pie.Width, pie.Height);
						g.FillEllipse(Brushes.LightGray, pie);
						g.DrawEllipse(Pens.Gray, pie);
					}
					else
					{
						// the side first, from the bottom layer up, then the top
						for (int d = Depth; d > 0; d--)
							DrawSlices(g, new Rectangle(pie.X, pie.Y + d, pie.Width, pie.Height), total, true);
						DrawSlices(g, pie, total, false);
					}
					for (int i = 0; i < labels.Length; i++)
					{
						int y = Margin + i * LegendRow;
						Rectangle box = new Rectangle(Margin * 2 + PieWidth, y + 2, LegendRow - 6, LegendRow - 6);
						using (Brush brush = new SolidBrush(SliceColor(i, false)))
							g.FillRectangle(brush, box);
						g.DrawRectangle(Pens.Black, box);
						g.DrawString(LegendText(i, total), font, Brushes.Black, box.Right + 4, y);
					}
				}
				return bitmap;
			}
		}

		private void DrawSlices(Graphics g, Rectangle rectangle, float total, bool side)
		{
			float start = -90;
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] <= 0)
					continue;
				float sweep = values[i] / total * 360f;
				using (Brush brush = new SolidBrush(SliceColor(i, side)))
					g.FillPie(brush, rectangle, start, sweep);
				if (!side)
					g.DrawPie(Pens.DimGray, rectangle, start, sweep);
				start += sweep;
			}
		}

		private Color SliceColor(int index, bool side)
		{
			Color color = Palette[index % Palette.Length];
			if (side)
				return Color.FromArgb(alpha, color.R * 2 / 3, color.G * 2 / 3, color.B * 2 / 3);
			return Color.FromArgb(alpha, color);
		}

		private string LegendText(int index, float total)
		{
			float share = total > 0 && values[index] > 0 ? values[index] / total * 100f : 0;
			return string.Format("{0}: {1} ({2:0.#} %)", labels[index], values[index], share);
		}
	}
}
