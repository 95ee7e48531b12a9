/*
 * Tests the language manager on a languages folder beside the test assembly that holds a copy of
 * English.dll. It covers loading, selecting by culture name, strings by number and by table and
 * key, and localizing a control whose attributes map a property to a table key.
 */
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Xunit;

namespace Quaretix.InShop.Designer.Languages.Tests
{
    /// <summary>
    /// The class attribute names the table, and the property attribute names the table and key its
    /// text comes from.
    /// </summary>
    [Localisation(TableName = "legacy")]
    public class OkPanel : UserControl
    {
        [Localisation("legacy", "00010")]
        public string OkCaption { get; set; }
    }

    public class LanguageManagerTests
    {
        private static LanguageManager englishManager()
        {
            // a languages folder holding only the English pack (071), as the Designer's has
            string testDir = Path.GetDirectoryName(typeof(LanguageManagerTests).Assembly.Location);
            string dir = Path.Combine(testDir, "languages");
            Directory.CreateDirectory(dir);
            // Copied only when absent, since File.Copy without overwrite throws on an existing
            // file and every test reuses this folder.
            if (!File.Exists(Path.Combine(dir, "English.dll")))
                File.Copy(Path.Combine(testDir, "English.dll"), Path.Combine(dir, "English.dll"));
            LanguageManager manager = new LanguageManager();
            manager.LanguageDirectory = dir;
            manager.LoadLanguages();
            return manager;
        }

        [Fact]
        public void LoadsEnglishPackAndGivesStringsByNumber()
        {
            LanguageManager manager = englishManager();
            // Before any language is selected, even a known number gives an empty string.
            Assert.Equal(string.Empty, manager.GetString(10));
            // Only the English pack is loaded, so a Czech culture cannot be selected.
            Assert.False(manager.SelectLanguage("cs-CZ"));
            Assert.True(manager.SelectLanguage("en-US"));
            Assert.Equal("English", manager.SelectedLanguage.ENLanguageName);
            Assert.Equal("&OK", manager.GetString(10));
            // String 30 takes three arguments: the position, the total and a name.
            Assert.Equal("Loading modules (1/3 Foo)...", string.Format(manager.GetString(30), 1, 3, "Foo"));
        }

        [Fact]
        public void GivesStringsByTableAndKeyAndEmptyForMissingOnes()
        {
            LanguageManager manager = englishManager();
            manager.SelectLanguage("en-US");
            Assert.Equal("&Yes", manager.GetString("legacy", "00011"));
            // a missing table or key gives an empty string, so callers fall back to their own texts
            Assert.Equal(string.Empty, manager.GetString("Missing", "TaskBaseEdit.Caption"));
            Assert.Equal(string.Empty, manager.GetString("legacy", "99999"));
            // A property name with no attribute on the control also gives an empty string.
            Assert.Equal(string.Empty, manager.GetString(new OkPanel(), "Missing"));
        }

        [Fact]
        public void LocalizesControlFromItsLocalisationAttributes()
        {
            LanguageManager manager = englishManager();
            manager.SelectLanguage("en-US");
            OkPanel panel = new OkPanel();
            // The value set here is replaced by the selected pack's text for legacy key 00010.
            panel.OkCaption = "Czech default";
            manager.LocalizeControl(panel);
            Assert.Equal("&OK", panel.OkCaption);
        }
    }
}
