using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Quaretix.InShop.Designer.Tests
{
	/// <summary>
	/// A shop in the Designer's config on a database the stand-in does not have yet, with the shop user's login in the
	/// config (BusinessLayerUID/PWD), and one start of the Designer on it: the start installs the database, whose first
	/// administrator is that login, and logs in.
	/// </summary>
	public class DesignerStart
	{
		public readonly string Root = Path.Combine(Path.GetDirectoryName(typeof(DesignerStart).Assembly.Location), "Designer");
		public readonly string Server;
		public readonly string Database = "designerstart_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly string Password = "Pw." + Guid.NewGuid().ToString("N").Substring(0, 12);
		public readonly string[] StartOutput;
		private readonly SqlConnectionStringBuilder connection;

		public DesignerStart()
		{
			string cs = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
			if (string.IsNullOrEmpty(cs))
				throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set: start the SQL Server stand-in (stubs/start-for-tests.sh)");
			connection = new SqlConnectionStringBuilder(cs);
			Server = connection.DataSource;
			StartOutput = Start(Password);
		}

		/// <summary>Writes the config with the shop logging in with the given password and starts the Designer.</summary>
		public string[] Start(string password)
		{
			XDocument config = XDocument.Load(Path.Combine(Root, "Config", "config.template.xml"));
			config.Root.Add(Section("Shop.DatabaseLayer.Config", "CSCount", "1"),
				Section("Shop.DatabaseLayer.ConnectionString.0",
					"CS", "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%",
					"SQLSERVER", Server, "DATABASENAME", Database, "UID", connection.UserID, "PWD", connection.Password,
					"ShopName", "Test shop", "BusinessLayerUID", "admin", "BusinessLayerPWD", password));
			config.Save(Path.Combine(Root, "Config", "config.xml"));

			return RunHost(Root, string.Empty);
		}

		/// <summary>Runs DesignerHost.exe of the Designer's application root with the arguments; its output lines.</summary>
		public static string[] RunHost(string root, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "Debug", "DesignerHost.exe") + "\" " + arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				WorkingDirectory = Path.Combine(root, "Debug"),
			};
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				Assert.True(process.WaitForExit(180000));
				return output.Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
			}
		}

		private static XElement Section(string name, params string[] keysAndValues)
		{
			XElement section = new XElement("Section", new XAttribute("Name", name));
			for (int i = 0; i < keysAndValues.Length; i += 2)
				section.Add(new XElement("Value", new XAttribute("Key", keysAndValues[i]), keysAndValues[i + 1]));
			return section;
		}
	}

	public class DesignerStartTests : IClassFixture<DesignerStart>
	{
		private readonly DesignerStart start;

		public DesignerStartTests(DesignerStart start)
		{
			this.start = start;
		}

		private static List<string> Values(IEnumerable<string> output, string prefix)
		{
			return output.Where(line => line.StartsWith(prefix)).Select(line => line.Substring(prefix.Length).Trim()).OrderBy(text => text).ToList();
		}

		[Fact]
		public void StartFillsAgendaTreeWithModuleItemsAndAboutReportsDatabase()
		{
			string[] output = start.StartOutput;
			int main = Array.FindIndex(output, line => line.StartsWith("MAINWINDOW "));
			Assert.True(main >= 0, string.Join("\n", output));
			// before the main window only the first-run wizard (085) opens, as the new shop lacks its basic settings
			Assert.Equal(new[] { "DIALOG FirstRunWizard" }, output.Take(main).Where(line => line.StartsWith("DIALOG ")).Select(line => line.Substring(0, line.IndexOf(':'))));
			// no scheduler service here: the Designer runs all the same and sees the service not running
			Assert.Contains("SCHEDULER not running", output);

			List<string> items = Values(output, "ITEM ");
			Assert.Contains("Settings", items);
			Assert.Equal(items, Values(output, "NODE "));

			string about = output.Single(line => line.StartsWith("DIALOG AboutBoxForm: "));
			Assert.Contains(start.Database, about);
			Assert.Contains(start.Server, about);
		}

		[Fact]
		public void StatusBarShowsSignedInUserShopAndWarehouse()
		{
			List<string> status = Values(start.StartOutput, "STATUS ");
			Assert.Contains("admin", status);
			Assert.Contains("Test shop", status);
			Assert.Contains(status, text => text.StartsWith(start.Server + "\\" + start.Database + " ("));
		}

		[Fact]
		public void EveryAgendaTreeItemAndMenuItemHasText()
		{
			// the English pack (071) gives the texts the modules ask for by number and by key; an item without text
			// can't be found in the Sections tree or clicked under Mono
			string[] output = start.StartOutput;
			List<string> items = output.Where(line => line.StartsWith("AGENDA ") || line.StartsWith("MENU ")).ToList();
			Assert.Contains(items, line => line.StartsWith("AGENDA "));
			Assert.Contains(items, line => line.StartsWith("MENU "));
			List<string> empty = items.Where(line => line.Substring(line.IndexOf(": ") + 2).Trim().Length == 0).ToList();
			Assert.True(empty.Count == 0, "without text:\n" + string.Join("\n", empty));
			Assert.DoesNotContain(string.Empty, Values(output, "NODE "));
		}

		[Fact]
		public void WrongPasswordIsRefusedWithLoginError()
		{
			string[] output = start.Start(start.Password + "x");
			Assert.DoesNotContain(output, line => line.StartsWith("MAINWINDOW "));
			Assert.Contains("The password you entered is in error", output.First(line => line.StartsWith("DIALOG ")));
		}
	}

	public class ModulesFolderTests
	{
		/// <summary>
		/// Every DLL of the Designer's Modules/ loads as ModuleManager loads it and every type it names resolves from the
		/// Designer's layout (beside the exe or in Modules/), so no module ends in a TypeLoadException when it opens.
		/// </summary>
		[Fact]
		public void EveryAssemblyOfTheModulesFolderResolvesAllTheTypesItNames()
		{
			string root = Path.Combine(Path.GetDirectoryName(typeof(ModulesFolderTests).Assembly.Location), "Designer");
			List<string> modules = DesignerStart.RunHost(root, "/ResolveModules").Where(line => line.StartsWith("MODULE ")).ToList();
			Assert.Contains("MODULE Quaretix.InShop.Designer.Modules.EnquiryModule.dll: OK", modules);
			Assert.Empty(modules.Where(line => !line.EndsWith(": OK")));
		}
	}
}
