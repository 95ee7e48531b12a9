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
	/// StartupAgendaShown of the content panel): with the data not encrypted yet it opens whole, and its encryption page
	/// encrypts customers' personal data, which the business layer reads back and writes encrypted with the key's password
	/// known (as the Designer hands it to its engine); with the data encrypted
	/// and the password hashes downloaded, customers' password hashes of older versions (MD5, at most 30 characters) open
	/// the wizard on its password hashing page, whose run rehashes them so that the old passwords still sign in;
	/// customers' accounts and orders kept before personal data were (without a personal data holder) open it on the page
	/// that gives them legacy holders.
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
		/// the data protection wizard opened meanwhile is handed to use, then left.
		/// </summary>
		private void UseDataProtectionWizard(Action<Form> use)
		{
			designer.Infrastructure.SQLConfig.WriteValue(WizardDesigner.FirstRunSection, designer.DontShowAgainKey, true);
			designer.Infrastructure.SQLConfig.ApplyChanges();
			Assert.Empty(designer.Start(form => form.Close()));
			DesignerWindow.WithModals(
				() => designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("__$$ModuleBroadcast$_", "StartupAgendaShown"),
				wizard =>
				{
					if (wizard.GetType().Name != "DataProtectionWizard")
						return;
					use(wizard);
					DesignerWindow.WithModals(() => wizard.Close(), dialog => dialog.DialogResult = DialogResult.Yes);
				});
		}

		/// <summary>
		/// Waits (at most 30 s) while the wizard's page works in the background.
		/// </summary>
		private static void Await(Func<bool> done)
		{
			for (DateTime deadline = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < deadline; )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// The data protection wizard from the start agenda: on the page it opened at, its run button is clicked and the
		/// run awaited (its status shown). Returns the page.
		/// </summary>
		private string RunDataProtectionWizard(string runButton, out string status)
		{
			string page = null;
			string shown = null;
			UseDataProtectionWizard(wizard =>
				{
					UserControl current = WizardDesigner.CurrentPage(wizard);
					page = current.Name;
					Assert.False(MarketingDesigner.Find<Button>(wizard, "btnNext").Enabled);
					MarketingDesigner.Find<Button>(current, runButton).PerformClick();
					Label done = MarketingDesigner.Find<Label>(current, "lblMassStatus");
					Await(() => done.Visible);
					shown = done.Visible ? done.Text : null;
					Assert.True(MarketingDesigner.Find<Button>(wizard, "btnNext").Enabled);
				});
			status = shown;
			return page;
		}

		private static Account Customer(BusinessCore core, string username, string firstName, string surname, string street, string city)
		{
			Account customer = core.CreateAccount();
			customer.Username = username;
			customer.Password = "Zakaznik-1";
			customer.IDRole = (int)EnumRole.Customer;
			customer.Note = "Volat po 17. hodině";
			Address address = customer.CreateNewSubject().CreateNewContactAddress();
			address.FirstName = firstName;
			address.Surname = surname;
			address.Street = street;
			address.City = city;
			customer.Save();
			return customer;
		}

		[Fact]
		public void EncryptionPageEncryptsCustomersPersonalDataWhichTheBusinessLayerReadsAndWritesWithThePasswordKnown()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text,
				"UPDATE EncryptionStatus SET bitDataEncrypted = 0, bitEncryptionFinished = 0, intStatus = 0 WHERE intID = 1");
			Account jana = Customer(core, "jana.kratka", "Jana", "Krátká", "Dlouhá 5", "Brno");
			Customer(core, "petr.maly", "Petr", "Malý", "Polní 12", "Olomouc");
			Order order = new Order(core);
			order.OrderNumber = "2026000045";
			order.Account = jana;
			order.CreatedOn = DateTime.Now;
			order.DeliveryAddress = new Address(core) { FirstName = "Eva", Surname = "Nová", Street = "Polní 3", City = "Olomouc" };
			order.DeliveryAddress.Save();
			order.Save();

			string page = null;
			UseDataProtectionWizard(wizard =>
				{
					page = WizardDesigner.CurrentPage(wizard).Name;
					// the backup made and the key's password saved, as the backup page records them
					Control backup = (Control)((System.Collections.IDictionary)wizard.GetType().GetProperty("Pages").GetValue(wizard))["BackupPage"];
					designer.Infrastructure.FormPlacementManager.saveProperty(backup, string.Empty, "WasBackup", true);
					designer.Infrastructure.FormPlacementManager.saveProperty(backup, string.Empty, "PasswordSaved", true);
					WizardDesigner.Next(wizard);
					WizardDesigner.Next(wizard);
					UserControl encryption = WizardDesigner.CurrentPage(wizard);
					Assert.Equal("EncryptionPage", encryption.Name);
					Assert.False(MarketingDesigner.Find<Button>(wizard, "btnNext").Enabled);
					// the items to encrypt counted first
					Await(() => encryption.Cursor == Cursors.Default);
					MarketingDesigner.Find<Button>(encryption, "btnRunEncryption").PerformClick();
					Await(() => MarketingDesigner.Find<PictureBox>(encryption, "pbStatus").Visible);
					Assert.True(MarketingDesigner.Find<Button>(wizard, "btnNext").Enabled);
				});
			Assert.Equal("WizardPageStart", page);

			using (SqlDataReader status = core.DBEngineMod.ExecuteReader(CommandType.Text, "SELECT intStatus, bitDataEncrypted FROM EncryptionStatus WHERE intID = 1"))
			{
				Assert.True(status.Read());
				Assert.Equal(100, Convert.ToInt32(status[0]));
				Assert.True(Convert.ToBoolean(status[1]));
			}
			int address = jana.Subject.ContactAddress.IDAddress;
			using (SqlDataReader stored = core.DBEngineMod.ExecuteReader(CommandType.Text,
				"SELECT A.strFirstName, A.strFirstName_Enc, A.strCity_Enc, C.strNote_Enc FROM Address A, Account C WHERE A.intIDAddress = @address AND C.intIDAccount = @account",
				new SqlParameter("@address", address), new SqlParameter("@account", jana.IDAccount)))
			{
				Assert.True(stored.Read());
				Assert.True(stored.IsDBNull(0));
				for (int i = 1; i < 4; i++)
				{
					byte[] cipher = (byte[])stored[i];
					Assert.True(cipher.Length > 16);
					Assert.DoesNotContain("Jana", Encoding.UTF8.GetString(cipher) + Encoding.Unicode.GetString(cipher));
				}
			}

			// read back (the wizard's page having opened and closed the key around its work), edited and saved
			Account read = core.GetAccount(jana.IDAccount);
			Assert.Equal("Volat po 17. hodině", read.Note);
			Assert.Equal("Jana Krátká, Dlouhá 5, Brno", read.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal));
			Order readOrder = new Order(core, order.IDOrder);
			Assert.Equal("Jana Krátká", readOrder.Account.Subject.ContactAddress.FirstName + " " + readOrder.Account.Subject.ContactAddress.Surname);
			Assert.Equal("Eva Nová, Polní 3, Olomouc", readOrder.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal));
			read.Subject.ContactAddress.City = "Praha";
			read.Save();
			Assert.Equal(DBNull.Value, core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT strCity FROM Address WHERE intIDAddress = @address", new SqlParameter("@address", address)));
			Assert.Equal("Jana Krátká, Dlouhá 5, Praha", core.GetAccount(jana.IDAccount).Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.CompleteHorizontal));

			// without the password known, a wrong one refused
			core.PersonalDataKeyPassword = null;
			try
			{
				core.CloseKey("PersonalDataKey");
				SqlException refused = Assert.Throws<SqlException>(() => core.OpenKey("PersonalDataKey", "PersonalDataCert", "Klic-spatne"));
				Assert.Equal(15466, refused.Number);
			}
			finally
			{
				core.PersonalDataKeyPassword = designer.PersonalDataKeyPassword;
			}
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
