/*
 * Describes one query parameter as XML-serializable settings: an identifier, a name, a value, a
 * type, a mode, an enable switch, a usage rule and a list of UniversalBinding entries that can be
 * looked up by name.
 */
using System.Xml.Serialization;

using Quaretix.InShop.DataConnectors.Configurations.Designer;


namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;


using Quaretix.InShop.DataConnectors.Configurations.Designer;


	public class QueryParameter : GUIAttribute
	{ 

		/// <summary>
		/// Decides when the parameter is used; a new instance's field starts at 0, which is Always.
		/// </summary>
		public enum UsageRules
		{
			Always = 0,         // 0000 0000
			IfNotNull = 1,      // 0000 0001
			IfHasValue = 2      // 0000 0010
		}

		#region Members

		private bool _isEnable;
		private string _identifier;
		private string _name;
		private string _value;
		private string _type;
		private UsageRules _usageRule;
		private Mode _mode;
		private List<UniversalBinding> _uBindings;

		#endregion

		#region ctor
		public QueryParameter()
		{
			// The list is created here so a fresh instance can be searched or added to at once;
			// the setter accepts any list, including null.
			UniversalBindings = new List<UniversalBinding>();
		}
		#endregion



		#region Properties
		[XmlAttribute]
		public bool IsEnable
		{
			get { return _isEnable; }
			set { _isEnable = value; }
		}

		[XmlAttribute]
		public string Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}


		[XmlAttribute]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}


		[XmlAttribute]
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		[XmlAttribute]
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		[XmlAttribute]
		public UsageRules UsageRule
		{
			get { return _usageRule; }
			set { _usageRule = value; }
		}


		[XmlAttribute]
		public Mode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}


		[XmlArray]
		public List<UniversalBinding> UniversalBindings
		{
			get { return _uBindings; }
			set { _uBindings = value; }
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Returns the first binding whose Name equals name by ordinal, case-sensitive comparison,
		/// or null when none matches or the list is empty.
		/// </summary>
		public UniversalBinding GetUniversalBindingByName(string name)
		{
			foreach (UniversalBinding ub in UniversalBindings)
			{
				if (ub.Name == name)
					return ub;
			}
			return null;
		}

		#endregion
	}
}
