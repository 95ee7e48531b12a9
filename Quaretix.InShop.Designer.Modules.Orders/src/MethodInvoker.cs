using System;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Calls of the Designer and of other modules into the Orders module.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }

        public void Refresh()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.RefreshAllData();
        }

        /// <summary>
        /// Downloads the orders (with their customers) from the shop through the Exchange module, then shows them: the
        /// list is read again and the orders agenda shown; done gets the exchange's result after that. showProgress
        /// and showResult are the Exchange module's (exchange window, result told to the user).
        /// </summary>
        public void SynchronizeAndShow(EventHandler<TransferEventArgs> done, bool showProgress, bool showResult)
        {
            EventHandler<TransferEventArgs> downloaded = (sender, args) =>
            {
                Refresh();
                InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowFirstTreeItem", InstanceInfo.ModuleInstance.ModuleUniqueID);
                if (done != null)
                    done(sender, args);
            };
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", "ORDERS", false, EnumExchangeMethod.Receive, downloaded, showProgress, showResult);
        }

        /// <summary>
        /// The action of a tree item shown by another module, commands separated by ';':
        /// "starttempfilters:date" shows the date filter, "settempdatefilter:thismonth" (or a range
        /// "dd.MM.yyyy-dd.MM.yyyy") sets it, "selectitem:ID" selects the order with that ID and "openitem:ID" also
        /// opens it in its editor. Unknown commands do nothing.
        /// </summary>
        public void DoAction(string action)
        {
            OrdersCodebook codebook = InstanceInfo.Instance;
            if (codebook == null || string.IsNullOrEmpty(action))
                return;
            foreach (string part in action.Split(';'))
            {
                int colon = part.IndexOf(':');
                string command = (colon < 0 ? part : part.Substring(0, colon)).Trim().ToLower();
                string argument = colon < 0 ? string.Empty : part.Substring(colon + 1).Trim();
                int id;
                switch (command)
                {
                    case "starttempfilters":
                        if (argument == "date")
                            codebook.FilterToolbarControl.DateToolbarVisible = true;
                        break;
                    case "settempdatefilter":
                        codebook.FilterToolbarControl.DateToolbarVisible = true;
                        codebook.FilterToolbarControl.DateToolbar.SetFilterFromString(argument);
                        codebook.FilterToolbarControl.DateToolbar.IsFilterActive = true;
                        codebook.PrepareData();
                        break;
                    case "selectitem":
                        if (int.TryParse(argument, out id))
                            codebook.SelectItem(id);
                        break;
                    case "openitem":
                        if (int.TryParse(argument, out id) && codebook.SelectItem(id))
                            codebook.EditItem();
                        break;
                }
            }
        }
    }
}
