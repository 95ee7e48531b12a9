using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Designer.SettingControls;
using Stubs.ShopWebServices;
using Xunit;
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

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

		/// <summary>The address book as its tree item shows it in the client area of the main window.</summary>
		private AccountsModuleControl ShownAddressBook()
		{
			return ShowTreeItem<AccountsModuleControl>(designer, AccountsId, 1002);
		}

		/// <summary>Closes the editors and the module as the Designer does on exit.</summary>
		public void Dispose()
		{
			CloseForms();
			// the address book reads the selected account's summary on a worker over the same connection (no MARS)
			object book = designer.Manager.GetModuleInfo(AccountsId).ModuleInstance?.ClientInstance;
			System.ComponentModel.BackgroundWorker worker = book == null ? null : (System.ComponentModel.BackgroundWorker)typeof(AccountsModuleControl)
				.GetField("backgroundWorker1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(book);
			for (DateTime deadline = DateTime.Now.AddSeconds(10); worker != null && worker.IsBusy && DateTime.Now < deadline; )
				Application.DoEvents();
			designer.Manager.DisposeModuleInstance(AccountsId);
			Application.DoEvents();
		}

		private object Scalar(string sql, params object[] args)
		{
			return designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, string.Format(sql, args));
		}

		/// <summary>Whether the whole control lies within what each of its containers shows.</summary>
		private static bool Reachable(Control control)
		{
			Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
			for (Control parent = control.Parent; parent != null; parent = parent.Parent)
				if (!parent.RectangleToScreen(parent.ClientRectangle).Contains(bounds))
					return false;
			return true;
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
			// the list loaded without an error shown above it
			Assert.Empty(book.Controls.OfType<WarningPanel>().Single().Items);
			ToolStripDropDownButton add = (ToolStripDropDownButton)book.ToolStrip.Items["btnAddCombo"];
			string login = "novak" + Guid.NewGuid().ToString("N").Substring(0, 6);

			// the editor of a new person, wide enough to show its "Change password": login, contact address, password, then OK
			MasterEditForm editor = OpenedEditor(() => add.DropDownItems[0].PerformClick());
			Assert.True(Reachable(Find<Button>(editor, "btnChagnePassword")));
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
			// the address book lists the new account in its columns: login, first name, surname, firm, street, city
			int row = Enumerable.Range(0, book.DataCollection.Count).Single(i => ((Account)book.DataCollection[i]).Username == login);
			Assert.Equal(new[] { login, "Jan", "Novák", "", "Hlavní 12", "60200 Brno" },
				book.DataGrid.Rows[row].Cells.Cast<DataGridViewCell>().Take(6).Select(c => Convert.ToString(c.FormattedValue).Trim()));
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
			using (ShopStandIn.Start(designer, new AresService(data)))
			{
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
		public void UserFilterOnTheSurnameNarrowsTheAddressBook()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			string surname = "Filtr" + Guid.NewGuid().ToString("N").Substring(0, 6);
			Account found = core.CreateAccount();
			found.Username = "hledany" + Guid.NewGuid().ToString("N").Substring(0, 6);
			found.CreateNewSubject().ContactAddress.Surname = surname;
			found.Save();
			Account other = core.CreateAccount();
			other.Username = "jiny" + Guid.NewGuid().ToString("N").Substring(0, 6);
			other.CreateNewSubject().ContactAddress.Surname = "Jiny";
			other.Save();
			// the user filters' manager the Designer keeps for the modules (frmMain)
			designer.Infrastructure.SetObjectToHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager, new FilterManager(designer.Infrastructure));
			AccountsModuleControl book = ShownAddressBook();

			// "New filter" of the list's filter bar: the editor offers the list's fields; "Surname = ...", then OK
			WithModals(() => book.FilterToolbarControl.ToolBar.Items["tsbAddFilter"].PerformClick(), form =>
			{
				FilterConditionRow row = Find<FilterConditionGrid>(form, "filterConditionGrid").Rows.Single();
				row.Constraints.SelectedItem = row.Constraints.Items.Cast<Quaretix.InShop.UserFilters.Constraint>().Single(c => c.ConstraintName == "LastName");
				((Control)row.ValueComponent.Control).Controls.OfType<TextBox>().Single().Text = surname;
				Click(form, "btnOK");
			});

			List<int> listed = Enumerable.Range(0, book.DataCollection.Count).Select(i => ((Account)book.DataCollection[i]).IDAccount).ToList();
			Assert.Equal(new[] { found.IDAccount }, listed);
		}

		[Fact]
		public void InvalidValueOfAFastFilterIsToldInTheStatusBar()
		{
			AccountsModuleControl book = ShownAddressBook();
			// a fast filter on the last access: the value typed into the filter bar's box goes into its condition
			Quaretix.InShop.UserFilters.Constraint lastAccess = new FilterManager(designer.Infrastructure).GetConstraints(AccountsId).Single(c => c.ConstraintName == "LastAccess");
			Quaretix.InShop.UserFilters.FilterLevel level = new Quaretix.InShop.UserFilters.FilterLevel();
			level.SelectConditions.Add(new Quaretix.InShop.UserFilters.SelectCondition { Constraint = lastAccess, SearchOperator = Quaretix.InShop.UserFilters.EnumSearchOperator.ISEQUAL });
			Quaretix.InShop.UserFilters.Filter filter = new Quaretix.InShop.UserFilters.Filter { Name = "Last access", ModuleID = AccountsId };
			filter.Levels.Add(level);
			book.FastFilters = new List<FastFilter> { new FastFilter(filter, "Last access") };
			ToolStripSplitButton fastFilter = (ToolStripSplitButton)book.FilterToolbarControl.ToolBar.Items["tsFastFilter"];
			fastFilter.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Last access").PerformClick();

			book.FilterToolbarControl.ToolBar.Items["edtSearch"].Text = "not a date";

			// the status bar module (by the GUID the filter bar calls) shows why nothing was filtered
			string expected = designer.Infrastructure.LanguageManager.GetString("Normal", "FilterToolbarControl.FastFilter.InvalidValueFormat");
			Func<string> info = () =>
			{
				UserControl bar = designer.Manager.GetModuleInfo(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"))?.ModuleInstance?.ClientInstance;
				return bar == null ? null : ((StatusStrip)bar.Controls["statusStrip"]).Items["lblInfo"].Text;
			};
			for (DateTime deadline = DateTime.Now.AddSeconds(10); info() != expected && DateTime.Now < deadline; )
				Application.DoEvents();
			Assert.False(string.IsNullOrEmpty(expected));
			Assert.Equal(expected, info());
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
			using (ShopStandIn.Start(designer, new LoyaltyService(data, "exchange", "vymena")))
			{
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

		[Fact]
		public void LoyaltyAccountsOfSelectedCustomersAreSuspendedThroughTheShop()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account customer = core.CreateAccount();
			customer.Username = "pozastaveny" + Guid.NewGuid().ToString("N").Substring(0, 6);
			customer.CreateNewSubject().ContactAddress.Surname = "Pozastavený";
			customer.Save();
			string data = Path.Combine(Path.GetTempPath(), "LoyaltyTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "loyalty.xml"), "<loyalty><account uid=\"" + customer.UniqueID + "\" suspended=\"false\" /></loyalty>");
			using (ShopStandIn.Start(designer, new LoyaltyService(data, "exchange", "vymena")))
			{
				AccountsModuleControl book = ShownAddressBook();
				int row = Enumerable.Range(0, book.DataCollection.Count).Single(i => ((Account)book.DataCollection[i]).IDAccount == customer.IDAccount);
				book.DataGrid.ClearSelection();
				book.DataGrid.Rows[row].Selected = true;
				// the loyalty club's first item suspends the points account in the shop
				ToolStripMenuItem loyalty = (ToolStripMenuItem)book.ContextMenuStrip.Items[2];
				WithModals(() => loyalty.DropDownItems[0].PerformClick(), form => form.Close());

				Assert.Contains("suspended=\"true\"", File.ReadAllText(Path.Combine(data, "loyalty.xml")));
			}
		}
	}
}
