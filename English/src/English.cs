using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;

namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// Resources are found by the class name, so renaming English also changes the flag resource
    /// path to "&lt;Name&gt;.flag.flag.bmp".
    /// </summary>
    public class English : BaseLanguage, IInShopLanguage
    {
        /// <summary>
        /// Jazykova vlajka pro dany preklad
        /// <example>Bitmapa v RGB, take 24bpp a nesmi mit zadny alpha kanal</example>
        /// </summary>
        public Bitmap LanguageFlag => Image.FromStream(GetType().Assembly.GetManifestResourceStream(GetType().Name + ".flag.flag.bmp")) as Bitmap;
        /// <summary>
        /// Jazykova verze v ceskem 
        /// </summary>
        public string LanguageName => "Angličtina";
        /// <summary>
        /// Anglicky nazev jazyka
        /// </summary>
        public string ENLanguageName => "English";
        /// <summary>
        /// Jazykove oznaceni, ktere jazyk implementuje ve smyslu <c>cs-CZ</c>.
        /// </summary>
        public string LanguageCode => "en-US";
        /// <summary>
        /// Autor prekladu tohoto jazyka.
        /// <example>V pripade, ze nebude uveden, defaultne prepisu na <c>QUARETIX Software</c></example>
        /// </summary>
        public string LanguageAuthor => "QUARETIX Software";
        /// <summary>
        /// Metoda, kterou aplikace pouziva k prekladu slov z tabulek
        /// </summary>
        public override string GetString(int stringID)
        {
            // Out-of-range IDs, negative or past the last index, return an empty string rather
            // than throwing, so a missing translation shows blank text instead of failing.
            if (stringID < 0 || stringID > EngStringTable.strings.Length - 1) return string.Empty;
            return EngStringTable.strings[stringID];
        }

        /// <summary>
        /// Explicit interface members route IInShopLanguage calls to the shared base, so callers
        /// holding the interface reach the same table state as callers holding BaseLanguage.
        /// </summary>
        Assembly IInShopLanguage.Assembly
        {
            get => base.Assembly;
            set => base.Assembly = value;
        }

        string IInShopLanguage.GetString(string table, int stringID) => base.GetString(table, stringID);

        string IInShopLanguage.GetString(string table, string key) => base.GetString(table, key);

        string IInShopLanguage.GetString(string key) => base.GetString(key);

        Dictionary<string, string> IInShopLanguage.GetStrings(string table, string prefix) => base.GetStrings(table, prefix);

        Dictionary<string, string> IInShopLanguage.GetStrings(string prefix) => base.GetStrings(prefix);

        void IInShopLanguage.ExportAllTables(Assembly assembly, string fileName, string lang, IInShopLanguage secondLanguage, string secondName) => base.ExportAllTables(assembly, fileName, lang, secondLanguage, secondName);

        /// <summary>
        /// Tables must be loaded here before the table and key lookups can return translated text.
        /// </summary>
        void IInShopLanguage.LoadAllTables(Assembly assembly) => base.LoadAllTables(assembly);
    }
}
