/*
 * Edits one CSS color property, chosen from the property names in the attribute, by wrapping a
 * ColorCombo that does the actual picking. The constructor gives the combo this control's buttons,
 * color-code box and transparency spinner, then listens to its selection and custom-color events.
 * User changes flow through colorValueChanged, which saves through the parent window and refreshes
 * the preview. Values set from code run under an event lock, so loading refreshes the preview but
 * does not save. An optional "auto" checkbox stands for "no value" (empty string), and Escape is
 * intercepted to move focus to the parent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.Modules.LayoutModuleConfigSkins;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{

  [CssElementIdentifier("-background, background-color, color, border-left-color, border-bottom-color, border-top-color, border-right-color, border-color")]
  public partial class BackgroundColor : UserControl, ICssSettingsClientComponent, ICssColorSettingComponent
  {
    /// <summary>
    /// Receives SaveCssValue, both ShowPreview calls and SelectParent on Escape; only SaveData
    /// tolerates it being null, so it must be set before a preview or key handling runs.
    /// </summary>
    private ICssSettingsParentWindow parentWindow;

    private string styleName;
    private string defaultValue;

    private string elementName;

    private bool isTransparentInList = false;
    private int transparency = 0;
    /// <summary>
    /// When false the checkbox is hidden and ignored by Value, so an empty value goes straight to
    /// the combo.
    /// </summary>
    private bool autoEnabled = false;

    /// <summary>
    /// Uložený index barvy, která se uloží mezi standardní
    /// </summary>
    private int _UnknownColorIndex = -1;

    private string transparentName;

    /// <summary>
    /// Nesting counter: while above zero, colorValueChanged, ShowPreview, custom-color forwarding
    /// and the save step of chbAuto_CheckedChanged return early; nested lock/unlock pairs release
    /// only at the outermost unlock.
    /// </summary>
    private int eventsLock = 0;

    private bool eventsLocked { get { return (eventsLock > 0); } }
    private void lockEvents() { eventsLock++; }
    /// <summary>
    /// Clamped at zero, so an extra unlock cannot make later locks ineffective.
    /// </summary>
    private void unlockEvents() { if (eventsLock > 0) eventsLock--; }

    private List<DerivedNamedColor> _predefinedColors;
    private NamedColorList _customColors;
    private bool transparentEnabled = false;

    /// <summary>
    /// Win32 message and key codes used by ProcessKeyPreview and RemovePendingMessages.
    /// </summary>
    const int WM_KEYDOWN = 0x100;
    const int VK_ESCAPE = 0x1B;

    const int WM_KEYUP = 0x101;    // Key up
    const int WM_CHAR = 0x102;     // Character input
    const int WM_SYSCHAR = 0x106;  // Character input with system key held down
    const int WM_SYSKEYDOWN = 0x104; // System key down (alt+key)
    const int WM_SYSKEYUP = 0x105;   // System key up
    const int WM_IME_CHAR = 0x286; // IME character input

    /// <summary>
    /// The combo drives the delete/new buttons, code box and spinner itself; this control only
    /// reacts to its two events.
    /// </summary>
    public BackgroundColor()
    {
      InitializeComponent();

      cbColors.DeleteColorButton = btnRemoveCustom;
      cbColors.NewColorButton = btnSelectColor;
      cbColors.ColorCodeBox = tbColorCode;
      cbColors.numTransparency = numTransparency;
      cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
      cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
    }
    
    public UserControl Control { get { return this; } }

    private DesignerInfrastructure infrastructure;
    /// <summary>
    /// Must be set before UpdateGUI, getText or ShowPreview, which read LanguageManager and
    /// DesignerPaths from it.
    /// </summary>
    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set 
      { 
        infrastructure = value;
        cbColors.setInfrastructure(value);
      }
    }

    public ICssSettingsParentWindow ParentWindow
    {
      get { return parentWindow; }
      set { parentWindow = value; }
    }

    /// <summary>
    /// Název elementu předaný jako parametr z CssXmlElementu
    /// </summary>
    public string ElementName
    {
      get { return elementName; }
      set { elementName = value; }
    }

    public string StyleName
    {
      get { return styleName; }
      set { styleName = value; }
    }

    public string DefaultValue
    {
      get { return defaultValue; }
      set { defaultValue = value; }
    }

    public CssXmlElement CssXmlElement { get; set; }

    #region ICssSettingsClientComponent Members

    /// <summary>
    /// Hands the whole component to the parent, which does the saving; without a parent nothing is
    /// stored.
    /// </summary>
    public void SaveData()
    {
      if (parentWindow != null) parentWindow.SaveCssValue(this);
    }

    public string ValueForPreview
    {
      get
      {
        if (autoEnabled && chbAuto.Checked)
        {
          return string.Empty;
        }
        else
        {
          return cbColors.CssValueForPreview;
        }
      }
    }

    public string Value
    {
      get
      {
        if (autoEnabled && chbAuto.Checked)
        {
          return string.Empty;
        }
        else
        {
          return cbColors.CssValue;
        }
      }
      // Sets checkbox and combo under the lock so their change events do not save. Example with
      // autoEnabled: "" checks the box and leaves the combo untouched; "#ff0000" clears the box
      // and loads the combo. The preview is refreshed after unlocking, but still skipped if an
      // outer lock is held.
      set
      {
        lockEvents();
        try
        {
          if (autoEnabled && string.IsNullOrEmpty(value))
          {
            chbAuto.Checked = true;
          }
          else
          {
            if (autoEnabled) chbAuto.Checked = false;
            cbColors.CssValue = value;
          }
        }
        finally
        {
          unlockEvents();
        }
        ShowPreview();
      }
    }

    /// <summary>
    /// Yields a fallback declaration value only while transparency is above zero and an item is
    /// selected; otherwise empty.
    /// </summary>
    private string getFallBackValue(bool forPreview)
    {
      if ((transparency > 0) && (cbColors.SelectedItem != null))
      {
        return cbColors.GetCssValue(false, forPreview);
      }
      else { return string.Empty; }
    }

    /// <summary>
    /// Returns null rather than an empty array when there is no fallback.
    /// </summary>
    private string[] getFallBackValues(bool forPreview)
    {
      string f = getFallBackValue(forPreview);
      if (!string.IsNullOrEmpty(f)) return new string[] { f }; else return null;
    }

    /// <summary>
    /// Common reaction to a user color change: save first, then preview.
    /// </summary>
    private void colorValueChanged()
    {
      if (eventsLocked) return;

      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// Runs locked so text changes trigger nothing. transparentName is cached here because
    /// ShowPreview uses it as the label for transparent colors.
    /// </summary>
    public void UpdateGUI()
    {
      lockEvents();
      try
      {
        chbAuto.Text = getText("chbAuto");

        
        lblInfo.Text = infrastructure.LanguageManager.GetString(1501); //Barva

        lblColorCode.Text = getText("lblColorCode");
        lblTransparency.Text = getText("lblTransparency");


        toolTip1.SetToolTip(btnSelectColor, getText("btnSelectColor.ToolTip")); //Vybrat vlastní barvu ze seznamu
        toolTip1.SetToolTip(numTransparency, getText("numTransparency.ToolTip")); // Určuje míru průhlednosti. 0% je naprostá neprůhlednost, 100% ...

        transparentName = getText("TransparentColor");
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Re-raised with this control as sender, and only when unlocked.
    /// </summary>
    private void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
    {
      if ((!eventsLocked) && (CustomColorsChanged != null)) CustomColorsChanged(this, e);
    }

    private void cbColors_OnColorSelected(object sender, EventArgs e)
    {
      colorValueChanged();
    }

    private string getText(string key)
    {
      return infrastructure.LanguageManager.GetString("Normal", "CssColorSettingComponent." + key);
    }

    /// <summary>
    /// The inherit label appears only while auto is checked. The source element is looked up from
    /// the tree root by the Inherit key and this element's name, and its name fills the localized
    /// format string. CssXmlElement must be set when autoEnabled is true.
    /// </summary>
    public void BeforeControlShow()
    {
      lblInheritFrom.Visible = chbAuto.Checked && autoEnabled;
      if (autoEnabled && (!string.IsNullOrEmpty(CssXmlElement.Inherit)))
      {
        CssXmlElement root = CssXmlElement.GetRoot();
        CssXmlElement fromElement = root.FindElement(this.CssXmlElement.Inherit, this.CssXmlElement.ElementName);
        if (fromElement != null)
        {
          string txt = getText("lblInheritFrom");
          lblInheritFrom.Text = String.Format(txt, fromElement.Name);
        }
        else lblInheritFrom.Text = string.Empty;
      }
      else lblInheritFrom.Visible = false;
    }

    /// <summary>
    /// Goes through the Value setter, so an empty default with auto enabled checks the checkbox.
    /// </summary>
    public void SetDefaultValue()
    {
      Value = defaultValue;
    }

    public bool AutoEnabled
    {
      get { return autoEnabled; }
      set 
      { 
        autoEnabled = value;
        setAutoEnabled(value);
      }
    }

    /// <summary>
    /// Without auto, the panel moves up into the checkbox's slot and is always enabled; with auto,
    /// it sits below the checkbox and is disabled while the box is checked.
    /// </summary>
    private void setAutoEnabled(bool value)
    {
      lockEvents();
      try
      {
        chbAuto.Visible = value;
        if (!value)
        {
          panelColor.Top = chbAuto.Top;
          panelColor.Enabled = true;
        }
        else
        {
          panelColor.Top = chbAuto.Top + chbAuto.Height;
          panelColor.Enabled = !chbAuto.Checked;
        }
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Nastaví náhled.
    /// </summary>
    private void ShowPreview()
    {
      // The parent gets the first chance; a true result means it rendered the preview itself.
      // Otherwise the label is built here: unknown non-derived colors show a localized text plus
      // the raw Value, no selection shows "ColorNotSet", and derived colors show their source
      // expression instead of the computed value.
      if (eventsLocked) return;

      // optimisation stuff, přeskakujeme některé věci
      if (parentWindow.ShowPreview(this.CssXmlElement))
      {
        // nastaveno v parent-window.        
      }
      else
      {
        string colorName;
        Color colorVal = Color.Empty;
        if (cbColors.SelectedItem != null) colorVal = cbColors.ColorForPreview;

        if (!cbColors.SelectedIsDerived && cbColors.SelectedIsUnknown)
          colorName = infrastructure.LanguageManager.GetString(1502) + " (" + Value + ")";
        else if (cbColors.SelectedItem == null)
          colorName = getText("ColorNotSet");
        else
        {
          string sourceValue = ValueForPreview;
          if (cbColors.SelectedIsDerived)
          {
            DerivedNamedColor namedColor = cbColors.SelectedItem as DerivedNamedColor;
            if (namedColor != null) sourceValue = namedColor.getDerivedCssSource();
          }
          colorName = cbColors.ColorName + " (" + sourceValue + ")";
        }

        string backStyle = string.Empty;
        bool repeat = false;
        // A checkerboard image is written to the temp folder only if it is missing, then tiled
        // behind the sample so transparency is visible.
        if ((colorVal == Color.Transparent) || (transparency > 0))
        {
          string backImagePath = Path.Combine(infrastructure.DesignerPaths.Temp, "samplebackground.png");
          if (!File.Exists(backImagePath)) Resources.samplebackground.Save(backImagePath);
          backStyle = "url('" + getFileUrl(backImagePath) + "')";
          repeat = true;
          if (colorVal == Color.Transparent) colorName = transparentName;
        }

        string code = ValueForPreview;
        string previewCode = string.Empty;

        // background-color is shown as a color swatch; other properties (text and border colors)
        // as styled text. Any fallback goes before the main declaration, e.g. "color: F; color:
        // C", so the later value wins where supported.
        if (elementName == "background-color")
        {
          if (!string.IsNullOrEmpty(FallBackValue))
            code = getFallBackValue(true) + "; background-color: " + code;
          previewCode = HTMLPreviewCodeGenerator.GenerateCodeForColor(code, colorName, backStyle, repeat);
        }
        else
        {
          if (!string.IsNullOrEmpty(FallBackValue))
            code = getFallBackValue(true) + "; " + this.ElementName + ": " + code;

          string styles = ElementName + ": " + code;
          string textTag = getTextTag(this.styleName);
          // Any tag beginning with "h" is treated as a title.
          bool isTitle = (textTag.ToLower().StartsWith("h"));
          string textStyles = string.Empty;
          previewCode = HTMLPreviewCodeGenerator.GenerateCommonCode(textStyles, styles, false, false, true, isTitle, textTag, colorName, string.Empty);
        }
        parentWindow.ShowPreview(previewCode);
      }
    }

    /// <summary>
    /// Splits the selector on spaces, '&gt;' and '+', skips class and id parts, and strips class or
    /// pseudo suffixes. Example: "div.box &gt; h2.title:hover" gives "div" (skipped) and then
    /// returns "h2"; returns empty if no p or h tag is found.
    /// </summary>
    private string getTextTag(string styleName)
    {
      string[] keys = styleName.ToLower().Split(new char[] { ' ', '>', '+' });
      foreach (var s in keys)
      {
        if ((s.Length > 0) && (s[0] != '.') && (s[0] != '#'))
        {
          string[] tagKeys = s.Split(new char[] { '.', ':' });
          string tag = tagKeys[0];
          if ((tag == "p") || tag.StartsWith("h")) return tag;
        }
      }
      return string.Empty;
    }

    private string getFileUrl(string path)
    {
      return "file:///" + path.Replace("\\", "/");
    }

    /// <summary>
    /// This setter and the two list setters below keep a copy in this control and forward the value
    /// to the combo.
    /// </summary>
    public bool TransparentEnabled
    {
      get { return transparentEnabled; }
      set 
      { 
        transparentEnabled = value;
        cbColors.TransparentEnabled = value;
      }
    }

    public string FallBackValue
    {
      get { return getFallBackValue(false); }
    }

    public string[] FallBackValues
    {
      get { return getFallBackValues(false); }
    }

    public List<DerivedNamedColor> PredefinedColors
    {
      get { return _predefinedColors; }
      set 
      { 
        _predefinedColors = value;
        cbColors.PredefinedColors = value;
      }
    }

    public NamedColorList CustomColors
    {
      get { return _customColors; }
      set 
      { 
        _customColors = value;
        cbColors.CustomColors = value;
      }
    }

    #endregion

    #region HSB_ColorComparer

    /// <summary>
    /// Combines the differences in alpha, hue (0–360), saturation and brightness (0–1) into one
    /// number. Alpha is weighted by 360·255·255, hue and saturation by 255·255 and brightness by
    /// 255, so alpha dominates the order.
    /// </summary>
    internal class HSB_ColorComparer : IComparer<Color>
    {
      public int Compare(Color c1, Color c2)
      {
        int v;
        float h, s, b;
        v = c1.A - c2.A;
        h = c1.GetHue() - c2.GetHue();
        s = c1.GetSaturation() - c2.GetSaturation();
        b = c1.GetBrightness() - c2.GetBrightness();

        return (int)(((((v * 360) + h + s) * 255f) + b) * 255f);
      }
    }

    #endregion

    #region Events
    public event EventHandler CustomColorsChanged;
    #endregion

    private void panel1_Paint(object sender, PaintEventArgs e)
    {

    }

    /// <summary>
    /// Panel and label state are updated even under the lock, so values set from code keep the UI
    /// in sync. Unchecking with nothing selected picks the first item, so Value is not left empty.
    /// </summary>
    private void chbAuto_CheckedChanged(object sender, EventArgs e)
    {
      panelColor.Enabled = !chbAuto.Checked;
      lblInheritFrom.Visible = chbAuto.Checked && autoEnabled;

      if (!chbAuto.Checked && (cbColors.SelectedItem == null)) cbColors.SelectedIndex = 0;
      if (eventsLocked) return;

      SaveData();
      ShowPreview();
    }

    private void btnRemoveCustom_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// -1 is ignored; only plain NamedColor items are passed on, not DerivedNamedColor ones.
    /// </summary>
    private void deleteCustomColor(int comboIndex)
    {
      if (comboIndex != -1)
      {
        if ((cbColors.Items[comboIndex] is NamedColor) && !(cbColors.Items[comboIndex] is DerivedNamedColor))
          deleteCustomColor(cbColors.Items[comboIndex] as NamedColor);
      }
    }

    private void deleteCustomColor(NamedColor color)
    {
    }
    
    private void deleteCustomColor(Color value)
    {
    }

    private void BackgroundColor_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape && !e.Handled)
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    /// <summary>
    /// Zachytí stisknutí klávesy ESC a upozorní parent UserControl
    /// </summary>
    /// <param name="m"></param>
    /// <returns></returns>
    protected override bool ProcessKeyPreview(ref Message m)
    {
      // The key comes from WParam plus the current modifiers; only an Escape key-down is handled.
      // An open combo drop-down keeps Escape for itself, so the first press closes the list.
      // Otherwise the queued character messages are removed so the focused child never sees the
      // Escape char, focus goes to the parent, and true consumes the key.
      KeyEventArgs keyeventargs = new KeyEventArgs(((Keys)(int)m.WParam) | ModifierKeys);
      if (keyeventargs.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
      {
        if (this.ActiveControl != null)
        {
          bool handleExitKey = true;
          if (this.ActiveControl is ComboBox)
          {
            ComboBox cb = this.ActiveControl as ComboBox;
            if (cb.DroppedDown) handleExitKey = false;
          }

          if (handleExitKey)
          {
            keyeventargs.SuppressKeyPress = true;
            keyeventargs.Handled = true;

            if (keyeventargs.SuppressKeyPress)
            {
              RemovePendingMessages(WM_CHAR, WM_CHAR);
              RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
              RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
            }

            if (keyeventargs.Handled)
            {
              parentWindow.SelectParent();
              return keyeventargs.Handled;
            }
          }
        }
      }

      return base.ProcessKeyPreview(ref m);
    }

    /// <summary>
    /// Matches the Win32 MSG layout expected by PeekMessage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct MSG
    {
      public IntPtr hwnd;
      public int message;
      public IntPtr wParam;
      public IntPtr lParam;
      public int time;
      public int pt_x;
      public int pt_y;
    }
    [DllImport("user32.dll", EntryPoint = "PeekMessage", CharSet = CharSet.Auto)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

    /// <summary>
    /// PeekMessage with remove flag 1 takes one matching message for this window per call; the loop
    /// ends when none in the range remain.
    /// </summary>
    private void RemovePendingMessages(int msgMin, int msgMax) {
      if (!this.IsDisposed) {
        MSG msg = new MSG();
        IntPtr handle = this.Handle;
        // Remove all messages in the message loop
        while (PeekMessage(ref msg, new HandleRef(this, handle), msgMin, msgMax, 1))
        {
        }
      }
    }

  }
}
