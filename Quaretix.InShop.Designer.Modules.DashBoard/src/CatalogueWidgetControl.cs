/*
 * Dashboard widget that compares the local catalogue database with the shop server and offers
 * shortcuts into the catalogue and the scheduler. Two loads run side by side. OnStartDataLoad
 * calls GetData, which starts backgroundWorker1; the worker runs the SQL counts, resolves the
 * last-used items and asks the scheduler for state, and RunWorkerCompleted then shows the results.
 * OnServiceReady calls LoadLastUploadDate, which starts an asynchronous web-service call; its
 * completion handler shows the upload date and the server counts. Each half sets its own flag, and
 * Loading is cleared only when both flags are set. Both display paths end in
 * CompareServerAndManagerCounts, and every navigation handler checks the permission flags read in
 * the constructor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.DashBoard.dashboardservices;
using Quaretix.InShop.Designer.Modules.DashBoard.Properties;
using Quaretix.InShop.Modules.Scheduler;
using GUIComponents = Quaretix.InShop.Designer.GUI.Components;
namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public partial class CatalogueWidgetControl : BasicWidgetControl
    {
        /// <summary>
        /// Holds the objects resolved from the stored last-used IDs by ReadLastUsedItems. A field
        /// stays null when its lookup threw, and ShowLastUsedItems then shows a "none" text with
        /// the link disabled.
        /// </summary>
        internal class LastUsedItems
        {
            public Product lastAddedProduct = null;
            public Product lastEditedProduct = null;
            public Level lastOpenedCategory = null;
       }
        /// <summary>
        /// Level counts, filled either from the local SQL count (intType 2 gives departments, 1
        /// gives categories) or from the server's "department" and "level" object counts.
        /// </summary>
        internal class LevelsCounts
        {
            public int CategoriesCount;
            public int DepartmentsCount;
        }
        /// <summary>
        /// Total counts distinct products that fail at least one check, while each Missing* field
        /// counts one check. The checks can overlap, so the four fields need not add up to Total: a
        /// product lacking both name and price adds 1 to Total, 1 to MissingName and 1 to
        /// MissingPrice.
        /// </summary>
        internal class UnpreparedCounts
        {
            public int Total = 0;
            public int MissingName = 0;
            public int MissingDescription = 0;
            public int MissingPicture = 0;
            public int MissingPrice = 0;
        }
        /// <summary>
        /// Used for both _localCounts and _serverCounts. The server instance fills only
        /// TotalProductCount and LevelsCounts; the other members keep their defaults of 0 or null.
        /// </summary>
        internal class GetCountsResult
        {
            public int TotalProductCount;
            public int UnsentProductCount;
            public int UncategorizedProductCount;
            public int UnpreparedProductCount;
            public UnpreparedCounts UnpreparedCounts;
            public LevelsCounts LevelsCounts;
            public LastUsedItems LastUsedItems;
        }
        /// <summary>
        /// Permission flags, set once in the constructor. They stay false when
        /// InstanceInfo.Infrastructure is null, which leaves the gated features hidden or disabled.
        /// </summary>
        bool _settingChangeGranted = false;
        bool _catalogChangeGranted = false;
         bool _catalogReadGranted = false;
        /// <summary>
        /// Written on the worker thread in backgroundWorker1_DoWork and read on the UI thread by
        /// showSchedulerData and btnScheduleCatalogue_Click; null when the scheduler returned no
        /// ScheduledTask.
        /// </summary>
        private ScheduledTask _catalogueScheduledTask;

        /// <summary>
        /// Placeholder text for eSearch. It must match the Text set in the designer, because the
        /// Enter, Leave, KeyPress and doSearch handlers compare against it.
        /// </summary>
        string EmptySearchText = "Hledat kat.číslo";

        /// <summary>
        /// Catalogue IDs used to build the "openitem:" and "opencategory:" navigation commands; -1
        /// until ReadLastUsedItems has run.
        /// </summary>
        private int _LastAddedProduct = -1;
        private int _LastEditedProduct = -1;
        private int _LastOpenedCategory = -1;
        /// <summary>
        /// Nullable because the scheduler invoke result is cast with (bool?); a null value is
        /// treated as inactive wherever it is tested.
        /// </summary>
        private bool? IsSchedulerModuleActive = false;
        /// <summary>
        /// _lastUsedES is the stored ES name, loaded once by GetData. _preparedESTaskIdent is the
        /// ident found by the latest worker run. _lastPreparedESTaskIdent is the value copied just
        /// before a new run starts, so that getPreparedESTaskIdent can reuse it without new
        /// lookups.
        /// </summary>
        string _lastUsedES = string.Empty;
        string _preparedESTaskIdent = string.Empty;
        string _lastPreparedESTaskIdent = string.Empty;

#region constructor
        /// <summary>
        /// Wires the load events and link handlers, turns on auto-refresh, localizes the control,
        /// reads the three permissions and hides or disables the controls the user may not use.
        /// </summary>
        public CatalogueWidgetControl()
        {
            // Must run first: every statement below touches controls that InitializeComponent
            // creates.
            InitializeComponent();
            // set events
            OnServiceReady += new EventHandler<ServiceReadyEventArgs>(LoadLastUploadDate);
            // Each start of a data load, including the auto-refresh cycles, goes through GetData.
            OnStartDataLoad += new EventHandler(CatalogueWidgetControl_OnStartDataLoad);
            // These three links get their handlers here; the designer wires none for them.
            linkLblLastAddedProduct.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLblLastAddedProduct_LinkClicked);
            linkLblLastEditedProduct.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLblLastEditedProduct_LinkClicked);
            linkLblLastOpenedCategory.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLblLastOpenedCategory_LinkClicked);

            //otherwise transparent
            AutoRefresh = true;
            AutoRefreshPeriod = 900;
            pbFilter.BackColor = Color.Transparent;
            pbLoading.BackColor = Color.Transparent;
 
            pbUnprepared.BackColor = System.Drawing.Color.Transparent;
            pbUnsorted.BackColor = System.Drawing.Color.Transparent;

            // Hidden until service_GetLastCatalogueUploadDateCompleted finds that the server holds
            // newer catalogue changes.
            lblOtherChangesOnServer.Visible = false;
            linkLblDownload.Visible = false;

            // Localization runs only when both the infrastructure and its language manager exist.
            if (InstanceInfo.Infrastructure != null &&  InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            // Permission codes are passed to the infrastructure as literal strings. The check is
            // done once, so a change of rights shows only in a new instance of the control.
            if (InstanceInfo.Infrastructure != null)
            {
                _settingChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
                _catalogChangeGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");
                _catalogReadGranted = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.CATALOGUE");
            }

            // Without change permission the upload link is hidden and adding a product is
            // disabled.
            if (!_catalogChangeGranted)
            {
                linkLblUpload.Visible = false;
                btnAddProduct.Enabled = false;
            }

            // Without read permission every navigation link is disabled. ShowLastUsedItems and
            // showLocalCounts include _catalogReadGranted when they re-enable links, so the links
            // stay disabled after each load.
            if (!_catalogReadGranted)
            {
                linkLblDownload.Visible = false;
                linkLblShowUncategorized.Visible = false;
                linkLblShowUnprepared.Visible = false;
                lblMissingNameCount.Enabled = false;
                lblMissingDescCount.Enabled = false;
                lblMissingPriceCount.Enabled = false;
                lblMissingPictureCount.Enabled = false;
                
                linkLblDiscount.Enabled = false;
                linkLblTip.Enabled = false;
                linkLblSale.Enabled = false;
                linkLblIsNew.Enabled = false;
                linkLblActions.Enabled = false;

                linkLblLastAddedProduct.Enabled = false;
                linkLblLastEditedProduct.Enabled = false;
                linkLblLastOpenedCategory.Enabled = false;
            }
            
        }

        /// <summary>
        /// Forwards the base-class load event to GetData.
        /// </summary>
        void CatalogueWidgetControl_OnStartDataLoad(object sender, EventArgs e)
        {
            GetData();
        }


        /// <summary>
        /// Opens the catalogue goods tree item and sends the "deactivatetempfilters" command; does
        /// nothing without read permission.
        /// </summary>
        public void TitleClicked()
        {
            if (!_catalogReadGranted)
                return;
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "deactivatetempfilters");
        }
#endregion constructor

#region EventHandlers
        /// <summary>
        /// Opens the last added product with the command "openitem:&lt;id&gt;", for example
        /// "openitem:42".
        /// </summary>
        void linkLblLastAddedProduct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "openitem:" + _LastAddedProduct.ToString());
        }

        void linkLblLastEditedProduct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "openitem:" + _LastEditedProduct.ToString());
        }

        /// <summary>
        /// Opens the last opened category with the command "opencategory:&lt;id&gt;".
        /// </summary>
        void linkLblLastOpenedCategory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "opencategory:" + _LastOpenedCategory.ToString());
        }
        #endregion EventHandlers

#region private
        /// <summary>
        /// Runs on the worker thread, called from backgroundWorker1_DoWork. Reads three IDs stored
        /// under "Catalogue" through FormPlacementManager, converts each with asInteger and looks
        /// it up through BusinessCore. Any exception from a lookup is swallowed and leaves that
        /// member null.
        /// </summary>
        LastUsedItems ReadLastUsedItems()
        {
            LastUsedItems result = new LastUsedItems();
            int lastAddedProductID = asInteger(InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, "Catalogue", "LastAddedProduct"));
            result.lastAddedProduct = null;
            try
            {
                result.lastAddedProduct = InstanceInfo.Infrastructure.BusinessCore.GetProduct(lastAddedProductID, true);
                // Assigned only after the lookup succeeds, so a failed lookup keeps the previous
                // ID.
                _LastAddedProduct = lastAddedProductID;
            }
            catch (Exception)
            {
            }

            int lastEditedProductID = asInteger(InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, "Catalogue", "LastEditedProduct"));
            // Assigned before the lookup, so it holds the stored ID even when the lookup throws.
            _LastEditedProduct = lastEditedProductID;
            result.lastEditedProduct = null;
            try
            {
                result.lastEditedProduct = InstanceInfo.Infrastructure.BusinessCore.GetProduct(lastEditedProductID, true);
            }
            catch (Exception)
            {
            }

            int lastOpenedCategoryID = asInteger(InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, "Catalogue", "LastOpenedCategory"));
            // Also assigned before the lookup, as for the edited product.
            _LastOpenedCategory = lastOpenedCategoryID;
            try
            {
                result.lastOpenedCategory = null;
                result.lastOpenedCategory = InstanceInfo.Infrastructure.BusinessCore.GetLevel(lastOpenedCategoryID, true);
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Each of the three links has two complementary conditions, so exactly one branch runs per
        /// link. A null argument sets all three links to their "none" text, disables them and
        /// clears their tooltips.
        /// </summary>
        void ShowLastUsedItems(LastUsedItems result)
        {
            if (result != null && result.lastAddedProduct != null)
            {
                // Link text is the catalogue number and the tooltip is the product name; the link
                // is enabled only with read permission.
                linkLblLastAddedProduct.Text = result.lastAddedProduct.CatalogueNumber;
                mkToolTip1.SetToolTip(linkLblLastAddedProduct, result.lastAddedProduct.Name);
                linkLblLastAddedProduct.Enabled = _catalogReadGranted;
            }
            if (result == null || result.lastAddedProduct == null)
            {
                linkLblLastAddedProduct.Text = "Žádný";
                linkLblLastAddedProduct.Enabled = false;
                mkToolTip1.SetToolTip(linkLblLastAddedProduct, null);
            }

            if (result != null && result.lastEditedProduct != null)
            {
                linkLblLastEditedProduct.Text = result.lastEditedProduct.CatalogueNumber;
                mkToolTip1.SetToolTip(linkLblLastEditedProduct, result.lastEditedProduct.Name);
                linkLblLastEditedProduct.Enabled = _catalogReadGranted;
            }
            if (result == null || result.lastEditedProduct == null)
            {
                linkLblLastEditedProduct.Text = "Žádný";
                linkLblLastEditedProduct.Enabled = false;
                mkToolTip1.SetToolTip(linkLblLastEditedProduct, null);
            }

            if (result != null && result.lastOpenedCategory != null)
            {
                // A category shows its Name as the link text and its LevelPath in the tooltip.
                linkLblLastOpenedCategory.Text = result.lastOpenedCategory.Name;
                mkToolTip1.SetToolTip(linkLblLastOpenedCategory, result.lastOpenedCategory.LevelPath);
                linkLblLastOpenedCategory.Enabled = _catalogReadGranted;
            }
            if (result == null || result.lastOpenedCategory == null)
            {
                linkLblLastOpenedCategory.Text = "Žádná";
                linkLblLastOpenedCategory.Enabled = false;
                mkToolTip1.SetToolTip(linkLblLastOpenedCategory, null);
            }
        }

        /// <summary>
        /// Hides the local count labels while Loading is true and shows them again when it turns
        /// false; the server count labels stay visible.
        /// </summary>
        protected override void LoadingChanged()
        {
            base.LoadingChanged();
            bool visibility = !Loading;
            lblProductsCount.Visible = visibility;
            lblDepartmentsCount.Visible = visibility;
            lblCategoriesCount.Visible = visibility;
        }

        /// <summary>
        /// The two halves of one load. DataPartLoadingFinished clears Loading only when both are
        /// true.
        /// </summary>
        bool _countsLoaded =
            false;
        bool _dateLastUploadLoaded = false;
        /// <summary>
        /// Reads the "LastUsedES" property from the empty section; the "as string" cast gives null
        /// for a missing or non-string value.
        /// </summary>
        private string getLastUsedES()
        {
            string result = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, "LastUsedES") as string;
            return result;
        }

        /// <summary>
        /// Runs on the worker thread. Preference order: reuse the previous ident when it equals
        /// _lastUsedES + "Exchange" (no lookups); otherwise check the last-used ES, asking the
        /// scheduler if needed; then try the fixed names. Returns an empty string when nothing is
        /// ready. For example, with _lastUsedES "Pohoda" and a previous ident "PohodaExchange", it
        /// returns at once.
        /// </summary>
        private string getPreparedESTaskIdent()
        {
            if (!string.IsNullOrEmpty(_lastUsedES))
            {
                if (_lastPreparedESTaskIdent == _lastUsedES + "Exchange")
                {
                    return _lastPreparedESTaskIdent;
                }
                else
                {
                    string task = _lastUsedES + "Exchange";
                    bool ready = isDataConnectorReady(_lastUsedES, true);
                    if (ready)
                        return task;
                }
            }
            // Two passes over the same names: the first reads only cached readiness flags, and the
            // second may ask the scheduler. A connector cached as ready therefore wins over an
            // earlier name in the list that has not been checked yet.
            string[] names = new string[] {"Money", "MoneyS5", "MoneySx", "Pohoda" };
            foreach (string name in names)
            {
                if (isDataConnectorReady(name, false))
                    return name + "Exchange";
            }
            foreach (string name in names)
            {
                if (isDataConnectorReady(name, true))
                    return name + "Exchange";
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the cached "&lt;name&gt;ConnectorReady" flag when one is stored as a bool.
        /// Otherwise, if askScheduler is set, it calls the scheduler's IsTaskPrepared with
        /// "&lt;name&gt;Exchange" and saves the answer, so later calls for that name are served
        /// from the cache.
        /// </summary>
        private bool isDataConnectorReady(string ESName, bool askScheduler)
        {
            object result = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, string.Empty, ESName + "ConnectorReady");
            if (result != null && result is bool)
                return (bool)result;
            else if (askScheduler)
            {
                string ident = ESName + "Exchange";
                bool answer = (bool)InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "IsTaskPrepared", ident);
                InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, ESName + "ConnectorReady", answer);
                return answer;
            }
            else
                return false;
        }
        /// <summary>
        /// Builds a filter template for the next run of the prepared ES catalogue task, or of the
        /// generic UpdateCatalogue task when no ES task is prepared. Returns null when the
        /// scheduler returns no ScheduledTask.
        /// </summary>
        private ScheduledTask getNextCatalogueTask()
        {
            TaskBase task = new TaskBase(InstanceInfo.Infrastructure.BusinessCore);
            // Fields that the chosen branch below does not set keep int.MinValue or null in the
            // template passed to GetNextTask.
            task.Num1 = int.MinValue;
            task.Num2 = int.MinValue;
            task.Num3 = int.MinValue;
            task.Str1 = null;
            task.Str2 = null;
            task.Str3 = null;
            ScheduledTask result = null;
            // The ES task keeps its options in Num2 and Num3 with Str1 and Str2, while
            // UpdateCatalogue keeps them in Num1 and Num2. btnScheduleCatalogue_Click fills the
            // same fields, so a task it creates matches this template.
            if (!string.IsNullOrEmpty(_preparedESTaskIdent))
            {
                task.TaskIdent = _preparedESTaskIdent;
                task.Str1 = getESName(_preparedESTaskIdent);
                task.Str2 = "CATALOGUE";
                task.Num2 = 1; //changed without delete
                task.Num3 = 2; //overwrite changes
            }
            else
            {
                task.TaskIdent = "UpdateCatalogue";
                task.Num1 = 1; //changed without delete
                task.Num2 = 1; //overwrite changes
            }
            object lastResult = InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "GetNextTask", task);
            // Any result that is not a ScheduledTask, including null, gives null.
            if (lastResult != null && lastResult is ScheduledTask)
            {
                result = lastResult as ScheduledTask;
                return result;
            }
            return null;
        }

        /// <summary>
        /// Strips a case-insensitive "exchange" suffix: "MoneyS5Exchange" gives "MoneyS5". Null,
        /// empty or unsuffixed input gives an empty string.
        /// </summary>
        private string getESName(string taskIdent)
        {
            if (!string.IsNullOrEmpty(taskIdent))
            {
                if (taskIdent.ToLower().EndsWith("exchange"))
                    return taskIdent.Substring(0, taskIdent.Length - "exchange".Length);
            }
            return string.Empty;
        }

        /// <summary>
        /// Completion of the upload-date service call. It marks its half of the load as finished
        /// before reading the reply, so Loading can end even when reading the reply fails.
        /// </summary>
        void service_GetLastCatalogueUploadDateCompleted(object sender, dashboardservices.GetLastCatalogueUploadDateCompletedEventArgs e)
        {
            debug("service_GetLastCatalogueUploadDateCompleted");
            _dateLastUploadLoaded = true;
            DataPartLoadingFinished();
            try
            {
                if (e.Result != null)
                {
                    if (e.Result.Result)
                    {
                        lblDateLastUpload.Text = FormatDateTime(e.Result.LastUpload, "dosud neproběhla");
                        // The notice and the download link appear only when the other-nest upload
                        // time is later than this one; the link also needs read permission.
                        if (e.Result.OtherNestLastUpload > e.Result.LastUpload)
                        {
                            lblOtherChangesOnServer.Visible = true;
                            lblOtherChangesOnServerDetail.Visible = true;
                            linkLblDownload.Visible = _catalogReadGranted;
                        }
                        // Needs at least three object counts. Names are matched
                        // case-insensitively, unknown names are ignored, and a name that is absent
                        // leaves its count at 0 in the new _serverCounts, which replaces the
                        // previous one.
                        if (e.Result.ObjectCounts != null && e.Result.ObjectCounts.Length >= 3)
                        {
                            this._serverCounts = new GetCountsResult();
                            _serverCounts.LevelsCounts = new LevelsCounts();
                            foreach (dashboardservices.ISObjectCount objcount in e.Result.ObjectCounts)
                            {
                                switch (objcount.ObjectName.ToLower())
                                {
                                    case "level":
                                        _serverCounts.LevelsCounts.CategoriesCount = objcount.Count;
                                        break;
                                    case "department":
                                        _serverCounts.LevelsCounts.DepartmentsCount = objcount.Count;
                                        break;
                                    case "product":
                                        _serverCounts.TotalProductCount = objcount.Count;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            
                            showServerCounts();
                        }
                    }
                    else
                    {
                        // When the service reports failure, its error goes to showError and the
                        // labels keep their current values.
                        showError(e.Result.Error, ServicePhaseEnum.methodcall);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown both in the date label, after the "Selhalo: " prefix, and
                // through showError.
                lblDateLastUpload.Text = "Selhalo: " + ex.Message;
                showError(ex, ServicePhaseEnum.methodcall);
            }
        }

        /// <summary>
        /// Requires change permission. Disables the link, then starts a "CATALOGUE" Send exchange
        /// and passes UploadCatalogue_Finished as the completion callback.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogChangeGranted)
                return;
            linkLblUpload.Enabled = false;
            EventHandler<TransferEventArgs> eventHandler = new EventHandler<TransferEventArgs>(UploadCatalogue_Finished);
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", "CATALOGUE", false, EnumExchangeMethod.Send, eventHandler, true, false);
        }
        #endregion EventHandlers

        #region ExchangeEvents
        /// <summary>
        /// The link stays disabled whatever the status. On Finished, the date and unsent count are
        /// set locally without a new query; the next GetData recomputes them and may enable the
        /// link again.
        /// </summary>
        void UploadCatalogue_Finished(object sender, TransferEventArgs args)
        {
            linkLblUpload.Enabled = false;
            if (args.Status == TransferStatus.Finished)
            {
                lblDateLastUpload.Text = FormatDateTime(DateTime.Now);
                lblUnsentCount.Text = "0";
            }
        }

        /// <summary>
        /// On Finished, hides the server-changes notice and the download link; other statuses only
        /// leave the link disabled.
        /// </summary>
        void DownloadCatalogue_Finished(object sender, TransferEventArgs args)
        {
            linkLblDownload.Enabled = false;
            if (args.Status == TransferStatus.Finished)
            {
                lblOtherChangesOnServer.Visible = false;
                lblOtherChangesOnServerDetail.Visible = false;
                linkLblDownload.Visible = false;
            }
        }
        #endregion ExchangeEvents
        #region QueryMethods

        /// <summary>
        /// Counts non-deleted products whose change time (or creation time) is later than their
        /// server update time, or that have a partial-update row changed after its own server
        /// update, after the object's change and after the object's server update. A null server
        /// time is replaced by 1753-01-01, the lowest SQL Server datetime. Returns -1 if no row is
        /// read.
        /// </summary>
        int GetUnsentProductsCount()
        {
            string cmd = "select count(*) from Product WITH (NOLOCK) INNER JOIN ISObject WITH (NOLOCK) ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 where (ISNull(ISObject.datChangedOn, ISObject.datCreatedOn) > isnull(ISObject.datServerUpdating,{ d '1753-01-01' })) or exists(Select * from ISObjectPartialUpdateState where intIDISObject= ISObject.intIDISObject and datChangedOn > IsNull(datServerUpdating,{ d '1753-01-01' }) and datChangedOn > IsNull(ISObject.datChangedOn, ISObject.datCreatedOn) and datChangedOn > isnull(ISObject.datServerUpdating,{ d '1753-01-01' }))";
            int result = -1;
            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(System.Data.CommandType.Text, cmd))
            {
                if (reader.Read())
                    result = reader.GetInt32(0);
            }
            return result;
        }

        /// <summary>
        /// A product counts when it has no non-inherited membership in a level whose type differs
        /// from 4; a null type counts as 1. For example, a product placed only in type-4 levels, or
        /// only through inherited memberships, counts as uncategorized. Returns -1 if no row is
        /// read.
        /// </summary>
        int GetUncategorizedProductsCount()
        {
            string cmd = "select count(DISTINCT Product.intIDProduct) from Product WITH (NOLOCK) \n INNER JOIN ISObject WITH (NOLOCK) ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 \n LEFT JOIN (Inlevels WITH (NOLOCK) \n     INNER JOIN [Level] WITH (NOLOCK) ON [Level].intIDLevel = Inlevels.intIDLevel  and IsNull(Level.intType,1) <> 4 \n      ) ON Inlevels.intIDProduct = Product.intIDProduct and Inlevels.bitInherited=0 \nwhere Inlevels.intIDProduct IS NULL  ";
            int result = -1;
            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(System.Data.CommandType.Text, cmd))
            {
                if (reader.Read())
                    result = reader.GetInt32(0);
            }
            return result;
        }

        /// <summary>
        /// Each attribute counts as missing only when it is empty in both the current and the
        /// default language; the description needs all four texts empty after the cast to
        /// nvarchar(1000). A picture is missing when thumbnail and picture are both empty, and a
        /// price when no Price row exists. DISTINCT keeps products joined to several Price rows
        /// from being counted twice. For example, a product named only in the default language is
        /// not missing a name.
        /// </summary>
        UnpreparedCounts GetUnpreparedProductsCount()
        {
            UnpreparedCounts result = new UnpreparedCounts();
            result.Total = 0;
            int currentLanguageID = InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            int defaultLanguageID = InstanceInfo.Infrastructure.BusinessCore.GetDefaultLanguageID();
            bool isCurrentLanguageDefaultOne = currentLanguageID == defaultLanguageID;

            string cmd =
@"select count(DISTINCT Product.intIDProduct), 
    count(DISTINCT case when IsNull(PBLA.strName, '') = '' and IsNull(DefPBLA.strName, '') = '' then Product.intIDProduct else null end) NameMissing, 
    count(DISTINCT case when cast(IsNull(PBLA.strDescription, '') as nvarchar(1000)) = '' and cast(IsNull(DefPBLA.strDescription, '') as nvarchar(1000)) = '' and cast(IsNull(PBLA.EnhancedDescription, '') as nvarchar(1000))= '' and cast(IsNull(DefPBLA.EnhancedDescription, '') as nvarchar(1000)) = ''  then Product.intIDProduct else null end) as DescriptionMissing, 
    count(DISTINCT case when IsNull(Product.strThumbnail, '') = '' and IsNull(Product.strPicture, '') = '' then Product.intIDProduct else null end) PictureMissing, 
    count(DISTINCT case when Price.intIDProduct is null then Product.intIDProduct else null end) PriceMissing 
from Product WITH (NOLOCK) 
   INNER JOIN ISObject WITH (NOLOCK) ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 
   INNER JOIN ProductBase WITH (NOLOCK) ON Product.intIDProductBase = ProductBase.intIDProductBase 
   LEFT JOIN ProductBaseLangAttrs as PBLA WITH (NOLOCK) ON PBLA.intIDProductBase = ProductBase.intIDProductBase and PBLA.intIDLanguage=@intIDCurrentLanguage 
   LEFT JOIN ProductBaseLangAttrs as DefPBLA WITH (NOLOCK) ON DefPBLA.intIDProductBase = ProductBase.intIDProductBase and DefPBLA.intIDLanguage = @intIDDefaultLanguage 
   LEFT JOIN Price ON Price.intIDProduct = Product.intIDProduct 
where (PBLA.intIDProductBase IS NULL and DefPBLA.intIDProductBase IS NULL) 
     OR (IsNull(PBLA.strName, '') = '' and IsNull(DefPBLA.strName, '') = '') 
      OR (cast(IsNull(PBLA.strDescription, '') as nvarchar(1000)) = '' and cast(IsNull(DefPBLA.strDescription, '') as nvarchar(1000)) = '' and cast(IsNull(PBLA.EnhancedDescription, '') as nvarchar(1000))= '' and cast(IsNull(DefPBLA.EnhancedDescription, '') as nvarchar(1000)) = '' ) 
      OR (IsNull(Product.strThumbnail, '') = '' and IsNull(Product.strPicture, '') = '') 
      OR (Price.intIDProduct is null)";

            // The language IDs go in as SQL parameters; a missing row leaves every count at 0.
            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(System.Data.CommandType.Text, cmd,
                new System.Data.SqlClient.SqlParameter("@intIDCurrentLanguage", currentLanguageID),
                new System.Data.SqlClient.SqlParameter("@intIDDefaultLanguage", defaultLanguageID)))
            {
                if (reader.Read())
                {
                    result.Total = reader.GetInt32(0);
                    result.MissingName = reader.GetInt32(1);
                    result.MissingDescription = reader.GetInt32(2);
                    result.MissingPicture = reader.GetInt32(3);
                    result.MissingPrice = reader.GetInt32(4);
                }
            }

            return result;
        }

        /// <summary>
        /// Counts non-deleted products; returns -1 if no row is read, which
        /// backgroundWorker1_DoWork treats as "no products".
        /// </summary>
        int GetProductsCount()
        {
            int result = -1;
            string cmd = "select count(*) from Product WITH (NOLOCK) INNER JOIN ISObject WITH (NOLOCK) ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0";
            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(System.Data.CommandType.Text, cmd))
            {
                if (reader.Read())
                    result = reader.GetInt32(0);
            }
            return result;
        }

        /// <summary>
        /// Counts both level types in one pass over non-deleted levels. Returns null when no row is
        /// read, and showLocalCounts then leaves the level labels unchanged.
        /// </summary>
        LevelsCounts GetLevelsCount()
        {
            LevelsCounts result = null;
            string cmd = "select count(case when intType=2 then 1 else null end) as DepartmentsCount, count(case when intType=1 then 1 else null end) as CategoriesCount from [Level] WITH (NOLOCK) INNER JOIN ISObject WITH (NOLOCK) ON [Level].intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0";
            using (SqlDataReader reader = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(System.Data.CommandType.Text, cmd))
            {
                if (reader.Read())
                {
                    result = new LevelsCounts();
                    if (!reader.IsDBNull(0))
                        result.DepartmentsCount = reader.GetInt32(0);
                    if (!reader.IsDBNull(1))
                        result.CategoriesCount = reader.GetInt32(1);
                }
            }
            return result;
        }

        /// <summary>
        /// _localCounts comes from the worker and _serverCounts from the service reply;
        /// CompareServerAndManagerCounts compares values only when both are set.
        /// </summary>
        GetCountsResult _localCounts;
        GetCountsResult _serverCounts;

        /// <summary>
        /// Runs on the worker thread. _localCounts is cleared first, so a comparison made during
        /// the run takes the branch that sets regular fonts. When the product count is 0 or -1, the
        /// three product sub-queries are skipped and their counts stay 0.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            debug("GetData_background.DoWork started");
            _localCounts = null;
            int totalProductCount = GetProductsCount();
            int unsentProductCount = 0;
            int uncatProductCount = 0;
            int unpreparedProductCount = 0;
            UnpreparedCounts  unpreparedCounts = null;
            if (totalProductCount > 0)
            {
                unsentProductCount = GetUnsentProductsCount();
                unpreparedCounts = GetUnpreparedProductsCount();
                
                uncatProductCount = GetUncategorizedProductsCount();
            }
            else
                unpreparedCounts = new UnpreparedCounts();

            LevelsCounts levelsCounts = GetLevelsCount();
            GetCountsResult result = new GetCountsResult();
            result.TotalProductCount = totalProductCount;
            result.UnsentProductCount = unsentProductCount;
            result.LevelsCounts = levelsCounts;
            result.UncategorizedProductCount = uncatProductCount;
            result.UnpreparedProductCount = unpreparedCounts.Total;
            result.UnpreparedCounts = unpreparedCounts;

            // The last-used items travel inside the result, so they appear together with the
            // counts.
            result.LastUsedItems = ReadLastUsedItems();

            e.Result = result;

            // The scheduler-related values are stored in fields, not in e.Result.
            // showSchedulerData reads them after completion.
            _preparedESTaskIdent = getPreparedESTaskIdent();
            IsSchedulerModuleActive = (bool?)InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", true, false, "IsModuleActivated");
            _catalogueScheduledTask = getNextCatalogueTask();
            debug("GetData_background.DoWork finished");
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When DoWork threw, nothing is shown and _countsLoaded stays false, so Loading stays
            // true until a later run succeeds.
            if (e.Error == null) //ignore errors
            {
                _countsLoaded = true;
                DataPartLoadingFinished();
                this._localCounts = e.Result as GetCountsResult;
                showLocalCounts();
                showSchedulerData();
            }
        }



        /// <summary>
        /// Marshals to the UI thread when needed. Each link is enabled only when its count is
        /// positive and the user has permission; the upload link also needs _IsServerConnected.
        /// With no counts, only the last-used links are reset to "none".
        /// </summary>
        private void showLocalCounts()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(showLocalCounts));
            }
            else
            {
                if (_localCounts != null)
                {
                    lblUnsentCount.Text = _localCounts.UnsentProductCount.ToString();
                    linkLblUpload.Enabled = _localCounts.UnsentProductCount > 0 && _IsServerConnected && _catalogChangeGranted;
                    lblProductsCount.Text = _localCounts.TotalProductCount.ToString();
                    if (_localCounts.LevelsCounts != null)
                    {
                        lblDepartmentsCount.Text = _localCounts.LevelsCounts.DepartmentsCount.ToString();
                        lblCategoriesCount.Text = _localCounts.LevelsCounts.CategoriesCount.ToString();
                    }
                    lblUncategorizedCount.Text = _localCounts.UncategorizedProductCount.ToString();
                    linkLblShowUncategorized.Enabled =_localCounts.UncategorizedProductCount > 0 && _catalogReadGranted;
                    lblUnpreparedCount.Text = _localCounts.UnpreparedProductCount.ToString();
                    linkLblShowUnprepared.Enabled = _localCounts.UnpreparedProductCount > 0 && _catalogReadGranted;
                    if (_localCounts.UnpreparedCounts != null)
                    {
                        lblMissingNameCount.Text = _localCounts.UnpreparedCounts.MissingName.ToString();
                        lblMissingNameCount.Enabled = _localCounts.UnpreparedCounts.MissingName > 0 && _catalogReadGranted;
                        lblMissingDescCount.Text = _localCounts.UnpreparedCounts.MissingDescription.ToString();
                        lblMissingDescCount.Enabled = _localCounts.UnpreparedCounts.MissingDescription > 0 && _catalogReadGranted;
                        lblMissingPictureCount.Text = _localCounts.UnpreparedCounts.MissingPicture.ToString();
                        lblMissingPictureCount.Enabled = _localCounts.UnpreparedCounts.MissingPicture > 0 && _catalogReadGranted;
                        lblMissingPriceCount.Text = _localCounts.UnpreparedCounts.MissingPrice.ToString();
                        lblMissingPriceCount.Enabled = _localCounts.UnpreparedCounts.MissingPrice > 0 && _catalogReadGranted;
                       
                    }
                    ShowLastUsedItems(_localCounts.LastUsedItems);
                }
                else
                    ShowLastUsedItems(null);

                // Runs on every local refresh, so the bold marking follows whichever side changed
                // last.
                CompareServerAndManagerCounts();
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed; then shows the server counts and runs the
        /// comparison again.
        /// </summary>
        private void showServerCounts()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(showServerCounts));
            }
            else
            {
                if (_serverCounts != null)
                {
                    lblServerProductsCount.Text = _serverCounts.TotalProductCount.ToString();
                    if (_serverCounts.LevelsCounts != null)
                    {
                        lblServerDepartmentsCount.Text = _serverCounts.LevelsCounts.DepartmentsCount.ToString();
                        lblServerCategoriesCount.Text = _serverCounts.LevelsCounts.CategoriesCount.ToString();
                    }
                }
                CompareServerAndManagerCounts();
            }
        }
        
        
        /// <summary>
        /// The button is shown only with setting-change and read permission, an active scheduler
        /// module and a server connection. Example: with prepared ident "PohodaExchange" and a
        /// scheduler answer of UpdateCatalogue, the add image is shown and the tooltip is formatted
        /// with "Pohoda".
        /// </summary>
        private void showSchedulerData()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(showSchedulerData));
            }
            else
            {
                bool visibility = _settingChangeGranted && IsSchedulerModuleActive.HasValue && IsSchedulerModuleActive.Value && _IsServerConnected;
                btnScheduleCatalogue.Visible = visibility && _catalogReadGranted ;
                if (visibility)
                {
                    string toolTip = string.Empty;
                    string esName = getESName(_preparedESTaskIdent);
                    // && binds tighter than ||, so the "add" case means no task, or a generic
                    // UpdateCatalogue task while an ES task is prepared.
                    if (_catalogueScheduledTask == null || _catalogueScheduledTask.TaskIdent.ToLower() == "updatecatalogue" && !string.IsNullOrEmpty(_preparedESTaskIdent))
                    {
                        btnScheduleCatalogue.Image = Resources.time_add;
                        if (!string.IsNullOrEmpty(_preparedESTaskIdent))
                            toolTip = string.Format(getText("btnScheduleCatalogue.ToolTip.AddES", "Naplánovat aktualizaci katalogu z ES"), esName);
                        else
                            toolTip = getText("btnScheduleCatalogue.ToolTip.Add", "Naplánovat aktualizaci katalogu z Manageru");
                    }
                    else
                    {
                        toolTip = getText("btnScheduleCatalogue.ToolTip.show", "Ukázat plánovanou úlohu");
                        if (_catalogueScheduledTask != null && (_catalogueScheduledTask.LastResult.Result == TaskRunResultEnum.FAILED || _catalogueScheduledTask.LastResult.Result == TaskRunResultEnum.FINISHEDWITHERROR || _catalogueScheduledTask.LastResult.Result == TaskRunResultEnum.CANCELLED))
                        {
                            btnScheduleCatalogue.Image = Resources.time_warning;
                            // The text key is built from the enum name of the last result, so each
                            // failure kind can have its own text, with a shared fallback.
                            toolTip = getText("btnScheduleCatalogue.toolTip.LastResult." + _catalogueScheduledTask.LastResult.Result.ToString(), "Poslední úloha selhala");
                        }
                        else
                            btnScheduleCatalogue.Image = Resources.time;
                        // _catalogueScheduledTask is non-null here, because the null case took the
                        // first branch.
                        toolTip += "\n" + string.Format(getText("btnScheduleCatalogue.toolTip.NextScheduledTime", "Příští spuštění: {0}"), FormatDateTime(_catalogueScheduledTask.NextPlannedTime));
                    }
                    mkToolTip1.SetToolTip(btnScheduleCatalogue, toolTip);
                }
            }
        }

        /// <summary>
        /// Called by both halves of the load; whichever finishes second clears Loading.
        /// </summary>
        private void DataPartLoadingFinished()
        {
            if (_countsLoaded && _dateLastUploadLoaded)
            {
                Loading = false;
            }
        }

        #endregion QueryMethods
        #region EventHAndlers
        /// <summary>
        /// Requires read permission. Disables linkLblUpload, then starts a "CATALOGUE" Receive
        /// exchange with DownloadCatalogue_Finished as the callback.
        /// </summary>
        private void linkLblDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            linkLblUpload.Enabled = false;
            EventHandler<TransferEventArgs> eventHandler = new EventHandler<TransferEventArgs>(DownloadCatalogue_Finished);
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", "CATALOGUE", false, EnumExchangeMethod.Receive, eventHandler, true, false);
        }

        /// <summary>
        /// Skipped while InstanceInfo.Suspended is set or the worker is still busy; RunWorkerAsync
        /// would throw on a busy worker.
        /// </summary>
        private void GetData()
        {
            if (InstanceInfo.Suspended)
                return;
            if (backgroundWorker1.IsBusy)
                return;
            debug("GetData started");
            _countsLoaded = false;
            // Both flags are reset, so Loading is cleared only after this worker run and a service
            // completion that arrives after this call.
            _dateLastUploadLoaded = false;
            //clean local values
            Loading = true;
            
            // Placeholders and disabled links until showLocalCounts has new values.
            lblUnpreparedCount.Text = "–";
            linkLblShowUnprepared.Enabled = false;
            lblUncategorizedCount.Text = "–";
            linkLblShowUncategorized.Enabled = false;
                        lblMissingNameCount.Enabled = false;
            lblMissingDescCount.Enabled = false;
            lblMissingPictureCount.Enabled = false;
            lblMissingPriceCount.Enabled = false;
            // The stored ES name is read only while the field is empty.
            if (string.IsNullOrEmpty(_lastUsedES))
                _lastUsedES = getLastUsedES();
            // Copied before the run so getPreparedESTaskIdent can compare against the previous
            // result.
            _lastPreparedESTaskIdent = _preparedESTaskIdent;
            backgroundWorker1.RunWorkerAsync();
            debug("GetData: finished");
        }

        /// <summary>
        /// The sender is expected to be the DashBoardServices proxy. The completion handler is
        /// attached before the asynchronous call starts for this nest.
        /// </summary>
        private void LoadLastUploadDate(object sender, ServiceReadyEventArgs args)
        {
            // Old server counts and the notice are cleared until the new reply arrives.
            _serverCounts = null;
            _dateLastUploadLoaded = false;
            lblOtherChangesOnServer.Visible = false;
            lblOtherChangesOnServerDetail.Visible = false;
            linkLblDownload.Visible = false;
            dashboardservices.DashBoardServices service = sender as dashboardservices.DashBoardServices;
            service.GetLastCatalogueUploadDateCompleted += new dashboardservices.GetLastCatalogueUploadDateCompletedEventHandler(service_GetLastCatalogueUploadDateCompleted);
            service.GetLastCatalogueUploadDateAsync(_NestID);
        }
        #endregion EventHAndlers


        /// <summary>
        /// Compares only when both sides are loaded; otherwise all six labels are set to regular.
        /// </summary>
        private void CompareServerAndManagerCounts()
        {
            if (_localCounts != null && _serverCounts != null)
            {
                int managProdCount = _localCounts.TotalProductCount;
                int serveProdCount = _serverCounts.TotalProductCount;
                setFontByCompare(managProdCount, serveProdCount, lblProductsCount, lblServerProductsCount);
                setFontByCompare(_localCounts.LevelsCounts.CategoriesCount, _serverCounts.LevelsCounts.CategoriesCount, lblCategoriesCount, lblServerCategoriesCount);
                setFontByCompare(_localCounts.LevelsCounts.DepartmentsCount, _serverCounts.LevelsCounts.DepartmentsCount, lblDepartmentsCount, lblServerDepartmentsCount);
            }
            else
            {
                setFontByCompare(0, 0, lblProductsCount, lblServerProductsCount);
                setFontByCompare(0, 0, lblCategoriesCount, lblServerCategoriesCount);
                setFontByCompare(0, 0, lblDepartmentsCount, lblServerDepartmentsCount);
            }
        }

        /// <summary>
        /// Bolds the larger side and sets the other to regular; equal values leave both regular.
        /// For example, local 120 and server 118 bolds the local label. Every call assigns new Font
        /// objects.
        /// </summary>
        private void setFontByCompare(int local, int server, Label lblLocal, Label lblServer)
        
        {
            if (local > server)
            {
                lblLocal.Font = new System.Drawing.Font(lblLocal.Font,FontStyle.Bold );
                lblServer.Font = new System.Drawing.Font(lblServer.Font, FontStyle.Regular);
            }
            else if (server > local)
            {
                lblServer.Font = new System.Drawing.Font(lblServer.Font, FontStyle.Bold);
                lblLocal.Font = new System.Drawing.Font(lblLocal.Font, FontStyle.Regular);
            }
            else
            {
                lblServer.Font = new System.Drawing.Font(lblServer.Font, FontStyle.Regular);
                lblLocal.Font = new System.Drawing.Font(lblLocal.Font, FontStyle.Regular);
            }
        }

        #region linkLabel event handlers
        /// <summary>
        /// Opens the catalogue with the temporary "unsorted" filter.
        /// </summary>
        private void linkLblShowUncategorized_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempunsortedfilter", "unsorted");
        }

        private void linkLblShowUnprepared_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempunpreparedfilter:all", "unprepared");
        }

        private void linkLblActions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempflagfilter:action", "flags");
        }

        private void linkLblTip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempflagfilter:tip", "flags");
        }

        private void linkLblIsNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempflagfilter:isnew", "flags");
        }

        private void linkLblSale_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempflagfilter:sale", "flags");
        }

        private void linkLblDiscount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempdiscountfilter:all", "discountfilter");
        }
        
        /// <summary>
        /// Shows the missing-details panel only when there are unprepared products. Disabling and
        /// re-enabling the timer restarts its interval.
        /// </summary>
        private void lblUnpreparedCount_MouseHover(object sender, EventArgs e)
        {
            if (!pnlMissingDetails.Visible && _localCounts != null && _localCounts.UnpreparedProductCount > 0)
            {
                timer1.Enabled = false;
                pnlMissingDetails.Show();
                timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Hovering over the open panel restarts the countdown.
        /// </summary>
        private void pnlMissingDetails_MouseHover(object sender, EventArgs e)
        {
            if (pnlMissingDetails.Visible)
            {
                timer1.Enabled = false;
                timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Leaving the panel starts the countdown that may hide it.
        /// </summary>
        private void pnlMissingDetails_MouseLeave(object sender, System.EventArgs e)
        {
            timer1.Enabled = true;
        }

        /// <summary>
        /// Fires after timer1's interval (3000 ms in the designer). hideMissingPanel holds true
        /// when the cursor is inside the panel's screen rectangle; in that case the timer is
        /// re-armed, otherwise the panel is hidden.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            timer1.Enabled = false;
            bool hideMissingPanel = false;
            Point cursorScreenLocation = Cursor.Position;
            Rectangle panelRectungle = pnlMissingDetails.DisplayRectangle;
            panelRectungle = pnlMissingDetails.RectangleToScreen(panelRectungle);
            hideMissingPanel = panelRectungle.Contains(cursorScreenLocation);
            if (!hideMissingPanel)
            {
                pnlMissingDetails.Visible = false;
            }
            else
            {
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Builds "starttempfilters:&lt;filters&gt;;&lt;action&gt;;openroot". For example, the sale
        /// link sends "starttempfilters:flags;settempflagfilter:sale;openroot".
        /// </summary>
        private static void showFilteredCatalog(string action, string filters)
        {
           
            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "starttempfilters:" + filters + ";" + action + ";openroot");
        }

        /// <summary>
        /// Opens the unprepared filter limited to products missing a name.
        /// </summary>
        private void lblMissingNameCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;
            showFilteredCatalog("settempunpreparedfilter:name", "unprepared");
        }

        private void lblMissingDescCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;

            showFilteredCatalog("settempunpreparedfilter:description", "unprepared");
        }

        private void lblMissingPriceCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;

            showFilteredCatalog("settempunpreparedfilter:price", "unprepared");
        }
        private void lblMissingPictureCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;

            showFilteredCatalog("settempunpreparedfilter:picture", "unprepared");
        }

        #endregion linkLabel event handlers

        /// <summary>
        /// Sends the plain "additem" command to the catalogue; gated on read permission.
        /// </summary>
        private void linkLblAddProduct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;

            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "additem");
        }
        /// <summary>
        /// Opens the last opened category, then sends "additem" within it.
        /// </summary>
        private void linkLblAddProductToCategory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!_catalogReadGranted)
                return;

            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "opencategory:" + _LastOpenedCategory.ToString() + ";additem");
        }

        /// <summary>
        /// Gated on change permission; the button is also disabled in the constructor without it.
        /// </summary>
        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            if (!_catalogChangeGranted)
                return;

            InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "additem");
        }

        /// <summary>
        /// The click search trims the text, unlike the Enter-key path.
        /// </summary>
        private void pbSearch_Click(object sender, EventArgs e)
        {
            doSearch(eSearch.Text.Trim());
        }

        /// <summary>
        /// Empty text and the placeholder are ignored. Otherwise the command is
        /// "starttempfilters:fast;searchitem:&lt;text&gt;".
        /// </summary>
        private void doSearch(string searchFor)
        {
            if (!_catalogReadGranted)
                return;

            if (searchFor != string.Empty && searchFor != EmptySearchText)
                InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.CatalogueModuleGuid, InstanceInfo.CatalogueGoodsItemID, "starttempfilters:fast;searchitem:" + searchFor);
        }

        private void eSearch_TextChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Enter searches unless the placeholder is shown; Escape empties the box, and Leave puts
        /// the placeholder back.
        /// </summary>
        private void eSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' &&
                eSearch.Text != EmptySearchText)
            {
                doSearch(eSearch.Text);
            }

            if (e.KeyChar == (char)27) //escape
            {
                eSearch.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clears the placeholder and switches to normal text colour when the box gets focus.
        /// </summary>
        private void eSearch_Enter(object sender, EventArgs e)
        {
            if (eSearch.Text == EmptySearchText)
            {
                eSearch.Text = string.Empty;
                eSearch.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// An empty box gets the placeholder back in gray.
        /// </summary>
        private void eSearch_Leave(object sender, EventArgs e)
        {
            if (eSearch.Text == string.Empty)
            {
                eSearch.Text = EmptySearchText;
                eSearch.ForeColor = SystemColors.GrayText;
            }
        }

        private void eSearch_TextChanged_1(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// When a task exists and either no ES task is prepared or the task is that ES task, the
        /// scheduler tree opens it with "SelectItem:&lt;id&gt;". Otherwise a daily repeating task
        /// is added, using the ES task if one is prepared and UpdateCatalogue if not. For example,
        /// with prepared "MoneyExchange" and a returned UpdateCatalogue task, a new MoneyExchange
        /// task is added. The button changes only on the next GetData.
        /// </summary>
        private void btnScheduleCatalogue_Click(object sender, EventArgs e)
        {
            bool taskPrepared = IsSchedulerModuleActive.HasValue && IsSchedulerModuleActive.Value && !string.IsNullOrEmpty(_preparedESTaskIdent);
            if (_catalogueScheduledTask != null && (_preparedESTaskIdent== _catalogueScheduledTask.TaskIdent || string.IsNullOrEmpty(_preparedESTaskIdent)))
            {
                InstanceInfo.Invoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", InstanceInfo.SchedulerModuleGuid, InstanceInfo.SchedulerTreeItemID, "SelectItem:" + _catalogueScheduledTask.IDScheduledTask.ToString());
            }
            else
            {
                if (!string.IsNullOrEmpty(_preparedESTaskIdent))
                {
                    TaskBase newTask = new TaskBase(InstanceInfo.Infrastructure.BusinessCore);
                    newTask.TaskIdent = _preparedESTaskIdent;
                    newTask.Str1 = getESName(_preparedESTaskIdent);
                    newTask.Str2 = "CATALOGUE";
                    newTask.Num2 = 1; //changed without delete
                    newTask.Num3 = 2; //overwrite changes
                    TaskTiming newTiming = new TaskTiming(InstanceInfo.Infrastructure.BusinessCore);
                    // The first run is today at 22:10, and the task repeats every day after that.
                    newTiming.BaseDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 22, 10, 00);
                    newTiming.Enabled = true;
                    newTiming.PeriodUnit = PeriodUnitEnum.Day;
                    newTiming.Period = 1;
                    newTiming.TimingType = TimingTypeEnum.Repeat;
                    InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", "AddTask", newTask, newTiming);
                }
                else
                {
                    TaskBase newTask = new TaskBase(InstanceInfo.Infrastructure.BusinessCore);
                    newTask.TaskIdent = "UpdateCatalogue";
                    newTask.Num1 = 1; //changed withoout delete
                    newTask.Num2 = 1; //overwrite changes
                    TaskTiming newTiming = new TaskTiming(InstanceInfo.Infrastructure.BusinessCore);
                    newTiming.BaseDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 22, 10, 00);
                    newTiming.Enabled = true;
                    newTiming.PeriodUnit = PeriodUnitEnum.Day;
                    newTiming.Period = 1;
                    newTiming.TimingType = TimingTypeEnum.Repeat;
                    InstanceInfo.Invoker.InvokeModuleMethod("SchedulerSettingsModule", "AddTask", newTask, newTiming);
                }
            }
        }
    }
}
