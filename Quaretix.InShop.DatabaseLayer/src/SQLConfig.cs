/*
 * Keeps a per-account tree of setting sections, each holding named keys with typed values, and
 * mirrors it to SQL Server through stored procedures. AccountID must be set before LoadConfig
 * runs. LoadConfig rebuilds the tree from three result sets: elements, key names, and this
 * account's values. Reads find a section by its full separator-joined path and a key by its name,
 * both ignoring case. Writes change the tree in memory and mark nodes changed, except that writing
 * null deletes the stored value at once. ApplyChanges then walks the tree from the top, inserting
 * changed elements, keys and values so each child can use its parent's new database ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.DatabaseLayer
{
    public class SQLConfig
    {
        DBEngine dbEngine;
        char elementSeparator;
        /// <summary>
        /// Holds only the top-level elements; nested ones hang off each element's ChildElements.
        /// </summary>
        List<SQLConfigElement> configElements;

        /// <summary>
        /// -1 means no account is chosen, and LoadConfig refuses to run while it stays -1.
        /// </summary>
        int accountID = -1;
        public static string GlobalSettingSection = "GlobalSettingSection";
        /// <summary>
        /// These three key names embed the machine and user name, so on machine HOST with user u
        /// the key is UseLastAgenda.HOST.u. Each workstation login therefore keeps its own value
        /// within the same account.
        /// </summary>
        public static string UseLastAgendaKey = String.Format("UseLastAgenda.{0}.{1}",Environment.MachineName,Environment.UserName);
        public static string DisableWysiwygEditor = String.Format("DisableWysiwygeditor.{0}.{1}",Environment.MachineName,Environment.UserName);
        public static string AllowExchangeOnCollision = String.Format("AllowExchangeOnCollision.{0}.{1}",Environment.MachineName,Environment.UserName);
        /// <summary>
        /// Unlike the three keys above, this key is shared by all machines and users of the
        /// account.
        /// </summary>
        public static string UploadOnlyChangedFilesInChangeMode = "UploadOnlyChangedFilesInChangeMode";
        #region DB procedures
        /// <summary>
        /// Names of the stored procedures that each load, save and erase operation runs through
        /// dbEngine.
        /// </summary>
        private string dbProcedureGetElements = "DSG_UserSettings_Element_GetElements";
        private string dbProcedureGetKeyNames = "DSG_UserSettings_KeyName_GetKeynames";
        private string dbProcedureGetSettings = "DSG_UserSettings_GetSettings";
        private string dbProcedureElementInsert = "DSG_UserSettings_Element_Insert";
        private string dbProcedureKeyNameInsert = "DSG_UserSettings_KeyName_Insert";
        private string dbProcedureSettingsInsert = "DSG_UserSettingsToAccount_Insert";
        private string dbProcedureEraseUserSettings = "DSG_UserSettings_EraseUserSettings";
        private string dbProcedureEraseKeyValue = "DSG_UserSettings_EraseKeyValue";
        private string dbProcedureEraseAll = "DSG_UserSettings_Erase";
        #endregion DB procedures
        #region Private classes

        /// <summary>
        /// One stored value of a key together with its CLR type; Changed tells the save pass to
        /// write the value row.
        /// </summary>
        private class SQLConfigValue
        {
            string name;
            object value;
            Type valueType;

            bool changed;

            public string Name
            {
                get { return name; }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        changed = true;
                    }
                }
            }

            public Type ValueType
            {
                get { return valueType; }
                set
                {
                    if (valueType != value)
                    {
                        valueType = value;
                        changed = true;
                    }
                }
            }

            public object Value
            {
                get { return value; }
                set
                {
                    // Compares string forms, so replacing the int 1 with the string "1" does not
                    // mark a change here; a type difference is flagged separately through
                    // ValueType. The first assignment, made while the value is null, always counts
                    // as a change.
                    if (this.value == null || this.value.ToString().CompareTo(value.ToString()) != 0)
                    {
                        this.value = value;
                        changed = true;
                    }
                }
            }

            /// <summary>
            /// LoadConfig and the save pass clear this flag, so only edits made after them are
            /// written.
            /// </summary>
            public bool Changed
            {
                get { return changed; }
                set { changed = value; }
            }
        }

        /// <summary>
        /// A key name inside an element. Its ID is -1 until the save pass inserts it and stores the
        /// ID the procedure returns.
        /// </summary>
        private class SQLConfigKey
        {
            int id;
            string name;

            bool changed;

            SQLConfigValue value;

            public int ID
            {
                get { return id; }
                set
                {
                    if (id != value)
                    {
                        id = value;
                        changed = true;
                    }
                }
            }

            public string Name
            {
                get { return name; }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        changed = true;
                    }
                }
            }

            public bool Changed
            {
                get { return changed; }
                set { changed = value; }
            }

            /// <summary>
            /// Assigning a value does not flag the key itself; the value carries its own Changed
            /// flag.
            /// </summary>
            public SQLConfigValue Value
            {
                get { return value; }
                set { this.value = value; }
            }
        }

        /// <summary>
        /// A section node. FullName is the separator-joined path from the root, and name lookups
        /// match against it.
        /// </summary>
        private class SQLConfigElement
        {
            int id;
            /// <summary>
            /// Holds the parent element object, not a number; the save pass reads the parent's ID
            /// at insert time.
            /// </summary>
            SQLConfigElement parentID;
            string name;
            string fullName;

            bool changed;

            List<SQLConfigKey> configKeys;
            List<SQLConfigElement> childElements;

            public SQLConfigElement()
            {
                this.configKeys = new List<SQLConfigKey>();
                this.childElements = new List<SQLConfigElement>();
            }

            public List<SQLConfigKey> ConfigKeys
            {
                get { return configKeys; }
            }

            /// <summary>
            /// Linear scan that returns the first key with the given ID, or null when there is
            /// none.
            /// </summary>
            public SQLConfigKey GetKeyByID(int id)
            {
                SQLConfigKey key = null;

                for (int j = 0; j < this.configKeys.Count; j++)
                {
                    SQLConfigKey k = this.configKeys[j];

                    if (k.ID == id)
                    {
                        key = k;
                        break;
                    }
                }

                return key;
            }

            /// <summary>
            /// Matches key names ignoring case; the first match wins, and null means no match.
            /// </summary>
            public SQLConfigKey GetKeyByName(string name)
            {
                SQLConfigKey key = null;

                for (int j = 0; j < this.configKeys.Count; j++)
                {
                    SQLConfigKey k = this.configKeys[j];

                    if (k != null && k.Name.ToLower().CompareTo(name.ToLower()) == 0)
                    {
                        key = k;
                        break;
                    }
                }

                return key;
            }

            public int ID
            {
                get { return id; }
                set
                {
                    if (id != value)
                    {
                        id = value;
                        changed = true;
                    }
                }
            }

            public SQLConfigElement Parent
            {
                get { return parentID; }
                set
                {
                    if (parentID != value)
                    {
                        parentID = value;
                        changed = true;
                    }
                }
            }

            public string Name
            {
                get { return name; }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        changed = true;
                    }
                }
            }

            public string FullName
            {
                get { return fullName; }
                set
                {
                    if (fullName != value)
                    {
                        fullName = value;
                        changed = true;
                    }
                }
            }

            public bool Changed
            {
                get { return changed; }
                set { changed = value; }
            }

            public List<SQLConfigElement> ChildElements
            {
                get { return childElements; }
            }
        }


        #endregion Private classes

        /// <summary>
        /// Takes the section as argument 0 and the key as argument 1; the throwing Read methods use
        /// it when a value is absent.
        /// </summary>
        const string EX_MSG = "Value '{1}' in section '{0}' doesn't exists!";
        const int MAX_STRING_SIZE = 4000;

        /// <summary>
        /// Prirazeni noveho DBEngine a implicitniho elementSeparatoru
        /// </summary>
        /// <param name="dbEngine"></param>
        public SQLConfig(DBEngine dbEngine)
        {
            this.dbEngine = dbEngine;
            this.elementSeparator = '.';
            this.configElements = new List<SQLConfigElement>();
        }

        /// <summary>
        /// Prirazeni noveho DBEngine a elementSeparatoru
        /// </summary>
        /// <param name="dbEngine"></param>
        /// <param name="elementSeparator"></param>
        public SQLConfig(DBEngine dbEngine, char elementSeparator)
        {
            this.dbEngine = dbEngine;
            this.elementSeparator = elementSeparator;
            this.configElements = new List<SQLConfigElement>();
        }

        public int AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        #region Private functions

        /// <summary>
        /// Searches the whole tree depth-first and returns the first element with that ID, or null.
        /// </summary>
        private SQLConfigElement GetElementByID(int elementID)
        {
            return GetElement(this.configElements, elementID);
        }

        /// <summary>
        /// Pre-order search: each element is tested, then its subtree is searched, before the loop
        /// moves on to the next sibling.
        /// </summary>
        private SQLConfigElement GetElement(List<SQLConfigElement> elements, int id)
        {
            SQLConfigElement element = null;

            foreach (SQLConfigElement el in elements)
            {
                if (el.ID == id)
                {
                    element = el;
                    break;
                }
                else if (el.ChildElements.Count > 0)
                {
                    element = GetElement(el.ChildElements, id);

                    if (element != null)
                        break;
                }
            }


            return element;
        }

        /// <summary>
        /// Vrati element podle sekce ve stromu
        /// </summary>
        /// <param name="name">Sekce ve stromu elementu</param>
        /// <returns></returns>
        private SQLConfigElement GetElementByName(string name)
        {
            return GetElementByNameEx(this.configElements, name);
        }

        /// <summary>
        /// Vrati element okud je sekce ve stromu elementu
        /// </summary>
        /// <param name="elements">List uzlu ve kterem hledame</param>
        /// <param name="name">Jméno elementu ve stromu</param>
        /// <returns>null kdyz element nenalezen</returns>
        private SQLConfigElement GetElementByNameEx(List<SQLConfigElement> elements, string name)
        {
            SQLConfigElement element = null;

            if (string.IsNullOrEmpty(name) || (elements == null))
                return element;

            for (int j = 0; j < elements.Count; j++)
            {
                SQLConfigElement el = elements[j];

                if (el == null)
                    continue;

                if (el.FullName != null && el.FullName.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    element = el;
                    break;
                }
                else if (el.ChildElements.Count > 0)
                {
                    element = GetElementByNameEx(el.ChildElements, name);

                    if (element != null)
                        break;
                }
            }

            return element;
        }

        /// <summary>
        /// Setting ID to -1 moves it off the default 0, and setting the name also flags it. The new
        /// key is therefore marked changed and is inserted by the next ApplyChanges.
        /// </summary>
        private SQLConfigKey CreateKey(SQLConfigElement el, string key)
        {
            SQLConfigKey k = new SQLConfigKey();
            k.ID = -1;
            k.Name = key;
            el.ConfigKeys.Add(k);

            return k;
        }

        /// <summary>
        /// Walks the path prefixes, reuses the elements that exist and creates the rest as a chain
        /// under the deepest one found. Example with separator '.' and path "a.b.c" where only "a"
        /// exists: prefix "a" is found and "a.b" is not. The loop from index 1 then creates b
        /// (FullName "a.b") under a and c ("a.b.c") under b, and returns c. Each created element
        /// gets ID -1, which marks it changed.
        /// </summary>
        private SQLConfigElement CreateSection(string section)
        {
            string[] sections = section.Split(this.elementSeparator);
            string tmp = string.Empty;
            SQLConfigElement el = null;
            SQLConfigElement n = null;
            int i = -1;

            foreach (string s in sections)
            {
                i++;
                if (tmp == string.Empty)
                    tmp += s;
                else
                    tmp += this.elementSeparator.ToString() + s;

                n = GetElementByName(tmp);

                if (n != null)
                {
                    el = n;
                    continue;
                }
                else
                {
                    // No prefix matched at all, so the whole path is created from the first
                    // segment, and the first new element becomes a root element.
                    if (el == null)
                    {
                        el = null;

                        foreach (string s1 in sections)
                        {
                            n = new SQLConfigElement();
                            n.ID = -1;
                            n.Name = s1;
                            n.Parent = el;

                            if (el == null)
                                n.FullName = s1;
                            else
                                n.FullName = el.FullName + this.elementSeparator.ToString() + s1;

                            if (el == null)
                            {
                                this.configElements.Add(n);
                            }
                            else
                                el.ChildElements.Add(n);

                            el = n;
                        }

                        break;
                    }
                    else
                    {
                        for (int j = i; j <= sections.Length - 1; j++)
                        {
                            n = new SQLConfigElement();
                            n.ID = -1;
                            n.Name = sections[j];
                            n.Parent = el;

                            if (el == null)
                                n.FullName = sections[j];
                            else
                                n.FullName = el.FullName + this.elementSeparator.ToString() + sections[j];

                            if (el == null)
                            {
                                this.configElements.Add(n);
                            }
                            else
                                el.ChildElements.Add(n);

                            el = n;
                        }

                        break;
                    }
                }
            }

            // Returns the last element created or found; when the full path already existed, it is
            // the element for that path.
            return n;
        }

        private void SaveChangedElements()
        {
            SaveChangedElementsInLevel(this.configElements);
        }

        /// <summary>
        /// Order matters here. An element is inserted before its children and keys because their
        /// inserts need its database ID, and a key is inserted before its value for the same
        /// reason.
        /// </summary>
        private void SaveChangedElementsInLevel(List<SQLConfigElement> elements)
        {
            try
            {
                foreach (SQLConfigElement el in elements)
                {
                    if (el == null)
                        continue;

                    if (el.Changed)
                    {
                        // The insert procedure returns the element's new database ID, which
                        // replaces -1. A root element sends DBNull as its parent ID.
                        SqlParameter p1 = new SqlParameter("@strElementName", SqlDbType.NVarChar);
                        p1.Value = el.Name;
                        SqlParameter p2 = new SqlParameter("@intElementParentID", SqlDbType.Int);

                        if (el.Parent == null)
                            p2.Value = DBNull.Value;
                        else
                            p2.Value = el.Parent.ID;

                        el.ID = (int)this.dbEngine.ExecuteScalar(dbProcedureElementInsert, CommandType.StoredProcedure, dbProcedureElementInsert, p1, p2);
                        el.Changed = false;
                    }

                    // An element whose ID equals int.MinValue is skipped, together with its
                    // children and keys.
                    if (el.ID == int.MinValue)
                        continue;

                    if (el.ChildElements.Count > 0)
                        SaveChangedElementsInLevel(el.ChildElements);

                    foreach (SQLConfigKey key in el.ConfigKeys)
                    {
                        if (key.Changed)
                        {
                            // The key insert takes the key name and the owning element's ID and
                            // returns the key's ID.
                            key.ID = (int)this.dbEngine.ExecuteScalar(dbProcedureKeyNameInsert, key.Name, el.ID);
                            key.Changed = false;
                        }

                        if (key.Value == null) { continue; } // nothing can be assigned to ID if Name only is new
                        if (key.Value.Changed)
                        {
                            // Values become text with the en-US culture, the same culture
                            // LoadConfig parses with, so 1.5 is stored as "1.5" whatever the
                            // machine's culture.
                            string val = Convert.ToString(key.Value.Value, new System.Globalization.CultureInfo("en-US"));

                            // Text of up to 4000 characters goes in the fourth value parameter. A
                            // text of 4001 characters is sent as DBNull there and passed in the
                            // last parameter instead. The type is stored by its full name (for
                            // example System.Int32) so that LoadConfig can resolve it again.
                            if (val.Length <= MAX_STRING_SIZE)
                                this.dbEngine.ExecuteSP(dbProcedureSettingsInsert,
                                    el.ID, this.accountID, key.ID, val, key.Value.ValueType.ToString(), DBNull.Value);
                            else
                            {
                                this.dbEngine.ExecuteSP(dbProcedureSettingsInsert,
                                    el.ID, this.accountID, key.ID, DBNull.Value, key.Value.ValueType.ToString(), val);
                            }

                            key.Value.Changed = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Private functions

        #region Public functions

        /// <summary>
        /// Nacte konfiguraci z SQL
        /// </summary>
        public void LoadConfig()
        {
            // Values are stored per account, so loading without an account is rejected.
            if (this.accountID == -1)
                throw new Exception("AccountID must be set before load config!");

            // Discards the in-memory tree, including any changes not yet saved.
            this.configElements.Clear();

            // The separator is passed to the element procedure, and lookups later compare its
            // strFullName column against paths joined with this same separator.
            using (SqlDataReader reader = (SqlDataReader)this.dbEngine.ExecuteReader(dbProcedureGetElements, this.elementSeparator))
            {
                while (reader.Read())
                {
                    SQLConfigElement el = new SQLConfigElement();
                    el.ID = Convert.ToInt32(reader["intID"]);
                    el.Name = Convert.ToString(reader["strElementName"]);
                    el.FullName = Convert.ToString(reader["strFullName"]);

                    // The parent is looked up among the elements already read, so a parent row has
                    // to come before its children; otherwise the child is added as a root.
                    if (reader["intElementParentID"] == DBNull.Value)
                        el.Parent = null;
                    else
                        el.Parent = GetElementByID(Convert.ToInt32(reader["intElementParentID"]));

                    if (el.Parent == null)
                        this.configElements.Add(el);
                    else
                        el.Parent.ChildElements.Add(el);
                    // The property setters above marked the element changed; clearing the flag
                    // stops the save pass from inserting it again.
                    el.Changed = false;
                }
            }

            using (SqlDataReader reader = (SqlDataReader)this.dbEngine.ExecuteReader(dbProcedureGetKeyNames))
            {
                while (reader.Read())
                {
                    // Key rows whose element was not loaded are ignored.
                    SQLConfigElement el = GetElementByID(Convert.ToInt32(reader["intElementID"]));

                    if (el != null)
                    {
                        SQLConfigKey key = new SQLConfigKey();
                        key.ID = Convert.ToInt32(reader["intID"]);
                        key.Name = Convert.ToString(reader["strKeyName"]);
                        key.Changed = false;

                        el.ConfigKeys.Add(key);
                    }
                }
            }

            using (SqlDataReader reader = (SqlDataReader)this.dbEngine.ExecuteReader(dbProcedureGetSettings, this.accountID))
            {
                SQLConfigElement el;
                SQLConfigKey k = null;

                while (reader.Read())
                {
                    // A value row is used only when both its element and its key were loaded.
                    el = GetElementByID(Convert.ToInt32(reader["intElementID"]));

                    if (el != null)
                        k = el.GetKeyByID(Convert.ToInt32(reader["intKeyNameID"]));

                    if (el != null && k != null)
                    {
                        SQLConfigValue val = new SQLConfigValue();
                        string tp = Convert.ToString(reader["strValueType"]);

                        // The stored type name is resolved with Type.GetType; a name it cannot
                        // resolve falls back to String, so the raw text is kept.
                        val.ValueType = Type.GetType(tp);

                        if (val.ValueType == null)
                            val.ValueType = typeof(System.String);

                        // A value that fails conversion is dropped and the key stays without a
                        // value, instead of stopping the load.
                        try
                        {
                            val.Value = Convert.ChangeType(reader["strValue"], val.ValueType, new System.Globalization.CultureInfo("en-US"));
                            k.Value = val;
                            val.Changed = false;
                        }
                        catch (System.InvalidCastException) { }
                        catch (System.Exception) { }
                    }
                }
            }
        }

        /// <summary>
        /// Zkontroluje existenci klice v konfiguraci
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ValueExists(string section, string key)
        {
            // A key whose value is null counts as absent, the same as a missing section or key.
            return (ReadValue(section, key) != null);
        }

        /// <summary>
        /// Nacte jeden radek z konfigurace
        /// </summary>
        /// <param name="section">sekce (oddelovac v konf. souboru)</param>
        /// <param name="key">klic</param>
        /// <returns>objekt nebo null</returns>
        public object ReadValue(string section, string key)
        {
            // Reads only the in-memory tree, so stored data is visible only after LoadConfig.
            SQLConfigElement el = GetElementByName(section.ToLower());

            if (el == null)
                return null;

            object value = null;

            foreach (SQLConfigKey k in el.ConfigKeys)
            {
                if (k != null && k.Name.ToLower().CompareTo(key.ToLower()) == 0)
                {
                    if (k.Value != null)
                        value = k.Value.Value;

                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Nacte retezec
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string ReadString(string section, string key)
        {
            // A missing section, key or value gives an empty string rather than an exception.
            object val = ReadValue(section, key);
            if (val != null)
            {
                return val.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Nacte cele cislo
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public int ReadInteger(string section, string key)
        {
            // Throws when the value is absent; the conversion goes through Convert, so a stored
            // string "42" also yields 42.
            object val = ReadValue(section, key);

            if (val == null)
                throw new Exception(string.Format(EX_MSG, section, key));

            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Nacte integer. Pokud hodnota v konfiguraci neni nactena nebo je jine nez int je nastavena + je vracena defaultHodnota.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public int ReadInteger(string section, string key, int defaultValue)
        {
            // Any failure, whether the value is missing or will not convert to int, returns
            // defaultValue; nothing is written back to the tree.
            try
            {
                 return ReadInteger(section, key);
            }
            catch 
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Nacte boolean
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ReadBoolean(string section, string key)
        {
            // Convert.ToBoolean accepts a stored bool or the strings "True" and "False".
            object val = ReadValue(section, key);

            if (val == null)
                throw new Exception(string.Format(EX_MSG, section, key));

            return Convert.ToBoolean(val);
        }

        /// <summary>
        /// Nacte cislo s plovouci radovou carkou
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public float ReadFloat(string section, string key)
        {
            object val = ReadValue(section, key);

            if (val == null)
                throw new Exception(string.Format(EX_MSG, section, key));

            return Convert.ToSingle(val);
        }

        /// <summary>
        /// Nacte datum a cas
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public DateTime ReadDateTime(string section, string key)
        {
            object val = ReadValue(section, key);

            if (val == null)
                throw new Exception(string.Format(EX_MSG, section, key));

            return Convert.ToDateTime(val);
        }

        /// <summary>
        /// Nacte datum a cas
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public DateTime ReadDateTime(string section, string key, DateTime defValue)
        {
            // Returns defValue both when the value is absent and when it cannot be converted to
            // DateTime.
            object val = ReadValue(section, key);

            if (val == null)
                return defValue;

            try
            {
                return Convert.ToDateTime(val);
            }
            catch { return defValue; }
        }

        /// <summary>
        /// Nacte 64bitove cislo
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public Int64 ReadInt64(string section, string key)
        {
            object val = ReadValue(section, key);

            if (val == null)
                throw new Exception(string.Format(EX_MSG, section, key));

            return Convert.ToInt64(val);
        }

        /// <summary>
        /// Nacte byte
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte ReadByte(string section, string key)
        {
            // Throws when the value is absent; Convert.ToByte also throws for numbers outside 0 to
            // 255, such as a stored 300.
            object val = ReadValue(section, key);

            if (val == null)
                throw new Exception(string.Format(EX_MSG, section, key));

            return Convert.ToByte(val);
        }

        /// <summary>
        /// Writes into the in-memory tree only, and nothing reaches the database until
        /// ApplyChanges, except that a null value deletes the stored value at once. A non-null
        /// value creates the section path and the key if they are missing, while a null value for a
        /// missing section or key does nothing.
        /// </summary>
        public void WriteValue(string section, string key, object value)
        {
            SQLConfigElement el = GetElementByName(section.ToLower());

            if ((el == null) && (value != null)) { el = CreateSection(section); }
            if ((el == null) && (value == null)) { return; }

            SQLConfigKey k = el.GetKeyByName(key);

            if ((k == null)&&(value != null)) { k = CreateKey(el, key); }
            if ((k == null)&&(value == null)) { return; }

            // First value for this key: a new SQLConfigValue is created, and its setters mark it
            // changed.
            if ((k != null) && (k.Value == null)&&(value != null))
            {
                SQLConfigValue v = new SQLConfigValue();
                v.Name = key;
                v.ValueType = value.GetType();
                v.Value = value;
                k.Value = v;
            }
            else if (k != null)
            {
                if (value != null)
                {
                    // The type is set before the value, so switching from int 5 to string "5" is
                    // still written, because the type change flags it.
                    k.Value.ValueType = value.GetType();
                    k.Value.Value = value;
                }
                else
                {
                    // The delete runs against the database right away using the key's current ID;
                    // the key and its section stay in the tree.
                    this.RemoveValue(k);
                    k.Value = null;
                }
            }
        }

        private void RemoveValue(SQLConfigKey key)
        {
            // Deletes this account's value for the key, identified by the key's ID.
            this.dbEngine.ExecuteSP(dbProcedureEraseKeyValue, this.accountID, key.ID);
        }

        public void EraseUserSettings()
        {
            // Runs the erase procedure for the current account only; the in-memory tree is not
            // touched.
            this.dbEngine.ExecuteSP(dbProcedureEraseUserSettings, this.accountID);
        }

        public void EraseEntireSettings()
        {
            // Takes no account, unlike EraseUserSettings; the in-memory tree is not touched
            // either.
            this.dbEngine.ExecuteSP(dbProcedureEraseAll);
        }

        /// <summary>
        /// Uloz a aplikuj zmeny v DB.
        /// </summary>
        public void ApplyChanges()
        {
            // Writes only nodes marked changed, so nodes loaded by LoadConfig are skipped unless
            // they were modified afterwards.
            SaveChangedElements();
        }

        #region Global settings

        /// <summary>
        /// Zkontroluj jestli je povoleno editaci textu
        /// </summary>
        public bool WysiwygEditorDisabled
        {
            get
            {
                // A missing setting means the editor is enabled; the key embeds machine and user,
                // so the setting applies per workstation login.
                if (this.ValueExists(GlobalSettingSection, DisableWysiwygEditor))
                    return this.ReadBoolean(GlobalSettingSection, DisableWysiwygEditor);
                else
                    return false;
            }
        }

        #endregion Global settings

        #endregion Public functions

    }
}
