using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer's home page (114) from its tree item after the modules loaded on the signed-in Designer (its own
	/// copy of the infrastructure): the widgets of its places, the catalogue and the server and exchange state,
	/// shown on it; the catalogue widget's counts of the shop's own catalogue, which its background job takes while it asks
	/// the scheduler module (070, with its task loader) which accounting program's exchange is prepared.
	/// </summary>
	[Collection("SetupModules")]
	public class DashBoardTests
	{
		private const string Module = "DashBoard";
		private const int TreeItem = 111151;
		private readonly SetupModulesFixture designer;

		public DashBoardTests(SetupModulesFixture designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void TheHomePageShowsItsWidgets()
		{
			// a small catalogue: a department with a categorization holding two categories, three products, one of them
			// placed in a category and already sent to the shop server
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Level department = core.GetLevelRoot().CreateSubLevel();
			department.Name = "Domácnost";
			department.Save();
			Level categorization = department.CreateSubLevel();
			categorization.Name = "Podle místnosti";
			categorization.Save();
			Level kitchen = null;
			foreach (string name in new[] { "Kuchyně", "Koupelna" })
			{
				Level category = categorization.CreateSubLevel();
				category.Name = name;
				category.Save();
				kitchen = kitchen ?? category;
			}
			Product sent = null;
			foreach (string number in new[] { "DB-1", "DB-2", "DB-3" })
			{
				Product product = new Product(core);
				product.CatalogueNumber = number;
				product.Name = "Hrnek " + number;
				if (sent == null)
					product.AddNewLevel(kitchen);
				product.Save();
				sent = sent ?? product;
			}
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ISObject SET datServerUpdating = @sent WHERE intIDISObject = @id",
				new SqlParameter("@sent", DateTime.Now.AddMinutes(1)), new SqlParameter("@id", sent.IDISObject));

			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				foreach (string widget in new[] { "CatalogueWidgetControl", "ServerWidgetControl" })
				{
					Control shown = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == widget);
					Assert.Equal("DashBoardWidgetEnv", shown.Parent.GetType().Name == "DashBoardWidgetEnv" ? shown.Parent.GetType().Name : shown.Parent.Parent.GetType().Name);
					Assert.True(shown.Visible);
				}
				Control catalogue = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == "CatalogueWidgetControl");
				Func<string, string> count = name => ModulesFixture.Find<Label>(catalogue, name).Text;
				DateTime deadline = DateTime.Now.AddSeconds(60);
				while (count("lblProductsCount") != "3" && DateTime.Now < deadline)
					Application.DoEvents();
				Assert.Equal("3", count("lblProductsCount"));
				Assert.Equal("1", count("lblDepartmentsCount"));
				Assert.Equal("2", count("lblCategoriesCount"));
				Assert.Equal("2", count("lblUnsentCount"));
				Assert.Equal("2", count("lblUncategorizedCount"));
				// none has a description, a picture or a price
				Assert.Equal("3", count("lblUnpreparedCount"));
			}
			finally
			{
				designer.Close(Module);
			}
		}
	}
}
