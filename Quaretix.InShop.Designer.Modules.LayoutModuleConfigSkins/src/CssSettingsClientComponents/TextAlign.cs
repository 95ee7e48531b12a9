using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  [CssElementIdentifier("text-align")]
  public partial class TextAlign : UserControl, ICssSettingsClientComponent
  {
    #region Attributes
    #region Private Attributes
    private DesignerInfrastructure infrastructure = null; // infrastructura aplikace

    private ICssSettingsParentWindow parentWindow = null; // referencni okno

    private string styleName; // nazev atributu

    private string defaultValue; // vychozi hodnota atributu

    private string elementName; // nazev objektu

    /// <summary>
    /// While true, selection changes made from code neither save nor refresh the preview.
    /// </summary>
    private bool disableEvents = false;

    /// <summary>
    /// The order must match the four language strings added in UpdateGUI, because Value maps the
    /// combo's SelectedIndex straight into this array.
    /// </summary>
    private string[] values = new string[] { "left", "right", "center", "justify" };
    #endregion
    #endregion
    #region Constructor
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TextAlign()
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
    /// Hodnota daneho atributu.
    /// </summary>
    public string Value
    {
      get
      {
        return values[cbAlign.SelectedIndex];
      }
      set
      {
        disableEvents = true;
        // Input is lowercased and trimmed, so the case-sensitive compare below still accepts "
        // Center " and selects index 2.
        string value1 = value.ToLower().Trim();

        bool valueNotFound = false;
        for (int i = 0; i <= values.Length - 1; i++)
          if (String.Compare(values[i], value1, false) == 0)
          {
            valueNotFound = true;
            cbAlign.SelectedIndex = i;
            break;
          }

        // The flag is true only when a match was selected; any other value, including an empty
        // one, falls back to index 0, "left".
        if (!valueNotFound)
          cbAlign.SelectedIndex = 0; // nenalezena zadana hodnota -> zobrazim recital o tom,
                                     // ze vychozi je prvni

        disableEvents = false;
        // Called after events are re-enabled, since ShowPreview returns at once while they are
        // disabled.
        ShowPreview();
      }
    }

    /// <summary>
    /// Aktualizuje GUI podle aktualniho nastaveni jazyka.
    /// </summary>
    public void UpdateGUI()
    {
      disableEvents = true;
      lblInfo.Text = infrastructure.LanguageManager.GetString(1496);

      cbAlign.Items.Clear();
      // Four strings, one per entry of values and in the same order; they replace the items the
      // designer put into the combo.
      for (int i = 1497; i <= 1500; i++)
        cbAlign.Items.Add(infrastructure.LanguageManager.GetString(i));
    }

    /// <summary>
    /// Pripravi ovladaci prvek pred jeho zobrazenim.
    /// </summary>
    public void BeforeControlShow() { }

    /// <summary>
    /// Nastavi vychozi hodnotu daneho atributu.
    /// </summary>
    public void SetDefaultValue()
    {
      // Goes through the Value setter so the combo is updated and the preview refreshed.
      Value = defaultValue;
    }

    #endregion
    #endregion
    #endregion
    #region Methods
    #region Private methods
    private void ShowPreview()
    {
      if (disableEvents)
        return;

      // When the parent window handles the preview for CssXmlElement and returns true, no preview
      // is generated here.
      if (parentWindow.ShowPreview(CssXmlElement))
        return;

      parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCode("text-align: " + Value, infrastructure.LanguageManager.GetString(1495)));
    }
    #endregion Private methods
    #endregion Methods
    #region Event handler

    private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (disableEvents)
        return;

      // The value is saved before any preview is requested.
      SaveData();
      ShowPreview();
    }
    #endregion
    #region Control events

    private void TextAlign_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape moves the selection to the parent; marking it handled keeps it from being acted on
      // again.
      if ((e.KeyCode == Keys.Escape) && (!e.Handled))
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    #endregion
  }
}
