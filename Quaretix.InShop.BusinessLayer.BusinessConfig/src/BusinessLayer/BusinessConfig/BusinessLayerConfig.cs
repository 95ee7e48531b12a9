/*
 * Reads the business-layer configuration from four XML files in one directory (constraints,
 * business objects, collections and SQL queries) into case-insensitive hashtables, each stamped
 * with the Version taken from its root element, and writes those tables back out. LoadFromNode
 * copies XML attributes onto same-named public properties through reflection, converting the text
 * to each property's type. It then recurses into child elements: list properties are filled with
 * items of the type named by the SubType attribute, and other properties get an object built from
 * the child node. The save methods reverse this: scalar properties become lower-case attributes,
 * and list properties become upper-case child elements tagged with SubType. Static caches of
 * PropertyInfo and Type lookups are shared by all instances and emptied after each configuration
 * finishes loading. BindOperator builds a tree of where constraints joined by one operator per
 * level and renders it as bracketed SQL text.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
	/// <summary>
	/// Inner node of a where-condition tree whose children are nested BindOperators or
	/// WhereConstraints, all joined by the same Operator.
	/// </summary>
	public class BindOperator : ITreeNode
	{
		private string _Operator = "AND";
		private List<ITreeNode> _ChildItems = new List<ITreeNode>();
		protected BindOperator _Parent = null;

		public BindOperator(BindOperator Parent)
		{
			_Parent = Parent;
		}

		public BindOperator()
		{
		}

		/// <summary>
		/// Attributes such as the operator are mapped onto properties first. Every child of the
		/// CHILDITEMS element then becomes a child node: an element named bindoperator in any
		/// letter case becomes a nested operator, and any other node becomes a WhereConstraint.
		/// Without CHILDITEMS the operator has no children.
		/// </summary>
		public BindOperator(XmlNode Node)
		{
			BusinessLayerConfig.LoadAttributesFromNode(this, Node);
			// Childitems
			ITreeNode subConstraint;
			XmlNode childItemsNode = Node.SelectSingleNode("CHILDITEMS");
			if (childItemsNode != null)
			{
				foreach (XmlNode childItem in childItemsNode.ChildNodes)
				{
					if (childItem.Name.ToLower() == "bindoperator")
						subConstraint = new BindOperator(this, childItem);
					else
						subConstraint = new WhereConstraint(this, childItem);
					ChildItems.Add(subConstraint);
				}
			}
		}

		/// <summary>
		/// The chained constructor runs first and builds the whole subtree, so the parent link is
		/// only set afterwards; nested children built inside it get this node as their parent.
		/// </summary>
		public BindOperator(BindOperator Parent, XmlNode Node)
			: this(Node)
		{
			_Parent = Parent;
		}

		public string GetLabel()
		{
			return Operator;
		}

		public string Operator
		{
			get { return _Operator; }
			set { _Operator = value; }
		}

		public List<ITreeNode> ChildItems
		{
			get { return _ChildItems; }
			set { _ChildItems = value; }
		}

		public BindOperator AddNewBindOperator()
		{
			var newNode = new BindOperator(this);
			_ChildItems.Add(newNode);
			return newNode;
		}

		/// <summary>
		/// Searches only the direct children, not nested operators, and returns the first
		/// WhereConstraint whose Constraint and Operator both match with case-sensitive string
		/// equality. It returns null when nothing matches.
		/// </summary>
		public WhereConstraint FindWhereConstraint(string Name, string Operator)
		{
			foreach (var constraint in _ChildItems)
			{
				if (constraint is WhereConstraint)
				{
					if (((WhereConstraint)constraint).Constraint == Name && (((WhereConstraint)constraint).Operator == Operator))
						return (WhereConstraint)constraint;
				}
			}
			return null;
		}

		public WhereConstraint AddNewWhereConstraint()
		{
			var newNode = new WhereConstraint(this);
			_ChildItems.Add(newNode);
			return newNode;
		}

		public WhereConstraint AddNewWhereConstraint(AvailableWhereConstraint availConstr)
		{
			var newNode = new WhereConstraint(this, availConstr);
			_ChildItems.Add(newNode);
			return newNode;
		}

		/// <summary>
		/// Wraps each child's own SQL in parentheses and puts the operator between neighbours. For
		/// example, children rendering as a = 1 and b = 2 under OR give (a = 1) OR (b = 2). With no
		/// children the result is an empty string.
		/// </summary>
		public string ToStoreProcSql()
		{
			var sb = new System.Text.StringBuilder();
			if (_ChildItems.Count > 0)
			{
				foreach (ITreeNode node in _ChildItems)
				{
					if (sb.Length > 0)
						sb.Append(" " + _Operator + " ");
					sb.Append("(" + node.ToStoreProcSql() + ")");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Counts the children that apply without a usage condition. Children that are not
		/// AvailableWhereConstraint always count, while AvailableWhereConstraints count only with a
		/// null or empty UsageCondition. For example, a nested operator, a constraint with no
		/// condition and a constraint with a condition give 2.
		/// </summary>
		public int UnconditionalChildItemsCount
		{
			get
			{
				int i = 0;
				for (int j = 0; j < ChildItems.Count; j++)
				{
					if (ChildItems[j] is AvailableWhereConstraint)
					{
						var constraint = ChildItems[j] as AvailableWhereConstraint;
						if (string.IsNullOrEmpty(constraint.UsageCondition))
							i++;
					}
					else
						i++;
				}
				return i;
			}
		}
	}

	/// <summary>
	/// Configuration of a collection: the type name of its items in SubItem and a list of named SQL
	/// queries resolved against the owning BusinessLayerConfig.
	/// </summary>
	public class BusinessCollectionConfig : ObjectBaseConfig
	{
		private string _SubItem;
		private BusinessObjectConfig _subitemConfig = null;
		private List<CollectionSqlQuery> _SqlQueries = new List<CollectionSqlQuery>();

		public BusinessCollectionConfig(BusinessLayerConfig Config)
		{
			_Config = Config;
		}

		/// <summary>
		/// Used by LoadCollections, and fills the object from the node through the reflective
		/// LoadFromNode.
		/// </summary>
		internal BusinessCollectionConfig(BusinessLayerConfig Config, XmlNode node)
		{
			_Config = Config;
			BusinessLayerConfig.LoadFromNode(this, node);
		}

		public string SubItem
		{
			get { return _SubItem; }
			set { _SubItem = value; }
		}

		public BusinessObjectConfig SubItemConfig
		{
			get { return getSubitemConfig(); }
		}

		public List<CollectionSqlQuery> SqlQueries
		{
			get { return _SqlQueries; }
		}

		public CollectionSqlQuery AddNewSqlQuery()
		{
			var query = new CollectionSqlQuery();
			SqlQueries.Add(query);
			return query;
		}

		/// <summary>
		/// Compares Identity with the requested name ignoring case and returns the first match, or
		/// null when the list has no such query.
		/// </summary>
		public CollectionSqlQuery GetSqlQuery(string name)
		{
			foreach (var query in SqlQueries)
				if (query.Identity.ToLower().CompareTo(name.ToLower()) == 0) return query;
			return null;
		}

		/// <summary>
		/// Looks the query up by Identity in the owner's SQL query table, whose keys ignore case. A
		/// missing key yields null from the Hashtable indexer.
		/// </summary>
		public SqlReadQueryConfig GetQuery(CollectionSqlQuery CollQuery)
		{
			return (SqlReadQueryConfig)_Config.SqlQueryConfigs[CollQuery.Identity];
		}

		/// <summary>
		/// Takes the text after the last dot of SubItem, upper-cased, as the business object key.
		/// For example, Shop.Items.Product becomes PRODUCT, and a name without a dot is used whole
		/// because LastIndexOf returns -1. Only a found config stays cached; a null result is
		/// looked up again on the next call.
		/// </summary>
		private BusinessObjectConfig getSubitemConfig()
		{
			if (_subitemConfig != null) return _subitemConfig;

			string className = SubItem.Substring(SubItem.LastIndexOf(".") + 1).ToUpper();
			var subitemConfig = (BusinessObjectConfig)_Config.BusinessObjects[className];
			_subitemConfig = subitemConfig;

			return subitemConfig;
		}
	}

	public class EConstraintMissing : Exception
	{
		public EConstraintMissing() : base() { }
		public EConstraintMissing(string Message) : base(Message) { }
	}

	public class EQueryMissing : Exception
	{
		public EQueryMissing() : base() { }
		public EQueryMissing(string Message) : base(Message) { }
	}

	public class ETypeByConfigNotFoundInAssembly : Exception
	{
		public ETypeByConfigNotFoundInAssembly() : base() { }
		public ETypeByConfigNotFoundInAssembly(string Message) : base(Message) { }
	}

	public class EVersionAttributeMissing : Exception
	{
		/// <summary>
		/// Both forms put the config file path into the message, so the failing file can be
		/// identified.
		/// </summary>
		public EVersionAttributeMissing(string ConfigFile) : base("Version attribute missing in config file: " + ConfigFile) { }
		public EVersionAttributeMissing(string ConfigFile, string Message) : base(Message + ", Config file: " + ConfigFile) { }
	}

	public class EConfigVersionMismatch : Exception
	{
		public EConfigVersionMismatch() : base() { }
		public EConfigVersionMismatch(string Message) : base(Message) { }
	}

	/// <summary>
	/// Holds the four configuration tables for one config directory. The constructor loads them
	/// all, and each Save method rewrites one file in that directory.
	/// </summary>
	public class BusinessLayerConfig
	{
		#region Constant XML filenames
		public const string BUSINESSOBJECT_CONFIG_FILENAME = "businessobject_cfg";
		public const string BUSINESSCOLLECTION_CONFIG_FILENAME = "businesscollections_cfg";
		public const string SQLQUERY_CONFIG_FILENAME = "sqlquery_cfg";
		public const string CONSTRAINT_CONFIG_FILENAME = "constraint_cfg";
		#endregion
		/// <summary>
		/// Hashtable that also carries the Version read from or written to the file's root element.
		/// By default its keys compare with current-culture ignore-case, so upper-cased keys and
		/// mixed-case lookups still meet.
		/// </summary>
		private class ConfigHashtable : Hashtable
		{
			public System.Version Version { get; internal set; }
			public ConfigHashtable() : this(StringComparer.CurrentCultureIgnoreCase)
			{}
			public ConfigHashtable(StringComparer equalityComparer) : base(equalityComparer)
			{}
		}

		// Pouze k nastavení vstupních parametrů (načtení / uložení konfigurace)
		private string _ConfigDir;

		public string ConfigDir
		{
			get { return _ConfigDir; }
		}
		// pro rychlé získání PropertyInfo a typu při načítání konfigurace
		private static ConcurrentDictionary<string, PropertyInfo> _PropertyInfoTable = null;
		private static ConcurrentDictionary<string, Type> _TypeTable = null;

		private ConfigHashtable _Collections = new ConfigHashtable();
		private ConfigHashtable _BusinessObjects = new ConfigHashtable();
		// pokud dojde ke změně constraints, je třeba změnit kod v mapperu, který na ně reaguje - je zde "natvrdo" jejich zpracování
		private ConfigHashtable _Constraints = new ConfigHashtable(StringComparer.OrdinalIgnoreCase);
		private ConfigHashtable _SqlQueryConfigs = new ConfigHashtable();

		/// <summary>
		/// The name is trimmed before lookup, so surrounding spaces are ignored; an unknown name
		/// returns null.
		/// </summary>
		public ConstraintDef GetConstraint(string Name)
		{
			if (_Constraints.ContainsKey(Name.Trim()))
				return (ConstraintDef)_Constraints[Name.Trim()];
			else
				return null;
		}

		/// <summary>
		/// The name is used untrimmed; the table's comparer still ignores case, and an unknown name
		/// returns null.
		/// </summary>
		public SqlReadQueryConfig GetSqlQuery(string Name)
		{
			if (_SqlQueryConfigs.ContainsKey(Name))
				return (SqlReadQueryConfig)_SqlQueryConfigs[Name];
			else
				return null;
		}

		public Hashtable Collections
		{
			get { return _Collections; }
		}

		public Hashtable BusinessObjects
		{
			get { return _BusinessObjects; }
		}

		public Hashtable Constraints
		{
			get { return _Constraints; }
		}

		public Hashtable SqlQueryConfigs
		{
			get { return _SqlQueryConfigs; }
		}

		/// <summary>
		/// Loads the four files in a fixed order. Each loader skips its file when it does not
		/// exist, so a missing file leaves that table empty with a null Version. The type and
		/// PropertyInfo caches are static and shared, and they are cleared only after all four
		/// loads, so the next instance rebuilds them through reflection.
		/// </summary>
		public BusinessLayerConfig(string ConfigDir)
		{
			_ConfigDir = ConfigDir;
			LoadConstraints();
			LoadBusinessObject();
			LoadCollections();
			LoadSqlQueries();

			// vyčisti cache
			if (_TypeTable != null)
				_TypeTable.Clear();
			if (_PropertyInfoTable != null)
				_PropertyInfoTable.Clear();
		}

		/// <summary>
		/// Writes every public property of objectValue onto node. List properties become an
		/// upper-case child element holding the items, and properties whose type implements
		/// ITreeNode become an upper-case child element filled by SaveTreeNodeToXml. Everything
		/// else becomes a lower-case attribute holding ToString of the value, with no value set
		/// when the property is null.
		/// </summary>
		private void SaveProperty(XmlDocument doc, XmlNode node, object objectValue)
		{
			XmlNode childNode;
			XmlAttribute attr;

			// save attributes
			Type managedType = objectValue.GetType();
			// i. ProperytInfo.GetProperty is time consume, I have to avoid it and use the following smarter method
			PropertyInfo[] properties = managedType.GetProperties();
			foreach (PropertyInfo pInfo in properties)
			{
				if (pInfo.PropertyType.GetInterface(typeof(IList).ToString()) != null)
				{
					childNode = doc.CreateElement(pInfo.Name.ToUpper());
					node.AppendChild(childNode);
					IList list = (IList)pInfo.GetValue(objectValue, null);
					SaveListToXml(list, childNode);
				}
				else
				{
					if (pInfo.PropertyType.GetInterface(typeof(ITreeNode).ToString()) != null)
					{
						object objVal = pInfo.GetValue(objectValue, null);
						childNode = doc.CreateElement(pInfo.Name.ToUpper());
						node.AppendChild(childNode);
						SaveTreeNodeToXml((ITreeNode)objVal, childNode);
					}
					else
					{
						object objVal = pInfo.GetValue(objectValue, null);
						attr = doc.CreateAttribute(pInfo.Name.ToLower());
						if (objVal != null)
						{
							attr.Value = objVal.ToString();
						};
						node.Attributes.Append(attr);
					}
				}
			}
		}

		/// <summary>
		/// Writes the tree node's properties onto ParentNode through SaveProperty; a null node
		/// leaves the element without content.
		/// </summary>
		private void SaveTreeNodeToXml(ITreeNode TreeNode, XmlNode ParentNode)
		{
			if (TreeNode != null)
			{
				Type managedType = TreeNode.GetType();
				// i. ProperytInfo.GetProperty is time consume, I have to avoid it and use the following smarter method
				PropertyInfo[] properties = managedType.GetProperties();
				foreach (PropertyInfo pInfo in properties)
					SaveProperty(ParentNode.OwnerDocument, ParentNode, TreeNode);
			}
		}

		/// <summary>
		/// The SubType attribute is added once, from the first item, using the full type name that
		/// LoadFromNode later hands to Type.GetType. Each item becomes an element named after its
		/// lower-case short type name, nested lists recurse, and other properties become
		/// attributes. An empty list writes neither SubType nor children, which LoadFromNode
		/// accepts because it skips list elements without child nodes.
		/// </summary>
		private void SaveListToXml(IList tbl, XmlNode ParentNode)
		{
			XmlNode childNode;
			XmlAttribute attr;

			if (tbl.Count > 0)
			{
				foreach (object elem in tbl)
				{
					Type itemType = elem.GetType();
					if (ParentNode.Attributes["SubType"] == null)
					{
						var attrType = ParentNode.OwnerDocument.CreateAttribute("SubType");
						attrType.Value = itemType.ToString();
						ParentNode.Attributes.Append(attrType);
					}
					PropertyInfo[] properties = itemType.GetProperties();
					var elemNode = ParentNode.OwnerDocument.CreateElement(itemType.Name.ToLower());
					ParentNode.AppendChild(elemNode);
					foreach (PropertyInfo pInfo in properties)
					{
						if (pInfo.PropertyType.GetInterface(typeof(IList).ToString()) != null)
						{
							childNode = ParentNode.OwnerDocument.CreateElement(pInfo.Name.ToUpper());
							elemNode.AppendChild(childNode);
							IList list = (IList)pInfo.GetValue(elem, null);
							SaveListToXml(list, childNode);
						}
						else
						{
							object objVal = pInfo.GetValue(elem, null);
							attr = ParentNode.OwnerDocument.CreateAttribute(pInfo.Name.ToLower());
							if (objVal != null)
							{
								attr.Value = objVal.ToString();
							};
							elemNode.Attributes.Append(attr);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps attributes only, matching public instance properties by name in any letter case,
		/// and converts each value with ConvertFromXmlValueType. Attributes without a matching
		/// property are ignored, and this path does not use the PropertyInfo cache.
		/// </summary>
		public static void LoadAttributesFromNode(object cfgObject, XmlNode node)
		{
			foreach (XmlAttribute xmlAttr in node.Attributes)
			{
				PropertyInfo pInfo = cfgObject.GetType().GetProperty(xmlAttr.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
				if (pInfo != null) pInfo.SetValue(cfgObject, StaticFunctions.ConvertFromXmlValueType(xmlAttr.InnerText, pInfo.PropertyType), null);
			}
		}

		// Zjisti, jestli se jedna o entity, a vola se rekurzivně
		public static void LoadFromNode(Object cfgObject, XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Comment)
				return;

			// Cache keys use the full type name, so classes with same-named properties do not
			// share entries.
			Type mapType = cfgObject.GetType();

			// odchytim NULL
			if (node.Attributes != null)
			{
				//Do any attribut is parameter with same name
				foreach (XmlAttribute xmlAttr in node.Attributes)
				{
					// i. ProperytInfo.GetProperty is time consume, I have to avoid it and use the following smarter method
					PropertyInfo pInfo = LoadFromPropertyInfoTable(mapType.FullName, xmlAttr.Name);
					if (pInfo == null)
					{
						pInfo = mapType.GetProperty(xmlAttr.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
						SaveToPropertyInfoTable(mapType.FullName, xmlAttr.Name, pInfo);
					}

					// Attributes without a matching property are skipped.
					if (pInfo != null)
					{
						// Nastavuje takto parametry do business objektu
						pInfo.SetValue(cfgObject, Quaretix.InShop.Misc.General.StaticFunctions.ConvertFromXmlValueType(xmlAttr.InnerText, pInfo.PropertyType), null);
					}
				}
			}
			//Read any child node
			foreach (XmlNode xmlNode in node.ChildNodes)
			{
				if (xmlNode.NodeType == XmlNodeType.Comment)
				{
					continue;
				}
				// Each non-comment child must name a public property of cfgObject, matched in any
				// letter case, because pInfo is dereferenced below.
				PropertyInfo pInfo = LoadFromPropertyInfoTable(mapType.FullName, xmlNode.Name);
				if (pInfo == null)
				{
					pInfo = mapType.GetProperty(xmlNode.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
					SaveToPropertyInfoTable(mapType.FullName, xmlNode.Name, pInfo);
				}

				// For a list property, the list returned by the getter is appended to rather than
				// replaced, so the object must already hold a list instance. A list element
				// without children adds nothing and needs no SubType.
				if (pInfo.PropertyType.GetInterface(typeof(IList).ToString()) != null)
				{
					if (xmlNode.HasChildNodes)
					{
						var tbl = (IList)pInfo.GetValue(cfgObject, null);
						string typeName;
						// The error names the parent element together with its name attribute, if
						// any, to point at the faulty entry.
						if (xmlNode.Attributes["SubType"] == null)
						{
							string s = node.Name;
							if (node.Attributes["name"] != null) s += ":" + node.Attributes["name"].InnerText;
							throw new MissingMemberException(string.Format("Missing SubType attribute in object configuration: {0} ", s));
						}
						else
						{
							typeName = xmlNode.Attributes["SubType"].InnerText;
						}
						Type itemType = LoadFromTypeTable(typeName);
						if (itemType == null)
						{
							// Type.GetType resolves the SubType text as written, so the saved full
							// type name has to be resolvable from this assembly's context.
							itemType = Type.GetType(typeName);
							SaveToTypeTable(typeName, itemType);
						}
						foreach (XmlNode itemNode in xmlNode.ChildNodes)
						{
							// Only element children become list items, so comments and text inside
							// the list element are passed over.
							if (itemNode.NodeType != XmlNodeType.Element) continue;
							Object elem;
							if (itemType == typeof(CollectionSqlQuery)) elem = new CollectionSqlQuery(itemNode);
							else if (itemType == typeof(AvailableWhereConstraint)) elem = new AvailableWhereConstraint(itemNode);
							else if (itemType == typeof(AvalaibleOrderByConstraint)) elem = new AvalaibleOrderByConstraint(itemNode);
							else if (itemType == typeof(MappedTable)) elem = new MappedTable(itemNode);
							else if (itemType == typeof(MappedColumn)) elem = new MappedColumn(itemNode);
							else if (itemType == typeof(SimpleProcedure)) elem = new SimpleProcedure(itemNode);
							else if (itemType == typeof(SelectedTable)) elem = new SelectedTable(itemNode);
							else if (itemType == typeof(AvalaibleSelectField)) elem = new AvalaibleSelectField(itemNode);
							else if (itemType == typeof(OrderByConstraint)) elem = new OrderByConstraint(itemNode);
							else if (itemType == typeof(SelectField)) elem = new SelectField(itemNode);
							else
							{
								// Any other item type must have a public constructor taking one
								// XmlNode, or Activator throws.
								object[] param =
								{
												itemNode
								};
								elem = Activator.CreateInstance(itemType, param);
							}
							tbl.Add(elem);
						}
					}
				}
				else
				{
					Object objVal;
					// Non-list children build one object from the child node and assign it to the
					// property; every type besides BindOperator needs a constructor taking an
					// XmlNode.
					if (pInfo.PropertyType == typeof(BindOperator))
						objVal = new BindOperator(xmlNode);
					else
					{
						object[] param =
						{
										xmlNode
						};

						// Vlastni objekty, nacitam podle vnitrniho obsahu
						objVal = Activator.CreateInstance(pInfo.PropertyType, param);
					}
					pInfo.SetValue(cfgObject, objVal, null);
				};
			}
		}

		/// <summary>
		/// Passes only when all four tables carry the product's major, minor and build numbers;
		/// otherwise EConfigVersionMismatch is thrown.
		/// </summary>
		public void CheckVersion(Version aProdVersion)
		{
			bool config_version_match =
				IsVersionMatch(aProdVersion, _Constraints.Version) &&
				IsVersionMatch(aProdVersion, _BusinessObjects.Version) &&
				IsVersionMatch(aProdVersion, _Collections.Version) &&
				IsVersionMatch(aProdVersion, _SqlQueryConfigs.Version);

			if (!config_version_match)
				throw new EConfigVersionMismatch();
		}

		public static bool IsVersionMatch(Version v1 , Version v2)
		{
			return v1.Major == v2.Major &&
				  v1.Minor == v2.Minor &&
				  v1.Build == v2.Build;
		}

		// "uplne" hloupe prepsane funkce - originalni zpusbem, pres HashTable se hleda hrozne pomalu

		// PropertyInfo je vazan na tridu!!
		private static PropertyInfo LoadFromPropertyInfoTable(string type, string child)
		{
			// The key is the upper-cased type name and property name joined by an underscore, for
			// example NS.MAPPEDTABLE_NAME; SaveToPropertyInfoTable builds the same key. The
			// dictionary is created lazily on first use, and its absence also counts as a miss.
			string key = type.ToUpper() + "_" + child.ToUpper();
			if (_PropertyInfoTable == null)
				_PropertyInfoTable = new ConcurrentDictionary<string, PropertyInfo>();
			if (_PropertyInfoTable.ContainsKey(key))
			{
				PropertyInfo value;
				if (_PropertyInfoTable.TryGetValue(key, out value))
					return value;
				else
					return null;
			}
			else
				return null;
		}

		private static void SaveToPropertyInfoTable(string type, string child, PropertyInfo pInfo)
		{
			string key = string.Format("{0}_{1}", type, child).ToUpper();
			if (_PropertyInfoTable == null)
				_PropertyInfoTable = new ConcurrentDictionary<string, PropertyInfo>();
			// GetOrAdd keeps the first stored entry for a key and does not overwrite it.
			_PropertyInfoTable.GetOrAdd(key, pInfo);
		}

		// naplnuji type table

		private static Type LoadFromTypeTable(string typeName)
		{
			if (_TypeTable == null)
				_TypeTable = new ConcurrentDictionary<string, Type>();
			if (_TypeTable.ContainsKey(typeName))
			{
				Type value;
				if (_TypeTable.TryGetValue(typeName, out value))
					return value;
				else
					return null;
			}
			else
				return null;
		}

		private static void SaveToTypeTable(string typeName, Type type)
		{
			if (_TypeTable == null)
				_TypeTable = new ConcurrentDictionary<string, Type>();

			// Keyed by the exact SubType text, so type names differing only in case are stored
			// separately.
			_TypeTable.GetOrAdd(typeName, type);
		}

		public ConstraintDef CreateNewConstraint()
		{
			return new ConstraintDef(this);
		}

		/// <summary>
		/// The key is the upper-cased name. The table ignores case anyway, so a name differing only
		/// in case counts as a duplicate and throws.
		/// </summary>
		public void AddConstraint(ConstraintDef constr)
		{
			if (!_Constraints.ContainsKey(constr.Name.ToUpper()))
			{
				_Constraints.Add(constr.Name.ToUpper(), constr);
			}
			else
				throw (new Exception("Constraint "));
		}

		/// <summary>
		/// Rewrites the constraints file from scratch: a CONSTRAINTS root, the Version attribute
		/// only when one is set, and one CONSTRAINT element per entry with every public
		/// ConstraintDef property as a lower-case attribute. Hashtable enumeration order is
		/// unspecified, so element order may differ from the loaded file.
		/// </summary>
		public void SaveConstraints()
		{
			XmlAttribute attr;

			XmlDocument confDoc = new XmlDocument();
			string path = System.IO.Path.Combine(_ConfigDir, CONSTRAINT_CONFIG_FILENAME + ".xml");
			confDoc.AppendChild(confDoc.CreateElement("CONSTRAINTS"));
			if (_Constraints.Version != null) confDoc.DocumentElement.SetAttribute("Version", _Constraints.Version.ToString());
			Type itemType = typeof(ConstraintDef);
			PropertyInfo[] properties = itemType.GetProperties();
			foreach (object elem in _Constraints.Keys)
			{
				ConstraintDef ConstrDef = (ConstraintDef)_Constraints[elem];
				XmlNode newConstraint = confDoc.CreateElement("CONSTRAINT");
				confDoc.DocumentElement.AppendChild(newConstraint);
				foreach (PropertyInfo pInfo in properties)
				{
					object objVal = pInfo.GetValue(ConstrDef, null);
					attr = confDoc.CreateAttribute(pInfo.Name.ToLower());
					if (objVal != null)
					{
						attr.Value = objVal.ToString();
					};
					newConstraint.Attributes.Append(attr);
				}
			}
			confDoc.Save(path);
		}

		/// <summary>
		/// A missing file loads nothing and raises no error. A missing or empty Version throws
		/// EVersionAttributeMissing, and an unparsable one throws from the Version constructor.
		/// Every child of the root becomes a ConstraintDef, and a repeated name makes Hashtable.Add
		/// throw.
		/// </summary>
		public void LoadConstraints()
		{
			XmlDocument confDoc = new XmlDocument();
			ConstraintDef newConstrDef;

			string path = Path.Combine(_ConfigDir, CONSTRAINT_CONFIG_FILENAME + ".xml");
			if (File.Exists(path))
			{
				confDoc.Load(path);
				if (confDoc.DocumentElement != null)
				{
					string configVersion = StaticFunctions.GetAttributeValue(confDoc.DocumentElement, "Version");
					if (string.IsNullOrEmpty(configVersion)) throw new EVersionAttributeMissing(path);
					_Constraints.Version = new Version(configVersion);
					foreach (XmlNode constraintNode in confDoc.DocumentElement.ChildNodes)
					{
						newConstrDef = new ConstraintDef(this, constraintNode);
						_Constraints.Add(newConstrDef.Name.ToUpper(), newConstrDef);
					}
				}
			}
		}

		/// <summary>
		/// Same layout as the other save methods: each collection becomes a COLLECTION element,
		/// list properties become child elements and other properties become attributes.
		/// </summary>
		public void SaveCollections()
		{
			XmlAttribute attr;

			XmlDocument docColls = new XmlDocument();
			XmlNode childNode;
			string path = Path.Combine(_ConfigDir, BUSINESSCOLLECTION_CONFIG_FILENAME + ".xml");
			docColls.AppendChild(docColls.CreateElement("COLLECTIONS"));
			if (_Collections.Version != null) docColls.DocumentElement.SetAttribute("Version", _Collections.Version.ToString());
			foreach (object elem in _Collections.Keys)
			{
				XmlNode collNode = docColls.CreateElement("COLLECTION");
				docColls.DocumentElement.AppendChild(collNode);

				Type itemType = _Collections[elem].GetType();
				PropertyInfo[] properties = itemType.GetProperties();
				foreach (PropertyInfo pInfo in properties)
				{
					if (pInfo.PropertyType.GetInterface(typeof(IList).ToString()) != null)
					{
						childNode = docColls.CreateElement(pInfo.Name.ToUpper());
						collNode.AppendChild(childNode);
						IList list = (IList)pInfo.GetValue(_Collections[elem], null);
						SaveListToXml(list, childNode);
					}
					else
					{
						object objVal = pInfo.GetValue(_Collections[elem], null);
						attr = docColls.CreateAttribute(pInfo.Name.ToLower());
						if (objVal != null)
						{
							attr.Value = objVal.ToString();
						}
						;
						collNode.Attributes.Append(attr);
					}
				}
			}
			docColls.Save(path);
		}

		public void LoadCollections()
		{
			XmlDocument docColls = new XmlDocument();
			BusinessCollectionConfig newBusCollCfg;

			string path = Path.Combine(_ConfigDir, BUSINESSCOLLECTION_CONFIG_FILENAME + ".xml");
			if (File.Exists(path))
			{
				docColls.Load(path);
				if (docColls.DocumentElement != null)
				{
					string configVersion = StaticFunctions.GetAttributeValue(docColls.DocumentElement, "Version");
					if (string.IsNullOrEmpty(configVersion)) throw new EVersionAttributeMissing(path);
					_Collections.Version = new Version(configVersion);

					foreach (XmlNode collectionNode in docColls.DocumentElement.ChildNodes)
					{
						// Any failure while building or adding an entry is rethrown with the
						// element name and its name attribute prefixed to the message. Here the
						// original exception is not attached as the inner exception.
						try
						{
							newBusCollCfg = new BusinessCollectionConfig(this, collectionNode);
							_Collections.Add(newBusCollCfg.Name.ToUpper(), newBusCollCfg);
						}
						catch (Exception ex)
						{
							string s = collectionNode.Name;
							if (collectionNode.Attributes["name"] != null) s += ":" + collectionNode.Attributes["name"].InnerText;
							throw new Exception(string.Format("Error loading config of collection {0}: ", s) + ex.Message);
						}
					}
				}
			}
		}

		public BusinessCollectionConfig CreateNewBusinessCollectionConfig()
		{
			return new BusinessCollectionConfig(this);
		}

		public void AddCollectionObjCfg(BusinessCollectionConfig boCfg)
		{
			if (!_Collections.ContainsKey(boCfg.Name.ToUpper()))
			{
				_Collections.Add(boCfg.Name.ToUpper(), boCfg);
			}
			else
				throw new Exception("BusinessObject already exists");
		}

		/// <summary>
		/// SQLQUERY elements become DynSqlConfig entries, and every other child of the root becomes
		/// a StoreProcedureConfig. SaveSqlQueries writes SQLPROCEDURE for the latter. Names are
		/// stored as written, not upper-cased.
		/// </summary>
		public void LoadSqlQueries()
		{
			XmlDocument docAllItems = new XmlDocument();
			SqlReadQueryConfig newProcCfg;

			string path = Path.Combine(_ConfigDir, SQLQUERY_CONFIG_FILENAME + ".xml");
			if (File.Exists(path))
			{
				docAllItems.Load(path);
				if (docAllItems.DocumentElement != null)
				{
					string configVersion = StaticFunctions.GetAttributeValue(docAllItems.DocumentElement, "Version");
					if (string.IsNullOrEmpty(configVersion)) throw new EVersionAttributeMissing(path);
					_SqlQueryConfigs.Version = new Version(configVersion);

					foreach (XmlNode sqlNode in docAllItems.DocumentElement.ChildNodes)
					{
						try
						{
							if (sqlNode.Name == "SQLQUERY")
							{
								newProcCfg = new DynSqlConfig(this, sqlNode);
								_SqlQueryConfigs.Add(newProcCfg.Name, newProcCfg);
							}
							else
							{
								newProcCfg = new StoreProcedureConfig(this, sqlNode);
								_SqlQueryConfigs.Add(newProcCfg.Name, newProcCfg);
							}
						}
						catch (Exception ex)
						{
							string s = sqlNode.Name;
							if (sqlNode.Attributes["name"] != null) s += ":" + sqlNode.Attributes["name"].InnerText;
							// The original exception is kept as the inner exception in addition to
							// being quoted in the message.
							throw new Exception(string.Format("Error loading config of Sql query {0}: ", s) + ex.Message, ex);
						}
					}
				}
			}
		}

		public DynSqlConfig CreateNewDynReadSqlConfig()
		{
			var cfg = new DynSqlConfig(this);
			return cfg;
		}

		/// <summary>
		/// The duplicate check uses the table's ignore-case comparer, so names differing only in
		/// case collide.
		/// </summary>
		public void AddSqlQueryConfigs(SqlReadQueryConfig queryCfg)
		{
			if (!_SqlQueryConfigs.ContainsKey(queryCfg.Name))
			{
				_SqlQueryConfigs.Add(queryCfg.Name, queryCfg);
			}
			else
				throw new Exception("BusinessObject already exists");
		}

		public StoreProcedureConfig CreateNewStoreProcedureReadConfig()
		{
			return new StoreProcedureConfig(this);
		}

		/// <summary>
		/// The element name records the config's concrete type so that LoadSqlQueries rebuilds the
		/// same class; all properties are written by SaveProperty.
		/// </summary>
		public void SaveSqlQueries()
		{
			XmlDocument confDoc = new XmlDocument();
			string path = Path.Combine(_ConfigDir, SQLQUERY_CONFIG_FILENAME + ".xml");
			confDoc.AppendChild(confDoc.CreateElement("SQLQUERIES"));
			if (_SqlQueryConfigs.Version != null) confDoc.DocumentElement.SetAttribute("Version", _SqlQueryConfigs.Version.ToString());
			XmlNode newSQLQuery;
			foreach (object elem in _SqlQueryConfigs.Keys)
			{
				if (_SqlQueryConfigs[elem] is DynSqlConfig)
					newSQLQuery = confDoc.CreateElement("SQLQUERY");
				else
					newSQLQuery = confDoc.CreateElement("SQLPROCEDURE");
				confDoc.DocumentElement.AppendChild(newSQLQuery);
				SaveProperty(confDoc, newSQLQuery, _SqlQueryConfigs[elem]);
			}
			confDoc.Save(path);
		}

		/// <summary>
		/// Only BUSINESSOBJECT children of the root are read, and other nodes are ignored. Load
		/// failures are rethrown with the element name and name attribute in the message.
		/// </summary>
		public void LoadBusinessObject()
		{
			XmlDocument docAllItems = new XmlDocument();
			BusinessObjectConfig newBusObjCfg;

			string path = Path.Combine(_ConfigDir, BUSINESSOBJECT_CONFIG_FILENAME + ".xml");
			if (File.Exists(path))
			{
				docAllItems.Load(path);
				if (docAllItems.DocumentElement != null)
				{
					string configVersion = StaticFunctions.GetAttributeValue(docAllItems.DocumentElement, "Version");
					if (string.IsNullOrEmpty(configVersion)) throw new EVersionAttributeMissing(path);
					_BusinessObjects.Version = new Version(configVersion);

					foreach (XmlNode businessObjNode in docAllItems.DocumentElement.ChildNodes)
					{
						if (businessObjNode.Name == "BUSINESSOBJECT")
						{
							try
							{
								newBusObjCfg = new BusinessObjectConfig(this, businessObjNode);
								_BusinessObjects.Add(newBusObjCfg.Name.ToUpper(), newBusObjCfg);
							}
							catch (Exception ex)
							{
								string s = businessObjNode.Name;
								if (businessObjNode.Attributes["name"] != null) s += ":" + businessObjNode.Attributes["name"].InnerText;
								throw new Exception(string.Format("Error loading config of business object {0}: ", s) + ex.Message);
							}
						}
					}
				}
			}
		}

		public BusinessObjectConfig CreateNewBusinessObjectConfig()
		{
			return new BusinessObjectConfig(this);
		}

		/// <summary>
		/// Names are compared upper-cased and ignoring case, and a duplicate throws.
		/// </summary>
		public void AddBusinessObjCfg(BusinessObjectConfig boCfg)
		{
			if (!_BusinessObjects.ContainsKey(boCfg.Name.ToUpper()))
			{
				_BusinessObjects.Add(boCfg.Name.ToUpper(), boCfg);
			}
			else
				throw new Exception("BusinessObject already exists");
		}

		// Save into XML only
		public void SaveBusinessObjects()
		{
			XmlAttribute attr;

			XmlDocument confDoc = new XmlDocument();
			XmlNode childNode;
			string path = Path.Combine(_ConfigDir, BUSINESSOBJECT_CONFIG_FILENAME + ".xml");
			confDoc.AppendChild(confDoc.CreateElement("BUSINESSOBJECTS"));
			if (_BusinessObjects.Version != null) confDoc.DocumentElement.SetAttribute("Version", _BusinessObjects.Version.ToString());

			// Hashtable enumeration order is unspecified, so the written order of business objects
			// need not match the order in which they were loaded.
			foreach (object elem in _BusinessObjects.Keys)
			{
				XmlNode dynSQLNode = confDoc.CreateElement("BUSINESSOBJECT");
				confDoc.DocumentElement.AppendChild(dynSQLNode);

				Type itemType = _BusinessObjects[elem].GetType();
				PropertyInfo[] properties = itemType.GetProperties();
				foreach (PropertyInfo pInfo in properties)
				{
					if (pInfo.PropertyType.GetInterface(typeof(IList).ToString()) != null)
					{
						childNode = confDoc.CreateElement(pInfo.Name.ToUpper());
						dynSQLNode.AppendChild(childNode);
						IList list = (IList)pInfo.GetValue(_BusinessObjects[elem], null);
						SaveListToXml(list, childNode);
					}
					else
					{
						object objVal = pInfo.GetValue(_BusinessObjects[elem], null);
						attr = confDoc.CreateAttribute(pInfo.Name.ToLower());
						if (objVal != null)
						{
							attr.Value = objVal.ToString();
						}
						;
						dynSQLNode.Attributes.Append(attr);
					}
				}
			}
			confDoc.Save(path);
		}
	}
}
