using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kolekce plnene rucne, odebirani polozek se smazanim pri SaveCollection, strom polozek
	/// (GetTree), asynchronni cteni a ukladani a podminky, ktere pouzivaji katalogove moduly.
	/// </summary>
	public partial class BasicCollection
	{
		#region Filling

		/// <summary>
		/// Rucne plnena kolekce: nevola zadny dotaz, obsahuje jen objekty pridane Add/Insert.
		/// </summary>
		public bool ManuallyFilled
		{
			get { return _ManuallyFilled; }
			set
			{
				if (_ManuallyFilled != value)
				{
					_ManuallyFilled = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Dotaz cte jen kratke sloupce (bez dlouhych textu); ostatni atributy polozek se nactou az
		/// pri pristupu k nim.
		/// </summary>
		public bool OnlyShortDataRequired
		{
			get { return _OnlyShortData; }
			set
			{
				if (_OnlyShortData != value)
				{
					_OnlyShortData = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// SaveCollection neuklada polozky se zneplatnenim cache po kazde z nich, ale zneplatni cache
		/// typu polozek jednou po ulozeni cele kolekce.
		/// </summary>
		public void DisableRemovingFromCache()
		{
			_RemovingFromCacheDisabled = true;
		}

		/// <summary>
		/// Jmeno typu polozek, pod kterym se v cache drzi vysledky kolekci.
		/// </summary>
		private string CacheObjectName
		{
			get
			{
				BusinessConfig.BusinessObjectConfig subCfg = _CollConfig.SubItemConfig;
				return subCfg != null ? subCfg.Name : _CollConfig.SubItem;
			}
		}

		/// <summary>
		/// SQL posledniho provedeneho dotazu kolekce; pred prvnim ctenim SQL, ktery by se pouzil pro
		/// nacteni vsech polozek.
		/// </summary>
		public string UsedQuery
		{
			get
			{
				if (_UsedQuery == null && _DynamicSql != null && _DynamicSql.SqlProcedure != null)
				{
					CommandType commandType;
					SqlParameter[] parameters;
					EnumProcedureType realType;
					return _DynamicSql.SqlProcedure.ToSql(EnumProcedureType.ALL, out commandType, out parameters, 0, _PageSize, out realType, _MaxCount);
				}
				return _UsedQuery;
			}
		}

		/// <summary>
		/// Vlastnik kolekce (jeho klic je {IDOWNER} dotazu), jinak null.
		/// </summary>
		protected BaseBusinessObject Owner
		{
			get { return _Owner; }
		}

		/// <summary>
		/// Prvni polozka s danym primarnim klicem, jinak null.
		/// </summary>
		public BaseBusinessObject FindByPrimaryKey(int PrimaryKey)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].PrimaryKey == PrimaryKey)
					return this[i];
			return null;
		}

		#endregion

		#region Removing

		/// <summary>
		/// Odebere polozku z kolekce a oznaci ji ke smazani; z databaze ji smaze SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			RemoveAndDelete(index);
		}

		/// <summary>
		/// Odebere dany objekt (viz Remove(int)); objekt, ktery v kolekci neni, nemeni nic.
		/// </summary>
		public void Remove(BaseBusinessObject item)
		{
			for (int i = 0; i < Count; i++)
				if (ReferenceEquals(this[i], item))
				{
					Remove(i);
					return;
				}
		}

		/// <summary>
		/// Odebere vsechny polozky a oznaci je ke smazani (smaze je SaveCollection).
		/// </summary>
		public void ClearItems()
		{
			for (int i = Count - 1; i >= 0; i--)
				Remove(i);
		}

		/// <summary>
		/// Uvolni vytvoreny objekt na pozici z pameti; pri dalsim pristupu se nacte znovu z databaze
		/// podle klice (ulozte ho predtim).
		/// </summary>
		public void ClearItemFromMemory(int index)
		{
			if (_Entries != null && index < _Entries.Count && _Entries[index] is BaseBusinessObject && !((BaseBusinessObject)_Entries[index]).IsNew)
				_Entries[index] = ((BaseBusinessObject)_Entries[index]).PrimaryKey;
			else
				_PagedItems.Remove(index);
		}

		/// <summary>
		/// Zneplatni data kolekci v cache pro dane typy polozek (po zmenach mimo business vrstvu).
		/// </summary>
		public static void RemoveFromCacheBySubitemTypes(Type[] types, BusinessCore core)
		{
			foreach (Type type in types)
				core.InvalidateCollections(type.Name);
		}

		#endregion

		#region Conditions

		/// <summary>
		/// Omezi kolekci na objekty, jejichz bitove omezeni ma danou hodnotu; NULL v databazi se
		/// povazuje za false.
		/// </summary>
		public void setBoolFilterConditionNullable(string ConstraintName, bool Value)
		{
			ConstraintDef constraint = _BusinessCore.Config.GetConstraint(ConstraintName);
			if (Value)
			{
				WhereFilterValue filter = _DynamicSql.FilterRoot.AddFilterValue(constraint);
				filter.CompareOperator = EnumCompareOperator.ISEQUAL;
				filter.Value = true;
			}
			else
			{
				FilterBindOperator or = _DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
				WhereFilterValue isFalse = or.AddFilterValue(constraint);
				isFalse.CompareOperator = EnumCompareOperator.ISEQUAL;
				isFalse.Value = false;
				WhereFilterValue isNull = or.AddFilterValue(constraint);
				isNull.CompareOperator = EnumCompareOperator.ISNULL;
			}
			Refresh();
		}

		/// <summary>
		/// Prida razeni podle omezeni (constraint) za stavajici razeni.
		/// </summary>
		public void addOrdering(string ConstraintName, bool Desc)
		{
			_DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint(ConstraintName), Desc));
			Refresh();
		}

		#endregion

		#region Tree

		/// <summary>
		/// Strom polozek do hloubky LevelsCount: kolekce stejneho typu s podminkami ViewFilter cte
		/// stromovy dotaz (istreequery), jehoz radky nesou klic rodice ve sloupci ParentKey; korenem
		/// stromu je vlastnik kolekce.
		/// </summary>
		public Tree GetTree(int LevelsCount)
		{
			BasicCollection view = GetView();
			view.DynamicSql.LevelsCount = LevelsCount;
			SqlProcedure proc = view.DynamicSql.SqlProcedure;
			if (proc == null)
				throw new EQueryMissing(string.Format("Collection {0} has no tree query matching its filter and ordering", _Name));
			proc.LevelsCount = LevelsCount;
			return new Tree(view, _Owner);
		}

		#endregion

		#region Asynchronous access

		public Task<int> GetCountAsync()
		{
			return Task.Run(() => Count);
		}

		public Task<BaseBusinessObject> GetObjectAsync(int index)
		{
			return Task.Run(() => this[index]);
		}

		/// <summary>
		/// Nacte polozky od dane pozice (pri strankovani jeji stranku, jinak celou kolekci).
		/// </summary>
		public Task ReadItemsAsync(int StartIndex)
		{
			return Task.Run(() =>
			{
				if (StartIndex < Count)
					_ = this[StartIndex];
			});
		}

		public Task SaveCollectionAsync(bool CheckVersion)
		{
			return Task.Run(() => SaveCollection(CheckVersion));
		}

		#endregion
	}
}
