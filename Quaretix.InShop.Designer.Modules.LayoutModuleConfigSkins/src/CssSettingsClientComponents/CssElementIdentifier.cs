/*
 * Class attribute carrying one identifier string, returned lower-cased through ComponentID while
 * the setter stores it unchanged.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  public class CssElementIdentifier : Attribute
  {
    public CssElementIdentifier(string id) { this.id = id; }
    private string id;
    public string ComponentID { get { return id.ToLower(); } set { id = value; } }
  }
}
