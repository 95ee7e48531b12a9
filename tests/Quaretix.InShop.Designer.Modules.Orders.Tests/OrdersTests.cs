using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.SettingControls;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Designer.Modules.Tests;
using Xunit;
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

namespace Quaretix.InShop.Designer.Modules.Orders.Tests
{
	/// <summary>
	/// The Orders module (086) as the Designer shows it: ModuleManager loads it from Modules/, its tree item shows the
	/// order list with the action another module sends with it (the Accounts module's "last order": date filter of the
	/// order's month, the order selected), and the order opens in its editor.
	/// </summary>
	[Collection("Designer")]
	public class OrdersTests : IDisposable
	{
		private static readonly Guid OrdersId = new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}");
		private readonly DesignerFixture designer;

		public OrdersTests(DesignerFixture designer)
		{
			this.designer = designer;
			// the user filters' manager the Designer keeps for the modules (frmMain)
			designer.Infrastructure.SetObjectToHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager, new FilterManager(designer.Infrastructure));
		}

		/// <summary>
		/// The order list as its tree item shows it in the client area of the main window, with the tree item's action.
		/// </summary>
		private OrdersCodebook ShownOrders(string action)
		{
			return ShowTreeItem<OrdersCodebook>(designer, OrdersId, 700100, action);
		}

		public void Dispose()
		{
			CloseForms();
			designer.Manager.DisposeModuleInstance(OrdersId);
			Application.DoEvents();
		}

		/// <summary>An order of a customer with a delivery address and two products, created a few days ago (by the Designer's
		/// business core unless another is given).</summary>
		private Order NewOrder(string number, BusinessCore core = null)
		{
			core = core ?? designer.Infrastructure.BusinessCore;
			Account customer = core.CreateAccount();
			customer.Username = "kupec" + Guid.NewGuid().ToString("N").Substring(0, 6);
			customer.CreateNewSubject().ContactAddress.Surname = "Kupec";
			customer.Save();
			Order order = new Order(core);
			order.OrderNumber = number;
			order.Account = customer;
			order.State = (short)EnumOrderState.AcceptedByDealer;
			order.CreatedOn = DateTime.Now.AddDays(-2);
			order.DeliveryAddress = new Address(core) { FirstName = "Eva", Surname = "Nová", Street = "Polní", City = "Olomouc", ZipCode = "77900" };
			foreach (string name in new[] { "Stůl", "Židle" })
			{
				OrderedProduct item = new OrderedProduct(core);
				item.ProductNameForMerch = name;
				item.CatalogueNumber = name.ToUpper();
				item.Pieces = 2;
				item.PiecePrice = 100;
				item.PiecePriceWithVAT = 121;
				item.Order = order;
				order.OrderedProducts.Add(item);
			}
			order.DeliveryAddress.Save();
			order.Save();
			return order;
		}

		[Fact]
		public void OrderSavedByAnotherProgramAfterTheListLoadedIsListedOnRefresh()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			CacheManager fixtureCache = core.Cache;
			// the collections' cache in memory, as the Designer's config.xml (Shop.Cache) has it
			core.Cache = new CacheManager("CacheEmpty", "CacheInMemoryBase");
			try
			{
				OrdersCodebook orders = ShownOrders(null);
				// an order the orders' download writes meanwhile (DataExchange: its own business core), then "Refresh"
				Hashtable settings = new Hashtable { { "ConfigPath", Path.Combine(DesignerFixture.Bin, "BusinessConfig") } };
				Order order = NewOrder("OBJ-" + Guid.NewGuid().ToString("N").Substring(0, 6),
					new BusinessCore(designer.Infrastructure.DbEngine, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings));
				orders.ToolStrip.Items["btnRefresh"].PerformClick();
				Assert.Contains(Enumerable.Range(0, orders.DataCollection.Count), i => ((Order)orders.DataCollection[i]).IDOrder == order.IDOrder);
			}
			finally
			{
				core.Cache = fixtureCache;
			}
		}

		[Fact]
		public void NewUserFilterIsSavedAndNarrowsTheOrderList()
		{
			Order shipped = NewOrder("OBJ-" + Guid.NewGuid().ToString("N").Substring(0, 6));
			shipped.State = (short)EnumOrderState.Shipped;
			shipped.Save();
			Order accepted = NewOrder("OBJ-" + Guid.NewGuid().ToString("N").Substring(0, 6));
			OrdersCodebook orders = ShownOrders(null);

			// "New filter" of the list's filter bar: the editor's first condition "State = Shipped", then OK
			WithModals(() => orders.FilterToolbarControl.ToolBar.Items["tsbAddFilter"].PerformClick(), form =>
			{
				FilterConditionRow row = Find<FilterConditionGrid>(form, "filterConditionGrid").Rows.Single();
				row.Constraints.SelectedIndex = 0;
				((Control)row.ValueComponent.Control).Controls.OfType<ComboBox>().Single().SelectedItem = (int)EnumOrderState.Shipped;
				Click(form, "btnOK");
			});

			// saved for the module and applied: the shipped order is listed, the accepted one not
			Assert.Equal(1, Convert.ToInt32(designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM DSG_Filters WHERE guidModuleID = '" + OrdersId + "'")));
			List<int> listed = Enumerable.Range(0, orders.DataCollection.Count).Select(i => ((Order)orders.DataCollection[i]).IDOrder).ToList();
			Assert.Contains(shipped.IDOrder, listed);
			Assert.DoesNotContain(accepted.IDOrder, listed);
		}

		[Fact]
		public void OrderSelectedByTheActionOfAnotherModuleOpensInItsEditorAndIsSaved()
		{
			Order order = NewOrder("OBJ-" + Guid.NewGuid().ToString("N").Substring(0, 6));
			// as the Accounts module asks for the customer's last order: the order's month, the order
			string period = order.CreatedOn > DateTime.Today.AddDays(-DateTime.Today.Day + 1) ? "thismonth" : "lastmonth";
			OrdersCodebook orders = ShownOrders("starttempfilters:date;settempdatefilter:" + period + ";selectitem:" + order.IDOrder);

			// the list shows the order's period and the order is selected
			Assert.True(orders.FilterToolbarControl.IsDateFilterActive);
			Assert.Equal(order.IDOrder, ((Order)orders.GetItemFromCollection(orders.DataGrid.SelectedRows[0].Index)).IDOrder);
			// in the list's columns: number, creation, state, customer, delivery address, price of the products with VAT
			Assert.Equal(new[] { order.OrderNumber, order.CreatedOn.ToString(), "AcceptedByDealer", "Kupec", "Eva Nová, Polní, 77900 Olomouc", "484" },
				orders.DataGrid.SelectedRows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue)));

			MasterEditForm editor = OpenedEditor(() => orders.EditItem());
			OrdersCodebookEdit edit = (OrdersCodebookEdit)editor.ClientUserControl;
			Assert.Equal(order.OrderNumber, Find<TextBox>(edit, "leOrderNumber").Text);
			Assert.Equal((short)EnumOrderState.AcceptedByDealer, Find<ComboBox>(edit, "cbStatus").SelectedItem);
			Assert.Equal("Polní", Find<TextBox>(Find<OrderAddressEditControl>(edit, "oaecDeliveryAddress"), "tbStreet").Text);
			Assert.Equal("Kupec", Find<TextBox>(Find<OrderAddressEditControl>(edit, "oaecContactAddress"), "tbSurname").Text);
			// the price of the two ordered products
			Assert.Equal((484.0).ToString("N2"), Find<TextBox>(edit, "ceTotalPriceVAT").Text);

			// the merchant ships it, notes it and corrects the street
			Find<ComboBox>(edit, "cbStatus").SelectedItem = (short)EnumOrderState.Shipped;
			Find<TextBox>(edit, "tbComment").Text = "Odesláno kurýrem";
			Find<TextBox>(Find<OrderAddressEditControl>(edit, "oaecDeliveryAddress"), "tbStreet").Text = "Polní 5";
			Find<Button>(editor, "btnOK").PerformClick();
			Application.DoEvents();

			Assert.True(editor.IsDisposed);
			Order saved = new Order(designer.Infrastructure.BusinessCore, order.IDOrder);
			Assert.Equal((short)EnumOrderState.Shipped, saved.State);
			Assert.Equal("Odesláno kurýrem", saved.Note);
			Assert.Equal("Polní 5", saved.DeliveryAddress.Street);
		}

		[Fact]
		public void WithoutTheRightToChangeOrdersTheEditorDoesNotSave()
		{
			Order order = NewOrder("OBJ-" + Guid.NewGuid().ToString("N").Substring(0, 6));
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account reader = core.CreateAccount();
			reader.Username = "skladnik" + Guid.NewGuid().ToString("N").Substring(0, 6);
			reader.Password = "Sklad-123";
			reader.IDRole = (int)EnumRole.Customer;
			reader.Save();
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				"INSERT INTO AccountRight (intIDAccount, strFunctionClass) VALUES (" + reader.IDAccount + ", 'MANAGER.ORDERS')");
			core.Login(reader.Username, "Sklad-123");
			try
			{
				OrdersCodebook orders = ShownOrders("selectitem:" + order.IDOrder);
				Assert.True(orders.ReadOnly);
				MasterEditForm editor = OpenedEditor(() => orders.EditItem());
				OrdersCodebookEdit edit = (OrdersCodebookEdit)editor.ClientUserControl;
				Find<ComboBox>(edit, "cbStatus").SelectedItem = (short)EnumOrderState.Canceled;

				// OK is off and saving is refused with the missing right
				Assert.False(Find<Button>(editor, "btnOK").Enabled);
				editor.Save();
				Assert.False(editor.IsDisposed);
				Assert.Equal((short)EnumOrderState.AcceptedByDealer, new Order(core, order.IDOrder).State);
			}
			finally
			{
				core.Login("admin", "S3cret-pass");
			}
		}
	}
}
