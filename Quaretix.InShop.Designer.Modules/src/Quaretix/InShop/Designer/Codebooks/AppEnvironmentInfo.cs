using System;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region AppEnvironmentInfo

	/// <summary>
	/// Udaje o prostredi bezici aplikace pro stavovy radek a okno O aplikaci: verze programu, licence
	/// a pripojena databaze skladu (server, jmeno, verze).
	/// </summary>
	public class AppEnvironmentInfo {

		/// <summary>
		/// Text licence, dokud licence obchodu neni nactena (MSRestrictions)
		/// </summary>
		private const string NO_LICENCE = "bez licence";

		private AppEnvironmentInfo() {
		}

		public string ProductVersion { get; private set; }

		public string Licence { get; private set; }

		public string DatabaseServer { get; private set; }

		public string DatabaseName { get; private set; }

		public string DatabaseVersion { get; private set; }

		public static AppEnvironmentInfo Get(DesignerInfrastructure infrastructure) {
			AppEnvironmentInfo info = new AppEnvironmentInfo();
			info.ProductVersion = Application.ProductVersion;
			info.Licence = NO_LICENCE;
			info.DatabaseServer = infrastructure.WarehouseInfo.DBServerName;
			info.DatabaseName = infrastructure.WarehouseInfo.DBName;
			using (DataSet version = infrastructure.DbEngine.ExecuteDataset(CommandType.Text,
				"SELECT intMajorVersion, intMinorVersion, intBuild FROM APP_Version WHERE strKey = @strKey",
				new System.Data.SqlClient.SqlParameter("@strKey", "DB"))) {
				if (version.Tables.Count > 0 && version.Tables[0].Rows.Count > 0) {
					DataRow row = version.Tables[0].Rows[0];
					info.DatabaseVersion = string.Format("{0}.{1}.{2}", row[0], row[1], row[2]);
				}
			}
			return info;
		}
	}

	#endregion
}
