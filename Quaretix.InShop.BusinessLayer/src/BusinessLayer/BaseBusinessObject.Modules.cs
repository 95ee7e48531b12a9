using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Objekty modulu obchodu (ankety, aukce): nacteni podle cizich klicu, cteni ulozenymi procedurami
	/// z konfigurace objektu (PROCEDURES) pres MicroCore, slozene objekty v nactenych datech, stav
	/// ulozeni, predvyplneni a kopie.
	/// </summary>
	public abstract partial class BaseBusinessObject
	{
		#region Columns and properties from data

		/// <summary>
		/// Hodnota sloupce objektu (i nemapovaneho, napr. datLastChanged): z dat, z nichz byl objekt
		/// vytvoren, jinak z jeho radku v databazi; NULL a neulozeny objekt dava null.
		/// </summary>
		protected object GetColumnValue(string Column)
		{
			object value;
			string p = string.IsNullOrEmpty(_Prefix) ? string.Empty : _Prefix + "_";
			if (_ObjectData != null && _ObjectData.TryGetValue(p + Column, out value))
				return value is DBNull ? null : value;
			if (IsNew)
				return null;
			value = _BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text,
				"SELECT [" + Column + "] FROM [" + ObjectConfig.SqlTable + "] WHERE [" + PrimaryKeyColumn.Name + "] = @PrimaryKey",
				new SqlParameter("@PrimaryKey", PrimaryKey));
			return value is DBNull ? null : value;
		}

		/// <summary>
		/// Pripojeny objekt vlastnosti bez ciziho klice: Current, je-li prirazen; jinak objekt z dat,
		/// v nichz je vlastnost obsazena (dotaz kolekce ji nacetl); jinak null.
		/// </summary>
		protected BaseBusinessObject GetPropertyValue(string Property, BaseBusinessObject Current)
		{
			if (Current != null)
				return Current;
			string path = _PropertyPath.Length == 0 ? Property : _PropertyPath + "." + Property;
			if (_ObjectData == null || _ObjectData.Tables == null || _ObjectData.Tables.get(path.ToLower()) == null)
				return null;
			PropertyInfo pi = GetType().GetProperty(Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (pi == null)
				throw new MissingMemberException(GetType().FullName, Property);
			try
			{
				return (BaseBusinessObject)Activator.CreateInstance(pi.PropertyType, _BusinessCore, _ObjectData, path);
			}
			catch (TargetInvocationException ex)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Objekt, ktery si business vrstvu a atributy nastavi a nacte sam (napr. aukce podle
		/// poskytovatele).
		/// </summary>
		protected BaseBusinessObject()
		{
		}

		/// <summary>
		/// Nacte objekt podle klicu pripojenych objektu: vlastnost propertyInfos[i] (cizi klic nebo
		/// vlastnost s nim spojena) ma hodnotu primarniho klice KeyObjects[i].
		/// </summary>
		public BaseBusinessObject(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
			: this(inBusinessCore)
		{
			object[] keys = new object[KeyObjects.Length];
			for (int i = 0; i < KeyObjects.Length; i++)
				keys[i] = KeyObjects[i] != null ? (object)KeyObjects[i].PrimaryKey : null;
			LoadByProperties(propertyInfos, keys);
		}

		/// <summary>
		/// Nacte objekt podle hodnot vlastnosti (cizich klicu) propertyInfos.
		/// </summary>
		public BaseBusinessObject(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
			: this(inBusinessCore)
		{
			LoadByProperties(propertyInfos, KeyObjects);
		}

		private void LoadByProperties(PropertyInfo[] propertyInfos, object[] Values)
		{
			string[] columns = new string[propertyInfos.Length];
			for (int i = 0; i < propertyInfos.Length; i++)
			{
				MappedColumn column = null;
				foreach (MappedColumn col in ObjectConfig.MappedColumns)
					if (string.Equals(col.AssocPropertyByForeignKey, propertyInfos[i].Name, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(col.Property, propertyInfos[i].Name, StringComparison.OrdinalIgnoreCase))
					{
						column = col;
						break;
					}
				if (column == null)
					throw new MissingMemberException(GetType().FullName, propertyInfos[i].Name);
				columns[i] = column.Name;
			}
			LoadByForeignKeys(columns, Values);
		}

		/// <summary>
		/// Nacte objekt, jehoz sloupce Columns maji hodnoty Values; zadny takovy vyvola EdbItmNotExists.
		/// </summary>
		protected void LoadByForeignKeys(string[] Columns, object[] Values)
		{
			SqlParameter[] parameters = new SqlParameter[Columns.Length];
			string[] conditions = new string[Columns.Length];
			for (int i = 0; i < Columns.Length; i++)
			{
				parameters[i] = new SqlParameter("@p" + i, ToDbValue(Values[i]));
				conditions[i] = "[" + Columns[i] + "] = @p" + i;
			}
			LoadWhere(string.Join(" AND ", conditions), parameters, string.Join(", ", Columns));
		}

		#endregion

		#region Reading by procedures

		/// <summary>
		/// Modul MicroCore, kterym objekt cte sva data.
		/// </summary>
		protected virtual BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Bases.BaseModule;
		}

		/// <summary>
		/// Procedura daneho typu z konfigurace objektu (PROCEDURES), jinak null.
		/// </summary>
		protected SimpleProcedure GetProcedure(string Type)
		{
			return ObjectConfig.FindProcedureByType(Type);
		}

		/// <summary>
		/// Data pro cteni MicroCore nad atributy objektu.
		/// </summary>
		protected BaseData AssignDataToMicroCore()
		{
			BaseData data = new BaseData();
			data.Attributes = Attributes;
			return data;
		}

		/// <summary>
		/// Predpona sloupcu samotneho objektu v datech nactenych procedurou.
		/// </summary>
		public static string GetDataPrefix(BaseData Data)
		{
			return GetDataPrefix(Data.Data, string.Empty);
		}

		/// <summary>
		/// Naplni objekt (a jeho klic) z dat nactenych procedurou; sloupce nese pod predponou _Prefix.
		/// </summary>
		protected void SetPrimaryKey(ObjectData Data)
		{
			_ObjectData = Data;
			ReadFromData(Data, _Prefix);
		}

		/// <summary>
		/// Objekt si necha data, ze kterych byl nacten: jeho slozene objekty (vlastnosti s MappedTable
		/// v datech) se vytvori z nich bez dalsiho cteni.
		/// </summary>
		protected void SaveDataToCache(ObjectData Data)
		{
			_ObjectData = Data;
		}

		/// <summary>
		/// Zneplatni kolekce typu objektu v cache (zmena zapsana mimo Save).
		/// </summary>
		protected void RemoveFromCache()
		{
			_BusinessCore.InvalidateCollections(ObjectConfig.Name);
		}

		/// <summary>
		/// Cesta vlastnosti, pod kterou objekt nesou data, ze kterych byl vytvoren (prazdna pro
		/// samostatny objekt).
		/// </summary>
		protected string GetThisPropertyName()
		{
			return _PropertyPath;
		}

		/// <summary>
		/// Data objektu nesou i slozeny objekt vlastnosti (cesta vlastnosti ma v datech MappedTable).
		/// </summary>
		protected bool IsExistsPropertyObjectData(string Property)
		{
			return _ObjectData != null && _ObjectData.Tables != null && _ObjectData.Tables.get(Property.ToLower()) != null;
		}

		#endregion

		#region Save state

		/// <summary>
		/// Stav objektu vuci databazi: New (neulozeny), CHANGED (zmeneny od nacteni), NOTCHANGED.
		/// Nastaveni New oznaci objekt jako novy, CHANGED jako zmeneny, NOTCHANGED jako odpovidajici
		/// databazi.
		/// </summary>
		protected EnumSaveState _SaveState
		{
			get
			{
				if (_IsNew)
					return EnumSaveState.New;
				return _IsChanged ? EnumSaveState.CHANGED : EnumSaveState.NOTCHANGED;
			}
			set
			{
				_IsNew = value == EnumSaveState.New;
				_IsChanged = value == EnumSaveState.CHANGED;
			}
		}

		/// <summary>
		/// Stav polozek kolekce pro ulozeni: Invalid, nelze-li nekterou ulozit, CHANGED, ma-li se
		/// nektera zapsat (nova, zmenena, ke smazani), jinak NOTCHANGED. Kolekce, ktera nebyla
		/// vytvorena, ulozeni nemeni.
		/// </summary>
		protected EnumSaveState WriteCollectionToSaveInfos(BasicCollection Collection, string Property)
		{
			EnumSaveState result = EnumSaveState.NOTCHANGED;
			if (Collection == null)
				return result;
			for (int i = 0; i < Collection.Count; i++)
			{
				if (!Collection.IsObjectInstantiated(i))
					continue;
				BaseBusinessObject item = Collection[i];
				if (item.GetPropertiesState() == EnumSaveState.Invalid)
					return EnumSaveState.Invalid;
				if (item.GetTotalSaveState() != EnumSaveState.NOTCHANGED)
					result = EnumSaveState.CHANGED;
			}
			return result;
		}

		#endregion

		#region Prefill and copies

		/// <summary>
		/// Predvyplni novy objekt vychozimi hodnotami (potomci s vychozimi hodnotami ji prepisuji).
		/// </summary>
		public virtual void PrefillValues()
		{
		}

		/// <summary>
		/// Zkopiruje hodnoty objektu do Target (krome klicu, viz CopyAttributesTo) a vrati ho.
		/// </summary>
		public virtual BaseBusinessObject CloneItem(BaseBusinessObject Target)
		{
			CopyAttributesTo(Target, null);
			return Target;
		}

		#endregion
	}
}
