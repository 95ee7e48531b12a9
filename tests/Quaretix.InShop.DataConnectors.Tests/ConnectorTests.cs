/*
 * Tests of the data-connector framework that need no shop database. They cover saving and
 * reloading a configuration with one section split into its own file, running an external program
 * as an import source under a timeout, the events raised by repeated imports, CSV splitting and
 * EET record formatting. The program tests write a shell script into a temporary folder and mark
 * it executable with chmod, so they need a Unix-like system with /bin/sh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Provider;
using Quaretix.InShop.DataConnectors.Relations;
using Xunit;
using Record = Quaretix.InShop.DataConnectors.Relations.Record;

// the framework's protocol (LogManager) is process-wide: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.DataConnectors.Tests
{
	/// <summary>
	/// A connector that runs an external program as its data source, the way the accounting connectors do.
	/// </summary>
	public class ProgramConnector : DataConnector
	{
		/// <summary>
		/// Adds nothing to ProcessDataProvider. GetDataProvider builds a new one from the
		/// connector's configuration, so imports run the program given by the import binding's
		/// Address.
		/// </summary>
		private class ProgramProvider : ProcessDataProvider
		{
			public ProgramProvider(Configuration configuration) : base(configuration, null) { }
		}

		public ProgramConnector(Configuration configuration) : base(configuration, null, null) { }

		protected override DataProvider GetDataProvider()
		{
			return new ProgramProvider(Configuration);
		}
	}

	public class ConnectorTests
	{
		/// <summary>
		/// Each test gets its own folder in the temp directory, named with a GUID without dashes,
		/// and deletes it recursively at its end.
		/// </summary>
		private static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dataconn-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void ConfigurationIsSavedAndLoadedBackEqual()
		{
			string dir = NewFolder();
			Configuration cfg = new Configuration();
			// (lists the constructor leaves null come back empty)
			cfg.OwnFieldsMapping = new List<Mapping>();
			cfg.LanguagesMapping = new List<Mapping>();
			cfg.StoreMapping = new List<Mapping>();
			cfg.PreferenceSection.Add(new Preference { Name = "ImportDataFromFiles", Value = "True" });
			cfg.Channels.Import.Binding.Address = "/opt/es/export";
			cfg.Channels.Import.Binding.Parameters.Add(new Parameter("-db:", "shop"));
			cfg.Channels.Import.Entites.Add(new ExchangeEntity { Name = "ImportProduct", TransferElements = new List<Transfer>() });
			cfg.DefaultRelationDatabase.Tables.Add(new Table { Name = "Products", Records = new List<Record> { new Record("A-1", "E-1") } });
			// the relation tables go to a file of their own
			cfg.StandaloneConfigurations.Add(new StandaloneConfiguration { PropertyPath = "DefaultRelationDatabase", File = "relations.xml" });
			// The main file's name comes from NamePattern filled with "Shop". The split-out file
			// is written beside it, as reading relations.xml from the same folder shows.
			string path = Path.Combine(dir, string.Format(Configuration.NamePattern, "Shop"));
			ConfigurationManager.Save(cfg, path);

			// The relation record's value is written only to relations.xml, never to the main
			// file.
			Assert.DoesNotContain("E-1", File.ReadAllText(path));
			Assert.Contains("E-1", File.ReadAllText(Path.Combine(dir, "relations.xml")));
			Configuration loaded = ConfigurationManager.Load(path);
			// Load records the path it read from and pulls the split-out section back in, so
			// serializing the saved and loaded objects gives identical XML.
			Assert.Equal(path, loaded.Path);
			Assert.True(loaded.PreferenceWraper.ImportDataFromFiles);
			Assert.Equal(Serialize(cfg), Serialize(loaded));

			// the list of split-out sections cannot split out itself
			cfg.StandaloneConfigurations.Add(new StandaloneConfiguration { PropertyPath = "StandaloneConfigurations", File = "self.xml" });
			DataConnectorConfigurationException error = Assert.Throws<DataConnectorConfigurationException>(() => ConfigurationManager.Save(cfg, path));
			Assert.IsType<StandaloneDisableException>(error.InnerException);
			Assert.Contains("standalone", error.InnerException.Message);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Serializes the whole configuration with XmlSerializer, so two configurations can be
		/// compared as text.
		/// </summary>
		private static string Serialize(Configuration cfg)
		{
			StringWriter sw = new StringWriter();
			new System.Xml.Serialization.XmlSerializer(typeof(Configuration)).Serialize(sw, cfg);
			return sw.ToString();
		}

		[Fact]
		public void ProgramOverItsTimeoutIsKilledAndReported()
		{
			string dir = NewFolder();
			string script = Path.Combine(dir, "export.sh");
			string marker = Path.Combine(dir, "finished");
			// The script sleeps 3 seconds and then creates the file named by its first argument.
			// With a 1-second timeout, the marker appears only if the process outlives its
			// timeout.
			File.WriteAllText(script, "#!/bin/sh\nsleep 3\ntouch \"$1\"\n");
			Process.Start("chmod", "+x " + script).WaitForExit();

			Configuration cfg = new Configuration();
			cfg.Channels.Import.Binding.Address = script;
			cfg.Channels.Import.Binding.Timeout = 1;
			// An empty parameter name passes the marker path as a bare argument.
			cfg.Channels.Import.Binding.Parameters.Add(new Parameter("", marker));
			cfg.Channels.Import.Entites.Add(new ExchangeEntity { Name = "ImportProduct" });
			ProgramConnector connector = new ProgramConnector(cfg) { ImportProduct = Mode.All };
			List<ExecutedFailEventArgs> failed = new List<ExecutedFailEventArgs>();
			connector.ExecuteFailed += (s, e) => failed.Add(e);
			Stopwatch watch = Stopwatch.StartNew();
			connector.ExecuteImport();

			// Returning in under 3 seconds shows the import did not wait for the script. The
			// single failure is reported by the provider's data-selection step as a
			// MethodTimeoutException.
			Assert.True(watch.Elapsed.TotalSeconds < 3);
			ExecutedFailEventArgs failure = failed.Single();
			Assert.Equal(ActionsIdentifier.DataProviderSelectData, failure.ActionIdentifier);
			Assert.IsType<MethodTimeoutException>(failure.Exception);
			Assert.Equal("Method did not respond in time.", failure.Exception.Message);
			// After the script's sleep has passed, the marker is still missing, so the process was
			// killed rather than left running.
			Thread.Sleep(3000);
			Assert.False(File.Exists(marker));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void SecondImportOnTheSameConnectorReportsOnce()
		{
			string dir = NewFolder();
			string script = Path.Combine(dir, "export.sh");
			// The script exits at once with 0. Both handlers record every completed or failed
			// action, so the list holds the full event sequence in order.
			File.WriteAllText(script, "#!/bin/sh\nexit 0\n");
			Process.Start("chmod", "+x " + script).WaitForExit();

			Configuration cfg = new Configuration();
			cfg.Channels.Import.Binding.Address = script;
			cfg.Channels.Import.Binding.Timeout = 30;
			cfg.Channels.Import.Entites.Add(new ExchangeEntity { Name = "ImportProduct" });
			ProgramConnector connector = new ProgramConnector(cfg) { ImportProduct = Mode.All };
			List<ActionsIdentifier> reported = new List<ActionsIdentifier>();
			connector.ExecuteCompleted += (s, e) => reported.Add(e.ActionIdentifier);
			connector.ExecuteFailed += (s, e) => reported.Add(e.ActionIdentifier);
			connector.ExecuteImport();
			// first marks where the second run's reports begin. Comparing the two halves shows the
			// handlers fire once per event and not once per earlier run.
			int first = reported.Count;
			connector.ExecuteImport();

			// the second run reports just what the first did, not once more per earlier run
			Assert.Equal(ActionsIdentifier.Import, reported[first - 1]);
			Assert.Equal(reported.Take(first), reported.Skip(first));
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Inside a quoted value, a doubled quote is one literal quote. So "24""" gives 24" without
		/// ending the value early, and the unquoted 32 stays as it is.
		/// </summary>
		[Fact]
		public void CsvValueEndingInAnEscapedQuoteStaysOneValue()
		{
			// parameter values in inches, as the Money connectors' CreateParameters splits them
			Assert.Equal(new[] { "24\"", "27\"", "32" }, Quaretix.InShop.Utils.ExtensionMethods.SplitCSV("\"24\"\"\",\"27\"\"\",32").ToArray());
		}

		[Fact]
		public void EetRecordIsPrintedUnderACzechCulture()
		{
			// Switches to cs-CZ, whose decimal separator is a comma, and restores the old culture
			// in finally so later tests keep theirs. The expected text still shows 121.50 with a
			// point, as written in the record.
			System.Globalization.CultureInfo saved = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("cs-CZ");
			try
			{
				System.Xml.XPath.XPathNavigator record = new System.Xml.XPath.XPathDocument(new StringReader(
					"<EET><RECORD><RECEIVEDTRANSFERID>fik-1</RECEIVEDTRANSFERID><PAIDAMOUNT>121.50</PAIDAMOUNT></RECORD></EET>")).CreateNavigator();
				// The formatter replaces each {:Name:} placeholder with a value from the selected
				// RECORD node, here the FIK, the paid amount and the currency CZK.
				Utils.EetStringFormator formator = new Utils.EetStringFormator { LastEETTransferRecord = record.Select("/EET/RECORD") };

				Assert.Equal("FIK fik-1, 121.50 CZK", formator.Format("FIK {:ShowFIK:}, {:ShowPaidAmount:} {:ShowPaidCurrency:}"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = saved;
			}
		}
	}
}
