/*
 * Per-shop bundle the wizard keeps for the chosen shop. It holds the instance name given at
 * construction, a connector manager, the designer infrastructure, and a DataWereChanged flag that
 * starts false. ConnectorManager and Infrastructure are set after construction.
 */
using System;
using Quaretix.InShop.DataExchange.DataConnectors.ExternalShop;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop
{
  public class Accessories
  {
    private string _specificInstanceName;

    private ExternalShopConnectorManager _conectorManager = null;

    private DesignerInfrastructure _infrastructure = null;

    public Accessories(string specificInstanceName)
    {
      this._specificInstanceName = specificInstanceName;
      this.DataWereChanged = false;
    }

    public Quaretix.InShop.DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManager ConnectorManager
    {
      get
      {
        // Throws a plain Exception instead of returning null, so callers must set the property
        // first, as CreateInstance.EAccessories does.
        if (this._conectorManager == null) throw new System.Exception("Uninitialized ConnectorManager");
        return this._conectorManager;
      }
      set
      {
        this._conectorManager = value;
      }
    }

    public DesignerInfrastructure Infrastructure
    {
      get
      {
        if (this._infrastructure == null) throw new System.Exception("Uninitialized Infrastructure");
        return this._infrastructure;
      }
      set
      {
        this._infrastructure = value;
      }
    }

    public bool DataWereChanged { get; set; }

    public String SpecificInstanceName
    {
      get
      {
        return this._specificInstanceName;
      }
    }
  }
}
