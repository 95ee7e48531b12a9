/*
 * Shows auction deals in a read-only grid and downloads them from the remote side through an
 * exchange window. PrepareGUI builds the help button, the filter combo and two download entries,
 * and each entry starts DownloadAuctionDealEvent, which opens an ExchangeForm and runs the
 * exchange. When the exchange reports back, DownloadCompleted reads the protocol path, disposes
 * the window, replaces the auction provider and refreshes the grid, which reloads the deals in
 * PrepareData. The exchangeForm field is the state shared between the start path and the
 * completion path. From the context menu, the selected deals can be turned into orders for a
 * single buyer, or the contact of a deal can be shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.DataAccessHelpers;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Common;
using Quaretix.InShop.Designer.Grid.Common;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Modules.Sync;
using Quaretix.InShop.Designer.Modules.Aukro.Properties;
using Quaretix.InShop.BusinessLayer.BussinessConfig;
using Quaretix.InShop.BusinessLayer.SecurityManager;
using Quaretix.InShop.Designer.Grid.Managers;


namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Adding, editing and deleting are all switched off, so deals reach this grid only through the
    /// download.
    /// </summary>
    public class AuctionDealCodebook : BaseCodebook
    {
        /// <summary>
        /// The current exchange window: created for each download, read by DownloadCompleted for
        /// the protocol path, and released by DisposeExchangeForm, which sets it back to null.
        /// </summary>
        private ExchangeForm exchangeForm = null;
        private ImageList imageList;
        /// <summary>
        /// Set to true by ExchangeInit before the window is shown, and back to false when the
        /// exchange completes or reports that a remote exchange is running.
        /// </summary>
        bool ExchangeRunning = false;
        
        /// <summary>
        /// Created once in UpdateContextMenu; GridMenuOpen assumes both items already exist.
        /// </summary>
        private ToolStripMenuItem tsCreateOrders = null;
        private ToolStripMenuItem tsShowContact = null;

        private ToolStripComboBox cbFilter;

        /// <summary>
        /// The order of steps matters. The filter combo is inserted before base.PrepareGUI, and the
        /// download entries are rebuilt after it. That rebuild expects the toolbar to hold an item
        /// named dataExchangeStrip: the indexer returns null for a missing key, and the next line
        /// would then throw.
        /// </summary>
        public override void PrepareGUI()
        {
            //ImageList
            if (imageList == null)
                imageList = new ImageList();
            else
                imageList.Images.Clear();

            // The list is cleared and refilled on every call, so repeated PrepareGUI calls keep
            // exactly these twelve status images in this index order.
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

            HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4326);

            RecordMenu.Visible = false;

            // The lookup by name makes sure the help drop-down is added only once, however often
            // the GUI is prepared.
            if (ToolStrip.Items.IndexOfKey("btnAukroHelp") == -1)
            {
                ToolStripDropDownButton tsHelp = new ToolStripDropDownButton();
                tsHelp.Name = "btnAukroHelp";
                tsHelp.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4331);
                ToolStripMenuItem tsi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4332), null);
                tsi.Click += btnTutorial_Click;
                tsHelp.DropDownItems.Add(tsi);
                this.ToolStrip.Items.Add(tsHelp);
            }

            UpdateFilterToolbar();

            base.PrepareGUI();

            DownloadAllText = InstanceInfo.Infrastructure.LanguageManager.GetString(4328);
            DownloadChangedText = InstanceInfo.Infrastructure.LanguageManager.GetString(4329);
            SynchronizationText = InstanceInfo.Infrastructure.LanguageManager.GetString(4330);

            // the synchronization list downloads the deals by this codebook's own exchange
            ToolStripDropDownButton dataExchangeStrip = (ToolStripDropDownButton)ToolStrip.Items["dataExchangeStrip"];
            // The strip is cleared first so that it holds only the two deal downloads: changed
            // deals first, then all deals.
            dataExchangeStrip.DropDownItems.Clear();
            dataExchangeStrip.DropDownItems.Add(DownloadChangedText, null, DownloadChangedAuctionDealEvent);
            dataExchangeStrip.DropDownItems.Add(DownloadAllText, null, DownloadAllAuctionDealEvent);

            // The add button is disabled after the base setup has run.
            btnAdd.Enabled = false;
        }

        void btnTutorial_Click(object sender, EventArgs e)
        {
            AuctionsCodebook.ShowHelp(this);
        }

        /// <summary>
        /// Both items are enabled only when the menu was opened on a cell in a data row. A header
        /// cell has RowIndex -1, and a null Tag also leaves them disabled.
        /// </summary>
        protected override void GridMenuOpen(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool enabled = false;

            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell dgvc = ContextMenuStrip.Tag as DataGridViewCell;
                if (dgvc.RowIndex > -1)
                    enabled = true;
            }

            tsCreateOrders.Enabled = enabled;
            tsShowContact.Enabled = enabled;
        }

        protected override void UpdateContextMenu()
        {
            try
            {
                // The flag stops the two items from being added again on later calls; any
                // exception while building them is swallowed.
                if (!ContextMenuUpdated)
                {
                    tsCreateOrders = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4314));
                    tsCreateOrders.Click += new System.EventHandler(this.tsCreateOrders_Click);
                    ContextMenuStrip.Items.Add(tsCreateOrders);

                    tsShowContact = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4317));
                    tsShowContact.Click += new System.EventHandler(this.tsShowContact_Click);
                    ContextMenuStrip.Items.Add(tsShowContact);
                    ContextMenuUpdated = true;
                }
            }
            catch
            { }
        }

        void tsShowContact_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used, and its grid index addresses DataCollection
            // directly.
            if (DataGrid.SelectedRows.Count > 0)
            {
                ShowContactForm scf = new ShowContactForm();
                scf.UpdateGui();
                scf.UpdateGuiData(DataCollection[DataGrid.SelectedRows[0].Index] as AuctionDeal);
                scf.ShowDialog();
            }
        }

        bool disableEvents = false;
        /// <summary>
        /// Collects the selected deals and opens one new-order form for them, but only if they
        /// share a buyer. Example: rows with buyer IDs 7, 7 and 9 — the first sets buyerID to 7,
        /// the second matches and is added, the third differs, so the message is shown and no form
        /// opens.
        /// </summary>
        private void tsCreateOrders_Click(object sender, EventArgs e)
        {
            List<AuctionDeal> ads = new List<AuctionDeal>();

            AuctionDeal ad;

            int buyerID = 0;

            //vyrizeni pokud je vic objednavek ale vsichni ke stejnemu uzivateli 
            for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
            {
                ad = DataCollection[DataGrid.SelectedRows[i].Index] as AuctionDeal;
                if (buyerID == 0)
                {
                    buyerID = ad.BuyerAukroID;
                    ads.Add(ad);
                }
                else if (buyerID == ad.BuyerAukroID)
                    ads.Add(ad);
                else
                {
                    StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4315), MessageBoxButtons.OK);
                    return;
                }
            }

            // Reached only when every selected deal matched the first buyer; with no rows
            // selected, the form opens with an empty list.
            NewOrderForm nof = new NewOrderForm();
            nof.UpdateGui();
            nof.UpdateGuiData(ads);
            nof.ShowDialog();
        }

        private void DownloadAllAuctionDealEvent(object sender, EventArgs e)
        {
            DownloadAuctionDealEvent(sender, e, true);
        }

        private void DownloadChangedAuctionDealEvent(object sender, EventArgs e)
        {
            DownloadAuctionDealEvent(sender, e, false);
        }

        /// <summary>
        /// AllDeals picks ExchangeMode 0 (all deals) or 1 (changed deals) for an ExportFromRemote
        /// exchange of type AUCTIONDEALS. DownloadCompleted is attached before the run starts, so
        /// the result is handled there.
        /// </summary>
        private void DownloadAuctionDealEvent(object sender, EventArgs e, bool AllDeals)
        {
            try
            {
                exchangeForm = new ExchangeForm();

                exchangeForm.ExchangeClientControl.OnCompletedAction += DownloadCompleted;

                exchangeForm.ExchangeClientControl.ExchangeMethod = DataExchange.EnumExchangeMethod.ExportFromRemote;
                exchangeForm.ExchangeClientControl.ExchangeType = "AUCTIONDEALS";
                if (AllDeals)
                    exchangeForm.ExchangeClientControl.ExchangeMode = 0;
                else
                    exchangeForm.ExchangeClientControl.ExchangeMode = 1;
                // The protocol goes to ExchangeProtocol.xml in the local user folder; the schema
                // is auctiondeals.xml in an ExchangeClient folder next to the executable's
                // directory.
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");

                exchangeForm.ExchangeClientControl.ImportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "auctiondeals.xml");

                // If ExchangeInit, showing the window or starting the run reports that a remote
                // exchange is already running, the flag is reset and the window is torn down here.
                try
                {
                    ExchangeInit();
                    exchangeForm.Show(this.ParentForm);
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (DataExchange.ERemoteExchangeRunning ex)
                {
                    MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ExchangeRunning = false;
                    DisposeExchangeForm();
                }
            }
            catch (DataExchange.ELocalExchangeRunning ex2)
            {
                MessageBox.Show(ex2.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        internal void ExchangeInit()
        {
            ExchangeRunning = true;
        }

        /// <summary>
        /// Sets this codebook's sync to type ORDERS, disabled, with downloads of all and of changed
        /// records allowed and no uploads.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();
            syncStructure.SyncType = "ORDERS";
            syncStructure.SyncEnabled = false;
            syncStructure.DownloadAll = true;
            syncStructure.DownloadChanges = true;
            syncStructure.UploadChanges = false;
            syncStructure.UploadAll = false;
        }

        /// <summary>
        /// Runs when the exchange finishes. It picks a message and an icon from the result, tears
        /// down the window, clears the business cache and replaces the auction provider, so the
        /// grid reload sees the downloaded deals. All_ok gets a plain message box; every other
        /// result goes to ResultForm together with the protocol path. Any exception is logged
        /// instead of shown.
        /// </summary>
        private void DownloadCompleted(DataExchange.ResultData Args)
        {
            try
            {
                string resultMessage = string.Empty;
                bool saveToFile = false;
                ExchangeRunning = false;

                MessageBoxIcon mbi;
                bool enableMapping = false;

                switch (Args.Result)
                {
                    case DataExchange.EnumFinishState.All_ok:
                        {
                            resultMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(4265);
                            mbi = MessageBoxIcon.Information;
                        }
                        break;
                    case DataExchange.EnumFinishState.All_ok_warnings:
                        {
                            resultMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(4266);
                            saveToFile = false;
                            mbi = MessageBoxIcon.Error;
                        }
                        break;
                    case DataExchange.EnumFinishState.Error:
                        {
                            if (Args.Error != null)
                                resultMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(4267) + "\n" + Args.Error.Message;
                            else
                                resultMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(2210);

                            saveToFile = false;
                            mbi = MessageBoxIcon.Warning;
                        }
                        break;
                    default:
                        {
                            resultMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(4273);
                            mbi = MessageBoxIcon.Error;
                            saveToFile = false;
                        }
                        break;
                }

                // Read before DisposeExchangeForm, because that call sets exchangeForm to null.
                string protocolPath = exchangeForm.ExchangeClientControl.Exchanger.UserData.ProtocolPath;

                DisposeExchangeForm();
                
                // The cache is cleared and the provider recreated before RefreshGrid, whose
                // PrepareData reads the deals from InstanceInfo.Instance.AuctionProvider.
                InstanceInfo.Infrastructure.BusinessCore.Cache.ClearCache();
                
                InstanceInfo.Instance.AuctionProvider = InstanceInfo.Instance.AukroModule.GetAukroczProvider();
                InstanceInfo.Instance.UpdateProvidersData();

                if (Args.Result == DataExchange.EnumFinishState.All_ok)
                    MessageBox.Show(resultMessage, InstanceInfo.Infrastructure.LanguageManager.GetString(2211), MessageBoxButtons.OK, mbi);
                else
                {
                    Aukro.Controls.ResultForm.ShowForm(Application.ProductName, resultMessage, saveToFile, enableMapping, null, protocolPath, mbi);
                }

                RefreshGrid();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Shuts the window down through DeInitCore, passing a caller label, and then Close; errors
        /// there are ignored. The finally block still disposes the window and nulls the field, so a
        /// second call does nothing.
        /// </summary>
        private void DisposeExchangeForm()
        {
            if (exchangeForm != null)
            {
                try
                {
                    try
                    {
                        exchangeForm.ExchangeClientControl.DeInitCore("Aukro.AuctionDealCodebook.DisposeExchangeForm");
                        exchangeForm.Close();
                    }
                    catch
                    { }
                }
                finally
                {
                    exchangeForm.Dispose();
                    exchangeForm = null;
                }
            }
        }

        /// <summary>
        /// Two columns are computed from the deal. The idorder column shows one of two texts,
        /// depending on whether an order is attached. The auctionname column shows the auction
        /// title, or an empty string when there is no auction. Every other column falls through to
        /// the base.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            AuctionDeal ad = GetItemFromCollection(e.RowIndex) as AuctionDeal;
            if (ad != null)
            {
                string dColumn = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
                switch (dColumn.ToLower())
                {
                    case "idorder":
                        e.Value = (ad.Order != null ? InstanceInfo.Infrastructure.LanguageManager.GetString(318) : InstanceInfo.Infrastructure.LanguageManager.GetString(319));
                        break;

                    case "auctionname":
                        e.Value = (ad.Auction != null ? ad.Auction.Title : string.Empty);
                        break;

                    default: base.CellValueNeeded(sender, e);
                        break;
                }
            }

            // The column displayed first is left-padded with seven spaces on every row, even when
            // no deal was found; a null value then becomes just the spaces.
            if (DataGrid.GridDefinition.Columns[e.ColumnIndex].DisplayIndex == 0)
                e.Value = "       " + e.Value;
        }

        /// <summary>
        /// Adds a two-entry drop-down list (all deals plus a second option) to the filter toolbar.
        /// It is inserted at the search separator's index, so it sits just before it. Nothing is
        /// added when the toolbar or the separator is missing.
        /// </summary>
        private void UpdateFilterToolbar()
        {
            ToolStrip ts = FilterToolbarControl.ToolBar;
            if (ts != null)
            {
                if (ts.Items.IndexOfKey("sepStatus") == -1)
                {
                    int index = ts.Items.IndexOfKey("tsSeparatorSearch");
                    if (index > -1)
                    {
                        cbFilter = new ToolStripComboBox();
                        cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
                        cbFilter.DropDownStyle = ComboBoxStyle.DropDownList;

                        ToolStripMenuItem tsc = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4319));
                        tsc.Name = "tsAllDeals";
                        cbFilter.Items.Add(tsc);

                        tsc = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4320));
                        tsc.Name = "ts";
                        cbFilter.Items.Add(tsc);

                        ts.Items.Insert(index, cbFilter);
                    }
                }
            }
        }

        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        public override bool SupportAdd()
        {
            return false;
        }

        public override bool SupportDelete()
        {
            return false;
        }

        public override bool SupportEdit()
        {
            return false;
        }

        /// <summary>
        /// Refreshes the provider's deal list and wraps it in a new SortedCollection, which becomes
        /// the grid's data.
        /// </summary>
        public override void PrepareData()
        {
            InstanceInfo.Instance.AuctionProvider.AuctionDeals.Refresh();
            DataCollection = new SortedCollection(InstanceInfo.Instance.AuctionProvider.AuctionDeals);
        }

        /// <summary>
        /// The data is reloaded before the base redraw; failures from either step are logged and
        /// not rethrown.
        /// </summary>
        public override void RefreshGrid()
        {
            try
            {
                PrepareData();
                base.RefreshGrid();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }
}
