/*
 * Plugs a loyalty settings screen into the designer host and turns product prices into loyalty
 * points. LoyaltySettingsModule answers the host's lifecycle calls. InitInfrastructure stores the
 * infrastructure, the invoker and the module instance in the shared static InstanceInfo.
 * CreatingInstance builds the single ModuleControl, Show docks it, and DisposingInstance saves it
 * and releases it. The LoyaltySetting property loads its settings lazily, and Refresh clears that
 * cache. MethodInvoker handles calls routed by method name, such as reloading settings or pricing
 * a product in points, and reads everything through InstanceInfo, so InitInfrastructure must run
 * first.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using LanguageManager;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
	public class LoyaltySettingsModule : IRestrictedDesignerModule, IDesignerModule, IIntegratedModule
	{
		public System.Guid ModuleUniqueID 
		{
			get { return new Guid("{3D7C6D65-7F64-45A3-AB70-34E816172E59}"); }
		}

		public string ModuleName
		{
			get { return this.GetType().Name; }
		}

		public DesignerModuleInstanceType InstanceType
		{
			get { return DesignerModuleInstanceType.SingleInstance; }
		}

		public DesignerModuleLayoutType LayoutType
		{
			get { return DesignerModuleLayoutType.Undocked; }
		}

		public UserControl ClientInstance
		{
			get
			{
				if (InstanceInfo.Instance != null)
					return InstanceInfo.Instance;
				else
					return null;
			}
		}

		public bool CanDispose
		{
			get
			{
				return true;
			}
		}

    public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.MARKETING",
                                                                  "MANAGER.MARKETING.CHANGE",
                                                                  "MANAGER.SETTING",
                                                                  "MANAGER.SETTING.CHANGE" };

		/// <summary>
		/// Must run before CreateTreeItems, the LoyaltySetting getter and any MethodInvoker call,
		/// because all of them read these static fields.
		/// </summary>
		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
    
		}

		public void CreateTreeItems(TreeItems treeItems)
		{
			string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModule.AgendTreeItem1.ToolTip");
			string text = InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModule.AgendTreeItem1.Text");
			// Adds one tree entry tied to this module's ID, with its text and tooltip taken from
			// the language manager by key.
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1135241, 100001, 4000, text, toolTip, Quaretix.InShop.Designer.Modules.Loyalty.Properties.Resources.clubcard_gift_24x24));

    }

		public void CreateToolBars(ToolBars toolBars)
		{
    }

		public bool CreatingInstance()
		{
			// An existing control is reused, so repeated calls keep one ModuleControl, as
			// SingleInstance declares.
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();

			return true;
		}

		public bool Show(System.Windows.Forms.ScrollableControl clientArea)
		{
			// clientArea is not used here; this line only styles the control and expects
			// CreatingInstance to have run, since Instance would otherwise be null.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			InstanceInfo.Instance.BackColor = Color.FromName("Control");
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null) 
			{
				// Settings are saved before Dispose because the control cannot be used once it is
				// disposed.
				InstanceInfo.Instance.SaveSettings(false);
				InstanceInfo.Instance.Dispose();
			}
			// Cleared in every case so that the next CreatingInstance builds a new control.
			InstanceInfo.Instance = null;
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// A new invoker is made for each call; it holds no data of its own and works only
			// through InstanceInfo.
			MethodInvoker methodInvoker = new MethodInvoker();
			return methodInvoker.InvokeMethod(methodName, parameters);
		}

		#region Private Vars
		
		private Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting _loyaltySetting;

		#endregion

		#region Public propertis

		public void Refresh()
		{
			// Drops the cached settings so the next read of LoyaltySetting loads them again from
			// the business core.
			_loyaltySetting = null;
		}


		public Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting LoyaltySetting
		{
			get
			{
				// Loaded on the first read, or on the first read after Refresh.
				if(_loyaltySetting == null)
					_loyaltySetting = new Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting(Quaretix.InShop.Designer.Modules.Loyalty.InstanceInfo.Infrastructure.BusinessCore);
				return _loyaltySetting;
			}
		}

		#endregion

		#region IIntegratedModule Members


		public IIntegrableEditControl getItemEditorTab(Type ItemType, String context)
		{
		  // Reading LoyaltySetting here may trigger the lazy load; when the module is disabled, or
		  // for any type other than the three checked, the result is null.
		  if (LoyaltySetting.ModuleEnabled)
		  {
			  try
			  {
          if (ItemType == typeof(Quaretix.InShop.BusinessLayer.Product))
            return new LoyaltyProductEditTab();
          else if (ItemType == typeof(Quaretix.InShop.BusinessLayer.Order))
            return new LoyaltyOrderEditTab();
          else if (ItemType == typeof(Quaretix.InShop.BusinessLayer.Account))
            return new LoyaltyAccountEditTab();
			  }
			  catch
			  {
				  throw;
			  }
		  }

		  return null;
		}

		#endregion
	}

	public class MethodInvoker : ModuleMethodInvoker
	{
		public void OnMenuItemClick(MenuItemInfo menuItemInfo)
		{
			
		}
		
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
			int i = treeItemInfo.ItemID;
		}


		public void OnDockPanelShow(DockPanelInfo dpi)
		{
			
		}

		public void OnDockPanelHide(DockPanelInfo dpi)
		{
			
		}


		public void OnDockPanelClosed(DockPanelInfo dpi)
		{
			
		}

		public void OnDockPanelReopened(DockPanelInfo dpi)
		{
			
		}

		public void OnDockPanelPinnedUp(DockPanelInfo dpi)
		{
			
		}
    
		public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
		{
			
		}
		
    public void RefreshCategoryTree()
    {
      
    }
    
		public void Refresh()
		{
		  // The module's cached settings are cleared first, and then the open control, if any,
		  // reloads its settings.
		  if(InstanceInfo.ModuleInstance != null)
        (InstanceInfo.ModuleInstance as LoyaltySettingsModule).Refresh();
		  
      if(InstanceInfo.Instance != null)
      {
        // obnov seznam
        InstanceInfo.Instance.ReloadSettings();
      }
		}
		
    public object GetProductPriceInPoints(Quaretix.InShop.BusinessLayer.Product product)
    {
      // A null product gives null instead of a price in points.
      if(product != null)
      {
        return getPriceInPointsForProduct((InstanceInfo.ModuleInstance as LoyaltySettingsModule).LoyaltySetting.BuyingForPointsSetting, product);
      }
      return null;
    }

    public object getPriceInPointsForProduct(Quaretix.InShop.BusinessLayer.Loyalty.BuyingForPointsSetting buyingForPointsSetting, Quaretix.InShop.BusinessLayer.Product product)
    {
      // Products that the setting does not allow to be bought for points return null.
      if (!buyingForPointsSetting.getCanBuyProduct(product))
        return null;

      double priceValue = product.EndPriceValue; //cena bez dph
      
      //nejprve ziskame cenu z produktu v cene s dph nbo bez dle nastaveni
      if(buyingForPointsSetting.FromPriceWithVat) 
      {
        //nactu cenu s dph
        priceValue = product.EndPriceValueWithVat;
        
        //pokud je prazdna, pak musim dopocitat
        if(priceValue == SymNull.Int)
        {
          Quaretix.InShop.BusinessLayer.CountryVATRate vAT = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(product.IDVATRate);
          if (vAT == null)
            return null;

          // Uses the active currency when the product has none.
          Quaretix.InShop.Modules.PriceModule.CalcPrice calcPrice1 = new Quaretix.InShop.Modules.PriceModule.CalcPrice(InstanceInfo.Infrastructure.BusinessCore, product.Currency == null? InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency : product.Currency, vAT);
          calcPrice1.Value = product.EndPriceValue;
          calcPrice1.ValueWithVat = product.EndPriceValueWithVat;
          calcPrice1.CalculatePricesForVat(vAT);

          //pokud je porad null, pak asi neni mozne nakoupit za body, nebo neni cena
          if (calcPrice1.ValueWithVat == SymNull.Int)
            return null;

          priceValue = calcPrice1.ValueWithVat;
        }
      }
      else
      {
        // Same recovery as the VAT branch, except that here the net price is kept.
        if (priceValue == SymNull.Int)
        {
          Quaretix.InShop.BusinessLayer.CountryVATRate vAT = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(product.IDVATRate);
          if (vAT == null)
            return null;

          Quaretix.InShop.Modules.PriceModule.CalcPrice calcPrice1 = new Quaretix.InShop.Modules.PriceModule.CalcPrice(InstanceInfo.Infrastructure.BusinessCore, product.Currency == null ? InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency : product.Currency, vAT);
          calcPrice1.Value = product.EndPriceValue;
          calcPrice1.ValueWithVat = product.EndPriceValueWithVat;
          calcPrice1.CalculatePricesForVat(vAT);

          //pokud je porad null, pak asi neni mozne nakoupit za body, nebo neni cena
          if (calcPrice1.Value == SymNull.Int)
            return null;

          priceValue = calcPrice1.Value;
        }
      }

      // The action discount is applied only when points are not taken from the catalogue price;
      // for example, a price of 200 with a discount of 25 gives 200 * 75 / 100 = 150.
      if (!buyingForPointsSetting.PriceInPointsCalculateFromCataloguePrice && product.ActionDiscountValue != SymNull.Int)
        priceValue = priceValue * (100 - product.ActionDiscountValue) / 100;
      
      // The setting converts the price to points; the object return type lets every earlier exit
      // return null.
      return buyingForPointsSetting.getPriceInPointsForPrice(priceValue);
    }

	  public void ActivateControl()
	  {
		  // Activation only reloads the settings through Refresh.
		  Refresh();
	  }
	}
}
