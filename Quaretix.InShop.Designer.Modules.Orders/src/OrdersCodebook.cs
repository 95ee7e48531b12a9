using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// The order list: all orders (or those of Account), narrowed by the date filter to the period they were
    /// created in; an order opens in OrdersCodebookEdit. Changing orders needs MANAGER.ORDERS.CHANGE.
    /// </summary>
    public class OrdersCodebook : BaseCodebook
    {
        internal static readonly Type CLIENT_USER_CONTROL_TYPE = typeof(OrdersCodebookEdit);

        public OrdersCodebook()
        {
            HelpTopic = @"objednavky\objednavky.htm";
            SupportsPaging = true;
            // The columns: the order's values by their properties, its state, customer and delivery address as
            // CellValueNeeded fills them.
            DataGrid.VisibleColumns = "OrderNumber;CreatedOn;State;Customer;DeliveryAddress;OrderedItemsPriceWithVat".Split(';');
        }

        /// <summary>
        /// Only the orders of this account; null = all orders.
        /// </summary>
        public Account Account { get; set; }

        public override void PrepareGUI()
        {
            ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.ORDERS.CHANGE");
            base.PrepareGUI();
            HeaderText = Infrastructure.LanguageManager.GetString(1303);
            DataGrid.ColumnHeaders = new int[] { 1304, 1305, 1308, 1309, 1310, 1314 }.Select(id => Infrastructure.LanguageManager.GetString(id)).ToArray();
            if (Account != null)
                HeaderSubtitle = Account.Username;
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            Order order = GetItemFromCollection(e.RowIndex) as Order;
            string column = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
            if (order != null && column == "State")
                e.Value = OrdersCodebookEdit.stateName(Infrastructure.BusinessCore.GetOrderStateMappings(), order.State);
            else if (order != null && column == "Customer")
            {
                if (order.Account != null && order.Account.Subject != null && order.Account.Subject.ContactAddress != null)
                    e.Value = order.Account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.LastNameFirstName);
            }
            else if (order != null && column == "DeliveryAddress")
            {
                if (order.DeliveryAddress != null)
                    e.Value = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal);
            }
            else
                base.CellValueNeeded(sender, e);
        }

        public override void PrepareData()
        {
            OrderCollection orders = Account != null ? Account.Orders : Infrastructure.BusinessCore.GetOrders();
            DataCollection = new SortedCollection(orders);
        }

        /// <summary>
        /// The date filter limits the orders to those created in its period.
        /// </summary>
        protected override bool ApplyOtherFilters()
        {
            OrderCollection orders = DataCollection.BasicCollection as OrderCollection;
            if (orders == null)
                return false;
            Period period = FilterToolbarControl.SelectedPeriod;
            orders.SetCreatedIn(period != null ? period.from : (DateTime?)null, period != null ? period.to : (DateTime?)null);
            return period != null;
        }

        /// <summary>
        /// New orders come from the shop; the Designer only edits them.
        /// </summary>
        public override bool SupportAdd()
        {
            return false;
        }

        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            return CreateMasterEditForm(editorMode, index, CLIENT_USER_CONTROL_TYPE);
        }

        public override string WindowCaption
        {
            get { return Infrastructure.LanguageManager.GetString(1303); }
        }

        public override string ModalWindowCaption
        {
            get { return Account != null ? string.Format(Infrastructure.LanguageManager.GetString(2432), Account.Username) : WindowCaption; }
        }
    }
}
