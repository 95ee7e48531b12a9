using System.Collections;
using System.IO;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.LayoutModule.Tests
{
	/// <summary>
	/// A fresh shop database on the SQL Server stand-in with a default profile in two languages (cs, en); business
	/// cores over it with the shipped business configuration, working in that profile.
	/// </summary>
	public class LayoutDatabaseFixture
	{
		public readonly string ConnectionString;
		public readonly int IDProfile, IDCzech, IDEnglish;
		private readonly string _ConfigPath;

		public LayoutDatabaseFixture()
		{
			ConnectionString = ShopTestDatabase.Create("LayoutTest_");
			_ConfigPath = Path.Combine(Path.GetDirectoryName(typeof(LayoutDatabaseFixture).Assembly.Location), "BusinessConfig");
			BusinessCore core = CreateCore(null);
			IDCzech = NewLanguage(core, "CS", true);
			IDEnglish = NewLanguage(core, "EN", false);
			Profile profile = new Profile(core);
			profile.Name = "Obchod";
			profile.IsDefault = true;
			profile.Save();
			IDProfile = profile.IDProfile;
		}

		private static int NewLanguage(BusinessCore core, string code, bool isDefault)
		{
			Language language = new Language(core);
			language.Name = code;
			language.Code = code;
			language.IsDefault = isDefault;
			language.Save();
			return language.IDLanguage;
		}

		/// <summary>A business core in the default profile and the given language (null: none set).</summary>
		public BusinessCore CreateCore(int? idLanguage)
		{
			DBEngine db = new DBEngine(ConnectionString);
			SqlSettingsProvider.SqlConfig = new SQLConfig(db);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", _ConfigPath);
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheInMemoryBase"), settings);
			if (IDProfile > 0)
				core.ActiveProfile = new Profile(core, IDProfile);
			if (idLanguage.HasValue)
				core.ActiveLanguage = core.GetLanguage(idLanguage.Value);
			return core;
		}

		public LayoutModule CreateLayoutModule(BusinessCore core)
		{
			return new LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core);
		}
	}

	[CollectionDefinition("LayoutDatabase")]
	public class LayoutDatabaseCollection : ICollectionFixture<LayoutDatabaseFixture>
	{
	}
}
