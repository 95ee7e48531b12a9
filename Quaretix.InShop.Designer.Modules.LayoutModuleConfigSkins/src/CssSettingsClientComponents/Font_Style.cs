/*
 * A WinForms editor for the CSS font-style property. It pairs a drop-down whose positions map
 * one-to-one onto four keywords with a localized label. UpdateGUI swaps the designer's placeholder
 * items for four localized entries. Assigning Value selects the matching entry and previews
 * without saving. A selection change while events are not suppressed first saves through the
 * parent window and then previews. The disableEvents flag keeps those paths apart. Escape, from
 * the control or previewed from a child, returns navigation to the parent window through
 * SelectParent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  [CssElementIdentifier("font-style")]
  public partial class Font_Style : UserControl, ICssSettingsClientComponent
  {
    /// <summary>
    /// Host services whose LanguageManager supplies every displayed text, so it must be assigned
    /// before UpdateGUI or ShowPreview.
    /// </summary>
    private DesignerInfrastructure infrastructure;
    /// <summary>
    /// Target of saves, previews and Escape navigation; only SaveData checks it for null.
    /// </summary>
    private ICssSettingsParentWindow parentWindow;
    private string styleName;
    private string defaultValue;
    private string elementName;

    /// <summary>
    /// Set while the control selects an entry itself, so neither the change handler nor ShowPreview
    /// acts.
    /// </summary>
    private bool disableEvents = false;
    /// <summary>
    /// Keywords in the same order as the localized drop-down items.
    /// </summary>
    private string[] values = new String[] { "normal", "italic", "oblique", "inherit" };

    public Font_Style()
    {
      InitializeComponent();
    }

    public UserControl Control
    {
      get { return this; }
    }

    public DesignerInfrastructure Infrastructure
    {
      get
      {
        return infrastructure;
      }

      set
      {
        infrastructure = value;
      }
    }

    public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
    {
      get;
      set;
    }

    public ICssSettingsParentWindow ParentWindow
    {
      get
      {
        return parentWindow;
      }

      set
      {
        parentWindow = value;
      }
    }

    public string StyleName
    {
      get
      {
        return styleName;
      }

      set
      {
        styleName = value;
      }
    }

    public string DefaultValue
    {
      get
      {
        return defaultValue;
      }

      set
      {
        defaultValue = value;
      }
    }

    public string ElementName
    {
      get
      {
        return elementName;
      }

      set
      {
        elementName = value;
      }
    }

    public void SaveData()
    {
      if (parentWindow != null) parentWindow.SaveCssValue(this);
    }


    public string Value
    {
      get
      {
        // Maps the selected position back to its keyword, so a selection must exist, because -1 is
        // outside the array.
        return values[cbFontStyle.SelectedIndex];
      }
      set
      {
        disableEvents = true;
        // Normalises before matching, so a null value throws; " Italic" becomes "italic" and
        // selects index 1.
        string v = value.ToLower().Trim();
        bool found = false;
        for (int i=0; i<values.Length; i++)
        {
          if (String.Compare(values[i],v,false) == 0)
          {
            found = true;
            cbFontStyle.SelectedIndex = i;
            break;
          }
        }
        // Anything unmatched, such as "slanted", selects index 0, "normal".
        if (!found) cbFontStyle.SelectedIndex = 0;
        disableEvents = false;
        ShowPreview();
      }
    }

    public void UpdateGUI()
    {
      disableEvents = true;
      lblInfo.Text = infrastructure.LanguageManager.GetString(1589);
      // Replaces the designer's placeholder items with localized strings 1590 to 1593, one per
      // keyword in the same order.
      cbFontStyle.Items.Clear();
      for (int i = 1590; i <= 1593; i++)
        cbFontStyle.Items.Add(infrastructure.LanguageManager.GetString(i));
    }

    public void BeforeControlShow()
    {
    }


    public void SetDefaultValue()
    {
      // Reuses the setter's matching and fallback and refreshes the preview.
      Value = defaultValue;
    }

    private void ShowPreview()
    {
      if (disableEvents) return;

      // The parent may preview the bound CssXmlElement itself; when it returns false, a generated
      // HTML sample using the keyword and localized text 1495 is shown instead.
      if (parentWindow.ShowPreview(CssXmlElement)) { }
      else parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForFontStyle(this.Value, infrastructure.LanguageManager.GetString(1495)));
    }

    private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (disableEvents) return;

      SaveData();
      ShowPreview();
    }

    private void Font_Style_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape left unhandled by children returns selection to the parent item.
      if ((e.KeyCode == Keys.Escape)&&(!e.Handled))
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    /// <summary>
    /// Intercepts key messages bound for child controls before they process them.
    /// </summary>
    protected override bool ProcessKeyPreview(ref Message m)
    {
      // abych zachytil esc na cele zalozce
      KeyEventArgs e = new KeyEventArgs((Keys)m.WParam.ToInt32() | System.Windows.Forms.Control.ModifierKeys);
      // Only a key-down or system-key-down of Escape, with modifiers merged into the key data, is
      // taken over here.
      if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && e.KeyCode == Keys.Escape)
      {
        if (ActiveControl != null)
        {
          bool processEscape = true;
          if (ActiveControl is ComboBox)
          {
            ComboBox combobox = (ActiveControl as ComboBox);
            // While a combo list is open, Escape is left to close the list.
            if (combobox.DroppedDown) processEscape = false;
          }
          if (processEscape)
          {
            ((KeyEventArgs)e).SuppressKeyPress = true;
            ((KeyEventArgs)e).Handled = true;

            if (e.SuppressKeyPress)
            {
              // Removes character messages Escape already queued, so none is delivered after
              // navigation moves.
              RemovePendingMessages(WM_CHAR, WM_CHAR);
              RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
              RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
            }

            if (e.Handled)
            {
              parentWindow.SelectParent();
              // True tells WinForms the message is processed, so the focused child never gets it.
              return e.Handled;
            }
          }
        }
      }

      return base.ProcessKeyPreview(ref m);
    }

    /// <summary>
    /// Repeatedly calls PeekMessage with remove flag 1 on this handle until no message in the range
    /// is left.
    /// </summary>
    private void RemovePendingMessages(int msgMin, int msgMax)
    {
      if (IsDisposed)
        return;
      MSG msg = new MSG();
      IntPtr hwnd = Handle;
      while (PeekMessage(ref msg, new HandleRef(this, hwnd), msgMin, msgMax, 1))
      {

      }
    }

    /// <summary>
    /// Matches the Win32 MSG structure, with the point stored as two ints, for PeekMessage to fill.
    /// </summary>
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

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

    /// <summary>
    /// Standard Win32 message ids for keyboard and character messages.
    /// </summary>
    private const int WM_KEYDOWN = 0x0100;
    private const int VK_ESCAPE = 0x1b;
    private const int WM_KEYUP = 0x0101;
    private const int WM_CHAR = 0x0102;
    private const int WM_SYSCHAR = 0x0106;
    private const int WM_SYSKEYDOWN = 0x0104;
    private const int WM_SYSKEYUP = 0x0105;
    private const int WM_IME_CHAR = 0x0286;

  }
}
