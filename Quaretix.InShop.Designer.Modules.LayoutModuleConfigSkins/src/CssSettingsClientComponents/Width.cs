/*
 * Edits a CSS length such as width, min-width or max-width as a number in an edit box plus a unit
 * chosen from a drop-down, and exposes the pair as one string through Value. User edits call
 * SaveData, which passes the control to the settings dialog through ParentWindow, and then refresh
 * the preview. eventsLock is a nesting counter that suppresses these reactions while the code
 * itself changes the controls, so loading a value does not save it back.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  [CssElementIdentifier("width, min-width, max-width")]
  public partial class Width : UserControl, ICssSettingsClientComponent
  {
    #region Attributes
    #region Private Attributes
    private DesignerInfrastructure infrastructure = null; // infrastructura aplikace

    private ICssSettingsParentWindow parentWindow = null; // referencni okno

    private string styleName; // jmeno stylu

    private string defaultValue; // vychozi hodnota atributu

    private string elementName; // nazev objektu

    /// <summary>
    /// Above zero while code is updating the controls; the change handlers and ShowPreview return
    /// at once then.
    /// </summary>
    private int eventsLock = 0;
    #endregion
    #endregion
    #region Constructor
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public Width()
    {
      InitializeComponent();
    }
    #endregion
    #region Properties
    #region Interface implementations
    #region ICssSettingsClientComponent implementation
    /// <summary>
    /// Reference na dany control tak, aby bylo mozno jej jako
    /// typ UserControl pridat do kontejneru typu Control.Controls.
    /// </summary>
    public UserControl Control
    {
      get
      {
        return this;
      }
    }

    /// <summary>
    /// Infrastruktura pro pristup k jadru designeru.
    /// </summary>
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

    /// <summary>
    /// Reference na nadrazene okno dialogu <c>CssSettingsDlg</c>.
    /// </summary>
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

    /// <summary>
    /// Jmeno nastavovane vlastnosti (elementu) v CSS tride.
    /// </summary>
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

    /// <summary>
    /// Jmeno vybraneho HTML elementu pro udavani jeho CSS vlastnosti.
    /// </summary>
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

    /// <summary>
    /// Vychozi hodnota dane vlastnosti elementu v CSS tride.
    /// </summary>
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

    /// <summary>
    /// xml node
    /// </summary>
    public LayoutModule.CssXmlElement CssXmlElement { get; set; }

    /// <summary>
    /// Ulozi editovana data.
    /// </summary>
    public void SaveData()
    {
      if (parentWindow != null)
        parentWindow.SaveCssValue(this);
    }

    /// <summary>
    /// Hodnota dane promenne.
    /// </summary>
    public string Value
    {
      // Formats the number with the en-US culture so the decimal mark is a dot, e.g. 12.5 with px
      // gives 12.5px; a null value in the box, or no unit selected, gives an empty string.
      get
      {
        if (ceValue.IsNull)
        {
          return string.Empty;
        }
        else
        {
          double dummy = ceValue.Value;
          if (cbUnits.SelectedItem != null)
            return ceValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")) + cbUnits.SelectedItem.ToString();
          else
          {
            if (cbUnits.SelectedItem == null)
              Codebooks.ProtocolSender.Instance.LogEvent("cbUnits.SelectedItem == null !!! > 26889320-b683-11df-8d81-0800200c9a66", Infrastructure);
            return string.Empty;
          }
        }
      }
      // Digits and dots form the number and every other character forms the unit, so 12.5px splits
      // into 12.5 and px. With no digits the box gets Int32.MinValue, digits that do not parse,
      // such as 1.2.3, give 0, and the unit is selected by its lower-case text.
      set
      {
        lockEvents();
        try
        {
          string valueString = string.Empty;
          string unitString = string.Empty;
          for (int i = 0; i <= value.Length - 1; i++)

            if (".0123456789".IndexOf(value[i]) > -1)
              valueString += value[i].ToString();
            else
              unitString += value[i].ToString();

          valueString = valueString.Trim();
          unitString = unitString.Trim().ToLower();
          if (string.IsNullOrEmpty(valueString))
          {
            ceValue.Value = Int32.MinValue;
          }
          else
          {
            double floatValue = 0.0;
            if (!double.TryParse(valueString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out floatValue))
            {
              floatValue = 0.0;
            }
            ceValue.Value = floatValue;
          }
          cbUnits.SelectedItem = unitString;
        }
        finally
        {
          unlockEvents();
        }
        // Runs after unlocking, since a locked ShowPreview returns without doing anything.
        ShowPreview();
      }
    }

    /// <summary>
    /// Aktualizuje GUI podle aktualniho nastaveni jazyka.
    /// </summary>
    public void UpdateGUI()
    {
      lockEvents();
      try
      {
        lblInfo.Text = infrastructure.LanguageManager.GetString(1503);
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Pripravi ovladaci prvek pred jeho zobrazenim.
    /// </summary>
    public void BeforeControlShow()
    {
      // Uses a label specific to the element name when one exists and otherwise keeps the text set
      // by UpdateGUI.
      string info = infrastructure.LanguageManager.GetString("Normal", "CssWidthSettingComponent." + elementName);
      if (!string.IsNullOrEmpty(info))
        lblInfo.Text = info;
    }

    /// <summary>
    /// Nastavi vychozi hodnotu daneho atributu.
    /// </summary>
    public void SetDefaultValue()
    {
      Value = defaultValue;
    }

    #endregion
    #endregion
    #endregion
    #region Methods
    #region Private methods
    private void lockEvents()
    {
      eventsLock++;
    }

    /// <summary>
    /// Never goes below zero, so an extra unlock cannot leave a negative count.
    /// </summary>
    private void unlockEvents()
    {
      if (eventsLock > 0)
        eventsLock--;
    }

    private bool eventsLocked()
    {
      return (eventsLock > 0);
    }

    /// <summary>
    /// The dialog may render the preview from CssXmlElement itself; only when that call returns
    /// false is a width sample built from Value.
    /// </summary>
    private void ShowPreview()
    {
      if (eventsLocked())
        return;

      if (parentWindow.ShowPreview(CssXmlElement))
        return;

      string val = Value;
      parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForWidth(val, val));
    }

    #endregion Private methods
    #endregion Methods
    #region Event handler

    /// <summary>
    /// Wired to both OnValueChanged and TextChanged of the edit box. Unless CurrentValue is
    /// Int32.MinValue, the typed value is copied into Value under the lock so the change it raises
    /// is ignored, and exceptions from the copy are dropped; the result is then saved and
    /// previewed.
    /// </summary>
    private void ceValue_OnValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked())
        return;

      if (sender is CurrencyEdit)
      {
        CurrencyEdit ce = sender as CurrencyEdit;

        lockEvents();
        try
        {
          try
          {
            if (ce.Value != ce.CurrentValue && ce.CurrentValue != Int32.MinValue)
              ce.Value = ce.CurrentValue;
          }
          catch { }
        }
        finally
        {
          unlockEvents();
        }
      }

      SaveData();
      ShowPreview();
    }

    private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked())
        return;

      SaveData();
      ShowPreview();
    }
    #endregion
    #region Control events

    /// <summary>
    /// An Escape not yet handled makes the dialog select the parent and is marked handled.
    /// </summary>
    private void Width_KeyDown(object sender, KeyEventArgs e)
    {
      if ((e.KeyCode == Keys.Escape) && (!e.Handled))
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    #endregion
  }
}
