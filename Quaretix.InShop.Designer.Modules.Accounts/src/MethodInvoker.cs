/*
 * Receives calls from the designer host and forwards them to the accounts module control stored in
 * InstanceInfo.Instance. ShowAccount opens a modal editor for a single account. Selecting a
 * content tree node sets the control's active role. The dock panel and menu handlers do nothing.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Designer.Dialogs.Orders;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {
        }

        public void ShowAccount(Quaretix.InShop.BusinessLayer.Account Account)
        {
            var f = new MasterEditForm(typeof(AccountsModuleControl).Name, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker, EditorModes.Maximize)
            {
                Codebook = null,
            };
            // Wraps the one account in an otherwise empty AccountCollection, so the editor's
            // sorted collection holds only that item.
            var collection = InstanceInfo.Infrastructure.BusinessCore.GetEmptyCollection(typeof(AccountCollection));
            collection.ManuallyFilled = true;
            collection.Add(Account);
            f.DataCollection = new SortedCollection(collection);
            // The created control must be a UserControl that implements IMasterEditControl, or one
            // of the casts throws InvalidCastException.
            f.ClientUserControl = (System.Windows.Forms.UserControl)Activator.CreateInstance(AccountsModuleControl.CLIENT_USER_CONTROL_TYPE);
            ((IMasterEditControl)f.ClientUserControl).ActualItem = Account;
            // Blocks until the user closes the editor.
            f.ShowDialog();

        }
       
        public void ContentTreeNodeSelected(TreeItemInfo selectedTreeItemInfo)
        {
            // Item 1003 gives operatorLv1 and item 1004 gives Admin, and both leave ShowBuiltIn as
            // it was. Any other ID, such as 700100, gives Read and sets ShowBuiltIn to false.
            // InstanceInfo.Instance is not null-checked here.
            switch (selectedTreeItemInfo.ItemID)
            {
                case 1003:  
                    {
                        InstanceInfo.Instance.ActiveEnumRole = EnumRole.operatorLv1;
                    }
                    break;
                case 1004:
                    {
                        InstanceInfo.Instance.ActiveEnumRole = EnumRole.Admin;
                    }
                    break;
                default:
                    InstanceInfo.Instance.ActiveEnumRole = EnumRole.Read;
                    InstanceInfo.Instance.ShowBuiltIn = false;
                    break;
            }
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

        public void Refresh()
        {
            // Instance may not be set yet, and in that case the refresh is skipped.
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.RefreshAllData();
            }
        }

        public void AgendsStatusUpdated()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.AgendsStatusUpdated();
        }
    }
}
