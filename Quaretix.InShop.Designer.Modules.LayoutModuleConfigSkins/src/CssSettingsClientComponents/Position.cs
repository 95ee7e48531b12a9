/*
 * A WinForms editor for the CSS position property whose choices can be narrowed by assigning
 * AllowedValues. The drop-down is rebuilt from the five keywords filtered by that list, with
 * captions from getText. Value reads and writes by index into AllowedValues and keeps the pick in
 * selectedValue, so a rebuild can restore it. A nesting counter, not a flag, suppresses save and
 * preview while the control changes its own selection, because UpdateGUI locks and then calls
 * fillComboValues, which locks again. User picks save through the parent window, then preview.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  [CssElementIdentifier("position")]
  public partial class Position : UserControl, ICssSettingsClientComponent, Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ICssEnumerationSettingComponent
  {
    private DesignerInfrastructure infrastructure;
    private ICssSettingsParentWindow parentWindow;
    private string styleName;
    private string defaultValue;
    private string elementName;

    /// <summary>
    /// Depth of nested lockEvents calls; handlers act only at zero, and unlockEvents never takes it
    /// below zero. UpdateGUI with fillComboValues goes 0, 1, 2, 1, 0.
    /// </summary>
    private int eventsLock = 0;
    private string imageFullName;

    private string[] values = new String[] { "static","relative","fixed","absolute","inherit" };
    private string selectedValue = String.Empty;
    /// <summary>
    /// Null or empty means every keyword is allowed.
    /// </summary>
    private string[] allowedValues = null;

    public Position()
    {
      InitializeComponent();
    }

    void lockEvents() {
      eventsLock++;
    }

    void unlockEvents() {
      if (eventsLock > 0) eventsLock--;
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
        return AllowedValues[cbValues.SelectedIndex];
      }
      set
      {
        lockEvents();
        try
        {
          string v = value.ToLower().Trim();
          // Unknown input gives -1 and falls back to the first allowed entry; with allowedValues
          // {"relative","absolute"}, "fixed" selects "relative".
          cbValues.SelectedIndex = Array.IndexOf<string>(AllowedValues, v);
          if (cbValues.SelectedIndex == -1) cbValues.SelectedIndex = 0;
          // Remembered so fillComboValues can reselect it after the list is rebuilt.
          selectedValue = AllowedValues[cbValues.SelectedIndex];
        }
        finally
        {
          unlockEvents();
        }
        ShowPreview();
      }
    }

    string getText(string key) {
      // Keys get the "CssPositionSettingComponent." prefix, for example "Label" or
      // "cbValues.Items:fixed".
      string res = infrastructure.LanguageManager.GetString("Normal", "CssPositionSettingComponent."+key);
      return res;
    }

    public void UpdateGUI()
    {
      lockEvents();
      try
      {
        lblInfo.Text = getText("Label");


        fillComboValues();

        
        // Each GUI update writes the embedded float_box image into the designer's temp folder and
        // keeps its path in imageFullName.
        imageFullName = Path.Combine(infrastructure.DesignerPaths.Temp, "float_box.png");
        Quaretix.InShop.Designer.Modules.Properties.Resources.float_box.Save(imageFullName);
      }
      finally
      {
        unlockEvents();
      }
    }

    void fillComboValues()
    {
      lockEvents();
      try
      {
        cbValues.Items.Clear();
        foreach (string v in values)
        {
          bool ena=getIsValueAllowed(v);
          if (ena)
          cbValues.Items.Add(getText("cbValues.Items:" + v));
        }
        // Restores the remembered keyword; if it is not allowed or nothing was chosen yet, -1
        // leaves the list unselected.
        int idx = Array.IndexOf<string>(AllowedValues, selectedValue);
        cbValues.SelectedIndex = idx;
      }
      finally
      {
        unlockEvents();
      }
    }

    bool getIsValueAllowed(string value) {
      if ((allowedValues==null)||(allowedValues.Length==0)) return true; else {
        int i=Array.IndexOf<string>(allowedValues, value);
        return (i!=-1);
      }
    }

    public void BeforeControlShow()
    {
    }


    public void SetDefaultValue()
    {
      Value = defaultValue;
    }

    private void ShowPreview()
    {
      if (eventsLock != 0) return;

      // If the parent does not preview the CssXmlElement, the fallback caption joins label and
      // keyword, so a label "Position" with "absolute" reads "Position: absolute".
      if (parentWindow.ShowPreview(CssXmlElement)) { }
      else parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForPosition(this.Value, lblInfo.Text + ": " + Value));
    }

    private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLock != 0) return;

      SaveData();
      ShowPreview();
    }

    public string[] AllowedValues
    {
      get {
        // Without a restriction the full keyword list is returned.
        if ((allowedValues == null) || (allowedValues.Length == 0)) return values;
        return allowedValues;
      }
      set
      {
        allowedValues = value;
        // Changing the restriction rebuilds the list at once, so Infrastructure must already be
        // set.
        UpdateGUI();
      }
    }

    private void Position_KeyDown(object sender, KeyEventArgs e)
    {
      if ((e.KeyCode == Keys.Escape) && !e.Handled)
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }
  }
}
