using System;
using System.Collections.Generic;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Filtr produktu drzitele prav (role, skupiny uctu; tabulka FilterForRightsHolder): zakazujici filtr
	/// skryva produkty kategorii (Levels), vyrobcu (Manufacturers) a podminek (Conditions), povolujici z
	/// nich dela vyjimky podle rezimu (Mode2) a priority.
	/// </summary>
	public class FilterForRightsHolder : BaseBusinessObject
	{
		/// <summary>
		/// Ktere zakazujici filtry muze povolujici filtr prebit. Cisla jsou ulozena v databazi.
		/// </summary>
		public enum EnumFilterOverrideMode
		{
			/// <summary>jen zakazujici filtry tehoz drzitele prav (plati, jen kdyz drzitel nejake ma)</summary>
			Simple = 0,
			/// <summary>vsechny zakazujici filtry</summary>
			Direct = 1,
			/// <summary>zakazujici filtry s nejvyse stejnou prioritou</summary>
			Higher = 2,
			/// <summary>zakazujici filtry se stejnou prioritou</summary>
			Same = 3,
			/// <summary>zakazujici filtry tehoz drzitele prav</summary>
			SameRightsholder = 4
		}

		private FilterForRightsHolderAttributes _Attributes = new FilterForRightsHolderAttributes();
		private SelectConditionNode _Conditions = null;
		private List<Level> _Levels = null;
		private List<Manufacturer> _Manufacturers = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new FilterForRightsHolderAttributes(); }

		public int IDFilterForRightsHolder
		{
			get { CheckAttributes("IDFilterForRightsHolder"); return _Attributes.IDFilterForRightsHolder; }
			set { _Attributes.IDFilterForRightsHolder = SetAttrribute(ref _Attributes.IDFilterForRightsHolder, value); }
		}

		public int IDRightsHolder
		{
			get { CheckAttributes("IDRightsHolder"); return _Attributes.IDRightsHolder; }
			set { _Attributes.IDRightsHolder = SetAttrribute(ref _Attributes.IDRightsHolder, value); }
		}

		public EnumFilterType FilterType
		{
			get { CheckAttributes("FilterType"); return (EnumFilterType)_Attributes.FilterType; }
			set { _Attributes.FilterType = SetAttrribute(ref _Attributes.FilterType, (int)value); }
		}

		public EnumFilterOverrideMode Mode2
		{
			get { CheckAttributes("Mode"); return (EnumFilterOverrideMode)_Attributes.Mode; }
			set { _Attributes.Mode = SetAttrribute(ref _Attributes.Mode, (int)value); }
		}

		public int Priority
		{
			get { CheckAttributes("Priority"); return _Attributes.Priority; }
			set { _Attributes.Priority = SetAttrribute(ref _Attributes.Priority, value); }
		}

		/// <summary>
		/// Klice kategorii filtru oddelene carkou (sloupec strLevels).
		/// </summary>
		public string LevelIDs
		{
			get { CheckAttributes("Levels"); return _Attributes.Levels; }
			set { _Attributes.Levels = SetAttrribute(ref _Attributes.Levels, value ?? string.Empty); _Levels = null; }
		}

		/// <summary>
		/// Klice vyrobcu filtru oddelene carkou (sloupec strManufacturers).
		/// </summary>
		public string ManufacturerIDs
		{
			get { CheckAttributes("Manufacturers"); return _Attributes.Manufacturers; }
			set { _Attributes.Manufacturers = SetAttrribute(ref _Attributes.Manufacturers, value ?? string.Empty); _Manufacturers = null; }
		}

		public List<Level> Levels
		{
			get
			{
				if (_Levels == null)
				{
					_Levels = new List<Level>();
					foreach (int id in parseIDs(LevelIDs))
						_Levels.Add(_BusinessCore.GetLevel(id));
				}
				return _Levels;
			}
		}

		public List<Manufacturer> Manufacturers
		{
			get
			{
				if (_Manufacturers == null)
				{
					_Manufacturers = new List<Manufacturer>();
					foreach (int id in parseIDs(ManufacturerIDs))
						_Manufacturers.Add(new Manufacturer(_BusinessCore, id));
				}
				return _Manufacturers;
			}
		}

		public int IDSelectConditionNode
		{
			get { CheckAttributes("IDSelectConditionNode"); return _Attributes.IDSelectConditionNode; }
			set { _Attributes.IDSelectConditionNode = SetAttrribute(ref _Attributes.IDSelectConditionNode, value); }
		}

		/// <summary>
		/// Dalsi podminky filtru (uzel filtru), jinak null.
		/// </summary>
		public SelectConditionNode Conditions
		{
			get { CheckAttributes("IDSelectConditionNode"); return _Conditions = (SelectConditionNode)GetPropertyValue("Conditions", _Conditions, _Attributes.IDSelectConditionNode); }
			set { _Conditions = (SelectConditionNode)SetProperty(_Conditions, value, ref _Attributes.IDSelectConditionNode, value != null ? value.IDSelectConditionNode : int.MinValue); }
		}

		private static List<int> parseIDs(string ids)
		{
			List<int> result = new List<int>();
			if (!string.IsNullOrEmpty(ids))
				foreach (string part in ids.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
					result.Add(int.Parse(part));
			return result;
		}

		/// <summary>
		/// Tento filtr nahrazuje jiny: je tehoz druhu, omezuje tytez kategorie, vyrobce a podminky a ma
		/// alespon stejnou prioritu.
		/// </summary>
		public bool Replaces(FilterForRightsHolder other)
		{
			if (other == null || other == this)
				return false;
			return FilterType == other.FilterType && Priority >= other.Priority
				&& sameIDs(LevelIDs, other.LevelIDs) && sameIDs(ManufacturerIDs, other.ManufacturerIDs)
				&& IDSelectConditionNode == other.IDSelectConditionNode;
		}

		private static bool sameIDs(string a, string b)
		{
			List<int> la = parseIDs(a), lb = parseIDs(b);
			la.Sort();
			lb.Sort();
			if (la.Count != lb.Count)
				return false;
			for (int i = 0; i < la.Count; i++)
				if (la[i] != lb[i])
					return false;
			return true;
		}

		/// <summary>
		/// Produkt lezi v nektere z kategorii filtru (jsou-li zadany) a ma nektereho z jeho vyrobcu (jsou-li
		/// zadani). Podminky (Conditions) se uplatnuji jen ve filtru vypisu (SQL), na jeden produkt ne.
		/// </summary>
		public bool MatchesProduct(Product product)
		{
			if (product == null)
				return false;
			List<int> levels = parseIDs(LevelIDs);
			if (levels.Count > 0)
			{
				bool inLevel = false;
				InlevelsCollection inlevels = product.Inlevels;
				for (int i = 0; i < inlevels.Count && !inLevel; i++)
					inLevel = levels.Contains(inlevels[i].IDLevel);
				if (!inLevel)
					return false;
			}
			List<int> manufacturers = parseIDs(ManufacturerIDs);
			if (manufacturers.Count > 0 && !manufacturers.Contains(product.IDManufacturer))
				return false;
			return true;
		}

		/// <summary>
		/// Filtr zapsany textem (konfigurace skupin uctu): polozky "klic=hodnota" oddelene strednikem,
		/// klice Levels a Manufacturers (klice oddelene carkou), Type (Disabling, Allowing), Mode (nazev
		/// EnumFilterOverrideMode) a Priority. Bez Type je filtr zakazujici.
		/// </summary>
		public void LoadFromString(string definition)
		{
			FilterType = EnumFilterType.Disabling;
			if (string.IsNullOrEmpty(definition))
				return;
			foreach (string item in definition.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int pos = item.IndexOf('=');
				if (pos < 0)
					throw new FormatException("Filtr '" + definition + "': polozka bez '=': " + item);
				string key = item.Substring(0, pos).Trim();
				string value = item.Substring(pos + 1).Trim();
				switch (key.ToLowerInvariant())
				{
					case "levels": LevelIDs = value; break;
					case "manufacturers": ManufacturerIDs = value; break;
					case "type": FilterType = (EnumFilterType)Enum.Parse(typeof(EnumFilterType), value, true); break;
					case "mode": Mode2 = (EnumFilterOverrideMode)Enum.Parse(typeof(EnumFilterOverrideMode), value, true); break;
					case "priority": Priority = int.Parse(value); break;
					default: throw new FormatException("Filtr '" + definition + "': neznamy klic " + key);
				}
			}
		}

		public FilterForRightsHolder(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public FilterForRightsHolder(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public FilterForRightsHolder(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
