using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer's home page (114) from its tree item after the modules loaded on the signed-in Designer (its own
	/// copy of the infrastructure): the widgets of its places, the catalogue and the server and exchange state,
	/// shown on it.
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
			UserControl control = designer.ShowFromTree(Module, TreeItem);
			try
			{
				foreach (string widget in new[] { "CatalogueWidgetControl", "ServerWidgetControl" })
				{
					Control shown = ModulesFixture.Descendants(control).Single(c => c.GetType().Name == widget);
					Assert.Equal("DashBoardWidgetEnv", shown.Parent.GetType().Name == "DashBoardWidgetEnv" ? shown.Parent.GetType().Name : shown.Parent.Parent.GetType().Name);
					Assert.True(shown.Visible);
				}
			}
			finally
			{
				designer.Close(Module);
			}
		}
	}
}
