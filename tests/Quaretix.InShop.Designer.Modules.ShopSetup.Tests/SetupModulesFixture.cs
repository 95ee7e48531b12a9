using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer of ModulesFixture over the setup modules (with the scheduler's client) on a shop made by the setup
	/// wizard (InstalledShop: UpgradeDB/installdb.sql with the shop's start data), with a login of an operator who holds
	/// only the given rights.
	/// </summary>
	public class SetupModulesFixture : ModulesFixture
	{
		protected override string CreateShopDatabase()
		{
			return InstalledShop.Create("DesignerSetupModules_");
		}

		/// <summary>The shop's default profile, its language and currency, then the scheduler's client, as frmMain hands them to the modules.</summary>
		protected override void LoggedIn()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Quaretix.InShop.LayoutModule.Profile profile = new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core)
				.GetProfiles().Cast<Quaretix.InShop.LayoutModule.Profile>().Single(p => p.IsDefault);
			core.ActiveProfile = profile;
			Infrastructure.DefaultLanguage = Infrastructure.ActiveLanguage = profile.ProfileLanguages[0].Language;
			Infrastructure.DefaultCurrency = core.GetCurrency("CZK");
			Infrastructure.DesignerPaths.Languages = System.IO.Path.Combine(Bin, "Languages");
			Infrastructure.TaskServiceController = new TaskServiceController();
			Infrastructure.TaskServiceController.Init(Infrastructure);
			// the home page's internet check looks up this machine (no outside names resolve here), as in the README's run
			Infrastructure.ConfigManager.WriteValue("DashBoard", "InternetCheckHost", "localhost");
		}

		/// <summary>Runs the action signed in as a new operator who has only the given rights.</summary>
		public void AsOperatorWith(Action action, params string[] functions)
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Account user = core.CreateAccount();
			user.Username = "op" + Guid.NewGuid().ToString("N").Substring(0, 8);
			user.Password = "Op3rator-pass";
			user.IDRole = (int)EnumRole.Customer;
			user.Save();
			foreach (string function in functions)
				core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO AccountRight (intIDAccount, strFunctionClass) VALUES (@id, @f)",
					new SqlParameter("@id", user.IDAccount), new SqlParameter("@f", function));
			core.Login(user.Username, "Op3rator-pass");
			try
			{
				action();
			}
			finally
			{
				core.Login("admin", "S3cret-pass");
			}
		}

		/// <summary>The item of the control's tool strips with the given name.</summary>
		public static ToolStripItem Item(Control control, string name)
		{
			return Descendants(control).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
		}
	}

	[CollectionDefinition("SetupModules")]
	public class SetupModulesCollection : ICollectionFixture<SetupModulesFixture>
	{
	}
}
