using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Podminky s operatorem, razeni a doplnky vypisu obchodu (029): dotaz podle klice kombinace
	/// vlastnosti, doba otevreni, kolekce, ktere vypis doplnuji (PatchCollection).
	/// </summary>
	public partial class BasicCollection
	{
		private List<PatchCollection> _PatchCollections = new List<PatchCollection>();

		/// <summary>
		/// Kdo drzi vysledky v cache: kolekce sama (Default), nebo tag obchodu, ktery vypis
		/// uklada cely (HandleInTag; kolekce pak cache nepouziva).
		/// </summary>
		public enum EnumCollectionCachingType
		{
			Default = 0,
			HandleInTag = 1
		}

		public EnumCollectionCachingType CachingType { get; set; }

		/// <summary>
		/// Typ polozek, ktere kolekce vydava (CurrentItem).
		/// </summary>
		public virtual Type SubItemType
		{
			get { return ItemType; }
		}

		/// <summary>
		/// Omezi kolekci na objekty, jejichz omezeni (constraint) je s hodnotou v danem vztahu. Podminka
		/// tehoz omezeni s tymz operatorem se nahradi (mez se posune), s jinym operatorem se prida
		/// (rozsah od-do).
		/// </summary>
		public void setFilterCondition(string ConstraintName, object Value, EnumCompareOperator CompareOperator)
		{
			ConstraintDef constraint = _BusinessCore.Config.GetConstraint(ConstraintName);
			WhereFilterValue filter = null;
			foreach (IFilter item in _DynamicSql.FilterRoot.ChildItems)
			{
				WhereFilterValue value = item as WhereFilterValue;
				if (value != null && value.ConstraintConfig == constraint && value.CompareOperator == CompareOperator)
				{
					filter = value;
					break;
				}
			}
			if (filter == null)
				filter = _DynamicSql.FilterRoot.AddFilterValue(constraint);
			filter.CompareOperator = CompareOperator;
			filter.Value = Value;
			Refresh();
		}

		/// <summary>
		/// Omezi kolekci na objekty, jejichz bitove omezeni ma danou hodnotu (NULL nevyhovuje zadne).
		/// </summary>
		public void setBoolFilterCondition(string ConstraintName, bool Value)
		{
			setFilterCondition(ConstraintName, Value, EnumCompareOperator.ISEQUAL);
		}

		/// <summary>
		/// Omezi kolekci na objekty, ktere splnuji alespon jednu z rovnosti (omezeni s hodnotou); treti
		/// dvojice muze byt prazdna (null).
		/// </summary>
		public void setOrFilterCondition(string ConstraintName1, object Value1, string ConstraintName2, object Value2, string ConstraintName3, object Value3)
		{
			FilterBindOperator or = _DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
			addEquality(or, ConstraintName1, Value1);
			addEquality(or, ConstraintName2, Value2);
			addEquality(or, ConstraintName3, Value3);
			Refresh();
		}

		private void addEquality(FilterBindOperator parent, string ConstraintName, object Value)
		{
			if (string.IsNullOrEmpty(ConstraintName))
				return;
			WhereFilterValue filter = parent.AddFilterValue(_BusinessCore.Config.GetConstraint(ConstraintName));
			filter.CompareOperator = EnumCompareOperator.ISEQUAL;
			filter.Value = Value;
		}

		/// <summary>
		/// Seradi kolekci jen podle omezeni (constraint); dosavadni razeni nahradi.
		/// </summary>
		public void setOrdering(string ConstraintName, bool Desc)
		{
			_DynamicSql.Ordering.Clear();
			addOrdering(ConstraintName, Desc);
		}

		/// <summary>
		/// Kolekce se cte dotazem podle klice kombinace vlastnosti (CombinedPropertyKey), ktery ji
		/// obchod preda.
		/// </summary>
		public bool IsCombinedPropertyKeyQueryEnabled { get; set; }

		public string CombinedPropertyKey { get; set; }

		/// <summary>
		/// Doba, kterou trvalo cteni kolekce z databaze (soucet dotazu, ktere necetly z cache).
		/// </summary>
		public TimeSpan OpeningTime { get; private set; }

		/// <summary>
		/// Pripoji kolekci, ktera vypis doplnuje o zmeny novejsi nez jeho data (napr. stavy skladu):
		/// data kolekce starsi nez posledni zneplatneni doplnku se ctou znovu.
		/// </summary>
		public void AddPatchCollection(PatchCollection Patch)
		{
			_PatchCollections.Add(Patch);
			if (Patch.LastInvalidationTime > CacheExpirationTime)
				CacheExpirationTime = Patch.LastInvalidationTime;
		}

		public List<PatchCollection> PatchCollections
		{
			get { return _PatchCollections; }
		}
	}
}
