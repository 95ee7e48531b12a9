/*
 * Builds executable SQL for a configured read query, and a key that identifies the request.
 * Callers construct a SqlProcedure with filter trees, an ordering set, a query config and the
 * current user, then set language, owner, export, pricing and preview properties before calling
 * ToSql. ToSql first narrows the requested procedure type to one the config supports. It then
 * either names a stored procedure and gathers its SqlParameters, or takes a SQL template from a
 * DynSqlConfig and fills its brace placeholders through a QueryBuilder. ToHash joins the settings
 * that shape the query into a delimited text and passes it through StringUtils.getMD5Hash, and
 * ToText builds a similar readable text without hashing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
	/// <summary>
	/// All settings are plain mutable state that ToSql, ToHash and ToText read at call time, so
	/// they must be set before those calls to take effect.
	/// </summary>
	public class SqlProcedure
	{

		/// <summary>
		/// Three filter trees: the main root feeds {WHERE}, {ANDWHERE}, {FULLTEXTJOIN} and
		/// {WHEREJOIN}; the params root feeds {PARAMSEARCH}; the inner root feeds the {INNER...}
		/// placeholders.
		/// </summary>
		private FilterRoot _FilterRoot;

		private FilterRoot _ParamsFilterRoot;

		private FilterRoot _InnerFilterRoot;

		public FilterRoot FilterRoot { get { return _FilterRoot; } }

		public FilterRoot ParamsFilterRoot { get { return _ParamsFilterRoot; } }

		public FilterRoot InnerFilterRoot { get { return _InnerFilterRoot; } }



		/// <summary>
		/// Row numbers for a random query. ToSql renders them into {RNDCOND}; for example {3,7}
		/// becomes " RowNum in (3,7)". IsSupportedRndMethod needs at least one entry.
		/// </summary>
		private int[] _Rnds;

		public int[] Rnds
		{
			get
			{
				return _Rnds;
			}
			set
			{
				_Rnds = value;
			}
		}

		private int _CurrentLanguageID = 0;

		public int CurrentLanguageID
		{
			get
			{
				return _CurrentLanguageID;
			}
			set
			{
				_CurrentLanguageID = value;
			}
		}

		private int _DefaultLanguageID = 0;

		public int DefaultLanguageID
		{
			get
			{
				return _DefaultLanguageID;
			}
			set
			{
				_DefaultLanguageID = value;
			}
		}

		private bool _ForExchange;

		public bool ForExchange
		{
			get
			{
				return _ForExchange;
			}
			set
			{
				_ForExchange = value;
			}
		}


		/// <summary>
		/// The default DateTime.MinValue leaves this value out of ToText and ToHash. In CHANGES
		/// export mode ToSql raises it to the SqlDateTime minimum if it is lower, writes it back,
		/// and substitutes it for {LASTEXCHANGE}.
		/// </summary>
		private DateTime _ExportFrom;

		public DateTime ExportFrom
		{
			get
			{
				return _ExportFrom;
			}
			set
			{
				_ExportFrom = value;
			}
		}

		/// <summary>
		/// DateTime.MaxValue is the default and means no upper bound: ToSql adds the config's
		/// ExportToCond only when this value is below it.
		/// </summary>
		private DateTime _ExportTo = DateTime.MaxValue;

		public DateTime ExportTo
		{
			get
			{
				return _ExportTo;
			}
			set
			{
				_ExportTo = value;
			}
		}

		/// <summary>
		/// Only int[] and string[] are rendered. Any other array type gives an empty list in
		/// CreateListForInOperator, and InArrayToStr skips elements that are not int or string.
		/// </summary>
		private Array _InOperatorList;

		public Array InOperatorList
		{
			get
			{
				return _InOperatorList;
			}
			set
			{
				_InOperatorList = value;
			}
		}


		private OrderingSet _Ordering;

		public OrderingSet Ordering
		{
			get
			{
				return _Ordering;
			}
		}

		private int _OwnerID = 0;

		public int OwnerID
		{
			get
			{
				return _OwnerID;
			}
			set
			{
				_OwnerID = value;
			}
		}

		/// <summary>
		/// Passed to ParamSearchToDynSql when the params filter is turned into SQL.
		/// </summary>
		private bool _ParamsSearchInAllGroup = false;

		/// <summary>
		/// When set, a COUNT query also selects the selected fields: ToSql rewrites "COUNT(*)" and
		/// fills the {SELECTEDFIELDS} placeholders.
		/// </summary>
		public bool SelectedFieldsForCount { get; set; } = false;

		private SelectedFields _SelectedFields;

		public SelectedFields SelectedFields
		{
			get
			{
				return _SelectedFields;
			}
			set
			{
				_SelectedFields = value;
			}
		}

		private MappedTableList _Tables;

		public MappedTableList Tables { get {  return _Tables; } }

		private SqlReadQueryConfig _QueryConfig;

		public SqlReadQueryConfig QueryConfig
		{
			get { return _QueryConfig; }
		}

		private int _CurrentUserID;

		public int CurrentUserID
		{
			get { return _CurrentUserID; }
		}

		private int _priority;

		public int Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		/// <summary>
		/// Starts non-null, and the FulltextOptions setter replaces null with a new instance, so
		/// the join builders always receive an object.
		/// </summary>
		private FulltextOptions _fulltextOptions = new FulltextOptions();

		/// <summary>
		/// Inserted verbatim for {INCLUDEJOIN} when the config supports it. ToText writes the text
		/// itself, while ToHash writes only its GetHashCode value.
		/// </summary>
		private string _IncludeJoin;

		public string IncludeJoin
		{
			get { return _IncludeJoin; }
			set { _IncludeJoin = value; }
		}

		#region constructor
		/// <summary>
		/// Leaves ParamsFilterRoot and InnerFilterRoot null. ToSql then skips the inner filter, but
		/// a config with ParamSearchSupported calls into the params root, so such configs need one
		/// of the longer constructors.
		/// </summary>
		public SqlProcedure(  FilterRoot inFilterRoot,  OrderingSet inOrderingSet, SqlReadQueryConfig inQueryConfig,  MappedTableList Tables, int CurrentUserID)
		{
			_FilterRoot = inFilterRoot;
			_Ordering = inOrderingSet;
			_QueryConfig = inQueryConfig;
			_Tables = Tables;
			_CurrentUserID = CurrentUserID;
		}

		public SqlProcedure(FilterRoot inFilterRoot,FilterRoot inParamsFilterRoot, FilterRoot innerFilterRoot, OrderingSet inOrderingSet, SqlReadQueryConfig inQueryConfig, MappedTableList Tables, int CurrentUserID)
		{
			_FilterRoot = inFilterRoot;
			_ParamsFilterRoot = inParamsFilterRoot;
			_InnerFilterRoot = innerFilterRoot;
			_Ordering = inOrderingSet;
			_QueryConfig = inQueryConfig;
			_Tables = Tables;
			_CurrentUserID = CurrentUserID;
		}

		public SqlProcedure(FilterRoot inFilterRoot, FilterRoot inParamsFilterRoot, FilterRoot innerFilterRoot, OrderingSet inOrderingSet, SqlReadQueryConfig inQueryConfig, MappedTableList Tables, int CurrentUserID,int priority)
		{
			_FilterRoot = inFilterRoot;
			_ParamsFilterRoot = inParamsFilterRoot;
			_InnerFilterRoot = innerFilterRoot;
			_Ordering = inOrderingSet;
			_QueryConfig = inQueryConfig;
			_Tables = Tables;
			_CurrentUserID = CurrentUserID;
			_priority = priority;
		}
		
		#endregion
		#region ToString

		/// <summary>
		/// MaxCount 0 leaves the MaxCount segment out, and row indexes and ordering are included.
		/// </summary>
		public string ToHash()
		{
			return this.ToHash(0);
		}

		/// <summary>
		/// Uses the same ';'-separated layout as ToHash but is not hashed. It omits the inner
		/// filter, the search phrase, the price context and the tree levels. QueryConfig and
		/// FilterRoot must be non-null.
		/// </summary>
		public string ToText(int MaxCount)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this._QueryConfig.Name);
			sb.Append(";");
			sb.Append(this._OwnerID.ToString());
			sb.Append(";");
			sb.Append(this.FilterRoot.ToText());
			sb.Append(";");
			if (this.ParamsFilterRoot != null)
				sb.Append(this.ParamsFilterRoot.ToText());
			sb.Append(";");
			if (this.Ordering != null)
				sb.Append(this.Ordering.ToText());
			sb.Append(";");

			if (!string.IsNullOrEmpty(_IncludeJoin))
			{
				sb.Append(_IncludeJoin);
				sb.Append(";");
			}
			if ((this.SelectedFields != null))
			{
				sb.Append(this.SelectedFields.ToText());

				sb.Append(";");
			}
			if ((_ExportFrom != DateTime.MinValue))
			{
				sb.Append(_ExportFrom.ToString());

				sb.Append(";");
			}
			if (!(_ExportMode == EnumExportMode.NONE))
			{
				sb.Append(_ExportMode.ToString());

				sb.Append(";");
			}
			// Each parameter is written as name=value using Value.ToString(), so every parameter
			// needs a non-null Value here.
			if ((this.SqlParameters != null) && (this.SqlParameters.Count > 0))
			{
				foreach (SqlParameter sp in this.SqlParameters)
				{
					sb.Append(sp.ParameterName + "=" + sp.Value.ToString());
					sb.Append(";");					
				}
			}

			if (MaxCount > 0)
				sb.Append(string.Format("MaxCount {0}", MaxCount));

			if (_InOperatorList != null)
				sb.Append("IN (" + this.CreateListForInOperator() + ")");

			if ((this.Rnds != null))
				sb.Append("RND (" + this.CreateListRndOperator() + ")");

			if (this.IsPreviewMode)
				sb.Append(";Draft");

			return sb.ToString();
		}

		/// <summary>
		/// Keeps row indexes and ordering in the key, so requests that differ only in those get
		/// different keys.
		/// </summary>
		public string ToHash(int MaxCount)
		{
			return ToHash(MaxCount, true, true);
		}

		/// <summary>
		/// Passing false for withRndIndexes or withOrdering drops those parts, so requests that
		/// differ only there share one key. Empty optional parts still leave their ';' separators
		/// in place, which keeps the fields that follow in fixed positions.
		/// </summary>
		public string ToHash(int MaxCount,bool withRndIndexes,bool withOrdering)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(this._QueryConfig.Name);
			sb.Append(";");
			sb.Append(this._OwnerID.ToString());
			sb.Append(";");
			sb.Append(this.FilterRoot.ToText());
			sb.Append(";");
			if (InnerFilterRoot != null)
			{
				sb.Append(InnerFilterRoot.ToText());
				sb.Append(";");
			}
			if (this.ParamsFilterRoot != null)
				sb.Append(this.ParamsFilterRoot.ToText());
			sb.Append(";");
			if ( (withOrdering) && (this.Ordering != null))
			{ 
				sb.Append(this.Ordering.ToText());
			}
			sb.Append(";");

			if (!string.IsNullOrEmpty(_IncludeJoin))
			{
				// Only the hash code of the join text goes into the key, not the text itself.
				sb.Append(_IncludeJoin.GetHashCode().ToString());
				sb.Append(";");
			}
			if ((this.SelectedFields != null))
			{
				sb.Append(this.SelectedFields.ToText());

				sb.Append(";");
			}
			if ((_ExportFrom != DateTime.MinValue))
			{
				sb.Append(_ExportFrom.ToString());

				sb.Append(";");
			}
			if (!(_ExportMode == EnumExportMode.NONE))
			{
				sb.Append(_ExportMode.ToString());

				sb.Append(";");
			}
			if ((this.SqlParameters != null) && (this.SqlParameters.Count > 0))
			{
				foreach (SqlParameter sp in this.SqlParameters)
				{
					sb.Append(sp.ParameterName + "=" + sp.Value.ToString());
					sb.Append(";");
				}
			}
			
			if (!string.IsNullOrEmpty(this.FilterRoot.SearchPhrase))
			{
				sb.Append("Search=" + this.FilterRoot.SearchPhrase);
				sb.Append(";");
			}

			// The price context, currency and VAT country go into the key only when the config
			// needs a price context. For example, 2, 1 and 5 give "PriceCtx_2_1_5".
			if (QueryConfig.PriceContextNeeded)
			{
				sb.Append(string.Format("PriceCtx_{0}_{1}_{2}", this.PriceContextID, this.CurrencyID, this.VatCountryID));
				sb.Append(";");
			}

			if (MaxCount > 0)
			{
				sb.Append(string.Format("MaxCount {0}", MaxCount));
				sb.Append(";");
			}

			// Tree queries substitute LevelsCount for {MAXLEVELSCOUNT}, so the level count is part
			// of their key.
			if (_QueryConfig.IsTreeQuery)
				{
					sb.Append(string.Format("MaxLevels {0}", this.LevelsCount));
					sb.Append(";");
				}


			if (_InOperatorList != null)
				sb.Append("IN (" + this.CreateListForInOperator() + ")");

			if ((withRndIndexes) && (this.Rnds != null))
				sb.Append("RND (" + this.CreateListRndOperator() + ")");

			if (this.IsPreviewMode)
				sb.Append(";Draft");

			string s = sb.ToString();
			string hashStr =  Quaretix.InShop.Misc.General.StringUtils.getMD5Hash(s); 
			return hashStr;
		}

		/// <summary>
		/// Joins the IN values with commas. Strings are quoted and their single quotes doubled, so
		/// {"a'b","c"} gives "'a''b','c'" and {4,9} gives "4,9". Any other array type yields an
		/// empty string.
		/// </summary>
		private string CreateListForInOperator()
		{
			string res = string.Empty;
			if (_InOperatorList is int[])
			{
				int[] values = _InOperatorList as int[];
				for (int i = 0; i < values.Length; i++)
				{
					if (res != string.Empty)
						res += ",";
					res += values[i].ToString();
				}
			}
			if (_InOperatorList is string[])
			{
				string[] values = _InOperatorList as string[];
				for (int i = 0; i < values.Length; i++)
				{
					if (res != string.Empty)
						res += ",";
					res += "'" + values[i].ToString().Replace("'", "''") + "'";
				}
			}
			return res;
		}




		/// <summary>
		/// Joins Rnds with commas, for example {3,7} gives "3,7". Rnds must be non-null, which both
		/// callers check first.
		/// </summary>
		private string CreateListRndOperator()
		{
			string res = string.Empty;
			for (int i = 0; i < Rnds.Length; i++)
			{
				if (res != string.Empty)
					res += ",";
				res += Rnds[i].ToString();
			}
			return res;
		}
		#endregion
		#region SupportedQueryType
		public bool IsStoreProcedure()
		{
			return this._QueryConfig is StoreProcedureConfig;
		}

		/// <summary>
		/// Tree queries never count. Otherwise counting needs a non-empty count procedure name or
		/// count query body, depending on the config kind.
		/// </summary>
		public bool IsSupportedCountMethod()
		{
			if (_QueryConfig.IsTreeQuery)
				return false;

			if (IsStoreProcedure())
			{
				StoreProcedureConfig spCfg = (StoreProcedureConfig)_QueryConfig;
				return (spCfg.SqlCountProcedureName != null) & (spCfg.SqlCountProcedureName != string.Empty);
			}
			else
			{
				DynSqlConfig dtCfg = (DynSqlConfig)_QueryConfig;
				return (dtCfg.CountQueryBody != null) & (dtCfg.CountQueryBody != string.Empty);
			}
		}

		/// <summary>
		/// Only dynamic SQL configs can run random queries, and only when row numbers are set and a
		/// random query body exists.
		/// </summary>
		public bool IsSupportedRndMethod()
		{
			if (IsStoreProcedure())
				return false;
			else
			{
				DynSqlConfig dtCfg = (DynSqlConfig)_QueryConfig;
				if ((Rnds!= null) && (Rnds.Length > 0))
					return dtCfg.RandomQueryBody != null;
				else
					return false;
			}
		}

		/// <summary>
		/// Paging follows the same pattern as counting: never for tree queries, otherwise only when
		/// a paged procedure name or paged query body is configured.
		/// </summary>
		public bool IsSupportedPageMethod()
		{
			if (_QueryConfig.IsTreeQuery)
				return false;
			
			if (IsStoreProcedure())
			{
				StoreProcedureConfig spCfg = (StoreProcedureConfig)_QueryConfig;
				return (spCfg.SqlProcedureNameByPage != null) & (spCfg.SqlProcedureNameByPage != string.Empty);
			}
			else
			{
				DynSqlConfig dtCfg = (DynSqlConfig)_QueryConfig;
				return (dtCfg.PageQueryBody != null) & (dtCfg.PageQueryBody != string.Empty);
			}
		}
		#endregion
		#region ToSql
		/// <summary>
		/// Delegates with page index and page size 0. GetSupportedProcedure therefore turns a PAGE
		/// request into ALL here.
		/// </summary>
		public string ToSql(EnumProcedureType procType, out CommandType comType, out SqlParameter[] Params, out EnumProcedureType realType,int MaxCount)
		{
			return this.ToSql(procType, out comType, out Params, 0, 0, out realType,MaxCount);
		}

		/// <summary>
		/// Without a limit of the number of rows.
		/// </summary>
		public string ToSql(EnumProcedureType procType, out CommandType comType, out SqlParameter[] Params, out EnumProcedureType realType)
		{
			return this.ToSql(procType, out comType, out Params, out realType, 0);
		}


		private EnumExportMode _ExportMode;

		public EnumExportMode ExportMode
		{
			get
			{
				return _ExportMode;
			}
			set
			{
				_ExportMode = value;
			}
		}

		/// <summary>
		/// Only valid for stored procedure configs. It throws unless the filter root's operator
		/// matches the config's BindOperator, and then lets the filter root add its parameters to a
		/// new list.
		/// </summary>
		private List<SqlParameter> CreateParams()
		{
			
			if (!(this._FilterRoot.CompareFilterOperator(((StoreProcedureConfig)QueryConfig).BindOperator) ))
				throw new Exception("Error CreateSQLProcedure");
			List<SqlParameter> res = new List<SqlParameter>();
			this.FilterRoot.CreateParams(res,((StoreProcedureConfig)QueryConfig).BindOperator);
			return res;
		}

		/// <summary>
		/// Produces a parenthesised SQL list. For example, {1,2} gives "(1,2)", and an empty array
		/// or a null one (no list assigned) gives only ")".
		/// </summary>
		private string InArrayToStr(Array values)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; values != null && i < values.Length; i++)
			{
				if (sb.ToString() != string.Empty)
					sb.Append(",");
				else
					sb.Append("(");
				object o = values.GetValue(i);
				if (o is int)
				{
					sb.Append(o);
				}
				else
					if (o is string)
					{
						sb.Append("'" + o.ToString().Replace("'", "''") + "'");
					}
			}
			sb.Append(")");
			return sb.ToString();
		}

		/// <summary>
		/// SelectedFields must be non-null. Dynamic configs are mapped without a filter root,
		/// unlike the call inside ToSql.
		/// </summary>
		public void AssignSqlDefinitionsToSelectedFields()
		{
			if (IsStoreProcedure())
				SelectedFields.ToDynSql(((StoreProcedureConfig)(this._QueryConfig)).SelectFields);
			else
				SelectedFields.ToDynSql(((DynSqlConfig)(this._QueryConfig)).AvalaibleSelectFields, (FilterRoot)null);
		}

		private bool _ServerMode;

		public bool ServerMode
		{
			get
			{
				return _ServerMode;
			}
			set
			{
				_ServerMode = value;
			}
		}

		/// <summary>
		/// Together with ClientID, names the change table for CHANGES export: server mode appends
		/// ExchangeID, otherwise "_" plus ClientID is appended.
		/// </summary>
		private string _ExchangeID = null;

		public string ExchangeID
		{
			get
			{
				return _ExchangeID;
			}
			set
			{
				_ExchangeID = value;
			}
		}

		public string ClientID { get; set; }

		public bool ParamsSearchInAllGroup
		{
			get
			{
				return _ParamsSearchInAllGroup;
			}
			set
			{
				_ParamsSearchInAllGroup = value;
			}

		}



		/// <summary>
		/// True when the main filter tree contains any full-text condition. ToSql uses it to fill
		/// or clear {FULLTEXTSEARCH}.
		/// </summary>
		public bool FullTextNeeded
		{
			get
			{
				FilterBindOperator root = this.FilterRoot;
				return IsFullTextFilter(root);
			}
		}

		/// <summary>
		/// Walks the tree depth first. It returns true at a FilterContainsBindOperator or at any
		/// WhereFilterValue using CONTAINS or FREETEXT, and recurses only into nested bind
		/// operators.
		/// </summary>
		static bool IsFullTextFilter(FilterBindOperator bindOperator)
		{
			if (bindOperator is FilterContainsBindOperator)
				return true;


			foreach (IFilter child in bindOperator.ChildItems)
			{
				if (child is WhereFilterValue)
				{
					WhereFilterValue wfv = child as WhereFilterValue;
					if ((wfv.CompareOperator == EnumCompareOperator.CONTAINS) | (wfv.CompareOperator == EnumCompareOperator.FREETEXT))
						return true;
				}
				else
					if (child is FilterBindOperator)
						if (IsFullTextFilter(child as FilterBindOperator))
							return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Requests the full field list by passing false for onlyShortData.
		/// </summary>
		public string ToSql(EnumProcedureType procType, out CommandType comType, out SqlParameter[] Params, int PageID, int PageSize, out EnumProcedureType realType, int maxCount)
		{
			return this.ToSql(procType, false, out comType, out Params, PageID, PageSize, out realType, maxCount);
		}

		/// <summary>
		/// Returns the command text, with comType, Params and the actually used procedure type as
		/// outputs. Stored procedures return only a name. Dynamic SQL returns the template with its
		/// placeholders replaced in a fixed order: generated text is inserted first, and the
		/// parameter, ID and preview substitutions run afterwards over the whole result.
		/// </summary>
		public string ToSql(EnumProcedureType procType, bool onlyShortData , out CommandType comType, 
			out SqlParameter[] Params, int PageID, int PageSize, out EnumProcedureType realType,
			int maxCount)
		{
			string result = string.Empty;
			List<SqlParameter> mySqlParams = null;


			// Builds the config's default parameter, converted to the configured type when one is
			// given, and hands it to the filter root so filter generation can refer to it.
			if (!string.IsNullOrEmpty(this.QueryConfig.DefaultParameter))
			{

				mySqlParams = new List<SqlParameter>();
				object val = this.QueryConfig.DefaultParameterValue;

				if (QueryConfig.DefaultParameterType != null)
				{
					val = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToSystemType(val, QueryConfig.DefaultParameterType);

				}
				SqlParameter spr = new SqlParameter(QueryConfig.DefaultParameter, val);
				mySqlParams.Add(spr);
				this._FilterRoot.DefaultParameter = spr;
			}

			// realType can differ from procType. For example, PAGE with PageSize 0 or COUNT
			// without a count body both become ALL, and the switches below follow realType.
			realType = GetSupportedProcedure(procType, PageSize);
			if (IsStoreProcedure())
			{
				comType = CommandType.StoredProcedure;
				string fields = SelectedFields.ToDynSql(((StoreProcedureConfig)(this._QueryConfig)).SelectFields);

				// Replaces any list built above with the filter root's own parameters.
				// CreateParams throws if the filter operator does not match the config.
				mySqlParams = CreateParams();

				Params = null;
				switch (realType)
				{
					case EnumProcedureType.ALL:
						result = ((StoreProcedureConfig)(this._QueryConfig)).SqlName;
						break;
					case EnumProcedureType.COUNT:
						result = ((StoreProcedureConfig)(this._QueryConfig)).SqlCountProcedureName;
						break;
					case EnumProcedureType.MINMAX:
						result = ((StoreProcedureConfig)(this._QueryConfig)).SqlMinMaxProcedureName;
						break;
					// The paged procedure additionally receives @pagesize and @pageindex.
					case EnumProcedureType.PAGE:
						result = ((StoreProcedureConfig)(this._QueryConfig)).SqlProcedureNameByPage;
						mySqlParams.Add(new SqlParameter("@pagesize", PageSize));
						mySqlParams.Add(new SqlParameter("@pageindex", PageID));
						break;
				}
				//extra param
				if (_QueryConfig.InOperatorSupported)
					mySqlParams.Add(new SqlParameter("@strInOperator", InArrayToStr(this._InOperatorList)));
				// Owner filtering through @intidowner is only sent when the IN-operator parameter
				// is not, so a procedure gets at most one of the two.
				if ((((StoreProcedureConfig)(this._QueryConfig)).IsOwnerDepend) & (!_QueryConfig.InOperatorSupported))
					mySqlParams.Add(new SqlParameter("@intidowner", this._OwnerID));
				if (this._QueryConfig.IsLanguageDepend)
				{
					mySqlParams.Add(new SqlParameter("@idlanguage", this._CurrentLanguageID));
					mySqlParams.Add(new SqlParameter("@iddefaultlanguage", this._DefaultLanguageID));
				}
				if (this._QueryConfig.IsRightSupported)
					mySqlParams.Add(new SqlParameter("@intSessionAccountID", this._CurrentUserID));
				Params = mySqlParams.ToArray();


			}
			else
			{
				// Data counts as encoded when the whole query is protected or any selected table
				// uses encryption. The flag is passed to every SQL fragment builder below.
				bool isEncoded = _QueryConfig.Protection == EnumDataProtection.WHOLE || UsesDataEncryption;
				comType = CommandType.Text;
				Params = null;

				// Caller-supplied parameters are returned through Params together with any default
				// parameter.
				if ((this.SqlParameters != null) && (this.SqlParameters.Count > 0))
				{
					if (mySqlParams == null)
						mySqlParams = new List<SqlParameter>();
					mySqlParams.AddRange(this.SqlParameters);
				}

				string sqlProcedureBody = string.Empty;

				//select base query type
				switch (realType)
				{
					case EnumProcedureType.ALL:
						sqlProcedureBody = ((DynSqlConfig)(this._QueryConfig)).QueryBody;
						break;
					case EnumProcedureType.RANDOM:
						sqlProcedureBody = ((DynSqlConfig)(this._QueryConfig)).RandomQueryBody;
						break;
					case EnumProcedureType.COUNT:
						sqlProcedureBody = ((DynSqlConfig)(this._QueryConfig)).CountQueryBody;
						break;
					case EnumProcedureType.PAGE:
						sqlProcedureBody = ((DynSqlConfig)(this._QueryConfig)).PageQueryBody;
						break;
					case EnumProcedureType.MINMAX:
						sqlProcedureBody = ((DynSqlConfig)(this._QueryConfig)).MinMaxQueryBody;
						break;
				}

				//replace sql texts
				QueryBuilder qb = new QueryBuilder(sqlProcedureBody, this._QueryConfig.Name);

				string tmpStr = string.Empty;

				// Fills both the bare and the "AND "-prefixed param-search placeholders. An empty
				// search leaves both empty rather than a dangling AND.
				if (((DynSqlConfig)(this._QueryConfig)).ParamSearchSupported)
				{
					tmpStr = this._ParamsFilterRoot.ParamSearchToDynSql(((DynSqlConfig)(this._QueryConfig)).AvalaibleWhereConstraints, _ParamsSearchInAllGroup);
					qb.Replace("{PARAMSEARCH}", tmpStr);
					if (!string.IsNullOrEmpty(tmpStr))
					{
						tmpStr = "AND " + tmpStr;
					}
					qb.Replace("{ANDPARAMSEARCH}", tmpStr);
				}

				if (this.FullTextNeeded)
				{
					qb.Replace("{FULLTEXTSEARCH}", ((DynSqlConfig)(this._QueryConfig as DynSqlConfig)).FullTextSearch);
				}
				else
					qb.Replace("{FULLTEXTSEARCH}", string.Empty);


				// doNotReplace starts true and becomes false only when a full-text join is
				// actually inserted. It is passed to ToDynSql and changes how the WHERE text is
				// generated. Rank ordering is never attempted for COUNT.
				bool doNotReplace = true;
				bool doMaxRankReplace = false;
				bool SearchRankOrderingPossible = (realType != EnumProcedureType.COUNT) && (this.GetIsSearchRankOrderingPossible());
				bool RightJoinNeeeded = !(DefaultLanguageID == CurrentLanguageID);

				string searchPhrase = _FilterRoot.SearchPhrase;
				int joinIndex = 0;
				tmpStr = _FilterRoot.ToDynSqlJoin(((DynSqlConfig)(this._QueryConfig)).AvalaibleWhereConstraints, isEncoded, SearchRankOrderingPossible,
					RightJoinNeeeded,ref joinIndex,this.FulltextOptions, searchPhrase);


				// A generated full-text join is kept only if the template has a {FULLTEXTJOIN}
				// slot. Otherwise it is discarded, and the WHERE text is still built with
				// doNotReplace true.
				if (!string.IsNullOrEmpty(tmpStr))
				{
					if (sqlProcedureBody.Contains("{FULLTEXTJOIN}"))
					{
						doNotReplace = false;
						doMaxRankReplace = SearchRankOrderingPossible;
					}
					else
						tmpStr = string.Empty;
				}

				qb.Replace("{FULLTEXTJOIN}", tmpStr);

				// "Max(Rank)" is used only when a full-text join was inserted and rank ordering is
				// possible; otherwise the placeholder becomes the constant 0.
				if (doMaxRankReplace)
					qb.Replace("{MAXRANK}", "Max(Rank)");
				else
					qb.Replace("{MAXRANK}", "0");

				// The same filter text fills both forms. For example, a filter "x=1" gives "\n AND
				// x=1" for {ANDWHERE} and "\n WHERE x=1" for {WHERE}, and an empty filter clears
				// both.
				tmpStr = _FilterRoot.ToDynSql(((DynSqlConfig)(this._QueryConfig)).AvalaibleWhereConstraints, isEncoded, doNotReplace);
				if (tmpStr != string.Empty)
					qb.Replace("{ANDWHERE}", "\n AND " + tmpStr);
				else
					qb.Replace("{ANDWHERE}", tmpStr);

				if (tmpStr != string.Empty)
					qb.Replace("{WHERE}", "\n WHERE " + tmpStr);
				else
					qb.Replace("{WHERE}", tmpStr);



				// The inner filter mirrors the outer steps with its own join counter and no search
				// phrase or rank ordering. doNotReplace keeps its outer value unless an inner
				// full-text join is inserted.
				if ((this._QueryConfig.InnerWhereSupported) && (InnerFilterRoot != null))
				{
					int innerJoinIndex = 0;
					tmpStr = this.InnerFilterRoot.ToDynSqlJoin(((DynSqlConfig)(this._QueryConfig)).AvalaibleWhereConstraints, isEncoded, false, RightJoinNeeeded,ref innerJoinIndex,this.FulltextOptions, string.Empty);
					if (!string.IsNullOrEmpty(tmpStr))
					{
						if (sqlProcedureBody.Contains("{INNERFULLTEXTJOIN}"))
						{
							doNotReplace = false;
						}
						else
							tmpStr = string.Empty;
					}
					qb.Replace("{INNERFULLTEXTJOIN}", tmpStr);

					tmpStr = this._InnerFilterRoot.ToDynSql(((DynSqlConfig)(this._QueryConfig)).AvalaibleWhereConstraints, isEncoded, doNotReplace);
					if (tmpStr != string.Empty)
						qb.Replace("{ANDINNERWHERE}", "\n AND " + tmpStr);
					else
						qb.Replace("{ANDINNERWHERE}", tmpStr);

					if (tmpStr != string.Empty)
						qb.Replace("{INNERWHERE}", "\n WHERE " + tmpStr);
					else
						qb.Replace("{INNERWHERE}", tmpStr);

					if (this.QueryConfig.WhereJoinSupported)
					{
						string join = string.Empty;
						if (this._InnerFilterRoot.WhereJoins != null)
						{
							foreach (string j in this._InnerFilterRoot.WhereJoins)
								join += "\t" + j + "\n";
						}
						qb.Replace("{INNERWHEREJOIN}", join);
					}
				}

				// Ordering must be non-null here, unlike in ToText and ToHash. Rank ordering is
				// requested only when the Max(Rank) column was emitted.
				tmpStr = this.Ordering.ToDynSql(((DynSqlConfig)(this._QueryConfig)).AvalaibleOrderByConstraints, doMaxRankReplace, isEncoded);
				if (tmpStr != string.Empty)
					qb.Replace("{ORDERBY}", "\n ORDER BY " + tmpStr);
				else
					qb.Replace("{ORDERBY}", tmpStr);

				#region Top x
				//suport for Top x
				tmpStr = string.Empty;
				// When the config does not take the row limit as a parameter, it goes in as a TOP
				// prefix to the field list. For example, maxCount 50 gives " TOP 50 " followed by
				// the generated fields.
				if ((maxCount > 0) & (!QueryConfig.MaxCountAsParameter))
					tmpStr = " TOP " + maxCount.ToString() + " ";
				#endregion


				// The generated field list follows any TOP prefix, and the selected fields are
				// appended after it with " , ".
				tmpStr += QueryConfig.GenerateFields(onlyShortData);



				bool selectedFieldsCountReplaced = false;
				if (this.SelectedFields != null && this.SelectedFields.Count > 0)
				{
					string fields = this.SelectedFields.ToDynSql(((DynSqlConfig)(this._QueryConfig)).AvalaibleSelectFields, this.FilterRoot);
					if (fields != string.Empty)
					{
						if (tmpStr != string.Empty)
							tmpStr += " , ";
						tmpStr += fields;
					}
					if ((realType == EnumProcedureType.COUNT) && (SelectedFieldsForCount))
					{
						qb.Replace("COUNT(*)", "COUNT(*), " + fields);
						qb.Replace("{SELECTEDFIELDS}", fields);
						qb.Replace("{,SELECTEDFIELDS}", "," + fields);
						selectedFieldsCountReplaced = true;
					}
				}
				// COUNT templates that declare selected-field support still contain the
				// {SELECTEDFIELDS} slots, so they are cleared when no fields were put in them.
				if ((realType == EnumProcedureType.COUNT) && (QueryConfig.SelectedFieldsInCountSupported) && (!selectedFieldsCountReplaced))
				{
					qb.Replace("{SELECTEDFIELDS}", "");
					qb.Replace("{,SELECTEDFIELDS}", "");
				}
				qb.Replace("{FIELDS}", "\n " + tmpStr);

				// The same comma list fills two forms. For example, {4,9} gives "IN (4,9)" for
				// {INVALUES} and "'4,9'" for {INVALUESLIST}.
				if (_InOperatorList != null)
				{
					tmpStr = CreateListForInOperator();
					qb.Replace("{INVALUES}","IN ("+ tmpStr + ")");
					qb.Replace("{INVALUESLIST}", "'" + tmpStr + "'");
				}

				if (_QueryConfig.IsTreeQuery)
				{
					qb.Replace("{MAXLEVELSCOUNT}", LevelsCount.ToString());
				}
				


				#region Export Mode Join
				// NONE and EXCHANGE start from ExchangeAllCond. The ExportToCond is added only for
				// exchange requests with a bounded ExportTo, and then the change-table join is
				// removed and each exchange-condition placeholder is filled or cleared.
				if (this.ExportMode == EnumExportMode.EXCHANGE || this.ExportMode == EnumExportMode.NONE)
				{
					string cond = _QueryConfig.ExchangeAllCond;
					if (ForExchange && this.ExportMode == EnumExportMode.EXCHANGE && !string.IsNullOrEmpty(_QueryConfig.ExportToCond))
					{
						if (this.ExportTo < DateTime.MaxValue)
						{
							string exportToCond = _QueryConfig.ExportToCond;
							if (exportToCond.Contains("{DATEXPORTTO}"))
								exportToCond = exportToCond.Replace("{DATEXPORTTO}", getExportToDateAsSqlString());

							if (!string.IsNullOrEmpty(cond))
								cond += " ";
							cond += exportToCond;
						}
					}

					qb.Replace("{JOINCHANGETABLE}", "");
					if (cond != string.Empty)
						qb.Replace("{ANDEXCHANGECOND}", " AND " + cond);
					else	
						qb.Replace("{ANDEXCHANGECOND}", string.Empty);
					qb.Replace("{EXCHANGECOND}", " "+cond );
					if (cond != string.Empty)
						qb.Replace("{WHEREEXCHANGECOND}", " WHERE " + cond);
					else
						qb.Replace("{WHEREEXCHANGECOND}", string.Empty);

				}

				// CHANGES mode joins a temporary change table and applies the changes condition.
				// It makes no replacements when the config has no change-table join.
				if (this.ExportMode == EnumExportMode.CHANGES)
				{
					if (((DynSqlConfig)(this._QueryConfig)).JoinToChangeTable != null)
					{
						// The "##" prefix makes this a global SQL Server temp table. For example,
						// ClientID "abc" outside server mode gives "[##tmp_change_isobjects_abc]".
						string changeTableName = "[##tmp_change_isobjects";
						if (ServerMode) 
							changeTableName += this.ExchangeID;
						else
							changeTableName += "_" + this.ClientID;
						changeTableName += "]";

						string ChTableJoin = QueryConfig.JoinToChangeTable.Replace("{CHANGETABLE}",  changeTableName);
						qb.Replace("{JOINCHANGETABLE}", " "+ChTableJoin+" ");
					
						if (QueryConfig.ExchangeChangesCond != string.Empty)
						{
							qb.Replace("{ANDEXCHANGECOND}", " AND " + QueryConfig.ExchangeChangesCond);
							qb.Replace("{WHEREEXCHANGECOND}"," WHERE " + QueryConfig.ExchangeChangesCond);
							qb.Replace("{EXCHANGECOND}","  "  + QueryConfig.ExchangeChangesCond);

							// DateTime values below the SqlDateTime minimum cannot be converted to
							// SqlDateTime, so the date is raised first and stored back into
							// ExportFrom.
							DateTime exportFromDate = ExportFrom;
							if (exportFromDate < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
							{
								exportFromDate = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
								this.ExportFrom = exportFromDate;
							}
							qb.Replace("{LASTEXCHANGE}","'" + new System.Data.SqlTypes.SqlDateTime(ExportFrom).ToString() + "'");
						}
						else
						{
							qb.Replace("{ANDEXCHANGECOND}", string.Empty);
							qb.Replace("{WHEREEXCHANGECOND}", string.Empty);
							qb.Replace("{EXCHANGECOND}", string.Empty);
						}
					}
				}
				#endregion

				
				// These simple ID substitutions run after all generated fragments are inserted, so
				// placeholders inside those fragments are replaced too.
				qb.Replace("{PAGEINDEX}", PageID.ToString());
				qb.Replace("{PAGESIZE}", PageSize.ToString());
				qb.Replace("{IDOWNER}", _OwnerID.ToString());
				qb.Replace("{CURRENTLANGUAGEID}", _CurrentLanguageID.ToString());
				qb.Replace("{DEFAULTLANGUAGEID}", _DefaultLanguageID.ToString());

				// Example: Rnds {3,7} fills {RNDCOND} with " RowNum in (3,7)" via InArrayToStr.
				if (Rnds != null)
					qb.Replace("{RNDCOND}", " RowNum in " + InArrayToStr(Rnds));

				// Each filter-tree entry replaces its key text with its value text across the
				// whole query built so far, for the main tree first and then the params tree.
				if (this._FilterRoot.Parametres != null)
				{
					foreach (System.Collections.DictionaryEntry de in this._FilterRoot.Parametres)
					{
						qb.Replace(de.Key.ToString(), de.Value.ToString());
					}
				}
				if ((this._ParamsFilterRoot != null) && (this._ParamsFilterRoot.Parametres != null))
				{
					foreach (System.Collections.DictionaryEntry de in this._ParamsFilterRoot.Parametres)
					{
						qb.Replace(de.Key.ToString(), de.Value.ToString());
					}
				}
				// Each extra join from the filter tree goes on its own tab-indented line.
				if (QueryConfig.WhereJoinSupported)
				{
					string join = string.Empty;
					if (this._FilterRoot.WhereJoins != null)
					{
						foreach (string j in this._FilterRoot.WhereJoins)
							join += "\t" + j + "\n";
					}
					qb.Replace("{WHEREJOIN}", join);
				}

				if (QueryConfig.IncludeJoinSupported)
				{
					string join = this._IncludeJoin;
					
					qb.Replace("{INCLUDEJOIN}", join);
				}

				// Joins needed by the ordering may carry price placeholders, which are filled here
				// before insertion because the global price substitution further down runs only
				// when the config needs a price context.
				if (QueryConfig.OrderingJoinSupported)
				{
					string orderingJoin = this.Ordering.GetJoin(((DynSqlConfig)(this._QueryConfig)).AvalaibleOrderByConstraints);
					if (!string.IsNullOrEmpty(orderingJoin))
					{
						orderingJoin = orderingJoin.Replace("{PRICECONTEXTID}", this.PriceContextID.ToString());
						orderingJoin = orderingJoin.Replace("{CURRENCYID}", this.CurrencyID.ToString());
						orderingJoin = orderingJoin.Replace("{VATCOUNTRYID}", this.VatCountryID.ToString());
					}
					qb.Replace("{ORDERINGJOIN}", orderingJoin);
				}


				qb.Replace("{CURRENTUSERID}", _CurrentUserID.ToString());
				// {PRICECONTEXTID} and {VATCOUNTRYID} are replaced only for configs that need a
				// price context, while currency and target country are always replaced.
				if (QueryConfig.PriceContextNeeded)
				{
					qb.Replace("{PRICECONTEXTID}", this.PriceContextID.ToString());
					qb.Replace("{VATCOUNTRYID}", this.VatCountryID.ToString());
				}

				qb.Replace("{CURRENCYID}", this.CurrencyID.ToString());
				qb.Replace("{TARGETCOUNTRYID}", this.TargetCountryID.ToString());


				// In parameter mode the "@maxCount" text is replaced by the number itself, so no
				// SqlParameter is needed for it.
				if (maxCount > 0 && QueryConfig.MaxCountAsParameter)
				{
					qb.Replace("@maxCount",maxCount.ToString());
				}
				// Preview mode also admits draft objects and objects without a reference, and
				// swaps each precalculated table for its "_P" variant. Normal mode keeps only
				// non-draft objects.
				if (this._QueryConfig.IsPreviewSupported)
				{
					if (this.IsPreviewMode)
					{
						qb.Replace("{PREVIEWISOBJECT}", " (ISObject.bitIsDraft=1 OR ISObject.intIDRefObject is null)");
						qb.Replace("{ANDPREVIEWISOBJECT}", " AND (ISObject.bitIsDraft=1 OR ISObject.intIDRefObject is null)");
						qb.Replace("{ANDPREVIEWBANDEDISOBJECT}", " AND (Banded_ISObject.bitIsDraft=1 OR Banded_ISObject.intIDRefObject is null)");
						qb.Replace("{ANDPREVIEWPRODUCTISOBJECT}", " AND (Product_ISObject.bitIsDraft=1 OR Product_ISObject.intIDRefObject is null)");
						qb.Replace("{ANDPREVIEWISOBJECTPRODUCT}", " AND (ISObject_Product.bitIsDraft=1 OR ISObject_Product.intIDRefObject is null)");
						qb.Replace("{ANDPREVIEWISOBJECTMAINPRODUCT}", " AND (ISObject_MainProduct.bitIsDraft=1 OR ISObject_MainProduct.intIDRefObject is null)");

						foreach (string s in SqlReadQueryConfig.PREVIEWPRECALCULATEDTABLES)
							qb.Replace("[" + s + "]", "[" + s + "_P]");
					}
					else
					{
						qb.Replace("{PREVIEWISOBJECT}", " (ISObject.bitIsDraft=0)");
						qb.Replace("{ANDPREVIEWISOBJECT}", " AND (ISObject.bitIsDraft=0)");
						qb.Replace("{ANDPREVIEWBANDEDISOBJECT}", " AND (Banded_ISObject.bitIsDraft=0)");
						qb.Replace("{ANDPREVIEWPRODUCTISOBJECT}", " AND (Product_ISObject.bitIsDraft=0)");
						qb.Replace("{ANDPREVIEWISOBJECTPRODUCT}", " AND (ISObject_Product.bitIsDraft=0)");
						qb.Replace("{ANDPREVIEWISOBJECTMAINPRODUCT}", " AND (ISObject_MainProduct.bitIsDraft=0)");
					}

				}
				// Params stays null when there was neither a default parameter nor any caller
				// parameter.
				result = qb.ToString();
				if (mySqlParams != null)
					Params = mySqlParams.ToArray();
			}
			return result;
		}

		/// <summary>
		/// True when the dynamic config offers an ordering constraint named "searchrank", compared
		/// case-insensitively.
		/// </summary>
		private bool GetIsSearchRankOrderingPossible()
		{
			if (this._QueryConfig is DynSqlConfig)
			{
				foreach (AvalaibleOrderByConstraint item in ((DynSqlConfig)(this._QueryConfig)).AvalaibleOrderByConstraints)
				{
					if (item.Constraint.ToLower() == "searchrank")
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Dates at or beyond the SqlDateTime maximum are written as a fixed literal; others are
		/// formatted by DateTimeToSql.
		/// </summary>
		private string getExportToDateAsSqlString()
		{
			DateTime exportToDate = ExportTo;
			if (exportToDate >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
				return "'9999-12-31T00:00:00'";
			string exportToDateStr = Quaretix.InShop.Misc.General.StaticFunctions.DateTimeToSql(this.ExportTo);
			return exportToDateStr;
		}

		/// <summary>
		/// Tree queries always run as ALL. Otherwise COUNT and PAGE fall back to ALL when
		/// unsupported, PAGE also when PageSize is 0 or less, and ALL, RANDOM and MINMAX pass
		/// through unchanged.
		/// </summary>
		private EnumProcedureType GetSupportedProcedure(EnumProcedureType requiredType, int PageSize)
		{
			EnumProcedureType res = EnumProcedureType.ALL;
			if (!_QueryConfig.IsTreeQuery)
			{
				switch (requiredType)
				{
					case EnumProcedureType.COUNT:
						if (IsSupportedCountMethod())
							res = EnumProcedureType.COUNT;
						else
							res = EnumProcedureType.ALL;
						break;
					case EnumProcedureType.ALL:
						res = EnumProcedureType.ALL;
						break;
					case EnumProcedureType.RANDOM:
						res = EnumProcedureType.RANDOM;
						break;
					case EnumProcedureType.PAGE:
						if (!IsSupportedPageMethod())
							res = EnumProcedureType.ALL;
						else
						{
							if (PageSize > 0)
								res = EnumProcedureType.PAGE;
							else
								res = EnumProcedureType.ALL;
						}
						break;
					case EnumProcedureType.MINMAX:
						res = EnumProcedureType.MINMAX;
						break;
				}
			}
			return res;
		}

		public static string ParamsToString(SqlParameter[] myParams)
		{
			string result = string.Empty;
			foreach (SqlParameter sp in myParams)
			{
				if (!string.IsNullOrEmpty(result))
					result += ", ";
				result += sp.ParameterName + "=";
				string pVal = sp.Value.ToString();
				if (sp.DbType == DbType.String || sp.Value is string)
					pVal = "'" + pVal.Replace("'", "''") + "'";
				result += pVal;
			}
			return result;
		}


		/// <summary>
		/// Get SQL text to declare variable with values
		/// </summary>
		public static string SetParamsToString(SqlParameter[] myParams)
		{
			// Declarations and assignments are collected separately and joined at the end. For
			// example, @a=1 (Int) and @b="x" (NVarChar) give "Declare @a int, @b nvarchar(255); "
			// followed by "Set @a=1; " and "Set @b='x'; " lines.
			string result = string.Empty;
			string decl = string.Empty;
			foreach (SqlParameter sp in myParams)
			{
				if (!string.IsNullOrEmpty(decl))
					decl += ", ";
				decl += sp.ParameterName + " " + AsSqlDBTypeString(sp.SqlDbType);

				result += "Set " + sp.ParameterName + "=";
				string pVal = sp.Value.ToString();
				if (sp.DbType == DbType.String || sp.Value is string)
					pVal = "'" + pVal.Replace("'", "''") + "'";
				result += pVal + "; \r\n";
			}
			result = "Declare " + decl + "; \r\n" + result;
			return result;
		}

		/// <summary>
		/// Maps a few common types to T-SQL names, with a fixed length for nvarchar. Any other type
		/// falls back to its lower-cased enum name, for example SmallInt gives "smallint".
		/// </summary>
		private static string AsSqlDBTypeString(SqlDbType sqlDbType)
		{
			switch (sqlDbType)
			{
				case SqlDbType.BigInt: return "bigint";
				case SqlDbType.NVarChar: return "nvarchar(255)";
				case SqlDbType.Int: return "int";
				case SqlDbType.Float: return "float";
				case SqlDbType.DateTime: return "datetime";
				case SqlDbType.Bit: return "bit";
				case SqlDbType.Decimal: return "decimal";

			}
			return sqlDbType.ToString().ToLower();
		}

		public List<SqlParameter> SqlParameters { get; set; }

		/// <summary>
		/// Assigning null stores a new default instance instead, so this property never returns
		/// null.
		/// </summary>
		public FulltextOptions FulltextOptions
		{
			get
			{
				return _fulltextOptions;
			}
			set
			{
				this._fulltextOptions = value;
				if (value == null)
					this._fulltextOptions = new FulltextOptions();
			}
		}

		public int LevelsCount { get; set; }

		public int PriceContextID { get; set; }

		public int CurrencyID { get; set; }

		public int VatCountryID { get; set; }

		public int TargetCountryID { get; set; }

		private bool? _UsesDataEncryption;

		/// <summary>
		/// Computed on first read and cached for the lifetime of the object, so later changes to
		/// the config are not seen.
		/// </summary>
		public bool UsesDataEncryption
		{
			get
			{
				if (_UsesDataEncryption.HasValue)
					return _UsesDataEncryption.Value;
				else
				{
					_UsesDataEncryption = getUsesDataEncryption();
					return _UsesDataEncryption.Value;
				}
			}
		}

		/// <summary>
		/// Whole-query protection counts as encryption. Otherwise each selected table's business
		/// object config is looked up by its upper-cased object type, and the first one that uses
		/// encryption decides.
		/// </summary>
		private bool getUsesDataEncryption()
		{
			if (this.QueryConfig.Protection == EnumDataProtection.WHOLE)
				return true;
			else
			{
				foreach (SelectedTable table in this.QueryConfig.SelectedTables)
				{
					BusinessObjectConfig tableConfig = (BusinessObjectConfig)QueryConfig.Config.BusinessObjects[table.ObjectType.ToUpper()];
					if (tableConfig.UsesDataEncryption)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Switches ToSql to the draft-inclusive preview conditions and "_P" tables, and adds
		/// ";Draft" to ToText and ToHash so preview and normal requests get different keys.
		/// </summary>
		public bool IsPreviewMode { get; set; }

		public DateTime PreviewModeUpdatedTime { get; set; }
	}
}
