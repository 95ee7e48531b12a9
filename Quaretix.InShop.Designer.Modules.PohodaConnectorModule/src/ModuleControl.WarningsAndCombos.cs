using System.Windows.Forms;

using Quaretix.Util;
using BDA = Quaretix.Util.BusinessDataAccess;
using Quaretix.InShop.BusinessDataAccess;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange;

using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.DCBase;
using Quaretix.InShop.DataExchange.DataConnectors.PohodaConnector;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule {
  public partial class ModuleControl : UserControl {
    private string getText(string key, string def) {
      if (InstanceInfo.Infrastructure.LanguageManager != null) {
        string s = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        if (string.IsNullOrEmpty(s)) s = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary." + key);
        if (string.IsNullOrEmpty(s)) return def;
        else return s;
      }
      else return def;
    }

    private void showWarning(DCWarningSetupEnum warning) {
      InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "PohodaConnectorReady", false);
      warningControl.Visible = true;
      switch (warning) {
        case DCWarningSetupEnum.MAIN_SETUP_MISSING: {
            warningControl.Caption = getText("captionMainSetupMissing", "Chybí základní údaje propojení");
            warningControl.Message = getText("msgMainSetupMissing", "Není zadána účetní jednotka používaná v ES Pohoda. Tento údaj je nutný k propojení s Pohodou!");
            break;
          }
        case DCWarningSetupEnum.CONVERT_REQUIRED: {
            warningControl.Caption = getText("captionConvertRequired", "Nebyl proveden přechod ze starého propojení");
            warningControl.Message = getText("msgConvertRequired", "Je zapotřebí provést přechod ze starého propojení nebo v průvodci přechodem zvolit, že nebylo staré propojení používáno.");
            break;
          }
      }
    }

    private void hideWarning() {
      InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "PohodaConnectorReady", true);
      warningControl.Visible = false;
    }

    public void LoadSettingsAllAsOrderItems(ComboBox cmb, ServicesAsOrderItem settingsOrderItem) {
      cmb.Items.Add(new UIMappingHelper.ItemObject(ServicesAsOrderItem.Always, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ServicesAsOrderItemAlways")));
      cmb.Items.Add(new UIMappingHelper.ItemObject(ServicesAsOrderItem.Never, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ServicesAsOrderItemNever")));
      cmb.Items.Add(new UIMappingHelper.ItemObject(ServicesAsOrderItem.OnlyWithValue, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ServicesAsOrderItemOnlyWithValue")));
      cmb.Items.Add(new UIMappingHelper.ItemObject(ServicesAsOrderItem.OnlyWithValueAndDiscount, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ServicesAsOrderItemOnlyWithValueAndDiscount")));

      cmb.DisplayMember = "Text";
      cmb.ValueMember = "Item";

      switch (settingsOrderItem) {
        case ServicesAsOrderItem.Always: {
            cmb.SelectedIndex = 0;
            break;
          }
        case ServicesAsOrderItem.Never: {
            cmb.SelectedIndex = 1;
            break;
          }
        case ServicesAsOrderItem.OnlyWithValue: {
            cmb.SelectedIndex = 2;
            break;
          }
        default: {
            cmb.SelectedIndex = 3;
            break;
          }
      }
    }

    public void LoadSettingsESInstalledLanguageVersion(ComboBox cmb, ESLanguageVersion settingsLanguageVersion) {
      cmb.Items.Add(new UIMappingHelper.ItemObject(ESLanguageVersion.CZ, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ESLanguageVersionCZ")));
      cmb.Items.Add(new UIMappingHelper.ItemObject(ESLanguageVersion.SK, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ESLanguageVersionSK")));

      cmb.DisplayMember = "Text";
      cmb.ValueMember = "Item";

      switch (settingsLanguageVersion) {
        case ESLanguageVersion.SK: {
            cmb.SelectedIndex = 1;
            break;
          }
        default: {
            cmb.SelectedIndex = 0;
            break;
          }
      }
    }
  }
}
