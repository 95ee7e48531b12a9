/*
 * Tests the database-only import of MainExchanger. Each test seeds Manufacturer rows, each tied to
 * an ISObject row. It then writes a one-table MANUFACTURER.xml in changes mode and a matching
 * import config into a fresh folder under the program root. After running OnlyImportToDB, it
 * checks the stored rows, the finish state and the order of the raised events. Import blocks until
 * onExchangeCompleted fires, so every assertion sees the finished exchange. Manufacturers reads
 * the table back as sorted strings, so whole row sets can be compared as arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Quaretix.InShop.DataExchange.Tests
{
	public class ExchangeEngineTests
	{
		/// <summary>
		/// Imports MANUFACTURER.xml (the given records) into the database of the program's root by OnlyImportToDB;
		/// returns the result and the names of the events in the order they came.
		/// </summary>
		private static ResultData Import(ExchangeProgram program, string records, EnumImportMode mode, bool insertDisabled, List<string> events)
		{
			// Each call gets its own GUID-named folder, so two imports in one test never share
			// data, config or protocol files.
			string dir = Path.Combine(program.Root, "import-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "MANUFACTURER.xml"), "<MANUFACTURER Mode=\"changes\">" + records + "</MANUFACTURER>");
			string config = Path.Combine(dir, "import_cfg.xml");
			File.WriteAllText(config, "<IMPORT><MANUFACTURER ISobjectType=\"Manufacturer\"><UniqueID /><Name /></MANUFACTURER></IMPORT>");

			// ForcedImportType carries the EnumImportMode as its int value. InsertDisabled, set
			// below, controls whether records unknown to the database may be added.
			MainExchanger exchanger = new MainExchanger(Path.Combine(program.Root, "Config", "config.xml"), "0", "admin", ExchangeProgram.AdminPassword, EnumExchangeMethod.Second);
			exchanger.UserData.ImportXmlDocument = config;
			exchanger.UserData.ForcedImportType = (int)mode;
			exchanger.UserData.InsertDisabled = insertDisabled;
			exchanger.UserData.ProtocolPath = Path.Combine(dir, "protocol.xml");
			// OnBeforeAction must return one Guid per action through its out parameter, so a new
			// Guid is made for each action string.
			exchanger.OnBeforeAction += (string[] actions, out Guid[] guids) => { events.Add("Before"); guids = actions.Select(a => Guid.NewGuid()).ToArray(); };
			exchanger.OnActionsCreated += (s, e) => events.Add("ActionsCreated");
			// The handler records Init and then sets the action's InitFinishedSignal itself.
			exchanger.OnInitAction += a => { events.Add("Init"); a.InitFinishedSignal.Set(); };
			exchanger.OnNextAction += a => events.Add("Next");
			exchanger.OnFinishSubAction += a => events.Add("FinishSub");
			exchanger.OnFinishAction += a => events.Add("Finish");
			ResultData result = null;
			ManualResetEvent completed = new ManualResetEvent(false);
			// result is assigned before completed is set, so it already holds the ResultData when
			// WaitOne returns.
			exchanger.onExchangeCompleted += r => { events.Add("Completed"); result = r; completed.Set(); };
			exchanger.OnlyImportToDB(dir);
			// Waits at most 60 seconds, so a stalled exchange fails the test instead of hanging
			// it.
			Assert.True(completed.WaitOne(60000));
			return result;
		}

		private static void AddManufacturer(ExchangeProgram program, string uniqueID, string name)
		{
			// The ISObject row goes in first. The Manufacturer row then links to it through
			// MAX(intIDISObject), so the two inserts must run back to back.
			program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ISObject (strUniqueID) VALUES (@uid)", new SqlParameter("@uid", uniqueID));
			program.Db.ExecuteNonQuery(CommandType.Text, "INSERT INTO Manufacturer (intIDISObject, strName) VALUES ((SELECT MAX(intIDISObject) FROM ISObject), @name)", new SqlParameter("@name", name));
		}

		private static string[] Manufacturers(ExchangeProgram program)
		{
			// Ordering by strUniqueID makes the result independent of insertion order; a row M-1
			// named Novy reads as "M-1=Novy".
			return program.Query("SELECT o.strUniqueID, m.strName FROM Manufacturer m JOIN ISObject o ON o.intIDISObject = m.intIDISObject ORDER BY o.strUniqueID")
				.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).ToArray();
		}

		[Fact]
		public void ImportInsertsUpdatesAndDeletesByTheRecordsInTheEventOrderOfTheCallers()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				AddManufacturer(program, "M-1", "Stary");
				AddManufacturer(program, "M-2", "Zrusit");
				List<string> events = new List<string>();

				// One record of each kind: M-1 renamed, M-2 flagged Deleted="1" and M-3 unknown,
				// all in mode None.
				ResultData result = Import(program, "<MANUFACTURER UniqueID=\"M-1\" Name=\"Novy\" /><MANUFACTURER UniqueID=\"M-2\" Deleted=\"1\" /><MANUFACTURER UniqueID=\"M-3\" Name=\"Pridany\" />", EnumImportMode.None, false, events);

				Assert.Equal(EnumFinishState.OK, result.Result);
				Assert.Equal(new[] { "M-1=Novy", "M-3=Pridany" }, Manufacturers(program));
				// One table gives exactly one Init, Next, FinishSub and Finish between
				// ActionsCreated and Completed.
				Assert.Equal(new[] { "Before", "ActionsCreated", "Init", "Next", "FinishSub", "Finish", "Completed" }, events);
			}
		}

		[Fact]
		public void ReplaceDeletesWhatTheFileLacksAndInsertDisabledKeepsNewRecordsOut()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				AddManufacturer(program, "M-1", "Jedna");
				AddManufacturer(program, "M-2", "Dva");

				// Under Replace, M-1 is absent from the file and is removed, while M-2 stays.
				Import(program, "<MANUFACTURER UniqueID=\"M-2\" Name=\"Dva\" />", EnumImportMode.Replace, false, new List<string>());
				Assert.Equal(new[] { "M-2=Dva" }, Manufacturers(program));

				// With InsertDisabled the unknown M-9 is not added, so the table is unchanged.
				Import(program, "<MANUFACTURER UniqueID=\"M-9\" Name=\"Novy\" />", EnumImportMode.None, true, new List<string>());
				Assert.Equal(new[] { "M-2=Dva" }, Manufacturers(program));
			}
		}

		[Fact]
		public void RecordWithoutKeyIsReportedAndTheRestImported()
		{
			using (ExchangeProgram program = new ExchangeProgram())
			{
				// The first record has no UniqueID, so it has no key to match or insert by.
				ResultData result = Import(program, "<MANUFACTURER Name=\"Bez klice\" /><MANUFACTURER UniqueID=\"M-5\" Name=\"Pet\" />", EnumImportMode.None, false, new List<string>());

				// One keyless record gives FinishedWithWarnings with exactly one error, and the
				// keyed record is still stored.
				Assert.Equal(EnumFinishState.FinishedWithWarnings, result.Result);
				Assert.Single(result.Errors);
				Assert.Equal(new[] { "M-5=Pet" }, Manufacturers(program));
			}
		}
	}
}
