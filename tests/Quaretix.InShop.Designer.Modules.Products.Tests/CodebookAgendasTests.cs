using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The codebooks module (CodebookContainer, under the GUID the connectors call) as the Sections tree and the content
	/// panel's links open its agendas: a record made in an agenda's editor and what the business layer refuses to save.
	/// </summary>
	[Collection("Marketing")]
	public class CodebookAgendasTests
	{
		private static readonly Guid CodebooksId = new Guid("{FDFE6679-F551-4773-96A9-3E84B009E92F}");
		private static readonly Guid ProductsId = new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}");
		private readonly MarketingDesigner designer;

		public CodebookAgendasTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Selects the tree item as frmMain activates a module for the content panel and returns the agenda's list.
		/// </summary>
		private BaseCodebook Show(Guid moduleId, int itemId, string action)
		{
			return MarketingDesigner.Descendants(designer.ShowTreeItem(moduleId, itemId, action)).OfType<BaseCodebook>().Single();
		}

		private static MasterEditForm OpenedEditor()
		{
			return Application.OpenForms.OfType<MasterEditForm>().Single(f => f.Visible);
		}

		[Fact]
		public void VatRateMadeInItsAgendaIsOfferedByTheGoodsEditor()
		{
			try
			{
				BaseCodebook vatRates = Show(CodebooksId, 2007, null);
				Assert.Equal("Rates for sales tax (VAT)", vatRates.HeaderText);
				vatRates.AddItem();
				MasterEditForm editor = OpenedEditor();
				MarketingDesigner.Find<TextBox>(editor, "edtName").Text = "21 %";
				MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick();
				Assert.True(editor.IsDisposed);
				Assert.Equal(new[] { "21 %" }, Enumerable.Range(0, vatRates.DataGrid.RowCount).Select(i => ((VATRate)vatRates.GetItemFromCollection(i)).Name));

				Show(ProductsId, 111003, "additem");
				MasterEditForm productEditor = OpenedEditor();
				Assert.Contains("21 %", MarketingDesigner.Find<ComboBox>(productEditor, "cbVATRate").Items.Cast<object>());
				MarketingDesigner.Find<Button>(productEditor, "btnCancel").PerformClick();
			}
			finally
			{
				designer.Close(ProductsId);
				designer.Close(CodebooksId);
			}
		}

		[Fact]
		public void LinkShowsThePaymentsAgendaWhereANamelessPaymentIsRefused()
		{
			try
			{
				// the content panel's link selects the agenda's tree item, and frmMain activates its module (ActivateModule)
				designer.Manager.InvokeModuleMethod("ContentPanel", "CreateTreeItems", designer.Manager.TreeItems);
				Form panel = new Form();
				panel.Controls.Add(designer.Manager.GetModuleInfo("ContentPanel").ModuleInstance.ClientInstance);
				panel.Show();
				Application.DoEvents();
				designer.Manager.InterModuleMethodInvoker.FollowLink("agend:payments");
				object[] activation = designer.CoreCalls.Last(c => (string)c[0] == "ActivateModule");
				Assert.Equal(CodebooksId, activation[1]);
				BaseCodebook payments = Show(CodebooksId, ((TreeItemInfo)activation[2]).ItemID, null);
				Assert.Equal("Payment methods", payments.HeaderText);

				payments.AddItem();
				MasterEditForm editor = OpenedEditor();
				MarketingDesigner.Find<TextBox>(editor, "edtName").Text = " ";
				MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick();
				Assert.False(editor.IsDisposed);
				Assert.Contains(editor.WarningPanel.Items, item => item.Category == "save" && item.Text.Contains("required value is missing: Name"));
				MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnCancel").PerformClick(), MarketingDesigner.Press("noButton"));
				Assert.True(editor.IsDisposed);
			}
			finally
			{
				designer.Close(CodebooksId);
			}
			Assert.Equal(0, designer.Infrastructure.BusinessCore.GetPayments(false).Count);
		}

		[Fact]
		public void RefreshAfterAnImportReloadsTheNamedCodebooks()
		{
			try
			{
				BaseCodebook manufacturers = Show(CodebooksId, 2004, null);
				Assert.Equal(0, manufacturers.DataGrid.RowCount);
				// a connector's import saves a manufacturer and asks the module to reload (038, 069)
				new Manufacturer(designer.Infrastructure.BusinessCore) { Name = "Tefal" }.Save();
				Assert.Equal(0, manufacturers.DataGrid.RowCount);
				designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(CodebooksId, false, "Refresh", "Manufacturers,Properties");
				Assert.Equal("Tefal", ((Manufacturer)manufacturers.GetItemFromCollection(0)).Name);
			}
			finally
			{
				designer.Close(CodebooksId);
			}
		}
	}
}
