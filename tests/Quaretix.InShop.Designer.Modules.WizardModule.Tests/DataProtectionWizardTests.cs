using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The data protection wizard of the wizard module (085) as the Designer's start agenda asks for it (the broadcast
	/// StartupAgendaShown of the content panel): with the data encrypted and the password hashes downloaded, customers'
	/// password hashes of older versions (MD5, at most 30 characters) open the wizard on its password hashing page,
	/// whose run rehashes them so that the old passwords still sign in; customers' accounts and orders kept before
	/// personal data were (without a personal data holder) open it on the page that gives them legacy holders.
	/// </summary>
	[Collection("Wizard")]
	public class DataProtectionWizardTests
	{
		private readonly WizardDesigner designer;

		public DataProtectionWizardTests(WizardDesigner designer)
		{
			this.designer = designer;
		}

		private static string OldHash(string password)
		{
			using (MD5 md5 = MD5.Create())
				return Convert.ToBase64String(md5.ComputeHash(Encoding.Unicode.GetBytes(password)));
		}

		/// <summary>
		/// The Designer's start (its first-run wizard not wanted), then the agenda it shows first (StartupAgendaShown);
		/// the data protection wizard opened meanwhile is handed to use: on the page it opened at, its run button is
		/// clicked and the run awaited (its status shown), then the wizard is left. Returns the page.
		/// </summary>
		private string RunDataProtectionWizard(string runButton, out string status)
		{
			designer.Infrastructure.SQLConfig.WriteValue(WizardDesigner.FirstRunSection, designer.DontShowAgainKey, true);
			designer.Infrastructure.SQLConfig.ApplyChanges();
			Assert.Empty(designer.Start(form => form.Close()));
			string page = null;
			string shown = null;
			DesignerWindow.WithModals(
				() => designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("__$$ModuleBroadcast$_", "StartupAgendaShown"),
				wizard =>
				{
					if (wizard.GetType().Name != "DataProtectionWizard")
						return;
					UserControl current = WizardDesigner.CurrentPage(wizard);
					page = current.Name;
					Assert.False(MarketingDesigner.Find<Button>(wizard, "btnNext").Enabled);
					MarketingDesigner.Find<Button>(current, runButton).PerformClick();
					Label done = MarketingDesigner.Find<Label>(current, "lblMassStatus");
					for (DateTime deadline = DateTime.Now.AddSeconds(30); !done.Visible && DateTime.Now < deadline; )
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(20);
					}
					shown = done.Visible ? done.Text : null;
					Assert.True(MarketingDesigner.Find<Button>(wizard, "btnNext").Enabled);
					DesignerWindow.WithModals(() => wizard.Close(), dialog => dialog.DialogResult = DialogResult.Yes);
				});
			status = shown;
			return page;
		}

		[Fact]
		public void OldPasswordHashesOpenTheWizardWhoseRunRehashesThemAndTheOldPasswordsStillSignIn()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account customer = core.CreateAccount();
			customer.Username = "stary.zakaznik";
			customer.Password = "whatever-1";
			customer.IDRole = (int)EnumRole.Customer;
			customer.Save();
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE Account SET strHashPassword = @hash WHERE intIDAccount = @id",
				new SqlParameter("@hash", OldHash("Star3-heslo")), new SqlParameter("@id", customer.IDAccount));
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text,
				"UPDATE EncryptionStatus SET bitDataEncrypted = 1, bitEncryptionFinished = 1, bitPasswordHashesDownloaded = 1, intRemainingOldHashes = NULL WHERE intID = 1");

			string status;
			Assert.Equal("PasswordHashingPage", RunDataProtectionWizard("btnRunRehash", out status));
			Assert.NotNull(status);
			Account rehashed = core.GetAccount(customer.IDAccount);
			Assert.StartsWith("PBKDF2MD5$", rehashed.HashPassword);
			Assert.True(rehashed.CheckPassword("Star3-heslo"));
			Assert.False(rehashed.CheckPassword("Star3-heslO"));
			Assert.NotNull(rehashed.PersonalDataHolder);
			Assert.True(rehashed.PersonalDataHolder.IsLegacy);
			Assert.Equal(0, Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT intRemainingOldHashes FROM EncryptionStatus WHERE intID = 1")));
		}

		[Fact]
		public void AccountsAndOrdersWithoutPersonalDataHolderGetLegacyOnesFromTheWizard()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text,
				"UPDATE EncryptionStatus SET bitDataEncrypted = 1, bitEncryptionFinished = 1, bitPasswordHashesDownloaded = 1, intRemainingOldHashes = 0 WHERE intID = 1");
			Account customer = core.CreateAccount();
			customer.Username = "zakaznik.bez.udaju";
			customer.Password = "Zakaznik-1";
			customer.IDRole = (int)EnumRole.Customer;
			customer.Save();
			Order order = new Order(core);
			order.OrderNumber = "2026000017";
			order.Account = customer;
			order.CreatedOn = DateTime.Now.AddDays(-400);
			order.Save();
			Assert.Null(core.GetAccount(customer.IDAccount).PersonalDataHolder);

			string status;
			Assert.Equal("InitLegacyReasonAssignmentPage", RunDataProtectionWizard("btnRunAssignment", out status));
			Assert.NotNull(status);
			Account account = core.GetAccount(customer.IDAccount);
			Assert.NotNull(account.PersonalDataHolder);
			Assert.True(account.PersonalDataHolder.IsLegacy);
			Order saved = new Order(core, order.IDOrder);
			Assert.NotNull(saved.PersonalDataHolder);
			Assert.True(saved.PersonalDataHolder.IsLegacy);
			Assert.Equal("2026000017", saved.OrderNumber);
		}
	}
}
