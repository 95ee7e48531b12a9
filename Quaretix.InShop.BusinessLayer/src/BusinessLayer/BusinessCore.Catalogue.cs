using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Katalog: urovne sortimentu (koren, uroven podle klice a externiho ID), vyrobky, vlastnosti,
	/// vyrobci a dodavatele.
	/// </summary>
	public partial class BusinessCore
	{
		/// <summary>
		/// Obrazek vyrobku nebo urovne: hlavni obrazek, nahled, dalsi obrazek (u urovne banner).
		/// </summary>
		public enum EnumProductPicture : short
		{
			Picture = 0,
			Thumbnail = 1,
			AddPicture = 2
		}

		private Level _LevelRoot = null;
		private Dictionary<int, Level> _SharedLevels = new Dictionary<int, Level>();
		private Dictionary<int, Product> _SharedProducts = new Dictionary<int, Product>();

		#region Levels

		/// <summary>
		/// Koren sortimentu (uroven typu 4 bez nadrazene urovne), nacteny jednou; ReleaseLevelRoot
		/// ho zahodi. Bez korene null.
		/// </summary>
		public Level GetLevelRoot()
		{
			if (_LevelRoot == null)
			{
				object id = _DBEngine.ExecuteScalar(CommandType.Text,
					"SELECT [intIDLevel] FROM [Level] WHERE [intIDParentLevel] IS NULL AND [intType] = @Type ORDER BY [intIDLevel]",
					new SqlParameter("@Type", Level.TYPE_ROOT));
				if (id != null && !(id is DBNull))
					_LevelRoot = new Level(this, Convert.ToInt32(id));
			}
			return _LevelRoot;
		}

		/// <summary>
		/// Zahodi nacteny koren sortimentu a sdilene urovne (GetLevel s UseCache).
		/// </summary>
		public void ReleaseLevelRoot()
		{
			_LevelRoot = null;
			_SharedLevels.Clear();
		}

		/// <summary>
		/// Nova (neulozena) uroven primo pod korenem sortimentu (oddeleni).
		/// </summary>
		public Level CreateRootLevel()
		{
			return GetLevelRoot().CreateSubLevel();
		}

		/// <summary>
		/// Uroven podle klice, neexistujici null. UseCache vrati instanci sdilenou s drivejsimi volanimi
		/// (do ReleaseLevelRoot), jinak nove nactenou.
		/// </summary>
		public Level GetLevel(int IDLevel, bool UseCache)
		{
			Level level;
			if (UseCache && _SharedLevels.TryGetValue(IDLevel, out level))
				return level;
			if (!CatalogueRowExists("Level", IDLevel))
				return null;
			level = new Level(this, IDLevel);
			if (UseCache)
				_SharedLevels[IDLevel] = level;
			return level;
		}

		/// <summary>
		/// Uroven, jejiz ISObject ma dane externi ID nebo UniqueID, jinak null.
		/// </summary>
		public Level GetLevelByExternalID(string ExternalID)
		{
			int id = FindIDByISObject("Level", "ExternalID", ExternalID);
			if (id == int.MinValue)
				id = FindIDByISObject("Level", "UniqueID", ExternalID);
			return id == int.MinValue ? null : new Level(this, id);
		}

		#endregion

		#region Products

		/// <summary>
		/// Vyrobek podle klice, neexistujici null. UseCache vrati instanci sdilenou s drivejsimi
		/// volanimi, jinak nove nactenou.
		/// </summary>
		public Product GetProduct(int IDProduct, bool UseCache)
		{
			Product product;
			lock (_SharedProducts)
				if (UseCache && _SharedProducts.TryGetValue(IDProduct, out product))
					return product;
			if (!CatalogueRowExists("Product", IDProduct))
				return null;
			product = new Product(this, IDProduct);
			if (UseCache)
				lock (_SharedProducts)
					_SharedProducts[IDProduct] = product;
			return product;
		}

		public Task<Product> GetProductAsync(int IDProduct, bool UseCache)
		{
			return Task.Run(() => GetProduct(IDProduct, UseCache));
		}

		/// <summary>
		/// Vyrobek podle katalogoveho cisla (prvni takovy), jinak null.
		/// </summary>
		public Product GetProduct(string CatalogueNumber)
		{
			object id = _DBEngine.ExecuteScalar(CommandType.Text,
				"SELECT P.[intIDProduct] FROM [Product] P INNER JOIN [ProductBase] PB ON PB.[intIDProductBase] = P.[intIDProductBase] WHERE PB.[strCatalogueNumber] = @CatalogueNumber ORDER BY P.[intIDProduct]",
				new SqlParameter("@CatalogueNumber", CatalogueNumber));
			return id == null || id is DBNull ? null : new Product(this, Convert.ToInt32(id));
		}

		#endregion

		#region Properties, manufacturers, suppliers

		/// <summary>
		/// Nova (neulozena) vlastnost vyrobku.
		/// </summary>
		public Property CreateProperty()
		{
			return new Property(this);
		}

		/// <summary>
		/// Vlastnost podle klice, neexistujici null.
		/// </summary>
		public Property GetProperty(int IDProperty)
		{
			return CatalogueRowExists("Property", IDProperty) ? new Property(this, IDProperty) : null;
		}

		/// <summary>
		/// Vsechny vlastnosti vyrobku (kolekce Properties); ForCurrentLang vybere dotaz pro aktivni
		/// jazyk.
		/// </summary>
		public PropertyCollection GetProperties(bool ForCurrentLang)
		{
			PropertyCollection properties = new PropertyCollection(this, "Properties");
			properties.DynamicSql.ForCurrentLang = ForCurrentLang;
			return properties;
		}

		/// <summary>
		/// Vyrobce podle UniqueID, jinak null.
		/// </summary>
		public Manufacturer GetManufacturer(string UniqueID)
		{
			int id = FindIDByISObject("Manufacturer", "UniqueID", UniqueID);
			return id == int.MinValue ? null : new Manufacturer(this, id);
		}

		public SupplierCollection GetSuppliers()
		{
			return new SupplierCollection(this, "Suppliers");
		}

		#endregion

		/// <summary>
		/// Existuje radek objektu (BUSINESSOBJECT) s danym primarnim klicem?
		/// </summary>
		private bool CatalogueRowExists(string objectName, int PrimaryKey)
		{
			BusinessObjectConfig cfg = (BusinessObjectConfig)_Config.BusinessObjects[objectName];
			string sql = string.Format("SELECT COUNT(*) FROM [{0}] WHERE [{1}] = @PrimaryKey", cfg.SqlTable, cfg.GetPrimaryKeys()[0].Name);
			return Convert.ToInt32(_DBEngine.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@PrimaryKey", PrimaryKey))) > 0;
		}

		/// <summary>
		/// Objekt, kteremu patri ISObject s danym klicem: prvni konfigurovany business objekt
		/// (ISObjectBase se sloupcem IDISObject), jehoz tabulka ma radek s timto ISObjectem; jinak null.
		/// </summary>
		internal ISObjectBase FindISObjectHolder(int IDISObject)
		{
			foreach (BusinessObjectConfig cfg in _Config.BusinessObjects.Values)
			{
				MappedColumn column = cfg.FindColumn("IDISObject");
				if (column == null || cfg.Name == "ISObject")
					continue;
				Type type;
				try
				{
					type = GetTypeByConfig(cfg.ItemType, cfg.Assembly);
				}
				catch (ETypeByConfigNotFoundInAssembly)
				{
					// typ modulu, ktery tento program nenacetl
					continue;
				}
				if (!typeof(ISObjectBase).IsAssignableFrom(type) || type.IsAbstract)
					continue;
				object id = _DBEngine.ExecuteScalar(CommandType.Text,
					string.Format("SELECT [{0}] FROM [{1}] WHERE [{2}] = @IDISObject", cfg.GetPrimaryKeys()[0].Name, cfg.SqlTable, column.Name),
					new SqlParameter("@IDISObject", IDISObject));
				if (id != null && !(id is DBNull))
					return (ISObjectBase)Activator.CreateInstance(type, this, Convert.ToInt32(id));
			}
			return null;
		}
	}
}
