/*
 * Tests the base language pack through a pack whose only string table is NormalTextTable, looked
 * up by the table name "Normal" in the pack's assembly. The tests cover lookup by key and by
 * index, grouping keys by prefix, Czech plural forms, number formatting, and an XML export that
 * puts a second pack's texts beside the first.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Quaretix.InShop.Designer.Languages;
using Xunit;

namespace Quaretix.InShop.Designer.Languages.Tests
{
	/// <summary>String table of the test pack, found by its name as a language pack's tables are.</summary>
	public class NormalTextTable
	{
		/// <summary>
		/// An entry "[key]=text" can be found by key, with spaces trimmed and case ignored; an
		/// entry without brackets can be reached only by its index.
		/// </summary>
		public static readonly string[] strings = new string[]
		{
			"[Menu.Open]=Otevřít",
			"[ menu.close ]=Zavřít",
			"[Title]=Návrhář",
			"bez klíče",
		};
	}

	/// <summary>A language pack as the Designer's packs are made (cf. 071 English).</summary>
	public class CzechPack : BaseLanguage, IInShopLanguage
	{
		/// <summary>
		/// Tables are searched for in the assembly set here, the test assembly.
		/// </summary>
		public CzechPack() { Assembly = typeof(CzechPack).Assembly; }
		public Bitmap LanguageFlag => new Bitmap(16, 11);
		public string LanguageName => "Čeština";
		public string LanguageCode => "cs";
		public string LanguageAuthor => "Quaretix";
		public string ENLanguageName => "Czech";
		public override string GetString(int stringID) => GetString("Normal", stringID);
	}

	public class LanguagePackTests
	{
		[Fact]
		public void ResolvesStringsFromTableTypes()
		{
			CzechPack pack = new CzechPack();
			Assert.Equal("Otevřít", pack.GetString("Normal", "MENU.OPEN"));
			// The one-argument form finds the key too, despite the spaces and case in "[
			// menu.close ]".
			Assert.Equal("Zavřít", pack.GetString("menu.close"));
			Assert.Equal(string.Empty, pack.GetString("Normal", "menu.save"));
			// Index 3 is the unbracketed entry, and the table name is also matched
			// case-insensitively.
			Assert.Equal("bez klíče", pack.GetString("normal", 3));
			// Index 4 is past the end of the array and gives an empty string, not an exception.
			Assert.Equal(string.Empty, pack.GetString("normal", 4));
			// An unknown table throws, whereas an unknown key gives an empty string.
			Assert.Throws<EUnknownTextTableException>(() => pack.GetString("Missing", "title"));
			Assert.Throws<EInvalidStringIdentifier>(() => pack.GetString("Normal", ""));

			// Keys with the "Menu." prefix are gathered under the rest of the key: "Menu.Open"
			// becomes "open".
			var menu = pack.GetStrings("Menu");
			Assert.Equal(2, menu.Count);
			Assert.Equal("Otevřít", menu["open"]);
			Assert.Equal("Zavřít", menu["close"]);
		}

		[Fact]
		public void FormatsCountsAndNumbers()
		{
			CzechPack pack = new CzechPack();
			const string files = "{0} {0:soubor;soubory;souborů}";
			// Three forms are picked by count: 1 takes the first, 2–4 the second (3 gives
			// "soubory"), 5 and more the third.
			Assert.Equal("1 soubor", pack.FormatCountString(files, 1));
			Assert.Equal("3 soubory", pack.FormatCountString(files, 3));
			Assert.Equal("5 souborů", pack.FormatCountString(files, 5));
			// With four forms, the first one is used for zero.
			Assert.Equal("žádný soubor, 2 složky", pack.FormatCountString("{0:žádný soubor;soubor;soubory;souborů}, {1} {1:složka;složky;složek}", 0, 2));

			CultureInfo saved = Thread.CurrentThread.CurrentCulture;
			// Invariant culture fixes the group and decimal separators; the culture in force
			// before is put back in finally.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				Assert.Equal("1,234.5 mm", pack.FormatNumber(1234.5, "mm"));
				// The digit count rounds: 2.34567 to three places gives 2.346.
				Assert.Equal("2.346 kg", pack.FormatNumber(2.34567, "kg", 3));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = saved;
			}
		}

		[Fact]
		public void ExportsTablesWithSecondLanguageBeside()
		{
			string file = Path.Combine(Path.GetDirectoryName(typeof(LanguagePackTests).Assembly.Location), "export-cs.xml");
			// The language codes "CS" and "EN" turn into lowercase attributes, and table and text
			// ids are lowercased as well.
			new CzechPack().ExportAllTables(typeof(CzechPack).Assembly, file, "CS", new CzechPack(), "EN");

			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			XmlElement text = (XmlElement)doc.SelectSingleNode("/TABLES/TABLE[@tableName='normal']/TEXT[@textId='menu.open']");
			Assert.Equal("Otevřít", text.GetAttribute("cs"));
			Assert.Equal("Otevřít", text.GetAttribute("en"));
			// The table's four entries yield three TEXT elements.
			Assert.Equal(3, doc.SelectNodes("/TABLES/TABLE[@tableName='normal']/TEXT").Count);
		}
	}
}
