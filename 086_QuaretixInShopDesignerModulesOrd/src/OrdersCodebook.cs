using System;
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
            if (Account != null)
                HeaderSubtitle = Account.Username;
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
