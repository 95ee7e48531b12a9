/*
 * Loads the settings of the BALIKOBOT parcel service into the control and writes the user's edits
 * back to it. LoadSetting builds the ParcelService and fills the delivery-method list and the
 * carrier combo. Selecting a checked delivery method shows its binding (carrier, service type and
 * per-binding defaults) in the detail group. Handlers write each change into the service and
 * enable the save button, which marks the data as unsaved. A re-entrant event lock stops
 * programmatic fills from counting as user edits, and carrier service lists and manipulation units
 * are cached in memory and in XML files under the user's Externals folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BalikobotSetting.cz.fennomex;
using Designer.Utilities;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.ParcelServices;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Misc.FormActions;
using Quaretix.InShop.Misc.General.FileHelpers;
using Quaretix.InShop.Modules;
using BusinessInterface = Quaretix.InShop.BusinessLayer.BusinessLayerInterface;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
    public partial class BalikobotSettingControl : UserControl
    {
        /// <summary>
        /// Service object that every handler reads from and writes to; LoadSetting replaces it with
        /// a freshly refreshed instance.
        /// </summary>
        private ParcelService balikobotService;

        /// <summary>
        /// Lock depth rather than a flag, because locked sections nest: ShowBindForDeliveryMethod
        /// locks, then calls fillCarrierServices and showDefaultsForCarrierAndServiceType, which
        /// lock again, and the inner unlocks must not release the outer lock.
        /// </summary>
        private int _eventsLock = 0;

        /// <summary>
        /// Starts a section in which change handlers that check isEventsLocked skip writing to the
        /// service, so values set by code are not stored or marked unsaved.
        /// </summary>
        private void lockEvents()
        {
            _eventsLock++;
        }

        /// <summary>
        /// Ends a locked section; the guard keeps the depth from going below zero when unlock is
        /// called more times than lock.
        /// </summary>
        private void unlockEvents()
        {
            if (_eventsLock > 0) _eventsLock--;
        }

        /// <summary>
        /// True while at least one locked section is open.
        /// </summary>
        private bool isEventsLocked()
        {
            return _eventsLock > 0;
        }
        

        /// <summary>
        /// Builds the designer controls, then adds the data-exchange strip, applies localization
        /// and theming, and finally loads the current settings.
        /// </summary>
        public BalikobotSettingControl()
        {
            InitializeComponent();


            // The exchange strip goes into the same tool strip as the save button.
            DataExchangeStrip dataChangeStrip = new DataExchangeStrip();
            toolStrip1.Items.Add(dataChangeStrip);

            DataExchangeStrip.SyncStructure syncStructure = new DataExchangeStrip.SyncStructure();
            // Subscribed before LoadStrips so that pending edits can be saved before any sync or
            // upload runs.
            dataChangeStrip.BeforeAction += BeforeExchangeAction;

            syncStructure.DownloadAll = true;
            syncStructure.SyncType = "WEBCONFIG";

            syncStructure.UploadAll = true;
            syncStructure.UploadChanges = true;
            syncStructure.DownloadChanges = false;

            // The sync structure allows downloading and uploading everything and uploading
            // changes, but disables downloading changes and sync.
            syncStructure.SyncEnabled = false;
            dataChangeStrip.Infrastructure = InstanceInfo.Infrastructure;
            dataChangeStrip.LoadStrips(syncStructure);

            // Localization is skipped when no infrastructure is available, for example when the
            // control is created without a running instance.
            if(InstanceInfo.Infrastructure != null)
            {
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            }

            ThemeColorManager.ThemeForm(this);

            // Runs last, so the lists are filled after localization and theming have been applied.
            LoadSetting();
        }
        /// <summary>
        /// Called by the exchange strip before it acts on a button.
        /// </summary>
        void BeforeExchangeAction(object sender, EventArgs e)
        {
            // Saves only when the save button is enabled (there are unsaved edits) and the button
            // pressed is tsSync, tsUploadAll or tsUploadChanges, so those uploads send the current
            // values.
            if (sender != null && sender is ToolStripButton && btnSaveChanges.Enabled)
                if((((ToolStripButton)sender).Name == "tsSync" || ((ToolStripButton)sender).Name == "tsUploadAll") || ((ToolStripButton)sender).Name == "tsUploadChanges") 
             SaveSetting(true);

        }  
        /// <summary>
        /// Public entry point for reloading; it discards unsaved edits because LoadSetting creates
        /// a new service object.
        /// </summary>
        public void RefreshData()
        {
            LoadSetting();
        }

        /// <summary>
        /// The whole load runs under the event lock, so setting checkboxes and text boxes here
        /// neither writes back into the service nor enables the save button.
        /// </summary>
        public void LoadSetting()
        {
            // The finally block releases this lock even if loading throws, otherwise every later
            // user edit would be ignored.
            lockEvents();
            try
            {
                // A new ParcelService bound to the code "BALIKOBOT" is created on each load, and
                // Refresh reads its stored state.
                balikobotService = new ParcelService(InstanceInfo.Infrastructure.BusinessCore, "BALIKOBOT");
                balikobotService.Refresh();

                // Order matters: ShowEnabledDeliveries looks up indexes in clDeliveries, so the
                // list must be filled first, and the carrier combo must hold items before any
                // binding can select one.
                FillDeliveries();
                FillCarriers();

                // Checks the items that already have a binding, still under the lock, so
                // clDeliveries_ItemCheck does not treat them as new additions.
                ShowEnabledDeliveries();
                
                // Credentials and the order-comment option are read from service attributes; the
                // order-comment flag defaults to false when it is not stored.
                chkActive.Checked = balikobotService.Active;
                leUsername.Text = balikobotService.GetAttr("username");
                leApiKey.Text = balikobotService.GetAttr("api_key");
                chkOrderCommentToParcelComment.Checked = balikobotService.GetBoolAttr("AlwaysUseOrderComment",false);
            }
            finally
            {
                unlockEvents();
            }

           

        }

        /// <summary>
        /// The force argument is not read; every call with a loaded service saves.
        /// </summary>
        public void SaveSetting(bool force)
        {
            if (balikobotService != null)
            {
                // Removes the bindings of unchecked delivery methods before Save, so unchecking a
                // method only takes effect when the settings are saved.
                AcceptDeliveries();
                
                balikobotService.Save();
                // Disabling the button clears the unsaved state that DataChanged set.
                btnSaveChanges.Enabled = false;
            }
        }

        

        /// <summary>
        /// naplni seznam moznych zpusobu doruceni
        /// </summary>
        private void FillDeliveries()
        {
            // BeginUpdate/EndUpdate in try/finally keep the list from repainting while it is
            // cleared and refilled.
            clDeliveries.BeginUpdate();
               
            try
            {
                clDeliveries.Items.Clear();
                // GetDeliveryMethods(false) supplies every method listed; the list items are the
                // DeliveryMethod objects themselves and clDeliveries_Format shows their names.
                DeliveryMethodCollection deliveryMethods = InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethods(false);

                for (int i = 0; i < deliveryMethods.Count; i++)
                {
                    DeliveryMethod deliveryMethod = deliveryMethods[i];
                    clDeliveries.Items.Add(deliveryMethod);
                    bool b = deliveryMethod.Enabled;
                    // HighlightedItems holds list indexes, so a disabled method added at position
                    // 3 highlights index 3; the loop index matches the list index because the list
                    // was cleared first.
                    if (!b) clDeliveries.HighlightedItems.Add(i);
                    
                }
            }
            finally
            {
                clDeliveries.EndUpdate();
            }
        }

        /// <summary>
        /// Fills the carrier combo with the service's AllCarriers items; cbCarriers_Format turns
        /// each item into its display text.
        /// </summary>
        private void FillCarriers()
        {
            cbCarriers.BeginUpdate();
            try
            {
                cbCarriers.Items.Clear();
                // The combo holds ParcelServiceCarrier objects, which findCarrierIncbCarriers
                // later matches by IDCarrier.
                cbCarriers.Items.AddRange(balikobotService.AllCarriers.GetItems().ToArray());
            }
            finally
            {
                cbCarriers.EndUpdate();
            }
        }

        /// <summary>
        /// Zobrazí doručovací metody, pro které je povolena tato služba
        /// </summary>
        private void ShowEnabledDeliveries()
        {
            // Checks each delivery method that has a binding; a bound method that is not in the
            // list (index -1) is skipped.
            for (int i = 0; i < balikobotService.AllowedForDeliveryMethods.Count; i++)
            {
                DeliveryMethod deliveryMethod = balikobotService.AllowedForDeliveryMethods[i].DeliveryMethod;
                int index = findDelivery(deliveryMethod);
                if (index >= 0)
                    clDeliveries.SetItemChecked(index, true);
            }
        }

        /// <summary>
        /// najde v DeliveryMethods objekt reprezentujici danou doruci metodu
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        private int findDelivery(DeliveryMethod method)
        {
            // Linear search comparing IDDeliveryMethod, so a bound DeliveryMethod that is a
            // different instance from the list item still matches; returns -1 when none matches.
            for (int i = 0; i < clDeliveries.Items.Count; i++)
            {
                DeliveryMethod m = clDeliveries.Items[i] as DeliveryMethod;
                if (m.IDDeliveryMethod == method.IDDeliveryMethod)
                    return i;
            }
            return -1;
        }

        

        /// <summary>
        /// odebere ze service doručovací metody, které nejsou zaskrtnute
        /// </summary>
        private void AcceptDeliveries()
        {
            // Goes through every list item and drops the binding of each unchecked method that has
            // one; checked methods and unchecked methods without a binding are left unchanged.
            for (int i = 0; i < clDeliveries.Items.Count; i++)
            {

                DeliveryMethod method = clDeliveries.Items[i] as DeliveryMethod;

                // IndexOfDeliveryMethod returns -1 for an unchecked method that was never bound,
                // and that case is skipped.
                if (!clDeliveries.GetItemChecked(i))
                {
                    int index = balikobotService.AllowedForDeliveryMethods.IndexOfDeliveryMethod(method);

                    if (index != -1)
                    {

                        balikobotService.AllowedForDeliveryMethods.RemoveAt(index);
                    }
                }

            }
        }

        /// <summary>
        /// Zobrazi detail vlastnosti aktualni vazby doporucovani
        /// </summary>
        /// <param name="bind"></param>
        private void ShowBindForDeliveryMethod(ParcelServiceForDeliveryMethod bind)
        {
            // Locked because setting SelectedItem and refilling the combos below would otherwise
            // fire the carrier and service handlers and overwrite the binding being displayed.
            lockEvents();

            try
            {

                if (bind != null)
                {
                    gpDeliveryDetail.Visible = true;
                    lblSelectedDelivery.Text = bind.DeliveryMethod.Name;

                    // Selects the combo item with the binding's carrier ID; a binding without a
                    // carrier, or with one not in the list, leaves nothing selected.
                    cbCarriers.SelectedItem = findCarrierIncbCarriers(bind.Carrier);

                    // The carrier cannot be changed for delivery methods whose ISObject is
                    // built-in.
                    cbCarriers.Enabled = !bind.DeliveryMethod.ISObject.BuiltIn;

                    
                    // Service types depend on the carrier, so the list is reloaded for the
                    // binding's carrier before the stored service type is looked up.
                    fillCarrierServices(bind.Carrier);

                    var selectedCarrier = cbCarriers.SelectedItem as ParcelServiceCarrier;

                    // Items present means a CarrierService list was loaded, and the stored code is
                    // matched against it; null from the lookup leaves no selection.
                    if (cbCarrierServices.Items.Count > 0)
                    {
                        cbCarrierServices.SelectedItem = findServiceTypeInCBCarrierServices(bind.ServiceType);
                        cbCarrierServices.Enabled = true;
                    }
                    else
                    {
                        // With no list available, the stored code itself is added as a plain
                        // string and the combo is disabled, so the saved value still shows but
                        // cannot be changed.
                        if (!string.IsNullOrEmpty(bind.ServiceType))
                            cbCarrierServices.Items.Add(bind.ServiceType);

                        cbCarrierServices.Enabled = false;
                        cbCarrierServices.Text = bind.ServiceType;
                    }

                    if (selectedCarrier != null)
                    {
                        // Manipulation units are shown only for the carrier whose code is "geis",
                        // compared without regard to case; for any other carrier the combo and its
                        // label are hidden.
                        if (selectedCarrier.Code.ToLower() == "geis")
                        {
                            fillManipulationUnits();
                            cbManipulationUnits.Visible = true;
                            lblDefaultManipulationUnit.Visible = true;
                        }
                        else
                        {
                            cbManipulationUnits.Visible = false;
                            lblDefaultManipulationUnit.Visible = false;
                        }

                        // Loads the stored default weight, size and manipulation unit for this
                        // method, carrier and selected service; a missing or non-CarrierService
                        // selection passes null, which becomes an empty service part in the key.
                        showDefaultsForCarrierAndServiceType(bind.DeliveryMethod, selectedCarrier, cbCarrierServices.SelectedItem as CarrierService);
                    }
                }
                else
                {
                    // A null binding, for example for an unchecked method, hides the whole detail
                    // group.
                    gpDeliveryDetail.Visible = false;
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Every item is a CarrierService here because fillCarrierServices has just refilled the
        /// list; the code comparison ignores case, so "abc" matches "ABC".
        /// </summary>
        private object findServiceTypeInCBCarrierServices(string serviceType)
        {
            foreach (CarrierService cs in cbCarrierServices.Items)
            {
                if (string.Compare(cs.Code, serviceType, true) == 0)
                    return cs;
            }
            return null;
        }

        /// <summary>
        /// Matches by IDCarrier, so an equal carrier held as a different instance still selects the
        /// combo's own item; returns null for a null carrier or no match.
        /// </summary>
        private ParcelServiceCarrier findCarrierIncbCarriers(ParcelServiceCarrier aCarrier)
        {
            if (aCarrier == null)
                return null;
            foreach (ParcelServiceCarrier pc in cbCarriers.Items)
            {
                if (pc.IDCarrier == aCarrier.IDCarrier)
                    return pc;
            }
            return null;
        }

        /// <summary>
        /// Shows a light warning that the panel removes after 15 seconds.
        /// </summary>
        private void showTempWarning(string msg)
        {
            warningPanel1.AddTempLightWarning(msg, null, null, null, new TimeSpan(0, 0, 15));
        }

        /// <summary>
        /// Clears the service combo first, so a failed lookup leaves it empty rather than showing
        /// the previous carrier's services.
        /// </summary>
        private void fillCarrierServices(ParcelServiceCarrier carrier)
        {
            // The lookup, which may hit the cache, a file or the web service, runs before the
            // combo is locked and updated.
            CarrierServiceList serviceList = getCarrierServices(carrier);
            cbCarrierServices.BeginUpdate();
            lockEvents();

            try
            {
                // The Clear is done under the lock, so the selection change it causes is not
                // handled as a user choice.
                cbCarrierServices.Items.Clear();

                if (serviceList == null)
                {
                    // Warns only for a real carrier; a null carrier gives a null list without a
                    // warning. The return still runs the finally block.
                    if (carrier != null)
                        showTempWarning(string.Format("Nepodařilo se získat seznam služeb pro dopravce '{0}'", carrier.Name));
                    return;
                }

                foreach (CarrierService pcs in serviceList)
                    cbCarrierServices.Items.Add(pcs);
           }
           finally
            {
                cbCarrierServices.EndUpdate();
                unlockEvents();
            }
        }

        /// <summary>
        /// Lookup order: in-memory cache under ("CarrierServiceList", carrier code), then the XML
        /// file if it is less than 24 hours old and not empty, then the web service.
        /// </summary>
        private CarrierServiceList getCarrierServices(ParcelServiceCarrier carrier)
        {
            CarrierServiceList result = null;

            if (carrier == null)
                return result;

            // A null carrier returns null before this point, so carrier.Code is safe to use as the
            // cache key.
            object data = InstanceInfo.Infrastructure.CacheManager.Get("CarrierServiceList", carrier.Code);

            if (data != null)
            {
                result = data as CarrierServiceList;
            }
            
            if (result == null)
            {
                bool dataFromFile = false;

                // mozna mame ulozeny data na disku (< 24 hodin)
                string fileName = getFileNameForCarrierServicesXml(carrier);


                // Example: a file last written 10 hours ago passes, since its write time plus 24
                // hours is still later than now; one written 30 hours ago falls through to the
                // server.
                if (System.IO.File.Exists(fileName) &&
                    System.IO.File.GetLastWriteTime(fileName).AddHours(24.0) > DateTime.Now)
                {
                    CarrierServiceList list = new CarrierServiceList();

                    list.LoadFromXml(fileName);

                    // An empty file is treated as missing, so the server is asked instead.
                    if(list.Count > 0)
                    {
                        result = list;
                        dataFromFile = true;
                    }
                }


                // When the server also fails, result stays null and nothing is cached, so the next
                // call tries again.
                if(!dataFromFile)
                    result = getCarrierServicesFromServer(carrier);

                if (result != null)
                {
                    // vlozime do cache
                    InstanceInfo.Infrastructure.CacheManager.Add("CarrierServiceList", carrier.Code, result);

                    // Only server data is written to disk, replacing any old file; data read from
                    // the file is cached but not written back, so its age keeps counting.
                    if (!dataFromFile && System.IO.File.Exists(fileName))
                        System.IO.File.Delete(fileName);

                    if (!dataFromFile)
                        result.SaveToXml(fileName);
                }
            }


            return result;
        }

        /// <summary>
        /// Builds the per-carrier file path under the user's Externals folder, so each carrier code
        /// gets its own file.
        /// </summary>
        private static string getFileNameForCarrierServicesXml(ParcelServiceCarrier carrier)
        {
            string fileName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser,
                "Externals", string.Concat("Balikobot_", carrier.Code, "_services.xml"));

            return fileName;
        }

        /// <summary>
        /// Queries the web service through a WebAdmin proxy and maps the answer into a
        /// CarrierServiceList.
        /// </summary>
        private CarrierServiceList getCarrierServicesFromServer(ParcelServiceCarrier carrier)
        {
            try
            {
                WebAdmin serviceProxy = new WebAdmin();

                // Each call uses a new cookie container, so the Login session applies only to this
                // proxy instance.
                serviceProxy.CookieContainer = new System.Net.CookieContainer();
                serviceProxy.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("webadmin.asmx");
                serviceProxy.Login(InstanceInfo.Infrastructure.ShopInfo.ExchangeUser, InstanceInfo.Infrastructure.ShopInfo.ExchangePassword);

                // The service's stored Username and ApiKey go with the request, together with the
                // "BALIKOBOT" code and the carrier code.
                CarrierServiceType[] list = serviceProxy.PARCEL_GetServiceTypesForCarrier("BALIKOBOT", carrier.Code, balikobotService.Username, balikobotService.ApiKey);
                CarrierServiceList result = new CarrierServiceList();

                foreach (CarrierServiceType csType in list)
                {
                    CarrierService cs = new CarrierService();
                    cs.Code = csType.Code;
                    cs.Name = csType.Name;

                    result.Add(cs);
                }
                
                return result;
            }
            catch (Exception)
            {
                // Every exception, including a failed login or network error, becomes null, and
                // callers treat null as "no list available".
                return null;
            }


        }

        /// <summary>
        /// Items are DeliveryMethod objects; only their Name is shown.
        /// </summary>
        private void clDeliveries_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is DeliveryMethod)
            {
                DeliveryMethod deliveryMethod = e.Value as DeliveryMethod;
                e.Value = deliveryMethod.Name;
            }
        }

        /// <summary>
        /// Shows the binding of the newly selected method; a selection that is not a DeliveryMethod
        /// hides the detail group.
        /// </summary>
        private void clDeliveries_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeliveryMethod selectedMethod = clDeliveries.SelectedItem as DeliveryMethod;
            if (selectedMethod != null)
            {
                ParcelServiceForDeliveryMethod bind = findParcelServiceForDeliveryMethod(selectedMethod);
                ShowBindForDeliveryMethod(bind);
            }
            else
                ShowBindForDeliveryMethod(null);
        }

        /// <summary>
        /// najde vazbu služby na danou doručovací metodu
        /// </summary>
        /// <param name="method">zvolená doručovací metoda</param>
        private ParcelServiceForDeliveryMethod findParcelServiceForDeliveryMethod(
            DeliveryMethod method)
        {
            // Delegates to the service's binding collection.
            return balikobotService.AllowedForDeliveryMethods.FindByDeliveryMethod(method);
        }


        /// <summary>
        /// Stores the trimmed user name as a merchant attribute, so "  user " is stored as "user",
        /// and marks the data unsaved; skipped while loading.
        /// </summary>
        private void leUsername_TextChanged(object sender, EventArgs e)
        {
            if (!isEventsLocked())
            {
                // The attribute key "username" is the same one LoadSetting reads with GetAttr.
                balikobotService.SetMerchantAttr("username", leUsername.Text.Trim());
                DataChanged();
            }
        }

        /// <summary>
        /// Stores the trimmed API key under "api_key", the key LoadSetting reads.
        /// </summary>
        private void leApiKey_TextChanged(object sender, EventArgs e)
        {
            if (!isEventsLocked())
            {
                balikobotService.SetMerchantAttr("api_key", leApiKey.Text.Trim());
                DataChanged();
            }
        }

        /// <summary>
        /// The enabled save button is the only unsaved-changes marker; BeforeExchangeAction and
        /// SaveSetting depend on it.
        /// </summary>
        private void DataChanged()
        {
            btnSaveChanges.Enabled = true;
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            SaveSetting(false);
        }

       

        /// <summary>
        /// Skipped while checks are being set during loading; otherwise it passes the arguments to
        /// clDeliveries_ItemChecked.
        /// </summary>
        private void clDeliveries_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isEventsLocked())
                return;

            // order!!
            this.Invoke(new Action<object, ItemCheckEventArgs>(clDeliveries_ItemChecked), sender, e);
        }

        private void clDeliveries_ItemChecked(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the list updates its checked state, so the new state is read
            // from e.NewValue rather than from the list.
            bool newValue = e.NewValue == CheckState.Checked;

            DeliveryMethod method = clDeliveries.Items[e.Index] as DeliveryMethod;

            if (method == null)
                return;

            // AddDeliveryMethod returns the binding for the method in both cases, checking and
            // unchecking; an unchecked binding is only removed by AcceptDeliveries at save time.
            ParcelServiceForDeliveryMethod bind = balikobotService.AddDeliveryMethod(method);

            if(newValue)
            {
                // Default carrier and service type are filled only when the binding is newly
                // added, so re-checking a method whose binding exists keeps its stored values.
                if (bind.GetTotalSaveState() == EnumSaveState.Added)
                {
                    bind.Carrier = balikobotService.getDefaultCarrierForDelivery(method);
                    string carrierCode = string.Empty;
                    if (bind.Carrier != null)
                        carrierCode = bind.Carrier.Code;

                    bind.ServiceType = balikobotService.getDefaultServiceTypeForDelivery(method, carrierCode);

                    ShowBindForDeliveryMethod(bind);
                }
            }
            else
            {
                // Unchecking hides the detail group, since the method should no longer be edited.
                gpDeliveryDetail.Visible = false;
            }

            DataChanged();
        }

        /// <summary>
        /// Shows the carrier's Name, or its Code when the name is empty.
        /// </summary>
        private void cbCarriers_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is ParcelServiceCarrier)
            {
                ParcelServiceCarrier carrier = e.Value as ParcelServiceCarrier;
                if (carrier != null)
                {
                    e.Value = carrier.Name;
                    if (string.IsNullOrEmpty(carrier.Name))
                        e.Value = carrier.Code;
                }
            }
        }

        /// <summary>
        /// Carrier changes are handled only when the user picks a different carrier than the
        /// binding holds; selections made by code during display are ignored under the lock.
        /// </summary>
        private void cbCarriers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLocked())
                return;

            // Manipulation-unit controls are hidden up front and shown again below only for
            // "geis".
            cbManipulationUnits.Visible = false;
            lblDefaultManipulationUnit.Visible = false;
            DeliveryMethod deliveryMethod = clDeliveries.SelectedItem as DeliveryMethod;
	    ParcelServiceForDeliveryMethod bind = balikobotService.AllowedForDeliveryMethods.FindByDeliveryMethod(deliveryMethod);
	    if (bind != null)
            {
                ParcelServiceCarrier carrier = cbCarriers.SelectedItem as ParcelServiceCarrier;
                // Comparing IDCarrier keeps reselecting the same carrier from resetting the
                // service type.
                if (carrier != null && (bind.Carrier == null || bind.Carrier.IDCarrier != carrier.IDCarrier))
                {
                    bind.Carrier = carrier;
                    // The old service code belongs to the previous carrier, so it is cleared and
                    // the user must pick again.
                    bind.ServiceType = string.Empty;
                    DataChanged();
                    // After this refill nothing is selected, so the defaults below are read under
                    // a key with an empty service part, such as "M1|geis|", which matches the
                    // cleared ServiceType.
                    fillCarrierServices(carrier);
                    
                    if (carrier.Code.ToLower() == "geis")
                    {
                        fillManipulationUnits();
                        cbManipulationUnits.Visible = true;
                        lblDefaultManipulationUnit.Visible = true;
                    }
                    
                    showDefaultsForCarrierAndServiceType(deliveryMethod, carrier, cbCarrierServices.SelectedItem as CarrierService);
                }
            }
        }

        /// <summary>
        /// Nothing is shown without a method and a carrier, because the attribute key needs both.
        /// </summary>
        private void showDefaultsForCarrierAndServiceType(DeliveryMethod deliveryMethod, ParcelServiceCarrier carrier, CarrierService serviceType)
        {
            if (deliveryMethod == null || carrier == null)
                return;

            string st = string.Empty;
            if (serviceType != null)
                st = serviceType.Code;

            string key = getKeyForMethodCarrierService(deliveryMethod, carrier, st);

            // The lock stops the checkbox and number changes below from writing the values
            // straight back; the checkbox handlers still enable or disable the number fields.
            lockEvents();
            try
            {
                // -1 is the default passed in and means no default weight is stored for this key;
                // the checkbox is then cleared and the field reset to zero.
                decimal defWeight = balikobotService.GetDecimalAttr(string.Concat("UseDefWeight_", key), -1.0M);
                if (defWeight != decimal.MinusOne)
                {
                    chkUseDefaultWeight.Checked = true;
                    numDefaultWeight.Value = defWeight;

                }
                else
                {
                    chkUseDefaultWeight.Checked = false;
                    numDefaultWeight.Value = decimal.Zero;
                }

                // The size is stored as "length x width x height" joined by 'x', e.g.
                // "30.00x20.00x10.50" gives 30, 20 and 10.5; an empty value clears the checkbox
                // and all three fields.
                string defSize = balikobotService.GetAttr(string.Concat("UseDefSize_", key), string.Empty);
                if (!string.IsNullOrEmpty(defSize))
                {
                    // Parts 0 to 2 are read as length, width and height, the order
                    // acceptDefaultSize writes them in.
                    var parts = defSize.Split('x');
                    chkUseDefaultSize.Checked = true;
                    numDefaultLength.Value = (decimal)Quaretix.InShop.Misc.General.StaticFunctions.ConvertToDouble(parts[0]);
                    numDefaultWidth.Value = (decimal)Quaretix.InShop.Misc.General.StaticFunctions.ConvertToDouble(parts[1]);
                    numDefaultHeight.Value = (decimal)Quaretix.InShop.Misc.General.StaticFunctions.ConvertToDouble(parts[2]);
                    
                }
                else
                {
                    chkUseDefaultSize.Checked = false;
                    numDefaultLength.Value = decimal.Zero;
                    numDefaultWidth.Value = decimal.Zero;
                    numDefaultHeight.Value = decimal.Zero;
                 }

                // A stored unit code selects the matching item case-insensitively; an unknown code
                // gives index -1 and clears the selection, and an empty value leaves the combo as
                // it is.
                string defMUType = balikobotService.GetAttr(string.Concat("DefMUType_", key));
                if(!string.IsNullOrEmpty(defMUType))
                {
                    cbManipulationUnits.SelectedIndex = getMUIndexInCombo(defMUType);
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Finds the combo index of the unit whose Code matches ignoring case; non-ManipulationUnit
        /// items are skipped, and -1 means not found.
        /// </summary>
        private int getMUIndexInCombo(string code)
        {
            for (int i = 0; i < cbManipulationUnits.Items.Count; i++)
            {
                var mu = cbManipulationUnits.Items[i] as ManipulationUnit;
                if (mu != null)
                {
                    if (string.Compare(mu.Code, code, true) == 0)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds the attribute suffix shared by the default weight, size and manipulation unit
        /// attributes.
        /// </summary>
        private static string getKeyForMethodCarrierService(DeliveryMethod deliveryMethod, ParcelServiceCarrier carrier, string serviceType)
        {
            string st = string.Empty;
            if (serviceType != null)
                st = serviceType;

            // Joins the method's UniqueID, the carrier code and the service type with '|': method
            // "M1", carrier "geis" and service "10" give "M1|geis|10", and a null or empty service
            // gives "M1|geis|".
            string key = string.Join("|", new string[] { deliveryMethod.UniqueID, carrier.Code, st });
            return key;
        }

        /// <summary>
        /// Unlike the service lists, this asks the server before the disk: cache first, then the
        /// server (whose result is sorted, cached and written to file), and the file only as a
        /// fallback when the server fails.
        /// </summary>
        private ManipulationUnitList getManipulationUnits()
        {
            // Only the "geis" carrier has manipulation units here, so the carrier code is fixed.
            string carrierCode = "geis";
            ManipulationUnitList result = null;

            object data = InstanceInfo.Infrastructure.CacheManager.Get("ManipulationUnitList", carrierCode);

            if (data != null)
            {
                result = data as ManipulationUnitList;
            }

            if (result == null)
            {
                result = getManipulationUnitsFromServer(carrierCode);

                if (result != null)
                {
                    // Sorted by Name using string.CompareTo, so the combo lists the units
                    // alphabetically.
                    result.Sort(delegate(ManipulationUnit item1, ManipulationUnit item2)
                    {
                        return item1.Name.CompareTo(item2.Name);
                    });

                    // vlozime do cache
                    InstanceInfo.Infrastructure.CacheManager.Add("ManipulationUnitList", carrierCode, result);

                    // Each successful server call replaces the file, so the fallback holds the
                    // last list fetched.
                    string fileName = getFileNameForManipulationUnitsXml(carrierCode);
                    if (System.IO.File.Exists(fileName))
                        System.IO.File.Delete(fileName);
                    result.SaveToXml(fileName);
                }
                else
                {
                    // mozna mame ulozeny data na disku
                    string fileName = getFileNameForManipulationUnitsXml(carrierCode);


                    // The fallback file has no age limit, and an empty file counts as unavailable;
                    // data read from it is not put into the cache, so the server is tried again on
                    // the next call.
                    if (System.IO.File.Exists(fileName))
                    {
                        ManipulationUnitList list = new ManipulationUnitList();

                        list.LoadFromXml(fileName);

                        if (list.Count > 0)
                            result = list;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Per-carrier file path under the user's Externals folder, separate from the service-list
        /// files.
        /// </summary>
        private static string getFileNameForManipulationUnitsXml(string carrierCode)
        {
            string fileName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser,
                "Externals", string.Concat("Balikobot_", carrierCode, "_manipulationunits.xml"));

            return fileName;
        }

        /// <summary>
        /// Same proxy and login steps as getCarrierServicesFromServer; any exception returns null.
        /// </summary>
        private ManipulationUnitList getManipulationUnitsFromServer(string carrierCode)
        {
            try
            {
                // Credentials come from a newly created ParcelService instance, not from
                // balikobotService.
                ParcelService ps = new ParcelService(InstanceInfo.Infrastructure.BusinessCore, "BALIKOBOT");

                WebAdmin serviceProxy = new WebAdmin();

                serviceProxy.CookieContainer = new System.Net.CookieContainer();
                serviceProxy.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("webadmin.asmx");
                serviceProxy.Login(InstanceInfo.Infrastructure.ShopInfo.ExchangeUser, InstanceInfo.Infrastructure.ShopInfo.ExchangePassword);

                // An empty service code is passed, so the units requested are not tied to a
                // service type.
                string carrierService = string.Empty;

                global::BalikobotSetting.cz.fennomex.ManipulationUnit[] list = serviceProxy.PARCEL_GetManipulationUnits("BALIKOBOT", carrierCode, carrierService, ps.Username, ps.ApiKey);

                ManipulationUnitList result = new ManipulationUnitList();

                foreach (global::BalikobotSetting.cz.fennomex.ManipulationUnit inst in list)
                {
                    ManipulationUnit mu = new ManipulationUnit();
                    mu.Code = inst.Code;
                    mu.Name = inst.Name;

                    result.Add(mu);
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Manipulation unit kept in the combo and in the XML file; its Code is what gets stored as
        /// the DefMUType_ attribute.
        /// </summary>
        internal class ManipulationUnit
        {
            public string Code;
            public string Name;
            public string Description;

            public void SaveToXml(System.Xml.XmlNode node)
            {
                System.Xml.XmlNode child = node.OwnerDocument.CreateElement("Code");
                child.InnerText = Code;
                node.AppendChild(child);
                child = node.OwnerDocument.CreateElement("Name");
                child.InnerText = Name;
                node.AppendChild(child);
                // Description is written only when it is non-empty; Code and Name are always
                // written.
                if (!string.IsNullOrEmpty(Description))
                {
                    child = node.OwnerDocument.CreateElement("Description");
                    child.InnerText = Description;
                    node.AppendChild(child);
                }
            }

            /// <summary>
            /// Reads the three child values with GetNodeValue, so a file without a Description
            /// element still loads.
            /// </summary>
            public void LoadFromXml(System.Xml.XmlNode node)
            {
                Code = Quaretix.InShop.Misc.General.StaticFunctions.GetNodeValue(node, "Code");
                Name = Quaretix.InShop.Misc.General.StaticFunctions.GetNodeValue(node, "Name");
                Description = Quaretix.InShop.Misc.General.StaticFunctions.GetNodeValue(node, "Description");
            }
        }

        /// <summary>
        /// Clears and refills the unit combo; when no list is available from the cache, server or
        /// file, it stays empty.
        /// </summary>
        private void fillManipulationUnits()
        {
            cbManipulationUnits.BeginUpdate();

            try
            {
                cbManipulationUnits.Items.Clear();

                var list = getManipulationUnits();
                if (list != null)
                    foreach (ManipulationUnit mu in list)
                        cbManipulationUnits.Items.Add(mu);
            }
            finally
            {
                cbManipulationUnits.EndUpdate();
            }
        }

        /// <summary>
        /// List with its own XML format, a root "Units" element holding one "Unit" element per
        /// item.
        /// </summary>
        private class ManipulationUnitList : List<ManipulationUnit>
        {
            /// <summary>
            /// Writes the list to an XML file, one "Unit" element per item in list order.
            /// </summary>
            public void SaveToXml(string fileName)
            {
                // ulozim
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                System.Xml.XmlNode root = doc.CreateElement("Units");
                doc.AppendChild(root);

                foreach (ManipulationUnit su in this)
                {
                    System.Xml.XmlNode unitNode = doc.CreateElement("Unit");
                    su.SaveToXml(unitNode);
                    root.AppendChild(unitNode);
                }

                // Creates the Externals folder on first use so doc.Save does not fail on a missing
                // directory.
                string path = System.IO.Path.GetDirectoryName(fileName);
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);

                doc.Save(fileName);
            }

            /// <summary>
            /// Reads a file written by SaveToXml back into this list.
            /// </summary>
            public void LoadFromXml(string fileName)
            {
                // Clears first, so loading replaces the list instead of appending to it.
                Clear();

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(fileName);

                System.Xml.XmlNodeList nodes = doc.SelectNodes("/Units/Unit");

                foreach (System.Xml.XmlNode node in nodes)
                {
                    ManipulationUnit inst = new ManipulationUnit();
                    inst.LoadFromXml(node);
                    this.Add(inst);
                }
            }
        }
        /// <summary>
        /// Shows the CarrierService Name; items that are plain strings, added when no list could be
        /// loaded, are shown as they are.
        /// </summary>
        private void cbCarrierServices_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is CarrierService)
            {
                CarrierService cs = e.Value as CarrierService;
                e.Value = cs.Name;
            }
        }

        /// <summary>
        /// Writes the active flag to the service and marks the data unsaved, unless settings are
        /// being loaded.
        /// </summary>
        private void chkActive_CheckedChanged(object sender, EventArgs e)
        {
            if (!isEventsLocked())
            {
                balikobotService.Active = chkActive.Checked;
                DataChanged();
            }
        }


        /// <summary>
        /// Stores the chosen service code in the current binding; it needs a selected carrier, a
        /// binding for the selected method and a CarrierService item, otherwise nothing changes.
        /// </summary>
        private void cbCarrierServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLocked())
                return;

            ParcelServiceCarrier carrier = cbCarriers.SelectedItem as ParcelServiceCarrier;
            if (carrier != null)
            {
                ParcelServiceForDeliveryMethod bind = getCurrentBind();
                if (bind != null)
                {
                    CarrierService service = cbCarrierServices.SelectedItem as CarrierService;

                    // A null selection, as left after the list is cleared, does not clear the
                    // stored code.
                    if (service != null)
                    {
                        bind.ServiceType = service.Code;
                        DataChanged();
                    }
                }
            }

            
        }
        /// <summary>
        /// Binding of the delivery method selected in clDeliveries, which is the one the detail
        /// group shows.
        /// </summary>
        private ParcelServiceForDeliveryMethod getCurrentBind()
        {
           DeliveryMethod deliveryMethod = clDeliveries.SelectedItem as DeliveryMethod;
             
           ParcelServiceForDeliveryMethod bind = findParcelServiceForDeliveryMethod(deliveryMethod);
           return bind;
        }


        /// <summary>
        /// Reads e.ListItem, so the unit's Name is shown for each ManipulationUnit item.
        /// </summary>
        private void cbManipulationUnits_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is ManipulationUnit)
            {
                ManipulationUnit su = e.ListItem as ManipulationUnit;
                e.Value = su.Name;
            }

        }

        /// <summary>
        /// Stores the chosen unit code under "DefMUType_" plus the key of the current binding's
        /// method, carrier and service type.
        /// </summary>
        private void cbManipulationUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isEventsLocked())
                return;

            ParcelServiceForDeliveryMethod bind = getCurrentBind();
            if (bind != null)
            {
                ParcelServiceCarrier carrier = bind.Carrier;
                string method = bind.ServiceType;
                string key = getKeyForMethodCarrierService(bind.DeliveryMethod, carrier, method);

                ManipulationUnit mu = cbManipulationUnits.SelectedItem as ManipulationUnit;

                // A cleared selection, for example after pressing Delete, stores null for the
                // attribute.
                if(mu != null)
                    balikobotService.SetMerchantAttr(string.Concat("DefMUType_", key), mu.Code);
                else
                    balikobotService.SetMerchantAttr(string.Concat("DefMUType_", key), null);
                DataChanged();
            }
        }

        /// <summary>
        /// The length, width and height fields are enabled only while the checkbox is checked; this
        /// runs even under the lock, so loaded defaults also set the enabled state.
        /// </summary>
        private void chkUseDefaultSize_CheckedChanged(object sender, EventArgs e)
        {
            bool ischecked = chkUseDefaultSize.Checked;

            numDefaultLength.Enabled = ischecked;
            numDefaultWidth.Enabled = ischecked;
            numDefaultHeight.Enabled = ischecked;

            if (!isEventsLocked())
                acceptDefaultSize();
            
        }

        /// <summary>
        /// Rebuilds the whole size string from the three fields and stores it under "UseDefSize_"
        /// plus the current binding's key; an unchecked box stores an empty string, which
        /// showDefaultsForCarrierAndServiceType reads as "no default size".
        /// </summary>
        private void acceptDefaultSize()
        {
            ParcelServiceForDeliveryMethod bind = getCurrentBind();
            if (bind != null)
            {
                ParcelServiceCarrier carrier = bind.Carrier;
                string method = bind.ServiceType;
                string key = getKeyForMethodCarrierService(bind.DeliveryMethod, carrier, method);

                string size = string.Empty;
                // Each value uses two decimals, so 30, 20 and 10.5 give "30.00x20.00x10.50".
                if (chkUseDefaultSize.Checked)
                {
                    size = numDefaultLength.Value.ToString("F2") + "x" +
                        numDefaultWidth.Value.ToString("F2") + "x" +
                        numDefaultHeight.Value.ToString("F2");
                    // In a culture with a decimal comma "30,00" becomes "30.00", so the stored
                    // value is the same whatever the culture; 'x' is the only separator between
                    // the parts.
                    size = size.Replace(',', '.');
                }


                // The key uses the binding's ServiceType, so a default stored before a service is
                // chosen sits under a key ending in "|".
                balikobotService.SetMerchantAttr(string.Concat("UseDefSize_", key), size);
                DataChanged();
            }
        }

        /// <summary>
        /// Stores the weight under "UseDefWeight_" plus the current binding's key, e.g. 12.5
        /// becomes "12.50"; an unchecked box stores an empty string.
        /// </summary>
        private void acceptDefaultWeight()
        {
            ParcelServiceForDeliveryMethod bind = getCurrentBind();
            if (bind != null)
            {
                ParcelServiceCarrier carrier = bind.Carrier;
                string method = bind.ServiceType;
                string key = getKeyForMethodCarrierService(bind.DeliveryMethod, carrier, method);

                string weight = string.Empty;
                if (chkUseDefaultWeight.Checked)
                {
                    // Comma replaced by a dot so the stored number does not depend on the culture.
                    weight = numDefaultWeight.Value.ToString("F2").Replace(',', '.');

                }

                balikobotService.SetMerchantAttr(string.Concat("UseDefWeight_", key), weight);
                DataChanged();
            }
        }

        /// <summary>
        /// Any change of one dimension rewrites the whole size attribute.
        /// </summary>
        private void numDefaultLength_ValueChanged(object sender, EventArgs e)
        {
            if (!isEventsLocked())
                acceptDefaultSize();
        }

        private void numDefaultWidth_ValueChanged(object sender, EventArgs e)
        {
            if (isEventsLocked())
                return;

            acceptDefaultSize();
        }

        private void numDefaultHeight_ValueChanged(object sender, EventArgs e)
        {
            if (isEventsLocked())
                return;
            acceptDefaultSize();
        }

        /// <summary>
        /// The weight field is enabled only while the box is checked; storing is skipped while
        /// loading.
        /// </summary>
        private void chkUseDefaultWeight_CheckedChanged(object sender, EventArgs e)
        {
            bool ischecked = chkUseDefaultWeight.Checked;

            numDefaultWeight.Enabled = ischecked;

            if (!isEventsLocked())
                acceptDefaultWeight();
        }

        private void numDefaultWeight_ValueChanged(object sender, EventArgs e)
        {
            if (isEventsLocked())
                return;

            acceptDefaultWeight();
        }

        /// <summary>
        /// Delete clears the selection, and cbManipulationUnits_SelectedIndexChanged then stores
        /// null for the default unit.
        /// </summary>
        private void cbManipulationUnits_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Delete)
                cbManipulationUnits.SelectedIndex = -1;
        }

        private void cbManipulationUnits_KeyPress(object sender, KeyPressEventArgs e)
        {
           
        }

        /// <summary>
        /// Stores the order-comment option as "1" or "0" under "AlwaysUseOrderComment", the
        /// attribute LoadSetting reads as a boolean that defaults to false.
        /// </summary>
        private void chkOrderCommentToParcelComment_CheckedChanged(object sender, EventArgs e)
        {
            if (!isEventsLocked())
            {
                string val = "0";
                if (chkOrderCommentToParcelComment.Checked)
                    val = "1";
                balikobotService.SetMerchantAttr("AlwaysUseOrderComment", val);
                DataChanged();
            }
        }

    }
}
