using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Linq;
using System.Xml;

namespace Quaretix.InShop.Designer.Languages {
  /// <summary>
  /// Serves as an abstract ancestor for language definition classes.
	/// Each language definition should be based on this class.
  /// </summary>
  public abstract class BaseLanguage {
    /// <summary>
    /// Table name in lower case to its raw string array, as the static "strings" field holds it. A
    /// null value marks a name already searched for and not found, so the assembly is scanned once
    /// per unknown name.
    /// </summary>
    private Dictionary<string, string[]> _tables;
    /// <summary>
    /// Table name to its key/value lookup. LoadAllTables creates this with a case-insensitive
    /// comparer, but getDictionary creates it case-sensitive, so the comparer depends on which of
    /// the two runs first.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> _dictionaries;
    #region properties
    public Assembly Assembly {
      get;
      set;
    }
    #endregion
		#region IInShopLanguage
			#region getStrings	
					/// <summary>
					/// Returns a string with the given identifier
					/// </summary>
					/// <param name="stringID">Identifier of the string required</param>
					/// <returns>Returns a string.</returns>
					public abstract string GetString(int stringID);
					/// <summary>
					/// Returns a string with the given identifier
					/// </summary>
					/// <param name="table">Name of the texttable</param>
					/// <param name="stringID">Identifier of the string required. Base 0.</param>
					/// <returns>Returns a string.</returns>	
					public string GetString(string table, int stringID) {
						// Negative numbers give an empty string instead of an exception. A table
						// that doesn't exist still throws EUnknownTextTableException from
						// getTextTable.
						if (stringID < 0) return string.Empty;

						// With no table name, the numeric lookup goes to the derived class's own
						// GetString(int).
						if (string.IsNullOrEmpty(table)) return GetString(stringID);

						var ar = getTextTable(table);

						// Indexes are zero-based, so an index equal to or past the length gives an
						// empty string.
						if (stringID < ar.Length)
							return _crosses + ar[stringID];

						return string.Empty;
					}
					/// <summary>
					/// Returns a string with the given identifier.
					/// </summary>
					/// <param name="textKey">Key of the text fragment</param>
					/// <returns>Returns a string.</returns>
					public string GetString(string textKey) { return GetString("Normal", textKey); }
					/// <summary>
					/// Returns a string with the given identifier
					/// </summary>
					/// <param name="table">Name of the texttable</param>
					/// <param name="textKey">Key of the text fragment</param>
					/// <returns></returns>
					public string GetString(String table, string textKey) {
						// Both arguments are lowered before use, so an empty or null value is
						// rejected here rather than failing later.
						if (string.IsNullOrEmpty(textKey)) throw new EInvalidStringIdentifier();
						if (string.IsNullOrEmpty(table)) throw new EInvalidStringIdentifier();
			
						Dictionary<string, string> d = getDictionary(table);
						if (d != null) {
							// Keys are stored in lower case by fillDictionary, so the lookup
							// lowers the key too. This holds even when the dictionary's comparer
							// is case-sensitive.
							if (d.ContainsKey(textKey.ToLower()))
								return _stars + d[textKey.ToLower()];
						}
						
						// A missing key gives an empty string, but a missing table throws from
						// getDictionary.
						return string.Empty;	
					}
			#endregion
			#region getContextStrings
					/// <summary>
					/// Returns a list with strings with the given prefix.
					/// </summary>
					/// <param name="prefix">The key prefix of the desired strings.</param>
					/// <returns>Dictionary of strings with the given prefix.</returns>
					public Dictionary<string,string> GetStrings(string prefix) { return GetStrings("Normal", prefix); }
					/// <summary>
					/// Returns a list with strings with the given prefix.
					/// </summary>
					/// <param name="table">Name of the texttable</param>
					/// <param name="prefix">The key prefix of the desired strings.</param>
					/// <returns>Dictionary of strings with the given prefix.</returns>
					public Dictionary<string,string> GetStrings(string table, string prefix) {
						if (string.IsNullOrEmpty(prefix)) throw new EInvalidStringIdentifier();
						// Unlike GetString(table, key), an empty table name here falls back to the
						// "normal" table instead of throwing.
						if (string.IsNullOrEmpty(table)) table = "normal";

						Dictionary<string, string> dl = null;

						// Matching requires a dot after the prefix, so with prefix "menu" a key
						// "menu.open" matches but "menuitem" does not.
						string pf = prefix.ToLower() + ".";

						Dictionary<string, string> d = getDictionary(table);
						Dictionary<string, string> result = new Dictionary<string, string>();
						// dl is never assigned, so this branch never runs and only d adds entries.
						if (dl != null) {
							foreach (var k in dl.Keys) {
								if (k.ToLower().StartsWith(pf)) {
									string key = removePrefix(k, prefix);
									result.Add(key, _stars + dl[k]);
								}
							}
						}
						if (d != null) {
							foreach (var k in d.Keys) {
								if (k.ToLower().StartsWith(pf)) {
									string key = removePrefix(k, prefix);
									// Add throws on a duplicate result key. After the prefix is
									// removed, keys stay distinct only while the source keys
									// differ in more than case.
									result.Add(key, _stars + d[k]);
								}
							}
						}
						return result;
					}
					/// <summary>
					/// Safely removes the prefix from string and returns the rest.
					/// </summary>
					/// <param name="value">String to process.</param>
					/// <param name="prefix">Prefix to remove from the value.</param>
					/// <returns></returns>
					private static string removePrefix(string value, string prefix) {
						// The substring length comes from the original prefix, so "Menu.Open" with
						// prefix "menu" gives "Open". The input's own casing is kept.
						if (value.ToLower().StartsWith(prefix.ToLower() + ".")) {
							return value.Substring(prefix.Length + 1);
						}

						return value;
					}
					/// <summary>
					/// Returns a list of all strings in the given resource set which start with the given prefix (case insensitive).
					/// </summary>
					/// <param name="rs">Resource set to search.</param>
					/// <param name="prefix">Prefix to compare with.</param>
					/// <returns>A list of all strings in the given resource set which start with the given prefix (case insensitive).</returns>
					private Dictionary<string, string> getStringsFromResourceSet(ResourceSet rs, string prefix) {
						// Resource keys use underscores in place of dots. "Menu_Open" becomes
						// "Menu.Open" and then "Open" for prefix "menu".
						string pf = prefix.ToLower() + "_";
						Dictionary<string, string> l = new Dictionary<string, string>();
						foreach (System.Collections.DictionaryEntry item in rs) {
							string key = item.Key.ToString();
							if (key.ToLower().StartsWith(pf)) {
								string name = key.Replace('_', '.');
								name = removePrefix(name, prefix);
								l.Add(name, _pluses + item.Value.ToString());
							}
						}
						return l;
					}	
			#endregion
			public virtual string FormatNumber(double value, string unit) {
				// Up to two decimals, with trailing zeros dropped and group separators from the
				// current culture. For example, 1234.5 and "mm" give "1,234.5 mm" in an English
				// culture.
				return String.Format("{0} {1}", value.ToString("#,##0.##"), unit);
			}
			public virtual string FormatNumber(double value, string unit, int numOfDecimalPlaces) {
				// Clamped to 0..9 so it always indexes ds. A value of 0 leaves "#,##0." and so
				// shows no decimals.
				if (numOfDecimalPlaces > 9) numOfDecimalPlaces = 9;
				if (numOfDecimalPlaces < 0) numOfDecimalPlaces = 0;

				string[] ds = new string[] { "", "#", "##", "###", "####", "#####", "######", "#######", "########", "#########" };

				return string.Format("{0} {1}", value.ToString("#,##0." + ds[numOfDecimalPlaces]), unit);
			}
			/// <summary>
			/// Returns a string formatted according to the spceified format.
			/// </summary>
			/// <param name="format">A format string compatible with String.Format, but with the added cases of {x:format1;format2;format3} and {x:format1;format2;format3;format4} where the variant corresponding to the value of the parameter x is chosen based on its numerical value.</param>
			/// <returns>Returns a string formatted according to the spceified format and parameters.</returns>
			public virtual string FormatCountString(string format, params object[] parameters) {
				string temp = format;
				for (int i = 0; i <= parameters.Length - 1; i++) {
					// Plain "{i}" placeholders are replaced first. Only the first "{i:...}" choice
					// for each parameter is handled after that.
					temp = temp.Replace("{" + i.ToString() + "}", parameters[i].ToString());

					String ss = "{" + i.ToString() + ":";

					int k = temp.IndexOf(ss);
					if (k > -1) {
						k += ss.Length;
						// The choice runs to the next "}". A missing "}" gives a negative length,
						// so Substring throws, and that call is outside the try.
						int l = temp.IndexOf("}", k) - k;
						string s = temp.Substring(k, l);
						// The whole "{i:...}" token is removed. Its start, k - ss.Length, is where
						// the chosen form is inserted.
						temp = temp.Remove(k - ss.Length, l + 1 + ss.Length);
						string[] ar = s.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);

						try {
							// A parameter that can't be converted to double is skipped silently by
							// the empty catch. The token then stays removed with nothing put in
							// its place.
							double val = (double)Convert.ChangeType(parameters[i], typeof(double));

							// Four forms are zero, one, 2 to 4, and 5 or more. For example, 3 with
							// "{0:none;item;items;many}" picks "items". Counts with fractions
							// between 1 and 5 also pick the third form.
							if (ar.Length == 4) {
								if (val == 0)
									temp = temp.Insert(k - ss.Length, ar[0]);
								else if (val == 1)
									temp = temp.Insert(k - ss.Length, ar[1]);
								else if (val > 1 && val < 5)
									temp = temp.Insert(k - ss.Length, ar[2]);
								else
									temp = temp.Insert(k - ss.Length, ar[3]);
							} else if (ar.Length == 3) {
								// Three forms are one, 2 to 4, and everything else, which includes
								// zero and negative numbers. Any other number of forms inserts
								// nothing.
								if (val == 1)
									temp = temp.Insert(k - ss.Length, ar[0]);
								else if (val > 1 && val < 5)
									temp = temp.Insert(k - ss.Length, ar[1]);
								else
									temp = temp.Insert(k - ss.Length, ar[2]);
							}
						} catch {
						}
					}
				}
				return temp;
			}
			/// <summary>
			/// Exports all string tables in the current language to the useful XML format
			/// </summary>
			/// <param name="fileName"></param>
			public void ExportAllTables(Assembly assembly, string fileName, string lang, IInShopLanguage secondLanguage, string secondName) {
				// Loads every table first, because the export walks only _tables. Names are sorted
				// so the file order doesn't depend on reflection order.
				LoadAllTables(assembly);
				List<string> names = _tables.Keys.ToList();
				names.Sort(StringComparer.CurrentCultureIgnoreCase);
				
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("TABLES");
				doc.AppendChild(root);

				foreach (var s in names) {
					Dictionary<string, string> dict;
					if (!_dictionaries.TryGetValue(s, out dict)) continue;
					XmlElement tableNode = doc.CreateElement("TABLE");
					root.AppendChild(tableNode);
					tableNode.SetAttribute("tableName", s);
					// Tables added by LoadAllTables have a dictionary. Tables added earlier by
					// getTextTable, including null markers, may have none and are skipped above.
					exportTable(tableNode, s, dict, lang, secondLanguage, secondName);
				}

				doc.Save(fileName);
			}
			public void LoadAllTables(Assembly assembly) {
				// The null check runs before the lock, so two threads starting together can each
				// create their own dictionary.
				if (_tables == null) _tables = new Dictionary<string, string[]>();
				lock (_tables) {
			  	Assembly a = assembly;
					Type[] ts = a.GetTypes();
					
					if (_dictionaries == null) _dictionaries = new Dictionary<string, Dictionary<string, string>>(StringComparer.CurrentCultureIgnoreCase);
					string tableKey = String.Empty;
					string tableName = String.Empty;
					foreach (var t in ts) {
						if (t.IsInterface) continue;
						Type iBase = t.GetInterface("Quaretix.InShop.Designer.Languages.IInShopTextArray");
				
						tableName = t.Name.ToLower();
						// Every legacy source is stored under the single key "legacy". Only the
						// first type found is kept, and its keys are the zero-padded array
						// indexes.
						if (tableName == "legacystringtable" || iBase != null) {
							tableKey = "legacy";
							if (! _tables.ContainsKey(tableKey)) {		// takhle jsou vynechana specialni pojmenovane jazyky jako EnglishStringTableEx
								FieldInfo fi = t.GetField("strings");
								if (fi != null) {
									object ss = fi.GetValue(null);
									if (ss != null) {
										if (ss is string[]) {
											string[] domains = ss as string[];
											_tables.Add(tableKey, domains);
											Dictionary<string, string> dict = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
											fillLegacyDictionary(dict, domains);
											_dictionaries.Add(tableKey, dict);
										}
									}
								}
							}
						} else if (tableName.EndsWith("table")) {
							FieldInfo fi = t.GetField("strings");
							if (fi != null) {
								object ss = fi.GetValue(null);
								if (ss != null) {
									if (ss is string[]) {
										string[] domains = ss as string[];
										tableKey = tableName;
										// The suffix is removed to get the key, so
										// "NormalTextTable" and "NormalTable" both map to
										// "normal". The first one found wins.
										if (tableKey.EndsWith("texttable"))
											tableKey = tableKey.Substring(0, tableKey.Length - 9);
										else if (tableKey.EndsWith("table"))
											tableKey = tableKey.Substring(0, tableKey.Length - 5);
										if (! _tables.ContainsKey(tableKey)) {
											_tables.Add(tableKey, domains);
										}
										if (! _dictionaries.ContainsKey(tableKey)) {
											Dictionary<string, string> dict = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
											fillDictionary(dict, domains);
											_dictionaries.Add(tableKey, dict);
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Exports one string table to an XML element.
			/// </summary>
			/// <param name="tableNode"></param>
			/// <param name="tableName"></param>
			/// <param name="dict"></param>
			/// <param name="langName"></param>
			void exportTable(XmlElement tableNode, string tableName, Dictionary<string, string> dict, string langName, IInShopLanguage secondLanguage, string secondName) {
				// Every key gets a TEXT element. The second language is asked by table and key,
				// and a missing text leaves its attribute empty.
				foreach (var key in dict.Keys) {
					XmlElement stringNode = tableNode.OwnerDocument.CreateElement("TEXT");
					stringNode.SetAttribute("textId", key);
					stringNode.SetAttribute(langName.ToLower(), dict[key]);

					string secondValue = string.Empty;
					if (secondLanguage != null) {
						try {
							if (!string.IsNullOrEmpty(key)) {
								secondValue = secondLanguage.GetString(tableName, key);
								// The marker prefix added by GetString is removed so the exported
								// text is the bare value. This assumes the second language uses
								// the same marker as this instance.
								if (! string.IsNullOrEmpty(_stars) && secondValue.StartsWith(_stars))
									secondValue = secondValue.Substring(_stars.Length);
							}
						} catch (EUnknownTextTableException) {
							// ignore text table
						}
					}
					// Attribute names come from the language names in lower case. Each must be a
					// valid XML name, and they must differ or one value overwrites the other.
					stringNode.SetAttribute(secondName.ToLower(), secondValue);
					tableNode.AppendChild(stringNode);
				}
			}
		#endregion
    protected BaseLanguage() {
    }

    private string _crosses = string.Empty;
    private string _stars = string.Empty;
    private string _pluses = string.Empty;

    //
    // Private members
    //
		#region getStrings
				private string[] getTextTable(string table) {
					if (_tables == null) _tables = new Dictionary<string, string[]>();
					lock (_tables) {
						string tableName = table.ToLower();
						if (_tables.ContainsKey(tableName)) {
							string[] ar = _tables[tableName];
							if (ar == null)
								throw new EUnknownTextTableException(table);
							else
								return ar;
						} else {
								Assembly a = Assembly;
								Type[] ts = a.GetTypes();
								foreach (var t in ts) {
									string tName = t.Name.ToLower();
									// Types with this name are never loaded on demand.
									if (tName == "czechstringtable") {
										// continue
									} else if (tName == table.ToLower() || tName == table.ToLower() + "stringtable" 
											|| tName == table.ToLower() + "table" || tName == table.ToLower() + "texttable") {
										FieldInfo fi = t.GetField("strings");
										if (fi != null) {
											object ss = fi.GetValue(null);
											if (ss != null) {
												if (ss is string[]) {
													string[] domains = ss as string[];
													_tables.Add(tableName, domains);
													return domains;
												}
											}
										}
									}
								}
								// Caches the miss so later requests for this name throw without
								// rescanning the assembly.
								_tables.Add(tableName, null);
								throw new EUnknownTextTableException(table);
						}
					}
				}

				/// <summary>
				/// Returns a hashtable with the entries from the given table (or looks for this table in given class properties).
				/// </summary>
				/// <param name="table">Name of the requested text table.</param>
				/// <returns></returns>
				private Dictionary<string, string> getDictionary(string table) {
					// This comparer is case-sensitive, unlike the one in LoadAllTables. Lowering
					// tableName keeps lookups consistent either way.
					if (_dictionaries == null) _dictionaries = new Dictionary<string, Dictionary<string, string>>();
					lock (_dictionaries) {
						Dictionary<string, string> hash;
						string tableName = table.ToLower();
						if (_dictionaries.ContainsKey(tableName) == false) {
							string[] texts = getTextTable(table);
							if (texts != null) {
								hash = new Dictionary<string, string>();
								fillDictionary(hash, texts);
								_dictionaries.Add(tableName, hash);
							} else {
								throw new EUnknownTextTableException(table);
							}
						} else
							hash = _dictionaries[tableName];
						return hash;
					}
				}
				/// <summary>
				/// Fills the dictionary with the entries from the given string array.
				/// </summary>
				/// <param name="texts"></param>
				private void fillDictionary(Dictionary<string, string> dict, string[] texts) {
					lock (dict) {
						foreach (var t in texts) {
							// Only lines in the form "[key]=value" count. For "[ Menu.Open ]=Open"
							// the key is "menu.open" and the value is "Open". The first duplicate
							// key wins.
							if (t.StartsWith("[")) {
								int p = t.IndexOf("]=");
								if (p > 0) {
									string key = t.Substring(1, p - 1).Trim().ToLower();
									string value = t.Substring(p + 2);
									if (!dict.ContainsKey(key)) dict.Add(key, value);
								}
							}
						}
					}
				}
				private void fillLegacyDictionary(Dictionary<string, string> dict, string[] texts) {
					lock (dict) {
						for (int i = 0; i < texts.Length; i++) {
							string text = texts[i];
							// The index is padded to five digits, so entry 7 gets key "00007" and
							// the keys sort in array order.
							string key = i.ToString().PadLeft(5, '0');
							if (!dict.ContainsKey(key)) dict.Add(key, text);
						}
					}
				}
		#endregion
  }
  public class EUnknownTextTableException : Exception {
    public string table;
    public EUnknownTextTableException(string table) {
      this.table = table;
    }
  }
  public class EInvalidStringIdentifier : Exception {
    public override string Message  { 
      get {
        return "String with this ID doesn't exists!";
      }
    }
  }
}
