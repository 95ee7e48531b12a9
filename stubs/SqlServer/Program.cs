// Stand-in for Microsoft SQL Server, which cannot run here. It listens on 127.0.0.1 and speaks TDS 7.4 as far
// as Mono's System.Data.SqlClient needs it (SQL logins, batches, RPC with typed parameters, output parameters
// and return status, transactions), so the suite's SqlConnection/SqlCommand code runs unchanged. The SQL goes
// to SQLite (Mono.Data.Sqlite, Debian's libsqlite3), one file <database>.sqlite per database in the data
// folder, after a small rewrite of the T-SQL dialect; stored procedures are kept and run by the stand-in.
// Start: mono SqlServerStandIn.exe <port> <data folder>   (port 0 picks a free one; the port is printed)
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.SqlServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: SqlServerStandIn.exe <port> <data folder>");
				return 2;
			}
			Server server = new Server(args[1]);
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port + ", data in " + server.DataDir);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				client.NoDelay = true;
				new Thread(new Session(client, server).Run) { IsBackground = true }.Start();
			}
		}
	}
}
