/*
 * Routes navigation requests from other modules into the content panel. Tree-item calls pass
 * straight to the shared ContentPanelControl in InstanceInfo.Instance. FollowLink first parses a
 * text link into a module GUID, an agenda item ID and an action string, then does the same. The
 * nested AgendUrl resolves the module through InstanceInfo.Infrastructure's module manager, so
 * that field must be set before links are followed.
 */
using System;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        #region ModuleMethodInvoker Members

        public bool SaveDependentOnActiveModule()
        {
            return true;
        }
        /// <summary>
        /// The menu and dock-panel callbacks have empty bodies, so these events cause no change in
        /// the content panel.
        /// </summary>
        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {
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
        #endregion

        #region IModuleMethodInvoker Members

        public void ShowFirstTreeItem(Guid Module)
        {
            InstanceInfo.Instance.SelectFirstItem(Module);
        }
        public void ShowFirstTreeItem(Guid Module, string action)
        {
            InstanceInfo.Instance.SelectFirstItem(Module, action);
        }

        public void ShowTreeItem(Guid Module, int ItemID)
        {
            InstanceInfo.Instance.SelectItem(Module, ItemID);
        }
        /// <summary>
        /// Defaults to recording the selection in history.
        /// </summary>
        public void ShowTreeItem(Guid Module, int ItemID, string action)
        {
            ShowTreeItem(Module, ItemID, action, true);
        }
        public void ShowTreeItem(Guid Module, int ItemID, string action, bool withHistory)
        {
            // When withHistory is false, the same arguments go to SelectItemWithoutHistory instead
            // of SelectItem.
            if (withHistory)
                InstanceInfo.Instance.SelectItem(Module, ItemID, action);
            else
                InstanceInfo.Instance.SelectItemWithoutHistory(Module, ItemID, action);
        }
        public void CreateTreeItems(TreeItems treeItems)
        {
            InstanceInfo.Instance.CreateTreeItems(treeItems);
        }
        public void FollowLink(string url)
        {
            FollowLink(url, true);
        }
        /// <summary>
        /// A link whose module can't be resolved leaves ModuleGuid as Guid.Empty and is ignored
        /// without error. For example, "x:orders/detail" resolves to the Orders module with item
        /// 700100 and action "detail". A resolved link with no item ID opens the module's first
        /// item, and that path does not pass withHistory on.
        /// </summary>
        public void FollowLink(string url, bool withHistory)
        {
            AgendUrl au = new AgendUrl(url);
            if (au.ModuleGuid != Guid.Empty)
            {
                if (au.agendId != -1)
                    ShowTreeItem(au.ModuleGuid, au.agendId, au.Actions, withHistory);
                else
                    ShowFirstTreeItem(au.ModuleGuid, au.Actions);
            }
        }
        #endregion

        /// <summary>
        /// Parses a link of the form [prefix:][Module.]agenda[:actions or /actions] into the module
        /// and tree item it addresses.
        /// </summary>
        private class AgendUrl
        {
            public string ModuleName;
            public string AgendName;
            public string Actions;
            /// <summary>
            /// Guid.Empty marks a module that was not found, and -1 marks a link with no item ID.
            /// FollowLink branches on both values.
            /// </summary>
            public Guid ModuleGuid = Guid.Empty;
            public int agendId = -1;

            public AgendUrl(string url)
            {
                // splitUrl must run first because it fills AgendName, Actions and an explicit
                // ModuleName. A null url throws here, because splitUrl calls IndexOf on it.
                splitUrl(url);
                // The module is inferred from the agenda name only when the link gave no "Module."
                // prefix, so an explicit prefix always wins.
                if (String.IsNullOrEmpty(ModuleName))
                {
                    ModuleName = getModuleName(AgendName);
                }
                agendId = getAgendItemId(AgendName);

                // An unknown agenda gives an empty ModuleName; if the manager returns null for it,
                // ModuleGuid stays empty and the link is dropped.
                ModuleInfo mi = InstanceInfo.Infrastructure.ModuleManager.GetModuleInfo(ModuleName);
                if (mi != null)
                    ModuleGuid = mi.ModuleUniqueID;

            }

            private AgendUrl()
            {
            }

            private string getModuleName(string agend)
            {
                // The match ignores case because the name is lowercased first. Several agendas
                // share one module, and any unknown name returns String.Empty.
                switch (agend.ToLower())
                {
                    case "manufacturers":
                    case "suppliers":
                    case "pricelists":
                    case "countries":
                    case "deliverymethods":
                    case "currencies":
                    case "languages":
                    case "payments":
                    case "properties":
                    case "propertygroups":
                    case "vatrates":
                    case "processingreasonkinds":
                        return "CodebookContainer";
                    case "products":
                        return "ProductsModule";
                    case "orders":
                        return "Orders";
                    case "settings-orders":
                        return "Settings";
                    case "settings-communication":
                        return "Settings";
                    case "settings-gdpr":
                        return "Settings";
                    case "customers":
                        return "Accounts";
                    case "serverconfig":
                    case "configtags":
                        return "LayoutModuleTagProperties";
                    case "usertexts":
                    case "configtexts":
                        return "LayoutModuleConfigTexts";
                    case "balikobotsetting":
                        return "BalikobotSettingModule";
                    case "deliveringparcels":
                    case "deliveringparcelsets":
                        return "Orders";
                }
                return String.Empty;
            }

            private int getAgendItemId(string agend)
            {
                // Known agenda names map to the fixed IDs in InstanceInfo. Any other name must be
                // a number to be used as the ID, so "CodebookContainer.1234" gives item 1234.
                // Names such as "manufacturers" or "suppliers" have a module in getModuleName but
                // no case here. They fail TryParse and return -1, so FollowLink opens the first
                // CodebookContainer item for them.
                switch (agend.ToLower())
                {
                    case "languages":
                        return InstanceInfo.LanguagesTreeItemId;
                    case "countries":
                        return InstanceInfo.CountriesTreeItemId;
                    case "currencies":
                        return InstanceInfo.CurrenciesTreeItemId;
                    case "pricelists":
                        return InstanceInfo.PriceListsTreeItemId;
                    case "vatrates":
                        return InstanceInfo.VatRatesTreeItemId;
                    case "payments":
                        return InstanceInfo.PaymentsTreeItemId;
                    case "deliverymethods":
                        return InstanceInfo.DeliveryMethodsTreeItemId;
                    case "products":
                        return InstanceInfo.GoodsTreeItemId;
                    case "customers":
                        return InstanceInfo.CustomersTreeItemId;
                    case "orders":
                        return InstanceInfo.OrdersTreeItemId;
                    case "settings-orders":
                        return InstanceInfo.SettingsOrdersTreeItemId;
                    case "settings-communication":
                        return InstanceInfo.SettingsCommunicationTreeItemId;
                    case "settings-gdpr":
                        return InstanceInfo.SettingsGDPRTreeItemId;
                    case "serverconfig":
                    case "configtags":
                        return InstanceInfo.ServerConfigTagsTreeItemId;
                    case "usertexts":
                    case "configtexts":
                        return InstanceInfo.ServerUserTextsTreeItemId;
                    case "processingreasonkinds":
                        return InstanceInfo.ProcessingReasonKindsItemId;
                    case "deliveringparcels":
                        return InstanceInfo.DeliveringParcelsTreeItemId;
                    case "deliveringparcelsets":
                        return InstanceInfo.DeliveringParcelSetsTreeItemId;
                    case "balikobotsetting":
                        return InstanceInfo.BalikobotSettingTreeItemId;
                    default:
                        int agendID;
                        if (Int32.TryParse(agend, out agendID))
                            return agendID;
                        else
                            return -1;
                }
            }

            private void splitUrl(string url)
            {
                // Any text up to the first colon at index above 0 is dropped as a prefix. If a
                // colon is present, the agenda must therefore come after it.
                int colon = url.IndexOf(':');
                string truncate = url;
                if (colon > 0)
                    truncate = truncate.Substring(colon + 1);

                // The first ':' or '/' after the prefix separates the agenda from the action text.
                // For example, "Orders.orders/edit/5" gives AgendName "Orders.orders" and Actions
                // "edit/5".
                colon = truncate.IndexOfAny(new char[] { ':', '/' });

                // A separator at index 0 doesn't count. In that case, and when there is no
                // separator, the whole remainder is the agenda and Actions stays null.
                if (colon > 0)
                {
                    AgendName = truncate.Substring(0, colon);
                    Actions = truncate.Substring(colon + 1);

                    colon = AgendName.IndexOf('.');
                    // A dot splits off the module name, so "Orders.orders" becomes ModuleName
                    // "Orders" and AgendName "orders". A dot at index 0 is kept as part of the
                    // agenda.
                    if (colon > 0)
                    {
                        ModuleName = AgendName.Substring(0, colon);
                        AgendName = AgendName.Substring(colon + 1);
                    }
                }
                else
                {
                    AgendName = truncate;
                    // This repeats the dot handling above for a link that has no action part.
                    colon = AgendName.IndexOf('.');
                    if (colon > 0)
                    {
                        ModuleName = AgendName.Substring(0, colon);
                        AgendName = AgendName.Substring(colon + 1);
                    }
                }
            }
        }
    }
}
