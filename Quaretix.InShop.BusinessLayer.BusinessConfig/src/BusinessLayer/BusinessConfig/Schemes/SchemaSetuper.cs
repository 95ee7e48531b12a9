/*
 * Builds a tree of SchemaSetuperItem nodes from an XML schema file, one node per element. Each
 * node's properties come from namespaced attributes on its element, or from its parent node when
 * the attribute is inheritable. The DisplayValue fields of the tree can be filled from the SQL
 * configuration store, which is keyed by the schema file name and each node's dotted lowercase
 * path. They can also be written back to that store, or written into the schema document under
 * each node's SetupAttribute name. A second route matches the tree against an external settings
 * document by XPath. GetExternalSchema turns the tree back into a reduced document of that form.
 */
namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes
{
  using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Quaretix.InShop.Misc.General;

  public sealed class SchemaSetuper
  {
      /// <summary>
      /// Lowercased property names that may be filled from an external settings document; the
      /// node-based FillAttributes skips every other marked property when given this list.
      /// </summary>
      private static string[] _externalAttrs = { "itemimportmode", "displayvalue", "keys" };
      /// <summary>
      /// XML namespace in which the schema file carries its setup attributes; the reader-based
      /// FillAttributes looks attributes up only in this namespace.
      /// </summary>
      public const string Namespace = "http://quaretix.cz/InShop4/SchemaSetuper";

    
    /// <summary>
    /// Configuration store used by the instance methods to read and write DisplayValue per section
    /// and path; the static methods do not need it.
    /// </summary>
    private Quaretix.InShop.DatabaseLayer.SQLConfig sqlConfig;
    /// <summary>
    /// Rejects a null store up front, so the database read and save paths can use the field without
    /// checks.
    /// </summary>
    public SchemaSetuper(DatabaseLayer.SQLConfig sqlConfig)
    {
        if (sqlConfig == null)
            throw new ArgumentNullException("sqlConfig");

      this.sqlConfig = sqlConfig;
    }

    /// <summary>
    /// Loads the schema tree, then overlays DisplayValue from the store under the section named by
    /// the file name only, without its directory. The root node itself is not looked up, only its
    /// descendants.
    /// </summary>
    public SchemaSetuperItem GeSchemaWithDBValues(string xmlSchemaPath)
    {
      if (!File.Exists(xmlSchemaPath)) throw new FileNotFoundException(xmlSchemaPath);
      SchemaSetuperItem item = Load(xmlSchemaPath);
      ReadSchemaDatabaseValues(item.Items, new FileInfo(xmlSchemaPath).Name);
      return item;
    }

    public XmlDocument GetXmlSchemaWithDBValues(string xmlSchemaPath)
    {
        if (!File.Exists(xmlSchemaPath)) throw new FileNotFoundException(xmlSchemaPath);
        // The existence check above is repeated inside this call; the file is parsed twice, once
        // into the item tree and once as an XmlDocument.
        SchemaSetuperItem item = GeSchemaWithDBValues(xmlSchemaPath);

        // The returned document is the schema file with DB values written as attributes; it is
        // held in memory and not saved back to disk here.
        return SaveToXmlDocument(item, xmlSchemaPath);
    }

    public void SaveSchemaValuesToDb(string xmlSchemaPath, SchemaSetuperItem item)
    {
      if (!File.Exists(xmlSchemaPath)) throw new FileNotFoundException(xmlSchemaPath);
      // The section is again the bare file name, so it matches what GeSchemaWithDBValues reads for
      // the same schema file.
      SaveSchemaDatabaseValues(item.Items, new FileInfo(xmlSchemaPath).Name);
    }
    /// <summary>
    /// Načte schemu z XML souboru.
    /// </summary>
    /// <param name="xmlSchemaPath"></param>
    /// <returns></returns>
    public static SchemaSetuperItem Load(string xmlSchemaPath)
    {
      // Maps element depth to the most recent item at that depth. Because the reader walks in
      // document order, the entry at depth d-1 is always the currently open parent of an element
      // at depth d.
      Dictionary<int, SchemaSetuperItem> tree = new Dictionary<int, SchemaSetuperItem>();
      SchemaSetuperItem curentItem = null;
      SchemaSetuperItem parentItem = null;
      using (XmlReader xreader = XmlReader.Create(xmlSchemaPath))
      {
        while (xreader.Read())
        {
          // Attributes, text and end tags are skipped; only start elements become items.
          if (xreader.NodeType != XmlNodeType.Element) continue;
          curentItem = new SchemaSetuperItem();
          // Only the root (depth 0) has no entry at depth -1, so parentItem stays null for it and
          // is set for every later element.
          if (tree.ContainsKey(xreader.Depth - 1))
          {
              parentItem = tree[xreader.Depth - 1];
              parentItem.Items.Add(curentItem);
          }
          tree[xreader.Depth] = curentItem;
          // Example: under root EXPORT, element Item gets Path "export.item" (lowercased) and
          // XPath "/EXPORT/Item" (case kept). CreateTree builds the same lowercased keys, which is
          // how WriteXmlValues finds elements.
          curentItem.Path = (parentItem == null ? xreader.Name : string.Format("{0}.{1}", parentItem.Path, xreader.Name)).ToLower();
          curentItem.XPath = parentItem == null ? "/" + xreader.Name : string.Format("{0}/{1}", parentItem.XPath, xreader.Name);
          curentItem.Name = xreader.Name;

          // The defaults are set before FillAttributes, so any value in the XML or inherited from
          // the parent overrides them.
          curentItem.Visible = true; // hodnota vychozi, pokud hodnota nebyla v xml nastavena.
          curentItem.SetupAttribute = "ItemImportMode"; // vychozi nazev atributu v Exportnim Xml Souboru.
          FillAttributes(curentItem, parentItem, xreader);
        }
      }
      // Returns null when the file has no element at all.
      return tree.ContainsKey(0) ? tree[0] : null;
    }

    /// <summary>
    /// Načte item z XmlNode
    /// </summary>
    /// <param name="setuperItem"></param>
    /// <param name="xreader"></param>
    private static void FillAttributes(SchemaSetuperItem setuperItem, SchemaSetuperItem parentItem, XmlReader xreader)
    {

      // rozpkak atributů selectItemu klíče jsou name property objektu
      foreach (System.Reflection.PropertyInfo property in setuperItem.GetType().GetProperties())
      {
        // Only properties marked with SchemaSetuperItemAttribute are mapped; unmarked ones such as
        // Path and Name are left alone.
        object[] attrs = property.GetCustomAttributes(typeof(SchemaSetuperItemAttribute), false);
        if (attrs.Length != 1) // když není v atributu nalazen 
        {
          continue;
        }
        SchemaSetuperItemAttribute attribute = (SchemaSetuperItemAttribute)attrs[0];
        // With no explicit name, the XML attribute has the same name as the property, in its
        // original case.
        if (string.IsNullOrEmpty(attribute.AttributeName))
          attribute.AttributeName = property.Name;

        string attributeValue = xreader.GetAttribute(attribute.AttributeName, SchemaSetuper.Namespace);
        if (string.IsNullOrEmpty(attributeValue))
        {
            if (parentItem != null && attribute.Inheritable)
            {
                // The parent already holds a key for every marked attribute, because each call
                // stores one even when the value is null. The raw parent text is inherited,
                // including a "{:name:}" reference, which is then resolved against this child's
                // own element.
                attributeValue = parentItem.XmlAtributes[attribute.AttributeName];
            }
        }
        
        // The raw value is stored before the reference is resolved, so children inherit the
        // reference and not the resolved value.
        setuperItem.XmlAtributes[attribute.AttributeName] = attributeValue;

        if (!string.IsNullOrEmpty(attributeValue))
        {
          if (attributeValue.StartsWith("{:") && attributeValue.EndsWith(":}"))
          {
              // Strips the two-character markers, e.g. "{:price:}" gives "price". That attribute
              // is then read without a namespace from the same element.
              string attributeNameFromXml = attributeValue.Substring(2, attributeValue.Length- 4);
              attributeValue = xreader.GetAttribute(attributeNameFromXml);
          }

          if (property.PropertyType == typeof(bool))
          {
            // bool.Parse accepts only "True" or "False" (any case, spaces trimmed) and throws on
            // other text, which aborts Load.
            property.SetValue(setuperItem, bool.Parse(attributeValue), null);
          }
          else if (property.PropertyType == typeof(string))
          {
            property.SetValue(setuperItem, attributeValue, null);
          }
          else if (property.PropertyType == typeof(List<string>))
          {
            // List values are split on the attribute's separator, '|' unless one is set; e.g.
            // "A|B|C" gives three entries.
            property.SetValue(setuperItem, new List<string>(attributeValue.Split(attribute.CollectionSpliter)), null);
          }
          else
          {
            // Any marked property of another type stops loading; the exception's Data names the
            // property, its type, the value and the attribute.
            UnsupportedPropertyTypeException ex = new UnsupportedPropertyTypeException();
            ex.Data["PropertyName"] = property.Name;
            ex.Data["PropertyType"] = property.PropertyType.FullName;
            ex.Data["XmlAttributeValue"] = attributeValue;
            ex.Data["AttributeName"] = attribute.AttributeName;
            throw ex;
          }
        }
      }
    }

    /// <summary>
    /// Item popisující xmlNode
    /// </summary>
    /// <param name="setuperItem"></param>
    /// <param name="xmlNode"></param>
    private static void FillAttributes(SchemaSetuperItem setuperItem, SchemaSetuperItem parentItem, XmlNode  xmlNode, string[] onlyAttrs)
    {
        // rozpkak atributů selectItemu klíče jsou name property objektu
        foreach (System.Reflection.PropertyInfo property in setuperItem.GetType().GetProperties())
        {
            object[] attrs = property.GetCustomAttributes(typeof(SchemaSetuperItemAttribute), false);
            if (attrs.Length != 1) // když není v atributu nalazen 
            {
                continue;
            }

            // Filter on lowercased property names, so "displayvalue" admits DisplayValue and
            // "keys" admits Keys.
            if (onlyAttrs != null && Array.IndexOf(onlyAttrs, property.Name.ToLower()) == -1)
                continue;

            SchemaSetuperItemAttribute attribute = (SchemaSetuperItemAttribute)attrs[0];
            if (string.IsNullOrEmpty(attribute.AttributeName))
                attribute.AttributeName = property.Name;

            // Records whether the node has the attribute at all, separately from its value, so the
            // check further down can tell an inherited value from one actually present.
            bool attributeFound = StaticFunctions.GetAttributeExists(xmlNode, attribute.AttributeName);
            string attributeValue = StaticFunctions.GetAttributeValue(xmlNode, attribute.AttributeName);
            if (string.IsNullOrEmpty(attributeValue))
            {
                if (parentItem != null && attribute.Inheritable)
                {
                    attributeValue = parentItem.XmlAtributes[attribute.AttributeName];
                }
            }

            // As in the reader version, the raw value is recorded before the reference is
            // resolved, so inheritance passes on the reference.
            setuperItem.XmlAtributes[attribute.AttributeName] = attributeValue;

            if (!string.IsNullOrEmpty(attributeValue))
            {
                if (attributeValue.StartsWith("{:") && attributeValue.EndsWith(":}"))
                {
                    string xattributeNameFromXml = attributeValue.Substring(2, attributeValue.Length - 4);
                    attributeFound = StaticFunctions.GetAttributeExists(xmlNode, xattributeNameFromXml);
                    attributeValue = StaticFunctions.GetAttributeValue(xmlNode, xattributeNameFromXml);
                }

                // When filtering, a value that reached this point only by inheritance, or through
                // a reference to an attribute the node lacks, is not applied. The property keeps
                // its value from the schema.
                if (onlyAttrs != null && !attributeFound)
                    continue;

                if (property.PropertyType == typeof(bool))
                {
                    property.SetValue(setuperItem, bool.Parse(attributeValue), null);
                }
                else if (property.PropertyType == typeof(string))
                {
                    property.SetValue(setuperItem, attributeValue, null);
                }
                else if (property.PropertyType == typeof(List<string>))
                {
                    property.SetValue(setuperItem, new List<string>(attributeValue.Split(attribute.CollectionSpliter)), null);
                }
                else
                {
                    UnsupportedPropertyTypeException ex = new UnsupportedPropertyTypeException();
                    ex.Data["PropertyName"] = property.Name;
                    ex.Data["PropertyType"] = property.PropertyType.FullName;
                    ex.Data["XmlAttributeValue"] = attributeValue;
                    ex.Data["AttributeName"] = attribute.AttributeName;
                    throw ex;
                }
            }
        }

        // If no DisplayValue came through, it is read from the node's attribute named by
        // SetupAttribute. With the default from Load, that is the ItemImportMode attribute of the
        // external element.
        if (setuperItem.DisplayValue == null && !string.IsNullOrEmpty(setuperItem.SetupAttribute))
        {
            setuperItem.DisplayValue = StaticFunctions.GetAttributeValue(xmlNode, setuperItem.SetupAttribute);
        }
    }

    /// <summary>
    /// uloží do xmldokumentu hodnoty ze schemy.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="xmlSchemaPath"></param>
    /// <returns></returns>
    public static XmlDocument SaveToXmlDocument(SchemaSetuperItem item, string xmlSchemaPath)
    { 
      // Maps lowercased dotted paths to elements of the freshly loaded schema document.
      Dictionary<string, XmlElement> tree = new Dictionary<string, XmlElement>();
      XmlDocument doc = new XmlDocument();
      doc.Load(xmlSchemaPath);

      // The root element is the starting path but is not added as an entry itself, matching the
      // data routes, which also start from the root's children.
      CreateTree(doc.DocumentElement, tree, doc.DocumentElement.Name);

      WriteXmlValues(tree, item.Items);
      return doc;
    }

    /// <summary>
    /// Zapíše hodnoty s prvků formuláře do XmlElementu
    /// </summary>
    /// <param name="tree"></param>
    /// <param name="items"></param>
    private static void WriteXmlValues(Dictionary<string, XmlElement> tree, List<SchemaSetuperItem> items)
    {
      foreach (SchemaSetuperItem subItem in items)
      {
        // Children are written before their own item; items with no element at their path are
        // skipped.
        WriteXmlValues(tree, subItem.Items);
        if (!tree.ContainsKey(subItem.Path)) continue;
        tree[subItem.Path].SetAttribute(subItem.SetupAttribute, subItem.DisplayValue);
      }
    }

    /// <summary>
    /// pomocí root elementu se vytvoří strom a fía
    /// </summary>
    /// <param name="root"></param>
    /// <param name="tree"></param>
    /// <param name="path"></param>
    private static void CreateTree(XmlElement root, Dictionary<string, XmlElement> tree, string path)
    {
      // Recurses depth-first, skipping non-element nodes such as text and comments.
      foreach (XmlNode childNode in root.ChildNodes)
      {
        XmlElement element = childNode as XmlElement;
        if (element == null) continue;
        string subPath = string.Format("{0}.{1}", path, element.Name).ToLower();
        // Paths must be unique, so two sibling elements with the same name (in any letter case)
        // make this throw; the message reports the parent path.
        if (tree.ContainsKey(subPath)) throw new Exception(string.Format("Chyba v definici Xml importního souboru. Cesta {0} byla nalezena vícekrát.", path));
        tree.Add(subPath, element);
        CreateTree(element, tree, subPath);
      }
    }

    /// <summary>
    /// Čte hodnoty z databáze.
    /// </summary>
    /// <param name="collection"></param>
    private void ReadSchemaDatabaseValues(IEnumerable<SchemaSetuperItem> collection, string section)
    {
      foreach (SchemaSetuperItem setuperItem in collection)
      {
        // Only paths present in the store are overwritten; other items keep the DisplayValue they
        // got from the schema.
        if (sqlConfig.ValueExists(section,setuperItem.Path)) setuperItem.DisplayValue = sqlConfig.ReadString(section, setuperItem.Path); 
        ReadSchemaDatabaseValues(setuperItem.Items,section);
      }
    }

    /// <summary>
    /// Ukládá hodnoty do databáze
    /// </summary>
    /// <param name="collection"></param>
    private void SaveSchemaDatabaseValues(IEnumerable<SchemaSetuperItem> collection, string section)
    {
      foreach (SchemaSetuperItem setuperItem in collection)
      {
        // Items without a DisplayValue are not written, so any value already stored for them stays
        // as it is.
        if (setuperItem.DisplayValue != null)   sqlConfig.WriteValue(section, setuperItem.Path, setuperItem.DisplayValue);
        SaveSchemaDatabaseValues(setuperItem.Items, section);
      }
    }

    /// <summary>
    /// Static route with no database; a null settings document returns the plain schema tree.
    /// </summary>
    public static SchemaSetuperItem GeSchemaWithExternalValues(string xmlSchemaPath, XmlDocument externalSchemaSetting)
    {

        if (!File.Exists(xmlSchemaPath)) throw new FileNotFoundException(xmlSchemaPath);
        SchemaSetuperItem item = Load(xmlSchemaPath);
        if(externalSchemaSetting !=null)
            ReadExternalSchemaValues(item, externalSchemaSetting);
        return item;
    }

    private static void ReadExternalSchemaValues(SchemaSetuperItem parentItem, XmlNode externalSchema)
    {
        // Iterates over a copy, because clones are appended to parentItem.Items in the loop, and
        // changing the list during a foreach over it would throw.
        System.Collections.Generic.List<SchemaSetuperItem> items = new System.Collections.Generic.List<SchemaSetuperItem>(parentItem.Items);
        foreach (SchemaSetuperItem item in items)
        {
            string item_xpath = item.XPath.Replace("/EXPORT/", "/*/");
            XmlNodeList itemNodeList = externalSchema.SelectNodes(item_xpath);

            SchemaSetuperItem newItem = item;
            SchemaSetuperItem prototypeItem = null;
            // The prototype is a deep copy taken before the first match changes the item. Extra
            // copies therefore start from the schema state, not from the first match's values.
            if (itemNodeList.Count > 1)
                prototypeItem = new SchemaSetuperItem(item);

            // Example: three matching nodes reuse the original item for the first and append two
            // clones to the parent. With no match the item is left as loaded.
            for (int i = 0; i < itemNodeList.Count; i++)
            {
                XmlNode itemNode = itemNodeList[i];
                if (itemNode != null)
                {
                    if (i > 0) { 
                        newItem = new SchemaSetuperItem(prototypeItem);
                        parentItem.Items.Add(newItem);
                    }
                    // Narrows this item's XPath, and through AppendConditionToXPath its
                    // descendants' XPaths, to the node's keys value. The recursive call below then
                    // reads only children of this keyed element. An empty keys value matches
                    // elements whose keys is empty or missing.
                    if (newItem.KeySelection != null && !string.IsNullOrEmpty(newItem.KeySelection)) {
                        string keysv = StaticFunctions.GetAttributeValue(itemNode, "keys");
                        if (!string.IsNullOrEmpty(keysv))
                            newItem.AppendConditionToXPath(string.Format("[@keys='{0}']", keysv));
                        else
                            newItem.AppendConditionToXPath(string.Format("[@keys='{0}' or count(@keys)=0]", keysv));
                    }
                    // The parent passed here is the item that owns the list, so inherited values
                    // come from the enclosing level.
                    FillAttributes(newItem, parentItem, itemNode, _externalAttrs);
                    // Recurses with the possibly narrowed item, so its children are looked up
                    // under its own XPath.
                    ReadExternalSchemaValues(newItem, externalSchema);
                }
            }
        }
    }   
    

    /// <summary>
    /// The result can be read back through GeSchemaWithExternalValues; "keys" and the
    /// SetupAttribute values written here are the attributes that route reads.
    /// </summary>
    public static XmlDocument GetExternalSchema(SchemaSetuperItem schema)
    {
        XmlDocument doc = new XmlDocument();
        SaveLimitedToXml(doc, schema);
        return doc;
    }

    private static void SaveLimitedToXml(XmlNode parentNode, SchemaSetuperItem item)
    {
        XmlDocument doc;
        // The top-level call receives the document itself, which has no OwnerDocument, so it is
        // used directly.
        if (parentNode as XmlDocument != null)
            doc = parentNode as XmlDocument;
        else
            doc = parentNode.OwnerDocument;

        XmlElement ownerElement = doc.CreateElement(item.Name);

        // Invisible items are dropped together with their whole subtree.
        if (item.Visible)
        {
            bool hasAttributes = false;
            // A DisplayValue of "Always" or an empty one is not written out.
            if (item.DisplayValue != "Always" && !string.IsNullOrEmpty(item.DisplayValue))
            {
                ownerElement.SetAttribute(item.SetupAttribute, item.DisplayValue);
                hasAttributes = true;
            }

            if (!string.IsNullOrEmpty(item.Keys))
            {
                ownerElement.SetAttribute("keys", item.Keys);
                hasAttributes = true;
            }

            foreach (var childItem in item.Items)
            {
                SaveLimitedToXml(ownerElement, childItem);
            }

            // Elements with neither attributes nor surviving children are not attached, so empty
            // branches are pruned; if nothing survives, the document stays empty.
            if (hasAttributes || ownerElement.HasChildNodes)
            {
                parentNode.AppendChild(ownerElement);
            }
        }
    }
  }
}
