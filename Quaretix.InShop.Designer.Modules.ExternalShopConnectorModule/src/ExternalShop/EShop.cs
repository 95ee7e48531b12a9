/*
 * Read-only descriptor of one external shop: a display name, its ExternalShopNames value, and two
 * delegates that build the shop's wizard pages and accessories when called. ChoiceExternalShop
 * keys its lookups on Name and EnumName.
 */
using System;
using Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.Void;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop
{
  public class EShop
  {
    public EShop(string Name, ExternalShopNames EnumName,
                          GetPages GetPages, GetAccessories GetAccessories)
    {
      this.Name = Name;
      this.EnumName = EnumName;
      this.GetPages = GetPages;
      this.GetAccessories = GetAccessories;
    }

    public String Name { get; private set; }
    public ExternalShopNames EnumName { get; private set; }
    public GetPages GetPages { get; private set; }
    public GetAccessories GetAccessories { get; private set; }
  }
}
