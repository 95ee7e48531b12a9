/*
 * Shows a read-only grid built from an auction list that the caller hands over. The caller sets
 * Auctions, and PrepareData copies each item into a fresh AuctionCollection wrapped in a
 * SortedCollection, which then becomes DataCollection. Adding and deleting are reported as
 * unsupported, both grid menus are suppressed and the filter toolbar is hidden. Editing a row
 * either brings back an edit form already open for that record or opens an AukroMasterEditForm
 * that hosts an AuctionCodebookEdit. The other mode lets the user pick products: one pick opens an
 * editor, and several picks create and save one auction per product.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Classes;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;

#endregion

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class AuctionsResultCodebook : BaseCodebook
    {
        #region Protected methods

        /// <summary>
        /// Aplikuje filtry na datovou kolekci.
        /// </summary>
        /// <returns></returns>
        protected override bool ApplyOtherFilters()
        {
            // Returns false without touching the collection, so this codebook adds no filtering of
            // its own.
            return false;
        }

        /// <summary>
        /// The list the grid displays. It must be set before PrepareData runs, because PrepareData
        /// does nothing while it is null.
        /// </summary>
        public AuctionCollection Auctions
        {
            get;
            set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Metoda je volána v okamžiku kdy se codebook zobrazuje, a naplní formulář daty.
        /// </summary>
        public override void PrepareData()
        {
            // With Auctions null, DataCollection is left as it was and no rebuild happens.
            if (Auctions != null)
            {
                AuctionCollection ac = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce");
                // The collection is marked as manually filled because its items are added one by
                // one below, taken from Auctions.
                ac.ManuallyFilled = true;

                SortedCollection sc = new SortedCollection(ac);
                DataCollection = sc;
                // The collection is cleared before copying so the grid holds exactly the Auctions
                // items; for example, 3 auctions give 3 rows.
                DataCollection.BasicCollection.Clear();
                // Each item is cast with as, so an element that is not an Auction is added as
                // null.
                for (int i = 0; i < Auctions.Count;i++ )
                    DataCollection.BasicCollection.Add(Auctions[i] as Auction);
            }
        }

        /// <summary>
        /// Obsluha události GridMenuOpen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void GridMenuOpen(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the opening event stops the grid menu from appearing at all.
            e.Cancel = true ;
        }

        /// <summary>
        /// Vrací okno pro editaci prvků codebooku.
        /// </summary>
        /// <param name="editorMode"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode,  int index)
        {
            AuctionCodebookEdit cbEdit = null;
            #region get client user control

            if (editorMode == EditorModes.Edit)
            {
                // Looks for an edit form already open for this row's primary key. The row must be
                // a BaseBusinessObject, or the cast throws.
                var openedEdit = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (openedEdit != null)
                {
                    // A minimized editor is restored before being activated, so the user actually
                    // sees it.
                    if (openedEdit.WindowState == FormWindowState.Minimized)
                        openedEdit.WindowState = FormWindowState.Normal;

                    openedEdit.Activate();
                    // Returning null means no second editor is opened for a record that already
                    // has one.
                    return null;
                }
                cbEdit = new AuctionCodebookEdit();
            }
            else
            {
                // Any mode other than Edit starts with a multi-select product picker rooted at the
                // top level.
                List<BaseBusinessObject> selProducts = CodebookHelper.ShowCodebookForSelection(true, new ProductsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker,
                    new CodebookParameter("SourceLevel", InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot()));
                // An empty selection cancels the operation and no form is returned.
                if (selProducts.Count == 0)
                    return null;
                // A single product opens one editor with that product preset.
                if (selProducts.Count == 1)
                {
                    cbEdit = new AuctionCodebookEdit();
                    cbEdit.Product = selProducts[0] as Product;
                }
                else
                {
                    // Several products skip the editor: each one gets a new auction in the active
                    // category, saved immediately, and the grid is then refreshed.
                    for (int i = 0; i < selProducts.Count; i++)
                    {
                        var auc = InstanceInfo.Instance.ActiveCategory.CreateNewAuction(selProducts[i] as Product);
                        auc.Save();
                    }
                    RefreshGrid();
                    return null;
                }
            }

            #endregion
            AukroMasterEditForm form = new AukroMasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            form.Codebook = this;
            form.DataCollection = DataCollection;
            // The row index is passed only when editing; in Add mode the form gets no index.
            if (editorMode != EditorModes.Add)
                form.Index = index;
            form.ClientUserControl = cbEdit;
            return form;
        }

        /// <summary>
        /// Metoda je volána během zobrazování codebooku po naplnění formuláře daty.
        /// Provádí zobrazení konkrétních prvků GUI.
        /// </summary>
        public override void PrepareGUI()
        {
            base.PrepareGUI();
            if (ParentForm != null)
            {
                ParentForm.StartPosition = FormStartPosition.CenterParent;
                ParentForm.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4237);
            }
            // The filter toolbar is hidden regardless of whether a parent form exists.
            FilterToolbarControl.Visible = false;
        }

        /// <summary>
        /// Aktualizuje kontextove menu v gridu podle prav uzivatele.
        /// </summary>
        protected override void UpdateContextMenu()
        {
            try
            {
                // The context menu is hidden, and any exception raised while doing so is ignored.
                ContextMenuStrip.Visible = false;
            }
            catch
            {
            }
        }

        public override bool SupportAdd()
        {
            return false;
        }

        public override bool SupportDelete()
        {
            return false;
        }

        /// <summary>
        /// Aktualizace dat v Gridu
        /// </summary>	
        public override void RefreshGrid()
        {
            try
            {
                // The base refresh runs first, and then PrepareData rebuilds the rows from
                // Auctions. Exceptions are logged rather than passed to the caller.
                Refresh();
                base.RefreshGrid();
                PrepareData();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Nastavi hodnotu prislusne bunky gridu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            base.CellValueNeeded(sender, e);
        }

        public override IInShopItem GetItemFromCollection(int index)
        {
            return base.GetItemFromCollection(index);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);
        }
        #endregion

    }
}
