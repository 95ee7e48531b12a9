/*
 * Czech language pack. Numeric texts come from CzeStringTable, while lookups by table or key and
 * the loading and exporting of tables go to BaseLanguage through explicit IInShopLanguage members.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// Cesky jazykovy balicek (cs-CZ), ktery si vybira program datove vymeny. Cislovane texty jsou jen
    /// ty, ktere vymena pouziva (CzeStringTable); ostatni cisla vraci prazdny text a volajici pouziji
    /// sve ceske vychozi texty.
    /// </summary>
    public class Czech : BaseLanguage, IInShopLanguage
    {
        /// <summary>
        /// Loads the flag from an embedded resource named after the runtime type, which for this
        /// class is "Czech.flag.flag.bmp". Each read creates a new image that the caller has to
        /// dispose, and a missing resource makes this getter throw.
        /// </summary>
        public Bitmap LanguageFlag => Image.FromStream(GetType().Assembly.GetManifestResourceStream(GetType().Name + ".flag.flag.bmp")) as Bitmap;

        public string LanguageName => "Čeština";

        public string ENLanguageName => "Czech";

        public string LanguageCode => "cs-CZ";

        public string LanguageAuthor => "QUARETIX Software";

        /// <summary>
        /// An unknown id yields an empty string, never null, so callers can test for emptiness and
        /// use their own text instead.
        /// </summary>
        public override string GetString(int stringID)
        {
            string text;
            return CzeStringTable.Texts.TryGetValue(stringID, out text) ? text : string.Empty;
        }

        /// <summary>
        /// The explicit interface members only forward to BaseLanguage, so these calls behave
        /// exactly as they do on the base class.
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

        void IInShopLanguage.LoadAllTables(Assembly assembly) => base.LoadAllTables(assembly);
    }
}
