/*
 * Edits one color as two pieces of state, an opaque RGB value and a 0–100 transparency, and
 * derives everything else from them: the sample panel, the spin box, the CSS text and the alpha in
 * ColorValue. Every write goes through showValue, which pushes state into the child controls while
 * the updating counter makes their change events return early. As a result, only user actions (the
 * dialog, the spin box, an accepted code) raise OnDataChanged, and the property setters never do.
 * The code box is a second input, parsed on Enter or on leaving it, and a one-shot timer hides it
 * after a pause in typing when AutoHideCode is on.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Watermarking
{
  /// <summary>
  /// Vyber barvy: vzorek barvy (klik otevre dialog barev), pruhlednost v procentech a kod barvy v zapisu CSS
  /// (#rrggbb, rgba(r,g,b,a)), ktery lze prepsat; tlacitko "#" kod ukaze a skryje (AutoHideCode ho skryje sam
  /// po AutoHideCodeTimeout ms bez psani). ColorValue je barva s pruhlednosti (alfa), SolidColorValue tataz barva
  /// neprusvitna. Kazda zmena barvy uzivatelem vyvola OnDataChanged, ukazani a skryti kodu OnCodeVisibleChanged.
  /// </summary>
  public class SelectColor : UserControl
  {
    private readonly Label lblColor = new Label();
    private readonly Panel pnlSample = new Panel();
    private readonly Label lblTransparency = new Label();
    private readonly NumericUpDown numTransparency = new NumericUpDown();
    private readonly Button btnCode = new Button();
    private readonly TextBox tbCode = new TextBox();
    private readonly Timer hideCodeTimer = new Timer();
    /// <summary>
    /// Always stored with alpha 255; transparency is kept separately in the next field.
    /// </summary>
    private Color solidColor = Color.Black;
    private int transparency = 0;
    private bool codeVisible = false;
    /// <summary>
    /// A counter rather than a flag, so nested showValue calls would keep child events suppressed
    /// until the outermost one finishes.
    /// </summary>
    private int updating = 0;

    public SelectColor()
    {
      lblColor.AutoSize = true;
      lblColor.Text = "Barva:";
      lblColor.Location = new Point(0, 6);
      pnlSample.BorderStyle = BorderStyle.FixedSingle;
      pnlSample.Size = new Size(36, 18);
      pnlSample.Cursor = Cursors.Hand;
      pnlSample.Click += (sender, e) => chooseColor();
      btnCode.Text = "#";
      btnCode.Size = new Size(22, 20);
      btnCode.Click += (sender, e) => CodeVisible = !CodeVisible;
      lblTransparency.AutoSize = true;
      lblTransparency.Text = "Průhlednost %:";
      numTransparency.Size = new Size(48, 20);
      numTransparency.Minimum = 0;
      numTransparency.Maximum = 100;
      // Ignored while showValue writes the spin box. Otherwise the user's value becomes the state
      // and the code text is refreshed before listeners are told.
      numTransparency.ValueChanged += (sender, e) =>
      {
        if (updating > 0) return;
        transparency = (int)numTransparency.Value;
        showValue();
        dataChanged();
      };
      tbCode.Size = new Size(140, 20);
      tbCode.Visible = false;
      // Any text change restarts the auto-hide countdown, including the programmatic ones in
      // CodeVisible and showValue.
      tbCode.TextChanged += (sender, e) => restartHideTimer();
      tbCode.Leave += (sender, e) => acceptCode();
      tbCode.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) acceptCode(); };
      // The timer works as a one-shot: it stops on its first tick, and the box stays open while
      // the user is still in it.
      hideCodeTimer.Tick += (sender, e) =>
      {
        hideCodeTimer.Stop();
        if (!tbCode.Focused) CodeVisible = false;
      };
      // The default is 1500 ms. The setters below also run layoutControls, so the row is laid out
      // before the first paint.
      AutoHideCodeTimeout = 1500;
      LabelVisible = true;
      TransparencyVisible = true;
      Controls.AddRange(new Control[] { lblColor, pnlSample, btnCode, lblTransparency, numTransparency, tbCode });
      layoutControls();
      showValue();
    }

    #region Properties

    public DesignerInfrastructure Infrastructure { get; set; }

    /// <summary>
    /// Okno, ke kteremu se otevira dialog barev (jinak okno prvku).
    /// </summary>
    public Form ParentWindow { get; set; }

    /// <summary>
    /// Vlastni barvy dialogu barev.
    /// </summary>
    public int[] CustomColors { get; set; }

    public string DefaultValue { get; set; }

    public string ElementName { get; set; }

    public string StyleName { get; set; }

    public bool AutoEnabled { get; set; }

    public bool TransparentEnabled { get; set; }

    public bool AutoHideCode { get; set; }

    public int AutoHideCodeTimeout
    {
      get { return hideCodeTimer.Interval; }
      // Timer.Interval rejects values below 1, so 0 or a negative value becomes 1 ms.
      set { hideCodeTimer.Interval = Math.Max(1, value); }
    }

    public bool LabelVisible
    {
      get { return lblColor.Visible; }
      set { lblColor.Visible = value; layoutControls(); }
    }

    public Font ColorLabelFont
    {
      get { return lblColor.Font; }
      set { lblColor.Font = value; layoutControls(); }
    }

    public bool TransparencyVisible
    {
      get { return numTransparency.Visible; }
      set { numTransparency.Visible = lblTransparency.Visible = value; layoutControls(); }
    }

    public Font TransparencyLabelFont
    {
      get { return lblTransparency.Font; }
      set { lblTransparency.Font = value; layoutControls(); }
    }

    /// <summary>
    /// Barva bez pruhlednosti.
    /// </summary>
    public Color SolidColorValue
    {
      get { return solidColor; }
      set { solidColor = Color.FromArgb(255, value.R, value.G, value.B); showValue(); }
    }

    /// <summary>
    /// Pruhlednost 0 (neprusvitna) az 100 (zcela pruhledna).
    /// </summary>
    public int Transparency
    {
      get { return transparency; }
      // Clamped, e.g. 150 becomes 100 and -5 becomes 0.
      set { transparency = Math.Max(0, Math.Min(100, value)); showValue(); }
    }

    /// <summary>
    /// Barva s alfou podle pruhlednosti; nastaveni prevezme barvu i pruhlednost z alfy.
    /// </summary>
    public Color ColorValue
    {
      // alpha maps transparency back to 0–255, e.g. 50 gives round(127.5) = 128.
      get { return Color.FromArgb(alpha(transparency), solidColor.R, solidColor.G, solidColor.B); }
      set
      {
        solidColor = Color.FromArgb(255, value.R, value.G, value.B);
        // This is the inverse of alpha. For example, A = 128 gives round(12700 / 255) =
        // round(49.8) = 50, so 50 survives a round trip, and A = 0 gives 100.
        transparency = (int)Math.Round((255 - value.A) * 100 / 255d);
        showValue();
      }
    }

    /// <summary>
    /// Barva v zapisu CSS: #rgb/#rrggbb pro neprusvitnou, jinak rgba(r,g,b,a).
    /// </summary>
    public string CssValue
    {
      get
      {
        Color c = ColorValue;
        // Opaque colors use hex, e.g. #ff8000. Otherwise alpha is written as a two-decimal
        // fraction in invariant culture, so the separator is always a dot, e.g. A = 128 gives
        // rgba(255,128,0,0.50).
        if (c.A == 255)
          return string.Format("#{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B);
        return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3:0.00})", c.R, c.G, c.B, c.A / 255d);
      }
      set
      {
        Color color;
        // Unparsable text is ignored and the current color is kept.
        if (tryParseCss(value, out color))
          ColorValue = color;
      }
    }

    /// <summary>
    /// Ukazuje se kod barvy.
    /// </summary>
    public bool CodeVisible
    {
      get { return codeVisible; }
      set
      {
        // The early return limits OnCodeVisibleChanged to real changes.
        if (codeVisible == value) return;
        codeVisible = value;
        tbCode.Visible = value;
        if (value)
        {
          // Filled from the current color before the timer starts, so the box always opens with
          // the canonical code.
          tbCode.Text = CssValue;
          restartHideTimer();
        }
        else
          hideCodeTimer.Stop();
        if (OnCodeVisibleChanged != null) OnCodeVisibleChanged(this, EventArgs.Empty);
      }
    }

    #endregion

    public event EventHandler OnDataChanged;

    public event EventHandler OnCodeVisibleChanged;

    private static int alpha(int transparency)
    {
      // 0 gives 255 and 100 gives 0. Math.Round rounds .5 results to even, e.g. 70 gives
      // round(76.5) = 76.
      return (int)Math.Round(255 * (100 - transparency) / 100d);
    }

    private void layoutControls()
    {
      // Each control is placed from the previous one's Right, so a font or visibility change on
      // the auto-sized labels shifts everything after them; that is why those setters call this
      // method.
      int x = lblColor.Visible ? lblColor.Right + 4 : 0;
      pnlSample.Location = new Point(x, 3);
      btnCode.Location = new Point(pnlSample.Right + 2, 2);
      x = btnCode.Right + 8;
      lblTransparency.Location = new Point(x, 6);
      numTransparency.Location = new Point(lblTransparency.Right + 2, 2);
      tbCode.Location = new Point(lblColor.Visible ? pnlSample.Left : 0, 26);
    }

    private void showValue()
    {
      updating++;
      try
      {
        pnlSample.BackColor = solidColor;
        numTransparency.Value = transparency;
        // Skipped while the user is in the box, so their typing isn't overwritten.
        if (codeVisible && !tbCode.Focused)
          tbCode.Text = CssValue;
      }
      finally { updating--; }
    }

    private void dataChanged()
    {
      if (OnDataChanged != null) OnDataChanged(this, EventArgs.Empty);
    }

    private void restartHideTimer()
    {
      hideCodeTimer.Stop();
      if (AutoHideCode && codeVisible)
        hideCodeTimer.Start();
    }

    private void chooseColor()
    {
      using (ColorDialog dialog = new ColorDialog())
      {
        // The dialog works on the opaque color only; transparency is left as it is.
        dialog.Color = solidColor;
        dialog.FullOpen = true;
        if (CustomColors != null) dialog.CustomColors = CustomColors;
        // ParentWindow is cast to IWin32Window so ?? can fall back to the control's own form.
        if (dialog.ShowDialog((IWin32Window)ParentWindow ?? FindForm()) != DialogResult.OK) return;
        // Custom colors are kept even when the chosen color is unchanged, so the palette carries
        // over to the next dialog.
        CustomColors = dialog.CustomColors;
        // Picking the same color again raises no OnDataChanged.
        if (dialog.Color.ToArgb() == solidColor.ToArgb()) return;
        SolidColorValue = dialog.Color;
        dataChanged();
      }
    }

    /// <summary>
    /// Prevezme barvu napsanou v kodu; neplatny zapis vrati do pole platnou barvu.
    /// </summary>
    private void acceptCode()
    {
      Color color;
      // OnDataChanged fires only for a valid code that differs in full ARGB, so a change of alpha
      // alone counts.
      if (tryParseCss(tbCode.Text.Trim(), out color) && color.ToArgb() != ColorValue.ToArgb())
      {
        ColorValue = color;
        dataChanged();
      }
      // Always rewrites the box in canonical form: invalid text reverts, and e.g. "RGB( 255, 0, 0
      // )" becomes "#ff0000".
      tbCode.Text = CssValue;
    }

    private static bool tryParseCss(string value, out Color color)
    {
      color = Color.Empty;
      if (string.IsNullOrEmpty(value)) return false;
      // Spaces are removed and the text lower-cased first, so "RGBA( 0, 0, 0, 0.5 )" matches the
      // rgba( prefix.
      value = value.Replace(" ", string.Empty).ToLowerInvariant();
      try
      {
        if (value.StartsWith("rgba(") && value.EndsWith(")"))
        {
          // Strips "rgba(" and the closing parenthesis. Alpha is clamped to 0–1 and scaled, e.g.
          // 0.5 gives 128. R, g and b are passed as parsed, and an out-of-range value makes
          // FromArgb throw, which the catch turns into false.
          string[] parts = value.Substring(5, value.Length - 6).Split(',');
          if (parts.Length != 4) return false;
          double a = double.Parse(parts[3], CultureInfo.InvariantCulture);
          color = Color.FromArgb((int)Math.Round(Math.Max(0, Math.Min(1, a)) * 255), int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
          return true;
        }
        if (value.StartsWith("rgb(") && value.EndsWith(")"))
        {
          string[] parts = value.Substring(4, value.Length - 5).Split(',');
          if (parts.Length != 3) return false;
          color = Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
          return true;
        }
        // Any other text goes to ColorTranslator.FromHtml, which accepts #rrggbb, #rgb and named
        // colors.
        color = ColorTranslator.FromHtml(value);
        return !color.IsEmpty;
      }
      catch (Exception)
      {
        // Any parse failure ends here, reporting false with color still Color.Empty.
        return false;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The timer isn't held in a components container, so it is disposed here.
      if (disposing) hideCodeTimer.Dispose();
      base.Dispose(disposing);
    }
  }
}
