/*
 * Paints a panel in layers. OnPaintBackground fills a linear gradient, or the normal background,
 * and can add a positioned BackgroundImage. OnPaint then draws Image, the Text to the right of it
 * within TextMargin, and each border line that is turned on. Every appearance setter invalidates,
 * so changes repaint at once. DisplayRectangle is shrunk by InnerMargin, which is where child
 * controls are laid out. With Resizable, the mouse handlers drag the edge away from the dock side,
 * never below MinimumSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Panel s prechodovym pozadim, volitelnymi okrajovymi carami, obrazkem a textem (titulkem).
	/// Podprvky se skladaji do plochy zmensene o InnerMargin; s Resizable lze panel tahem
	/// za spodni (u panelu ukotveneho vpravo/vlevo za bocni) okraj zvetsovat.
	/// </summary>
	public class AVGradientPanel : Panel
	{
		/// <summary>
		/// Thickness in pixels of the drag strip.
		/// </summary>
		private const int ResizeGrip = 4;

		private Color colorGradientStart = SystemColors.ControlLightLight;
		private Color colorGradientEnd = SystemColors.ControlLight;
		/// <summary>
		/// An angle of 90 degrees runs the gradient from the start colour at the top to the end
		/// colour at the bottom.
		/// </summary>
		private float gradientAngle = 90f;
		private bool drawGradient = true;
		private bool drawTopLine, drawBottomLine, drawLeftLine, drawRightLine;
		private Color frameTopColor = SystemColors.ControlDark, frameBottomColor = SystemColors.ControlDark;
		private Color frameLeftColor = SystemColors.ControlDark, frameRightColor = SystemColors.ControlDark;
		private Image image;
		private int imageXPos = 4, imageYPos = 4;
		private ImageAlign backgroundImageAlign = ImageAlign.TopLeft;
		private bool backgroundImageEnabled;
		private Padding innerMargin = Padding.Empty, textMargin = Padding.Empty;
		private StringAlignment horizontalStringAlignment = StringAlignment.Near;
		private StringAlignment verticalStringAlignment = StringAlignment.Near;
		private bool resizing;
		private int resizeStart;

		public AVGradientPanel()
		{
			// ResizeRedraw repaints the whole gradient on every resize.
			// SupportsTransparentBackColor allows a transparent BackColor when the gradient is
			// off.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			DoubleBufferedEnabled = true;
		}

		#region Vlastnosti

		public Color ColorGradientStart { get { return colorGradientStart; } set { colorGradientStart = value; Invalidate(); } }
		public Color ColorGradientEnd { get { return colorGradientEnd; } set { colorGradientEnd = value; Invalidate(); } }
		public float GradientAngle { get { return gradientAngle; } set { gradientAngle = value; Invalidate(); } }
		public bool DrawGradient { get { return drawGradient; } set { drawGradient = value; Invalidate(); } }

		public bool DrawTopLine { get { return drawTopLine; } set { drawTopLine = value; Invalidate(); } }
		public bool DrawBottomLine { get { return drawBottomLine; } set { drawBottomLine = value; Invalidate(); } }
		public bool DrawLeftLine { get { return drawLeftLine; } set { drawLeftLine = value; Invalidate(); } }
		public bool DrawRightLine { get { return drawRightLine; } set { drawRightLine = value; Invalidate(); } }
		public Color FrameTopColor { get { return frameTopColor; } set { frameTopColor = value; Invalidate(); } }
		public Color FrameBottomColor { get { return frameBottomColor; } set { frameBottomColor = value; Invalidate(); } }
		public Color FrameLeftColor { get { return frameLeftColor; } set { frameLeftColor = value; Invalidate(); } }
		public Color FrameRightColor { get { return frameRightColor; } set { frameRightColor = value; Invalidate(); } }

		/// <summary>
		/// Obrazek kresleny na pozici ImageXPos, ImageYPos; text zacina za nim.
		/// </summary>
		public Image Image { get { return image; } set { image = value; Invalidate(); } }
		public int ImageXPos { get { return imageXPos; } set { imageXPos = value; Invalidate(); } }
		public int ImageYPos { get { return imageYPos; } set { imageYPos = value; Invalidate(); } }

		/// <summary>
		/// BackgroundImage se kresli jen s BackgroundImageEnabled, umisteny podle BackgroundImageAlign.
		/// </summary>
		public ImageAlign BackgroundImageAlign { get { return backgroundImageAlign; } set { backgroundImageAlign = value; Invalidate(); } }
		public bool BackgroundImageEnabled { get { return backgroundImageEnabled; } set { backgroundImageEnabled = value; Invalidate(); } }

		public StringAlignment HorizontalStringAlignment { get { return horizontalStringAlignment; } set { horizontalStringAlignment = value; Invalidate(); } }
		public StringAlignment VerticalStringAlignment { get { return verticalStringAlignment; } set { verticalStringAlignment = value; Invalidate(); } }

		/// <summary>
		/// Odsazeni textu od okraju panelu (a od obrazku).
		/// </summary>
		public Padding TextMargin { get { return textMargin; } set { textMargin = value; Invalidate(); } }

		/// <summary>
		/// Odsazeni podprvku od okraju panelu.
		/// </summary>
		public Padding InnerMargin { get { return innerMargin; } set { innerMargin = value; PerformLayout(); Invalidate(); } }

		public bool DoubleBufferedEnabled
		{
			get { return DoubleBuffered; }
			set
			{
				DoubleBuffered = value;
				// AllPaintingInWmPaint and OptimizedDoubleBuffer are switched together with
				// DoubleBuffered, so background and foreground are painted into one buffer.
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value);
			}
		}

		/// <summary>
		/// ThemeColorManager.ThemeForm nastavi barvy prechodu jen panelum s ThemesEnabled.
		/// </summary>
		public bool ThemesEnabled { get; set; }

		/// <summary>
		/// Turns on the drag edge; it is off by default.
		/// </summary>
		public bool Resizable { get; set; }

		/// <summary>
		/// Text is shown to the designer again and invalidates on change because the panel draws it
		/// itself.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

		/// <summary>
		/// Sirka textu (titulku) v pixelech vcetne obrazku a odsazeni pred nim.
		/// </summary>
		public int TextWidth
		{
			// Adds textLeft to the measured text. TextMargin.Left 4, an image at X 4 with width 16
			// and 80 px of text give 104; TextMargin.Right is not included.
			get { return textLeft() + TextRenderer.MeasureText(Text ?? string.Empty, Font).Width; }
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				// The base rectangle is shrunk by InnerMargin on each side. A 200x100 panel with a
				// margin of 5 all round gives (5, 5, 190, 90).
				Rectangle r = base.DisplayRectangle;
				return new Rectangle(r.Left + innerMargin.Left, r.Top + innerMargin.Top,
					r.Width - innerMargin.Horizontal, r.Height - innerMargin.Vertical);
			}
		}

		#endregion

		#region Kresleni

		/// <summary>
		/// Text starts TextMargin.Left past the image's right edge (imageXPos + width). Without an
		/// image only the margin counts.
		/// </summary>
		private int textLeft()
		{
			int left = textMargin.Left;
			if (image != null) left += imageXPos + image.Width;
			return left;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			// An empty client area is skipped, because a gradient brush cannot be built from an
			// empty rectangle.
			if (r.Width <= 0 || r.Height <= 0) return;

			if (drawGradient)
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(r, colorGradientStart, colorGradientEnd, gradientAngle))
					e.Graphics.FillRectangle(brush, r);
			}
			else
				base.OnPaintBackground(e);

			// The background image is drawn over the fill only when BackgroundImageEnabled is set.
			if (backgroundImageEnabled && BackgroundImage != null)
				e.Graphics.DrawImage(BackgroundImage, backgroundImageBounds(BackgroundImage.Size, r));
		}

		/// <summary>
		/// Places the image relative to the client origin. Center, Top and Left centre it on the
		/// free axes, so a larger image gets a negative offset and is cropped evenly; unlisted
		/// alignments draw it top-left at natural size.
		/// </summary>
		private Rectangle backgroundImageBounds(Size size, Rectangle r)
		{
			switch (backgroundImageAlign)
			{
				case ImageAlign.Stretch: return r;
				case ImageAlign.Center: return new Rectangle((r.Width - size.Width) / 2, (r.Height - size.Height) / 2, size.Width, size.Height);
				case ImageAlign.Top: return new Rectangle((r.Width - size.Width) / 2, 0, size.Width, size.Height);
				case ImageAlign.Left: return new Rectangle(0, (r.Height - size.Height) / 2, size.Width, size.Height);
				case ImageAlign.BottomRight: return new Rectangle(r.Width - size.Width, r.Height - size.Height, size.Width, size.Height);
				case ImageAlign.Cover:
					// Cover scales by the larger of the two ratios, so the image fills both sides
					// and overflows one. A 100x50 image in a 200x200 panel gets scale 4, becomes
					// 400x200 and starts at x = -100. Math.Max(1, ...) prevents division by zero
					// for empty images.
					float scale = Math.Max((float)r.Width / Math.Max(1, size.Width), (float)r.Height / Math.Max(1, size.Height));
					Size covered = new Size((int)Math.Ceiling(size.Width * scale), (int)Math.Ceiling(size.Height * scale));
					return new Rectangle((r.Width - covered.Width) / 2, (r.Height - covered.Height) / 2, covered.Width, covered.Height);
				default: return new Rectangle(Point.Empty, size);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			if (image != null)
				g.DrawImage(image, imageXPos, imageYPos, image.Width, image.Height);

			if (!string.IsNullOrEmpty(Text))
			{
				int left = textLeft();
				// The text area runs from textLeft to Width minus TextMargin.Right and fills the
				// height inside TextMargin. InnerMargin does not affect it.
				RectangleF textRect = new RectangleF(left, textMargin.Top,
					Width - left - textMargin.Right, Height - textMargin.Vertical);
				using (StringFormat format = new StringFormat())
				using (Brush brush = new SolidBrush(ForeColor))
				{
					format.Alignment = horizontalStringAlignment;
					format.LineAlignment = verticalStringAlignment;
					// Text that does not fit is cut with an ellipsis.
					format.Trimming = StringTrimming.EllipsisCharacter;
					g.DrawString(Text, Font, brush, textRect, format);
				}
			}

			// Border lines are drawn last so they stay on top of the image and text. The -1 puts
			// them on the last visible pixel row or column.
			drawLine(g, drawTopLine, frameTopColor, 0, 0, Width - 1, 0);
			drawLine(g, drawBottomLine, frameBottomColor, 0, Height - 1, Width - 1, Height - 1);
			drawLine(g, drawLeftLine, frameLeftColor, 0, 0, 0, Height - 1);
			drawLine(g, drawRightLine, frameRightColor, Width - 1, 0, Width - 1, Height - 1);
		}

		private static void drawLine(Graphics g, bool draw, Color color, int x1, int y1, int x2, int y2)
		{
			if (!draw) return;
			using (Pen pen = new Pen(color))
				g.DrawLine(pen, x1, y1, x2, y2);
		}

		#endregion

		#region Zmena velikosti mysi

		/// <summary>
		/// Left and Right docking resize the width; every other dock, including None, resizes the
		/// height.
		/// </summary>
		private bool horizontalResize
		{
			get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
		}

		/// <summary>
		/// The grip lies on the edge away from the dock side. Undocked and Top-docked panels use
		/// the bottom edge.
		/// </summary>
		private bool onGrip(Point p)
		{
			if (horizontalResize)
				return Dock == DockStyle.Right ? p.X < ResizeGrip : p.X >= Width - ResizeGrip;
			return Dock == DockStyle.Bottom ? p.Y < ResizeGrip : p.Y >= Height - ResizeGrip;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (Resizable && e.Button == MouseButtons.Left && onGrip(e.Location))
			{
				resizing = true;
				// The start position is taken in screen coordinates, since a Right- or
				// Bottom-docked panel moves its origin as it resizes.
				resizeStart = horizontalResize ? Control.MousePosition.X : Control.MousePosition.Y;
				Capture = true;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (resizing)
			{
				int position = horizontalResize ? Control.MousePosition.X : Control.MousePosition.Y;
				int delta = position - resizeStart;
				// Right and Bottom panels grow when the edge moves toward lower coordinates, so
				// the delta is negated. Moving 10 px left on a Right-docked panel adds 10 px of
				// width.
				if (Dock == DockStyle.Right || Dock == DockStyle.Bottom) delta = -delta;
				// The size is clamped at MinimumSize.
				if (horizontalResize) Width = System.Math.Max(MinimumSize.Width, Width + delta);
				else Height = System.Math.Max(MinimumSize.Height, Height + delta);
				// Each move is measured from the previous one.
				resizeStart = position;
			}
			else if (Resizable)
				Cursor = onGrip(e.Location) ? (horizontalResize ? Cursors.SizeWE : Cursors.SizeNS) : Cursors.Default;
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Any button release ends the drag and releases capture, even when no drag was active.
			resizing = false;
			Capture = false;
			base.OnMouseUp(e);
		}

		#endregion
	}
}
