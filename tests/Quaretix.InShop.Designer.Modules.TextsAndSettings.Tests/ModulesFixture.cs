using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.LayoutModule;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer of DesignerFixture over these modules, set up further as frmMain does after the login: a default
	/// profile with Czech as its language (active profile and language of the business core), a delivery method (PPL,
	/// text identifier ppl) and a payment method, an operator without rights, the shop connection of
	/// warehouse 0 pointing at the shop web services stand-in (on a free port, data in a temporary folder), the bin and
	/// local user folders, and the client area the modules are shown in.
	/// </summary>
	public class ModulesFixture : DesignerFixture, IDisposable
	{
		public const string ServerUser = "exchange", ServerPassword = "Exch-pass";
		public readonly string ServicesData = Path.Combine(Path.GetTempPath(), "DesignerModulesServices" + Guid.NewGuid().ToString("N"));
		public readonly Form ClientArea = new Form { Width = 1100, Height = 760 };
		public Language Czech { get; private set; }
		public Profile Profile { get; private set; }
		public readonly DeliveryMethod Delivery;
		private readonly SoapListener _services;

		/// <summary>The shop's language and profile, active before the modules load (frmMain.SetActiveLanguage).</summary>
		protected override void LoggedIn()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Czech = new Language(core) { Name = "Čeština", Code = "CS", IsDefault = true };
			Czech.ISObject.ExternalID = "CS";
			Czech.Save();
			Profile = new Profile(core) { Name = "Obchod", IsDefault = true };
			Profile.Save();
			new ProfileLanguage(core) { IDProfile = Profile.IDProfile, IDLanguage = Czech.IDLanguage, IsDefault = true }.Save();
			core.ActiveProfile = Profile;
			Infrastructure.DefaultLanguage = Czech;
			Infrastructure.ActiveLanguage = Czech;
		}

		public ModulesFixture()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Delivery = new DeliveryMethod(core) { Name = "PPL", Enabled = true };
			Delivery.ISObject.TextID = "ppl";
			Delivery.ISObject.UniqueID = "PPL";
			Delivery.Save();
			PaymentMethod payment = new PaymentMethod(core) { Name = "Dobírka", Enabled = true };
			payment.ISObject.UniqueID = "DOBIRKA";
			payment.Save();
			Account operatorAccount = core.CreateAccount();
			operatorAccount.Username = "operator";
			operatorAccount.Password = "Oper-pass1";
			operatorAccount.IDRole = (int)EnumRole.Customer;
			operatorAccount.Save();
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			_services = new SoapListener(port);
			_services.Add(new WebAdminService(ServicesData, ServerUser, ServerPassword));
			_services.Add(new HeurekaService(ServicesData));
			_services.Add(new DashBoardService(ServicesData, ServerUser, ServerPassword));
			_services.Start();
			Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "http://127.0.0.1:" + port);
			Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", ServerUser);
			Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", ServerPassword);
			Infrastructure.DesignerPaths.Bin = Bin;
			Infrastructure.DesignerPaths.LocalUser = Path.Combine(ServicesData, "LocalUser");
			Directory.CreateDirectory(Path.Combine(Infrastructure.DesignerPaths.LocalUser, "Externals"));

			Manager.ToolStripContainer = new ToolStripContainer();
			Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl area) => area = ClientArea;
			ClientArea.Show();
		}

		/// <summary>The module's agenda item as the ContentPanel activates it (ShowModule with the tree item).</summary>
		public UserControl ShowFromTree(string moduleName, int treeItemId)
		{
			ModuleInfo module = Manager.GetModuleInfo(moduleName);
			TreeItemInfo item = Manager.TreeItems.Items.Single(t => t.ModuleID == module.ModuleUniqueID && t.ItemID == treeItemId);
			Manager.ShowModule(module.ModuleUniqueID, item);
			Assert.NotNull(module.ModuleInstance);
			Assert.NotNull(module.ModuleInstance.ClientInstance);
			return Shown(module);
		}

		/// <summary>Waits until the module's control stands in the client area (ModuleManager adds it on a timer).</summary>
		public UserControl Shown(ModuleInfo module)
		{
			DateTime deadline = DateTime.Now.AddSeconds(20);
			while (module.ModuleInstance.ClientInstance.Parent != ClientArea && DateTime.Now < deadline)
				Application.DoEvents();
			Assert.Same(ClientArea, module.ModuleInstance.ClientInstance.Parent);
			return module.ModuleInstance.ClientInstance;
		}

		/// <summary>
		/// Disposes the module, so that the next test starts with a new control. The Designer never disposes the module
		/// it shows; ModuleManager would keep it as the current one and show nothing new for it, hence the reset.
		/// </summary>
		public void Close(string moduleName)
		{
			Close(Manager.GetModuleInfo(moduleName).ModuleUniqueID);
		}

		public void Close(Guid moduleId)
		{
			Manager.DisposeModuleInstance(moduleId);
			typeof(ModuleManager).GetField("currentClientAreaModule", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Manager, Guid.Empty);
		}

		/// <summary>Runs the action signed in as an operator who has none of the Designer's rights.</summary>
		public void AsOperatorWithoutRights(Action action)
		{
			Infrastructure.BusinessCore.Login("operator", "Oper-pass1");
			try
			{
				action();
			}
			finally
			{
				Infrastructure.BusinessCore.Login("admin", "S3cret-pass");
			}
		}

		/// <summary>Runs the action while a timer reads the texts of the first modal window it opens and closes it.</summary>
		public static string ModalTexts(Action action)
		{
			string texts = null;
			Timer timer = new Timer { Interval = 50 };
			DateTime deadline = DateTime.Now.AddSeconds(30);
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				if (form == null && DateTime.Now < deadline) return;
				timer.Dispose();
				if (form == null) return;
				texts = string.Join("\n", Descendants(form).Select(c => c.Text));
				form.Close();
			};
			timer.Start();
			action();
			timer.Dispose();
			return texts;
		}

		public static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in Descendants(c)) yield return d;
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			_services.Dispose();
			ClientArea.Dispose();
		}
	}

	[CollectionDefinition("Modules")]
	public class ModulesCollection : ICollectionFixture<ModulesFixture>
	{
	}
}
