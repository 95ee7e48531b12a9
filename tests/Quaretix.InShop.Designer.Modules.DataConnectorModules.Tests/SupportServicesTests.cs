using System.IO;
using System.Linq;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModules.Tests
{
	/// <summary>
	/// The shop services the exchange result page (050 ActionResult) calls when the user sends a failed exchange's log
	/// to support, through the library's clients against the shop web services stand-in: the old log folders on the
	/// shop's FTP are cleared (the newest five kept) and the mail goes out.
	/// </summary>
	[Collection("Designer")]
	public class SupportServicesTests
	{
		private readonly ConnectorDesigner designer;

		public SupportServicesTests(ConnectorDesigner designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void TheLogFoldersAreClearedAndTheMailIsSentWithTheShopsExchangeLogin()
		{
			string logs = Path.Combine(designer.ShopData, "ftp", "EsErrorLog");
			foreach (string name in new[] { "a1", "a2", "a3", "a4", "a5", "a6", "a7" })
				Directory.CreateDirectory(Path.Combine(logs, name));

			Assert.Equal("2", SupportServices.ClearDirectory(designer, "EsErrorLog", "exchange", ConnectorDesigner.ServerPassword));
			Assert.Equal(new[] { "a3", "a4", "a5", "a6", "a7" }, Directory.GetDirectories(logs).Select(Path.GetFileName).OrderBy(n => n).ToArray());
			Assert.Equal("Login", SupportServices.ClearDirectory(designer, "EsErrorLog", "exchange", "wrong"));

			Assert.Equal("", SupportServices.SendMail(designer, "exchange", ConnectorDesigner.ServerPassword, "shop@example.cz", "help@support.example", "Chyba", "Log. složka na ftp: EsErrorLog/a7"));
			string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(designer.ShopData, "mails")).Single());
			Assert.Contains("To: help@support.example", mail);
			Assert.EndsWith("Log. složka na ftp: EsErrorLog/a7", mail);
		}
	}

	/// <summary>The library's service clients, as ActionResult makes them (kept out of the test class: see ModulesFolder).</summary>
	internal static class SupportServices
	{
		/// <summary>Clears the folder; returns the number of folders deleted, or the error type when refused.</summary>
		public static string ClearDirectory(ConnectorDesigner designer, string path, string user, string password)
		{
			var client = new DataConnectorModuleLibrary.EsClearLogService.EsClearLogServiceSoapClient(new System.ServiceModel.BasicHttpBinding(),
				new System.ServiceModel.EndpointAddress(designer.Infrastructure.ShopInfo.getWebServiceUrl("EsClearLogService.asmx")));
			var result = client.ClearDirectory(path, user, password, 5);
			return result.Result ? result.Message : result.ErrorType;
		}

		/// <summary>Sends the mail; returns the error type (empty when sent).</summary>
		public static string SendMail(ConnectorDesigner designer, string user, string password, string sender, string recipient, string subject, string body)
		{
			var client = new DataConnectorModuleLibrary.MailServices.MailServiceSoapClient(new System.ServiceModel.BasicHttpBinding { AllowCookies = true },
				new System.ServiceModel.EndpointAddress(designer.Infrastructure.ShopInfo.getWebServiceUrl("MailService.asmx")));
			var result = client.SendMail(user, password, sender, recipient, subject, body, false);
			return result.Result ? "" : result.ErrorType;
		}
	}
}
