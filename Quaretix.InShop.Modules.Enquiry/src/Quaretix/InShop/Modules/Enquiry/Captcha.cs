/*
 * Stores the settings of a captcha tag as plain properties on a collection item provider. The
 * settings are prefix, button class, version, length, and the content and character-set switches.
 * Captcha2 is the same control, except that its version starts as "2" instead of "1".
 */
using System;
using System.Web.UI;
using Quaretix.Tags;

namespace Quaretix.InShop.Modules.Enquiry {
  [ToolboxData("<{0}:Captcha runat=server />")]
  public class Captcha : InshopBaseCollectionItemProvider {

    private bool _contentOnly = false;
    private bool _onlyLowerCase = false;
    private bool _onlyUpperCase = false;
    /// <summary>
    /// Unlike the other character switches, this one is a string, and it is empty by default.
    /// </summary>
    private string _onlyNumbers = string.Empty;
    private string _Prefix;
    private string _Version = "1";

    public string Prefix { get { return _Prefix; } set { _Prefix = value; } }
    public string BtnClass { get; set; }
    public string Version { get { return _Version; } set { _Version = value; } }
    public string Length { get; set; }
    public bool ContentOnly {
      get { return _contentOnly; }
      set { _contentOnly = value; }
    }
    public string OnlyNumbers {
      get { return _onlyNumbers; }
      set { _onlyNumbers = value; }
    }
    public bool OnlyLowerCase {
      get { return _onlyLowerCase; }
      set { _onlyLowerCase = value; }
    }
    public bool OnlyUpperCase {
      get { return _onlyUpperCase; }
      set { _onlyUpperCase = value; }
    }
  }
  
  public class Captcha2 : Captcha
  {
    public Captcha2() : base()
    {
      // This runs after the base constructor, so it replaces the default "1".
      this.Version = "2";
    }
  }
}
