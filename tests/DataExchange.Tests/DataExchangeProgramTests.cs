/*
 * Drives the DataExchange program end to end through ExchangeProgram, which each test creates and
 * disposes and which supplies a database (Db, Query), a shop folder (ShopData), a program folder
 * (ProgramDir), batch writing, runs and the log. A test seeds rows and files, runs a batch with
 * login arguments, then checks the exit code (0 when work was done, 2 on an error, 4 when there
 * was nothing to do), the files written and the rows stored. Two tests load DataExchange.exe by
 * reflection instead: one scans its IL for the text numbers it asks for, one checks how its
 * settings file survives a failed load. Tests run one at a time for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Tests;
using Xunit;

// each test runs the program against its own database and shop; the runs are long, so one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.DataExchange.Tests
{
	public class DataExchangeProgramTests
	{
		/// <summary>
		/// Each insert uses the id read just before it, so the order matters; MAX picks the new row
		/// only because this test's database has no other writer at that moment. The product gets
		/// the name for language 1, its unique id doubles as the text id, and its stock is 5.
		/// </summary>
		private static void AddProduct(ExchangeProgram program, string uniqueID, string catalogueNumber, string name)
		{
			program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ProductBase (strCatalogueNumber) VALUES (@number)", new SqlParameter("@number", catalogueNumber));
			object productBase = program.Db.ExecuteScalar("", CommandType.Text, "SELECT MAX(intIDProductBase) FROM ProductBase");
			program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ProductBaseLangAttrs (intIDProductBase, intIDLanguage, strName) VALUES (@base, 1, @name)", new SqlParameter("@base", productBase), new SqlParameter("@name", name));
			program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ISObject (strUniqueID, strTextID) VALUES (@uid, @uid)", new SqlParameter("@uid", uniqueID));
			object isObject = program.Db.ExecuteScalar("", CommandType.Text, "SELECT MAX(intIDISObject) FROM ISObject");
			program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO Product (intIDISObject, intIDProductBase, numAmountInStore) VALUES (@io, @base, 5)", new SqlParameter("@io", isObject), new SqlParameter("@base", productBase));
		}

		[Fact]
		public void CatalogueBatchExportsTheProductsToXmlAndCsv()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				AddProduct(program, "P-100", "KAT-100", "Rohlik");
				AddProduct(program, "P-200", "KAT-200", "Chleba");

				// exportstore.osf: the whole catalogue from the shop database to files, no server
				Assert.Equal(0, program.Run("exportstore.osf", "username=admin", "password=" + ExchangeProgram.AdminPassword, "storeroom=0"));

				// Output lands in Data/Out under the program folder; a CSV row starts with unique
				// id, catalogue number and the quoted name, e.g. P-100;KAT-100;"Rohlik".
				string dir = Path.Combine(program.ProgramDir, "Data", "Out");
				string xml = File.ReadAllText(Path.Combine(dir, "PRODUCT.xml"));
				Assert.Contains("UniqueID=\"P-100\"", xml);
				Assert.Contains("UniqueID=\"P-200\"", xml);
				string[] csv = File.ReadAllLines(Path.Combine(dir, "products.csv"));
				Assert.Contains(csv, l => l.StartsWith("P-100;KAT-100;\"Rohlik\""));
				Assert.Contains(csv, l => l.StartsWith("P-200;KAT-200;\"Chleba\""));
			}
		}

		[Fact]
		public void StoreUploadArrivesAtTheShop()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				AddProduct(program, "P-300", "KAT-300", "Mleko");
				// Apart from the product, this run differs from the next test only by
				// local_to_server_uploadstore=1, which ends with 0 and a delivered upload instead
				// of 2.
				string batch = program.WriteBatch("upload.osf", "Upload =3;Odeslani katalogu;1;http://shop/update_store.asp");

				Assert.Equal(0, program.Run(batch, "username=admin", "password=" + ExchangeProgram.AdminPassword, "storeroom=0", "local_to_server_uploadstore=1"));

				// Exactly one zip must reach the shop's uploads folder, and the shop's store must
				// hold the product XML with the new unique id.
				Assert.Single(Directory.GetFiles(Path.Combine(program.ShopData, "uploads"), "*.zip"));
				Assert.Contains("UniqueID=\"P-300\"", File.ReadAllText(Path.Combine(program.ShopData, "store", "PRODUCT.xml")));
			}
		}

		[Fact]
		public void RefusedUploadOfTheChangedCatalogueEndsWithErrorWithoutWaitingForAClick()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				AddProduct(program, "P-310", "KAT-310", "Maslo");
				string batch = program.WriteBatch("upload.osf", "Upload =3;Odeslani katalogu;1;http://shop/update_store.asp");

				// the changed catalogue's upload asks the licence server first, which refuses; with suppresserrormessages
				// (Run adds it) no message waits for a click, so the program ends by itself
				Assert.Equal(2, program.Run(batch, "username=admin", "password=" + ExchangeProgram.AdminPassword, "storeroom=0"));
				// A refused upload leaves no uploads folder at all.
				Assert.False(Directory.Exists(Path.Combine(program.ShopData, "uploads")));
			}
		}

		[Fact]
		public void DownloadOfTwoOrdersLandsInTheDatabase()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				AddProduct(program, "P-401", "KAT-401", "Hrnek");
				AddProduct(program, "P-402", "KAT-402", "Talir");
				// IDProduct 1 and 2 are the ids of the two products just added to this test's
				// fresh database; the final query expects them back as KAT-401 and KAT-402.
				Directory.CreateDirectory(Path.Combine(program.ShopData, "store"));
				File.WriteAllText(Path.Combine(program.ShopData, "store", "CUSTOMER.xml"),
					"<CUSTOMER Mode=\"changes\"><CUSTOMER Username=\"novak@example.cz\" Disabled=\"0\" /></CUSTOMER>");
				File.WriteAllText(Path.Combine(program.ShopData, "store", "ORDER.xml"),
					"<ORDER Mode=\"changes\">" +
					"<ORDER UniqueID=\"O-1\" OrderNumber=\"2024001\" Customer=\"novak@example.cz\" State=\"1\" CreatedOn=\"2024-05-20T10:00:00\" Note=\"rychle\" />" +
					"<ORDER UniqueID=\"O-2\" OrderNumber=\"2024002\" Customer=\"novak@example.cz\" State=\"1\" CreatedOn=\"2024-05-21T11:30:00\" />" +
					"</ORDER>");
				// the first order's two products, joined to it by its number
				File.WriteAllText(Path.Combine(program.ShopData, "store", "ORDEREDPRODUCT.xml"),
					"<ORDEREDPRODUCT Mode=\"changes\">" +
					"<ORDEREDPRODUCT OrderNumber=\"2024001\" IDProduct=\"1\" Pieces=\"2\" PiecePrice=\"100\" PiecePriceWithVAT=\"121\" VATRateValue=\"21\" ProductNameForCust=\"Hrnek\" ProductNameForMerch=\"Hrnek\" />" +
					"<ORDEREDPRODUCT OrderNumber=\"2024001\" IDProduct=\"2\" Pieces=\"3\" PiecePrice=\"50\" PiecePriceWithVAT=\"56\" VATRateValue=\"12\" ProductNameForCust=\"Talir\" ProductNameForMerch=\"Talir\" />" +
					"</ORDEREDPRODUCT>");
				// Customers are downloaded before orders in the same batch, and each order's
				// Customer names the username from CUSTOMER.xml.
				string batch = program.WriteBatch("download.osf",
					"Customers =3;Stazeni zakazniku;1;http://shop/customers/select.asp",
					"Orders =3;Stazeni objednavek;1;http://shop/orders/select.asp");

				Assert.Equal(0, program.Run(batch, "username=admin", "password=" + ExchangeProgram.AdminPassword, "storeroom=0"));

				DataTable orders = program.Query("SELECT o.strOrderNumber, a.strUsername FROM [Order] o JOIN Account a ON a.intIDAccount = o.intIDAccount ORDER BY o.strOrderNumber");
				Assert.Equal(new[] { "2024001", "2024002" }, orders.Rows.Cast<DataRow>().Select(r => (string)r[0]));
				Assert.All(orders.Rows.Cast<DataRow>(), r => Assert.Equal("novak@example.cz", r[1]));
				DataTable products = program.Query("SELECT pb.strCatalogueNumber, op.numPieces, op.numPiecePrice, op.numPiecePriceWithVAT, op.numVATRateValue, op.strProductNameForMerch " +
					"FROM OrderedProduct op JOIN [Order] o ON o.intIDOrder = op.intIDOrder JOIN Product p ON p.intIDProduct = op.intIDProduct " +
					"JOIN ProductBase pb ON pb.intIDProductBase = p.intIDProductBase WHERE o.strOrderNumber = '2024001' ORDER BY pb.strCatalogueNumber");
				// Each row joins its columns with "|", e.g. the first ORDEREDPRODUCT line must
				// come back as KAT-401 with 2 pieces at 100, 121 with VAT and a rate of 21.
				Assert.Equal(new[] { "KAT-401|2|100|121|21|Hrnek", "KAT-402|3|50|56|12|Talir" }, products.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
				// confirmed downloads are not offered again
				Assert.True(File.Exists(Path.Combine(program.ShopData, "store", "confirmed", "ORDER.xml")));
				// and the economic system gets them as text (the CSV export after the download)
				Assert.Contains("2024002", File.ReadAllText(Path.Combine(program.ProgramDir, "Data", "In", "orders.txt")));
			}
		}

		[Fact]
		public void ImportFromInShop3BringsTheProductAndTheCustomerOfTheChosenFolder()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				// the shop as the Designer starts the import: its language, the economic system switched on, its session
				ShopTestDatabase.AddCzechLanguageAndProfile(program.Db);
				// SCOPE_IDENTITY chains each settings row to the one inserted before it (section,
				// subsection, value ESEnabled=1); the last statement adds a session for admin,
				// whose id is passed to the run as sessionid.
				program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO GlobalSettSection (strSectionCode) VALUES ('ESSETTINGS'); " +
					"INSERT INTO GlobalSettSubSection (intIDGlobalSettSection, strSubSectionCode) VALUES (SCOPE_IDENTITY(), 'ESSETTINGS'); " +
					"INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strValue) VALUES (SCOPE_IDENTITY(), 'ESEnabled', '1'); " +
					"INSERT INTO [Session] (intIDAccount, datCreated) VALUES ((SELECT intIDAccount FROM Account WHERE strUsername = 'admin'), GETDATE())");
				object session = program.Db.ExecuteScalar("", CommandType.Text, "SELECT MAX(intIDSession) FROM [Session]");
				// the old Designer's folder with one shop and its export in Data/Out; the Designer itself (a Windows
				// program) is not started. The folder last chosen is not a Designer's, so the dialog looks for one
				string designer = Path.Combine(program.Root, "inshop3");
				Directory.CreateDirectory(Path.Combine(designer, "Workspaces"));
				Directory.CreateDirectory(Path.Combine(designer, "Data", "Out"));
				// The folder holds an empty inshop.exe, a workspace list naming one shop key
				// obchod3, and the store and customer exports in Data/Out.
				File.WriteAllText(Path.Combine(designer, "inshop.exe"), "");
				File.WriteAllText(Path.Combine(designer, "Workspaces", "Description.ini"), "[List]\n1=obchod3\n[obchod3]\nName=Obchod\n");
				File.WriteAllText(Path.Combine(designer, "Data", "Out", "store.txt"), "UniqueID;Code;Name;AmountInStore\n\"I3-01\";\"I3-01\";\"Hrnek\";4\n");
				File.WriteAllText(Path.Combine(designer, "Data", "Out", "customers.txt"), "Username\n\"novak@example.cz\"\n");
				// SelectedShopKey matches the key in Description.ini, while SelectedDesignerPath
				// is program.Root, which holds none of these files.
				File.WriteAllText(Path.Combine(program.Root, "config", "DataExchangeSettings.ini"), "[SETTINGS]\nIgnoreDesignerVersionCheck=1\n" +
					"[USER_PREFERENCES]\nSelectedDesignerPath=" + program.Root + "\nSelectedShopKey=obchod3\nImportOrders=0\n[ACTIONS]\nDesignerExport_Disabled=1\n");

				// the folder is chosen in the dialog (typed on in its field) and confirmed
				Assert.Equal(0, program.RunTyping(program.Root, "/inshop3", "importfrominshop3", "storeroom=0", "sessionid=" + session));

				// Code from store.txt becomes the catalogue number and Name the product's name, so
				// the row must read I3-01|Hrnek.
				DataTable product = program.Query("SELECT pb.strCatalogueNumber, la.strName FROM Product p JOIN ProductBase pb ON pb.intIDProductBase = p.intIDProductBase " +
					"JOIN ProductBaseLangAttrs la ON la.intIDProductBase = pb.intIDProductBase JOIN ISObject o ON o.intIDISObject = p.intIDISObject WHERE o.strUniqueID = 'I3-01'");
				Assert.Equal("I3-01|Hrnek", string.Join("|", product.Rows.Cast<DataRow>().Single().ItemArray));
				Assert.Single(program.Query("SELECT intIDAccount FROM Account WHERE strUsername = 'novak@example.cz'").Rows.Cast<DataRow>());
			}
		}

		[Fact]
		public void BatchWithNothingToDoEndsWithNoWork()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				string batch = program.WriteBatch("pause.osf", "Pause =4;Pauza;1;");
				// A batch whose only line is a pause ends with 4.
				Assert.Equal(4, program.Run(batch, "username=admin", "password=" + ExchangeProgram.AdminPassword, "storeroom=0"));
			}
		}

		[Fact]
		public void EveryNumberedTextTheProgramAsksForIsInItsCzechPack()
		{
			// the numbers DataExchange.exe passes to LanguageManager.GetString(int) (literals and StringId/LangID alike): the constant loaded just before the call
			string root = Path.Combine(ExchangeProgram.RepositoryRoot(), "DataExchange", "bin");
			Assembly program = Assembly.LoadFrom(Path.Combine(root, "Debug", "DataExchange.exe"));
			// Every public OpCode keyed by its Value; two-byte codes have values of the form
			// 0xFExx.
			Dictionary<short, OpCode> opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
			SortedSet<int> numbers = new SortedSet<int>();
			foreach (Type type in program.GetTypes())
				foreach (MethodBase method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Cast<MethodBase>()
					.Concat(type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)))
				{
					// Methods without a body (abstract or extern) give an empty array and are
					// skipped.
					byte[] il = method.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
					int? constant = null;
					for (int i = 0; i < il.Length; )
					{
						// A 0xFE byte starts a two-byte opcode, so the next byte completes its
						// key.
						OpCode op = opCodes[il[i] == 0xFE ? unchecked((short)(0xFE00 | il[i + 1])) : il[i]];
						i += op.Size;
						// Operand size by type: none 0, short forms 1, InlineVar 2, 64-bit and
						// double 8, switch 4 plus 4 per target (the count read at i, e.g. 3
						// targets give 16), and 4 for the rest.
						int operand = op.OperandType == OperandType.InlineNone ? 0 : op.OperandType == OperandType.ShortInlineBrTarget || op.OperandType == OperandType.ShortInlineI || op.OperandType == OperandType.ShortInlineVar ? 1
							: op.OperandType == OperandType.InlineVar ? 2 : op.OperandType == OperandType.InlineI8 || op.OperandType == OperandType.InlineR ? 8 : op.OperandType == OperandType.InlineSwitch ? 4 + 4 * BitConverter.ToInt32(il, i) : 4;
						// A call right after a constant load takes that constant as its last
						// argument, which for GetString(int) is its only one.
						if ((op == OpCodes.Call || op == OpCodes.Callvirt) && constant.HasValue)
						{
							// The call's operand is a method token, resolved in the manifest
							// module with the type's and method's generic arguments.
							MethodBase called = program.ManifestModule.ResolveMethod(BitConverter.ToInt32(il, i), type.IsGenericType ? type.GetGenericArguments() : null, method.IsGenericMethod ? method.GetGenericArguments() : null);
							if (called.DeclaringType == typeof(LanguageManager) && called.Name == "GetString" && called.GetParameters().Single().ParameterType == typeof(int))
								numbers.Add(constant.Value);
						}
						// Only the instruction just before a call counts: ldc.i4 reads four bytes,
						// ldc.i4.s a signed byte, ldc.i4.m1 gives -1, and ldc.i4.0 to ldc.i4.8
						// take the digit at index 7 of the name (ldc.i4.7 gives 7); ldc.i4.s also
						// matches that prefix but is caught earlier. Any other instruction resets
						// the constant to null.
						constant = op == OpCodes.Ldc_I4 ? BitConverter.ToInt32(il, i) : op == OpCodes.Ldc_I4_S ? (sbyte)il[i] : op.Name.StartsWith("ldc.i4.") ? (op == OpCodes.Ldc_I4_M1 ? -1 : op.Name[7] - '0') : (int?)null;
						i += operand;
					}
				}
			// One number the scan must find, so a scan that found nothing cannot pass the check on
			// the pack below.
			Assert.Contains(3847, numbers);

			// the Czech pack as the program selects it from its languages folder
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(root, "languages");
			languages.LoadLanguages();
			Assert.True(languages.SelectLanguage("cs-CZ"));
			// GetString gives an empty string for a number the selected pack lacks, so any such
			// number fails the test.
			Assert.Empty(numbers.Where(n => languages.GetString(n) == string.Empty));
		}

		[Fact]
		public void SettingsFileHeldByAnotherProgramWhileLoadingIsNotOverwrittenByTheNextChange()
		{
			// A unique file name keeps runs from sharing one settings file.
			string file = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N") + ".ini");
			File.WriteAllText(file, "[USER_PREFERENCES]\nSelectedShopKey=obchod3\n");
			Type settingsType = Assembly.LoadFrom(Path.Combine(ExchangeProgram.RepositoryRoot(), "DataExchange", "bin", "Debug", "DataExchange.exe"))
				.GetType("Quaretix.InShop.DataExchange.DataExchangeSettings");
			object settings;
			// The file is held open with no sharing while the settings object is built, so its
			// load cannot read the file.
			using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				settings = Activator.CreateInstance(settingsType, file);
			// After the handle is released, changing a setting must not write back settings that
			// lost SelectedShopKey in the failed load.
			settingsType.GetProperty("PauseOnEnd").SetValue(settings, true);
			Assert.Contains("SelectedShopKey=obchod3", File.ReadAllText(file));
			File.Delete(file);
		}

		[Fact]
		public void WrongLoginEndsWithErrorAndTheLogNamesIt()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				// With a wrong password the run ends with 2, the log carries the invalid-login
				// message and no export is written.
				Assert.Equal(2, program.Run("exportstore.osf", "username=admin", "password=spatne", "storename=obchod"));
				Assert.Contains("Neplatné přihlašovací údaje", program.Log);
				Assert.False(File.Exists(Path.Combine(program.ProgramDir, "Data", "Out", "PRODUCT.xml")));
			}
		}
	}
}
