/*
 * Factory for the one shop this namespace defines: its names, enum value, radio button,
 * accessories and wizard pages. EshopData wraps EPages and EAccessories as delegates in an EShop,
 * so the pages and the connector manager are created only when ChoiceExternalShop invokes them.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using System.Collections;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.EShopRychle
{
  public static class CreateInstance
  {
    public static String EshopSID()
    {
      return "eShopRychle";
    }

    public static String EShopName()
    {
      return "eShopRychle.cz";
    }

    public static ExternalShopNames EShopNameEnum()
    {
      return ExternalShopNames.EshopRychle;
    }

    public static RadioButton ERadioButton ( DesignerInfrastructure infrastructure )
    {
      RadioButton rb = new RadioButton();
      rb.Text = EShopName();
      rb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // Name is set to the same display name used for EShop.Name; ChoiceExternalShop maps the
      // checked button back to the enum through that shared string.
      rb.Name = EShopName();
      rb.Image = Properties.Resource.erychle;
      rb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      rb.AutoSize = false;
      rb.Left = 10; rb.Top = 10;
      rb.Width = 140;
      rb.Height = 45;
      return rb;
    }

    public static Accessories EAccessories ( DesignerInfrastructure infrastructure )
    {
      // The same name goes to both the Accessories and the connector manager, so both report one
      // instance name.
      String specificInstanceName = "EShopRychle";

      Accessories value = new Accessories(specificInstanceName);

      value.Infrastructure = infrastructure;

      value.ConnectorManager = new DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManager(infrastructure,
        new DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManagerSettings(), specificInstanceName, null);

      return value;
    }

    public static Hashtable EPages ()
    {
      Hashtable value = new Hashtable();
      // Keys must match the WizardEmptyPages keys created in WizardExternalShop, or these pages
      // are never displayed.
      value.Add(WizardPageKeys.GetData.ToString(), new GetFiles());
      value.Add(WizardPageKeys.ViewRunning.ToString(), new ViewRunning());
      return value;
    }

    public static EShop EshopData ( DesignerInfrastructure infrastructure )
    {
      EShop eshopType = new EShop(EShopName(), EShopNameEnum(),
                                  new GetPages ( EPages ) ,
                                  new GetAccessories ( EAccessories ));
      return eshopType;
    }
  }
}
