/*
 * Tests how Conversions turns raw import text into typed field values. The first test writes a
 * semicolon-separated, quoted file in code page 1250, has initImportTable work out its quoting,
 * reads one row with CsvReader and checks each column's conversion. The other tests call getField
 * directly on single strings. Two tests switch the thread to cs-CZ and restore the previous
 * culture afterwards.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Threading;
using LumenWorks.Framework.IO.Csv;
using Xunit;

namespace RalsaRel.Tests
{
	public class ConversionsTests
	{
		[Fact]
		public void SemicolonFileWithQuotesGivesTypedValues()
		{
			// A fresh folder per run keeps parallel or repeated runs apart; it is deleted at the
			// end of the test.
			string dir = Path.Combine(Path.GetTempPath(), "ralsarel-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "Store.txt"),
				"\"ItemID\";\"Name\";\"Stock\";\"Active\";\"Price\";\"LevelPath\";\"Note\"\r\n" +
				"\"15\";\"Chair 5\" oak; brown\";\"\";\"ano\";\"2.5\";\" /Home \\/ /Chairs/\";\"***\"\r\n",
				Encoding.GetEncoding(1250));

			// a Czech user: a decimal point that is not the local separator is read the en-US way
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// The culture is set before Conversions is constructed, so the object sees cs-CZ from
			// the start.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
			Conversions conversions = new Conversions(new ZI3Context(dir, true, null, null));
			string quote = null;
			QuoteHandlingMethod handling = QuoteHandlingMethod.IgnoreQuotes;
			// Both values come back through ref: quote must be non-null afterwards, because
			// quote[0] is read below, and handling must change from IgnoreQuotes.
			conversions.initImportTable("Store.txt", ref quote, ref handling);
			Assert.Equal(QuoteHandlingMethod.RequireQuotes, handling);

			// The file is read back in the same code page 1250 it was written in. The Name value
			// holds a quote and a semicolon, and must still arrive as one field.
			using (CsvReader reader = new CsvReader(new StreamReader(Path.Combine(dir, "Store.txt"), Encoding.GetEncoding(1250)), true, ';', quote[0], handling, '\\', '#', true))
			{
				Assert.True(reader.ReadNextRecord());
				// The row is set up here, before any getField call reads from it.
				conversions.SetupActualRow(reader);
				bool ignored;
				Assert.Equal(15, conversions.getField("ItemID", "ID", reader["ItemID"], typeof(int), out ignored));
				Assert.Equal("Chair 5\" oak; brown", conversions.getField("Name", "Name", reader["Name"], typeof(string), out ignored));
				// An empty number column gives null rather than 0.
				Assert.Null(conversions.getField("Stock", "Stock", reader["Stock"], typeof(short), out ignored));
				Assert.Equal(true, conversions.getField("Active", "Active", reader["Active"], typeof(bool), out ignored));
				Assert.Equal(2.5m, conversions.getField("Price", "Price", reader["Price"], typeof(decimal), out ignored));
				// The stored path " /Home \/ /Chairs/" loses its spaces, escapes and outer slashes
				// and becomes "Home/Chairs".
				Assert.Equal("Home/Chairs", conversions.getField("LevelPath", "LevelPath", reader["LevelPath"], typeof(string), out ignored));
				// ignored is false after ordinary values and true only for the "***" marker.
				Assert.False(ignored);
				conversions.getField("Note", "Note", reader["Note"], typeof(string), out ignored);
				Assert.True(ignored);
				// the catalogue price of a product new in a component group goes through the same conversions
				Assert.Equal(int.MinValue, new IS3NewProductInComponentGroups(conversions).GetCataloguePrice("Price", "Price", "0", typeof(decimal), out ignored));
			}
			Thread.CurrentThread.CurrentCulture = culture;
			Directory.Delete(dir, true);
		}

		[Theory]
		[InlineData(typeof(int))]
		[InlineData(typeof(short))]
		[InlineData(typeof(decimal))]
		[InlineData(typeof(double))]
		public void IgnoreMarkerInANumberColumnIsIgnored(Type targetType)
		{
			Conversions conversions = new Conversions(new ZI3Context(Path.GetTempPath(), true, null, null));
			bool ignored;
			conversions.getField("Stock", "Stock", "***", targetType, out ignored);
			Assert.True(ignored);
		}

		[Fact]
		public void CzechNumberWithThousandsDotsIsImported()
		{
			// a Czech user's price list writes thousands with dots and decimals with a comma
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
			try
			{
				Conversions conversions = new Conversions(new ZI3Context(Path.GetTempPath(), true, null, null));
				bool ignored;
				// Under cs-CZ, "1.234,50" reads the dot as the thousands separator and the comma
				// as the decimal separator, giving 1234.5.
				Assert.Equal(1234.5m, conversions.getField("Price", "Price", "1.234,50", typeof(decimal), out ignored));
				Assert.Equal(1234.5d, conversions.getField("Weight", "Weight", "1.234,5", typeof(double), out ignored));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
