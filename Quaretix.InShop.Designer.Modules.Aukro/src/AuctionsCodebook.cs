/*
 * Shows auctions: those of the category picked in a tree or, with none picked, all of the auction
 * provider's, narrowed by four state toggle buttons that become an OR filter in the collection's
 * dynamic SQL. Tree selection sets sourceLevel, PrepareData wraps the matching auctions in a
 * SortedCollection, and CellValueNeeded and PaintCellBitmap render status text, colours and icons.
 * Menu commands verify, check, cancel, close, copy and bulk-edit auctions through an
 * AukroConnector. Publishing and downloading run in an ExchangeForm whose completion handler
 * disposes it and reloads the grid. PrepareGUI must run first, as it fills the image list and
 * creates the state buttons that painting and filtering read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;
using System.Drawing;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.Printing;
using System.IO;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Designer.Modules.Aukro.Properties;
using Quaretix.InShop.Designer.GUI.Components;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Diagnostics;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class AuctionsCodebook : BaseCodebook
    {
        /// <summary>
        /// Attribute column ids offered first in both collective-replacement submenus.
        /// GetGeneralColumnsForCollectiveReplacement looks them up in this order, so the array's
        /// order is the menu order. An id the provider doesn't know is left out.
        /// </summary>
        private static int[] idGeneralColumns = new int[] { 3, 4, 5, 15 };

        #region Fields
        private Type CLIENT_USER_CONTROL_TYPE = typeof(AuctionCodebookEdit);

        private TreeControl _Tree = null;
        /// <summary>
        /// Primary key of the auction in the first selected row, written by GridSelectionChanged
        /// just before OnGridSelectionChanged is raised.
        /// </summary>
        private int LastSelectedItem = 0;
        /// <summary>
        /// Status icons for the grid and the state buttons. PrepareGUI refills it in a fixed order,
        /// and both UpdateFilterToolbar and PaintCellBitmap pick images by position, so the order
        /// of the Add calls there matters to both.
        /// </summary>
        private ImageList imageList;
        private IContainer components;
        private Controls.AuctionDetail fullDetail;

        private bool ProviderDataUpdated = false;
        /// <summary>
        /// Raised with empty EventArgs after every grid selection change, once LastSelectedItem is
        /// updated; it is raised even when no row is selected.
        /// </summary>
        public event EventHandler OnGridSelectionChanged;

        /// <summary>
        /// Kategorie z nichž budu načítat aukce. 
        /// </summary>
        private AuctionCategory sourceLevel = null;

        /// <summary>
        /// State filter toggles created by UpdateFilterToolbar. Their Checked flags decide which
        /// status conditions ApplyOtherFilters adds, and they stay null until that toolbar has been
        /// built.
        /// </summary>
        private ToolStripButton btnPreparing;
        private ToolStripButton btnFinished;
        private ToolStripButton btnWaiting;
        private ToolStripButton btnPublished;

        /// <summary>
        /// Context-menu items created by UpdateContextMenu. Each time the menu opens, GridMenuOpen
        /// enables or disables them and fills the two collective-replacement submenus according to
        /// the status of the clicked auction.
        /// </summary>
        private ToolStripMenuItem tsVerifyStrip = null;
        private ToolStripMenuItem tsCheckStatusStrip = null;
        private ToolStripMenuItem tsCancelStatusStrip = null;
        private ToolStripMenuItem tsUpdateParamPrepared = null;
        private ToolStripMenuItem tsUpdatePricePrepared = null;
        private ToolStripMenuItem tsUpdateAmmountPrepared = null;
        private ToolStripMenuItem tsCollectiveReplacementAllStrip = null;
        private ToolStripMenuItem tsCollectiveReplacementSelectedStrip = null;
        private ToolStripMenuItem tsCopyAuction = null;
        private ToolStripMenuItem tsCloseAuctionStrip = null;

        /// <summary>
        /// Exchange window of the publish or download in progress. PublishAuctions or
        /// DownloadAuctions set it, and DisposeExchangeForm disposes it and sets it back to null,
        /// so the field holds one window at a time.
        /// </summary>
        private ExchangeForm exchangeForm = null;
        /// <summary>
        /// Set by ExchangeInit just before an exchange starts. Cleared by the completion handlers,
        /// or when starting fails because a remote exchange is already running.
        /// </summary>
        private bool ExchangeRunning = false;
        /// <summary>
        /// Preset selector whose four positions map to combinations of the state buttons; ts_Click
        /// applies a preset and UpdateStatusDropDown shows the preset that matches the buttons.
        /// </summary>
        private ToolStripComboBox cbSimpleStates = null;
        /// <summary>
        /// Re-entrancy guard between cbSimpleStates and the state buttons. While it is true,
        /// ts_Click does nothing and btnStatus_CheckedChanged skips its grid reload, so a
        /// programmatic change on one side doesn't run the other side's handler.
        /// </summary>
        private bool disableEvents = false;
        /// <summary>
        /// The state conditions last added to the (shared) auctions collection; replaced on every load.
        /// </summary>
        private FilterBindOperator stateFilter = null;
        #endregion
        #region Properties
        /// <summary>
        /// List obecných sloupců, kde je na kterém indexu v tabulce jaký Id atributu.
        /// </summary>
        private List<AttributeColumn> generalColumnsForCollectiveReplacement = null;
        /// <summary>
        /// Tree whose selected node chooses the category shown. Assigning a non-null tree
        /// subscribes TreeView_AfterSelect, so picking a node sets sourceLevel and reloads the
        /// data.
        /// </summary>
        public TreeControl Tree
        {
            get { return _Tree; }
            set
            {
                _Tree = value;
                if (_Tree != null)
                {
                    _Tree.TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only builds the designer components; the toolbar, filter buttons and context items are
        /// added later by PrepareGUI and UpdateContextMenu.
        /// </summary>
        public AuctionsCodebook()
        {
            // Designer Support
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Designer setup: the image list, owned by the components container, uses 16x16 pixels at
        /// 8-bit colour, and ShowDetailClientArea turns on the base codebook's detail area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AuctionsCodebook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "AuctionsCodebook";
            this.ShowDetailClientArea = true;
            this.ResumeLayout(false);
        }

        #region GridSelectChanged
        /// <summary>
        /// Remembers the primary key of the first selected row, then notifies listeners. If that
        /// row's index is past the end of DataCollection, for example index 5 with 5 items, the key
        /// of item 0 is taken instead. The previous cursor is restored in finally, even if reading
        /// the key throws.
        /// </summary>
        public override void GridSelectionChanged()
        {
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (DataGrid.SelectedRows.Count > 0)
                {
                    if (DataGrid.SelectedRows[0].Index < DataCollection.Count)
                        LastSelectedItem = ((BaseBusinessObject)(DataCollection[DataGrid.SelectedRows[0].Index] as ISObjectBase)).PrimaryKey;
                    else
                        LastSelectedItem = ((BaseBusinessObject)(DataCollection[0] as ISObjectBase)).PrimaryKey;

                }
                // Runs whether or not a row is selected, so listeners get the event for an empty
                // selection too.
                ShowAuctionDetail();
            }
            finally { Cursor.Current = c; }
        }

        private void ShowAuctionDetail()
        {
            if (OnGridSelectionChanged != null)
                OnGridSelectionChanged(this, new EventArgs());
        }
        #endregion

        #region Base Class Overrides
        /// <summary>
        /// Keeps the base sync setup but labels it ORDERS and clears every flag: sync enabled,
        /// download all, download changes, upload changes and upload all.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();
            syncStructure.SyncType = "ORDERS";
            syncStructure.SyncEnabled = false;
            syncStructure.DownloadAll = false;
            syncStructure.DownloadChanges = false;
            syncStructure.UploadChanges = false;
            syncStructure.UploadAll = false;
        }

        /// <summary>
        /// Handles the selection changed event of the treeview.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only a node tagged with an AuctionCategory selects a category. Any other node leaves
            // sourceLevel null, so PrepareData lists all of the provider's auctions.
            sourceLevel = e.Node.Tag as AuctionCategory;
            if (sourceLevel != null)
            {
                // The localized title is a format string; its placeholder receives the category
                // name.
                HeaderText = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.AuctionGridTitle), sourceLevel.Name);
            }
            else HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.AukceHeaderTitle);
            PrepareData();
        }

        /// <summary>
        /// Adds the state-button conditions to the loaded collection's SQL filter and reports
        /// whether it added any. With Preparing and Published checked, one OR group holding "status
        /// IS PREPARED" and "status IS PUBLISHED" is attached to the filter root, and the method
        /// returns true. With no button checked, or no DataCollection, nothing is added and it
        /// returns false, but the previous group is still removed.
        /// </summary>
        protected override bool ApplyOtherFilters()
        {
            bool retVal = false;
            // The collection is the provider's (or the category's) own and outlives this load:
            // the conditions of the previous load are taken out before the current ones go in.
            if (stateFilter != null)
                stateFilter.Parent.RemoveFilterOperator(stateFilter);
            // Cleared even when nothing new is added, so the next call doesn't try to remove a
            // group that is no longer attached.
            stateFilter = null;
            if (DataCollection != null && (btnPreparing.Checked || btnPublished.Checked || btnWaiting.Checked || btnFinished.Checked))
            {
                // All state conditions below go into one OR group attached to the root of the
                // collection's dynamic SQL, so each checked button adds its state to the list.
                FilterBindOperator bindOperator = stateFilter = ((FilterBindOperator)DataCollection.BasicCollection.DynamicSql.FilterRoot).AddFilterOperator(EnumBindOperator.OR);
                // Each checked button adds its own status condition to the same OR group,
                // comparing with IS against the state's enum value cast to int.
                if (btnPreparing.Checked)
                {
                    WhereFilterValue filterValue = bindOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    filterValue.CompareOperator = EnumCompareOperator.IS;
                    filterValue.Value = (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED;
                    retVal = true;
                }
                if (btnFinished.Checked)
                {
                    WhereFilterValue filterValue = bindOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    filterValue.Value = (int)AuctionProvider.AUCTIONSTATEENUM.DONE;
                    filterValue.CompareOperator = EnumCompareOperator.IS;
                    retVal = true;
                }
                if (btnWaiting.Checked)
                {
                    WhereFilterValue filterValue = bindOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    filterValue.Value = (int)AuctionProvider.AUCTIONSTATEENUM.WAITING;
                    filterValue.CompareOperator = EnumCompareOperator.IS;
                    retVal = true;
                }
                if (btnPublished.Checked)
                {
                    WhereFilterValue filterValue = bindOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    filterValue.Value = (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED;
                    filterValue.CompareOperator = EnumCompareOperator.IS;
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Zjistí, zda se může přidat aukce, pokud se něco nevybralo tak ano. Pokud se vybralo možnost (kategorie, kolekce), tak 
        /// záleží, zda je kategorie "listová" pokud je isleaf, tak neumožním přidat aukci, protože kategorie nemá definovány atributy.
        /// </summary>
        /// <returns></returns>
        public override bool SupportAdd()
        {
            // Adding is allowed only in a selected category that has no child categories. With no
            // category selected (sourceLevel null), the result is false.
            bool retVal = false;
            if (this.sourceLevel != null)
                retVal = this.sourceLevel.ChildCategories.Count == 0;
            return retVal; 
        }

        /// <summary>
        /// Nastaví data podle pravidel (Plus podle toho zapne pořebné tlačítka).
        /// </summary>
        public override void PrepareData()
        {
            if (sourceLevel != null)
            {
                // The category's auction list is reloaded before it is wrapped, so the new
                // SortedCollection is built over freshly read rows.
                sourceLevel.Auctions.Refresh();
                DataCollection = new SortedCollection(sourceLevel.Auctions);
                // Add is enabled under the same rule as SupportAdd: only for a leaf category.
                btnAdd.Enabled = sourceLevel.ChildCategories.Count == 0;
            }
            else
            {
                // Without a running instance, DataCollection keeps what it held. With one, the
                // grid lists every auction of the instance's current AuctionProvider, which
                // DownloadCompleted can replace.
                if (InstanceInfo.Instance != null) {
                    DataCollection = new SortedCollection(InstanceInfo.Instance.AuctionProvider.Auctions); 
                }
                // Matches SupportAdd, which returns false when no category is selected.
                btnAdd.Enabled = false;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Full reload: base refresh, base grid rebuild, then PrepareData to rebuild DataCollection
        /// from the current category or provider. Any exception is logged through ProtocolSender
        /// and not rethrown, so handlers that end with RefreshGrid get no exception from the reload
        /// itself.
        /// </summary>
        public override void RefreshGrid()
        {
            try
            {
                base.Refresh();
                base.RefreshGrid();
                PrepareData();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// Tato metoda vrací všechny hromadné sloupce, obecné které použiju jako nejdřive hromadné sloupce a pak z kategorie kde záleží na tom, jaká je otevřená kategorie.
        /// </summary>
        /// <returns></returns>
        public List<AttributeColumn> GetGeneralColumnsForCollectiveReplacement()
        {
            // Built on the first call and reused afterwards, so the provider is asked for these
            // columns once per codebook instance.
            if (generalColumnsForCollectiveReplacement == null)
            {
                generalColumnsForCollectiveReplacement = new List<AttributeColumn>();
                // Zajistim, aby sloupce byli od leva co do idcs dále, pak zde toto uspořádání nebudu muset řešit.
                AttributeColumn att;
                foreach (int id in idGeneralColumns)
                {
                    // An id for which the provider returns null is skipped, so the list can be
                    // shorter than idGeneralColumns.
                    att = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(id);
                    if (att != null)
                        generalColumnsForCollectiveReplacement.Add(att);
                }   
            }
            return generalColumnsForCollectiveReplacement;
        }
        /// <summary>
        /// Sets the state of the custom items before the base handler runs. ContextMenuStrip.Tag
        /// holds the clicked cell. For a data row, the items follow that auction's status, and for
        /// a prepared auction with a category both collective-replacement submenus are rebuilt. A
        /// header click (RowIndex -1) changes nothing here. With no cell recorded, the
        /// auction-specific commands are turned off.
        /// </summary>
        protected override void GridMenuOpen(object sender, CancelEventArgs e)
        {
            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                Auction auction = null;
                if (cell.RowIndex > -1)
                {
                    auction = DataCollection[cell.RowIndex] as Auction;
                    // Published or waiting auctions can be cancelled, checked and closed. Prepared
                    // ones can be verified and have their count updated. Done ones allow none of
                    // these. A status outside these four leaves the items as the previous opening
                    // set them.
                    switch (auction.Status)
                    {
                        case (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED:
                        case (int)AuctionProvider.AUCTIONSTATEENUM.WAITING:
                            tsVerifyStrip.Enabled = false;
                            tsCancelStatusStrip.Enabled = true;
                            tsCheckStatusStrip.Enabled = true;
                            tsUpdateAmmountPrepared.Enabled = false;
                            tsCloseAuctionStrip.Enabled = true;
                            break;
                        case (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED:
                            tsVerifyStrip.Enabled = true;
                            tsCancelStatusStrip.Enabled = false;
                            tsCheckStatusStrip.Enabled = false;
                            tsUpdateAmmountPrepared.Enabled = true;
                            tsCloseAuctionStrip.Enabled = false;
                            break;
                        case (int)AuctionProvider.AUCTIONSTATEENUM.DONE:
                            tsVerifyStrip.Enabled = false;
                            tsCancelStatusStrip.Enabled = false;
                            tsCheckStatusStrip.Enabled = false;
                            tsUpdateAmmountPrepared.Enabled = false;
                            tsCloseAuctionStrip.Enabled = false;
                            break;
                    }
                    AuctionCategory category = auction.AuctionCategory;
                    if (auction.AuctionCategory != null)
                    {

                        category = auction.AuctionCategory;
                        // The submenus are cleared and rebuilt on each opening, so they match the
                        // clicked auction's category. Each item's Tag carries its column, which
                        // the click handlers read back.
                        if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
                        {
                            tsCollectiveReplacementAllStrip.Enabled = true;
                            tsCollectiveReplacementSelectedStrip.Enabled = true;
                            tsCollectiveReplacementAllStrip.DropDownItems.Clear();
                            tsCollectiveReplacementSelectedStrip.DropDownItems.Clear();
                            ToolStripItem item, item2;
                            List<AttributeColumn> columns = GetGeneralColumnsForCollectiveReplacement();
                            // General columns come first, in idGeneralColumns order. The same
                            // entries go into both submenus, which differ only in the handler: all
                            // auctions or the selected rows.
                            for (int f = 0; f < columns.Count; f++)
                            {
                                item = new ToolStripMenuItem(columns[f].Title);
                                item.Tag = columns[f];
                                ((ToolStripMenuItem)item).Text = columns[f].Title;
                                ((ToolStripMenuItem)item).Click += new EventHandler(tsCollectiveReplacementAllStrip_Click);
                                tsCollectiveReplacementAllStrip.DropDownItems.Add(item);

                                item2 = new ToolStripMenuItem(columns[f].Title);
                                item2.Tag = columns[f];
                                ((ToolStripMenuItem)item2).Click += new EventHandler(tsCollectiveReplacementSelectedStrip_Click);
                                ((ToolStripMenuItem)item2).Text = columns[f].Title;
                                tsCollectiveReplacementSelectedStrip.DropDownItems.Add(item2);
                            }
                            // A separator divides the general columns from the category's own
                            // attributes, and is added only when the category has at least one
                            // attribute.
                            if (category.AllAttributes.Count > 0)
                            {
                                tsCollectiveReplacementAllStrip.DropDownItems.Add(new ToolStripSeparator());
                                tsCollectiveReplacementSelectedStrip.DropDownItems.Add(new ToolStripSeparator());
                            }
                            // The category's attributes follow. A click handler ignores an item
                            // whose Tag isn't an AttributeColumn.
                            for (int i = 0; i < category.AllAttributes.Count; i++)
                            {
                                item = new ToolStripMenuItem(category.AllAttributes[i].Title);
                                item.Tag = category.AllAttributes[i];
                                ((ToolStripMenuItem)item).Text = category.AllAttributes[i].Title;
                                ((ToolStripMenuItem)item).Click += new EventHandler(tsCollectiveReplacementAllStrip_Click);
                                tsCollectiveReplacementAllStrip.DropDownItems.Add(item);

                                item2 = new ToolStripMenuItem(category.AllAttributes[i].Title);
                                item2.Tag = category.AllAttributes[i];
                                item2.Click += new EventHandler(tsCollectiveReplacementSelectedStrip_Click);
                                ((ToolStripMenuItem)item2).Text = category.AllAttributes[i].Title;
                                tsCollectiveReplacementSelectedStrip.DropDownItems.Add(item2);
                            }
                        }
                        else
                        {
                            // For an auction that isn't prepared, both submenus are disabled and
                            // emptied, so no columns from an earlier category remain.
                            tsCollectiveReplacementAllStrip.Enabled = false;
                            tsCollectiveReplacementSelectedStrip.Enabled = false;
                            tsCollectiveReplacementAllStrip.DropDownItems.Clear();
                            tsCollectiveReplacementSelectedStrip.DropDownItems.Clear();
                        }
                    }
                }
            }
            else
            {
                // With no recorded cell there is no auction to judge by, so verify, check, cancel
                // and count update are disabled and the selected-rows replacement submenu is
                // emptied.
                tsCollectiveReplacementSelectedStrip.Enabled = false;
                tsCollectiveReplacementSelectedStrip.DropDownItems.Clear();

                tsCancelStatusStrip.Enabled = false;
                tsUpdateAmmountPrepared.Enabled = false;
                tsCancelStatusStrip.Enabled = false;
                tsCheckStatusStrip.Enabled = false;

                tsVerifyStrip.Enabled = false;
            }
            base.GridMenuOpen(sender, e);
        }

        /// <summary>
        /// Adds this codebook's items to the base context menu by inserting at fixed positions, so
        /// each insert shifts the items already placed after it. After all the inserts, the order
        /// from index 2 is: check status, verify, update params (price and count submenu), replace
        /// all, copy, cancel, close, replace selected, a separator, then the base items that were
        /// at index 2 and later. Any exception, for example a base menu with fewer than two items,
        /// is swallowed, and the items after it are not created.
        /// </summary>
        protected override void UpdateContextMenu()
        {
            try
            {
                base.UpdateContextMenu();
                ContextMenuStrip.Items.Insert(2, new ToolStripSeparator());
                this.tsVerifyStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.VerifyAction));
                tsVerifyStrip.Click += new EventHandler(VerifySelectedAuctionsEvent);
                tsVerifyStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(2, tsVerifyStrip);

                this.tsCheckStatusStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CheckStatusAction));
                tsCheckStatusStrip.Click += new EventHandler(CheckSelectedAuctionsEvent);
                tsCheckStatusStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(2, tsCheckStatusStrip);

                // The collective-replacement items get no Click handler of their own; the submenu
                // entries built in GridMenuOpen carry the handlers.
                this.tsCollectiveReplacementSelectedStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CollectiveReplacementAction));
                tsCollectiveReplacementSelectedStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(4, tsCollectiveReplacementSelectedStrip);

                this.tsCollectiveReplacementAllStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CollectiveReplacementAllAction));
                tsCollectiveReplacementAllStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(4, tsCollectiveReplacementAllStrip);

                this.tsCopyAuction = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CopyAuctionAction));
                tsCopyAuction.Click += new EventHandler(tsCopyAuction_Click);
                ContextMenuStrip.Items.Insert(5, tsCopyAuction);

                this.tsCancelStatusStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CancelStatusAction));
                tsCancelStatusStrip.Click += new EventHandler(CancelSelectedAuctionsEvent);
                tsCancelStatusStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(6, tsCancelStatusStrip);

                this.tsCloseAuctionStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.RemoveSelectedAuction));
                tsCloseAuctionStrip.Click += new EventHandler(tsCloseAuctionStrip_Click);
                tsCloseAuctionStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(7, tsCloseAuctionStrip);

                // Parent of the price and count items. It has no handler and only opens the
                // submenu.
                this.tsUpdateParamPrepared = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.UpdatePricesAndCountPreparedTitle));
                tsUpdateParamPrepared.Tag = 1;
                ContextMenuStrip.Items.Insert(4, tsUpdateParamPrepared);

                this.tsUpdatePricePrepared = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.UpdatePriceParamPreparedTitle));
                tsUpdatePricePrepared.Click += new EventHandler(tsUpdatePricePrepared_Click);
                tsUpdatePricePrepared.Tag = 1;
                tsUpdateParamPrepared.DropDownItems.Add(tsUpdatePricePrepared);

                this.tsUpdateAmmountPrepared = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.UpdateCountPreparedTitle));
                tsUpdateAmmountPrepared.Click += new EventHandler(tsUpdateAmmountPrepared_Click);
                tsUpdateAmmountPrepared.Tag = 1;
                tsUpdateParamPrepared.DropDownItems.Add(tsUpdateAmmountPrepared);
            }catch{}
        }

        private void tsUpdateAmmountPrepared_Click(object sender, EventArgs e)
        {
            UpdateCountForPreparedAuctions();
        }

        private void tsUpdatePricePrepared_Click(object sender, EventArgs e)
        {
           UpdatePricesForPreparedAuctions();            
        }

        /// <summary>
        /// Closes the selected auctions after a Yes answer. Each one with a positive Status is
        /// cancelled on the service, then marked DONE and saved locally, whatever the cancel call
        /// reported. The connector logs in once, before the selection is looked at. The grid
        /// reloads even when the user answers No or nothing is selected.
        /// </summary>
        private void tsCloseAuctionStrip_Click(object sender, EventArgs e)
        {
            Auction auction;
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();
            connector.getLogin();
            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.RemoveSelectedAuctionSelectInfo));
                // The progress maximum is the selected count, and the wait form is shown before
                // the question. It is disposed in finally, so an exception or a No answer still
                // closes it.
                waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                waitForm.Show();
                if (DataGrid.SelectedRows.Count > 0)
                {
                    DialogResult result = StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.RemoveSelectedAuctionYesNo), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            waitForm.SetProgressBarValue(i);
                            auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                            if (auction.Status > 0)
                            {
                                CancelPublishedAuction(connector, auction);
                                auction.Status = (int)AuctionProvider.AUCTIONSTATEENUM.DONE;
                                auction.Save();
                            }
                        }
                        StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.RemoveSelectedAuctionResultinfo), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }
            RefreshGrid();
        }

        /// <summary>
        /// Copies auctions. With several rows selected, each is cloned and saved directly. With
        /// exactly one, the clone opens unsaved in an add-mode editor. With none, nothing happens.
        /// </summary>
        private void tsCopyAuction_Click(object sender, EventArgs e)
        {
            if (this.DataGrid.SelectedRows.Count > 1)
            {
                MemoryDialogResult result = new MemoryDialogResult();
                Auction olditem, newitem;
                WaitFormHelper waitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CopyAuctionTitle));
                waitForm.SetProgressBarMaxValue(this.DataGrid.SelectedRows.Count);
                waitForm.SetProgressBarValue(0);
                waitForm.Show();
                try
                {
                    for (int i = 0; i < this.DataGrid.SelectedRows.Count; i++)
                    {
                        olditem = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                        bool dontcheck = true;
                        // A product already in an active auction brings up a
                        // Yes/No/Yes-to-all/No-to-all prompt. Once a "to all" answer is given, the
                        // dialog isn't shown again and that answer is reused. Example: rows A, B
                        // and C are all in active auctions and A is answered NoToAll, so none of
                        // them is copied. A row whose product isn't in an active auction is copied
                        // regardless of earlier answers.
                        if (InstanceInfo.Instance.AuctionProvider.ProductInActiveAuction(olditem.IDProduct))
                        {
                            string test = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ProductIsInActiveAuctionYesToAllNoToAllMessageBox);
                            if (!(result == MemoryDialogResult.YesToAll || result == MemoryDialogResult.NoToAll))
                            {
                                test = String.Format(test, olditem.Product.Name);
                                result = StandardHTMLDialog.Show(Application.ProductName, test, MemoryBoxButtons.YesNoYesToAllNoToAll, (Icon)null, MessageBoxIcon.Asterisk);
                            }
                            if (result == MemoryDialogResult.No || result == MemoryDialogResult.NoToAll)
                                dontcheck = false;
                        }
                        // dontcheck true means the clone is made and saved; the progress bar moves
                        // only for copied rows.
                        if (dontcheck)
                        {
                            newitem = olditem.CloneItem();
                            newitem.Save();
                            waitForm.SetProgressBarValue(i);
                        }
                    }
                }
                finally
                {
                    // The wait form closes in finally, so a failing Save doesn't leave it open;
                    // the grid reload that follows shows the new copies.
                    waitForm.Hide();
                    waitForm.Dispose();
                }
                this.RefreshGrid();
            }
            else if (this.DataGrid.SelectedRows.Count == 1)
            {
                // Single copy: the clone goes to the editor as ActualItem, with IgnoreCreateItem
                // set and its product passed separately, and the editor's IndexChanged and
                // DataChanged are invoked before it is shown. Nothing is saved here; saving is
                // left to the editor.
                Auction olditem = DataCollection[DataGrid.SelectedRows[0].Index] as Auction;
                Auction newitem = olditem.CloneItem();
                AukroMasterEditForm masterform = new AukroMasterEditForm(GetType().Name, this.Infrastructure, this.Infrastructure.InterModuleMethodInvoker, EditorModes.Add);
                masterform.Codebook = this;
                masterform.DataCollection = base.DataCollection;
                masterform.IgnoreCreateItem = true;
                AuctionCodebookEdit master = new AuctionCodebookEdit();
                master.ActualItem = newitem;
                master.Product = newitem.Product;
                masterform.ClientUserControl = master;
                this.PrepareMasterEditForm(masterform);
                ((IMasterEditControl)master).IndexChanged();
                ((IMasterEditControl)masterform.ClientUserControl).DataChanged();
                // Shown modeless, owned by the parent form.
                masterform.Show(ParentForm);
            }
        }

        #region Hromadný přepis parametrů.
        /// <summary>
        /// Handlery jsou jenom pro volání dalších podmetod, na date,amount. Tento tak umožňuje jenom hromadný přepis všech aukcí.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsCollectiveReplacementAllStrip_Click(object sender, EventArgs e)
        {
            // The auction is taken from the cell recorded when the menu opened, not from the
            // current selection. UpdateParams then applies the value to every auction in
            // DataCollection.
            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                Auction auction = DataCollection[cell.RowIndex] as Auction;
                AttributeColumn attCol = (sender as ToolStripMenuItem).Tag as AttributeColumn;
                if (attCol != null)
                {
                    bool all = true;
                    UpdateParams(auction, attCol, all);
                }
            }
        }

        /// <summary>
        /// Same lookup as the "all" handler, but UpdateParams applies the value only to the
        /// selected grid rows.
        /// </summary>
        private void tsCollectiveReplacementSelectedStrip_Click(object sender, EventArgs e)
        {
            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                Auction auction = DataCollection[cell.RowIndex] as Auction;
                AttributeColumn attCol = (sender as ToolStripMenuItem).Tag as AttributeColumn;
                if (attCol != null)
                {
                    bool all = false;
                    UpdateParams(auction, attCol, all);
                }
            }
        }

        /// <summary>
        /// Bulk copy of one attribute value. The dialog is filled from the column and the clicked
        /// auction. After OK, the value is read from that auction's parameters by the column's
        /// AuctionFID, then written to each eligible target, which is saved at once. Any other
        /// dialog result changes nothing.
        /// </summary>
        private void UpdateParams(Auction SelectedAuction, AttributeColumn Column, bool All)
        {
            CollectiveReplacement coll = new CollectiveReplacement();
            int count = 0;
            coll.UpdateGuiData(Column, SelectedAuction);
            DialogResult result = coll.ShowDialog();
            if (result == DialogResult.OK)
            {
                String astrvalue = SelectedAuction.AuctionParameters.GetPropertyValue(Column.AuctionFID);
                if (All)
                {
                    for (int i = 0; i < DataCollection.Count; i++)
                    {
                        count++;
                        Auction x = DataCollection[i] as Auction;
                        // Eligibility: a general column (IDCategory <= 0) is written to any
                        // auction, whatever its status. A category column is written only to a
                        // prepared auction whose category has an attribute with that AuctionFID.
                        // Example: a published auction is skipped for a category column but
                        // updated for a general one.
                        if ((x.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED && Column.IDCategory > 0 && x.AuctionCategory != null &&
                            x.AuctionCategory.AllAttributes.FindAttributeByID(Column.AuctionFID) != null) || Column.IDCategory <= 0)
                        {
                            x = DataCollection[i] as Auction;
                            x.AuctionParameters.SetPropertyValue(Column.AuctionFID, DataCollection[i] as Auction, astrvalue);
                            (DataCollection[i] as Auction).Save();
                        }
                    }
                }
                else
                {
                    // Selected mode walks DataGrid.SelectedRows, maps each row index into
                    // DataCollection and applies the same eligibility rule as above.
                    for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                    {
                        count++;
                        Auction x = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                        if ((x.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED && Column.IDCategory > 0 && x.AuctionCategory != null &&
                            x.AuctionCategory.AllAttributes.FindAttributeByID(Column.AuctionFID) != null) || Column.IDCategory <= 0)
                        {
                            x = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                            x.AuctionParameters.SetPropertyValue(Column.AuctionFID, x, astrvalue);
                            x.Save();
                        }
                    }
                }
                // The summary uses the parent form's title as its caption, and the column title
                // and counter fill the localized format string.
                StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CollectiveReplacedMultiMessageBox), Column.Title, count), MessageBoxButtons.OK);
            }
        }

        #endregion

        /// <summary>
        /// Ověří stav vybraných aukcí
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckSelectedAuctionsEvent(object sender, EventArgs e)
        {
            // Collects the selected auctions, in selection order, into a manually filled
            // collection. CheckAuctions relies on that order to map a failing item back to its
            // grid row.
            AuctionCollection checkedCollection = new AuctionCollection(base.Infrastructure.BusinessCore, "checkedauctions");
            checkedCollection.ManuallyFilled = true;
            for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
            {
                checkedCollection.Add(DataCollection[DataGrid.SelectedRows[i].Index] as Auction);
            }
            CheckAuctions(checkedCollection, true);
        }

        /// <summary>
        /// Zruší vybrané aukce
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelSelectedAuctionsEvent(object sender, EventArgs e)
        {
            // The confirmation shows how many rows are selected, but CancelAuctions cancels only
            // the published or waiting ones among them.
            DialogResult res = StandardHTMLDialog.Show(Application.ProductName, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CancelAllPublishedAuction), DataGrid.SelectedRows.Count), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                AuctionCollection canceledCollection = new AuctionCollection(base.Infrastructure.BusinessCore, "canceledauctions");
                canceledCollection.ManuallyFilled = true;
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    canceledCollection.Add(DataCollection[DataGrid.SelectedRows[i].Index] as Auction);
                }
                CancelAuctions(canceledCollection);
            }
        }

        public override void DeletingItem(BaseBusinessObject obj)
        {
            base.DeletingItem(obj);
        }

        public override void DeleteItem()
        {
            base.DeleteItem();
        }

        /// <summary>
        /// Only prepared auctions may be deleted. Any other status shows an explanation and blocks
        /// the deletion.
        /// </summary>
        public override bool CanDeleteItem(BaseBusinessObject obj)
        {
            if (((Auction)obj).Status != (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
            {
                StandardHTMLDialog.Show(Application.ProductName, base.Infrastructure.LanguageManager.GetString(WordID.ClosePublishedAuctionInfo), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        #endregion
        #region Provider

        #region Metody aukcí
        /// <summary>
        /// Publishes prepared auctions through an export exchange. The provider's products are
        /// checked first, and a failed check stops with a message. The user then confirms. The
        /// ExchangeForm is set up, ExchangeInit marks the exchange running, and RunActionAsync
        /// starts it. The outcome is handled in ExchangeCompleted, which is hooked to
        /// OnCompletedAction.
        /// </summary>
        private void PublishAuctions()
        {
            AukroConnector actualConnector = null;
            AuctionProvider actualProvider = null;

            AukroBaseModule module = new AukroBaseModule(InstanceInfo.Infrastructure.BusinessCore);
            actualProvider = module.GetAukroczProvider();

            actualConnector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, actualProvider);
            actualConnector.url = GetShopDomain();

            float totalpriceauctions = 0;
            string totalpricemessage = String.Empty;
            try
            {
                if (!InstanceInfo.Instance.AuctionProvider.CheckProductsForPreparingAuctions())
                {
                    StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.UploadErrorLabel), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #region dle ceny
                Dictionary<String, float> prices = new Dictionary<string, float>();
                String message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.UploadAuctionMessageBox);
                // The count in the message is GetNewAuctions().Count of the provider's auctions,
                // not the number of rows in the grid.
                message = String.Format(message, InstanceInfo.Instance.AuctionProvider.Auctions.GetNewAuctions().Count, totalpricemessage);
                if (StandardHTMLDialog.Show(Application.ProductName,
                        message,
                    MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
                #endregion
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.Export;
                exchangeForm.ExchangeClientControl.ForcedImportType = EnumImportMode.REPLACE;
                // The protocol file goes to the user's local designer folder. The export schema is
                // looked up in an ExchangeClient folder beside the executable's folder, i.e. <exe
                // dir>\..\ExchangeClient\auctions.xml.
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                exchangeForm.ExchangeClientControl.ExportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "auctions.xml");
                try
                {
                    ExchangeInit();
                    exchangeForm.Show();
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning ex)
                {
                    // When a remote exchange is already running, this one doesn't start: the flag
                    // set by ExchangeInit is reset and the form is disposed, so a later attempt
                    // builds a fresh one. ELocalExchangeRunning is caught by the outer handler and
                    // only reported.
                    MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ErrString), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ExchangeRunning = false;
                    DisposeExchangeForm();
                }
            }
            catch (ELocalExchangeRunning ex)
            {
                MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ErrString), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stáhne aukce z aukro.cz.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownloadAuctionsEvent(object sender, EventArgs e)
        {
            DownloadAuctions();
        }

        private void DownloadAuctions()
        {
            try
            {
                // Same pattern as PublishAuctions, but as a download: mode 0, exchange type
                // AUCTIONS, import schema auctions_import.xml, and the form owned by the parent
                // form. Completion goes to DownloadCompleted.
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(DownloadCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.Download;
                exchangeForm.ExchangeClientControl.ExchangeMode = 0;
                exchangeForm.ExchangeClientControl.ExchangeType = "AUCTIONS";
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                exchangeForm.ExchangeClientControl.ImportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "auctions_import.xml");
                try
                {
                    ExchangeInit();
                    exchangeForm.Show(this.ParentForm);
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning ex)
                {
                    MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ErrString), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ExchangeRunning = false;
                    DisposeExchangeForm();
                }
            }
            catch (ELocalExchangeRunning ex)
            {
                MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ErrString), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Handler na dokončení exportu dat na aukro.cz
        /// </summary>
        /// <param name="Args"></param>
        private void ExchangeCompleted(ResultData Args)
        {
            // Runs when the export exchange ends. The parameters stored under "auctionpublish" and
            // the protocol path are read from the exchanger before DisposeExchangeForm, because
            // that call sets exchangeForm to null and reading them afterwards would throw. Success
            // shows a plain message box. Any other result opens ResultForm with those parameters.
            // The grid reloads in both cases, and any exception is logged, not rethrown.
            try
            {
                String message = String.Empty;
                bool iscritical = false;
                ExchangeRunning = false;
                MessageBoxIcon messageIcon;
                Dictionary<string, string> actionParams = exchangeForm.ExchangeClientControl.Exchanger.UserData.ActionParams["auctionpublish"] as Dictionary<string, string>;
                // all is true when the exchanger reported at least one publish parameter;
                // ResultForm receives it together with the dictionary.
                bool all = actionParams != null && actionParams.Count > 0;
                // Maps the finish state to a text and an icon. ERROR appends the exception's
                // message when one is attached, and an unrecognised state falls to a default text
                // with an error icon.
                switch (Args.Result)
                {
                    case EnumFinishState.SUCCESS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeMessage);
                        messageIcon = MessageBoxIcon.Asterisk;
                        break;
                    case EnumFinishState.CANCELED:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeMessageCanceled);
                        iscritical = false;
                        messageIcon = MessageBoxIcon.Error;
                        break;
                    case EnumFinishState.ERROR:
                        if (Args.Error != null)
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeMessageError) + "\n" + Args.Error.Message;
                        else
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeFinishState);
                        iscritical = false;
                        messageIcon = MessageBoxIcon.Warning;
                        break;
                    default:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeMessageDefault);
                        messageIcon = MessageBoxIcon.Error;
                        iscritical = false;
                        break;
                }
                String protocolpath = exchangeForm.ExchangeClientControl.Exchanger.UserData.ProtocolPath;
                DisposeExchangeForm();
                if (Args.Result == EnumFinishState.SUCCESS)
                    MessageBox.Show(message, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeMessageTitle),
                        MessageBoxButtons.OK, messageIcon);
                else
                {
                    ResultForm.ShowForm(Application.ProductName, message, iscritical, all, actionParams, protocolpath, messageIcon);
                }
                RefreshGrid();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void DownloadCompleted(ResultData Args)
        {
            // Like ExchangeCompleted, but after disposing the form it clears the business cache,
            // replaces the instance's AuctionProvider with a newly obtained one and updates
            // provider data. All of this happens before RefreshGrid, whose PrepareData reads the
            // provider's Auctions. There are no publish parameters here, so ResultForm gets null
            // and all stays false.
            try
            {
                string message = String.Empty;
                bool iscritical = false;
                ExchangeRunning = false;
                MessageBoxIcon messageIcon;
                bool all = false;
                switch (Args.Result)
                {
                    case EnumFinishState.SUCCESS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.SynchronizationMessage);
                        messageIcon = MessageBoxIcon.Asterisk;
                        break;
                    case EnumFinishState.CANCELED:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.SynchronizationMessageCanceled);
                        iscritical = false;
                        messageIcon = MessageBoxIcon.Error;
                        break;
                    case EnumFinishState.ERROR:
                        if (Args.Error != null)
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.SynchronizationMessageError) + "\n" + Args.Error.Message;
                        else
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeFinishState);
                        iscritical = false;
                        messageIcon = MessageBoxIcon.Warning;
                        break;
                    default:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.SynchronizationMessageDefault);
                        messageIcon = MessageBoxIcon.Error;
                        iscritical = false;
                        break;
                }
                String protocolpath = exchangeForm.ExchangeClientControl.Exchanger.UserData.ProtocolPath;
                DisposeExchangeForm();
                InstanceInfo.Infrastructure.BusinessCore.Cache.ClearCache();
                InstanceInfo.Instance.AuctionProvider = InstanceInfo.Instance.AukroModule.GetAukroczProvider();
                InstanceInfo.Instance.UpdateProvidersData();
                if (Args.Result == EnumFinishState.SUCCESS)
                    MessageBox.Show(message, InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ExchangeMessageTitle),
                        MessageBoxButtons.OK, messageIcon);
                else
                {
                    ResultForm.ShowForm(Application.ProductName, message, iscritical, all, null, protocolpath, messageIcon);
                }
                RefreshGrid();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        internal void ExchangeInit()
        {
            // Only sets ExchangeRunning. Callers invoke it just before the form is shown and the
            // action started.
            ExchangeRunning = true;
        }

        private void DisposeExchangeForm()
        {
            // Tears down the exchange window: the core is deinitialised with a caller tag and the
            // form is closed, and any failure there is ignored. Dispose and the reset to null run
            // in finally, so a second call does nothing.
            if (exchangeForm != null)
            {
                try
                {
                    exchangeForm.ExchangeClientControl.DeInitCore("Aukro.AuctionsCodebook.DisposeExchangeForm");
                    exchangeForm.Close();
                }
                catch
                { }
                finally
                {
                    exchangeForm.Dispose();
                    exchangeForm = null;
                }
            }
        }

        /// <summary>
        /// Ověří všechny nové aukce.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VerifyAllAuctionEvent(object sender, EventArgs e)
        {
            // Verifies every new auction of the provider, not only the rows in the grid. The tree
            // selection is cleared and the grid reloaded first. Each prepared auction among
            // GetNewAuctions is then verified, and the failures are collected for the result view.
            Tree.TreeView.SelectedNode = null;
            RefreshGrid();
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();
            // Kolekce pro nepodarene a pouzivane pri zobrazeni.
            AuctionCollection unsuccessCollection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce vysledky");
            unsuccessCollection.ManuallyFilled = true;
            // Pro ziskani nekunho idcky, pokud se ma zobrazit master editor.
            int firstSelect = -1;
            // Pocet preverenych aukcí.
            int totalselected = 0;
            // Pocet nepreverenych aukci.
            // Vice jak jedna aukce se kontroluji hromadne a zobrazi se list.
            int totalunsuccess = 0;
            // Tato hodnota zajistí, zda li se má ukazat dialog o nicost.
            AuctionCollection newauctions = InstanceInfo.Instance.AuctionProvider.Auctions.GetNewAuctions();
            // sart2 is passed as the selected count: 0 when there are no new auctions, otherwise
            // 2. ShowResultVerification therefore takes the "nothing checked" branch or its
            // multi-auction branch and never opens a single editor, which is why firstSelect can
            // stay -1.
            int sart2 = newauctions.Count == 0 ? 0 : 2;
            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);
            try
            {
                waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4155));
                waitForm.SetProgressBarMaxValue(newauctions.Count);
                waitForm.SetProgressBarValue(0);
                waitForm.Show();
                Cursor.Current = Cursors.WaitCursor;
                Auction auction;
                for (int i = 0; i < newauctions.Count; i++)
                {
                    auction = newauctions[i] as Auction;
                    // Only prepared auctions are verified; others count neither as checked nor as
                    // failed.
                    if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
                    {
                        totalselected++;
                        VerifyAuction(connector, auction);
                        // VerifyAuction has just set IsVerified, and an auction that failed goes
                        // into the list shown afterwards.
                        if (auction.IsVerified != true)
                        {
                            unsuccessCollection.Add(auction);
                            totalunsuccess++;
                        }
                    }
                    waitForm.SetProgressBarValue(i);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }
            ShowResultVerification(unsuccessCollection, firstSelect, sart2, totalselected, totalunsuccess);
            RefreshGrid();
        }

        private bool CheckAuctionProviderLogin(AukroConnector connector, out string error)
        {
            // Logs in only when the provider reports complete login data; otherwise it returns
            // false with the localized configuration error. After a failed login, the error text
            // is the connector's LastError.
            error = string.Empty;
            if (InstanceInfo.Instance.AuctionProvider.CheckFillLoginData())
            {
                bool result = connector.getLogin();
                if (!result)
                    error = connector.LastError;
                return result;
            }
            else
            {
                error = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ConfigErrorMessage);
                return false;
            }
        }

        public static bool ValidUrl(String url)
        {
            return Uri.IsWellFormedUriString(url, UriKind.Absolute);
        }

        public static bool ValidDomain(String url)
        {
            // The domain comes with its scheme (GetShopDomain).
            return Uri.IsWellFormedUriString(url, UriKind.Absolute);
        }

        public void ShowInvalidShopUrl()
        {
            // On Yes, asks the module registered under the first fixed Guid to run ShowTreeItem
            // with the second Guid and the numeric id as arguments. On No, nothing happens.
            if (StandardHTMLDialog.Show(Application.ProductName, base.Infrastructure.LanguageManager.GetString(WordID.InvalidShopUrl),
                                                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Guid modulu, který není načtený si sem natvrdo napíšu.
                InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"), "ShowTreeItem", new object[] { new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"), 900100 });
            }
        }

        /// <summary>
        /// Metoda, která nastaví aukcím v přípravě jejich cenu z Produktu.
        /// </summary>
        public void UpdatePricesForPreparedAuctions()
        {
            // Among the selected rows, only prepared buy-now auctions take BuyNowPrice from the
            // product's AuctionPrice and are saved at once; total counts them for the closing
            // message. Other rows still advance the progress bar.
            Auction auction;
            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);
            int total = 0;
            try
            {
                waitForm.SetInfoLabel(base.Infrastructure.LanguageManager.GetString(WordID.UpdatePricePreparedTitle));
                waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                waitForm.Show();
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                    if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
                    {
                        if (auction.GetAuctionType() == AuctionProvider.AUCTIONTYPEENUM.BUYNOW)
                        {
                            auction.BuyNowPrice = auction.Product.AuctionPrice;
                            auction.Save();
                            total++;
                        }
                    }
                    waitForm.SetProgressBarValue(i);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }
            // Both update commands report through the same localized format string, filled with
            // total.
            StandardHTMLDialog.Show(Application.ProductName, String.Format(base.Infrastructure.LanguageManager.GetString(4466), total),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Metoda, která nastaví aukcím v přípravě jejich počet, podle produktu.
        /// </summary>
        public void UpdateCountForPreparedAuctions()
        {
            // Among the selected rows, only prepared buy-now auctions get a new StartAmmount and
            // are saved at once. Each one that is updated adds to total for the closing message.
            Auction auction;
            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);
            int total = 0;
            try
            {
                waitForm.SetInfoLabel(base.Infrastructure.LanguageManager.GetString(4465));
                waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                waitForm.Show();
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                    if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
                    {
                        if (auction.GetAuctionType() == AuctionProvider.AUCTIONTYPEENUM.BUYNOW)
                        {
                            // StartAmmount becomes the stock amount cast to int when the stock
                            // exceeds 1, otherwise 1. Stock 5 gives 5, and stock 0 or below gives
                            // 1. Any fraction is dropped by the cast, so 3.5 gives 3.
                            if (auction.Product.AmountInStore > 1)
                                auction.StartAmmount = (int)auction.Product.AmountInStore;
                            else
                                auction.StartAmmount = 1;
                            auction.Save();
                            total++;
                        }
                    }
                    waitForm.SetProgressBarValue(i);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }
            StandardHTMLDialog.Show(Application.ProductName, String.Format(base.Infrastructure.LanguageManager.GetString(4466), total),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void VerifySelectedAuctionsEvent(object sender, EventArgs e)
        {
            // Verifies the selected prepared auctions through one connector. totalSelect is read
            // once, before the loop, and also chooses between the single-auction and list reports
            // in ShowResultVerification. For a single selection, firstSelect lets that report open
            // the failing auction's editor.
            Cursor.Current = Cursors.WaitCursor;
            Auction auction;
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();
            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);

            // Kolekce pro nepodarene a pouzivane pri zobrazeni.
            AuctionCollection unsuccessCollection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce vysledky");
            unsuccessCollection.ManuallyFilled = true;
            // Pro ziskani nekunho idcky, pokud se ma zobrazit master editor.
            int firstSelect = -1;
            // Pocet vybranych aukci.
            int totalSelect = this.DataGrid.SelectedRows.Count;
            // Pocet preverenych aukcí.
            int totalselected = 0;
            // Pocet nepreverenych aukci.
            // Vice jak jedna aukce se kontroluji hromadne a zobrazi se list.
            int totalunsuccess = 0;
            try
            {
                waitForm.SetInfoLabel(base.Infrastructure.LanguageManager.GetString(4155));
                waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                waitForm.Show();
                for (int i = 0; i < totalSelect; i++)
                {
                    auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                    if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
                    {
                        VerifyAuction(connector, auction);
                        totalselected++;
                        if (auction.IsVerified != true)
                        {
                            unsuccessCollection.Add(auction);
                            totalunsuccess++;
                            // Jakmile existuje vybrana aukce, ktera neprosla kontrolou a do firstselect se este neprirazovalo, tak se firstSelect nastavi na realny index v gridu.
                            if (firstSelect < 0) firstSelect = DataGrid.SelectedRows[i].Index;
                        }
                    }
                    waitForm.SetProgressBarValue(i);
                }
                // A light Refresh runs while the wait form is still up; the full RefreshGrid
                // follows after the result has been shown.
                this.Refresh();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }
            ShowResultVerification(unsuccessCollection, firstSelect, totalSelect, totalselected, totalunsuccess);
            RefreshGrid();
        }

        private void ShowResultVerification(AuctionCollection coll, int firstSelect, int selectedCount, int checkedCount, int unsuccessCount)
        {
            // Reports a verification run. With no auction checked, a "nothing checked" message.
            // With more than one selected, a message when none failed, otherwise a modal
            // AuctionsResultCodebook listing the failures. With one selected, a success message,
            // or the editor for firstSelect with a message giving the auction's title and verify
            // message. Example: 3 selected and 1 failed shows the list with one auction.
            if (checkedCount == 0)
                System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.NotCheckAuctionMessageBox), Application.ProductName);
            else if (selectedCount > 1)
            {
                int count = coll.Count;
                if (count == 0)
                {
                    MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CheckAuctionMessageBox), Application.ProductName);
                }
                else
                {
                    AuctionsResultCodebook result = new AuctionsResultCodebook();
                    result.Auctions = coll;
                    result.ShowAsModal = true;
                    CodebookHelper.ShowCodebook(result, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                }
            }
            else
            {
                if (unsuccessCount == 0)
                    System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CheckAuctionMessageBox), Application.ProductName);
                else
                {
                    // The editor is opened first so the message box can use it as its owner.
                    MasterEditForm masterform = ProcessEditOneItem(firstSelect);
                    MessageBox.Show(masterform, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.VerifyResultAuctionSelectedMessageBox),
                        ((coll as AuctionCollection)[0] as Auction).Title, ((coll as AuctionCollection)[0] as Auction).VerifyMessage),
                        Application.ProductName);
                }
            }
        }

        private void ShowResultCheckStatus(AuctionCollection coll, int firstSelect, int selectedCount, int checkedCount, int unsuccessCount)
        {
            // Same decision tree for a status check. For a single selection, a failure shows only
            // the VerifyMessage left by CheckPublishedAuction, without opening an editor.
            if (checkedCount == 0)
                System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4199), Application.ProductName);
            else if (selectedCount > 1)
            {
                int count = coll.Count;
                if (count == 0)
                {
                    MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4200), Application.ProductName);
                }
                else
                {
                    AuctionsResultCodebook result = new AuctionsResultCodebook();
                    result.Auctions = coll;
                    result.ShowAsModal = true;
                    CodebookHelper.ShowCodebook(result, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                }
            }
            else
            {

                if (unsuccessCount == 0)
                    System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4200), Application.ProductName);
                else
                {
                    System.Windows.Forms.MessageBox.Show(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ResultVerifyCheckedAutuionsMessageBox),
                    ((coll as AuctionCollection)[0] as Auction).VerifyMessage), Application.ProductName);
                }
            }
        }

        private void ShowResultCancelStatus(AuctionCollection coll, int firstSelect, int selectedCount, int canceledCount, int unsuccessCount)
        {
            // Same decision tree for cancellations. For a single selection, it reports the
            // CancelMessage of the first failed auction.
            if (canceledCount == 0)
                System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4199), Application.ProductName);
            else if (selectedCount > 1)
            {
                int count = coll.Count;
                if (count == 0)
                {
                    MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4243), Application.ProductName);
                }
                else
                {
                    AuctionsResultCodebook result = new AuctionsResultCodebook();
                    result.Auctions = coll;
                    result.ShowAsModal = true;
                    CodebookHelper.ShowCodebook(result, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
                }
            }
            else
            {
                if (unsuccessCount == 0)
                    System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4243), Application.ProductName);
                else
                {
                    System.Windows.Forms.MessageBox.Show(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ResultVerifyCanceledAutuionsMessageBox),
                    ((coll as AuctionCollection)[0] as Auction).CancelMessage), Application.ProductName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Nastaví text v aukcích v případě, že je status ošetřen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Only the status column is computed here, its name compared case-insensitively; other
            // columns come from the base. A row that doesn't resolve to an Auction gets no value
            // from either.
            Auction auction = GetItemFromCollection(e.RowIndex) as Auction;
            if (auction != null)
            {
                string columnName = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;

                switch (columnName.ToLower())
                {
                    case "status":
                        GetStatus(e, auction);
                        break;
                    default:
                        base.CellValueNeeded(sender, e);
                        break;
                }
            }

            // The column displayed first gets seven leading spaces, including on rows without an
            // auction; PaintCellBitmap draws the status icon at x = 2 in column 0.
            if (DataGrid.GridDefinition.Columns[e.ColumnIndex].DisplayIndex == 0)
                e.Value = "       " + e.Value;
        }

        public static string GetStatus(Auction auction)
        {
            // Returns the localized status text. The default label shares the PREPARED case, so an
            // unknown status value, say 99, reads as prepared.
            String statustext = String.Empty;
            switch (auction.Status)
            {
                case (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED:
                default:
                    statustext = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.StatusPreparedTitle);
                    break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.WAITING:
                    statustext = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.StatusWatingTitle);
                    break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED:
                    statustext = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.StatusPublishedTitle);
                    break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.DONE:
                    statustext = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.StatusDoneTitle);
                    break;
            }
            return statustext;
        }

        /// <summary>
        /// Cell-value variant used by CellValueNeeded; it writes the same text into the event
        /// arguments.
        /// </summary>
        private static void GetStatus(DataGridViewCellValueEventArgs e, Auction auction)
        {
            e.Value = GetStatus(auction);
        }
        /// <summary>
        /// Nastaví na svůj obraz minimalistické ovládání.
        /// </summary>
        public override void PrepareGUI()
        {
            #region Překopírováno
            // Rebuilds the image list on each call, adds the auctions menu, the help menu and the
            // state filter once each, then runs the base setup.
            if (imageList == null)
                imageList = new ImageList();
            else
                imageList.Images.Clear();

            // The image order matters. Index 4 (status_orange) marks the Preparing button, 7
            // (status_violet) Waiting, 8 (status_yellow) Published and 3 (status_green) Finished.
            // PaintCellBitmap uses SpecialErpImage values as indexes into this same list.
            imageList.Images.Add(Resources.status_blue);
            imageList.Images.Add(Resources.status_dark_blue);
            imageList.Images.Add(Resources.status_gray);
            imageList.Images.Add(Resources.status_green);
            imageList.Images.Add(Resources.status_orange);
            imageList.Images.Add(Resources.status_pink);
            imageList.Images.Add(Resources.status_red);
            imageList.Images.Add(Resources.status_violet);
            imageList.Images.Add(Resources.status_yellow);
            imageList.Images.Add(Resources.status_light_green);
            imageList.Images.Add(Resources.status_orange_ok);
            imageList.Images.Add(Resources.status_orange_fail);
            // Zmera lepší overit při vykreslování.
            if (this.ToolStrip.Items.IndexOfKey("btnAuctions") == -1)
            {
                // The toolbar menu is recognised by its key, so repeated PrepareGUI calls don't
                // add it twice. Its entries, in order: publish, verify new, check published state,
                // download, separator, settings, update provider values.
                ToolStripDropDownButton btn = new ToolStripDropDownButton();
                btn.Name = "btnAuctions";
                btn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.AuctionsCommands);
                btn.Image = Resources.aukro32x32;
                ToolStripMenuItem item;
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.PublishAuctionCommand), null);
                item.Click += new EventHandler(PublishAuctionEvent);
                btn.DropDownItems.Add(item);

                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.VerifyNewAuctionCommand), null);
                item.Click += new EventHandler(VerifyAllAuctionEvent);
                btn.DropDownItems.Add(item);

                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.StatePublishedAuctionCommand), null);
                item.Click += new EventHandler(CheckAllAuctionsStateEvent);
                btn.DropDownItems.Add(item);

                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.DownloadAuctionsCommand), null);
                item.Click += new EventHandler(DownloadAuctionsEvent);
                btn.DropDownItems.Add(item);

                this.ToolStrip.Items.Add(btn);
                // Oddelovac jenom pro nastaveni.
                ToolStripSeparator separator = new ToolStripSeparator();
                btn.DropDownItems.Add(separator);
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.PaymentSettingsCommand), null);
                item.Click += new EventHandler(ShowSettingsEvent);
                btn.DropDownItems.Add(item);
                this.ToolStrip.Items.Add(btn);

                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ActualizeAukroValues), null);
                item.Click += new EventHandler(UpdateProvidersData);
                btn.DropDownItems.Add(item);
                this.ToolStrip.Items.Add(btn);

            }
            if (this.ToolStrip.Items.IndexOfKey("btnAukroHelp") == -1)
            {
                // The help menu has its own key check, so it is created once, independently of the
                // auctions menu.
                ToolStripDropDownButton btn = new ToolStripDropDownButton();
                btn.Name = "btnAukroHelp";
                btn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.Help);
                ToolStripMenuItem item;
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.Tutorial), null);
                item.Click += new EventHandler(btnTutorial_Click);
                btn.DropDownItems.Add(item);
                this.ToolStrip.Items.Add(btn);
            }
            // UpdateFilterToolbar runs after the image list is filled, because the state buttons
            // take their images from it. btnAdd is switched off after base.PrepareGUI; PrepareData
            // enables it later for a leaf category.
            UpdateFilterToolbar();
            base.PrepareGUI();
            btnAdd.Enabled = false;
            #endregion
        }

        private void btnTutorial_Click(object sender, EventArgs e)
        {
            ShowHelp(this);
        }

        public static void ShowHelp(Control control)
        {
            // Opens help/<language code>/aukrotutorial.pdf under the application root with
            // Process, using the file's folder as the working directory. Any failure, such as a
            // missing file, is swallowed, and the control's cursor returns to default in finally.
            control.Cursor = Cursors.WaitCursor;
            try
            {
                string file = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "help");
                // File do adresare, ktery oznacuje jazyk.
                file = Path.Combine(file, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                file = Path.Combine(file, "aukrotutorial.pdf");
                Process proc = new Process();
                proc.StartInfo.FileName = file;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(file);
                proc.Start();
            }
            catch
            { }
            finally
            {
                control.Cursor = Cursors.Default;
            }
        }

        private void UpdateProvidersData(object sender, EventArgs args)
        {
            // Menu handler that asks the instance to update its providers' data; the grid itself
            // is not reloaded here.
            InstanceInfo.Instance.UpdateProvidersData();
        }

        private void UpdateFilterToolbar()
        {
            // Inserts the state filter into the filter toolbar once, before the item keyed
            // tsSeparatorSearch. If that key is missing, nothing is added and the state buttons
            // stay null. Every insert uses the same index, so the final left-to-right order is the
            // reverse of the calls: sepStatus, label, preset combo, separator, Preparing, Waiting,
            // Published, Finished, then the search separator.
            ToolStrip tool = this.FilterToolbarControl.ToolBar;
            if (tool != null)
            {
                if (tool.Items.IndexOfKey("sepStatus") == -1)
                {
                    int index = tool.Items.IndexOfKey("tsSeparatorSearch");
                    if (index > -1)
                    {
                        ToolStripLabel lbl = new ToolStripLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ShowAuctionLabel));
                        cbSimpleStates = new ToolStripComboBox();
                        cbSimpleStates.SelectedIndexChanged += new EventHandler(ts_Click);
                        cbSimpleStates.DropDownStyle = ComboBoxStyle.DropDownList;

                        // The combo's entries are ToolStripMenuItems used only for their text;
                        // ts_Click reads the selected position, 0 to 3.
                        ToolStripMenuItem menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.AuctionNeedToBeProcessedTitle));
                        menu.Name = "tsActiveMenuItem";
                        cbSimpleStates.Items.Add(menu);
                        menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.FinishedAucionsTitle));
                        menu.Name = "tsFinishedMenuItem";
                        cbSimpleStates.Items.Add(menu);
                        menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.OnlyNewAuctionTitle));
                        cbSimpleStates.Items.Add(menu);
                        menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.OnlyPublishedTitle));
                        cbSimpleStates.Items.Add(menu);
                        // Checked is set before CheckedChanged is hooked, so building the buttons
                        // doesn't reload the grid. By default Preparing, Waiting and Published are
                        // on and Finished is off, which UpdateStatusDropDown shows as preset 0.
                        btnPreparing = new ToolStripButton();
                        btnPreparing.Image = imageList.Images[4];
                        btnPreparing.CheckOnClick = true;
                        btnPreparing.Checked = true;
                        btnPreparing.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.PreparingFilterTooltip);
                        btnPreparing.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnWaiting = new ToolStripButton();
                        btnWaiting.Image = imageList.Images[7];
                        btnWaiting.CheckOnClick = true;
                        btnWaiting.Checked = true;
                        btnWaiting.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnWaiting.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.WaitingFilterTooltip);
                        btnPublished = new ToolStripButton();
                        btnPublished.Image = imageList.Images[8];
                        btnPublished.CheckOnClick = true;
                        btnPublished.Checked = true;
                        btnPublished.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.PublishedFilterTooltip);
                        btnPublished.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnFinished = new ToolStripButton();
                        btnFinished.Image = imageList.Images[3];
                        btnFinished.CheckOnClick = true;
                        btnFinished.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnFinished.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.FininshedFilterTooltip);
                        ToolStripSeparator sep = new ToolStripSeparator();
                        sep.Name = "sepStatus";
                        tool.Items.Insert(index, btnFinished);
                        tool.Items.Insert(index, btnPublished);
                        tool.Items.Insert(index, btnWaiting);
                        tool.Items.Insert(index, btnPreparing);
                        tool.Items.Insert(index, new ToolStripSeparator());
                        tool.Items.Insert(index, cbSimpleStates);
                        tool.Items.Insert(index, lbl);
                        tool.Items.Insert(index, sep);
                        UpdateStatusDropDown();
                    }
                }
            }
        }

        private void UpdateStatusDropDown()
        {
            // Shows the preset that matches the four buttons. Finished alone gives 1; all but
            // Finished gives 0; Preparing alone gives 2; Waiting and Published only gives 3.
            // Anything else clears the selection and shows the user-defined text. disableEvents is
            // held meanwhile, so the resulting SelectedIndexChanged doesn't re-run ts_Click.
            disableEvents = true;
            try
            {
                if (btnFinished.Checked && !btnWaiting.Checked && !btnPublished.Checked && !btnPreparing.Checked)
                    cbSimpleStates.SelectedIndex = 1;
                else if (!btnFinished.Checked && btnWaiting.Checked && btnPublished.Checked && btnPreparing.Checked)
                    cbSimpleStates.SelectedIndex = 0;
                else if (!btnFinished.Checked && !btnWaiting.Checked && !btnPublished.Checked && btnPreparing.Checked)
                {
                    cbSimpleStates.SelectedIndex = 2;
                }
                else if (!btnFinished.Checked && btnWaiting.Checked && btnPublished.Checked && !btnPreparing.Checked)
                {
                    cbSimpleStates.SelectedIndex = 3;
                }
                else
                {
                    cbSimpleStates.SelectedIndex = -1;
                    cbSimpleStates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.UserDefinedFilterTooltip);
                }
            }
            finally
            {
                disableEvents = false;
            }
        }

        private void ts_Click(object sender, EventArgs e)
        {
            // Applies a preset to the buttons. 0 turns on Preparing, Waiting and Published; 1
            // Finished only; 2 Preparing only; 3 Waiting and Published. Waiting and Published
            // always move together through buynow. Any other index keeps the initial values, which
            // equal preset 0. The grid is reloaded at the end.
            if (!disableEvents)
            {
                bool al = false, preparing = true, buynow = true;
                switch (cbSimpleStates.SelectedIndex)
                {
                    case 0:
                        al = false;
                        preparing = true;
                        buynow = true;
                        break;
                    case 1:
                        al = true;
                        preparing = false;
                        buynow = false;
                        break;
                    case 2:
                        al = false;
                        preparing = true;
                        buynow = false;
                        break;
                    case 3:
                        al = false;
                        preparing = false;
                        buynow = true;
                        break;
                    default:
                        break;
                }
                disableEvents = true;
                try
                {
                    btnPreparing.Checked = preparing;
                    btnPublished.Checked = buynow;
                    btnWaiting.Checked = buynow;
                    btnFinished.Checked = al;
                }
                finally
                {
                    disableEvents = false;
                }
                RefreshGrid();
            }
        }

        private void btnStatus_CheckedChanged(object sender, EventArgs e)
        {
            // A toggle made by the user reloads the grid. The preset combo is resynchronised in
            // either case, so it shows the matching preset or the user-defined text.
            if (!disableEvents)
            {
                RefreshGrid();
            }
            UpdateStatusDropDown();
        }

        /// <summary>
        /// Metoda zajišťuje konfiguraci pro provider aukro.cz
        /// </summary>
        public void ShowProviderSettings()
        {
            // Edits the current provider's settings in a modal dialog owned by this codebook;
            // nothing is reloaded here afterwards.
            ProviderSettings masterform = new ProviderSettings();
            masterform.UpdateGuiData(InstanceInfo.Instance.AuctionProvider);
            masterform.ShowDialog(this);
        }

        private void ShowSettingsEvent(object sender, EventArgs e)
        {
            ShowProviderSettings();
        }

        private void PublishAuctionEvent(object sender, EventArgs e)
        {
            PublishAuctions();
        }

        /// <summary> 
        /// Ověří jednu aukci v přípravě a nastaví výsledek ověření.
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="dummy"></param>
        internal void VerifyAuction(AukroConnector connector, Auction dummy)
        {
            // Only prepared auctions are verified; others keep their verification state. The
            // connector logs in on every call, so the verify loops log in once per auction. On
            // success only IsVerified is set, so an earlier VerifyMessage stays on the auction.
            if (dummy.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED)
            {
                connector.getLogin();
                bool result;
                float totalprice;
                String message;
                result = connector.verifikujAukci(dummy, out totalprice, out message);
                if (result)
                {
                    dummy.IsVerified = true;
                }
                else
                {
                    dummy.IsVerified = false;
                    dummy.VerifyMessage = message;
                }
            }
        }


        /// <summary>
        /// Metoda vrací url pres kterou se chci přihlásit.
        /// </summary>
        /// <returns></returns>
        internal static String GetShopDomain()
        {
            String retVal = String.Empty;
            String section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex;
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section))
            {
                retVal = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress");
            }
            // The address is kept with its scheme (the first-run wizard, the server connection settings); the relay is
            // reached at its domain, with its port, over https when the shop's HTTPS is on, as its other web services are.
            return (InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled ? "https://" : "http://") + Quaretix.InShop.Misc.Configuration.ShopInfo.getHost(retVal);
        }

        /// <summary>
        /// Zajišťuje to, že se bude kontrolovat collekce aukcí, jednotlivé aukce nebo pokud je aktivní jedna aukce, tak tato jedna aukce.
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="select"></param>
        private void CheckAuctions(AuctionCollection collection, bool select)
        {
            // Checks the collection's published and waiting auctions on the service after a single
            // login; a failure is one where CheckPublishedAuction left IsVerified false. With
            // select true, the collection was built from the selected rows in order, so position i
            // maps to DataGrid.SelectedRows[i] for firstSelect. With false, as from
            // CheckAllAuctionsStateEvent, no grid mapping is attempted.
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();
            Cursor.Current = Cursors.WaitCursor;
            Auction auction;

            // Pocet vybranych aukci.
            int needselectednumber = collection.Count;
            int firstSelect = -1;
            int totalselected = 0;
            int totalunsuccess = 0;
            AuctionCollection unsuccessCollection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "errorCollection");
            unsuccessCollection.ManuallyFilled = true;
            connector.getLogin();
            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);
            try
            {
                waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.CheckAuctionSelectInfo));
                waitForm.SetProgressBarMaxValue(collection.Count);
                waitForm.SetProgressBarValue(0);
                waitForm.Show();
                for (int i = 0; i < collection.Count; i++)
                {
                    auction = collection[i] as Auction;
                    if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED || auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.WAITING)
                    {
                        totalselected++;
                        CheckPublishedAuction(connector, auction);
                        if (auction.IsVerified == false)
                        {
                            unsuccessCollection.Add(auction);
                            totalunsuccess++;
                            // Jakmile existuje vybrana aukce, ktera neprosla kontrolou a do firstselect se este neprirazovalo, tak se firstSelect nastavi na realny index v gridu.
                            if (firstSelect < 0 & select) firstSelect = DataGrid.SelectedRows[i].Index;
                        }
                    }
                    waitForm.SetProgressBarValue(i);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }
            ShowResultCheckStatus(unsuccessCollection, firstSelect, needselectednumber, totalselected, totalunsuccess);
            RefreshGrid();
        }

        /// <summary>
        /// Zruší publikované a čekající aukce z kolekce.
        /// </summary>
        /// <param name="collection"></param>
        private void CancelAuctions(AuctionCollection collection)
        {
            // Cancels published and waiting auctions, then checks each one's state on the service.
            // Failure is judged by IsCanceled from the cancel call, not by the check. firstSelect
            // maps position i to the selected grid rows, relying on the order
            // CancelSelectedAuctionsEvent built. The result is shown and the grid reloaded while
            // the wait form is still up, and the form is disposed in finally.
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();

            WaitFormHelper waitForm = new WaitFormHelper(base.Infrastructure, false);
            Cursor.Current = Cursors.WaitCursor;
            Auction auction;
            // Pocet vybranych aukci.
            int needselectednumber = collection.Count;
            int firstSelect = -1;
            int totalselected = 0;
            int totalunsuccess = 0;
            AuctionCollection unsuccessCollection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "errorCollection");
            unsuccessCollection.ManuallyFilled = true;
            connector.getLogin();
            // Zobrazení "hromadného" hlášení aktualizace.
            waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4466));
            waitForm.SetProgressBarMaxValue(collection.Count);
            waitForm.Show();
            try
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    waitForm.SetProgressBarValue(i);
                    auction = collection[i] as Auction;
                    if (auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED || auction.Status == (int)AuctionProvider.AUCTIONSTATEENUM.WAITING)
                    {
                        totalselected++;
                        CancelPublishedAuction(connector, auction);
                        CheckPublishedAuction(connector, auction);
                        if (auction.IsCanceled == false)
                        {
                            unsuccessCollection.Add(auction);
                            totalunsuccess++;
                            // Jakmile je auction selection a nenasetuje se do firstselect, tak se firstSelect nastavi na realny index v gridu.
                            if (firstSelect < 0)
                                firstSelect = DataGrid.SelectedRows[i].Index;
                        }
                    }

                }
                ShowResultCancelStatus(unsuccessCollection, firstSelect, needselectednumber, totalselected, totalunsuccess);
                RefreshGrid();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waitForm.Dispose();
            }

        }

        /// <summary>
        /// Zajišťuje zaslání požadavku kontrolu stavu aukce a naplní description, pokud se nepodařilo odeslat.
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="dummy"></param>
        private static void CheckPublishedAuction(AukroConnector connector, Auction dummy)
        {
            // Asks the connector to update the auction locally and on the server, and stores the
            // returned flag in IsVerified. An exception doesn't propagate: it sets IsVerified
            // false and its message becomes VerifyMessage, which the result views show.
            try
            {
                dummy.IsVerified = connector.updateOnLocalAndServer(dummy);
            }
            catch (Exception exc)
            {
                dummy.IsVerified = false;
                dummy.VerifyMessage = exc.Message;
            }
        }

        private static void CancelPublishedAuction(AukroConnector connector, Auction dummy)
        {
            // Same pattern for cancelling: the connector's result goes to IsCanceled, and an
            // exception becomes IsCanceled false with CancelMessage set.
            try
            {
                dummy.IsCanceled = connector.cancelAuction(dummy);
            }
            catch (Exception exc)
            {
                dummy.IsCanceled = false;
                dummy.CancelMessage = exc.Message;
            }
        }
        /// <summary>
        /// Ověří stav publikovaných aukcí u aukro.cz.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckAllAuctionsStateEvent(object sender, EventArgs e)
        {
            // Checks every published auction of the provider, regardless of the grid. The tree
            // selection is cleared and the grid reloaded first. select is false because the
            // collection doesn't come from grid rows.
            Tree.TreeView.SelectedNode = null;
            RefreshGrid();
            CheckAuctions(InstanceInfo.Instance.AuctionProvider.Auctions.GetPublishedAuctions(), false);
            RefreshGrid();
        }


        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            // Colours each row by status and, in column 0, draws the status icon at (2, 3) from
            // imageList, indexed by SpecialErpImage values. Unknown statuses paint like prepared
            // ones. Prepared and published rows share a background and differ only in the icon. A
            // row with no item is left unchanged.
            Auction item = (Auction)GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex);
            int columnIndex = e.GridViewCellPaintingEventArgs.ColumnIndex;

            if (item == null)
                return;
            e.ImageXPos = 2;
            e.ImageYPos = 3;
            switch (item.Status)
            {
                case (int)AuctionProvider.AUCTIONSTATEENUM.PREPARED:
                default:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor =
                        ThemeColorManager.GetColorElementData(ColorElement.ProductListGridUnAvailableBackground).FirstColor;
                    if (columnIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex =
                            (int)SpecialErpImage.AukroPreparing;
                    }
                    break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.DONE:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor =
                        ThemeColorManager.GetColorElementData(ColorElement.ProductListGridFinishedBackground).
                            FirstColor;
                    if (columnIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex =
                            (int)SpecialErpImage.AukroFinished;
                    }
                    break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.WAITING:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor =
                        ThemeColorManager.GetColorElementData(ColorElement.ProductListGridWaitingForDelivery).FirstColor;
                    if (columnIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex =
                            (int)SpecialErpImage.AukroWaiting;
                    }
                    break;
                case (int)AuctionProvider.AUCTIONSTATEENUM.PUBLISHED:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor =
                        ThemeColorManager.GetColorElementData(ColorElement.ProductListGridUnAvailableBackground).
                            FirstColor;
                    if (columnIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex =
                            (int)SpecialErpImage.AukroPublished;
                    }
                    break;
            }
        }
        #endregion
        #region Edit
        public virtual MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index, Boolean showCodebook)
        {
            // Builds the editor for an auction, or returns null when no editor should open. In
            // Edit mode, an editor already open for that auction's key is restored and activated
            // instead of opening a second one. In Add mode with showCodebook, products are picked
            // first: none cancels, one opens an editor for it, and several create auctions
            // directly. Add mode without the picker opens an empty editor.
            AuctionCodebookEdit master = null;
            if (editorMode == EditorModes.Edit)
            {
                // Looked up by the row's primary key, so the same auction isn't opened twice from
                // here.
                MasterEditForm openedmaster = base.GetOpenedMasterForm(DataCollection[index].PrimaryKey);
                if (openedmaster != null)
                {
                    if (openedmaster.WindowState == FormWindowState.Minimized)
                        openedmaster.WindowState = FormWindowState.Normal;
                    openedmaster.Activate();
                    return null;
                }
                master = new AuctionCodebookEdit();
            }
            else
            {
                if (showCodebook)
                {
                    // The product picker is opened with the business core's level root as its
                    // SourceLevel parameter.
                    List<BaseBusinessObject> fromproductcodebook = CodebookHelper.ShowCodebookForSelection(true, new ProductsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker, new CodebookParameter("SourceLevel", InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot()));
                    if (fromproductcodebook.Count == 0)
                        return null;
                    else
                        if (fromproductcodebook.Count == 1)
                    {
                        Product p = fromproductcodebook[0] as Product;
                        bool ok = true;
                        // A single product already in an active auction needs a plain Yes to
                        // continue; No returns null and no editor opens.
                        if (InstanceInfo.Instance.AuctionProvider.ProductInActiveAuction(p.IDProduct))
                        {
                            string message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ProductIsInActiveAuctionYesToAllNoToAllMessageBox);
                            DialogResult result = StandardHTMLDialog.Show(Application.ProductName, message, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            ok = result == DialogResult.Yes;
                        }
                        if (ok)
                        {
                            master = new AuctionCodebookEdit();
                            master.Product = p;
                        }
                        else
                            return null;
                    }
                    else
                    {
                        // Several products: each becomes an auction in the instance's
                        // ActiveCategory, gets a description from the template and is saved
                        // without an editor. Products in active auctions are asked about with the
                        // same Yes-to-all/No-to-all memory as copying. The grid is then reloaded
                        // and null returned.
                        MemoryDialogResult result = new MemoryDialogResult();
                        bool ok = true;
                        for (int i = 0; i < fromproductcodebook.Count; i++)
                        {
                            ok = true;
                            Product p = fromproductcodebook[i] as Product;
                            if (InstanceInfo.Instance.AuctionProvider.ProductInActiveAuction(p.IDProduct))
                            {
                                string message = InstanceInfo.Infrastructure.LanguageManager.GetString(WordID.ProductIsInActiveAuctionYesToAllNoToAllMessageBox);
                                if (!(result == MemoryDialogResult.YesToAll || result == MemoryDialogResult.NoToAll))
                                {
                                    message = String.Format(message, p.Name);
                                    result = StandardHTMLDialog.Show(Application.ProductName, message, MemoryBoxButtons.YesNoYesToAllNoToAll, (Icon)null, MessageBoxIcon.Asterisk);
                                }
                                if (result == MemoryDialogResult.No || result == MemoryDialogResult.NoToAll)
                                    ok = false;
                            }
                            if (ok)
                            {
                                Auction imp = InstanceInfo.Instance.ActiveCategory.CreateNewAuction(fromproductcodebook[i] as Product);
                                AuctionsCodebook.UpdateDescriptionByTemplate(imp);
                                imp.Save();
                            }
                        }
                        RefreshGrid();
                        return null;
                    }
                }
                else
                {
                    master = new AuctionCodebookEdit();                 
                }
            }
            AukroMasterEditForm masterform = new AukroMasterEditForm(GetType().Name, this.Infrastructure, this.Infrastructure.InterModuleMethodInvoker, editorMode);
            masterform.Codebook = this;
            masterform.DataCollection = base.DataCollection;
            // Index is set only outside Add mode; in Add mode it keeps the form's default.
            if (editorMode != EditorModes.Add) masterform.Index = index;
            masterform.ClientUserControl = master;
            return masterform;
        }

        /// <summary>
        /// Fills the auction's Description by running a template through PrintingCore over a
        /// one-product collection holding the auction's product. The template is
        /// templates/&lt;language code&gt;/auctiondescription.dat under the languages folder,
        /// replaced by the file of the same name in its user subfolder when that exists. If neither
        /// file exists, File.ReadAllText throws and the description stays unchanged.
        /// </summary>
        public static void UpdateDescriptionByTemplate(Auction auction)
        {
            ProductCollection prods = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "jedna aukce pro tisk");
            prods.ManuallyFilled = true;
            prods.Add(auction.Product);
            PrintingCore pc = new PrintingCore();
            prods.First();
            pc.Collections.Add(prods);
            pc.TemplatesDir = Path.Combine(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "templates"), InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            string templatepath = Path.Combine(pc.TemplatesDir, "auctiondescription.dat");
            String usertemplatepath = Path.Combine(pc.TemplatesDir, "user");
            usertemplatepath = Path.Combine(usertemplatepath, "auctiondescription.dat");
            if (File.Exists(usertemplatepath))
                templatepath = usertemplatepath;
            string rtf = File.ReadAllText(templatepath);
            auction.Description = pc.Parse(rtf);
        }

        /// <summary>
        /// The base entry point always shows the product picker when adding.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            return GetMasterEditFormForEdit(editorMode, index, true);
        }
        #endregion
    }
}
