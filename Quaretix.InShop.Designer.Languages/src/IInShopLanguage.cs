using System;
using System.Drawing;
using System.Reflection;

namespace Quaretix.InShop.Designer.Languages {
    
    // information about language
    public interface IInShopLanguage {

				// flag of language
        Bitmap LanguageFlag {
					// Image shown for the language.
					get;
				}
				// assembly with nativeResource for language
				Assembly Assembly {
					get;
					set;
				}
				// name of language (description)
        String LanguageName { 
					get;
				}
				// language code (cs/en) + specified version
				String LanguageCode { 
					get;
				}
				// author of language
				String LanguageAuthor { 
					get;
				}
				// en language name
				String ENLanguageName {
					get;
				}
				/// <summary>
				/// Numeric lookup into the language's default table, left to the implementing
				/// class.
				/// </summary>
				string GetString(int stringID);
				string GetString(string table, int stringID);
				string GetString(string table, string key);
				string GetString(string key);
				System.Collections.Generic.Dictionary<string, string> GetStrings(string table, string prefix);
				System.Collections.Generic.Dictionary<string, string> GetStrings(string prefix);
				string FormatCountString(string format, params object[] parameters);
				string FormatNumber(double value, string unit);
				string FormatNumber(double value, string unit, int numOfDecimalPlaces);
				/// <summary>
				/// Writes every table to XML, with a second language's texts placed beside this
				/// one's.
				/// </summary>
				void ExportAllTables(Assembly assembly, string fileName, string lang, IInShopLanguage secondLanguage, string secondName);
				/// <summary>
				/// Fills the table caches from every matching type in the assembly.
				/// </summary>
				void LoadAllTables(Assembly assembly);
		}
}
