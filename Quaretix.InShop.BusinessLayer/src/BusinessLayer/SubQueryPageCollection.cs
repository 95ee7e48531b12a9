using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Poddotaz nad strankou jine kolekce (SubQueryCollection). Vytvoreny nad rodicovskou kolekci s typem
	/// kolekce CollectionType a klicem KeyProperty (IDProduct, IDProductBase, IDISObject) vraci pro polozku
	/// rodice na pozici index jeji podrizenou kolekci toho typu (FindValuesByID) nebo objekt podle klice
	/// (FindObjectByID): klic je hodnota omezeni ParentKeyInConstraint polozky rodice, neni-li zadano,
	/// jeji vlastnost InPropertyIndex, jinak jeji primarni klic; SqlColumn je sloupec klice v tabulce
	/// poddotazu.
	/// </summary>
	public class SubQueryPageCollection : SubQueryCollection
	{
		private readonly BasicCollection _Parent;
		private readonly Type _CollectionType;
		private readonly string _KeyProperty;
		private string _Name;

		public SubQueryPageCollection(BusinessCore core, string Name) : base(core, Name) { }

		public SubQueryPageCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public SubQueryPageCollection(BasicCollection ParentCollection, Type CollectionType, string KeyProperty) : base(ParentCollection)
		{
			_Parent = ParentCollection;
			_CollectionType = CollectionType;
			_KeyProperty = KeyProperty;
		}

		/// <summary>
		/// Jmeno podrizene kolekce (vlastnosti vlastnika, ktera ji drzi).
		/// </summary>
		public new string Name
		{
			get { return _Name ?? base.Name; }
			set { _Name = value; }
		}

		public string SqlColumn { get; set; }

		public string ParentKeyInConstraint { get; set; }

		public string InPropertyIndex { get; set; }

		/// <summary>
		/// Klic polozky rodice na pozici index.
		/// </summary>
		private int ParentKey(int index)
		{
			BaseBusinessObject item = _Parent[index];
			if (!string.IsNullOrEmpty(ParentKeyInConstraint))
				return Convert.ToInt32(item.GetConstraintValue(ParentKeyInConstraint));
			if (!string.IsNullOrEmpty(InPropertyIndex))
				return Convert.ToInt32(item.GetType().GetProperty(InPropertyIndex).GetValue(item, null));
			return item.PrimaryKey;
		}

		/// <summary>
		/// Podrizena kolekce polozky rodice na pozici index.
		/// </summary>
		public BasicCollection FindValuesByID(int index)
		{
			return FindValuesByID(ParentKey(index), index);
		}

		/// <summary>
		/// Podrizena kolekce vlastnika s klicem PrimaryKey (vyrobek, zaklad vyrobku nebo ISObject podle
		/// KeyProperty): jeho vlastnost typu CollectionType, prednostne ta se jmenem Name.
		/// </summary>
		public BasicCollection FindValuesByID(int PrimaryKey, int index)
		{
			if (PrimaryKey <= 0)
				return null;
			BaseBusinessObject owner;
			switch (_KeyProperty)
			{
				case "IDProductBase": owner = new ProductBase(_BusinessCore, PrimaryKey); break;
				case "IDISObject": owner = new ISObject(_BusinessCore, PrimaryKey); break;
				default: owner = new Product(_BusinessCore, PrimaryKey); break;
			}
			PropertyInfo[] properties = owner.GetType().GetProperties().Where(p => p.PropertyType == _CollectionType && p.GetIndexParameters().Length == 0).ToArray();
			PropertyInfo property = properties.FirstOrDefault(p => p.Name == Name) ?? properties.FirstOrDefault();
			return property == null ? null : (BasicCollection)property.GetValue(owner, null);
		}

		public Task<BasicCollection> FindValuesByIDAsync(int index)
		{
			return Task.Run(() => FindValuesByID(index));
		}

		/// <summary>
		/// Objekt typu polozek CollectionType s klicem ID (neexistujici null).
		/// </summary>
		public BaseBusinessObject FindObjectByID(int ID, int index)
		{
			if (ID <= 0)
				return null;
			PropertyInfo indexer = _CollectionType.GetProperties().FirstOrDefault(p => p.Name == "Item" && p.DeclaringType == _CollectionType);
			Type itemType = indexer != null ? indexer.PropertyType : typeof(Product);
			if (itemType == typeof(Product))
				return _BusinessCore.GetProduct(ID, false);
			return (BaseBusinessObject)Activator.CreateInstance(itemType, _BusinessCore, ID);
		}

		public Task<BaseBusinessObject> FindObjectByIDAsync(int ID, int index)
		{
			return Task.Run(() => FindObjectByID(ID, index));
		}
	}
}
