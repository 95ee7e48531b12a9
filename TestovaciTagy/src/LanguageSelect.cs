/*
 * Provides a language selector tag whose display options come from markup attributes. When an
 * attribute is missing or empty, ReadConfig fills it from the LanguageSelection configuration
 * section through the base GetConfigValue.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:LanguageSelect runat=server />")]
    public class LanguageSelect : InShopBaseTagProvider
    {
      private string _ShowMode;
      private string _ItemMode;
      /// <summary>
      /// Has a built-in default and, unlike ShowMode and ItemMode, is never read from configuration
      /// here.
      /// </summary>
      private string _SelectedLangClass = "selectedlanguage";
      
      [Bindable(true)]
      [Category("Appearance")]
      [ParsingType(ParseType.Phrase)] 
      public string ShowMode
      {
        get { return _ShowMode; }
        set { _ShowMode=value; }
      }
      
      [Bindable(true)]
      [Category("Appearance")]
      [ParsingType(ParseType.Phrase)] 
      public string ItemMode
      {
        get { return _ItemMode; }
        set { _ItemMode=value; }
      }
      
      [Bindable(true)]
      [Category("Appearance")]
      [ParsingType(ParseType.Phrase)] 
      public string SelectedLangClass
      {
        get { return _SelectedLangClass; }
        set { _SelectedLangClass=value; }
      }

      protected override void ReadConfig()
      {
        // Config is assigned before base.ReadConfig so that the base call already sees the
        // LanguageSelection name.
        Config = "LanguageSelection";
        base.ReadConfig();
        // Markup values win, and only null or empty ones fall back to configuration and then to
        // "linkhorizontal" or "code". For example, ItemMode="" becomes the configured ItemMode, or
        // "code" if there is none.
        if (String.IsNullOrEmpty(_ShowMode)) _ShowMode = (string) GetConfigValue("ShowMode", typeof(string), "linkhorizontal");
        if (String.IsNullOrEmpty(_ItemMode)) _ItemMode = (string) GetConfigValue("ItemMode", typeof(string), "code");
      }
    }
}
