/*
 * Holds one language version of an action's friendly path: the action name, the path as a list of
 * ActName segments, and either a language ID or a language code with an enabled flag. Segments
 * written in braces become ActNameEx with lowercased text; other segments keep their case. Items
 * are built from an XML node plus a language catalogue, from SEOSETTINGS rows in the database, or
 * from a path string. The Path property converts between the segment list and a slash-separated
 * string, and the copy constructor copies each segment into a new object of the same type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Xml;
using System.Transactions;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;
using Quaretix.InShop.Modules.Statistics;
using Quaretix.InShop.Misc.Utils;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule
{
	public class ActionsDataLanguageItem
	{
		/// <summary>
		/// FriendlyNames stays null until Path is set; LangCode and Enabled keep their default
		/// values.
		/// </summary>
		public ActionsDataLanguageItem(string Name, int LanguagueID)
		{
			_name = Name;
			_friendlyNames = null;
			_languageID = LanguagueID;
		}


		public ActionsDataLanguageItem(string Name, List<ActName> FriendlyNames, int LanguagueID)
		{
			_name = Name;
			_friendlyNames = FriendlyNames;
			_languageID = LanguagueID;
		}

		/// <summary>
		/// The language ID stays 0 here. LoadFromDB uses this form, and it knows only the language
		/// code.
		/// </summary>
		public ActionsDataLanguageItem(String Name, String path, bool enabled, String langCode)
		{
			_name = Name;
			_friendlyNames = splitPath(path);
			_langCode = langCode;
			_enabled = enabled;
		}

		public ActionsDataLanguageItem(ActionsDataLanguageItem source)
		{
			_enabled = source._enabled;
			_friendlyNames = cloneFriendlyNames(source._friendlyNames);
			_langCode = source._langCode;
			_languageID = source._languageID;
			_name = source._name;
		}

		/// <summary>
		/// Keeps each segment's type, so placeholders are still ActNameEx in the copy.
		/// </summary>
		static List<ActName> cloneFriendlyNames(List<ActName> list)
		{
			List<ActName> res = new List<ActName>();
			foreach (ActName item in list)
			{
				ActName newItem = null;
				if (item is ActNameEx)
				{
					newItem = new ActNameEx(item as ActNameEx);
				}
				else
					newItem = new ActName(item);

				res.Add(newItem);
			}
			return res;
		}

		#region properties

		int _languageID;

		public int LanguagueID
		{
			get { return _languageID; }
			internal set { _languageID = value; }
		}

		String _langCode;

		/// <summary>
		/// Zkratka cesky - cz nebo anglicky  - en (kod jazyka)
		/// </summary>
		public string LangCode
		{
			get { return _langCode; }
			set { _langCode = value; }
		}

		String _name;

		public string Name { get { return _name; } }

		bool _enabled;

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// The getter rebuilds the string from the segments on every call, and the setter replaces
		/// the whole list. Example: setting "/Products/{ID}/" stores Products and {id}, and reading
		/// it back gives "/Products/{id}".
		/// </summary>
		public String Path
		{
			get { return GetPath(_friendlyNames); }
			set
			{
				List<ActName> name = splitPath(value);
				_friendlyNames = name;
			}
		}

		List<ActName> _friendlyNames;

		public List<ActName> FriendlyNames
		{
			get { return _friendlyNames; }
		}


		#endregion

		#region loading and saving

		/// <summary>
		/// Logs and returns false when any FriendlyName is empty or when there are none. Returns
		/// true with ActionsLanguageItem null when the catalogue has no ID for the language name,
		/// so callers must check the out value as well as the result. A missing Name node gives an
		/// empty name.
		/// </summary>
		public static bool LoadFromXML(System.Xml.XmlNode ParentNode,
												FileLog DebugLog,
												LanguageList LanguagesCatalogue,
												out ActionsDataLanguageItem ActionsLanguageItem)
		{
			ActionsLanguageItem = null;

			XmlNode xmlNode;
			string name = String.Empty;
			xmlNode = ParentNode.SelectSingleNode("Name");
			if (xmlNode != null)
			{
				name = Functions.AsString(xmlNode.InnerText);
			}

			#region Friendly names

			List<ActName> actNames = new List<ActName>();

			XmlNodeList friendlyNameNodes = ParentNode.SelectNodes("FriendlyNames/FriendlyName");
			if (friendlyNameNodes.Count > 0)
			{
				string friendlyName;
				foreach (XmlNode item in friendlyNameNodes)
				{
					friendlyName = Functions.AsString(item.InnerText);
					if (String.IsNullOrEmpty(friendlyName))
					{
						DebugLog.Write("Error action file loading: FriendlyName is null or empty", LoggingPriority.ERROR);
						return false;
					}

					// Brace-wrapped names are placeholders and are lowercased; indexing the first
					// character relies on the empty check above.
					if (friendlyName[0] == '{' && friendlyName[friendlyName.Length - 1] == '}')
					{
						actNames.Add(new ActNameEx(friendlyName.ToLower()));
					}
					else
					{
						actNames.Add(new ActName(friendlyName)); //nepriradime lower-case
					}
				}
			}

			if (actNames.Count == 0)
			{
				DebugLog.Write("Error action file loading: List FriendlyNames is empty", LoggingPriority.ERROR);
				return false;
			}

			#endregion

			#region language ID

			String languageName = String.Empty;
			xmlNode = ParentNode.SelectSingleNode("LanguagueName");
			if (xmlNode != null)
			{
				languageName = Functions.AsString(xmlNode.InnerText);
			}

			int? languageID = LanguagesCatalogue.TryTranslateToLanguageID(languageName); ;
			if (!languageID.HasValue)
			{
				DebugLog.Write("Warning action file loading: LanguagueName is not mapped to ID - Item is skipped", LoggingPriority.DEBUG);
				return true;
			}

			#endregion

			ActionsLanguageItem = new ActionsDataLanguageItem(name, actNames, languageID.Value);
			return true;
		}

		public override string ToString()
		{

			// A separator goes before every segment that is not the same object as the first one.
			String s = "LanguageItem: Name(" + _name + "), FriendlyNames(";
			foreach (var item in _friendlyNames)
			{
				if (item != _friendlyNames[0]) s += ", ";
				s += "[" + item.Name + "]";
			}
			s += "), LanguagueID(" + _languageID + ")";

			return s;
		}

		#region statics

		/// <summary>
		/// Empty entries are removed, so leading, trailing and doubled slashes are ignored and
		/// item[0] always exists.
		/// </summary>
		private static List<ActName> splitPath(String path)
		{
			List<ActName> result = new List<ActName>();

			String[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var item in parts)
			{
				ActName actName = null;
				if (item[0] == '{' && item[item.Length - 1] == '}')
					actName = new ActNameEx(item.ToLower());
				else
					actName = new ActName(item);

				result.Add(actName);
			}
			return result;
		}

		private static string GetPath(List<ActName> friendlyNames)
		{
			string newPath = string.Empty;
			for (int i = 0; i < friendlyNames.Count; i++)
			{
				String item = friendlyNames[i].Name;
				if (!String.IsNullOrEmpty(newPath)) newPath += "/";
				newPath += item;
			}

			// A leading slash is added only when at least one segment exists; an empty list gives
			// an empty string.
			if (!String.IsNullOrEmpty(newPath)) newPath = "/" + newPath;

			return newPath;
		}

		#endregion

		#region DB reading

        /// <summary>
        /// Reads the key/value rows of the SEOSETTINGS subsection named by langSubsectionCode and
        /// builds an item from the name, path and enabled keys. Other keys are ignored, and a later
        /// row with the same key overwrites an earlier one. Returns null when the query returns no
        /// rows.
        /// </summary>
        internal static ActionsDataLanguageItem LoadFromDB(DBEngine dbEngine, String langSubsectionCode, String langCode)
		{
			// Apostrophes are doubled because the code is placed inside a quoted SQL literal.
			String safeSubsectionCode = (langSubsectionCode ?? String.Empty).Replace("'", "''");
			String sql = "Select V.* from GlobalSettSection as S INNER JOIN GlobalSettSubSection as SS ON S.intIDGlobalSettSection = SS.intIDGlobalSettSection LEFT JOIN GlobalSettValue as V ON SS.intIDGlobalSettSubSection = V.intIDGlobalSettSubSection "
			+ "\nWHERE S.strSectionCode = 'SEOSETTINGS' and SS.strSubSectionCode='" + safeSubsectionCode + "'";

            using (SqlDataReader dr = dbEngine.ExecuteReader(System.Data.CommandType.Text, sql))
            {
                if (dr.HasRows)
                {
                    string name = String.Empty;
                    Boolean enabled = false;
                    string path = String.Empty;
                    while (dr.Read())
                    {
                        #region import from row

                        String propName = dr["strKeyName"].ToString();
                        String propValue = null;
                        if (dr["strValue"] != DBNull.Value)
                            propValue = Convert.ToString(dr["strValue"]);
                        String propDefValue = Convert.ToString(dr["strDefaultValue"]);
                        String propType = Convert.ToString(dr["strValueType"]);
                        Type type = Type.GetType(propType);

                        // A NULL strValue falls back to strDefaultValue. Example: NULL with
                        // default "true" and type System.Boolean sets enabled to true.
                        if (propValue == null) propValue = propDefValue;
                        object propValueAsType;
                        // The literal text "string.empty" with type System.String stands for an
                        // empty string. Any other value is converted to the declared type; name
                        // and path use the converted value when it is a string.
                        if (propValue.ToLower() == "string.empty" && propType.ToLower() == "system.string")
                            propValueAsType = String.Empty;
                        else
                            propValueAsType = StaticFunctions.ConvertToSystemType(propValue, type);

                        switch (propName.ToLower())
                        {
                            case "name":
                                // Falls back to the raw text when the converted value is not a
                                // string.
                                name = (propValueAsType as String) ?? propValue;
                                break;
                            case "path":
                                path = (propValueAsType as String) ?? propValue;
                                break;
                            case "enabled":
                                enabled = Convert.ToBoolean(propValueAsType);
                                break;
                        }
                        #endregion
                    }
                    ActionsDataLanguageItem item = new ActionsDataLanguageItem(name, path, enabled, langCode);

                    return item;
                }
                return null;
            }
		}

		#endregion

		#endregion loading and saving		

	}
}
