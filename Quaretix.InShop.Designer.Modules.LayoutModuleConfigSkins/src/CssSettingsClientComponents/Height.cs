/*
 * Edits one CSS length as a number in a CurrencyEdit plus a unit in a drop-down, and Value joins
 * or splits them as text such as "12.5px". Infrastructure supplies localized labels, and
 * ParentWindow receives saved values and preview requests. Programmatic updates run inside a lock
 * counter, and the change handlers, which save and refresh the preview, do nothing while it is
 * held. For top and left the shown number is the negation of the CSS value, and Escape calls the
 * parent's SelectParent.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {
  [CssElementIdentifier("height, top, left, min-height, max-height, line-height")]
  public class Height : System.Windows.Forms.UserControl, ICssSettingsClientComponent {
    private DesignerInfrastructure infrastructure;
    private ICssSettingsParentWindow parentWindow;
    private string styleName;
    private string defaultValue;
    private string elementName;
    /// <summary>
    /// Set by ElementName for top and left; the getter and setter of Value both negate, so the
    /// editor shows the opposite sign of the CSS text.
    /// </summary>
    private bool invertValue = false; // //pokud je true, je hodnota hodnota inverze
    /// <summary>
    /// Lets the Value setter keep a leading sign and the editor accept minus values;
    /// BeforeControlShow sets it only for top and left.
    /// </summary>
    private bool negativeEnabled = false;

    #region Explicitni aktivace VK_ESCAPE
 
    private const int WM_KEYDOWN = 0x0100;
    private const int VK_ESCAPE = 0x1B; // Escape
  
    // Constants required to suppress keypress event
    private const int WM_KEYUP = 0x0101;
    private const int WM_CHAR = 0x0102;
    private const int WM_SYSCHAR = 0x0106;
    private const int WM_SYSKEYDOWN = 0x0104;
    private const int WM_SYSKEYUP = 0x0105;
    private const int WM_IME_CHAR = 0x0286;
  
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);
  
    #endregion

    /// <summary>
    /// A counter rather than a flag, so an inner lock/unlock pair cannot release an outer one;
    /// unlocking never drops below zero.
    /// </summary>
    private int eventsLock = 0;
    private void lockEvents() { eventsLock++; }
    private void unlockEvents() { if (eventsLock > 0) eventsLock--; }
    private bool eventsLocked() { return eventsLock > 0; }

    public Height() {
      InitializeComponent();
    }

    public System.Windows.Forms.UserControl Control {
      get { return this; }
    }

    public DesignerInfrastructure Infrastructure {
      get { return infrastructure; }
      set { infrastructure = value; }
    }

    public ICssSettingsParentWindow ParentWindow {
      get { return parentWindow; }
      set { parentWindow = value; }
    }

    public string StyleName {
      get { return styleName; }
      set { styleName = value; }
    }

    public string DefaultValue {
      get { return defaultValue; }
      set { defaultValue = value; }
    }

    public string ElementName {
      get { return elementName; }
      set { 
        elementName = value; 
        invertValue = elementName == "top" || elementName == "left";
      }
    }

    public CssXmlElement CssXmlElement {
      get; set;
    }

    public void SaveData() {
      if(parentWindow != null) parentWindow.SaveCssValue(this);
    }

    public string Value {
      get {
        string itemname = string.Empty;
        if(cbUnits.SelectedItem != null) itemname = cbUnits.SelectedItem.ToString();

        // A null number yields an empty string even when a unit is selected; with no unit selected
        // the number is returned bare.
        if(ceValue.IsNull) return string.Empty;

        double value = (double)ceValue.Value;
        if(invertValue) value = -value;
        return value.ToString(CultureInfo.GetCultureInfo("en-US")) + itemname;
      }
      set {
        lockEvents();
        try
        {
          string val = string.Empty;
          string measure = string.Empty;
          // Splits by character: digits and dots go to the number, a sign only at index 0 when
          // negatives are enabled, everything else to the unit. "-12.5px" with negatives on gives
          // "-12.5" and "px"; with them off the unit becomes "-px", which matches no item.
          for(int i = 0; i <= value.Length - 1; i++) { char ch = value[i];
            if(".0123456789".IndexOf(ch) > -1 || (negativeEnabled && i == 0 && (ch == '-' || ch == '+'))) val += value[i].ToString(); 
            else measure += value[i].ToString();
          }

          val = val.Trim();
          measure = measure.Trim().ToLower();

          if (String.IsNullOrEmpty(val))
          {
            // Input with no numeric part, such as "auto", stores this marker, which
            // ceValue_OnValueChanged also refuses to copy back into Value.
            ceValue.Value = -2147483648d; // Za CssXmlElement naplnovat NULL hodnotu
          } else {
            double temp;
            // Unparsable numbers such as "1.2.3" fall back to 0.
            if(!double.TryParse(val, NumberStyles.Float, CultureInfo.GetCultureInfo("en-US"), out temp)) temp = 0;
            if (invertValue) temp = -temp;
            ceValue.Value = temp;
          }
          // The unit must equal a list entry after lower-casing; otherwise IndexOf gives -1 and
          // the selection is cleared.
          this.cbUnits.SelectedIndex = this.cbUnits.Items.IndexOf(measure);
        }
        finally {
          unlockEvents();
        }
        ShowPreview();
      }
    }
   
    #region GUI

    private string getText(string key) {
      string win = infrastructure.LanguageManager.GetString("CssHeightSettingsClientComponents." + key);
      return win;
    }
    
    public void UpdateGUI() {
      lockEvents();
      try {
        lblInfo.Text = infrastructure.LanguageManager.GetString(1504);
      }
      finally {
        unlockEvents();
      }
    }

    public void BeforeControlShow() { 
      // Looks up an element-specific label and keeps the current text when the lookup returns
      // nothing.
      string value = infrastructure.LanguageManager.GetString("Normal", "CssHeightSettingComponent." + this.elementName);
      if (!String.IsNullOrEmpty(value)) this.lblInfo.Text = value;
      bool enableMinus = this.elementName == "top" || this.elementName == "left";
      this.setNegativeEnabled(enableMinus);
    }

    private void setNegativeEnabled(bool value) {
      this.negativeEnabled = value;
      this.ceValue.MinusValueEnabled = this.negativeEnabled;
    }
    #endregion

    public void SetDefaultValue() {
      Value = this.defaultValue;
    }

    #region Privates

    private void ShowPreview() {
      if(eventsLocked()) return;

      // The parent first gets the chance to preview the whole CssXmlElement; only when it returns
      // false is an HTML snippet built from Value for top, left or any other element. ParentWindow
      // must be set here, unlike in SaveData.
      if(parentWindow.ShowPreview(this.CssXmlElement)) { 
      }
      else { 
        string renderValue = this.Value;
        if(this.elementName == "top") parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForTop(renderValue, renderValue));
        else if (this.elementName == "left") parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForLeft(renderValue, renderValue));
        else parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForHeight(renderValue, renderValue));
      }
    }

    #endregion

    /// <summary>
    /// Wired to both OnValueChanged and TextChanged, so each text change saves and refreshes the
    /// preview.
    /// </summary>
    private void ceValue_OnValueChanged(object sender, EventArgs e) {
      if(eventsLocked()) return;
      CurrencyEdit edit = sender as CurrencyEdit;
      lockEvents();
      try {
        try{
          // Copies CurrentValue into Value under the lock so the assignment does not re-enter this
          // handler; any exception from this step is ignored and the save still runs.
          if (edit.Value != edit.CurrentValue && edit.CurrentValue != -2147483648d) edit.Value = edit.CurrentValue;
        }
        catch{}
      }
      finally { unlockEvents(); }
      SaveData();
      ShowPreview();
    }

    private void cbUnits_SelectedIndexChanged(object sender, EventArgs e) {
      if(eventsLocked()) return;
      SaveData();
      ShowPreview();
    }

    private void Height_KeyDown(object sender, KeyEventArgs e) {
      //Podchyceni Esc
      if(e.KeyCode == Keys.Escape && !e.Handled) {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    /// <summary>
    /// Definování zachycení klavesy Esc
    /// </summary>
    protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m) {
      KeyEventArgs keys = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);

      if(keys.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN) { 
        if(this.ActiveControl != null) { 
          #region Pokud je rozbalen combobox, tak ESC ignorujeme, jinak to bude kolidovat se zavrenim dialogu

          bool processEsc = true;
          if(this.ActiveControl is ComboBox) {
            ComboBox combo = this.ActiveControl as ComboBox;
            // An open drop-down needs Escape to close itself, so the message goes to the base
            // handler instead.
            if(combo.DroppedDown) processEsc = false;
          }                
          #endregion

          if(processEsc) { 
            keys.SuppressKeyPress = true;
            keys.Handled = true;
            if(keys.SuppressKeyPress) {
              // Drains the character messages queued for this Escape so no stray character reaches
              // a control after the parent is selected.
              RemovePendingMessages(WM_CHAR, WM_CHAR);
              RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
              RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
            }

            if(keys.Handled) {
              this.parentWindow.SelectParent();
              return keys.Handled;
            }
          }
        }
      }

      return base.ProcessKeyPreview(ref m);
    }

    private void RemovePendingMessages(int msgMin, int msgMax) {
      if (!IsDisposed)
      {
        MSG msg = default(MSG);
        while (PeekMessage(ref msg, new HandleRef(this, Handle), msgMin, msgMax, 1))
        {
        }
      }
    }

    /// <summary>
    /// Mirrors the Win32 MSG layout field by field for PeekMessage, with the point split into pt_x
    /// and pt_y.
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

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblInfo;
    private CurrencyEdit ceValue;
    private System.Windows.Forms.ComboBox cbUnits;

    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The unit items are lower-case to match the lowered unit in the Value setter, and
    /// DropDownList limits the user to these entries.
    /// </summary>
    private void InitializeComponent() {
      this.lblInfo = new System.Windows.Forms.Label();
      this.ceValue = new CurrencyEdit();
      this.cbUnits = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // lblInfo
      // 
      this.lblInfo.AutoSize = true;
      this.lblInfo.Location = new System.Drawing.Point(6, 6);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(27, 13);
      this.lblInfo.TabIndex = 0;
      this.lblInfo.Text = "Info";
      // 
      // ceValue
      // 
      this.ceValue.AutoUpdateInterval = 1500;
      this.ceValue.AutoUpdateValue = false;
      this.ceValue.CurrencyFormat = "{0}";
      this.ceValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceValue.IgnoreDecimalSeparator = false;
      this.ceValue.Location = new System.Drawing.Point(8, 20);
      this.ceValue.MaxLength = 20;
      this.ceValue.MinusValueEnabled = false;
      this.ceValue.Name = "ceValue";
      this.ceValue.NullString = "(nezadáno)";
      this.ceValue.NumberFormat = "#,##0.00";
      this.ceValue.Size = new System.Drawing.Size(82, 21);
      this.ceValue.TabIndex = 1;
      this.ceValue.Text = "0";
      this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceValue.TruncateNumberFormat = "#,##0.";
      this.ceValue.Value = 0D;
      this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      this.ceValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      // 
      // cbUnits
      // 
      this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbUnits.FormattingEnabled = true;
      this.cbUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
      this.cbUnits.Location = new System.Drawing.Point(94, 20);
      this.cbUnits.Name = "cbUnits";
      this.cbUnits.Size = new System.Drawing.Size(46, 21);
      this.cbUnits.TabIndex = 3;
      this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
      // 
      // Height
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.cbUnits);
      this.Controls.Add(this.ceValue);
      this.Controls.Add(this.lblInfo);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "Height";
      this.Size = new System.Drawing.Size(171, 62);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Height_KeyDown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

  }
}
