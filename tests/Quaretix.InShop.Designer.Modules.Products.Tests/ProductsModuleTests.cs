/*
 * Tests the catalogue module through designer.ShowTreeItem, which shows tree item 111003 and
 * passes an action string for the module to carry out, such as opening a category, adding an item
 * or filtering. Products are entered in the MasterEditForm that the additem action opens. They are
 * then checked in the codebook rows that Listed reads and through BusinessCore.GetProduct.
 * Category builds a three-level path under the root and calls ReleaseLevelRoot before and after
 * building it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The catalogue (goods) module opened as the home page and the content panel open it: its tree item 111003 shown by
	/// ModuleManager with the item's action (DoAction), a product made in the editor and found again.
	/// </summary>
	[Collection("Marketing")]
	public class ProductsModuleTests
	{
		private static readonly Guid ProductsId = new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}");
		private readonly MarketingDesigner designer;

		public ProductsModuleTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		private UserControl Show(string action)
		{
			// Actions are separated by semicolons and take an argument after a colon. For example,
			// opencategory:42;additem opens category 42 and then the editor for a new product.
			return designer.ShowTreeItem(ProductsId, 111003, action);
		}

		private static MasterEditForm OpenedEditor()
		{
			// Single fails unless exactly one visible editor is open.
			return Application.OpenForms.OfType<MasterEditForm>().Single(f => f.Visible);
		}

		private static List<string> Listed(UserControl view)
		{
			BaseCodebook codebook = MarketingDesigner.Descendants(view).OfType<BaseCodebook>().Single();
			List<string> numbers = new List<string>();
			for (int i = 0; i < codebook.DataGrid.RowCount; i++)
				numbers.Add(((Product)codebook.GetItemFromCollection(i)).CatalogueNumber);
			return numbers;
		}

		private Level Category(string department, string name)
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			// The product goes into the third level: the department, its members level, then the
			// category.
			Level level = core.GetLevelRoot().CreateSubLevel();
			level.Name = department;
			level.Save();
			Level categorization = level.CreateSubLevel();
			categorization.Name = department + " - members";
			categorization.Save();
			Level category = categorization.CreateSubLevel();
			category.Name = name;
			category.Save();
			core.ReleaseLevelRoot();
			return category;
		}

		[Fact]
		public void ProductAddedInCategoryIsListedThereAndFoundBySearch()
		{
			Level kettles = Category("Kuchyně", "Konvice");
			try
			{
				// One action opens the new category and then its editor for a new product.
				UserControl view = Show("opencategory:" + kettles.IDLevel + ";additem");
				MasterEditForm editor = OpenedEditor();
				MarketingDesigner.Find<AVLabeledEdit>(editor, "edtCatalogueNumber").Text = "KON-17";
				MarketingDesigner.Find<AVLabeledEdit>(editor, "edtName").Text = "Rychlovarná konvice";
				MarketingDesigner.Find<CurrencyEdit>(editor, "cePrice").Text = "490";
				MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick();
				Assert.True(editor.IsDisposed);
				// The category was created empty, so it lists only the new product.
				Assert.Equal(new[] { "KON-17" }, Listed(view));

				Product saved = designer.Infrastructure.BusinessCore.GetProduct("KON-17");
				Assert.Equal("Rychlovarná konvice", saved.Name);
				Assert.Equal(490, saved.EndPriceValue);
				// Inherited inlevels are excluded; the product's only own level is the category it
				// was added in.
				Assert.Equal(new[] { kettles.IDLevel }, saved.Inlevels.Cast<Inlevels>().Where(i => !i.Inherited).Select(i => i.IDLevel));
				// the home page's link to the last added product
				Assert.Equal(saved.IDProduct, Convert.ToInt32(designer.Infrastructure.FormPlacementManager.loadProperty(null, "Catalogue", "LastAddedProduct")));

				// the home page's search: the whole catalogue narrowed to the products whose number or name holds the text
				Show("starttempfilters:fast;searchitem:varná");
				// The search changes the same view, so the earlier view variable sees its result;
				// varná matches part of the name.
				Assert.Equal(new[] { "KON-17" }, Listed(view));
				Show("deactivatetempfilters");
				// After the filters are deactivated, the view again lists only KON-17.
				Assert.Equal(new[] { "KON-17" }, Listed(view));
			}
			finally
			{
				designer.Close(ProductsId);
			}
		}

		[Fact]
		public void ProductWithoutNameIsNotSaved()
		{
			try
			{
				// Without a category action, additem opens the editor in the module's default
				// view.
				Show("additem");
				MasterEditForm editor = OpenedEditor();
				MarketingDesigner.Find<AVLabeledEdit>(editor, "edtCatalogueNumber").Text = "BEZ-NAZVU";
				MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick();
				Assert.False(editor.IsDisposed);
				// The missing name is reported in the editor's warning panel, and the editor stays
				// open.
				Assert.Contains(editor.WarningPanel.Items, item => item.Category == "check" && item.Text.Contains("Fill in the product's name"));
				// Cancel raises a modal question that is answered with noButton, after which the
				// editor must be closed.
				MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnCancel").PerformClick(), MarketingDesigner.Press("noButton"));
				Assert.True(editor.IsDisposed);
			}
			finally
			{
				designer.Close(ProductsId);
			}
			// GetProduct returns null here, so nothing was saved under BEZ-NAZVU.
			Assert.Null(designer.Infrastructure.BusinessCore.GetProduct("BEZ-NAZVU"));
		}
	}
}
