/*
 * Renders a small HTML subset in two cached stages. parse turns Text into a flat list of Run
 * records carrying their resolved font, colour and link, and ensureLayout gives each run its
 * rectangle for the current width. The parsed flag and layoutWidth track whether each stage is
 * current: setters that change markup inputs clear parsed, and contentChanged forces a new layout
 * and, with AutoHeight, resizes the control. OnPaint draws runs at their bounds, and the mouse
 * handlers hit-test the same bounds to show the hand cursor and raise LinkClicked. Fonts are
 * created once per style and size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Popisek s jednoduchym HTML: &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;br&gt;, &lt;p&gt;, &lt;h1&gt;,
	/// &lt;font color size&gt;, &lt;a href&gt; (udalost LinkClicked), &lt;img src&gt; (index nebo klic
	/// v ImageList), &lt;li&gt;, &lt;hr&gt; a entity. Zalomeni radku v textu je &lt;br&gt;. Text se
	/// zalamuje po slovech (WordBreakingEnabled) a zacina LeftIndent px od leveho okraje;
	/// s AutoHeight ma popisek vysku sveho obsahu.
	/// </summary>
	public class AVHTMLLabel : Control
	{
		/// <summary>
		/// Break ends a line; Paragraph ends a line and adds DefaultParagraphBottomMargin; Rule is
		/// a horizontal line on a row of its own.
		/// </summary>
		private enum RunKind { Word, Image, Break, Paragraph, Rule }

		/// <summary>
		/// Bounds is set by ensureLayout, and its Y is final only once its line has been finished.
		/// </summary>
		private class Run
		{
			public RunKind Kind;
			public string Text;
			public Font Font;
			public Color Color;
			public Image Image;
			public string Link;
			/// <summary>
			/// Set when whitespace came before the run in the source. Layout turns it into a single
			/// space width, so runs of whitespace collapse.
			/// </summary>
			public bool SpaceBefore;
			public Rectangle Bounds;
		}

		/// <summary>
		/// Group 1 is the closing slash, group 2 the tag name and group 3 the raw attribute text.
		/// </summary>
		private static readonly Regex tagRegex = new Regex(@"<(/?)(\w+)([^>]*)>", RegexOptions.Compiled);
		/// <summary>
		/// A value may be double-quoted, single-quoted or bare, and exactly one of groups 2 to 4
		/// holds it.
		/// </summary>
		private static readonly Regex attrRegex = new Regex(@"(\w+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.Compiled);

		/// <summary>
		/// Cache keyed by style and size. Runs hold references to these fonts, so clearing it is
		/// always followed by a reparse or by disposal.
		/// </summary>
		private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();
		private List<Run> runs = new List<Run>();
		private bool parsed;
		/// <summary>
		/// -1 means the layout is out of date; any other value is the width the current Bounds were
		/// computed for.
		/// </summary>
		private int layoutWidth = -1;
		private int contentHeight;
		private float maxLineWidth;

		private int leftIndent;
		private bool autoHeight;
		private ImageList imageList;
		private float h1Size = 14f;
		private Color h1Color = Color.Empty;
		private float defaultParagraphBottomMargin;
		private bool wordBreakingEnabled = true;

		public AVHTMLLabel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Kliknuti na odkaz &lt;a href&gt;; LinkText je hodnota href.
		/// </summary>
		public event EventHandler<LinkClickedEventArgs> LinkClicked;

		#region Vlastnosti

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return base.Text; }
			// Any change to the text forces a full reparse.
			set { base.Text = value; parsed = false; contentChanged(); }
		}

		/// <summary>
		/// LeftIndent and AutoHeight affect only layout, so the parsed runs stay valid.
		/// </summary>
		public int LeftIndent { get { return leftIndent; } set { leftIndent = value; contentChanged(); } }
		public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; contentChanged(); } }
		public ImageList ImageList { get { return imageList; } set { imageList = value; parsed = false; contentChanged(); } }

		/// <summary>
		/// Zdroj obrazku &lt;img src&gt;, ktere nejsou v ImageList.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Resources.ResourceManager ResourceManager { get; set; }
		public float H1Size { get { return h1Size; } set { h1Size = value; parsed = false; contentChanged(); } }
		public Color H1Color { get { return h1Color; } set { h1Color = value; parsed = false; contentChanged(); } }
		public bool WordBreakingEnabled { get { return wordBreakingEnabled; } set { wordBreakingEnabled = value; contentChanged(); } }

		/// <summary>
		/// Nastaveni, ktera popisku davaji soubory navrhare (editor pisma modulu vzhledu): obtekani objektu, zvyrazneni
		/// obrazku pod mysi, vyska vodorovne cary a zkraceni textu tremi teckami. Popisek je uchovava; kresli obrazky bez
		/// zvyrazneni, text neobteka objekty a cara &lt;hr&gt; ma svou vysku.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object FloatAroundRegions { get; set; }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object ObjectsToFloatAround { get; set; }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Owner { get; set; }
		public bool AutoEllipsis { get; set; }
		public float HorizontalLineHeight { get; set; }
		public bool Hovering { get; set; }
		public Color ImageHoverColor { get; set; }
		public bool ImageHoverEnabled { get; set; }
		public float ImageHoverPercent { get; set; }

		/// <summary>
		/// Mezera pod odstavcem (&lt;/p&gt;, &lt;/h1&gt;) v pixelech.
		/// </summary>
		public float DefaultParagraphBottomMargin { get { return defaultParagraphBottomMargin; } set { defaultParagraphBottomMargin = value; contentChanged(); } }

		/// <summary>
		/// Pravy okraj nejsirsiho radku (vcetne LeftIndent) pri soucasne sirce popisku.
		/// </summary>
		[Browsable(false)]
		public float MaxLineWidth
		{
			get { ensureLayout(); return maxLineWidth; }
		}

		/// <summary>
		/// Vyska obsahu pri soucasne sirce popisku.
		/// </summary>
		public int ContentHeight()
		{
			ensureLayout();
			return contentHeight;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			// Cached fonts come from the old font family, so they are dropped and every run is
			// rebuilt.
			clearFonts();
			parsed = false;
			contentChanged();
			base.OnFontChanged(e);
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			// The base colour is built into the runs at parse time.
			parsed = false;
			contentChanged();
			base.OnForeColorChanged(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Height-only changes keep the current layout, which depends only on width.
			if (Width != layoutWidth) contentChanged();
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged(e);
			contentChanged();
		}

		/// <summary>
		/// Marks the layout out of date. With AutoHeight it lays out at once and sets Height; that
		/// resize keeps the width, so OnSizeChanged does not call back here.
		/// </summary>
		private void contentChanged()
		{
			layoutWidth = -1;
			if (autoHeight)
			{
				ensureLayout();
				if (Height != contentHeight) Height = contentHeight;
			}
			Invalidate();
		}

		#endregion

		#region Rozbor HTML

		/// <summary>
		/// Always uses the control's font family; only style and size vary.
		/// </summary>
		private Font font(FontStyle style, float size)
		{
			string key = style + "|" + size;
			Font f;
			if (!fonts.TryGetValue(key, out f))
			{
				f = new Font(Font.FontFamily, size, style);
				fonts[key] = f;
			}
			return f;
		}

		private void clearFonts()
		{
			foreach (Font f in fonts.Values) f.Dispose();
			fonts.Clear();
		}

		private static Dictionary<string, string> attributes(string text)
		{
			Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			// Later duplicates overwrite earlier ones, and names compare case-insensitively.
			foreach (Match m in attrRegex.Matches(text))
				result[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
			return result;
		}

		private static Color parseColor(string value, Color defaultColor)
		{
			// A colour that cannot be parsed falls back to the current colour instead of stopping
			// the parse.
			try { return ColorTranslator.FromHtml(value); }
			catch (Exception) { return defaultColor; }
		}

		private Image findImage(string source)
		{
			if (string.IsNullOrEmpty(source)) return null;
			int index;
			// A numeric src is only an ImageList index: out of range gives null with no key
			// lookup. Otherwise it tries an ImageList key, then a ResourceManager object that must
			// be an Image.
			if (imageList != null && int.TryParse(source, out index))
				return index >= 0 && index < imageList.Images.Count ? imageList.Images[index] : null;
			if (imageList != null && imageList.Images.ContainsKey(source)) return imageList.Images[source];
			return ResourceManager != null ? ResourceManager.GetObject(source) as Image : null;
		}

		private void parse()
		{
			runs = new List<Run>();
			// These are counters rather than flags, so nested bold stays on until the last closing
			// tag.
			int bold = 0, italic = 0, underline = 0;
			Stack<Color> colors = new Stack<Color>();
			Stack<float> sizes = new Stack<float>();
			Stack<string> links = new Stack<string>();
			// Each stack starts with a base entry that closing tags never pop, so unmatched
			// closing tags leave the defaults in force.
			colors.Push(ForeColor);
			sizes.Push(Font.Size);
			// null on the link stack means outside any link. An <a> without href pushes an empty
			// string, which still counts as a link.
			links.Push(null);
			bool space = false;

			// Every line ending becomes <br>: CRLF first, then lone LF and CR, so each break is
			// counted once.
			string text = (Text ?? string.Empty).Replace("\r\n", "<br>").Replace('\n', '\r').Replace("\r", "<br>");
			int position = 0;
			// The appended <end> matches at text.Length. It lets the loop also emit the text after
			// the last real tag and then stop.
			foreach (Match tag in tagRegex.Matches(text + "<end>"))
			{
				// text pred znackou: slova oddelena mezerami
				string plain = WebUtility.HtmlDecode(text.Substring(position, Math.Min(tag.Index, text.Length) - position));
				position = Math.Min(tag.Index + tag.Length, text.Length);
				// Style and colour are fixed for the whole text segment before this tag. Being
				// inside a link forces underline and blue.
				FontStyle style = (bold > 0 ? FontStyle.Bold : 0) | (italic > 0 ? FontStyle.Italic : 0) | (underline > 0 || links.Peek() != null ? FontStyle.Underline : 0);
				Color color = links.Peek() != null ? Color.Blue : colors.Peek();
				// Splitting on a captured whitespace group keeps the separators as parts. Plain
				// whitespace only sets the space flag, while a part holding a decoded non-breaking
				// space stays a visible word.
				foreach (string part in Regex.Split(plain, @"(\s+)"))
				{
					if (part.Length == 0) continue;
					if (part.Trim().Length == 0 && part.IndexOf('\u00a0') < 0) { space = true; continue; }
					runs.Add(new Run { Kind = RunKind.Word, Text = part, Font = font(style, sizes.Peek()), Color = color, Link = links.Peek(), SpaceBefore = space });
					space = false;
				}
				if (tag.Index >= text.Length) break;

				bool closing = tag.Groups[1].Value == "/";
				Dictionary<string, string> attrs = attributes(tag.Groups[3].Value);
				// Unknown tags have no effect, but the text inside them is still shown.
				switch (tag.Groups[2].Value.ToLowerInvariant())
				{
					case "b": case "strong": bold += closing ? -1 : 1; break;
					case "i": case "em": italic += closing ? -1 : 1; break;
					case "u": underline += closing ? -1 : 1; break;
					case "br": runs.Add(new Run { Kind = RunKind.Break }); space = false; break;
					case "p": case "div":
						// An opening p or div breaks the line; the closing tag ends a paragraph
						// with the bottom margin.
						runs.Add(new Run { Kind = closing ? RunKind.Paragraph : RunKind.Break });
						space = false;
						break;
					// List tags only break lines. <li> adds a bullet word, and space = true puts a
					// gap between the bullet and its text.
					case "ul": case "ol": case "li":
						runs.Add(new Run { Kind = RunKind.Break });
						if (!closing && tag.Groups[2].Value.ToLowerInvariant() == "li")
							runs.Add(new Run { Kind = RunKind.Word, Text = "\u2022", Font = font(style, sizes.Peek()), Color = color });
						space = !closing;
						break;
					case "hr": runs.Add(new Run { Kind = RunKind.Rule }); space = false; break;
					case "h1":
						runs.Add(new Run { Kind = closing ? RunKind.Paragraph : RunKind.Break });
						// h1 is bold at H1Size in H1Color, or in the current colour when H1Color
						// is empty. The closing tag pops one size and one colour.
						if (closing) { bold--; if (sizes.Count > 1) sizes.Pop(); if (colors.Count > 1) colors.Pop(); }
						else { bold++; sizes.Push(h1Size); colors.Push(h1Color.IsEmpty ? colors.Peek() : h1Color); }
						space = false;
						break;
					case "font":
						if (closing)
						{
							if (colors.Count > 1) colors.Pop();
							if (sizes.Count > 1) sizes.Pop();
						}
						else
						{
							string value;
							colors.Push(attrs.TryGetValue("color", out value) ? parseColor(value, colors.Peek()) : colors.Peek());
							// Sizes up to 7 are HTML steps: 2 pt per step from the base font, at
							// least 6. With a 9 pt font, size 5 gives 13 and size 1 gives 6 (5
							// raised to 6); larger values are taken as points.
							float size;
							// velikost 1..7 jako v HTML (3 = zakladni pismo), jinak body
							if (attrs.TryGetValue("size", out value) && float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size))
								sizes.Push(size <= 7 ? Math.Max(6f, Font.Size + (size - 3) * 2) : size);
							else
								sizes.Push(sizes.Peek());
						}
						break;
					case "a":
						if (closing) { if (links.Count > 1) links.Pop(); }
						else { string href; links.Push(attrs.TryGetValue("href", out href) ? href : string.Empty); }
						break;
					case "img":
						string src;
						Image image = attrs.TryGetValue("src", out src) ? findImage(src) : null;
						// An image whose source is not found is skipped entirely.
						if (image != null) { runs.Add(new Run { Kind = RunKind.Image, Image = image, Link = links.Peek(), SpaceBefore = space }); space = false; }
						break;
				}
			}
			parsed = true;
		}

		#endregion

		#region Rozvrzeni a kresleni

		private void ensureLayout()
		{
			// A reparse always forces a fresh layout.
			if (!parsed) { parse(); layoutWidth = -1; }
			if (layoutWidth == Width) return;
			layoutWidth = Width;

			int left = Padding.Left + leftIndent;
			// The right edge is kept at least one pixel past the left, so a label that is too
			// narrow still lays out.
			int right = Math.Max(left + 1, Width - Padding.Right);
			int x = left, y = Padding.Top, lineHeight = 0;
			float widest = 0;
			List<Run> line = new List<Run>();
			// Measuring "a a" and "aa" and taking the difference gives the width of one space in
			// the base font.
			int spaceWidth = TextRenderer.MeasureText("a a", Font, Size.Empty, TextFormatFlags.NoPadding).Width
				- TextRenderer.MeasureText("aa", Font, Size.Empty, TextFormatFlags.NoPadding).Width;

			// Aligns every run on the line to its bottom: top = y + lineHeight - run height, so a
			// 14 px word on a 20 px line sits 6 px down. An empty line still advances by
			// Font.Height, so consecutive breaks leave blank lines.
			Action finishLine = () =>
			{
				if (lineHeight == 0) lineHeight = Font.Height;
				foreach (Run r in line)
					r.Bounds = new Rectangle(r.Bounds.X, y + lineHeight - r.Bounds.Height, r.Bounds.Width, r.Bounds.Height);
				// widest is the right edge of the line's last run, which already includes the left
				// padding and LeftIndent.
				if (line.Count > 0) widest = Math.Max(widest, line[line.Count - 1].Bounds.Right);
				y += lineHeight;
				x = left;
				lineHeight = 0;
				line.Clear();
			};

			foreach (Run run in runs)
			{
				switch (run.Kind)
				{
					case RunKind.Break:
						finishLine();
						break;
					case RunKind.Paragraph:
						finishLine();
						y += (int)defaultParagraphBottomMargin;
						break;
					case RunKind.Rule:
						// A rule ends any pending line, then takes 7 px of height with the line
						// drawn 3 px down across the full text width.
						if (line.Count > 0) finishLine();
						run.Bounds = new Rectangle(left, y + 3, right - left, 1);
						y += 7;
						break;
					default:
						Size size = run.Kind == RunKind.Image ? run.Image.Size
							: TextRenderer.MeasureText(run.Text, run.Font, Size.Empty, TextFormatFlags.NoPadding);
						// A space is added only between runs on the same line, never at the start
						// of a line.
						int gap = run.SpaceBefore && line.Count > 0 ? spaceWidth : 0;
						// A run wraps only when something is already on the line, so a word wider
						// than the label still gets a line of its own and overflows. Without word
						// breaking, only explicit breaks start new lines.
						if (wordBreakingEnabled && line.Count > 0 && x + gap + size.Width > right)
						{
							finishLine();
							gap = 0;
						}
						run.Bounds = new Rectangle(x + gap, 0, size.Width, size.Height);
						x += gap + size.Width;
						lineHeight = Math.Max(lineHeight, size.Height);
						line.Add(run);
						break;
				}
			}
			if (line.Count > 0) finishLine();

			maxLineWidth = widest;
			// The content height includes the bottom padding and is what AutoHeight applies.
			contentHeight = y + Padding.Bottom;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ensureLayout();
			foreach (Run run in runs)
			{
				switch (run.Kind)
				{
					case RunKind.Word:
						// Drawn at the run's top-left with NoPadding, the same flag used to
						// measure it.
						TextRenderer.DrawText(e.Graphics, run.Text, run.Font, run.Bounds.Location, run.Color, TextFormatFlags.NoPadding);
						break;
					case RunKind.Image:
						e.Graphics.DrawImage(run.Image, run.Bounds);
						break;
					case RunKind.Rule:
						// A rule is drawn as a one-pixel line at the top of its bounds.
						e.Graphics.DrawLine(SystemPens.ControlDark, run.Bounds.Left, run.Bounds.Top, run.Bounds.Right, run.Bounds.Top);
						break;
				}
			}
		}

		/// <summary>
		/// Hit-tests the laid-out runs. Only word and image runs inside a link count, and the first
		/// match in run order wins.
		/// </summary>
		private Run linkAt(Point point)
		{
			ensureLayout();
			foreach (Run run in runs)
				if (run.Link != null && (run.Kind == RunKind.Word || run.Kind == RunKind.Image) && run.Bounds.Contains(point))
					return run;
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Cursor = linkAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Run run = linkAt(e.Location);
			// LinkText is the raw href, which is empty for an <a> without one.
			if (run != null && LinkClicked != null)
				LinkClicked(this, new LinkClickedEventArgs(run.Link));
		}

		protected override void Dispose(bool disposing)
		{
			// The cached fonts are owned by the label and disposed with it.
			if (disposing) clearFonts();
			base.Dispose(disposing);
		}

		#endregion
	}
}
