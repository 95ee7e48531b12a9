/*
 * A WinForms editor for the CSS list-style-type property, choosing among eleven keywords through a
 * drop-down of fixed Czech descriptions. Most interface members are implemented explicitly, so
 * through the class itself only Value, CssXmlElement and SaveData are reachable. Assigning Value
 * selects the matching keyword, or clears the selection, and refreshes the preview. A user pick
 * runs the setter again, then saves and previews. An unknown value leaves no selection, and Value
 * then reads back the default value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  [CssElementIdentifier("list-style-type")]
  public partial class ListStyleType : UserControl, ICssSettingsClientComponent
  {
    private bool disableEvents;
    /// <summary>
    /// Keywords and the labels below form parallel arrays: label i is shown for keyword i, so both
    /// must keep the same length and order.
    /// </summary>
    private static string[] listStyleType = { "none",  "inherit", "disc", "circle", "square", "decimal", "decimal-leading-zero", "lower-roman", "upper-roman", "lower-latin", "upper-latin" };
    private static string[] listStyleTypeLabel = { "Bez symbolu",  "inherit",  "plný kruh",  "kružnice",  "čtverec",  "číslo (1. 2. 3.)",  "číslo z nevýznamnými nulami (001. 002. 003.)",  "malá římská abeceda (i. ii. iii. iv.)",  "velká římská abeceda (I. II. III. IV.)", "latinka malými písmeny (a. b. c. d.)", "latinka velkými písmeny (A. B. C. D.)" };

    public ListStyleType()
    {
      InitializeComponent();
    }

    private DesignerInfrastructure _Infrastructure = null;
    private ICssSettingsParentWindow _ParentWindow = null;

    DesignerInfrastructure ICssSettingsClientComponent.Infrastructure
    {
      get { return _Infrastructure; }
      set { _Infrastructure = value; }
    }

    ICssSettingsParentWindow ICssSettingsClientComponent.ParentWindow
    {
      get { return _ParentWindow; }
      set { _ParentWindow = value; }
    }

    UserControl ICssSettingsClientComponent.Control
    {
      get { return this; }
    }

    #region info

    private string styleName;
    string ICssSettingsClientComponent.StyleName
    {
      get { return styleName; }
      set { styleName = value; }
    }

    private string defaultValue;
    string ICssSettingsClientComponent.DefaultValue
    {
      get { return defaultValue; }
      set { defaultValue = value; }
    }

    public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
    {
      get;
      set;
    }

    #endregion

    #region Hodnoty comboboxu

    public string Value
    {
      get
      {
        // With nothing selected, the getter returns defaultValue instead, for example after an
        // unknown value was assigned.
        if (cbListStyle.SelectedIndex > -1)
        {
          return listStyleType[cbListStyle.SelectedIndex];
        }
        else
          return defaultValue;
      }
      set
      {
        // posunuti comboboxu na hodnotu

        disableEvents = true;
        bool found=false;
        for (int i = 0; i < listStyleType.Length; i++)
        {
          // The lower-cased input is compared exactly, without trimming, so "Disc" selects index 2
          // but " disc" matches nothing; a null value throws.
          if (listStyleType[i] == value.ToLower())
          {
            found = true;
            cbListStyle.SelectedIndex = i;
            break;
          }
        }
        if (!found)
        {
          // Clears the selection rather than choosing a first entry.
          cbListStyle.SelectedIndex = -1;
        }
        disableEvents = false;

        ShowPreview();
      }
    }

    #endregion

    private string elementName;
    string ICssSettingsClientComponent.ElementName
    {
      get { return elementName; }
      set { elementName = value; }
    }

    void ICssSettingsClientComponent.SetDefaultValue()
    {
      // posunuti comboboxu na hodnotu
      Value = defaultValue;
    }

    void ICssSettingsClientComponent.UpdateGUI()
    {
      // Fills the list only once; the labels are fixed, so later calls return early.
      if (cbListStyle.Items.Count > 0) return;
      for (int i = 0; i < listStyleType.Length; i++)
      {
        cbListStyle.Items.Add(listStyleTypeLabel[i]);
      }
    }

    private void ShowPreview()
    {
      if (disableEvents) return;

      // When the parent does not preview the CssXmlElement itself, a generated list sample for the
      // keyword is shown.
      if (_ParentWindow.ShowPreview(CssXmlElement)) { }
      else _ParentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForList(this.Value));
    }

    public void SaveData()
    {
      if (_ParentWindow != null) _ParentWindow.SaveCssValue(this);
    }

    void ICssSettingsClientComponent.BeforeControlShow()
    {
    }

    private void cbListStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
      // posunuti comboboxu na hodnotu
      if (cbListStyle.SelectedIndex > -1)
      {
        // Going through the setter leaves disableEvents false afterwards, so the check below
        // passes and the pick is saved and previewed.
        Value = listStyleType[cbListStyle.SelectedIndex];

        if (disableEvents) return;

        SaveData();
        ShowPreview();
      }
    }

    private void ListStyleType_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape not handled by a child sends selection to the parent item.
      if ((e.KeyCode == Keys.Escape) && !e.Handled)
      {
        _ParentWindow.SelectParent();
        e.Handled = true;
      }
    }
  }
}
