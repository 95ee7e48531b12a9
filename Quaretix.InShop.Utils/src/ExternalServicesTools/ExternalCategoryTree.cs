/*
 * Builds a list of external categories from a downloaded data file and indexes it as a tree.
 * LoadFromDataFile picks a reader from the service format, or from the file extension, for XLS,
 * TXT, CSV, JSON or XML. The flat readers link an item to a parent seen earlier with the same
 * parent path and drop later items whose path repeats. FillParents then links the remaining items
 * by path and can insert non-assignable placeholder categories for missing ancestors. FillChildren
 * rebuilds the parent-to-children index that RootItems and getChildItems read.
 */
using Quaretix.InShop.Utils.JSON;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using Quaretix.InShop.Misc.General;
using System.Data;
using System.Data.OleDb;

namespace Quaretix.InShop.Utils.ExternalServicesTools
{
    public class ExternalCategoryTree : List<ExternalCategory>
    {
        /// <summary>
        /// Hides List.Add, so every item added through a reference of this type gets Tree set and
        /// is filed in the child index under its ParentID. A null or empty ParentID files it under
        /// the root key. Calls made through a List&lt;ExternalCategory&gt; or interface reference
        /// reach the base method and skip both steps.
        /// </summary>
        public new void Add(ExternalCategory item)
        {
            base.Add(item);
            item.Tree = this;

            string ciParent = item.ParentID;
            if (string.IsNullOrEmpty(ciParent)) ciParent = rootID;
            List<ExternalCategory> childs = null;
            if (_children.ContainsKey(ciParent)) childs = _children[ciParent];
            else
            {
                childs = new List<ExternalCategory>();
                _children.Add(ciParent, childs);
            }
            childs.Add(item);
        }


        public List<ExternalCategory> RootItems { get { return getRootItems(); } }

        /// <summary>
        /// Key of the child index for top-level items. A category whose ID equals this string would
        /// share the root's child list.
        /// </summary>
        private const string rootID = "<ROOT>";

        /// <summary>
        /// Maps a parent ID to its children. Add fills it and FillChildren rebuilds it from
        /// ParentID, so it goes out of date if ParentID changes between the two.
        /// </summary>
        private Dictionary<string, List<ExternalCategory>> _children = new Dictionary<string, List<ExternalCategory>>();
        /// <summary>
        /// Returns the stored list itself, so changing the result changes the index. When nothing
        /// was filed under the root key, it returns a new empty list instead.
        /// </summary>
        private List<ExternalCategory> getRootItems()
        {
            List<ExternalCategory> items = null;
            if (_children.ContainsKey(rootID)) items = _children[rootID];
            else items = new List<ExternalCategory>();
            return items;
        }

        /// <summary>
        /// Looks children up by the category's ID. A category with a null or empty ID is treated as
        /// the root, so it gets the top-level list.
        /// </summary>
        public List<ExternalCategory> getChildItems(ExternalCategory category)
        {
            List<ExternalCategory> items = null;
            string ciID = category.ID;
            if (string.IsNullOrEmpty(ciID)) ciID = rootID;
            if (_children.ContainsKey(ciID)) items = _children[ciID];
            else items = new List<ExternalCategory>();
            return items;
        }

