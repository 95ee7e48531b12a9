/*
 * Edits two lists on the settings control: temporary product reservation settings in
 * dgProductReservations and order states in dgOrderStates. Reservation rows match
 * TempProductReservationsSettings position by position, and each row's Tag holds its setting, so
 * adds, moves and removes change the grid and the list at the same index. Order-state rows are
 * built from the built-in EnumOrderState values plus the custom mappings in _orderStates; each
 * row's Tag holds an OrderStateInfo with its name, mail flag, color and user texts. layoutModule
 * and _orderStates are created lazily in showOrderStates and must exist before the row-building
 * and editing helpers run, while _mailSetting is loaded once and reused for every mail-flag write.
 * Most edits end in RaiseDataChanged, and order-state edits also set _orderStatesChanged through
 * RaiseOrderStatesChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using System.Resources;

///
using Quaretix.InShop.Common.ProgressMonitorWnd;
using Quaretix.InShop.Common.ClientSideBase.Dialogs;
using Quaretix.InShop.SharedUtils.Misc;
using Quaretix.Util;
using Quaretix.InShop.SharedUtils;
using System.Configuration.Provider;
using Quaretix.InShop.SharedUtils.Synchronization;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Common;
using Quaretix.InShop.SQLInstaller;
using Quaretix.InShop.SharedUtils.Skins;
using Quaretix.InShop.Common.ClientSideBase;
using Quaretix.InShop.SharedUtils.Project;
using Quaretix.InShop.SharedUtils.AttachmentScanner;
using global::Settings.SharedSource.SettingsInterfaces;
using Quaretix.InShop.Common.Utils;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Settings.SettingsControls.EnumEditors;
using Quaretix.InShop.BusinessLayer;
using Module.InShopSettings;
using Quaretix.InShop.BusinessLayer.ExternalModules;
using Quaretix.InShop.Designer.GUI.Skins;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.BusinessLayer.AppSettings;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer.AppSettings.UserSettingsControls;
using Quaretix.InShop.BusinessLayer.TempProductReservations;
using Quaretix.InShop.Common.ClientSideBase.Modules;
using DynSqlInterface;
using Quaretix.InShop.BusinessLayer.Products.ProductListFilterManager;
using Quaretix.InShop.Common.ClientSideBase.Dialogs.PickList;
using System.Linq;
using Quaretix.InShop.BusinessLayer.AppSettings.SettingsControls.EnumEditors;
using StandardHTMLDialog = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog;
using PanelWithBorder = Quaretix.InShop.Common.ClientSideBase.Controls.PanelWithBorder;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class GlobalSetSectionSettings : UserControl, ISettingsInterface, IReportsChanges
    {
        /// <summary>
        /// Edits an existing reservation setting in a dialog and, on OK, writes the result back
        /// into the same setting object, refreshes its grid row and moves the row if the edit
        /// changed where the setting belongs in the sorted list. rowIndex is the grid row being
        /// edited; the list position is looked up separately with IndexOf.
        /// </summary>
        private void editReservationsSetting(int rowIndex, TempProductReservationsSetting setting)
        {
            FormTempReservationSetting frm = new FormTempReservationSetting();
            frm.Setting = setting;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                TempProductReservationsSettings settings = InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings;
                bool isChangeValid = true;

                if (isChangeValid)
                {
                    // Copying into the existing object keeps the row's Tag and the list entry
                    // pointing at the same, now updated, setting.
                    frm.Setting.CopyTo(setting);
                    object[] rowValues = getDataGridViewRowForReservationSetting(setting);
                    updateReservationsGridRow(rowIndex, rowValues);

                    // index is where the setting sits now, and newIndex is where
                    // FindIndexForNewSetting says it should go given its edited values. Grid rows
                    // and list entries are kept at equal indexes, so the same numbers are used for
                    // both.
                    int index = settings.IndexOf(setting);
                    int newIndex = settings.FindIndexForNewSetting(setting);
                    if (newIndex != index)
                    {
                        // The existing row object is moved rather than rebuilt, so its Tag and
                        // cell values travel with it.
                        DataGridViewRow oldRow = dgProductReservations.Rows[index];
                        dgProductReservations.Rows.RemoveAt(index);
                        // Moving up: removing at index does not shift the positions before it, so
                        // newIndex can be used as it is.
                        if (newIndex < index)
                        {
                            dgProductReservations.Rows.Insert(newIndex, oldRow);
                            settings.RemoveAt(index);
                            settings.Insert(newIndex, setting);
                        }
                        else
                        {
                            // Moving down: removing the setting first shifts every later position
                            // down by one, so the target is reduced by one. Example: index 1,
                            // newIndex 4, and after removal the setting goes to slot 3.
                            settings.Remove(setting);
                            newIndex--;
                            settings.Insert(newIndex, setting);
                            dgProductReservations.Rows.Insert(newIndex, oldRow);
                        }
                        // Keeps the moved row selected at its new position.
                        dgProductReservations.CurrentCell = dgProductReservations.Rows[newIndex].Cells[0];
                    }

                    RaiseDataChanged();
                }
            }
        }

        /// <summary>
        /// Copies the values of rowValues into the cells at the same positions, except the last
        /// value, which the loop bound stops short of.
        /// </summary>
        private void updateReservationsGridRow(int rowIndex, object[] rowValues)
        {
            DataGridViewRow dgRow = dgProductReservations.Rows[rowIndex];
            for (int i = 0; i < rowValues.Length - 1 ; i++)
            {
                dgRow.Cells[i].Value = rowValues[i];
            }
        }

        /// <summary>
        /// Adds a new reservation setting from the dialog, unless one already exists for the same
        /// customers and products, in which case an error dialog is shown and nothing changes. The
        /// new setting goes into the list and the grid at the sorted position from
        /// FindIndexForNewSetting.
        /// </summary>
        private void tsBtnAddReservationsSetting_Click(object sender, EventArgs e)
        {
            FormTempReservationSetting frm = new FormTempReservationSetting();
            frm.Setting = new TempProductReservationsSetting();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                TempProductReservationsSettings settings = InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings;
                TempProductReservationsSetting oldSetting = settings.FindForCustomersAndProducts(frm.Setting);
                if (oldSetting != null)
                {
                    string caption = getText("captionReservationsSettingAlreadyExists");
                    string betText = getText("msgReservationsSettingAlreadyExists");
                    StandardHTMLDialog.Show(caption, betText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    object[] rowValues = getDataGridViewRowForReservationSetting(frm.Setting);

                    int index = settings.FindIndexForNewSetting(frm.Setting);
                    // An index at or past the end means the setting sorts last, so it is appended.
                    // This relies on the grid having one row per setting, so the appended row ends
                    // up at index, which is then used to tag and select it.
                    if (index >= settings.Count)
                    {
                        int rowIndex = dgProductReservations.Rows.Add(rowValues);
                        settings.Add(frm.Setting);
                    }
                    else
                    {
                        dgProductReservations.Rows.Insert(index, rowValues);
                        settings.Insert(index, frm.Setting);
                    }
                    // The Tag is what the remove, enable and current-cell handlers read back to
                    // find the setting for a row.
                    DataGridViewRow newRow = dgProductReservations.Rows[index];
                    newRow.Tag = frm.Setting;
                    dgProductReservations.CurrentCell = dgProductReservations.Rows[index].Cells[0];

                    RaiseDataChanged();
                }
            }
        }

        /// <summary>
        /// Removes the setting of the row holding the first selected cell after a Yes/No
        /// confirmation. Rows whose Tag is not a TempProductReservationsSetting are ignored.
        /// </summary>
        private void tsBtnRemoveReservationsSetting_Click(object sender, EventArgs e)
        {
            if (dgProductReservations.SelectedCells.Count > 0)
            {
                int index = dgProductReservations.SelectedCells[0].RowIndex;
                TempProductReservationsSetting setting = dgProductReservations.Rows[index].Tag as TempProductReservationsSetting;
                if (setting != null)
                {
                    string caption = getText("captionRemoveReservationsSetting");
                    string betText = getText("queryRemoveReservationsSetting");
                    string appliesForCustomers = getForCustomerLabel(setting.ForCustomersOnly, setting.ForAccountGroupsOnly);
                    string appliesForProducts = getForProductsLabel(setting.ForProducts);
                    // The query text takes the customer label as {0} and the product label as {1}.
                    betText = string.Format(betText, appliesForCustomers, appliesForProducts);
                    DialogResult res = StandardHTMLDialog.Show(caption, betText, MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        // The grid row and the list entry are removed together so their indexes
                        // stay aligned.
                        dgProductReservations.Rows.RemoveAt(index);
                        InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings.Remove(setting);

                        RaiseDataChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the remove button on or off for the current reservation row. A non-built-in
        /// setting enables it. Otherwise it is still enabled when the list has more than one
        /// setting and at least one of them is built-in. Example: three settings, one built-in,
        /// current row built-in, and the button is enabled.
        /// </summary>
        private void dgProductReservations_CurrentCellChanged(object sender, EventArgs e)
        {
            bool enableForCurrent = false;
            if (dgProductReservations.CurrentRow != null)
            {
                TempProductReservationsSetting dataSetting = dgProductReservations.CurrentRow.Tag as TempProductReservationsSetting;
                if (dataSetting != null)
                {
                    enableForCurrent = !dataSetting.BuiltIn;
                }
            }

            if (!enableForCurrent && InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings.Count > 1)
            {
                int customBuiltIn = InstanceInfo.Infrastructure.BusinessCore.TempProductReservationsSettings.Count(item => item.BuiltIn);
                if (customBuiltIn > 0)
                    enableForCurrent = true;
            }
            tsBtnRemoveReservations.Enabled = enableForCurrent;
        }

        /// <summary>
        /// Orders two reservation settings for sorting. Customer specificity is compared first and
        /// product specificity only on a tie, and the more specific setting sorts first with -1.
        /// Returns 0 when neither is more specific in either respect.
        /// </summary>
        private static int compareReservationsSetting(TempProductReservationsSetting s1,
            TempProductReservationsSetting s2)
        {
            if (s1.IsMoreSpecificForCustomersThan(s2))
                return -1;
            if (s2.IsMoreSpecificForCustomersThan(s1))
                return 1;

            if (s1.IsMoreSpecificForProductsThan(s2))
                return -1;
            if (s2.IsMoreSpecificForProductsThan(s1))
                return 1;
            return 0;
        }

        /// <summary>
        /// Column 0 holds the enabled flag. After a cell there is validated, the flag is copied
        /// into the row's setting, and the data-changed event is raised only when the value
        /// actually differs.
        /// </summary>
        private void dgProductReservations_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                TempProductReservationsSetting setting = dgProductReservations.Rows[e.RowIndex].Tag as TempProductReservationsSetting;
                DataGridViewCell cell = dgProductReservations.Rows[e.RowIndex].Cells[0];
                // Convert.ToBoolean on a null cell value gives false.
                bool newEnabled = Convert.ToBoolean(cell.Value);
                if (setting.Enabled != newEnabled)
                {
                    setting.Enabled = newEnabled;

                    RaiseDataChanged();
                }
            }
        }
        private void showOrderStates()
        {
            // Without an explicit state, AcceptedByWarehouse (new order) is the row selected after the grid is
            // filled.
            showOrderStates((short)EnumOrderState.AcceptedByWarehouse);
        }

        /// <summary>
        /// Rebuilds the order-state grid from scratch and makes the row whose state equals
        /// selectState current. If no row matches, the grid's own default current cell remains.
        /// </summary>
        private void showOrderStates(short selectState)
        {
            // Created on first use because createOrderStateInfo, getSendMailInfo and the editor
            // form all read user texts and tags through layoutModule.
            if (layoutModule == null)
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, 
                    InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, 
                    InstanceInfo.Infrastructure.BusinessCore);

            // Mappings are loaded once and then kept; later adds and renames change this same
            // instance.
            if (_orderStates == null)
            {
                _orderStates = new OrderStateMappings(InstanceInfo.Infrastructure.BusinessCore);
                _orderStates.Load(true);
            }

            List<OrderStateInfo> orderStateList = fillOrderStateList();
            // Clearing drops the earlier row Tags, and each new row gets an OrderStateInfo freshly
            // built by createOrderStateInfo.
            dgOrderStates.Rows.Clear();
            for (int i = 0; i < orderStateList.Count; i++)
            {
                int newRowIndex = dgOrderStates.Rows.Add();
                DataGridViewRow newRow = dgOrderStates.Rows[newRowIndex];
                showOrderState(orderStateList[i], newRow);
                if (orderStateList[i].state == selectState)
                {
                    dgOrderStates.CurrentCell = newRow.Cells[0];
                }
            }
        }

        /// <summary>
        /// Создает упорядоченный список элементов для показа в таблице статусов. Все предопределенные # все пользовательские
        /// Упорядочивает по кодам
        /// </summary>
        private List<OrderStateInfo> fillOrderStateList()
        {
            // Every built-in enum value is listed, even when no mapping exists for it; custom
            // states come only from _orderStates. OrderStateComparer decides the final order.
            List<OrderStateInfo> data = new List<OrderStateInfo>();
            EnumOrderState[] builtInValues = (EnumOrderState[])Enum.GetValues(typeof(EnumOrderState));
            for (int i = 0; i < builtInValues.Length; i++)
            {
                short state = (short)builtInValues[i];
                OrderStateInfo info = createOrderStateInfo(state);
                data.Add(info);
            }

            for (int i = 0; i < _orderStates.Count; i++)
            {
                OrderStateMapping item = _orderStates[i];
                short state = item.State;
                OrderStateInfo info = createOrderStateInfo(state);
                data.Add(info);
            }

            data.Sort(new OrderStateComparer());
            return data;
        }

        /// <summary>
        /// Builds the display data for one state code. Codes from 1 up to the largest
        /// EnumOrderState value are built-in and map directly to the enum. Any other code is
        /// custom, and its builtInState is the inner state stored in the mapping, which decides the
        /// default name, mail fallback and default color.
        /// </summary>
        private OrderStateInfo createOrderStateInfo(short state)
        {
            OrderStateInfo info = new OrderStateInfo();
            info.state = state;
            // Enum.GetValues returns the values sorted, so Last() is the largest built-in code.
            // The same range test appears in isBuiltInState and getDefaultStateName.
            short maxBuiltInState = (short)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().Last();
            if (state > 0 && state <= maxBuiltInState)
            {
                info.IsBuiltIn = true;
                info.builtInState = (EnumOrderState)state;
            }
            else
            {
                info.IsBuiltIn = false;
                short inner = _orderStates.GetInnerState(state);
                info.builtInState = (EnumOrderState)inner;
            }
            info.CustomName = _orderStates.GetStateName(state);
            info.DefaultName = getDefaultStateName(state);
            info.SendMailInfo = getSendMailInfo(state);

            // The shop and mail texts are loaded by their identifiers and may be null when none
            // exist yet; editOrderState creates them on demand.
            string identifier = OrderStateInfo.getOrderStateTextIdentifier(state);
            info.TextInShop = layoutModule.GetUserText(identifier);

            identifier = OrderStateInfo.getOrderStateMailTextIdentifier(state);
            info.TextInMail = layoutModule.GetUserText(identifier);
            // A saved color is stored under the key ColorName_ followed by the state code, the
            // same key the color-picker click writes.
            info.ColorName = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(null, "OrderStateColors",
                "ColorName_" + info.state.ToString()) as string;
            if (string.IsNullOrEmpty(info.ColorName))
            {
                //barva neni nastavena. Zjistim defaultni barvu
                ColorElement? element = getDefaultColorElement(info.builtInState);
                // A custom state whose inner state has no color element, for example an inner
                // state of -1, is left with no color name and a default Color.
                if (element != null)
                {
                    System.Drawing.Color color = ThemeColorManager.GetColorElementData(element.Value).FirstColor;
                    info.ColorName = System.Drawing.ColorTranslator.ToHtml(color);
                    info.Color = color;
                }
            }
            else
            {
                info.Color = ColorTranslator.FromHtml(info.ColorName);
            }
            return info;
        }

        /// <summary>
        /// Maps a built-in state to the theme element used as its default row color. Several states
        /// share one element, such as Completed for both CompletelyExecuted and
        /// SuccessfullyDelivered. Any value outside the switch gives null.
        /// </summary>
        private ColorElement? getDefaultColorElement(EnumOrderState enumOrderState)
        {
            switch (enumOrderState)
            {
                case EnumOrderState.AcceptedByDealer: return ColorElement.PendingOrders;
                case EnumOrderState.CompletelyExecuted: return ColorElement.Completed;
                case EnumOrderState.Canceled: return ColorElement.OrderCanceled;
                case EnumOrderState.AcceptedByWarehouse: return ColorElement.New;
                case EnumOrderState.Executing: return ColorElement.Processing;
                case EnumOrderState.PartialyExecuted: return ColorElement.PartiallyExecuted;
                case EnumOrderState.Shipped: return ColorElement.Shipped;
                case EnumOrderState.Dropped: return ColorElement.PhoneCall;
                case EnumOrderState.Reaction: return ColorElement.Unknown;
                case EnumOrderState.SuccessfullyDelivered: return ColorElement.Completed;
                case EnumOrderState.Undelivered: return ColorElement.Unknown;
                case EnumOrderState.ReturnedInTrialPeriod: return ColorElement.Unknown;
                case EnumOrderState.ReturnedAsComplaint: return ColorElement.Unknown;
            }
            return null;
        }

        /// <summary>
        /// Builds fresh display data for the code and fills the row from it.
        /// </summary>
        private void showOrderState(short state, DataGridViewRow row)
        {
            OrderStateInfo info = createOrderStateInfo(state);
            showOrderState(info, row);
        }

        /// <summary>
        /// Stores the info as the row's Tag, which the click, edit, save and current-cell handlers
        /// read back. Column 0 shows the custom name when one is set and the default name
        /// otherwise, and column 1 shows the mail flag.
        /// </summary>
        private void showOrderState(OrderStateInfo info, DataGridViewRow row)
        {
            row.Tag = info;
            if (!String.IsNullOrEmpty(info.CustomName))
                row.Cells[0].Value = info.CustomName;
            else
                row.Cells[0].Value = info.DefaultName;

            row.Cells[1].Value = info.SendMailInfo;
        }

        private void acceptOrderStates()
        {
        }

        /// <summary>
        /// True only for codes from 1 to the largest EnumOrderState value; 0, negatives and higher
        /// codes count as custom.
        /// </summary>
        private bool isBuiltInState(short state)
        {
            short maxBuiltInState = (short)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().Last();
            return state > 0 && state <= maxBuiltInState;
        }

        /// <summary>
        /// Resolves the default display name of a state. A built-in state tries the language string
        /// OrderState.&lt;enum name&gt;, then GetKnownOrderStatusText, then the bare enum name. A
        /// custom state recurses on its inner state, so it shows its base state's default name. A
        /// custom state without an inner state, which GetInnerState reports as -1, tries
        /// OrderState.UNKNOWN and falls back to UNKNOWN.
        /// </summary>
        private string getDefaultStateName(short state)
        {
            string result = string.Empty;
            string identifier = string.Empty;
            short maxBuiltInState = (short)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().Last();
            if (state > 0 && state <= maxBuiltInState)
            {
                //skutecne uvnitr
                EnumOrderState enumOrderState = (EnumOrderState)state;
                result = result + enumOrderState.ToString();
                identifier = GetKnownOrderStatusText(enumOrderState);
            }
            else
            {
                short innerState = _orderStates.GetInnerState(state);
                if (innerState != -1)
                    return getDefaultStateName(innerState);
                else
                    result = result + "UNKNOWN";
            }

            // The language lookup wins when it returns text; an empty result falls through to the
            // next source.
            string rv = InstanceInfo.Infrastructure.LanguageManager.GetString("OrderState." + result);
            if (string.IsNullOrEmpty(rv))
            {
                rv = identifier;
            }

            if (string.IsNullOrEmpty(rv))
                rv = result;

            return rv;
        }

        /// <summary>
        /// Returns the localized description of a built-in state. The first nine states use numeric
        /// language resources, the last four use string keys built from the enum name, and any
        /// other value uses the fallback resource.
        /// </summary>
        private string GetKnownOrderStatusText(EnumOrderState state)
        {
            switch (state)
            {
                case EnumOrderState.AcceptedByDealer:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1317); //přijatá objednávka
                case EnumOrderState.Canceled:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1318); //zrušená objednávka
                case EnumOrderState.CompletelyExecuted:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1319); //vyřízená objednávka
                case EnumOrderState.AcceptedByWarehouse:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1320); //nová objednávka
                case EnumOrderState.PartialyExecuted:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1321); //částečně vyřízená objednávka
                case EnumOrderState.Executing:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1322); //objednávka je zpracovávána
                case EnumOrderState.Shipped:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1323); //objednávka je expedována
                case EnumOrderState.Dropped:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1324); //objednávku nelze vyřídit
                case EnumOrderState.Reaction:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1958); //objednávka vyžaduje reakci
                case EnumOrderState.SuccessfullyDelivered:
                case EnumOrderState.Undelivered:
                case EnumOrderState.ReturnedInTrialPeriod:
                case EnumOrderState.ReturnedAsComplaint:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString("OrdersCodebook.OrderState." + state.ToString());
            }
            return InstanceInfo.Infrastructure.LanguageManager.GetString(1364);

        }

        /// <summary>
        /// Reads whether a customer mail is sent on change to this state, from the property named
        /// by getMailConfigName on the MailChangeOrderStateToCustomer tag. A missing tag gives
        /// false. A missing property on a code above 100 falls back to the flag of the mapping's
        /// inner state, so a custom state without its own option inherits its base state's setting.
        /// </summary>
        private bool getSendMailInfo(short state)
        {
            string mailOptName = getMailConfigName(state);
            // An empty config name means the state has no mail option, as for AcceptedByWarehouse, and
            // the result is false.
            if (!string.IsNullOrEmpty(mailOptName))
            {
                Tag tagSend = layoutModule.GetTag("MailChangeOrderStateToCustomer");
                bool rv = false;
                if (tagSend != null)
                {
                    TagProperties tp = tagSend.GetTagProperty(mailOptName);
                    if (tp != null)
                        rv = (bool)tp.GetTagPropertyValue();
                    else
                    {
                        //tag property neni definovana. Asi je to novy identifikator. 
                        //Zjistim, zda se nejedna o uzivatelsky typ a pokusim se ziskat hodnotu praveho o tento typ
                        if (state > 100)
                        {
                            short innerState = _orderStates.GetInnerState(state);
                            rv = getSendMailInfo(innerState);
                        }
                        
                    }
                }

                return rv;

            }
            return false;//Неопределенное состояние. Вернем false
        }

        /// <summary>
        /// Writes the mail flag of a state into the cached tag group. Codes with no option name,
        /// such as AcceptedByWarehouse, are skipped. A missing MailChangeOrderStateToCustomer tag
        /// throws.
        /// </summary>
        private void setSendMailInfo(short state, bool value)
        {
            // Created here as well because this can run before showOrderStates has created it.
            if (layoutModule == null)
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                    InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager,
                    InstanceInfo.Infrastructure.BusinessCore);

            string mailOptName = getMailConfigName(state);
            if (!string.IsNullOrEmpty(mailOptName))
            {
                // Loaded and prepared for update only once; later calls change the same object, so
                // all flag edits accumulate in it.
                if (_mailSetting == null)
                {
                    _mailSetting = layoutModule.GetTagGroups("E3B725FC-3476-4C6D-B6AB-17559C01321C");
                    _mailSetting.PrepareForUpdate();
                }
                Tag tagSend = _mailSetting.Tags.FindTag("MailChangeOrderStateToCustomer");
                if (tagSend != null)
                    tagSend.SetTagValue(mailOptName, value, true);
                else
                    throw new Exception("Tag MailChangeOrderStateToCustomer not found");
            }
        }

        /// <summary>
        /// Gives the tag property name holding a state's mail flag. Built-in states have fixed
        /// names, AcceptedByWarehouse and any built-in value not in the switch get an empty name,
        /// and a custom code gets a name with the code appended, such as
        /// SendMailToCustomer_OrderCustomState-101 for code 101. These names are used as keys in
        /// the tag, so their spelling has to match the stored property names.
        /// </summary>
        private string getMailConfigName(short state)
        {
            if (isBuiltInState(state))
            {

                //skutecne uvnitr mohou byt knowns
                switch ((EnumOrderState)state)
                {
                    case EnumOrderState.AcceptedByDealer:
                        return "SendMailToCustomer_AcceptedOrder";
                    case EnumOrderState.AcceptedByWarehouse:
                        return string.Empty;
                    case EnumOrderState.Canceled:
                        return "SendMailToCustomer_CancelOrder";
                    case EnumOrderState.Executing:
                        return "SendMailToCustomer_ProcessingOrder";
                    case EnumOrderState.PartialyExecuted:
                        return "SendMailToCustomer_PartiallyExecutedOrder";
                    case EnumOrderState.CompletelyExecuted:
                        return "SendMailToCustomer_ExecutedOrder";
                    case EnumOrderState.Reaction:
                        return "SendMailToCustomer_ReactionOrder";
                    case EnumOrderState.Shipped:
                        return "SendMailToCustom_ShippedOrder";
                    case EnumOrderState.Dropped:
                        return "SendMailToCustomer_UnExecutebaleOrder";
                    case EnumOrderState.SuccessfullyDelivered:
                        return "SendMailToCustom_SuccessfullyDeliveredOrder";
                    case EnumOrderState.Undelivered:
                        return "SendMailToCustomer_UndeliveredOrder";
                    case EnumOrderState.ReturnedInTrialPeriod:
                        return "SendMailToCustomer_ReturnedInTrialPeriodOrder";
                    case EnumOrderState.ReturnedAsComplaint:
                        return "SendMailToCustomer_ReturnedAsComplaintOrder";
                    default:
                        return string.Empty;
                }
            }
            //Uzivatelsky typ
            return "SendMailToCustomer_OrderCustomState-" + state.ToString();
        }

        /// <summary>
        /// Handles button clicks in the order-state grid: column 3 opens the state editor and
        /// column 2 opens a color picker. Clicks on the header row, index -1, are ignored.
        /// </summary>
        private void dgOrderStates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3 && e.RowIndex >= 0)
            {
                //Zpracovani stisku tlacka pro upravu popisu
                if (dgOrderStates.Rows[e.RowIndex].Tag is OrderStateInfo)
                {
                    OrderStateInfo info = dgOrderStates.Rows[e.RowIndex].Tag as OrderStateInfo;
                    editOrderState(e.RowIndex, info);
                }
            }
            else if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                //zmena barvy
                if (dgOrderStates.Rows[e.RowIndex].Tag is OrderStateInfo)
                {
                    OrderStateInfo info = dgOrderStates.Rows[e.RowIndex].Tag as OrderStateInfo;
                    ColorDialog colorDialog = new ColorDialog();
                    if (!string.IsNullOrEmpty(info.ColorName))
                    {//nastav aktualni barvu jako preddefinovanou pro dialog
                        colorDialog.Color = ColorTranslator.FromHtml(info.ColorName);
                    }
                    if (colorDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Colors are compared in HTML form, so picking the same color again saves
                        // nothing and sends no notification.
                        string newColor = ColorTranslator.ToHtml(colorDialog.Color);
                        if (info.ColorName != newColor)
                        {
                            info.ColorName = newColor;
                            info.Color = colorDialog.Color;
                            // The color is stored right away under the per-state key that
                            // createOrderStateInfo reads, and the cell is repainted. This path
                            // does not raise the data-changed event.
                            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, "OrderStateColors",
                                "ColorName_" + info.state.ToString(), info.ColorName);
                            dgOrderStates.InvalidateCell(e.ColumnIndex, e.RowIndex);
                            InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"), false, "OrderStateColorChanged");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the editor for an existing state and, on OK, saves the name change to the
        /// mappings, writes the mail flag, copies the edited values into the row's info and
        /// refreshes the row.
        /// </summary>
        private void editOrderState(int rowIndex, OrderStateInfo stateInfo)
        {
            FormEditOrderState frm = new FormEditOrderState();
            // Missing texts are created with the identifiers for this state so the editor always
            // has objects to edit and SaveOrderStatesTexts can save them later.
            if (stateInfo.TextInShop == null)
            {
                stateInfo.TextInShop = new UserText(InstanceInfo.Infrastructure.BusinessCore);
                stateInfo.TextInShop.UserTextIdentifier = OrderStateInfo.getOrderStateTextIdentifier(stateInfo.state);
            }
            if (stateInfo.TextInMail == null)
            {
                stateInfo.TextInMail = new UserText(InstanceInfo.Infrastructure.BusinessCore);
                stateInfo.TextInMail.UserTextIdentifier = OrderStateInfo.getOrderStateMailTextIdentifier(stateInfo.state);
            }

            frm.StateInfo = stateInfo;
            frm.LayoutModule = layoutModule;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The name comparison has to come before CopyTo, which would overwrite
                // stateInfo.CustomName with the edited value.
                if (frm.StateInfo.CustomName != stateInfo.CustomName)
                        _orderStates.SetStateName(stateInfo.state, frm.StateInfo.CustomName);
                setSendMailInfo(stateInfo.state, frm.StateInfo.SendMailInfo);
                frm.StateInfo.CopyTo(stateInfo);
                // Mirrors showOrderState: an empty custom name shows the default name.
                string customName = stateInfo.CustomName;
                if (string.IsNullOrEmpty(customName))
                    customName = stateInfo.DefaultName;
                dgOrderStates.Rows[rowIndex].Cells[0].Value = customName;
                dgOrderStates.Rows[rowIndex].Cells[1].Value = stateInfo.SendMailInfo;
                dgOrderStates.InvalidateRow(rowIndex);
                OptionsChanged(this, EventArgs.Empty);
                RaiseOrderStatesChanged();
            }
        }

        /// <summary>
        /// Saves the shop and mail texts of every order-state row, including texts created by the
        /// editors, by preparing each for update and then saving it. Nothing is saved when the
        /// control is read-only.
        /// </summary>
        private void SaveOrderStatesTexts()
        {
            if (ReadOnly )
                return;
            for (int i = 0; i < dgOrderStates.Rows.Count; i++)
            {
                if (dgOrderStates.Rows[i].Tag is OrderStateInfo)
                {
                    OrderStateInfo item = dgOrderStates.Rows[i].Tag as OrderStateInfo;
                    if (item.TextInMail != null)
                    {
                        item.TextInMail.PrepareForUpdate();
                        item.TextInMail.Save();
                    }
                    if (item.TextInShop != null)
                    {
                        item.TextInShop.PrepareForUpdate();
                        item.TextInShop.Save();
                    }

                }

            }
        }

        /// <summary>
        /// Only custom states can be deleted, so the delete button is enabled only when the current
        /// row holds a non-built-in state.
        /// </summary>
        private void dgOrderStates_CurrentCellChanged(object sender, EventArgs e)
        {
            bool enableForCurrent = false;
            if (dgOrderStates.CurrentRow != null)
            {
                OrderStateInfo dataState = dgOrderStates.CurrentRow.Tag as OrderStateInfo;
                if (dataState != null)
                {
                    enableForCurrent = !dataState.IsBuiltIn;
                }
            }
            tsBtnDeleteOrderState.Enabled = enableForCurrent;

        }

        private void tsBtnAddOrderState_Click(object sender, EventArgs e)
        {
            addNewOrderState();
        }

        /// <summary>
        /// Returns null when there is no current row or its Tag is not an OrderStateInfo.
        /// </summary>
        private OrderStateInfo getCurrentOrderState()
        {
            if (dgOrderStates.CurrentRow != null)
            {
                OrderStateInfo rv = dgOrderStates.CurrentRow.Tag as OrderStateInfo;
                return rv;
            }
            return null;

        }
        /// <summary>
        /// Creates a new custom state with a code from getNewState and opens the editor in add
        /// mode. When a row is current, the new state is prefilled from it: its inner state is the
        /// current row's code when that row is built-in, or the current row's own inner state
        /// otherwise, and the mail flag and custom name are copied too.
        /// </summary>
        private void addNewOrderState()
        {
            OrderStateInfo curState = getCurrentOrderState();
            OrderStateInfo newState = new OrderStateInfo();
            newState.state = _orderStates.getNewState();

            //Vytvorim userTexty
            newState.TextInMail = new UserText(InstanceInfo.Infrastructure.BusinessCore);
            newState.TextInMail.UserTextIdentifier =  OrderStateInfo.getOrderStateMailTextIdentifier(newState.state);
            newState.TextInShop = new UserText(InstanceInfo.Infrastructure.BusinessCore);
            newState.TextInShop.UserTextIdentifier = OrderStateInfo.getOrderStateTextIdentifier(newState.state);

            if (curState != null)
            {//vse predvyplnime podle aktualniho radku. Tak je to nejrozumnejsi
                if (curState.IsBuiltIn)
                    newState.builtInState = (EnumOrderState)curState.state;  //kod vyplnime predefinovany, ale cele to lze zmenit v editoru
                else
                    newState.builtInState = curState.builtInState;
                newState.SendMailInfo = curState.SendMailInfo;
                newState.CustomName = curState.CustomName;
            }

            FormEditOrderState frm = new FormEditOrderState();
            frm.LayoutModule = layoutModule;
            frm.Mode = EditorModes.Add;
            frm.StateInfo = newState;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // On OK the mapping is registered with the code and its inner state, named and
                // given its mail flag, and then the grid is rebuilt with the new code selected.
                OrderStateInfo add = new OrderStateInfo();
                frm.StateInfo.CopyTo(add);
                _orderStates.Add(add.state, (short)add.builtInState);
                _orderStates.SetStateName(add.state, add.CustomName);
                setSendMailInfo(add.state, add.SendMailInfo);
                showOrderStates(add.state);
                RaiseOrderStatesChanged();
            }
        }

        /// <summary>
        /// Marks the order states as changed before raising the general data-changed notification;
        /// the flag is set even when events are disabled.
        /// </summary>
        void RaiseOrderStatesChanged()
        {
            _orderStatesChanged = true;
            RaiseDataChanged();
        }

        /// <summary>
        /// Does nothing while enableEvents is false, so neither the dataChanged flag nor
        /// DataChangedEvent is affected then.
        /// </summary>
        void RaiseDataChanged()
        {
            if (enableEvents)
            {
                dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(this);
            }
        }
    }
}
