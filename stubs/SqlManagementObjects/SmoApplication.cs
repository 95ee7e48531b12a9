// Stand-in for SQL Server Management Objects' SmoApplication (the NuGet package Microsoft.SqlServer.SqlManagementObjects
// cannot enumerate servers under Mono). EnumAvailableSqlServers finds the SQL Server stand-in: it tries a TCP connection
// to 127.0.0.1 on each port of SQLSERVER_STANDIN_PORT (comma separated, 1433 when unset) and lists every port that
// accepts one, as SMO lists instances: Name (the data source, "127.0.0.1,port"), Server, Instance, IsClustered, Version
// (empty: not known without logging in) and IsLocal.
using System;
using System.Data;
using System.Net.Sockets;

namespace Microsoft.SqlServer.Management.Smo
{
	public static class SmoApplication
	{
		public static DataTable EnumAvailableSqlServers(bool localOnly)
		{
			DataTable servers = new DataTable("SqlServers");
			servers.Columns.Add("Name", typeof(string));
			servers.Columns.Add("Server", typeof(string));
			servers.Columns.Add("Instance", typeof(string));
			servers.Columns.Add("IsClustered", typeof(bool));
			servers.Columns.Add("Version", typeof(string));
			servers.Columns.Add("IsLocal", typeof(bool));
			string ports = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_PORT");
			foreach (string item in (string.IsNullOrEmpty(ports) ? "1433" : ports).Split(','))
			{
				int port;
				if (!int.TryParse(item.Trim(), out port))
					continue;
				try
				{
					using (TcpClient client = new TcpClient())
					{
						if (!client.ConnectAsync("127.0.0.1", port).Wait(2000))
							continue;
					}
				}
				catch (Exception)
				{
					continue;
				}
				servers.Rows.Add("127.0.0.1," + port, "127.0.0.1", string.Empty, false, string.Empty, true);
			}
			return servers;
		}
	}
}
