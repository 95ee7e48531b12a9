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
	/// klic zaznamu jsou vlastnosti v Keys (jinak UniqueID, ma-li objekt zaznam ISObject, jinak primarni klic);
	/// podrizene prvky omezuji vymenu na jmenovane vlastnosti, jejich atribut Lookup="OBJEKT.Vlastnost"
	/// s Source="atribut" dohleda cizi klic podle hodnoty jineho objektu, DefaultValue doplni hodnotu, kterou
	/// zaznam importu nema. Objekt se subjektem (ucet) ma i udaje kontaktni adresy subjektu (jmeno, prijmeni, ...).
	/// </summary>
	public class ExchangeObject
	{
		public string Name;
		public string FileName;
		public ExchConfig Config;
		public BusinessObjectConfig BusinessObject;
		public List<ExchangeProperty> Columns = new List<ExchangeProperty>();
		public List<ExchangeProperty> Keys = new List<ExchangeProperty>();
		public Dictionary<string, ExchangeLookup> Lookups = new Dictionary<string, ExchangeLookup>(StringComparer.OrdinalIgnoreCase);
		/// <summary>hodnoty vlastnosti (DefaultValue podrizeneho prvku) pro zaznamy importu, ktere je nemaji</summary>
		public Dictionary<string, string> Defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public string RemoteImportMode;
		/// <summary>adresa (business objekt Address), jejiz udaje ma objekt se subjektem v kontaktni adrese subjektu</summary>
		public BusinessObjectConfig ContactAddress;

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

		/// <summary>
		/// Sloupec odkazu na zaznam ISObject (vlastnost IDISObject); null, nema-li ho objekt.
		/// </summary>
		public MappedColumn ISObjectColumn
		{
			get { return BusinessObject.MappedColumns.Find(c => string.Equals(c.Property, "IDISObject", StringComparison.OrdinalIgnoreCase)); }
		}

		/// <summary>
		/// Zdroj dat dotazu: tabulka objektu (t) s jeho zaznamem ISObject (o) a nazvem v prvnim jazyce (la).
		/// </summary>
		public string SqlFrom
		{
			get
			{
				string from = "[" + Table + "] t";
				MappedColumn isObject = ISObjectColumn;
				if (isObject != null)
					from += " LEFT JOIN ISObject o ON o.intIDISObject = t.[" + isObject.Name + "]"
						+ " LEFT JOIN ISObjectLanguageAttrs la ON la.intIDLanguageAttrs = (SELECT MIN(l2.intIDLanguageAttrs) FROM ISObjectLanguageAttrs l2 WHERE l2.intIDISObject = t.[" + isObject.Name + "])";
				return from;
			}
		}

		/// <summary>
		/// Sloupec odkazu na subjekt (vlastnost IDSubject); null, nema-li ho objekt.
		/// </summary>
		public MappedColumn SubjectColumn
		{
			get { return BusinessObject.MappedColumns.Find(c => string.Equals(c.Property, "IDSubject", StringComparison.OrdinalIgnoreCase)); }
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
			if (SubjectColumn != null)
				ContactAddress = businessConfig.BusinessObjects["Address"] as BusinessObjectConfig;

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType != XmlNodeType.Element)
					continue;
				ExchangeProperty property = FindProperty(child.Name);
				string lookup = ((XmlElement)child).GetAttribute("Lookup");
				if (!string.IsNullOrEmpty(lookup))
				{
					string[] parts = lookup.Split('.');
					BusinessObjectConfig target = businessConfig.BusinessObjects[parts[0]] as BusinessObjectConfig;
					if (target == null || parts.Length != 2 || FindColumn(target, parts[1]) == null)
						throw new UserMessageException(string.Format("Neplatny odkaz {0} u vlastnosti {1}.{2}.", lookup, Name, child.Name));
					Lookups[property.Property] = new ExchangeLookup() { Column = property.Column, Object = target, Property = FindColumn(target, parts[1]), Source = ((XmlElement)child).GetAttribute("Source") };
				}
				if (((XmlElement)child).HasAttribute("DefaultValue"))
					Defaults[property.Property] = ((XmlElement)child).GetAttribute("DefaultValue");
				Columns.Add(property);
			}
			if (Columns.Count == 0)
			{
				BusinessObject.MappedColumns.ForEach(c => Columns.Add(new ExchangeProperty(c)));
				if (ISObjectColumn != null)
					foreach (string name in new string[] { "UniqueID", "TextID", "ExternalID", "Name" })
						if (!Columns.Exists(c => string.Equals(c.Property, name, StringComparison.OrdinalIgnoreCase)))
							Columns.Add(FindProperty(name));
			}

			string keys = config.RootItem.Keys;
			if (string.IsNullOrEmpty(keys))
			{
				if (ISObjectColumn != null || BusinessObject.MappedColumns.Exists(c => string.Equals(c.Property, "UniqueID", StringComparison.OrdinalIgnoreCase)))
					Keys.Add(FindProperty("UniqueID"));
				else if (Identity != null)
					Keys.Add(new ExchangeProperty(Identity));
			}
			else
				foreach (string key in keys.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
					Keys.Add(FindProperty(key.Trim()));
		}

		/// <summary>
		/// Vlastnost podle jmena: sloupec objektu, jinak udaj jeho zaznamu ISObject.
		/// </summary>
		private ExchangeProperty FindProperty(string property)
		{
			MappedColumn column = BusinessObject.MappedColumns.Find(c => string.Equals(c.Property, property, StringComparison.OrdinalIgnoreCase));
			if (column != null)
				return new ExchangeProperty(column);
			if (ISObjectColumn != null)
				switch (property.ToLowerInvariant())
				{
					case "uniqueid": return new ExchangeProperty("UniqueID", ExchangeProperty.EnumSource.ISObject, "strUniqueID");
					case "textid": return new ExchangeProperty("TextID", ExchangeProperty.EnumSource.ISObject, "strTextID");
					case "externalid": return new ExchangeProperty("ExternalID", ExchangeProperty.EnumSource.ISObject, "strExternalID");
					case "name": return new ExchangeProperty("Name", ExchangeProperty.EnumSource.LanguageName, null);
				}
			MappedColumn address = ContactAddress == null ? null : ContactAddress.MappedColumns.Find(c => string.Equals(c.Property, property, StringComparison.OrdinalIgnoreCase));
			if (address != null)
				return new ExchangeProperty(address, ExchangeProperty.EnumSource.ContactAddress);
			return new ExchangeProperty(FindColumn(BusinessObject, property));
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
