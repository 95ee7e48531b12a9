/*
 * Declares a collection-item tag control with four auto-implemented string settings: Constraint,
 * Value, ApplySearch and Mode. They start as null and carry no logic here.
 */
using System.Data;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.Data;
    using XmlSetting;

    [ToolboxData("<{0}:FilteredProductCount runat=server />")]
    public class FilteredProductCount : InshopBaseCollectionItemProvider
    {       
          public string Constraint {get;set;}
        public string Value { get; set; }
      public string ApplySearch { get; set; }
      public string Mode { get; set; }
    }
}
