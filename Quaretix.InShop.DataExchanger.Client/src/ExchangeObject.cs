using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Jeden typ objektu konfigurace vymeny (prvek pod korenem EXPORT/IMPORT, napr. PRODUCT, ORDER)
	/// spojeny s business objektem (atribut ISobjectType, jinak jmeno prvku) z businessobject_cfg.xml:
	/// tabulka, sloupce a jejich vlastnosti. Soubor se jmenuje podle IMPORTFile (jinak jmeno prvku);
	/// klic zaznamu jsou vlastnosti v Keys (jinak UniqueID, je-li mapovana, jinak primarni klic);
	/// podrizene prvky omezuji vymenu na jmenovane vlastnosti, jejich atribut Lookup="OBJEKT.Vlastnost"
	/// s Source="atribut" dohleda cizi klic podle hodnoty jineho objektu.
	/// </summary>
	public class ExchangeObject
	{
		public string Name;
		public string FileName;
		public ExchConfig Config;
		public BusinessObjectConfig BusinessObject;
		public List<MappedColumn> Columns = new List<MappedColumn>();
		public List<MappedColumn> Keys = new List<MappedColumn>();
		public Dictionary<string, ExchangeLookup> Lookups = new Dictionary<string, ExchangeLookup>(StringComparer.OrdinalIgnoreCase);
		public string RemoteImportMode;

		/// <summary>
		/// Cizi klic zadany hodnotou jineho objektu: sloupec Column se naplni primarnim klicem zaznamu
		/// objektu Object, jehoz vlastnost Property ma hodnotu atributu Source.
		/// </summary>
		public class ExchangeLookup
		{
			public MappedColumn Column;
			public BusinessObjectConfig Object;
			public MappedColumn Property;
			public string Source;
		}

		public string Table
		{
			get { return BusinessObject.SqlTable; }
		}

		public MappedColumn Identity
		{
			get
			{
				MappedColumn identity = BusinessObject.GetIdentity();
				if (identity == null)
				{
					MappedColumn[] pks = BusinessObject.GetPrimaryKeys();
					identity = pks.Length > 0 ? pks[0] : null;
				}
				return identity;
			}
		}

		/// <summary>
		/// Objekty konfigurace v poradi souboru (vynechane IsDisabled).
		/// </summary>
		public static List<ExchangeObject> Load(XmlDocument configDocument, BusinessLayerConfig businessConfig)
		{
			List<ExchangeObject> result = new List<ExchangeObject>();
			foreach (XmlNode node in configDocument.DocumentElement.ChildNodes)
			{
				if (node.NodeType != XmlNodeType.Element)
					continue;
				ExchConfig config = new ExchConfig(configDocument, node.Name);
				if (config.IsDisabled)
					continue;
				result.Add(new ExchangeObject((XmlElement)node, config, businessConfig));
			}
			return result;
		}

		public ExchangeObject(XmlElement node, ExchConfig config, BusinessLayerConfig businessConfig)
		{
			Name = node.Name;
			Config = config;
			FileName = config.XmlFile;
			RemoteImportMode = node.GetAttribute("RemoteImportMode");
			BusinessObject = businessConfig.BusinessObjects[config.ISObjectType] as BusinessObjectConfig;
			if (BusinessObject == null)
				throw new UserMessageException(string.Format("Objekt {0} konfigurace vymeny odkazuje na neznamy business objekt {1}.", Name, config.ISObjectType));

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType != XmlNodeType.Element)
					continue;
				MappedColumn column = FindColumn(BusinessObject, child.Name);
				string lookup = ((XmlElement)child).GetAttribute("Lookup");
				if (!string.IsNullOrEmpty(lookup))
				{
					string[] parts = lookup.Split('.');
					BusinessObjectConfig target = businessConfig.BusinessObjects[parts[0]] as BusinessObjectConfig;
					if (target == null || parts.Length != 2 || FindColumn(target, parts[1]) == null)
						throw new UserMessageException(string.Format("Neplatny odkaz {0} u vlastnosti {1}.{2}.", lookup, Name, child.Name));
					Lookups[column.Property] = new ExchangeLookup() { Column = column, Object = target, Property = FindColumn(target, parts[1]), Source = ((XmlElement)child).GetAttribute("Source") };
				}
				Columns.Add(column);
			}
			if (Columns.Count == 0)
				Columns.AddRange(BusinessObject.MappedColumns);

			string keys = config.RootItem.Keys;
			if (string.IsNullOrEmpty(keys))
			{
				MappedColumn unique = BusinessObject.MappedColumns.Find(c => string.Equals(c.Property, "UniqueID", StringComparison.OrdinalIgnoreCase));
				if (unique != null)
					Keys.Add(unique);
				else if (Identity != null)
					Keys.Add(Identity);
			}
			else
				foreach (string key in keys.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
					Keys.Add(FindColumn(BusinessObject, key.Trim()));
		}

		private MappedColumn FindColumn(BusinessObjectConfig businessObject, string property)
		{
			MappedColumn column = businessObject.MappedColumns.Find(c => string.Equals(c.Property, property, StringComparison.OrdinalIgnoreCase));
			if (column == null)
				throw new UserMessageException(string.Format("Business objekt {0} nema vlastnost {1} (objekt vymeny {2}).", businessObject.Name, property, Name));
			return column;
		}
	}
}