        /// <summary>
        /// Gives a ParentID to each item whose ParentID is still null; an empty string counts as an
        /// explicit root and is left alone. The first pass links only to categories whose Path
        /// equals the item's parent path. When onlyExisting is false, a second pass creates missing
        /// ancestors as placeholder categories and climbs until it reaches an ancestor that already
        /// has a ParentID, or the top.
        /// </summary>
        internal void FillParents(bool onlyExisting)
        {
            Dictionary<string, ExternalCategory> existingCatsByPath = new Dictionary<string, ExternalCategory>();
            foreach (ExternalCategory ec in this)
            {
                // Dictionary.Add throws on two items with the same Path and on a null Path, so
                // paths must be unique and set before this runs.
                existingCatsByPath.Add(ec.Path, ec);
            }

            foreach (ExternalCategory ec in this)
            {
                if (ec.ParentID == null)
                {
                    string parentCategoryPath = ec.getParentCategoryPath();
                    ExternalCategory parentCategory = null;
                    if (existingCatsByPath.ContainsKey(parentCategoryPath))
                    {
                        parentCategory = existingCatsByPath[parentCategoryPath];

                        ec.ParentID = parentCategory.ID;
                        if (string.IsNullOrEmpty(ec.Path))
                            ec.Path = parentCategory.Path + " | " + ec.Name;
                    }
                }
            }
            if (!onlyExisting)
            {
                // GetItemsWithEmptyParent returns a separate list, which is what lets this loop
                // call this.Add for new placeholders. Enumerating the tree itself while adding to
                // it would throw InvalidOperationException.
                foreach (ExternalCategory ec in GetItemsWithEmptyParent())
                {
                    // This is checked again because a placeholder chain built for an earlier item
                    // may already have given this item a ParentID.
                    if (ec.ParentID == null)
                    {
                        string parentCategoryPath = ec.getParentCategoryPath();
                        string parentCategoryName = ExternalCategory.getLastCategoryName(parentCategoryPath);
                        ExternalCategory parentCategory = null;
                        if (existingCatsByPath.ContainsKey(parentCategoryPath))
                        {
                            parentCategory = existingCatsByPath[parentCategoryPath];

                            ec.ParentID = parentCategory.ID;
                            if (string.IsNullOrEmpty(ec.Path))
                                ec.Path = parentCategory.Path + " | " + ec.Name;
                        }
                        else
                        {
                            ExternalCategory curCategory = ec;
                            // Example: if the item's parent path P1 is missing and P1's own parent
                            // path P2 is missing too, the loop creates P1 and P2 as placeholders,
                            // links the item to P1 and P1 to P2. Once P2's parent path is empty,
                            // it sets P2's ParentID to String.Empty, which makes P2 a root.
                            while (!string.IsNullOrEmpty(parentCategoryPath))
                            {
                                if (!existingCatsByPath.ContainsKey(parentCategoryPath))
                                {
                                    //Navyseme parentCategory - tj. vytvorime virtualni kategorii a nechame parenta nad touto virtualni kategorii

                                    parentCategory = new ExternalCategory(parentCategoryPath, parentCategoryName, parentCategoryPath);
                                    // A placeholder uses its path as its ID, so the ParentID
                                    // written below for the current category is that path.
                                    this.Add(parentCategory);
                                    existingCatsByPath.Add(parentCategoryPath, parentCategory);
                                    //Nesmi se pouzit, je prazdna, nema vlastni cestu
                                    parentCategory.IsAssignable = false;
                                }
                                else
                                    parentCategory = existingCatsByPath[parentCategoryPath];

                                //Odkaz na parenta u aktualni kategorie, tj. budouci kategorie nebo diry ve strukture
                                curCategory.ParentID = parentCategory.ID;

                                // An ancestor with a non-empty ParentID is already joined to the
                                // tree, so climbing stops. One with a null or empty ParentID is
                                // climbed further.
                                if (!string.IsNullOrEmpty(parentCategory.ParentID))
                                {
                                    break;
                                }
                                else
                                {
                                    curCategory = parentCategory;
                                    //Potrebujeme najit rodice rodice a mozna i jeho rodice v pripade, ze jeho strom vede do roota
                                    parentCategoryPath = curCategory.getParentCategoryPath();
                                    if (!string.IsNullOrEmpty(parentCategoryPath))
                                        parentCategoryName = ExternalCategory.getLastCategoryName(parentCategoryPath);
                                    else
                                        curCategory.ParentID = String.Empty;

                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Items with an empty-string ParentID are roots and are not collected.
        /// </summary>
        private IEnumerable<ExternalCategory> GetItemsWithEmptyParent()
        {
            List<ExternalCategory> list = new List<ExternalCategory>();
            foreach (ExternalCategory ec in this)
            {
                if (ec.ParentID == null)
                    list.Add(ec);
            }
            return list;
        }

        internal void FillChildren()
        {
            // Clearing first discards lists that Add built from ParentIDs that may have changed
            // since. This must therefore run after FillParents.
            _children.Clear();
            foreach (ExternalCategory ec in this)
            {
                string ciParent = ec.ParentID;
                if (string.IsNullOrEmpty(ciParent)) ciParent = rootID;
                List<ExternalCategory> childs = null;
                if (_children.ContainsKey(ciParent))
                {
                    childs = _children[ciParent];
                }
                else
                {
                    childs = new List<ExternalCategory>();
                    _children.Add(ciParent, childs);
                }
                childs.Add(ec);
            }
        }

        /// <summary>
        /// The service's Format wins, and the file extension is used only when Format is empty; for
        /// example, categories.csv gives CSV. Anything other than XLS, TXT, CSV or JSON, including
        /// an unknown extension, is read as XML with XmlDefinition. The TXT, CSV and JSON readers
        /// return null when the file does not exist.
        /// </summary>
        public static ExternalCategoryTree LoadFromDataFile(string fileName, ExternalCategorizationService ServiceDefinition)
        {
            string format = ServiceDefinition.Format;
            string fExt = Path.GetExtension(fileName);
            if (fExt.StartsWith(".")) fExt = fExt.Substring(1);
            fExt = fExt.ToUpper();
            if (string.IsNullOrEmpty(format)) format = fExt;
            format = format.ToUpper();
            ExternalCategoryTree tmpCategories = null;
            try
            {

                if (format == "XLS")
                {
                    tmpCategories = loadFromXls(fileName, ServiceDefinition);
                }
                else if (format == "TXT")
                    tmpCategories = loadFromTxt(fileName);
                else if (format == "CSV")
                    tmpCategories = loadFromCsv(fileName, ServiceDefinition.CsvDefinition, ServiceDefinition);
                else if (format == "JSON")
                    tmpCategories = loadFromJson(fileName, ServiceDefinition.JSONDefinition, ServiceDefinition);
                else tmpCategories = loadFromXml(fileName, ServiceDefinition.XmlDefinition);
                return tmpCategories;
            }
            catch (Exception)
            {

                throw;
            }
        }

        private static ExternalCategoryTree loadFromXml(string fileName, XmlTreeDef def)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            ExternalCategoryTree ctree = loadFromXml(doc, def);
            return ctree;
        }

        private static ExternalCategoryTree loadFromXml(XmlDocument doc, XmlTreeDef def)
        {
            ExternalCategoryTree ctree = new ExternalCategoryTree();
            if (doc.ChildNodes.Count == 0)
                throw new EmptyException("Xml soubor je prázdný");

            XmlNodeList cat_nodes = doc.SelectNodes(def.CategoryNodePath);
            if (cat_nodes.Count == 0)
                throw new FormatException("V XML souboru nebyly nalezeny žádné kategorie na cestě " + def.CategoryNodePath);
            // Each matched element is loaded together with its nested children when IsTreeStruct
            // is set. The returned category is not needed, because the loader adds it to ctree
            // itself.
            foreach (XmlNode cat_node in cat_nodes)
            {

                ExternalCategory ec = loadExternalCategoryFromXml(ctree, cat_node, null, def);
            }

            // Nested sources get their ParentID from element nesting while loading. Flat sources
            // are linked by path afterwards, with true, so no placeholders are created. Unmatched
            // items keep a null ParentID, which the child index files as root.
            if (!def.IsTreeStruct)
            {
                ctree.FillParents(true);
                ctree.FillChildren();
            }
            return ctree;
        }
        private static ExternalCategory loadExternalCategoryFromXml(ExternalCategoryTree tree, XmlNode node, ExternalCategory parentCategory, XmlTreeDef def)
        {
            string id = StaticFunctions.GetNodeValue(node, def.IDNodeName);
            string name = StaticFunctions.GetNodeValue(node, def.NameNodeName);
            string path = StaticFunctions.GetNodeValue(node, def.FullPathNodeName);

            // Without a name element, the name is taken from the last level of the full path.
            if (string.IsNullOrEmpty(name)) name = ExternalCategory.getLastCategoryName(path);

            // An element with none of id, name or path means the definition does not fit the file.
            // This stops the whole load.
            if (string.IsNullOrEmpty(id) && string.IsNullOrEmpty(name) && string.IsNullOrEmpty(path))
                throw new FormatException("XML soubor nemá očekávaný formát");

            ExternalCategory ec = new ExternalCategory(id, name, path);
            if (parentCategory != null)
            {
                ec.ParentID = parentCategory.ID;
                if (string.IsNullOrEmpty(ec.Path))
                {
                    // Example: parent path "Auto" and name "Pneu" give "Auto | Pneu". If the
                    // parent has no path, the child's path is just its name.
                    path = parentCategory.Path;
                    if (!string.IsNullOrEmpty(path))
                        path += " | ";
                    ec.Path = path + ec.Name;

                }
            }
            else
            {
                // A top-level element in a nested source takes its name as its path so its
                // children can build on it. Flat sources keep an empty path here.
                if (string.IsNullOrEmpty(ec.Path) && def.IsTreeStruct)
                    ec.Path = ec.Name;
            }
            tree.Add(ec);
            if (def.IsTreeStruct)
            {
                // Children are the direct child elements that have the same element name as this
                // one. Each is loaded recursively with this category as its parent.
                XmlNodeList child_nodes = node.SelectNodes(node.Name);
                foreach (XmlNode child_node in child_nodes)
                {
                    ExternalCategory child_cat = loadExternalCategoryFromXml(tree, child_node, ec, def);
                }
            }
            return ec;
        }


        private static ExternalCategoryTree loadFromJson(string sourceFileName, JSONTreeDef jsonDefinition, ExternalCategorizationService ServiceDefinition)
        {

            // Reads the whole file, parses it and takes the array under the top-level key data.
            // When data is missing or empty, the result is an empty tree, not an exception.
            if (File.Exists(sourceFileName))
            {
                ExternalCategoryTree ctree = new ExternalCategoryTree();
                Dictionary<string, ExternalCategory> existingCatsByPath = new Dictionary<string, ExternalCategory>();
                string sText = readTextFile(sourceFileName);
                Quaretix.InShop.Utils.JSON.JSONObject jNode = Quaretix.InShop.Utils.JSON.JSONParser.Parse2(sText);

                object[] itemsColl = jNode.GetValue("data") as object[];
                if (itemsColl != null)
                {
                    if (itemsColl.Length > 0)
                    {
                        // The foreach casts each element of data to JSONObject, so an element of
                        // any other type throws InvalidCastException.
                        foreach (Quaretix.InShop.Utils.JSON.JSONObject itemToken in itemsColl)
                        {
                            ExternalCategory ec = jsonObjectToExternalCategory(itemToken, jsonDefinition, ServiceDefinition);
                            if (ec != null)
                            {
                                // Only a parent that appeared earlier in the array is found here.
                                // Parents that appear later, and gaps, are handled by
                                // FillParents(false) below.
                                string parentCategoryPath = ec.getParentCategoryPath();
                                if (!string.IsNullOrEmpty(parentCategoryPath))
                                {
                                    if (existingCatsByPath.ContainsKey(parentCategoryPath))
                                    {
                                        ExternalCategory parentCategory = existingCatsByPath[parentCategoryPath];

                                        ec.ParentID = parentCategory.ID;
                                    }
                                }
                                bool add = true;

                                // The first category with a given path wins, and later ones with
                                // that path are dropped. This keeps FillParents' path dictionary
                                // free of duplicates.
                                if (!existingCatsByPath.ContainsKey(ec.Path))
                                    existingCatsByPath.Add(ec.Path, ec);
                                else
                                {
                                    add = false;
                                }
                                if (add)
                                    ctree.Add(ec);
                            }
                        }
                    }
                }
                ctree.FillParents(false);
                ctree.FillChildren();
                return ctree;
            }
            return null;

        }

        /// <summary>
        /// Only id and name come from top-level keys. A path is built only for fixed tree
        /// structures: the LevelNames values are read, empty ones skipped, and the rest joined with
        /// the service's PathSeparator. Example with the default separator: values "A", "" and "C"
        /// give "A / C". Otherwise the path stays empty.
        /// </summary>
        private static ExternalCategory jsonObjectToExternalCategory(Quaretix.InShop.Utils.JSON.JSONObject itemToken, JSONTreeDef jsonDefinition, ExternalCategorizationService ServiceDefinition)
        {

            string id = string.Empty;
            string name = string.Empty;
            string path = string.Empty;

            object holder = itemToken[jsonDefinition.IDName];
            if (holder != null) id = holder.ToString();

            object holder2 = itemToken[jsonDefinition.ItemName];
            if (holder2 != null) name = holder2.ToString();

            if (jsonDefinition.IsFixedTreeStruct && (jsonDefinition.LevelNames != null))
            {
                for (int i = 0; i < jsonDefinition.LevelNames.Length; i++)
                {
                    string lName = jsonDefinition.LevelNames[i];
                    string lValue = getChildTokenValue(itemToken, lName);
                    if (!string.IsNullOrEmpty(lValue))
                    {
                        if (!string.IsNullOrEmpty(path))
                            path = path + ServiceDefinition.PathSeparator;
                        path += lValue;
                    }
                }
            }

            ExternalCategory retVal = new Quaretix.InShop.Utils.ExternalServicesTools.ExternalCategory(id, name, path);
            return retVal;
        }

        /// <summary>
        /// Resolves a name against a JSON object and returns text, using an empty string for
        /// anything missing. A dotted name walks one segment at a time. Example: "tags.name" on an
        /// object whose tags is an array of {name:"x"} and {name:"y"} resolves tags to the array,
        /// then applies name to each element and gives "x, y".
        /// </summary>
        private static string getChildTokenValue(Quaretix.InShop.Utils.JSON.JSONObject rootToken, string name)
        {
            if (name.IndexOf('.') == -1)
            {
                object res = getChildToken(rootToken, name);
                if (res != null) return res.ToString(); else return string.Empty;
            }
            else
            {
                string[] names = name.Split(new char[] { '.' });
                object lastres = rootToken;
                foreach (string n in names)
                {
                    // When a step lands on an array, the current segment is resolved on every
                    // element and the non-empty results are joined with ", ". The method returns
                    // at that point, so any segments after it are not applied.
                    if (lastres is Array)
                    {
                        string resVal = string.Empty;
                        foreach (object oItem in (Array)lastres)
                        {
                            string strItem = null;
                            if (oItem is JSONObject) strItem = getChildTokenValue(oItem as JSONObject, n);
                            else if (oItem != null) strItem = oItem.ToString();
                            if (!string.IsNullOrEmpty(strItem))
                            {
                                if (!string.IsNullOrEmpty(resVal)) resVal += ", ";
                                resVal += strItem;
                            }
                        }
                        return resVal;
                    }
                    else if (lastres is Quaretix.InShop.Utils.JSON.JSONObject)
                    {
                        object childRes = getChildToken(lastres as Quaretix.InShop.Utils.JSON.JSONObject, n);
                        lastres = childRes;
                        if (childRes == null) break;
                    }
                }
                // This is reached after all segments, after a null step, or when a scalar was hit
                // early. In the last case lastres was left unchanged, so the scalar's text is
                // returned even though segments remained.
                if (lastres != null) return lastres.ToString();
                else return string.Empty;

            }

        }


        /// <summary>
        /// For a dotted name, walks through nested JSONObjects and returns the first value that is
        /// not an object, or null, even if segments remain. When every segment yields an object,
        /// the last object is returned.
        /// </summary>
        private static object getChildToken(JSONObject token, string name)
        {
            if (name.Contains("."))
            {
                string[] names = name.Split(new char[] { '.' });
                JSONObject lastres = token;
                foreach (string n in names)
                {
                    object nres = lastres.GetValue(n);
                    if (nres is Quaretix.InShop.Utils.JSON.JSONObject)
                    {
                        lastres = nres as Quaretix.InShop.Utils.JSON.JSONObject;
                    }
                    else
                    {
                        if (nres == null)
                        { return null; }
                        return nres;
                    }
                }
                return lastres;
            }
            else
                return token.GetValue(name);
        }




        private static ExternalCategoryTree loadFromTxt(string sourceFileName)
        {

            if (File.Exists(sourceFileName))
            {
                ExternalCategoryTree ctree = new ExternalCategoryTree();
                Dictionary<string, ExternalCategory> existingCatsByPath = new Dictionary<string, ExternalCategory>();
                using (StreamReader SR = new StreamReader(sourceFileName))
                {
                    while (!SR.EndOfStream)
                    {
                        string line = SR.ReadLine();
                        if (!string.IsNullOrEmpty(line))
                        {
                            // Lines starting with # are skipped. Each other line is handed to
                            // CreateFromString with '-', and a null result drops the line.
                            if (line.StartsWith("#")) continue;
                            ExternalCategory ecat = ExternalCategory.CreateFromString(line, '-');
                            if (ecat != null)
                            {
                                string parentCategoryPath = ecat.getParentCategoryPath();
                                if (!string.IsNullOrEmpty(parentCategoryPath))
                                {

                                    if (existingCatsByPath.ContainsKey(parentCategoryPath))
                                    {
                                        ExternalCategory parentCategory = existingCatsByPath[parentCategoryPath];

                                        ecat.ParentID = parentCategory.ID;
                                    }
                                }
                                bool add = true;

                                if (!existingCatsByPath.ContainsKey(ecat.Path))
                                    existingCatsByPath.Add(ecat.Path, ecat);
                                else
                                {
                                    add = false;
                                }
                                if (add)
                                    ctree.Add(ecat);
                            }
                        }

                    }

                    // Unlike the CSV, JSON and XLS readers, no FillParents or FillChildren pass
                    // runs. Parents listed after their children therefore stay unlinked, and the
                    // child index is only what Add built.
                    if (ctree.Count == 0)
                        throw new EmptyException("Ze souboru nebyky načteny žádné kategorie");
                    return ctree;
                }
            }
            return null;

        }

        private static ExternalCategoryTree loadFromCsv(string sourceFileName, CsvDef csvDefinition, ExternalCategorizationService ServiceDefinition)
        {

            if (File.Exists(sourceFileName))
            {
                ExternalCategoryTree ctree = new ExternalCategoryTree();
                Dictionary<string, ExternalCategory> existingCatsByPath = new Dictionary<string, ExternalCategory>();
                // The reader takes the encoding, header flag and delimiter from CsvDef. With
                // HasHeader, the first record supplies the names used by the column-name lookups.
                using (LumenWorks.Framework.IO.Csv.CsvReader csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(sourceFileName, csvDefinition.Encoding), csvDefinition.HasHeader, csvDefinition.Delimiter))
                {
                    while (!csv.EndOfStream)
                    {
                        if (!csv.ReadNextRecord())
                            break;
                        string id;
                        // A configured column name wins over the index. For id only, index -1
                        // means there is no id column, and each row gets a new GUID, so those ids
                        // differ on every load.
                        if (!string.IsNullOrEmpty(csvDefinition.idColName))
                            id = csv[csvDefinition.idColName];
                        else if (csvDefinition.idColIndex != -1)
                            id = csv[csvDefinition.idColIndex];
                        else
                            id = Guid.NewGuid().ToString();
                        string name;
                        if (!string.IsNullOrEmpty(csvDefinition.nameColName))
                            name = csv[csvDefinition.nameColName];
                        else
                            name = csv[csvDefinition.nameColIndex];
                        string path;
                        if (!string.IsNullOrEmpty(csvDefinition.pathColName))
                            path = csv[csvDefinition.pathColName];
                        else
                            path = csv[csvDefinition.pathColIndex];
                        ExternalCategory ecat = new ExternalCategory(id, name, path);
                        if (ecat != null)
                        {
                            string parentCategoryPath = ecat.getParentCategoryPath();
                            if (!string.IsNullOrEmpty(parentCategoryPath))
                            {

                                if (existingCatsByPath.ContainsKey(parentCategoryPath))
                                {
                                    ExternalCategory parentCategory = existingCatsByPath[parentCategoryPath];

                                    ecat.ParentID = parentCategory.ID;
                                }
                            }
                            bool add = true;

                            if (!existingCatsByPath.ContainsKey(ecat.Path))
                                existingCatsByPath.Add(ecat.Path, ecat);
                            else
                            {
                                add = false;
                            }
                            if (add)
                                ctree.Add(ecat);
                        }

                    }
                }

                // The empty check runs before linking, so a file holding only a header row throws
                // EmptyException.
                if (ctree.Count == 0)
                    throw new EmptyException("Ze souboru nebyly načteny žádné kategorie");
                ctree.FillParents(false);
                ctree.FillChildren();
                return ctree;
            }
            return null;

        }

        private static ExternalCategoryTree loadFromXls(string sourceFileName, ExternalCategorizationService ServiceDefinition)
        {
            // HDR=Yes makes the first sheet row the column header, so that row is not returned as
            // data.
            string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + sourceFileName + ";Extended Properties='Excel 8.0;HDR=Yes;'";
            ExternalCategoryTree tmpCategories = new ExternalCategoryTree();
            Dictionary<string, ExternalCategory> existingCatsByPath = new Dictionary<string, ExternalCategory>();

            using (OleDbConnection xoConn = new OleDbConnection(connStr))
            {
                xoConn.Open();
                // Without a configured sheet, the first table in the schema is used. Its
                // surrounding quotes and trailing $ are removed, so 'Sheet 1$' becomes Sheet 1,
                // and the name is written back into ServiceDefinition for later loads.
                if (string.IsNullOrEmpty(ServiceDefinition.XlsSheetName))
                {
                    DataTable tbl = xoConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    if (tbl.Rows.Count > 0)
                    {
                        string s = tbl.Rows[0]["TABLE_NAME"].ToString();
                        if (!string.IsNullOrEmpty(s) && (s[0] == '\'') && (s[s.Length - 1] == '\''))
                            s = s.Substring(1, s.Length - 2);
                        if (!string.IsNullOrEmpty(s) && (s.EndsWith("$")))
                            s = s.Substring(0, s.Length - 1);
                        ServiceDefinition.XlsSheetName = s;
                    }
                }
                // ']' is stripped from the sheet name so it cannot close the bracketed identifier.
                // '$' is appended again to address the whole sheet.
                OleDbCommand myOleDbCommand = new OleDbCommand("select * from [" + (ServiceDefinition.XlsSheetName ?? string.Empty).Replace("]", string.Empty) + "$]", xoConn);
                using (OleDbDataReader dr = myOleDbCommand.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        string fullStr = string.Empty;
                        // Each row becomes one ';'-joined string that CreateFromString parses like
                        // a text line. Without Columns, all fields are joined in order, and DBNull
                        // cells print as empty text.
                        if ((ServiceDefinition.Columns == null) || (ServiceDefinition.Columns.Length == 0))
                        {
                            for (int fi = 0; fi < dr.FieldCount; fi++)
                            {
                                object oRes = dr[fi];
                                if (oRes != null) { fullStr = fullStr + oRes.ToString(); }
                                if (fi < (dr.FieldCount - 1))
                                    fullStr += ";";
                            }
                        }
                        else
                        {
                            // With Columns, fields are taken in that order. A -1 or out-of-range
                            // index leaves an empty slot, but its separator is still written.
                            // Example: Columns {2, -1, 0} on a row with fields a, b and c gives
                            // "c;;a".
                            for (int fi = 0; fi < ServiceDefinition.Columns.Length; fi++)
                            {
                                int feInd = ServiceDefinition.Columns[fi];
                                if ((feInd != -1) && (feInd < dr.FieldCount))
                                {
                                    object oRes = dr[feInd];
                                    if (oRes != null) fullStr = fullStr + oRes.ToString();
                                }
                                if (fi < (ServiceDefinition.Columns.Length - 1))
                                    fullStr += ";";
                            }
                        }

                        ExternalCategory ecat = ExternalCategory.CreateFromString(fullStr, ';');
                        if (ecat != null)
                        {
                            string parentCategoryPath = ecat.getParentCategoryPath();
                            if (!string.IsNullOrEmpty(parentCategoryPath))
                            {
                                if (existingCatsByPath.ContainsKey(parentCategoryPath))
                                {
                                    ExternalCategory parentCategory = existingCatsByPath[parentCategoryPath];
                                    ecat.ParentID = parentCategory.ID;
                                }
                            }
                            bool add = true;
                            if (!existingCatsByPath.ContainsKey(ecat.Path))
                                existingCatsByPath.Add(ecat.Path, ecat);
                            else
                            {
                                add = false;
                            }
                            if (add)
                                tmpCategories.Add(ecat);
                        }
                    }
                }
            }
            tmpCategories.FillParents(false);
            tmpCategories.FillChildren();
            return tmpCategories;
        }

        private static string readTextFile(string fileName)
        {
            // StreamReader detects a byte order mark and otherwise decodes as UTF-8. This differs
            // from the CSV reader, which uses CsvDef.Encoding.
            using (StreamReader SR = new StreamReader(fileName))
            {
                string sRes = SR.ReadToEnd();
                return sRes;
            }
        }        
    }

    /// <summary>
    /// Raised by the XML, TXT and CSV readers when a source yields no categories. This lets callers
    /// tell an empty source apart from a FormatException for one that does not match its
    /// definition.
    /// </summary>
    public class EmptyException : Exception
    {
        public EmptyException(string msg) : base(msg)
        { }
    }

}
