using System;
using System.Data;
using System.Data.SqlClient;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Zjisti, kolik stanic je prave pripojeno Designerem k databazi skladu (omezeni poctu spravcu licence).
	/// Designer se pripojuje s nazvem aplikace QuaretixInShopManager, stanice se rozlisuji jmenem pocitace.
	/// </summary>
	public class CheckConnection
	{
		private const string APPLICATION_NAME = "QuaretixInShopManager";

		private DBEngine dbEngine;

		public CheckConnection(DBEngine dbEngine)
		{
			this.dbEngine = dbEngine;
		}

		public int GetConnectStationCount(ProtocolSender protocolSender)
		{
			try
			{
				return Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.Text,
					"SELECT COUNT(DISTINCT hostname) FROM master.dbo.sysprocesses WHERE dbid = DB_ID() AND program_name = @programName",
					new SqlParameter("@programName", APPLICATION_NAME)));
			}
			catch (Exception exc)
			{
				protocolSender.LogException(exc);
				throw;
			}
		}
	}
}
