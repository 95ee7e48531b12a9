/*
 * Describes one searchable constraint: its name, description, CLR data type, an optional list of
 * allowed values and extra constraint names. It also writes the constraint to an XML element and
 * reads it back. GetConstraintType maps database column type names to CLR types.
 * getTypeForOperator reports double instead of DateTime for YOUNGER and OLDER, because those
 * conditions carry a day count rather than a date. IsParamSearch marks the property-value
 * constraints that Filter applies in a separate pass. ToXml and LoadFromXml must use the same
 * element names, and DataType must be loaded before the possible values, which are converted
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using System.Xml;

namespace Quaretix.InShop.UserFilters
{
	public class Constraint
	{
		Guid moduleID = Guid.Empty;
		int id;
		String constraint = String.Empty;
		String constraintDescription = String.Empty;
		/// <summary>
		/// Filled by callers or by LoadFromXml; the parallel description list below is not written
		/// by ToXml, so it does not survive an XML round trip.
		/// </summary>
		List<Object> possibleValues = new List<Object>();
		List<String> possibleValuesDescription = new List<string>();
		Type dataType = null;
		string typeSpec = null;
		List<String> additionalConstraints = new List<string>();

		public Constraint()
		{

		}

		public Int32 ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public Guid ModuleID
		{
			get
			{
				return moduleID;
			}
			set
			{
				moduleID = value;
			}
		}

		public String ConstraintName
		{
			get
			{
				return constraint;
			}
			set
			{
				constraint = value;
			}
		}

		public String ConstraintDescription
		{
			get
			{
				return constraintDescription;
			}
			set
			{
				constraintDescription = value;
			}
		}

		public Type DataType
		{
			get
			{
				return dataType;
			}
			set
			{
				dataType = value;
			}
		}
		
		public string TypeSpec
		{
			get
			{
				return typeSpec;
			}
			set
			{
				typeSpec = value;
			}
		}

		/// <summary>
		/// Compares the lowercased name with five property-value constraint names, so
		/// "PropertyTextValue" and "propertytextvalue" both match; a null ConstraintName throws on
		/// ToLower.
		/// </summary>
		public bool IsParamSearch()
		{
			switch (ConstraintName.ToLower())
			{
				case "propertytextvalue":
				case "propertyboolvalue":
				case "propertynumbervalue":
				case "propertynumericvalue":
				case "propertydatevalue":
					return true;
				default:
					return false;
			}
		}

		public List<Object> PossibleValues
		{
			get
			{
				return possibleValues;
			}
		}

		public List<String> PossibleValuesDescription
		{
			get
			{
				return possibleValuesDescription;
			}
		}
	
		public List<String> AdditionalConstraints
		{
			get
			{
				return additionalConstraints;
			}
		}

		/// <summary>
		/// For a DateTime constraint with YOUNGER or OLDER the entered value is a number of days,
		/// so double is returned; every other operator and data type returns DataType unchanged.
		/// </summary>
		public System.Type getTypeForOperator(EnumSearchOperator op)
		{
			if (DataType == typeof(DateTime))
			{
				switch ((EnumSearchOperator)op)
				{
					case EnumSearchOperator.YOUNGER:
					case EnumSearchOperator.OLDER:
						return typeof(double);
				}
			}

			return DataType;
		}

		/// <summary>
		/// Exact names are matched after lowercasing, so "DateTime" gives DateTime and "TINYINT"
		/// gives byte.
		/// </summary>
		public static Type GetConstraintType(string dbType)
		{
			switch (dbType.ToLower())
			{
				case "bit":
					return typeof(bool);
				case "nvarchar":
				case "varchar":
					return typeof(string);
				case "float":
					return typeof(double);
				case "int":
					return typeof(int);
				case "smallint":
					return typeof(Int16);
				case "tinyint":
					return typeof(byte);
				case "datetime":
					return typeof(DateTime);
			}

			// Sized text types such as "nvarchar(50)" miss the exact cases and are caught by this
			// prefix test, which runs on dbType as given rather than lowercased.
			if (dbType.StartsWith("varchar") || dbType.StartsWith("nvarchar"))
				return typeof(string);

			// Any other type name, for example "decimal", ends here with an exception instead of a
			// default type.
			throw new NotImplementedException();
		}

		#region IXmlInOut Members

		/// <summary>
		/// Creates a &lt;Constraint&gt; element under parentNode and returns it. DataType is
		/// written through Type.ToString, which gives a full name such as "System.Int32" that
		/// LoadFromXml passes to Type.GetType.
		/// </summary>
		internal XmlNode ToXml(System.Xml.XmlNode parentNode)
		{
			XmlNode rootNode = parentNode.OwnerDocument.CreateElement("Constraint");
			parentNode.AppendChild(rootNode);

			AppendNode(rootNode, "ConstraintName", ConstraintName);
			AppendNode(rootNode, "ConstraintDescription", ConstraintDescription);
			AppendNode(rootNode, "DataType", DataType);
			AppendNode(rootNode, "ID", ID);
			AppendNode(rootNode, "ModuleID", ModuleID);


			// Values are joined with ';', so 1, 2, 3 becomes "1;2;3"; a value that contains ';'
			// would come back as two values after loading.
			if (PossibleValues != null)
				AppendNode(rootNode, "PossibleValue", string.Join(";", PossibleValues));

			AppendNode(rootNode, "TypeSpec", TypeSpec);

			if (AdditionalConstraints != null)
			{
				// One <AdditionalConstraint> element per entry, which LoadFromXml collects again
				// with SelectNodes.
				foreach (string s in AdditionalConstraints)
					AppendNode(rootNode, "AdditionalConstraint", s);
			}

			return rootNode;
		}

		/// <summary>
		/// Reads the child elements written by ToXml. ID goes through Convert.ToInt32 and ModuleID
		/// through the Guid constructor, so malformed text in either throws.
		/// </summary>
		internal void LoadFromXml(XmlNode node)
		{
			ConstraintName = StaticFunctions.GetNodeValue(node, "ConstraintName");
			ConstraintDescription = StaticFunctions.GetNodeValue(node, "ConstraintDescription");
			string dataType = StaticFunctions.GetNodeValue(node, "DataType");
			DataType = Type.GetType(dataType);
			string id = StaticFunctions.GetNodeValue(node, "ID");
			ID = Convert.ToInt32(id);
			ModuleID = new Guid(StaticFunctions.GetNodeValue(node, "ModuleID"));

			XmlNode possibleValue = StaticFunctions.GetNode(node, "PossibleValue");
			// A missing or empty <PossibleValue> leaves the current list as it is; otherwise a new
			// list replaces it.
			if (possibleValue != null && possibleValue.InnerText != string.Empty)
			{
				string strPossibleValue = possibleValue.InnerText;
				possibleValues = new List<object>();
				List<string> splitLst = new List<string>();
				splitLst.AddRange(strPossibleValue.Split(';'));

				// String constraints keep the split parts as they are; other types convert each
				// part, for example "1;2" with Int32 gives two converted values.
				if (DataType == typeof(string))
					possibleValues.AddRange(splitLst);
				else
				{
					foreach (string s in splitLst)
					{
						object value = StaticFunctions.ConvertToSystemType(s, DataType);
						possibleValues.Add(value);
					}
				}
			}

			TypeSpec = StaticFunctions.GetNodeValue(node, "TypeSpec");

			// Loaded entries are added to the existing list, which is not cleared first.
			XmlNodeList nodeLst = node.SelectNodes("AdditionalConstraint");
			foreach (XmlNode subNode in nodeLst)
				AdditionalConstraints.Add(subNode.InnerText.Trim());
		}

		#endregion

		/// <summary>
		/// Adds a child element named nodeName holding value.ToString(); a null value gives an
		/// empty element.
		/// </summary>
		private void AppendNode(System.Xml.XmlNode rootNode, String nodeName, object value)
		{
			XmlNode doc = rootNode.OwnerDocument.CreateElement(nodeName);
			if (value != null)
				doc.InnerText = value.ToString();
			else
				doc.InnerText = null;
			rootNode.AppendChild(doc);
		}

	}
}
