using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Instalace a aktualizace databaze obchodu (skladu) z konfigurace Designeru. Skripty jsou ve slozce UpgradeDB
	/// korene aplikace (GetRoot): installdb.sql zalozi databazi a jeji schema a prvni ucet; skripty aktualizaci
	/// (upgradedb.sql, upgradedata.sql, transformdata.sql, specialupgradedb.sql, specialupgradedata.sql, patches.sql,
	/// fixdbpermission.sql) se spusti, dodava-li je aplikace. Verze databaze je v tabulce APP_Version (klic "DB").
	/// </summary>
	public class InshopInstaller
	{
		#region VersionInfo

		/// <summary>
		/// Verze databaze (hlavni, vedlejsi, sestaveni); IsServer oznacuje databazi serveru obchodu.
		/// </summary>
		public struct VersionInfo : IComparable<VersionInfo>
		{
			public int Major;
			public int Minor;
			public int Build;
			public bool IsServer;

			public VersionInfo(int major, int minor, int build)
			{
				Major = major;
				Minor = minor;
				Build = build;
				IsServer = false;
			}

			public int CompareTo(VersionInfo other)
			{
				if (Major != other.Major) return Major.CompareTo(other.Major);
				if (Minor != other.Minor) return Minor.CompareTo(other.Minor);
				return Build.CompareTo(other.Build);
			}

			public override string ToString()
			{
				return string.Format("{0}.{1}.{2}", Major, Minor, Build);
			}
		}

		#endregion

		public delegate void ProgressInstall(int Value, int Max, string Description);

		/// <summary>
		/// Prubeh spousteni skriptu: provedeno Value z Max davek.
		/// </summary>
		public event ProgressInstall OnProgressInstall;

		private const string VERSION_KEY = "DB";
		private const string PASSWORD_HASH_PREFIX = "PBKDF2";
		private const int PASSWORD_HASH_ITERATIONS = 10000;

		private readonly string connectionString;
		private readonly string serverConnectionString;
		private readonly string databaseName;
		private string uid;
		private string pwd;
		private bool canContinueOnExistingObject;
		private string personalDataKeyPassword;
		private string progressDescription;

		/// <summary>
		/// Instalator skladu s danym indexem konfigurace (sekce Shop.DatabaseLayer.ConnectionString.N); uid a pwd jsou
		/// prihlasovaci udaje uzivatele obchodu.
		/// </summary>
		public InshopInstaller(string configPath, string warehouseIndex, string uid, string pwd)
			: this(configPath, warehouseIndex, false, null, null)
		{
			this.uid = uid;
			this.pwd = pwd;
		}

		/// <summary>
		/// Instalator skladu; s serverAdmin se k serveru pripojuje ucet spravce serveru (adminUser, adminPassword)
		/// misto uctu z konfigurace.
		/// </summary>
		public InshopInstaller(string configPath, string warehouseIndex, bool serverAdmin, string adminUser, string adminPassword)
		{
			ConfigManager config = new ConfigManager();
			config.LoadConfig(configPath);
			string section = "Shop.DatabaseLayer.ConnectionString." + warehouseIndex;
			string cs = config.ReadValue(section, "CS");
			foreach (string key in new string[] { "SQLSERVER", "DATABASENAME", "UID", "PWD" })
				cs = cs.Replace("%" + key + "%", config.ReadValue(section, key));
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(cs);
			if (serverAdmin && !string.IsNullOrEmpty(adminUser))
			{
				builder.IntegratedSecurity = false;
				builder.UserID = adminUser;
				builder.Password = adminPassword ?? string.Empty;
			}
			personalDataKeyPassword = config.ReadValue(section, "PersonalDataKeyPassword");
			databaseName = builder.InitialCatalog;
			connectionString = builder.ConnectionString;
			builder.Remove("Initial Catalog");
			serverConnectionString = builder.ConnectionString;
		}

		/// <summary>
		/// Instalator nad databazi obchodni vrstvy (Designer s prihlasenym skladem, napr. nahled obchodu); configDir je
		/// slozka konfigurace aplikace.
		/// </summary>
		public InshopInstaller(Quaretix.InShop.BusinessLayer.BusinessCore core, string configDir)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(core.DBEngineMod.ConnectionString);
			databaseName = builder.InitialCatalog;
			connectionString = builder.ConnectionString;
			builder.Remove("Initial Catalog");
			serverConnectionString = builder.ConnectionString;
		}

		/// <summary>
		/// Pri instalaci do databaze, ktera uz nektere objekty ma, pokracovat dalsimi prikazy.
		/// </summary>
		public bool CanContinueOnExistingObject
		{
			get { return canContinueOnExistingObject; }
			set { canContinueOnExistingObject = value; }
		}

		/// <summary>
		/// Heslo klice osobnich udaju skladu.
		/// </summary>
		public string PersonalDataKeyPassword
		{
			get { return personalDataKeyPassword; }
			set { personalDataKeyPassword = value; }
		}

		/// <summary>
		/// Koren aplikace: nadrazena slozka slozky s programem (jeho knihovnami).
		/// </summary>
		public static string GetRoot()
		{
			return Path.GetDirectoryName(Path.GetDirectoryName(typeof(InshopInstaller).Assembly.Location));
		}

		#region Version

		/// <summary>
		/// Porovna verzi databaze (vraci ji v dbVersion) s verzi aplikace.
		/// </summary>
		public EnumVersionStatus CheckVersion(int major, int minor, int build, ref VersionInfo dbVersion)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				using (SqlCommand command = new SqlCommand("SELECT OBJECT_ID('APP_Version')", connection))
					if (command.ExecuteScalar() is DBNull)
						return EnumVersionStatus.NotInstalled;
				using (SqlCommand command = new SqlCommand("SELECT intMajorVersion, intMinorVersion, intBuild, bitIsServer FROM APP_Version WHERE strKey = @strKey", connection))
				{
					command.Parameters.AddWithValue("@strKey", VERSION_KEY);
					using (SqlDataReader reader = command.ExecuteReader())
					{
						if (!reader.Read())
							return EnumVersionStatus.NotInstalled;
						dbVersion = new VersionInfo(Convert.ToInt32(reader[0]), Convert.ToInt32(reader[1]), Convert.ToInt32(reader[2]));
						dbVersion.IsServer = Convert.ToBoolean(reader[3]);
					}
				}
			}
			int compare = dbVersion.CompareTo(new VersionInfo(major, minor, build));
			if (compare > 0)
				return EnumVersionStatus.NewerDatabase;
			if (compare == 0)
				return EnumVersionStatus.UpToDate;
			if (dbVersion.Major == major && dbVersion.Minor == minor)
				return EnumVersionStatus.NeedUpgradeData;
			return EnumVersionStatus.NeedUpgrade;
		}

		private void SetVersion(VersionInfo version)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand("UPDATE APP_Version SET intMajorVersion = @intMajorVersion, intMinorVersion = @intMinorVersion, intBuild = @intBuild WHERE strKey = @strKey", connection))
			{
				command.Parameters.AddWithValue("@intMajorVersion", version.Major);
				command.Parameters.AddWithValue("@intMinorVersion", version.Minor);
				command.Parameters.AddWithValue("@intBuild", version.Build);
				command.Parameters.AddWithValue("@strKey", VERSION_KEY);
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		#endregion

		#region Install and upgrade

		/// <summary>
		/// Nainstaluje obchod do databaze skladu (installdb.sql): schema a prvni ucet, spravce uid s heslem pwd;
		/// zapise verzi aplikace.
		/// </summary>
		public void RunInstall(string uid, string pwd, int major, int minor, int build)
		{
			this.uid = uid;
			this.pwd = pwd;
			progressDescription = "Instalace databáze obchodu";
			CommandExecutor executor = LoadScript("installdb.sql");
			executor.ReplaceTable["<DBNAME>"] = databaseName;
			executor.ReplaceTable["<USERLOGIN>"] = uid.Replace("'", "''");
			executor.ReplaceTable["<USERPASSWORD>"] = PasswordHash(pwd);
			int done = 0;
			executor.Progress += delegate(object sender, int index, int max) { done++; };
			using (SqlConnection connection = new SqlConnection(serverConnectionString))
			{
				connection.Open();
				while (true)
				{
					try
					{
						executor.ExecuteCommands(connection);
						break;
					}
					catch (SqlException exception)
					{
						// objekt (databaze, tabulka) uz existuje: dal az za nim
						if (!canContinueOnExistingObject || (exception.Number != 2714 && exception.Number != 1801))
							throw;
						executor.Commands.RemoveRange(0, done + 1);
						done = 0;
					}
				}
			}
			SetVersion(new VersionInfo(major, minor, build));
			CheckPasswordsRehashed();
		}

		public void Upgrade(string uid, string pwd, int major, int minor, int build)
		{
			progressDescription = "Aktualizace databáze obchodu";
			RunScript("upgradedb.sql", connectionString);
			SetVersion(new VersionInfo(major, minor, build));
		}

		public void UpgradeData(string uid, string pwd, string description, VersionInfo targetVersion)
		{
			progressDescription = string.IsNullOrEmpty(description) ? "Aktualizace dat obchodu" : description;
			RunScript("upgradedata.sql", connectionString);
			SetVersion(targetVersion);
		}

		public void UpgradeTransformData(VersionInfo dbVersion)
		{
			progressDescription = "Převod dat obchodu";
			RunScript("transformdata.sql", connectionString);
		}

		public void SpecialUpgradeDb()
		{
			progressDescription = "Aktualizace databáze obchodu";
			RunScript("specialupgradedb.sql", connectionString);
		}

		public void SpecialUpgradeData(string uid, string pwd)
		{
			progressDescription = "Aktualizace dat obchodu";
			RunScript("specialupgradedata.sql", connectionString);
		}

		public void ApplySqlPatches(Version appVersion)
		{
			progressDescription = "Opravy databáze obchodu";
			RunScript("patches.sql", connectionString);
		}

		/// <summary>
		/// Opravi prava k databazi (spousti se s uctem spravce serveru).
		/// </summary>
		public void FixDBPermission()
		{
			progressDescription = "Oprava práv k databázi obchodu";
			RunScript("fixdbpermission.sql", serverConnectionString);
		}

		/// <summary>
		/// Zaregistruje moduly obchodu ze slozky moduleDir v databazi skladu skriptem modules.sql ze slozky
		/// upgradeDBDir, dodava-li ho aplikace (&lt;MODULEDIR&gt; ve skriptu je slozka modulu).
		/// </summary>
		public void RegisterModules(string moduleDir, string upgradeDBDir)
		{
			progressDescription = "Registrace modulů obchodu";
			RunScript(upgradeDBDir, "modules.sql", "<MODULEDIR>", moduleDir);
		}

		/// <summary>
		/// Nainstaluje sablony obchodu skriptem templates.sql ze slozky upgradeDBDir, dodava-li ho aplikace
		/// (&lt;CONFIGDIR&gt; ve skriptu je slozka konfigurace).
		/// </summary>
		public void InstallTemplates(string configDir, string upgradeDBDir)
		{
			progressDescription = "Instalace šablon obchodu";
			RunScript(upgradeDBDir, "templates.sql", "<CONFIGDIR>", configDir);
		}

		private void RunScript(string folder, string fileName, string placeholder, string value)
		{
			string script = Path.Combine(folder, fileName);
			if (!File.Exists(script))
				return;
			CommandExecutor executor = new CommandExecutor();
			executor.LoadCommandsFromFile(script);
			executor.Progress += executor_Progress;
			executor.ReplaceTable["<DBNAME>"] = databaseName;
			executor.ReplaceTable[placeholder] = value.Replace("'", "''");
			executor.ConnectionString = connectionString;
			executor.ExecuteCommands();
		}

		private CommandExecutor LoadScript(string fileName)
		{
			CommandExecutor executor = new CommandExecutor();
			executor.LoadCommandsFromFile(Path.Combine(Path.Combine(GetRoot(), "UpgradeDB"), fileName));
			executor.Progress += executor_Progress;
			return executor;
		}

		/// <summary>
		/// Spusti skript z UpgradeDB nad databazi skladu (nebo serverem), dodava-li ho aplikace.
		/// </summary>
		private void RunScript(string fileName, string connection)
		{
			if (!File.Exists(Path.Combine(Path.Combine(GetRoot(), "UpgradeDB"), fileName)))
				return;
			CommandExecutor executor = LoadScript(fileName);
			executor.ReplaceTable["<DBNAME>"] = databaseName;
			executor.ConnectionString = connection;
			executor.ExecuteCommands();
		}

		private void executor_Progress(object sender, int index, int max)
		{
			if (OnProgressInstall != null)
				OnProgressInstall(index, max, progressDescription);
		}

		#endregion

		#region Passwords

		/// <summary>
		/// Prevede otisk hesla uctu uid, ulozeny jeste starym zpusobem (MD5, jak ho zapisuje installdb.sql), na otisk
		/// PBKDF2 se soli, jakym hesla overuje obchodni vrstva; stary otisk musi odpovidat heslu pwd.
		/// </summary>
		public void CheckPasswordsRehashed()
		{
			if (string.IsNullOrEmpty(uid))
				return;
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				object stored;
				using (SqlCommand command = new SqlCommand("SELECT strHashPassword FROM Account WHERE strUsername = @strUsername", connection))
				{
					command.Parameters.AddWithValue("@strUsername", uid);
					stored = command.ExecuteScalar();
				}
				string hash = stored as string;
				if (hash == null || hash.StartsWith(PASSWORD_HASH_PREFIX + "$") || hash != LegacyPasswordHash(pwd))
					return;
				using (SqlCommand command = new SqlCommand("UPDATE Account SET strHashPassword = @strHashPassword WHERE strUsername = @strUsername", connection))
				{
					command.Parameters.AddWithValue("@strHashPassword", PasswordHash(pwd));
					command.Parameters.AddWithValue("@strUsername", uid);
					command.ExecuteNonQuery();
				}
			}
		}

		private static string LegacyPasswordHash(string password)
		{
			using (MD5 md5 = MD5.Create())
				return Convert.ToBase64String(md5.ComputeHash(Encoding.Unicode.GetBytes(password ?? string.Empty)));
		}

		public static string PasswordHash(string password)
		{
			byte[] salt = new byte[16];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
				random.GetBytes(salt);
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password ?? string.Empty, salt, PASSWORD_HASH_ITERATIONS, HashAlgorithmName.SHA256))
				return string.Join("$", PASSWORD_HASH_PREFIX, PASSWORD_HASH_ITERATIONS.ToString(), Convert.ToBase64String(salt), Convert.ToBase64String(pbkdf2.GetBytes(32)));
		}

		/// <summary>
		/// Overi heslo klice osobnich udaju. Databaze starsi nez 4.7.10 klic jeste nema: heslo je pak vzdy platne, stejne
		/// jako u databaze bez klice.
		/// </summary>
		public EnumCheckPersonalDataKeyPassword CheckPersonalDataKeyPassword(string password)
		{
			VersionInfo dbVersion = default(VersionInfo);
			CheckVersion(0, 0, 0, ref dbVersion);
			if (dbVersion.CompareTo(new VersionInfo(4, 7, 10)) < 0)
				return EnumCheckPersonalDataKeyPassword.Valid;
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand("DECLARE @sql nvarchar(max) = N'OPEN SYMMETRIC KEY PersonalDataKey DECRYPTION BY CERTIFICATE PersonalDataCert WITH PASSWORD = ' + QUOTENAME(@password, ''''); EXEC (@sql); CLOSE SYMMETRIC KEY PersonalDataKey", connection))
			{
				command.Parameters.AddWithValue("@password", password ?? string.Empty);
				connection.Open();
				try
				{
					command.ExecuteNonQuery();
					return EnumCheckPersonalDataKeyPassword.Valid;
				}
				catch (SqlException exception)
				{
					// 15151: databaze klic nema (installdb.sql bez installdbkeys.sql, RunInstall), neni co odemykat
					if (exception.Number == 15151)
						return EnumCheckPersonalDataKeyPassword.Valid;
					if (string.IsNullOrEmpty(password))
						return EnumCheckPersonalDataKeyPassword.Missing;
					return EnumCheckPersonalDataKeyPassword.Invalid;
				}
			}
		}

		#endregion
	}
}
