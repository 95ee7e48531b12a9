using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zaklad business objektu. Objekt drzi sve hodnoty v tride atributu (BaseAttributes) a podle
	/// konfigurace (businessobject_cfg.xml, BUSINESSOBJECT jmena tridy) je cte a zapisuje do SQL
	/// tabulky: MappedColumn.Property je jmeno pole v atributech, MappedColumn.Name sloupec.
	/// Nezadane hodnoty jsou int.MinValue, DateTime.MinValue a prazdny retezec; do databaze jdou
	/// jako NULL.
	/// </summary>
	public abstract partial class BaseBusinessObject : IInShopItem
	{
		#region Variables

		protected BusinessCore _BusinessCore;
		/// <summary>Data, ze kterych byl objekt vytvoren (radek kolekce), jinak null.</summary>
		protected ObjectData _ObjectData;
		/// <summary>Predpona sloupcu objektu v _ObjectData (prazdna = sloupce bez predpony).</summary>
		protected string _Prefix = string.Empty;
		private string _PropertyPath = string.Empty;

		private BusinessObjectConfig _ObjectConfig;
		private bool _IsNew = true;
		private bool _IsLoaded = true;
		private bool _IsChanged = false;
		private bool _SignedAsDeleted = false;
		private bool _ForceDelete = false;
		/// <summary>Radek objektu ma osobni udaje zasifrovane (bitEncrypted): cte je a zapisuje v [sloupec]_Enc.</summary>
		private bool _Encrypted = false;
		private HashSet<string> _MissingProperties;

		private static readonly Dictionary<string, FieldInfo> _FieldCache = new Dictionary<string, FieldInfo>();

		#endregion

		#region Attributes

		protected abstract BaseAttributes Attributes { get; }

		protected abstract void CreateAttributes();

		#endregion

		#region Constructors

		/// <summary>
		/// Novy objekt; do databaze se zapise prvnim Save.
		/// </summary>
		public BaseBusinessObject(BusinessCore inBusinessCore)
		{
			_BusinessCore = inBusinessCore;
			CreateAttributes();
		}

		/// <summary>
		/// Nacte existujici objekt podle primarniho klice; neexistujici klic vyvola EdbItmNotExists.
		/// </summary>
		public BaseBusinessObject(BusinessCore inBusinessCore, int PrimaryKey)
			: this(inBusinessCore)
		{
			Load(PrimaryKey);
		}

		/// <summary>
		/// Objekt z dat nactenych jinym dotazem (radek kolekce). Property je cesta vlastnosti, pod
		/// kterou data objekt nesou (prazdna pro polozku samotne kolekce); jeji predpona sloupcu se
		/// hleda v Data.Tables.
		/// </summary>
		public BaseBusinessObject(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: this(inBusinessCore)
		{
			_ObjectData = Data;
			_PropertyPath = Property ?? string.Empty;
			_Prefix = GetDataPrefix(Data, _PropertyPath);
			ReadFromData(Data, _Prefix);
		}

		#endregion

		#region Configuration

		/// <summary>
		/// Konfigurace objektu: BUSINESSOBJECT se jmenem tridy, jinak nejblizsiho predka, ktery
		/// konfiguraci ma.
		/// </summary>
		protected BusinessObjectConfig ObjectConfig
		{
			get
			{
				if (_ObjectConfig == null)
				{
					for (Type t = GetType(); t != null && t != typeof(BaseBusinessObject); t = t.BaseType)
					{
						_ObjectConfig = (BusinessObjectConfig)_BusinessCore.Config.BusinessObjects[t.Name];
						if (_ObjectConfig != null)
							break;
					}
					if (_ObjectConfig == null)
						throw new ETypeByConfigNotFoundInAssembly("Business object " + GetType().FullName + " is not configured in " + BusinessLayerConfig.BUSINESSOBJECT_CONFIG_FILENAME);
				}
				return _ObjectConfig;
			}
		}

		private MappedColumn PrimaryKeyColumn
		{
			get
			{
				MappedColumn[] keys = ObjectConfig.GetPrimaryKeys();
				if (keys.Length == 0)
					throw new EConstraintMissing("Business object " + ObjectConfig.Name + " has no primary key column");
				return keys[0];
			}
		}

		/// <summary>
		/// Predpona sloupcu vlastnosti v datech: MappedTable s danou vlastnosti, jinak zadna.
		/// </summary>
		public static string GetDataPrefix(ObjectData Data, string Property)
		{
			if (Data == null || Data.Tables == null)
				return string.Empty;
			MappedTable table = Data.Tables.get((Property ?? string.Empty).ToLower());
			if (table == null || string.IsNullOrEmpty(table.Prefix))
				return string.Empty;
			return table.Prefix;
		}

		#endregion

		#region Primary key and state

		public int PrimaryKey
		{
			get { return Attributes.GetPrimaryKey(); }
		}

		/// <summary>
		/// Objekt jeste neni v databazi.
		/// </summary>
		public bool IsNew
		{
			get { return _IsNew; }
		}

		/// <summary>
		/// Poradi objektu v kolekci, jejimz indexerem byl naposledy vydan (radek gridu kodebooku); -1 mimo kolekci.
		/// </summary>
		public int CollectionIndex { get; internal set; } = -1;

		/// <summary>
		/// Oznaci objekt ke smazani; smaze se pri nejblizsim Save. Vestaveny objekt se smaze jen
		/// s ForceDelete (SignedAsDeleted(true)), jinak Save vyvola EDeleteBuiltInObject.
		/// </summary>
		public void SignedAsDeleted()
		{
			SignedAsDeleted(false);
		}

		/// <summary>
		/// Oznaci objekt ke smazani; vraci, zda byl oznacen.
		/// </summary>
		public virtual bool SignedAsDeleted(bool ForceDelete)
		{
			_SignedAsDeleted = true;
			_ForceDelete = ForceDelete;
			return true;
		}

		/// <summary>
		/// Objekt oznaceny ke smazani s ForceDelete (smaze se i vestaveny).
		/// </summary>
		protected bool IsForceDelete
		{
			get { return _ForceDelete; }
		}

		protected bool IsSignedAsDeleted
		{
			get { return _SignedAsDeleted; }
		}

		#endregion

		#region Reading

		/// <summary>
		/// Jmeno, pod kterym data nesou hodnotu sloupce: u zasifrovaneho radku sloupec osobnich udaju
		/// (PERSONALDATA) desifrovany z [sloupec]_Enc jako sloupec_Decrypted (SelectedTable.GenerateFields),
		/// jinak sloupec sam.
		/// </summary>
		private string DataName(MappedColumn col)
		{
			return _Encrypted && col.Protection == EnumDataProtection.PERSONALDATA ? col.Name + "_Decrypted" : col.Name;
		}

		private static bool IsTrue(object value)
		{
			return value != null && !(value is DBNull) && Convert.ToBoolean(value);
		}

		/// <summary>
		/// Nacte vsechny mapovane sloupce radku s danym klicem do atributu.
		/// </summary>
		protected void Load(int PrimaryKey)
		{
			LoadWhere("[" + PrimaryKeyColumn.Name + "] = @PrimaryKey", new SqlParameter[] { new SqlParameter("@PrimaryKey", PrimaryKey) }, "key " + PrimaryKey);
		}

		/// <summary>
		/// Nacte vsechny mapovane sloupce prvniho radku splnujiciho podminku do atributu; zadny radek
		/// vyvola EdbItmNotExists.
		/// </summary>
		private void LoadWhere(string Where, SqlParameter[] Parameters, string Description)
		{
			BusinessObjectConfig cfg = ObjectConfig;
			string sql = "SELECT " + new SelectedTable().GenerateFields(cfg) + " FROM [" + cfg.SqlTable + "] WHERE " + Where;
			using (SqlDataReader reader = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text, sql, Parameters))
			{
				if (!reader.Read())
					throw new EdbItmNotExists(string.Format("{0} with {1} does not exist", cfg.Name, Description));
				_Encrypted = cfg.UsesDataEncryption && IsTrue(reader["bitEncrypted"]);
				foreach (MappedColumn col in cfg.MappedColumns)
					SetAttributeValue(col, reader[DataName(col)]);
			}
			_IsNew = false;
			_IsLoaded = true;
			_IsChanged = false;
			_MissingProperties = null;
		}

		/// <summary>
		/// Naplni atributy ze sloupcu [predpona_]jmeno. Chybi-li v datech nektery sloupec, dochazi se
		/// pro nej do databaze az pri jeho cteni (CheckAttributes).
		/// </summary>
		private void ReadFromData(ObjectData Data, string Prefix)
		{
			string p = string.IsNullOrEmpty(Prefix) ? string.Empty : Prefix + "_";
			object encrypted;
			_Encrypted = ObjectConfig.UsesDataEncryption && Data.TryGetValue(p + "bitEncrypted", out encrypted) && IsTrue(encrypted);
			foreach (MappedColumn col in ObjectConfig.MappedColumns)
			{
				object value;
				if (Data.TryGetValue(p + DataName(col), out value))
					SetAttributeValue(col, value);
				else
				{
					if (_MissingProperties == null)
						_MissingProperties = new HashSet<string>();
					_MissingProperties.Add(col.LProperty);
				}
			}
			if (PrimaryKey == int.MinValue)
				throw new EPrimaryKeyIsNull("Data hold no key of " + ObjectConfig.Name);
			_IsNew = false;
			_IsChanged = false;
			_IsLoaded = _MissingProperties == null;
		}

		/// <summary>
		/// Zajisti, ze atributy objektu vytvoreneho z neuplnych dat jsou nacteny.
		/// </summary>
		protected void CheckAttributes()
		{
			if (!_IsLoaded && !_IsNew)
				Load(PrimaryKey);
		}

		/// <summary>
		/// Zajisti, ze je nactena dana vlastnost (jmeno bez ohledu na velikost pismen).
		/// </summary>
		protected void CheckAttributes(string Property)
		{
			if (!_IsLoaded && !_IsNew && _MissingProperties.Contains(Property.ToLower()))
				Load(PrimaryKey);
		}

		#endregion

		#region Attribute access

		private FieldInfo GetField(MappedColumn col)
		{
			Type t = Attributes.GetType();
			string key = t.FullName + "|" + col.LProperty;
			FieldInfo fi;
			lock (_FieldCache)
			{
				if (!_FieldCache.TryGetValue(key, out fi))
				{
					fi = t.GetField(col.Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					if (fi == null)
						throw new MissingFieldException(t.FullName, col.Property);
					_FieldCache.Add(key, fi);
				}
			}
			return fi;
		}

		private object GetAttributeValue(MappedColumn col)
		{
			return GetField(col).GetValue(Attributes);
		}

		/// <summary>
		/// Zapise hodnotu z databaze do pole atributu; NULL dava nezadanou hodnotu typu pole.
		/// </summary>
		private void SetAttributeValue(MappedColumn col, object value)
		{
			FieldInfo fi = GetField(col);
			fi.SetValue(Attributes, FromDbValue(value, fi.FieldType));
		}

		private static object FromDbValue(object value, Type type)
		{
			if (value == null || value is DBNull)
			{
				if (type == typeof(int)) return int.MinValue;
				if (type == typeof(long)) return long.MinValue;
				if (type == typeof(DateTime)) return DBEngine.DATETIME_NULL_VALUE;
				if (type == typeof(string)) return string.Empty;
				if (type == typeof(double)) return double.NaN;
				if (type.IsValueType) return Activator.CreateInstance(type);
				return null;
			}
			if (type.IsInstanceOfType(value))
				return value;
			if (type == typeof(Guid))
				return new Guid(value.ToString());
			if (type.IsEnum)
				return Enum.ToObject(type, Convert.ToInt32(value));
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static object ToDbValue(object value)
		{
			if (value == null) return DBNull.Value;
			if (value is int && (int)value == int.MinValue) return DBNull.Value;
			if (value is long && (long)value == long.MinValue) return DBNull.Value;
			if (value is DateTime && (DateTime)value == DBEngine.DATETIME_NULL_VALUE) return DBNull.Value;
			if (value is double && double.IsNaN((double)value)) return DBNull.Value;
			if (value is Enum) return Convert.ToInt32(value);
			return value;
		}

		private static bool IsNullValue(object value)
		{
			return ToDbValue(value) is DBNull || (value is string && ((string)value).Length == 0);
		}

		/// <summary>
		/// Nastaveni hodnoty atributu: vraci novou hodnotu a pri zmene oznaci objekt jako zmeneny.
		/// </summary>
		protected T SetAttrribute<T>(ref T Attribute, T Value)
		{
			CheckAttributes();
			if (!Equals(Attribute, Value))
				_IsChanged = true;
			return Value;
		}

		/// <summary>
		/// Pripojeny objekt vlastnosti (cizi klic ID): vraci Current, je-li to objekt s timto klicem
		/// nebo klic jeste neni doplnen (prirazeny objekt se uklada); jinak objekt vytvori z dat
		/// (je-li v nich vlastnost obsazena) nebo nacte podle klice. Bez klice a objektu null.
		/// </summary>
		protected BaseBusinessObject GetPropertyValue(string Property, BaseBusinessObject Current, int ID)
		{
			if (Current != null && (ID == int.MinValue || Current.PrimaryKey == ID))
				return Current;
			if (ID == int.MinValue)
				return null;

			PropertyInfo pi = GetType().GetProperty(Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (pi == null)
				throw new MissingMemberException(GetType().FullName, Property);

			string path = _PropertyPath.Length == 0 ? Property : _PropertyPath + "." + Property;
			try
			{
				if (_ObjectData != null && _ObjectData.Tables != null && _ObjectData.Tables.get(path.ToLower()) != null)
					return (BaseBusinessObject)Activator.CreateInstance(pi.PropertyType, _BusinessCore, _ObjectData, path);
				return (BaseBusinessObject)Activator.CreateInstance(pi.PropertyType, _BusinessCore, ID);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Prirazeni pripojeneho objektu: nastavi cizi klic (ForeignKeyValue) a vrati novy objekt.
		/// Novemu objektu se klic doplni pri ulozeni (SaveAttrs).
		/// </summary>
		protected BaseBusinessObject SetProperty(BaseBusinessObject Current, BaseBusinessObject Value, ref int ForeignKey, int ForeignKeyValue)
		{
			ForeignKey = SetAttrribute(ref ForeignKey, ForeignKeyValue);
			return Value;
		}

		/// <summary>
		/// Pripojeny objekt ulozeny v poli _Vlastnost (konvence trid), jinak null.
		/// </summary>
		private BaseBusinessObject GetAssignedObject(string Property)
		{
			if (string.IsNullOrEmpty(Property))
				return null;
			for (Type t = GetType(); t != null && t != typeof(BaseBusinessObject); t = t.BaseType)
			{
				FieldInfo fi = t.GetField("_" + Property, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly);
				if (fi != null && typeof(BaseBusinessObject).IsAssignableFrom(fi.FieldType))
					return (BaseBusinessObject)fi.GetValue(this);
			}
			return null;
		}

		/// <summary>
		/// Hodnota verejne vlastnosti podle jmena (bez ohledu na velikost pismen), neznama vraci null.
		/// </summary>
		public virtual object GetValue(string Name)
		{
			PropertyInfo pi = GetType().GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			return pi != null ? pi.GetValue(this, null) : null;
		}

		/// <summary>
		/// Hodnota omezeni (constraint) vybrana dotazem kolekce jako sloupec se jmenem omezeni
		/// (SelectedFields); objekt, jehoz data sloupec nenesou, vraci null.
		/// </summary>
		public object GetConstraintValue(string ConstraintName)
		{
			object value;
			if (_ObjectData != null && _ObjectData.TryGetValue(ConstraintName, out value))
				return value;
			return null;
		}

		public object GetConstraintValue(BusinessConfig.ConstraintDef Constraint)
		{
			return GetConstraintValue(Constraint.Name);
		}

		#endregion

		#region Saving

		/// <summary>
		/// Stav pro ulozeni: Invalid, chybi-li hodnota povinneho sloupce (required, ne identity) a
		/// neni-li pro nej pripojen objekt, ktery klic doda.
		/// </summary>
		protected virtual EnumSaveState GetPropertiesState()
		{
			return MissingRequiredColumn() == null ? EnumSaveState.ReadyForSave : EnumSaveState.Invalid;
		}

		private MappedColumn MissingRequiredColumn()
		{
			if (!_SignedAsDeleted)
				foreach (MappedColumn col in ObjectConfig.MappedColumns)
				{
					if (col.Required && !col.IsIdentity && IsNullValue(GetAttributeValue(col))
						&& GetAssignedObject(col.AssocPropertyByForeignKey) == null)
						return col;
				}
			return null;
		}

		/// <summary>
		/// Stav pripojeneho objektu; nepripojeny (null) objekt ulozeni nebrani.
		/// </summary>
		protected EnumSaveState WriteSinglePropertyToSaveInfos(BaseBusinessObject Value, string Property)
		{
			if (Value == null)
				return EnumSaveState.ReadyForSave;
			return Value.GetPropertiesState();
		}

		/// <summary>
		/// Pripravi objekt (napr. polozku kolekce nactenou z neuplnych dat) na zmeny a ulozeni: nacte vsechny
		/// jeho atributy.
		/// </summary>
		public void PrepareForUpdate()
		{
			CheckAttributes();
		}

		/// <summary>
		/// Oznaci objekt jako zmeneny, aby ho nejblizsi Save zapsal (a s nim cas zmeny jeho ISObjectu, podle
		/// ktereho se zmeny posilaji do obchodu), i kdyz se zadny atribut nezmenil.
		/// </summary>
		public void MarkAsSend()
		{
			CheckAttributes();
			_IsChanged = true;
		}

		/// <summary>
		/// Co by udelal Save: Deleted pro objekt oznaceny ke smazani, Added pro novy, Changed pro
		/// zmeneny, jinak ReadyForSave. Objekty s podobjekty zapocitavaji i jejich stav.
		/// </summary>
		public virtual EnumSaveState GetTotalSaveState()
		{
			if (_SignedAsDeleted)
				return _IsNew ? EnumSaveState.ReadyForSave : EnumSaveState.Deleted;
			if (_IsNew)
				return EnumSaveState.Added;
			return _IsChanged ? EnumSaveState.Changed : EnumSaveState.ReadyForSave;
		}

		public void Save()
		{
			Save(true);
		}

		/// <summary>
		/// Ulozi objekt, je-li ve stavu pro ulozeni. S CheckVersion se objekt, jehoz konfigurace mapuje
		/// verzi radku (vlastnost Version), zapise jen nad verzi, ze ktere byl nacten; jinak
		/// EObjectOldVersion.
		/// </summary>
		public void Save(bool CheckVersion)
		{
			if (GetPropertiesState() == EnumSaveState.Invalid)
			{
				MappedColumn missing = MissingRequiredColumn();
				throw new InvalidOperationException(ObjectConfig.Name + " cannot be saved, a required value is missing" + (missing != null ? ": " + missing.Property : string.Empty));
			}
			SaveAttrs(CheckVersion);
		}

		/// <summary>
		/// Zapis vlastnich atributu: smazani oznaceneho objektu, INSERT noveho (klic identity se
		/// precte zpet) nebo UPDATE zmeneneho (sloupce s UpdateEnabled). Cizi klice se predtim
		/// doplni z pripojenych objektu.
		/// </summary>
		protected virtual void SaveAttrs(bool CheckVersion)
		{
			BusinessObjectConfig cfg = ObjectConfig;
			EnumSaveState action = EnumSaveState.ReadyForSave;
			try
			{
				if (_SignedAsDeleted)
				{
					if (!_IsNew)
					{
						_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text,
							"DELETE FROM [" + cfg.SqlTable + "] WHERE [" + PrimaryKeyColumn.Name + "] = @PrimaryKey",
							new SqlParameter("@PrimaryKey", PrimaryKey));
						action = EnumSaveState.Deleted;
					}
					_IsNew = true;
				}
				else
				{
					foreach (MappedColumn col in cfg.MappedColumns)
					{
						BaseBusinessObject assigned = GetAssignedObject(col.AssocPropertyByForeignKey);
						if (assigned != null && !assigned._IsNew && !Equals(GetAttributeValue(col), assigned.PrimaryKey))
						{
							GetField(col).SetValue(Attributes, assigned.PrimaryKey);
							_IsChanged = true;
						}
					}
					if (_IsNew)
					{
						Insert(cfg);
						action = EnumSaveState.Added;
					}
					else if (_IsChanged)
					{
						Update(cfg, CheckVersion);
						action = EnumSaveState.Changed;
					}
				}
			}
			catch (SqlException ex)
			{
				throw new ESQLError(ex.Message, ex);
			}
			_IsChanged = false;
			if (!_RemovingFromCacheDisabled)
				_BusinessCore.InvalidateCollections(cfg.Name);
			if (action != EnumSaveState.ReadyForSave)
				_BusinessCore.RaiseAfterChangeObject(PrimaryKey, action, GetType(), null);
		}

		private void Insert(BusinessObjectConfig cfg)
		{
			MappedColumn version = VersionColumn;
			if (version != null)
				SetAttributeValue(version, 1);
			List<SqlParameter> parameters = new List<SqlParameter>();
			StringBuilder cols = new StringBuilder();
			StringBuilder values = new StringBuilder();
			foreach (MappedColumn col in cfg.MappedColumns)
			{
				if (col.IsIdentity || !col.InsertEnabled)
					continue;
				string p = "@p" + parameters.Count;
				if (cols.Length > 0) { cols.Append(", "); values.Append(", "); }
				cols.Append("[" + col.Name + "]");
				values.Append(p);
				parameters.Add(new SqlParameter(p, ToDbValue(GetAttributeValue(col))));
			}
			string sql = "INSERT INTO [" + cfg.SqlTable + "] (" + cols + ") VALUES (" + values + ")";
			MappedColumn identity = cfg.GetIdentity();
			if (identity != null)
			{
				object id = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql + "; SELECT SCOPE_IDENTITY()", parameters.ToArray());
				SetAttributeValue(identity, Convert.ToInt32(id));
			}
			else
				_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, sql, parameters.ToArray());
			_IsNew = false;
			_IsLoaded = true;
		}

		/// <summary>
		/// Sloupec verze radku (vlastnost Version), jinak null.
		/// </summary>
		private MappedColumn VersionColumn
		{
			get { return ObjectConfig.FindLowercaseColumn("version"); }
		}

		/// <summary>
		/// UPDATE zmenenych sloupcu. Ma-li objekt verzi radku, zvysi ji o jedna; s CheckVersion se
		/// zapise jen radek s verzi, ze ktere byl objekt nacten, jinak EObjectOldVersion. Osobni udaje
		/// zasifrovaneho radku se zapisi zasifrovane klicem osobnich udaju (otevira ho DBEngine, zna-li heslo)
		/// do [sloupec]_Enc, sloupec sam zustane prazdny.
		/// </summary>
		private void Update(BusinessObjectConfig cfg, bool CheckVersion)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			StringBuilder set = new StringBuilder();
			MappedColumn version = VersionColumn;
			foreach (MappedColumn col in cfg.MappedColumns)
			{
				if (!col.UpdateEnabled || col.IsPrimaryKey || col == version)
					continue;
				string p = "@p" + parameters.Count;
				if (set.Length > 0) set.Append(", ");
				if (_Encrypted && col.Protection == EnumDataProtection.PERSONALDATA)
					set.Append("[" + col.Name + "] = NULL, [" + col.Name + "_Enc] = EncryptByKey(Key_GUID(@KeyName), " + p + ")");
				else
					set.Append("[" + col.Name + "] = " + p);
				parameters.Add(new SqlParameter(p, ToDbValue(GetAttributeValue(col))));
			}
			if (set.Length == 0)
				return;
			if (_Encrypted)
				parameters.Add(new SqlParameter("@KeyName", BusinessCore.PERSONAL_DATA_KEY));
			parameters.Add(new SqlParameter("@PrimaryKey", PrimaryKey));
			string where = "[" + PrimaryKeyColumn.Name + "] = @PrimaryKey";
			int loaded = 0;
			if (version != null)
			{
				loaded = (int)GetAttributeValue(version);
				if (loaded == int.MinValue)
					loaded = 0;
				set.Append(", [" + version.Name + "] = @NewVersion");
				parameters.Add(new SqlParameter("@NewVersion", loaded + 1));
				if (CheckVersion)
				{
					where += " AND ISNULL([" + version.Name + "], 0) = @Version";
					parameters.Add(new SqlParameter("@Version", loaded));
				}
			}
			int rows = _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text,
				"UPDATE [" + cfg.SqlTable + "] SET " + set + " WHERE " + where, parameters.ToArray());
			if (version != null)
			{
				if (rows == 0 && CheckVersion)
					throw new EObjectOldVersion(string.Format("{0} with key {1} was changed since it was read", cfg.Name, PrimaryKey));
				SetAttributeValue(version, loaded + 1);
			}
		}

		#endregion
	}
}
