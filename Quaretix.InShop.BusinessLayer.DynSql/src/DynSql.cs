/*
 * Picks one configured read query, either a stored procedure or dynamic SQL, for a business
 * collection, caches it as a SqlProcedure, and copies the caller's runtime settings onto it each
 * time it is read. The filter roots, ordering and selected fields raise change events, and the
 * constructors wire these to ServeChangedAttrs, which drops the cached choice so the next read of
 * SqlProcedure selects again. Selection filters the collection's queries against tree level,
 * IN-list arguments, filter and ordering shape, and selected fields. The survivors are then sorted
 * by language, exchange or server-local comparers, each of which falls back to the candidate's
 * Priority. The file also holds a deep-ish copy for SQL parameter lists and a parser for fulltext
 * ranking options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
  /// <summary>
  /// Thrown by AddParameter when getDBType has no SqlDbType mapping for the given CLR type.
  /// </summary>
  public class EUnknownParameterType : Exception
  {
    public EUnknownParameterType(string paramName, string paramType) : base(string.Format("Unknown db type of parameter {0}: {1}",paramName,paramType)) { }
  }

  /// <summary>
  /// A list of SQLParameters.
  /// </summary>
  public class SqlParameters : List<SqlParameter>
  {

    /// <summary>
    /// Builds new SqlParameter objects that carry only name, DbType and Value, so the copy holds no
    /// parameter object that is also in this list.
    /// </summary>
    public SqlParameters Copy()
    {
      SqlParameters newData = new SqlParameters();
      foreach (SqlParameter item in this)
      {
        SqlParameter newItem = new SqlParameter(item.ParameterName, item.DbType);
        newItem.Value = item.Value;
        newData.Add(newItem);
      }

      return newData;
    }
  }
  public class DynSql
  {
    #region StatusVariables
    /// <summary>
    /// Set once in the constructor from the collection identity; its SqlQueries list is the pool of
    /// candidate queries.
    /// </summary>
    private BusinessCollectionConfig _CollConfig;
    private int _CurrentLangID = 0;
    private int _DefaultLanguageID = 0;
    private int _IDOwner;
    /// <summary>
    /// Starts at 1; the shown selection code never reads it.
    /// </summary>
    private int _PriceContextID = 1;
    /// <summary>
    /// Passed unchanged to the selected procedure as Rnds on every access.
    /// </summary>
    private int[] _RndIndexs = null;
    private int _RandomCount;
    private bool _ForExchange;
    private bool _ForCurrentLang = false;
    /// <summary>
    /// When greater than 0, only tree queries qualify; at 0 or below, only non-tree queries
    /// qualify.
    /// </summary>
    private int _LevelsCount = 0;
    /// <summary>
    /// Keys are lowercased query names; only key presence counts, not the bool value. Null or empty
    /// means no disabled query can be chosen.
    /// </summary>
    private Dictionary<string, bool> _allowedQueries = null;
    /// <summary>
    /// Raised only when a new selection is computed, not when the cached procedure is returned.
    /// </summary>
    public event System.Action OnSelectingProcedure;
    public event System.Action<SqlProcedure> OnSelectedProcedure;

    #endregion
    #region Properties

    public BusinessCollectionConfig CollConfig
    {
      get { return this._CollConfig; }
    }

    public int IDOwner
    {
      get { return this._IDOwner; }
      set { this._IDOwner = value; }
    }

    public int CurrentLangID
    {
      get { return _CurrentLangID; }
      set { _CurrentLangID = value; }
    }
    public int DefaultLangID
    {
      get { return _DefaultLanguageID; }
      set { _DefaultLanguageID = value; }
    }

    public int PriceContextID
    {
      get { return _PriceContextID; }
      set { _PriceContextID = value; }
    }

    public int RandomCount
    {
      get { return _RandomCount; }
      set { _RandomCount = value; }
    }

    public int[] RndIndexs
    {
      get { return _RndIndexs; }
      set { _RndIndexs = value; }
    }
    /// <summary>
    /// Lady Luck helps us to pick up query according to chances. Always return 
    /// queries for current language Must be public and set to true for promo Queries.
    /// </summary>
    public bool ForCurrentLang
    {
      get { return _ForCurrentLang; }
      set { _ForCurrentLang = value; }
    }
    /// <summary>
    /// Number of Tree Levels used to get categories. 0 - mean all to default
    /// </summary>
    public int LevelsCount
    {
      get { return _LevelsCount; }
      set { _LevelsCount = value; }
    }

    public bool ForExchange
    {
      get { return _ForExchange; }
      set { _ForExchange = value; }
    }
    /// <summary>
    /// Resets filter, ordering, selected fields, level count, language flag and RandomCount. It
    /// leaves InArgs, InStrArgs, InnerFilterRoot, SqlParameters and AllowedQueries as they are.
    /// Whether the cache is dropped depends on these collections raising OnChangedAttrs.
    /// </summary>
    public void ClearConditions()
    {
      this.FilterRoot.ChildItems.Clear();
      this.FilterRoot.EnumOperator = EnumBindOperator.AND;
      this.FilterRoot.Parametres = null;

      ParamsFilterRoot.ChildItems.Clear();
      ParamsFilterRoot.EnumOperator = EnumBindOperator.AND;

      this.Ordering.Clear();

      this.SelectedFields.Clear();

      this.LevelsCount = 0;

      this.ForCurrentLang = false;

      this.RandomCount = -1;
    }

    public List<CollectionSqlQuery> AvalaibleQueries { get { return _CollConfig.SqlQueries; } }
    private FilterRoot _FilterRoot = new FilterRoot();
    public FilterRoot FilterRoot { get { return _FilterRoot; } }

    /// <summary>
    /// The first two constructors leave the inner filter null. Selection treats a null or childless
    /// inner filter as absent, so only queries with InnerWhereSupported false qualify until one is
    /// created here and filled.
    /// </summary>
    public void EnsureInnerFilterRoot()
    {
      if (_InnerFilterRoot == null)
      {
        _InnerFilterRoot = new FilterRoot();
        // Wired so that edits to the lazily created inner filter also drop the cached procedure.
        _InnerFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      }
    }

    private FilterRoot _InnerFilterRoot;
    public FilterRoot InnerFilterRoot { get { return _InnerFilterRoot; } }
    private FilterRoot _ParamsFilterRoot = new FilterRoot();
    public FilterRoot ParamsFilterRoot { get { return _ParamsFilterRoot; } }
    public string ParamsCombinedKey { get; set; }

    private System.Array _InArgs;
    public System.Array InArgs
    {
      get { return _InArgs; }
      // Only a non-null value calls ServeChangedAttrs, because IN-operator support is part of
      // query matching.
      set
      {
        _InArgs = value;
        if (value != null)
          ServeChangedAttrs(System.EventArgs.Empty);
      }
    }

    private string[] _InStrArgs;
    public string[] InStrArgs
    {
      get { return _InStrArgs; }
      set
      {
        _InStrArgs = value;
        if (value != null)
          ServeChangedAttrs(System.EventArgs.Empty);
      }
    }


    private SelectedFields _SelectedFields = new SelectedFields();
    public SelectedFields SelectedFields { get { return _SelectedFields; } }
    private OrderingSet _OrderingSet = new OrderingSet();
    public OrderingSet Ordering { get { return _OrderingSet; } }
    private int _CurrentUserID;
    private string _ExchangeID;
    private bool _ServerMode;
    private DateTime _ExportFrom;
    private DateTime _ExportTo = DateTime.MaxValue;

    private EnumExportMode _ExportMode;

    public int CurrentUserID { get { return _CurrentUserID; } }
    /// <summary>
    /// Cached selection; null means the next SqlProcedure read runs the full selection again.
    /// </summary>
    private SqlProcedure _SqlProcedure = null;
    /// <summary>
    /// Every read goes through SelectProcedure, which reuses the cache but re-applies all runtime
    /// settings.
    /// </summary>
    public SqlProcedure SqlProcedure { get { return this.SelectProcedure(); } }

    public Dictionary<string, bool> AllowedQueries
    {
      get { return _allowedQueries; }
      set { _allowedQueries = value; }
    }

    #endregion


    /// <summary>
    /// Looks the collection up by its upper-cased identity and casts the result. It subscribes to
    /// the change events of the filter, params filter, ordering and fields objects it created.
    /// </summary>
    public DynSql(BusinessLayerConfig Config, string CollectionIdentity, int CurrentUserID, int IDOwner, int CurrentLangID)
    {
      _CollConfig = (BusinessCollectionConfig)Config.Collections[CollectionIdentity.ToUpper()];
      _CurrentUserID = CurrentUserID;
      _IDOwner = IDOwner;
      FilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      ParamsFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      Ordering.OnChangedAttrs += new OrderingSet.ChangeAttrs(ServeChangedAttrs);
      SelectedFields.OnChangedAttrs += new SelectedFields.ChangeAttrs(ServeChangedAttrs);
      _CurrentLangID = CurrentLangID;
    }
    /// <summary>
    /// Uses the caller's filter, ordering and field objects and subscribes to their events, so any
    /// later change to those shared objects also invalidates this instance. ParamsFilterRoot stays
    /// the instance's own new object.
    /// </summary>
    public DynSql(BusinessLayerConfig Config, string CollectionIdentity, int CurrentUserID, int IDOwner, int CurrentLangID, FilterRoot FilterRoot, OrderingSet Ordering, SelectedFields selFields)
    {
      _CollConfig = (BusinessCollectionConfig)Config.Collections[CollectionIdentity.ToUpper()];
      _CurrentUserID = CurrentUserID;
      _IDOwner = IDOwner;
      _FilterRoot = FilterRoot;
      _OrderingSet = Ordering;
      _SelectedFields = selFields;
      _SelectedFields.OnChangedAttrs += new SelectedFields.ChangeAttrs(ServeChangedAttrs);
      _FilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      _ParamsFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      _OrderingSet.OnChangedAttrs += new OrderingSet.ChangeAttrs(ServeChangedAttrs);
      _CurrentLangID = CurrentLangID;
    }
    /// <summary>
    /// innerFilterRoot may be null; the subscription is guarded, and EnsureInnerFilterRoot can
    /// create one later.
    /// </summary>
    public DynSql(BusinessLayerConfig Config, string CollectionIdentity, int CurrentUserID, int IDOwner, int CurrentLangID, FilterRoot FilterRoot, FilterRoot ParamsFilterRoot, FilterRoot innerFilterRoot, OrderingSet Ordering, SelectedFields selFields)
    {
      _CollConfig = (BusinessCollectionConfig)Config.Collections[CollectionIdentity.ToUpper()];
      _CurrentUserID = CurrentUserID;
      _IDOwner = IDOwner;
      _FilterRoot = FilterRoot;
      _ParamsFilterRoot = ParamsFilterRoot;
      _InnerFilterRoot = innerFilterRoot;
      _OrderingSet = Ordering;
      _SelectedFields = selFields;
      _SelectedFields.OnChangedAttrs += new SelectedFields.ChangeAttrs(ServeChangedAttrs);
      _FilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      _ParamsFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      if (_InnerFilterRoot != null) _InnerFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
      _OrderingSet.OnChangedAttrs += new OrderingSet.ChangeAttrs(ServeChangedAttrs);
      _CurrentLangID = CurrentLangID;
    }

    /// <summary>
    /// Drops the cached procedure, then re-raises this instance's own OnChangedAttrs so owners can
    /// react to the change.
    /// </summary>
    private void ServeChangedAttrs(System.EventArgs Args)
    {
      _SqlProcedure = null;
      if (OnChangedAttrs != null)
        OnChangedAttrs(new System.EventArgs());
    }

    public delegate void ChangeAttrs(System.EventArgs Args);
    public event DynSql.ChangeAttrs OnChangedAttrs;

    /// <summary>
    /// Returns true only when the query's lowercased name is a key of AllowedQueries.
    /// </summary>
    private bool isAllowedQuery(SqlReadQueryConfig query)
    {
      if (_allowedQueries == null || _allowedQueries.Count == 0)
        return false;
      if (_allowedQueries.ContainsKey(query.Name.ToLower()))
        return true;
      return false;
    }

    /// <summary>
    /// Runs two candidate passes: stored procedures, then dynamic SQL. It keeps candidates whose
    /// select fields cover the request, sorts them, and picks either the first param-search-capable
    /// one or a server-local or first one. The choice is cached until a change event clears it.
    /// </summary>
    private SqlProcedure SelectProcedure()
    {
      if (_SqlProcedure == null)
      {
        OnSelectingProcedure?.Invoke();
        ArrayList avalaibleStoreProcs = new ArrayList();
        ArrayList procedures = new ArrayList();
        // The inner filter counts as present only when it exists and has at least one child item.
        bool hasInnerFilter = (_InnerFilterRoot != null && _InnerFilterRoot.ChildItems.Count > 0);

        // First pass: stored procedures only, added in configuration order so they get the lowest
        // Priority numbers.
        foreach (CollectionSqlQuery query in this.AvalaibleQueries)
        {
          SqlReadQueryConfig queryConfig = this._CollConfig.GetQuery(query);

          if (queryConfig == null)
            throw new EQueryMissing(string.Format("SQL Query '{0}' assigned to collection '{1}' not defined in sqlquery_cfg.xml.", query.Identity, _CollConfig.Name));
          // A disabled query is skipped unless its lowercased name is in AllowedQueries. The
          // shared config object is left disabled, so other instances still skip it.
          if (queryConfig.Disabled)
          {
            if (!isAllowedQuery(queryConfig))
            {
              continue;
            }
          }

          // Tree queries match only when LevelsCount > 0, and non-tree queries only when it is 0
          // or less.
          if (queryConfig.IsTreeQuery == (this._LevelsCount > 0))
          {
            if (queryConfig is StoreProcedureConfig)
            {
              // IN-list support must match exactly whether InArgs is set; this pass does not look
              // at InStrArgs, CountOnly or the inner filter.
              if ((this._InArgs != null && queryConfig.InOperatorSupported) || (this._InArgs == null && !queryConfig.InOperatorSupported))
              {
                // A stored procedure must match the filter's bind operator and the ordering
                // exactly, column for column.
                if (
                                             CompareToProcedure(this._FilterRoot,
                                                                this._OrderingSet,
                                                                   (StoreProcedureConfig)queryConfig
                                             )
                   )
                {
                  avalaibleStoreProcs.Add(new SqlProcedure(this._FilterRoot, this._ParamsFilterRoot, this._InnerFilterRoot, this._OrderingSet, queryConfig, query.MappedTables, this._CurrentUserID));
                }
              }
            }
          }
        }
        // Second pass: dynamic SQL. A missing query config has already thrown EQueryMissing in the
        // first pass.
        foreach (CollectionSqlQuery query in this.AvalaibleQueries)
        {
          SqlReadQueryConfig queryConfig = this._CollConfig.GetQuery(query);
          if (queryConfig.Disabled)
          {
            if (!isAllowedQuery(queryConfig))
            {
              continue;
            }
          }
          if (queryConfig.IsTreeQuery == (this._LevelsCount > 0))
          {
            if (queryConfig is DynSqlConfig)
            {
              // Count-only queries are used only when CountOnly is set; ordinary queries remain
              // eligible either way.
              if (queryConfig.CountOnly && !CountOnly)
              {
                continue;
              }
              // InnerWhereSupported must equal the presence of an inner filter, so a query with
              // inner-where support is skipped when there is no inner filter.
              if (queryConfig.InnerWhereSupported == hasInnerFilter)
              {
                // With InArgs set, the query needs only InOperatorSupported; InStr support is not
                // checked. With InArgs null, the query needs no IN support, and its InStr support
                // must match whether InStrArgs is set. Example: InArgs null, InStrArgs set, query
                // has InStr support and no IN support, so it passes.
                if ((this._InArgs != null && queryConfig.InOperatorSupported) || (this._InArgs == null && !queryConfig.InOperatorSupported && (this._InStrArgs != null && queryConfig.InStrOperatorSupported || (this._InStrArgs == null && !queryConfig.InStrOperatorSupported))))
                {
                  if (CompareToDynSql(this._FilterRoot, this._OrderingSet, (DynSqlConfig)queryConfig
                 ))
                    avalaibleStoreProcs.Add(new SqlProcedure(this._FilterRoot, this._ParamsFilterRoot, this._InnerFilterRoot, this._OrderingSet, queryConfig, query.MappedTables, this._CurrentUserID));
                }
              }
            }
          }
        }
        // serverLocalFound marks any candidate whose ServerLocal is neither No nor StrongOnly;
        // mustBeServerLocalFound marks a StrongOnly candidate.
        bool serverLocalFound = false;
        bool mustBeServerLocalFound = false;
        for (int i = 0; i < avalaibleStoreProcs.Count; i++)
        {
          SqlProcedure procedure = (SqlProcedure)avalaibleStoreProcs[i];
          // Priority is the index in the candidate list, set before the field check. Kept
          // candidates can therefore have gaps, such as 0, 2, 3, but stored procedures still rank
          // ahead of dynamic SQL.
          procedure.Priority = i;
          if (procedure.IsStoreProcedure())
          {
            // A candidate is kept only if its configured select fields cover the requested
            // SelectedFields.
            if (this._SelectedFields.CompareToAvailableSelectFields(((StoreProcedureConfig)procedure.QueryConfig).SelectFields))
            {
              procedures.Add(procedure);
              if (procedure.QueryConfig.ServerLocal != EnumServerLocalUsage.No &&
                  procedure.QueryConfig.ServerLocal != EnumServerLocalUsage.StrongOnly)
                serverLocalFound = true;
              if (procedure.QueryConfig.ServerLocal == EnumServerLocalUsage.StrongOnly)
                mustBeServerLocalFound = true;
            }
          }
          else
            if (this._SelectedFields.CompareToAvailableSelectFields(((DynSqlConfig)procedure.QueryConfig).AvalaibleSelectFields))
          {
            procedures.Add(procedure);
            if (procedure.QueryConfig.ServerLocal != EnumServerLocalUsage.No &&
                procedure.QueryConfig.ServerLocal != EnumServerLocalUsage.StrongOnly)
              serverLocalFound = true;
            if (procedure.QueryConfig.ServerLocal == EnumServerLocalUsage.StrongOnly)
              mustBeServerLocalFound = true;
          }
        }
        // ForCurrentLang takes precedence over ForExchange. ArrayList.Sort is unstable, so each
        // comparer breaks ties by Priority to keep the order deterministic.
        if (ForCurrentLang)
        {
          ProceduresLanguageDependedComparer comparer = new ProceduresLanguageDependedComparer();
          procedures.Sort(comparer);
        }
        else if (_ForExchange)
        {
          ProceduresForExchangeComparer comparer = new ProceduresForExchangeComparer();
          procedures.Sort(comparer);
        }

        if (_SqlProcedure == null && procedures.Count > 0)
        {
          // With parameter filters present, the first sorted procedure with ParamSearchSupported
          // wins. If none has it, the result stays null, with no fallback to the other rules.
          if (this._ParamsFilterRoot.ChildItems != null && this._ParamsFilterRoot.ChildItems.Count > 0)
          {
            for (int i = 0; i < procedures.Count; i++)
            {
              if (((SqlProcedure)procedures[i]).QueryConfig.ParamSearchSupported)
              {
                _SqlProcedure = (SqlProcedure)procedures[i];
                _SqlProcedure.SelectedFields = this._SelectedFields;
                break;
              }
            }
          }
          else
          {
            // The server-local re-sort happens only when more than one candidate exists and
            // exchange mode is off.
            if (serverLocalFound)
             if (procedures.Count > 1 && !_ForExchange)
            { 
              IComparer comparer = new ProceduresServerLocalComparer();
              
              if (ForCurrentLang)
                comparer = new ProceduresServerLangLocalComparer();

              procedures.Sort(comparer);

              // First always take server local procedure 
              for (int i = 0; i < procedures.Count; i++)
              {
                SqlProcedure procedure = (SqlProcedure)procedures[i];

                // The loop always breaks after its first pass, so only the top procedure after
                // sorting is examined. It is taken when ServerLocal is No, or Strong with
                // ServerMode, or StrongOnly without it. procedure.ServerMode is read before the
                // copy from this instance further down.
                if (procedure.QueryConfig.ServerLocal == EnumServerLocalUsage.No
                  ||
                  procedure.QueryConfig.ServerLocal == EnumServerLocalUsage.Strong &&
                  procedure.ServerMode
                  ||
                  procedure.QueryConfig.ServerLocal == EnumServerLocalUsage.StrongOnly &&
                  !procedure.ServerMode
                  )
                  _SqlProcedure = (SqlProcedure)procedures[i];

                break;
              }
            }
            // In server mode, StrongOnly candidates are removed. This affects only the fallback
            // below, not a choice already made above.
            if (ServerMode && mustBeServerLocalFound)
            {
              for (int i = procedures.Count - 1; i >= 0; i--)
              {
                SqlProcedure procedure = (SqlProcedure)procedures[i];
                if (procedure.QueryConfig.ServerLocal == EnumServerLocalUsage.StrongOnly)
                  procedures.RemoveAt(i);
              }
            }


            // Fallback: the first remaining candidate in the current sort order, or null when none
            // survive.
            if (_SqlProcedure == null && procedures.Count > 0) _SqlProcedure = (SqlProcedure)procedures[0];
            if (_SqlProcedure != null) _SqlProcedure.SelectedFields = this._SelectedFields;
          }
        }

        // Raised with the result even when it is null.
        OnSelectedProcedure?.Invoke(_SqlProcedure);
      }

      // Runs on every access, including cache hits, so settings that do not invalidate, such as
      // owner, language or export window, still reach the procedure.
      if (_SqlProcedure != null)
      {
        _SqlProcedure.Rnds = RndIndexs;
        _SqlProcedure.OwnerID = IDOwner;
        _SqlProcedure.InOperatorList = InArgs;
        // When both are set, string IN arguments override the numeric ones.
        if (InStrArgs != null) _SqlProcedure.InOperatorList = InStrArgs;
        _SqlProcedure.CurrentLanguageID = _CurrentLangID;
        _SqlProcedure.DefaultLanguageID = _DefaultLanguageID;
        _SqlProcedure.ForExchange = this._ForExchange;
        _SqlProcedure.ExportMode = this.ExportMode;
        _SqlProcedure.ExportFrom = this.ExportFrom;
        _SqlProcedure.ExportTo = this.ExportTo;
        _SqlProcedure.ExchangeID = this.ExchangeID;
        _SqlProcedure.ClientID = this.ClientID;
        _SqlProcedure.ServerMode = this.ServerMode;
        _SqlProcedure.IncludeJoin = this.IncludeJoin;

        // A fresh copy on each access keeps the procedure's parameter objects separate from this
        // instance's list.
        if (this.SqlParameters!=null)
           _SqlProcedure.SqlParameters = this.SqlParameters.Copy();
        else
          _SqlProcedure.SqlParameters = null;
        
      }

      return _SqlProcedure;
    }

    public string ExchangeID
    {
      get { return _ExchangeID; }
      set { _ExchangeID = value; }
    }
    public string ClientID { get; set; }

    public bool ServerMode
    {
      get { return _ServerMode; }
      set { _ServerMode = value; }
    }

    public DateTime ExportFrom
    {
      get { return _ExportFrom; }
      set { _ExportFrom = value; }
    }

    public DateTime ExportTo
    {
      get { return _ExportTo; }
      set { _ExportTo = value; }
    }
    public EnumExportMode ExportMode
    {
      get { return _ExportMode; }
      set { _ExportMode = value; }
    }
    /// <summary>
    /// Requires the filter to fit the query's available WHERE constraints; ordering is checked only
    /// when Ordering is not null.
    /// </summary>
    public bool CompareToDynSql(FilterBindOperator inpFilterBindOperator, OrderingSet Ordering, DynSqlConfig DynSqlCfg)
    {

      bool result;
      if (result = inpFilterBindOperator.CompareToAvalaibleConstraints(DynSqlCfg.AvalaibleWhereConstraints))
      {
        if (Ordering != null)
          result = Ordering.CompareToAvalaibleOrdering(DynSqlCfg.AvalaibleOrderByConstraints);
      }
      return result;
    }

    /// <summary>
    /// Requires an exact bind-operator match, then an exact ordering match via CompareOrdering.
    /// </summary>
    private bool CompareToProcedure(FilterBindOperator inpFilterBindOperator, OrderingSet Ordering, StoreProcedureConfig storeProcCfg)
    {
      bool result;
      if (result = inpFilterBindOperator.CompareFilterOperator(storeProcCfg.BindOperator))
      {
        result = CompareOrdering(Ordering, storeProcCfg.OrderByConstraints);
      }
      return result;
    }


    /// <summary>
    /// Order matters and counts must be equal. Example: requested [Name, Price] against configured
    /// [Name] fails on count, and [Price, Name] against [Name, Price] fails at index 0.
    /// </summary>
    private bool CompareOrdering(OrderingSet inOrdering, List<OrderByConstraint> OrderByConstraints)
    {
      bool result = (inOrdering.Count == OrderByConstraints.Count);
      if (result)
      {
        for (int i = 0; i < inOrdering.Count; i++)
        {
          if (!inOrdering[i].CompareToOrdering(OrderByConstraints[i]))
            return false;
        }
      }
      return result;
    }

    /// <summary>
    /// For JOIN purposes
    /// </summary>
    public string IncludeJoin { get; set; }

    private SqlParameters _sqlParameters;

    /// <summary>
    /// Parameters sent along with the query
    ///</summary>
    public SqlParameters SqlParameters
    {
      get
      {
        return _sqlParameters;
      }
      set
      {
        _sqlParameters = value;
      }
    }

    /// <summary>
    /// A name that already exists (compared case-insensitively) only gets its value replaced,
    /// without conversion or a type change. A new name is mapped by getDBType and its value
    /// converted with Convert.ChangeType, which throws when the value cannot be converted, as for
    /// "abc" to int.
    /// </summary>
    public void AddParameter(string paramName, Object paramValue, Type type)
    {
      if (_sqlParameters == null)
        _sqlParameters = new SqlParameters();

      foreach (SqlParameter item in _sqlParameters)
      {
        if (item.ParameterName.ToLower() == paramName.ToLower())
        {
          item.Value = paramValue;
          return;
        }
      }

      var typeMapped = getDBType(type);

      if (typeMapped != null)
      {
        SqlParameter sqlParameter = new SqlParameter(paramName, typeMapped.Value);

        sqlParameter.Value = Convert.ChangeType(paramValue, type);
        _sqlParameters.Add(sqlParameter);

      }
      else
        throw new EUnknownParameterType(paramName, type.Name);
    }

    /// <summary>
    /// Matches exact types only, so nullable types, decimal and others return null, and
    /// AddParameter then throws.
    /// </summary>
    private SqlDbType? getDBType(Type type)
    {
      if(type == typeof(string))
        return SqlDbType.NVarChar;
      if (type == typeof(int))
        return SqlDbType.Int;
      if (type == typeof(double))
        return SqlDbType.Float;
      if (type == typeof(DateTime))
        return SqlDbType.DateTime;
      if (type == typeof(bool))
        return SqlDbType.Bit;
      if (type == typeof(long))
        return SqlDbType.BigInt;
      return null;
    }

    /// <summary>
    /// To indicate if procedure with ParamsCombinedKey active
    /// </summary>
    public bool IsCombinedPropertyKeyQueryEnabled { get; set; }


    /// <summary>
    /// To indicate if procedure at least once selected
    /// </summary>
    public bool SqlProcedureSelected { get { return _SqlProcedure != null; } }

    /// <summary>
    /// Changing it does not drop a cached procedure; it only affects the next selection.
    /// </summary>
    public bool CountOnly
    {
      get; set;
    }


  }

  #region Comparers
  /// <summary>
  /// Language-dependent procedures sort first; within the same group, lower Priority comes first.
  /// Example: a non-language procedure with Priority 0 sorts after a language-dependent one with
  /// Priority 4.
  /// </summary>
  public class ProceduresLanguageDependedComparer : IComparer
  {
    #region IComparer Members

    public int Compare(object x, object y)
    {
      SqlProcedure left;
      if (x is SqlProcedure)
        left = x as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");

      SqlProcedure right;
      if (y is SqlProcedure)
        right = y as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");

      if (left.QueryConfig.IsLanguageDepend && right.QueryConfig.IsLanguageDepend ||
        !left.QueryConfig.IsLanguageDepend && !right.QueryConfig.IsLanguageDepend)
      {
        if (left.Priority < right.Priority)
          return -1;
        else
          if (left.Priority > right.Priority)
          return 1;
        else
          return 0;
      }
      else
        return left.QueryConfig.IsLanguageDepend ? -1 : 1;
    }

    #endregion
  }

  /// <summary>
  /// Procedures flagged ForExchange sort first; within the same group, lower Priority comes first.
  /// </summary>
  public class ProceduresForExchangeComparer : IComparer
  {
    #region IComparer Members
    public int Compare(object x, object y)
    {
      SqlProcedure left;
      if (x is SqlProcedure)
        left = x as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");
      SqlProcedure right;
      if (y is SqlProcedure)
        right = y as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");

      if (left.QueryConfig.ForExchange && right.QueryConfig.ForExchange ||
        !left.QueryConfig.ForExchange && !right.QueryConfig.ForExchange)
      {
        if (left.Priority < right.Priority)
          return -1;
        else
          if (left.Priority > right.Priority)
          return 1;
        else
          return 0;
      }
      else
        return left.QueryConfig.ForExchange ? -1 : 1;


    }
    #endregion
  }

  /// <summary>
  /// Sort procedures by servelocal settings and enforce server mode
  /// </summary>
  public class ProceduresServerLocalComparer : IComparer
  {
    #region IComparer Members
    /// <summary>
    /// Procedures with ServerLocal No sort after all others. Any two non-No values, equal or not,
    /// are ordered by Priority alone. Example: Strong with Priority 3 precedes No with Priority 0.
    /// </summary>
    public int Compare(object x, object y)
    {
      SqlProcedure left;
      if (x is SqlProcedure)
        left = x as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");
      SqlProcedure right;
      if (y is SqlProcedure)
        right = y as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");

      if (left.QueryConfig.ServerLocal == right.QueryConfig.ServerLocal)
      {
        if (left.Priority < right.Priority)
          return -1;
        else
          if (left.Priority > right.Priority)
          return 1;
        else
          return 0;
      }
      else
        if (left.QueryConfig.ServerLocal == EnumServerLocalUsage.No)
        return 1;
      else if (right.QueryConfig.ServerLocal == EnumServerLocalUsage.No)
        return -1;
      else if (left.Priority < right.Priority)
        return -1;
      else if (left.Priority > right.Priority)
        return 1;
      else
        return 0;

    }
    #endregion
  }

  /// <summary>
  /// Sort procedures by servelocal settings and enforce server mode, again if needed to select another
  /// </summary>
  public class ProceduresServerLangLocalComparer : IComparer
  {
    #region IComparer Members
    /// <summary>
    /// Like the server-local comparer, but within an equal ServerLocal value,
    /// non-language-dependent procedures come before language-dependent ones, the opposite of the
    /// language comparer.
    /// </summary>
    public int Compare(object x, object y)
    {
      SqlProcedure left;

      if (x is SqlProcedure)
        left = x as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");

      SqlProcedure right;
      if (y is SqlProcedure)
        right = y as SqlProcedure;
      else
        throw new ArgumentException("Object is not of type SqlProcedure.");
      
      if (left.QueryConfig.ServerLocal == right.QueryConfig.ServerLocal)
      {
        if (left.QueryConfig.IsLanguageDepend && !right.QueryConfig.IsLanguageDepend)
        {
          return 1;
        }
        else
          if (!left.QueryConfig.IsLanguageDepend && right.QueryConfig.IsLanguageDepend)
          {
            return -1;
          }
        else
            if (left.Priority < right.Priority)
          return -1;
        else
          if (left.Priority > right.Priority)
          return 1;
        else
          return 0;
      }
      else
        if (left.QueryConfig.ServerLocal == EnumServerLocalUsage.No)
        return 1;
      else if (right.QueryConfig.ServerLocal == EnumServerLocalUsage.No)
        return -1;
      else if (left.Priority < right.Priority)
        return -1;
      else if (left.Priority > right.Priority)
        return 1;
      else
        return 0;

    }
    #endregion
  }
  #endregion


  /// <summary>
  /// Configurable fulltext searching ranking setting
  /// </summary>
  public class FulltextRankSetting
  {
    /// <summary>
    /// Splits on ';' and passes each element through StaticFunctions.SplitNameValue, reading two
    /// values from the result. Names SetProperty does not know are ignored, and unspecified options
    /// keep their defaults.
    /// </summary>
    public static FulltextRankSetting CreateFromString(string line)
    {
      FulltextRankSetting set = new FulltextRankSetting();
      string[] elements = line.Split(';');
      foreach (string element in elements)
      {
        string[] values = StaticFunctions.SplitNameValue(element);
        string name = values[0];
        string value = values[1];
        set.SetProperty(name, value);
      }
      return set;
    }

    /// <summary>
    /// Names are matched case-insensitively. A repeated name overwrites the earlier value, since
    /// elements are applied in order.
    /// </summary>
    private void SetProperty(string name, string value)
    {
      switch (name.ToLower())
      {
        case "preferinstore": PreferInStore = StaticFunctions.BoolFromString(value); break;
        case "prefernew": PreferNew = StaticFunctions.BoolFromString(value); break;
        case "prefernewstrongly": PreferNewStrongly = StaticFunctions.BoolFromString(value); break;
        case "forceinstore": ForceInStore = StaticFunctions.BoolFromString(value); break;
        case "suppresssoldout": SuppressSoldOut = StaticFunctions.BoolFromString(value); break;
        case "suppresscustomsign1": SuppressCustomSign1 = StaticFunctions.BoolFromString(value); break;
        case "suppresscustomsign1strongly": SuppressCustomSign1Strongly = StaticFunctions.BoolFromString(value); break;
        case "flatrankforname": FlatRankForName = StaticFunctions.BoolFromString(value); break;
        case "customsign1sqlexpression": CustomSign1SqlExpression = value; break;
      }
    }

    /// <summary>
    /// All flags default to false and the custom SQL expression defaults to empty, so an empty
    /// setting string leaves ranking at these defaults.
    /// </summary>
    public bool PreferInStore = false;
    public bool PreferNew = false;
    public bool PreferNewStrongly = false;
    public bool ForceInStore = false;
    public bool SuppressSoldOut = false;
    public bool SuppressCustomSign1 = false;
    public bool SuppressCustomSign1Strongly = false;
    public string CustomSign1SqlExpression = string.Empty;
    public bool FlatRankForName = false;
  }

  public class FulltextOptions
  {
    /// <summary>
    /// Used to signal to some fulltext searching query to use ft_commonftext_index
    /// That serves to fast searching in short text columns as productname, code, supplier...
    /// </summary>
    public bool UseCommonFulltextField { get; set; }

    /// <summary>
    /// Starts with a default ranking setting, so callers get all options off unless they replace
    /// it.
    /// </summary>
    public FulltextRankSetting RankSetting = new FulltextRankSetting();
  }
}
