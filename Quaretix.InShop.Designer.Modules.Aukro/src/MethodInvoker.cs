/*
 * Receives the designer's module events and offers CreateAuctions. Most event handlers do nothing;
 * selecting a tree node opens a tab for its item ID, and Refresh reloads the codebooks when the
 * module instance exists. CreateAuctions lets the user pick an auction category, then creates and
 * saves one auction per product. Before it creates an auction for a product that is already in an
 * active auction, it asks the user.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Designer.Modules.Aukro;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Modules.Aukro.ItemDescriptionTemplates;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.FormInstancesController;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Sync;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        #region Events

        public void OnMenuItemClick(MenuItemInfo menuItemInfo)
        {

        }

        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            int id = treeItemInfo.ItemID;

            InstanceInfo.Instance.CreateTab(id);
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

        public void ActiveLanguageChanged(Language language)
        {
        }

        public void RefreshCategoryTree()
        {
        }

        /// <summary>
        /// Skipped while the module instance is null.
        /// </summary>
        public void Refresh()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.RefreshCodeBooks();
            }
        }

        #endregion Events


        /// <summary>
        /// A null category means the dialog was closed without a choice, and nothing happens.
        /// </summary>
        public void CreateAuctions(ProductCollection products)
        {            
            AuctionCategory selected = AuctionCategorySelectorHelper.ShowDialog();

            if (selected != null)
            {
                Auction auction;

                AuctionProvider ap = selected.Provider;
                // Remembers the last answer. Once YesAll or NoAll is chosen, the question is no
                // longer asked, and that answer applies to every later product that is already in
                // an auction. Example: No for the first such product, YesAll for the second, and
                // all later duplicates are then created without asking.
                MemoryDialogResult mdr = MemoryDialogResult.Undefined;

                WaitFormHelper waitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4240));
                waitForm.SetProgressBarMaxValue(products.Count);
                waitForm.SetProgressBarValue(0);
                waitForm.Show();
                try
                {
                    for (int i = 0; i < products.Count; i++)
                    {
                        // Set before product i is handled, so the bar shows 0 through Count-1.
                        waitForm.SetProgressBarValue(i);

                        bool createAuction = true;
                        Product product = (products[i] as Product);
                        if (ap.ProductInActiveAuction(product.IDProduct))
                        {
                            string message = InstanceInfo.Infrastructure.LanguageManager.GetString(4235);

                            if (mdr != MemoryDialogResult.YesAll && mdr != MemoryDialogResult.NoAll)
                            {
                                message = string.Format(message, product.Name);
                                mdr = StandardHTMLDialog.Show(Application.ProductName, message, MemoryBoxButtons.YesNoAll, null, MessageBoxIcon.Information);
                            }

                            if (mdr == MemoryDialogResult.No || mdr == MemoryDialogResult.NoAll)
                                createAuction = false;
                        }

                        // Each new auction gets its description from the template before it is
                        // saved.
                        if (createAuction)
                        {
                            auction = selected.CreateNewAuction(products[i] as Product);
                            AuctionsCodebook.UpdateDescriptionByTemplate(auction);

                            auction.Save();
                        }
                    }
                }
                finally
                {
                    // Runs even when creating or saving an auction throws, so the wait form does
                    // not stay open.
                    waitForm.Hide();
                    waitForm.Dispose();
                }

                // After the loop, the user may jump to another module's tree item. ShowTreeItem is
                // called through the invoker with fixed module and item identifiers.
                DialogResult dRes = StandardHTMLDialog.Show(string.Empty, InstanceInfo.Infrastructure.LanguageManager.GetString(4208), MessageBoxButtons.YesNo);
                if (dRes == DialogResult.Yes)
                {
                    InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"), "ShowTreeItem",
                        new object[] { new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}"), 151001 });
                }
            }

        }
    }
}
