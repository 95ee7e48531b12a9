using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kolekce business objektu nactena konfigurovanym dotazem (businesscollections_cfg.xml,
	/// COLLECTION daneho jmena). Dotaz vybira DynSql podle filtru a razeni; vlastnik kolekce dava
	/// {IDOWNER}. S PageSize &gt; 0 se cte po strankach (COUNT a PAGE dotaz), jinak vse najednou.
	/// Vysledky dotazu se drzi v cache (087) do ulozeni objektu stejneho typu.
	/// </summary>
	public partial class BasicCollection : InShopCollection, IEnumerable, IEnumerator, IInShopCollection
	{
		#region Variables

		protected BusinessCore _BusinessCore;
		private string _Name;
		private BaseBusinessObject _Owner;
		private BusinessCollectionConfig _CollConfig;
		private DynSql.DynSql _DynamicSql;
		private CollectionViewFilter _ViewFilter = new CollectionViewFilter();
		private Type _ItemType;

		private int _PageSize = 0;
		private int _MaxCount = 0;
		private int _RecNo = -1;

		// cele nactena kolekce: radek (object[]) nebo vytvoreny objekt
		private List<object> _Entries;
		private string[] _Columns;
		private MappedTableList _Tables;
		// strankovane cteni
		private int _TotalCount = -1;
		private Dictionary<int, object[][]> _Pages = new Dictionary<int, object[][]>();
		private Dictionary<int, BaseBusinessObject> _PagedItems = new Dictionary<int, BaseBusinessObject>();
		// odebrane polozky, ktere SaveCollection smaze
		private List<BaseBusinessObject> _Deleted = new List<BaseBusinessObject>();
		private bool _ManuallyFilled = false;
		private string _UsedQuery = null;
		private bool _OnlyShortData = false;
		private bool _RemovingFromCacheDisabled = false;

		#endregion

		#region Constructors

		public BasicCollection(BusinessCore core, string Name)
			: this(core, Name, null)
		{
		}

		public BasicCollection(BusinessCore core, string Name, BaseBusinessObject Owner)
		{
			Init(core, Name, Owner);
			_DynamicSql = new DynSql.DynSql(core.Config, Name, CurrentUserID, OwnerID, CurrentLanguageID);
		}

		/// <summary>
		/// Pohled na rodicovskou kolekci: jeji filtr rozsireny o ViewFilter rodice a razeni
		/// ViewFilter (neni-li zadne, razeni rodice).
		/// </summary>
		public BasicCollection(BasicCollection ParentCollection)
		{
			Init(ParentCollection._BusinessCore, ParentCollection._Name, ParentCollection._Owner);
			DynSql.DynSql parentSql = ParentCollection.DynamicSql;
			CollectionViewFilter view = ParentCollection.ViewFilter;

			FilterRoot filter = parentSql.FilterRoot.Copy();
			if (view.FilterRoot.ChildItems.Count > 0)
				view.FilterRoot.CopyTo(filter);
			FilterRoot paramsFilter = view.ParamFilterRoot.ChildItems.Count > 0 ? view.ParamFilterRoot.Copy() : parentSql.ParamsFilterRoot.Copy();
			FilterRoot innerFilter = view.InnerFilterRoot != null ? view.InnerFilterRoot.Copy() : parentSql.InnerFilterRoot;
			OrderingSet ordering = view.Ordering.Count > 0 ? view.Ordering.Copy() : parentSql.Ordering.Copy();

			_DynamicSql = new DynSql.DynSql(_BusinessCore.Config, _Name, CurrentUserID, OwnerID, CurrentLanguageID,
				filter, paramsFilter, innerFilter, ordering, parentSql.SelectedFields);
			_DynamicSql.ForCurrentLang = parentSql.ForCurrentLang || view.ForCurrentLang;
			_PageSize = ParentCollection._PageSize;
			_MaxCount = ParentCollection._MaxCount;
			CacheExpirationTime = ParentCollection.CacheExpirationTime;
		}

		private void Init(BusinessCore core, string Name, BaseBusinessObject Owner)
		{
			_BusinessCore = core;
			_Name = Name;
			_Owner = Owner;
			_CollConfig = (BusinessCollectionConfig)core.Config.Collections[Name];
			if (_CollConfig == null)
				throw new EQueryMissing("Collection " + Name + " is not configured in " + BusinessLayerConfig.BUSINESSCOLLECTION_CONFIG_FILENAME);
			CacheExpirationTime = DateTime.MinValue;
		}

		private int CurrentUserID
		{
			get { return _BusinessCore.UserSession != null ? _BusinessCore.UserSession.IDAccount : 0; }
		}

		private int CurrentLanguageID
		{
			get { return _BusinessCore.ActiveLanguage != null ? _BusinessCore.ActiveLanguage.IDLanguage : 0; }
		}

		private int OwnerID
		{
			get { return _Owner != null ? _Owner.PrimaryKey : 0; }
		}

		#endregion

		#region Properties

		public BusinessCore BusinessCore
		{
			get { return _BusinessCore; }
		}

		public string Name
		{
			get { return _Name; }
		}

		/// <summary>
		/// Dynamicky dotaz kolekce (filtr, razeni, vybrane sloupce); zmena podminek se projevi po
		/// Refresh.
		/// </summary>
		public DynSql.DynSql DynamicSql
		{
			get { return _DynamicSql; }
		}

		public CollectionViewFilter ViewFilter
		{
			get { return _ViewFilter; }
		}

		/// <summary>
		/// Velikost stranky pro cteni po strankach; 0 = cist vse najednou.
		/// </summary>
		public int PageSize
		{
			get { return _PageSize; }
			set
			{
				if (_PageSize != value)
				{
					_PageSize = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Nejvyssi pocet nactenych zaznamu (TOP); 0 = bez omezeni.
		/// </summary>
		public int MaxCount
		{
			get { return _MaxCount; }
			set
			{
				if (_MaxCount != value)
				{
					_MaxCount = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Data z cache nactena pred timto casem se nepouziji.
		/// </summary>
		public DateTime CacheExpirationTime { get; set; }

		/// <summary>
		/// false = vysledky dotazu se nectou z cache ani do ni neukladaji (vychozi true).
		/// </summary>
		public bool CacheEnabled { get; set; } = true;

		public bool IsReadOnly
		{
			get { return false; }
		}

		private Type ItemType
		{
			get
			{
				if (_ItemType == null)
				{
					BusinessObjectConfig subCfg = _CollConfig.SubItemConfig;
					string assembly = !string.IsNullOrEmpty(_CollConfig.Assembly) ? _CollConfig.Assembly : (subCfg != null ? subCfg.Assembly : string.Empty);
					_ItemType = _BusinessCore.GetTypeByConfig(_CollConfig.SubItem, assembly);
				}
				return _ItemType;
			}
		}

		private string CacheObjectType
		{
			get
			{
				BusinessObjectConfig subCfg = _CollConfig.SubItemConfig;
				return BusinessCore.GetCollectionCacheType(subCfg != null ? subCfg.Name : _CollConfig.SubItem);
			}
		}

		#endregion

		#region Reading

		/// <summary>
		/// Provede dotaz zvoleneho typu (pres cache). Skutecny typ muze byt ALL, nema-li dotaz
		/// variantu COUNT nebo PAGE.
		/// </summary>
		private CollectionCacheData ReadData(EnumProcedureType procType, int pageIndex)
		{
			SqlProcedure proc = _DynamicSql.SqlProcedure;
			if (proc == null)
				throw new EQueryMissing(string.Format("No query of collection {0} matches its filter and ordering", _Name));
			_Tables = proc.Tables;

			CacheManager cache = _BusinessCore.Cache;
			bool useCache = cache != null && cache.Enabled && CacheEnabled && CachingType != EnumCollectionCachingType.HandleInTag;
			string key = proc.ToHash(_MaxCount) + "|" + procType + "|" + pageIndex + "|" + _PageSize + "|" + _OnlyShortData;
			if (useCache)
			{
				CollectionCacheData cached = cache.Get(CacheObjectType, key, 0, 0, 0, 0, 0) as CollectionCacheData;
				if (cached != null && (cached.Created >= CacheExpirationTime || DateTime.Now - cached.Created < MinCacheLifeTime))
					return cached;
			}

			CommandType commandType;
			SqlParameter[] parameters;
			EnumProcedureType realType;
			string sql = proc.ToSql(procType, _OnlyShortData, out commandType, out parameters, pageIndex, _PageSize, out realType, _MaxCount);
			_UsedQuery = sql;
			if (parameters == null)
				parameters = new SqlParameter[0];

			DateTime openingStart = DateTime.Now;
			CollectionCacheData data = new CollectionCacheData();
			data.RealType = realType;
			if (realType == EnumProcedureType.COUNT)
				data.Count = Convert.ToInt32(_BusinessCore.DBEngineMod.ExecuteScalar(commandType, sql, parameters));
			else
			{
				List<object[]> rows = new List<object[]>();
				using (SqlDataReader reader = _BusinessCore.DBEngineMod.ExecuteReader(commandType, sql, parameters))
				{
					data.Columns = new string[reader.FieldCount];
					for (int i = 0; i < reader.FieldCount; i++)
						data.Columns[i] = reader.GetName(i);
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				}
				data.Rows = rows.ToArray();
				data.Count = data.Rows.Length;
			}
			OpeningTime += DateTime.Now - openingStart;
			if (useCache)
				cache.Add(CacheObjectType, key, data, 0, 0, 0, 0, 0, 5, 1);
			return data;
		}

		private void OpenAll()
		{
			if (_Entries != null)
				return;
			// polozky vlastnika, ktery jeste neni ulozen, v databazi nejsou
			if (_ManuallyFilled || (_Owner != null && _Owner.IsNew))
			{
				_Entries = new List<object>();
				return;
			}
			CollectionCacheData data = ReadData(EnumProcedureType.ALL, 0);
			SetAll(data);
		}

		private void SetAll(CollectionCacheData data)
		{
			_Columns = data.Columns;
			_Entries = new List<object>(data.Rows);
			_Pages.Clear();
			_PagedItems.Clear();
			_TotalCount = -1;
		}

		private bool IsPaged
		{
			get { return _PageSize > 0 && _Entries == null && !_ManuallyFilled; }
		}

		private object[] GetPageRow(int index)
		{
			int page = index / _PageSize;
			object[][] rows;
			if (!_Pages.TryGetValue(page, out rows))
			{
				CollectionCacheData data = ReadData(EnumProcedureType.PAGE, page);
				if (data.RealType != EnumProcedureType.PAGE)
				{
					SetAll(data);
					return null;
				}
				_Columns = data.Columns;
				rows = data.Rows;
				_Pages[page] = rows;
			}
			return rows[index % _PageSize];
		}

		private BaseBusinessObject CreateItem(object[] row)
		{
			ObjectData data = new ObjectData(_Columns.Length);
			data.Tables = _Tables;
			for (int i = 0; i < _Columns.Length; i++)
				data[_Columns[i]] = row[i] is DBNull ? null : row[i];
			try
			{
				return (BaseBusinessObject)Activator.CreateInstance(ItemType, _BusinessCore, data, string.Empty);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Pocet polozek; pri strankovani se zjisti dotazem COUNT, neni-li k dispozici, nacte se vse.
		/// </summary>
		public override int Count
		{
			get
			{
				if (IsPaged)
				{
					if (_TotalCount < 0)
					{
						CollectionCacheData data = ReadData(EnumProcedureType.COUNT, 0);
						if (data.RealType == EnumProcedureType.COUNT)
							_TotalCount = _MaxCount > 0 ? Math.Min(_MaxCount, data.Count) : data.Count;
						else
							SetAll(data);
					}
					if (IsPaged)
						return _TotalCount;
				}
				OpenAll();
				return _Entries.Count;
			}
		}

		public BaseBusinessObject this[int index]
		{
			get
			{
				if (IsPaged)
				{
					if (index < 0 || index >= Count)
						throw new ArgumentOutOfRangeException("index");
					BaseBusinessObject item;
					if (_PagedItems.TryGetValue(index, out item))
						return item;
					object[] row = GetPageRow(index);
					if (row != null)
					{
						item = CreateItem(row);
						item.CollectionIndex = index;
						_PagedItems[index] = item;
						return item;
					}
				}
				OpenAll();
				object entry = _Entries[index];
				if (entry is object[])
				{
					entry = CreateItem((object[])entry);
					_Entries[index] = entry;
				}
				else if (entry is int)
				{
					// polozka uvolnena z pameti (ClearItemFromMemory) se nacte znovu podle klice
					entry = LoadItem((int)entry);
					_Entries[index] = entry;
				}
				((BaseBusinessObject)entry).CollectionIndex = index;
				return (BaseBusinessObject)entry;
			}
		}

		/// <summary>
		/// Polozka pro indexer InShopCollection.
		/// </summary>
		protected override object GetItem(int index)
		{
			return this[index];
		}

		/// <summary>
		/// Prvni polozka s danym UniqueID (ISObjectBase), jinak null.
		/// </summary>
		public BaseBusinessObject FindByUniqueID(string UniqueID)
		{
			for (int i = 0; i < Count; i++)
			{
				ISObjectBase item = this[i] as ISObjectBase;
				if (item != null && string.Compare(item.UniqueID, UniqueID, true) == 0)
					return item;
			}
			return null;
		}

		/// <summary>
		/// Je polozka na pozici jiz vytvorena jako objekt (ne jen nacteny radek)?
		/// </summary>
		public bool IsObjectInstantiated(int index)
		{
			if (IsPaged)
				return _PagedItems.ContainsKey(index);
			OpenAll();
			return _Entries[index] is BaseBusinessObject;
		}

		/// <summary>
		/// Nacte polozku na pozici znovu z databaze (podle jejiho primarniho klice).
		/// </summary>
		public void RefreshCollectionItem(int index)
		{
			BaseBusinessObject fresh = LoadItem(this[index].PrimaryKey);
			if (_Entries != null)
				_Entries[index] = fresh;
			else
				_PagedItems[index] = fresh;
		}

		/// <summary>
		/// Polozka nactena z databaze podle primarniho klice.
		/// </summary>
		private BaseBusinessObject LoadItem(int PrimaryKey)
		{
			try
			{
				return (BaseBusinessObject)Activator.CreateInstance(ItemType, _BusinessCore, PrimaryKey);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Vraci stejny vysledek jako jina kolekce: stejna kolekce konfigurace se stejnym dotazem
		/// (filtr, razeni, vlastnik, jazyk) a omezenim poctu.
		/// </summary>
		public bool CompareTo(BasicCollection Collection)
		{
			if (Collection == null || string.Compare(_Name, Collection._Name, true) != 0)
				return false;
			SqlProcedure proc = _DynamicSql.SqlProcedure;
			SqlProcedure otherProc = Collection._DynamicSql.SqlProcedure;
			if (proc == null || otherProc == null)
				return proc == otherProc;
			return proc.ToHash(_MaxCount) == otherProc.ToHash(Collection._MaxCount);
		}

		/// <summary>
		/// Omezi kolekci na objekty, jejichz omezeni (constraint) se rovna hodnote.
		/// </summary>
		public void setFilterCondition(string ConstraintName, object Value)
		{
			WhereFilterValue filter = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint(ConstraintName));
			filter.CompareOperator = EnumCompareOperator.ISEQUAL;
			filter.Value = Value;
			Refresh();
		}

		/// <summary>
		/// Kolekce s polozkami aktivni kolekce na zacatku a za nimi zbytkem druhe kolekce
		/// (BasicSortedCollection).
		/// </summary>
		public static BasicCollection GetSortedCollection(BasicCollection Active, BasicCollection Passive)
		{
			return new BasicSortedCollection(Active, Passive);
		}

		/// <summary>
		/// Zahodi nactena data; dalsi pristup dotaz provede znovu.
		/// </summary>
		public void Refresh()
		{
			_Entries = null;
			_Pages.Clear();
			_PagedItems.Clear();
			_TotalCount = -1;
			_RecNo = -1;
		}

		/// <summary>
		/// Kolekce stejneho typu s podminkami ViewFilter (viz konstruktor s rodicovskou kolekci).
		/// </summary>
		public BasicCollection GetView()
		{
			try
			{
				return (BasicCollection)Activator.CreateInstance(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		#endregion

		#region Changes

		/// <summary>
		/// Prida objekt na konec kolekce; do databaze se zapise pri SaveCollection.
		/// </summary>
		public void Add(BaseBusinessObject item)
		{
			OpenAll();
			_Entries.Add(item);
		}

		public void Insert(BaseBusinessObject item, int index)
		{
			OpenAll();
			_Entries.Insert(index, item);
		}

		/// <summary>
		/// Odebere polozku z nactene kolekce (v databazi zustava).
		/// </summary>
		public void RemoveAt(int index)
		{
			OpenAll();
			_Entries.RemoveAt(index);
		}

		/// <summary>
		/// Odebere polozku z kolekce; ulozena polozka se oznaci ke smazani a smaze pri SaveCollection.
		/// </summary>
		protected void RemoveAndDelete(int index)
		{
			BaseBusinessObject item = this[index];
			RemoveAt(index);
			if (!item.IsNew)
			{
				item.SignedAsDeleted();
				_Deleted.Add(item);
			}
		}

		/// <summary>
		/// Nahradi podminku omezeni (constraint) novou hodnotou (null podminku zrusi) a vrati ji.
		/// </summary>
		protected WhereFilterValue SetCondition(WhereFilterValue Current, string ConstraintName, EnumCompareOperator CompareOperator, object Value)
		{
			if (Current != null)
				_DynamicSql.FilterRoot.RemoveFilterValue(Current);
			WhereFilterValue filter = null;
			if (Value != null)
			{
				filter = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint(ConstraintName));
				filter.CompareOperator = CompareOperator;
				filter.Value = Value;
			}
			Refresh();
			return filter;
		}

		/// <summary>
		/// Vyprazdni nactenou kolekci; pridane a neulozene objekty se zahodi.
		/// </summary>
		public void Clear()
		{
			_Entries = new List<object>();
			_Pages.Clear();
			_PagedItems.Clear();
			_TotalCount = -1;
		}

		public void SaveCollection()
		{
			SaveCollection(true);
		}

		/// <summary>
		/// Ulozi vsechny vytvorene polozky (zmenene, pridane i oznacene ke smazani) a smaze odebrane.
		/// </summary>
		public void SaveCollection(bool CheckVersion)
		{
			List<BaseBusinessObject> items = new List<BaseBusinessObject>(_Deleted);
			_Deleted.Clear();
			if (_Entries != null)
			{
				foreach (object entry in _Entries)
					if (entry is BaseBusinessObject)
						items.Add((BaseBusinessObject)entry);
			}
			items.AddRange(_PagedItems.Values);
			foreach (BaseBusinessObject item in items)
			{
				if (_RemovingFromCacheDisabled)
					item.DisableRemovingFromCache(true);
				item.Save(CheckVersion);
			}
			// s DisableRemovingFromCache se cache typu polozek zneplatni jednou za celou kolekci
			if (_RemovingFromCacheDisabled && items.Count > 0)
				_BusinessCore.InvalidateCollections(CacheObjectName);
		}

		#endregion

		#region Enumeration

		/// <summary>
		/// Pozice pro prochazeni kolekce (-1 pred prvni polozkou).
		/// </summary>
		public override int RecNo
		{
			get { return _RecNo; }
			set { _RecNo = value; }
		}

		public IEnumerator GetEnumerator()
		{
			Reset();
			return this;
		}

		/// <summary>
		/// Za posledni polozkou vraci false a vrati pozici na zacatek.
		/// </summary>
		public bool MoveNext()
		{
			if (_RecNo + 1 < Count)
			{
				_RecNo++;
				return true;
			}
			_RecNo = -1;
			return false;
		}

		public void Reset()
		{
			_RecNo = -1;
		}

		public object Current
		{
			get { return this[_RecNo]; }
		}

		/// <summary>
		/// Kurzor obchodu (IInShopCollection): First na prvni polozku, Next na dalsi, Eof za
		/// posledni; CurrentItem mimo polozky vraci null.
		/// </summary>
		public void First()
		{
			_RecNo = 0;
		}

		public void Next()
		{
			_RecNo++;
		}

		public bool Eof()
		{
			return _RecNo >= Count;
		}

		public object CurrentItem()
		{
			return _RecNo >= 0 && _RecNo < Count ? this[_RecNo] : null;
		}

		#endregion
	}
}
