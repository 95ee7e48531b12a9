/*
 * Checks the per-account SQLConfig store, the SqlSettingsProvider that backs
 * ApplicationSettingsBase classes with it, and LogObject writing into LOG_Message. SQLConfig
 * values reach the database only on ApplyChanges and are read back by a fresh instance after
 * LoadConfig. The provider works through its static SqlConfig. That config must be set before a
 * settings object is created, and flushed with ApplyChanges after Save.
 */
using System;
using System.Configuration;
using System.Data;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace Quaretix.InShop.DatabaseLayer.Tests
{
	public enum TestMode { Simple, Expert }

	/// <summary>
	/// Count is stored under its property name, and SqlSetting names the key for Mode; the enum
	/// starts from the string default "Simple".
	/// </summary>
	[SettingsProvider(typeof(SqlSettingsProvider))]
	public class TestSettings : ApplicationSettingsBase
	{
		[UserScopedSetting, DefaultSettingValue("1")]
		public int Count { get { return (int)this["Count"]; } set { this["Count"] = value; } }

		[UserScopedSetting, DefaultSettingValue("Simple"), SqlSetting("Mode")]
		public TestMode Mode { get { return (TestMode)this["Mode"]; } set { this["Mode"] = value; } }
	}

	[Collection("ShopDatabase")]
	public class SettingsAndLogTests
	{
		private readonly ShopDatabaseFixture _Db;

		public SettingsAndLogTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// AccountID has to be set before LoadConfig, since values are loaded for that account
		/// only.
		/// </summary>
		private SQLConfig LoadedConfig(DBEngine db, int accountID)
		{
			SQLConfig config = new SQLConfig(db) { AccountID = accountID };
			config.LoadConfig();
			return config;
		}

		[Fact]
		public void SQLConfig_values_are_stored_per_account()
		{
			// A 4500-character value checks that long text comes back whole.
			string longText = new string('x', 4500);
			using (DBEngine db = _Db.Engine())
			{
				SQLConfig config = LoadedConfig(db, 5);
				config.WriteValue("Designer.Window", "Width", 800);
				config.WriteValue("Designer.Window", "Notes", longText);
				config.ApplyChanges();

				SQLConfig again = LoadedConfig(db, 5);
				// Lookups ignore case, so "designer.window" and "WIDTH" find what was written as
				// "Designer.Window" and "Width".
				Assert.Equal(800, again.ReadInteger("designer.window", "WIDTH"));
				Assert.Equal(longText, again.ReadString("Designer.Window", "Notes"));
				Assert.False(again.ValueExists("Designer.Window", "Height"));
				// Account 6 sees nothing of account 5's values.
				Assert.False(LoadedConfig(db, 6).ValueExists("Designer.Window", "Width"));
			}
		}

		[Fact]
		public void SqlSettingsProvider_saves_and_loads_settings()
		{
			using (DBEngine db = _Db.Engine())
			{
				// The provider reads the static SqlConfig, so it must be set before TestSettings
				// is created.
				SqlSettingsProvider.SqlConfig = LoadedConfig(db, 7);
				TestSettings settings = new TestSettings();
				Assert.Equal(1, settings.Count);
				settings.Count = 42;
				settings.Mode = TestMode.Expert;
				settings.Save();
				// Save only hands the values to SQLConfig; ApplyChanges writes them, which the
				// reload with a new config below proves.
				SqlSettingsProvider.SqlConfig.ApplyChanges();

				SqlSettingsProvider.SqlConfig = LoadedConfig(db, 7);
				TestSettings loaded = new TestSettings();
				Assert.Equal(42, loaded.Count);
				Assert.Equal(TestMode.Expert, loaded.Mode);
			}
		}

		[Fact]
		public void LogObject_writes_message_to_database()
		{
			LogObject log = new LogObject { ConnectionString = _Db.ConnectionString, ShopID = 3 };
			string text = "log test " + Guid.NewGuid();
			// WriteMessage returns true when the row was written; the query then matches the
			// unique text together with shop 3 and the numeric ids passed in.
			Assert.True(log.WriteMessage(new MessageLogRequest(LogFileIdentifier.DatabaseLayer, 2, 0, 9, text, "detail", LogRequestType.Error)));
			using (DBEngine db = _Db.Engine())
				Assert.Equal(1, (int)db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM LOG_Message WHERE strMessage = '" + text + "' AND intShopID = 3 AND intUserID = 9 AND intLogFileID = 2"));
		}
	}
}
