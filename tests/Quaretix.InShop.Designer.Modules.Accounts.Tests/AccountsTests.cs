using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Stubs.ShopWebServices;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Accounts.Tests
{
	/// <summary>
	/// The Accounts module (096) as the Designer shows it: ModuleManager loads it from Modules/, its tree item opens the
	/// address book in the client area, and new accounts are entered in its editor (MasterEditForm with AccountEdit).
	/// Modal windows are driven by a timer, as a user would answer them.
	/// </summary>
	[Collection("Designer")]
	public class AccountsTests : IDisposable
	{
		private static readonly Guid AccountsId = new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}");
		private readonly DesignerFixture designer;

		public AccountsTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		private static Form main;
		private static Panel clientArea;
		private static bool shown;

		/// <summary>
		/// The address book as its tree item shows it in the client area of the main window (frmMain gives ModuleManager
		/// its tool strip container and the client area).
		/// </summary>
		private AccountsModuleControl ShownAddressBook()
		{
			if (main == null)
			{
				main = new Form { Width = 1000, Height = 700 };
				ToolStripContainer container = new ToolStripContainer { Dock = DockStyle.Fill };
				clientArea = new Panel { Dock = DockStyle.Fill };
				container.ContentPanel.Controls.Add(clientArea);
				main.Controls.Add(container);
				main.Show();
				designer.Manager.ToolStripContainer = container;
				designer.Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl parent) => parent = clientArea;
			}
			ModuleInfo module = designer.Manager.GetModuleInfo(AccountsId);
			bool reopened = module.ModuleInstance == null && shown;
			shown = true;
			if (reopened)
				// ModuleManager still takes the module (closed by the previous test) for the shown one
				designer.Manager.CreateModuleInstance(AccountsId, true);
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.ModuleID == AccountsId && i.ItemID == 1002);
			designer.Manager.ShowModule(AccountsId, item);
			if (reopened)
				module.ModuleInstance.Show(clientArea);
			Application.DoEvents();
			return (AccountsModuleControl)module.ModuleInstance.ClientInstance;
		}

		/// <summary>
		/// Closes the editors and the module as the Designer does on exit (WinForms controls left to the finalizer
		/// would outlive GDI+); the main window goes with the last test.
		/// </summary>
		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
				form.Dispose();
			designer.Manager.DisposeModuleInstance(AccountsId);
			Application.DoEvents();
		}

		/// <summary>
		/// Runs action while a timer hands each modal window it opens (also one opened from another) once to answer,
		/// as a user would. Returns the caption and texts of the windows seen.
		/// </summary>
		private static List<string> WithModals(Action action, Action<Form> answer)
		{
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			DateTime deadline = DateTime.Now.AddSeconds(60);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (top != null && DateTime.Now > deadline)
					top.Close();
				if (top == null || !handled.Add(top))
					return;
				Application.DoEvents();
				seen.Add(top.Text + ": " + string.Join(" ", Texts(top)));
				answer(top);
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}

		private static IEnumerable<string> Texts(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (!string.IsNullOrEmpty(control.Text) && !(control is TextBoxBase))
					yield return control.Text;
				foreach (string text in Texts(control))
					yield return text;
			}
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return parent.Controls.Find(name, true).OfType<T>().First();
		}

		private static void Click(Form form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		/// <summary>Types into a box and leaves it, as the editor takes the value when the box loses focus.</summary>
		private static void Type(Control form, string box, string text)
		{
			TextBox textBox = Find<TextBox>(form, box);
			textBox.Focus();
			textBox.Text = text;
			form.SelectNextControl(textBox, true, true, true, true);
			Application.DoEvents();
		}

		private object Scalar(string sql, params object[] args)
		{
			return designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, string.Format(sql, args));
		}

		/// <summary>The editor a click opens (the codebook shows it beside the main window).</summary>
		private static MasterEditForm OpenedEditor(Action click)
		{
			click();
			Application.DoEvents();
			return Application.OpenForms.OfType<MasterEditForm>().Last(f => f.Visible);
		}

		/// <summary>Answers Yes to the editor's questions (save the changes? assign the missing reasons?).</summary>
		private static void AnswerYes(Form form)
		{
			if (form.Controls.Find("yesButton", true).Length > 0)
				Click(form, "yesButton");
			else
				form.Close();
		}

		[Fact]
		public void NewPersonWithAddressIsSavedThroughTheEditor()
		{
			AccountsModuleControl book = ShownAddressBook();
			ToolStripDropDownButton add = (ToolStripDropDownButton)book.ToolStrip.Items["btnAddCombo"];
			string login = "novak" + Guid.NewGuid().ToString("N").Substring(0, 6);

			// the editor of a new person: login, contact address, password, then OK
			MasterEditForm editor = OpenedEditor(() => add.DropDownItems[0].PerformClick());
			Type(editor, "tbLogin", login);
			Type(editor, "tbFirstname", "Jan");
			Type(editor, "tbSurname", "Novák");
			Type(editor, "tbStreet", "Hlavní");
			Type(editor, "tbStreetNum", "12");
			Type(editor, "tbCity", "Brno");
			Type(editor, "tbZipCode", "60200");
			WithModals(() => Click(editor, "btnChagnePassword"), form =>
			{
				((ChangePassword)form).Password = "Heslo-123";
				Click(form, "btnOK");
			});
			List<string> seen = WithModals(() => Click(editor, "btnOK"), AnswerYes);

			Assert.True(editor.IsDisposed, string.Join("\n", seen));
			object id = Scalar("SELECT intIDAccount FROM Account WHERE strUsername = '{0}'", login);
			Assert.NotNull(id);
			Account account = new Account(designer.Infrastructure.BusinessCore, Convert.ToInt32(id));
			Assert.Equal("Novák", account.Subject.ContactAddress.Surname);
			Assert.Equal("Hlavní", account.Subject.ContactAddress.Street);
			Assert.Equal("60200", account.Subject.ContactAddress.ZipCode);
			Assert.True(account.CheckPassword("Heslo-123"));
			// the registration reason was assigned when asked before saving
			Assert.True(account.PersonalDataHolder.FindReason("ACCOUNT_CONTRACT").IsValid);
			// the address book lists the new account
			Assert.Contains(Enumerable.Range(0, book.DataCollection.Count), i => ((Account)book.DataCollection[i]).Username == login);
		}

		[Fact]
		public void PersonWithoutSurnameIsRefusedAndTheEditorStaysOpen()
		{
			AccountsModuleControl book = ShownAddressBook();
			ToolStripDropDownButton add = (ToolStripDropDownButton)book.ToolStrip.Items["btnAddCombo"];
			string login = "bezjmena" + Guid.NewGuid().ToString("N").Substring(0, 6);

			MasterEditForm editor = OpenedEditor(() => add.DropDownItems[0].PerformClick());
			Type(editor, "tbLogin", login);
			Type(editor, "tbCity", "Brno");
			List<string> seen = WithModals(() => Click(editor, "btnOK"), AnswerYes);

			// the contact surname is required: the editor says so and keeps the account unsaved
			Assert.Contains(seen, text => text.Contains(designer.Infrastructure.LanguageManager.GetString(157)));
			Assert.False(editor.IsDisposed);
			Assert.Null(Scalar("SELECT intIDAccount FROM Account WHERE strUsername = '{0}'", login));
		}

		[Fact]
		public void WithoutTheRightToChangeCustomersTheAddressBookIsReadOnly()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account customer = core.CreateAccount();
			customer.Username = "zakaznik" + Guid.NewGuid().ToString("N").Substring(0, 6);
			customer.CreateNewSubject().ContactAddress.Surname = "Dvořák";
			customer.Save();
			Account reader = core.CreateAccount();
			reader.Username = "ctenar" + Guid.NewGuid().ToString("N").Substring(0, 6);
			reader.Password = "Cteni-123";
			reader.IDRole = (int)EnumRole.Customer;
			reader.Save();
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text,
				"INSERT INTO AccountRight (intIDAccount, strFunctionClass) VALUES (" + reader.IDAccount + ", 'MANAGER.CUSTOMERS')");
			core.Login(reader.Username, "Cteni-123");
			try
			{
				AccountsModuleControl book = ShownAddressBook();
				int row = Enumerable.Range(0, book.DataCollection.Count).Single(i => ((Account)book.DataCollection[i]).IDAccount == customer.IDAccount);
				book.DataGrid.ClearSelection();
				book.DataGrid.Rows[row].Selected = true;

				// reading is allowed, adding and deleting are not
				Assert.True(book.ReadOnly);
				Assert.False(book.ToolStrip.Items.ContainsKey("btnAddCombo"));
				List<string> seen = WithModals(() => book.DeleteItem("Smazat?"), form => Click(form, "yesButton"));
				Assert.Empty(seen);
				Assert.NotNull(Scalar("SELECT intIDAccount FROM Account WHERE intIDAccount = {0}", customer.IDAccount));
			}
			finally
			{
				core.Login("admin", "S3cret-pass");
			}
		}

		[Fact]
		public void FirmDataComeFromTheCompanyRegister()
		{
			// the shop's Ares.asmx (the stand-in's register holds one company)
			string data = Path.Combine(Path.GetTempPath(), "AresTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(data, "ares"));
			File.WriteAllText(Path.Combine(data, "ares", "27082440.xml"),
				"<FirmDetail><FirmName>Alza.cz a.s.</FirmName><DIC>CZ27082440</DIC><Street>Jankovcova</Street><Number>1522</Number>"
				+ "<Number2>53</Number2><PostCode>17000</PostCode><City>Praha</City></FirmDetail>");
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			using (SoapListener shop = new SoapListener(port))
			{
				shop.Add(new AresService(data));
				shop.Start();
				ConfigManagerValues(port);

				AccountsModuleControl book = ShownAddressBook();
				ToolStripDropDownButton add = (ToolStripDropDownButton)book.ToolStrip.Items["btnAddCombo"];
				MasterEditForm editor = OpenedEditor(() => add.DropDownItems[1].PerformClick());
				Type(editor, "tbID", "27082440");
				Click(editor, "btnAres");
				Assert.Equal("Alza.cz a.s.", Find<TextBox>(editor, "tbName").Text);
				Assert.Equal("CZ27082440", Find<TextBox>(editor, "tbTaxID").Text);
				Assert.True(Find<CheckBox>(editor, "cbTaxPayer").Checked);

				// a company the register does not hold: its answer is shown in a message, the firm data stay
				Type(editor, "tbID", "12345678");
				List<string> seen = WithModals(() => Click(editor, "btnAres"), form => form.Close());
				Assert.Single(seen);
				Assert.Equal("Alza.cz a.s.", Find<TextBox>(editor, "tbName").Text);
			}
		}

		[Fact]
		public void LoyaltyAccountsOfSelectedCustomersAreResumedAndCreditedThroughTheShop()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account customer = core.CreateAccount();
			customer.Username = "verny" + Guid.NewGuid().ToString("N").Substring(0, 6);
			customer.CreateNewSubject().ContactAddress.Surname = "Věrný";
			customer.Save();
			// the shop's loyalty programme holds the customer's suspended points account
			string data = Path.Combine(Path.GetTempPath(), "LoyaltyTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "loyalty.xml"), "<loyalty><account uid=\"" + customer.UniqueID + "\" suspended=\"true\" /></loyalty>");
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			using (SoapListener shop = new SoapListener(port))
			{
				shop.Add(new LoyaltyService(data, "exchange", "vymena"));
				shop.Start();
				ConfigManagerValues(port);

				AccountsModuleControl book = ShownAddressBook();
				int row = Enumerable.Range(0, book.DataCollection.Count).Single(i => ((Account)book.DataCollection[i]).IDAccount == customer.IDAccount);
				book.DataGrid.ClearSelection();
				book.DataGrid.Rows[row].Selected = true;
				// the grid menu's loyalty club: suspend, activate, deposit, set points, account state
				ToolStripMenuItem loyalty = (ToolStripMenuItem)book.ContextMenuStrip.Items[2];
				loyalty.DropDownItems[1].PerformClick();
				WithModals(() => loyalty.DropDownItems[2].PerformClick(),
					form =>
					{
						Find<NumericUpDown>(form, "numPoints").Value = 150;
						Find<TextBox>(form, "tbRemark").Text = "Věrnostní bonus";
						Click(form, "btnOK");
					});

				// activated and credited in the shop
				string loyaltyFile = File.ReadAllText(Path.Combine(data, "loyalty.xml"));
				Assert.Contains("suspended=\"false\"", loyaltyFile);
				Assert.Contains("points=\"150\"", loyaltyFile);
				Assert.Contains("Věrnostní bonus", loyaltyFile);
			}
		}

		/// <summary>The shop of warehouse 0 at the web-services stand-in on the port, with the exchange account.</summary>
		private void ConfigManagerValues(int port)
		{
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "http://127.0.0.1:" + port);
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
			designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", "vymena");
			designer.Infrastructure.ShopInfoChanged();
		}
	}
}
