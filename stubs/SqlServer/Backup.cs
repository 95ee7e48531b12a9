// BACKUP DATABASE and RESTORE of the SQL Server stand-in: a backup file is a copy of the database's SQLite file, made
// (and put back) by SQLite's online backup API, so it is consistent while other sessions use the database. STATS = n
// reports "n percent processed." messages as SQL Server does; RESTORE FILELISTONLY lists the one data file of a backup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs.SqlServer
{
	public partial class Executor
	{
		/// <summary>BACKUP DATABASE name TO DISK = 'file' [WITH ..., STATS [= n], ...]</summary>
		void Backup(List<Tok> t)
		{
			if (!t[1].Is("DATABASE")) throw new SqlError(40000, "BACKUP " + t[1].Text + " is not supported by the SQL Server stand-in.");
			string name = DatabaseName(t[2]);
			if (!server.Exists(name)) throw new SqlError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
			string file = DiskFile(t);
			int pages = SqliteBackup.Copy(server.Get(name).File, file, Stats(t), p => w.Message(false, 3211, p + " percent processed.", null));
			w.Message(false, 3014, "BACKUP DATABASE successfully processed " + pages + " pages.", null);
		}

		/// <summary>RESTORE DATABASE name FROM DISK = 'file' [WITH ...] and RESTORE FILELISTONLY FROM DISK = 'file'.</summary>
		void Restore(List<Tok> t)
		{
			string file = DiskFile(t);
			if (!SqliteBackup.IsDatabase(file))
				throw new SqlError(3241, "The media family on device '" + file + "' is incorrectly formed. SQL Server cannot process this media family.");
			if (t[1].Is("FILELISTONLY"))
			{
				ResultSet files = new ResultSet();
				files.Columns.Add(new Column("LogicalName", new SqlType(Kind.String, 128)));
				files.Columns.Add(new Column("PhysicalName", new SqlType(Kind.String, 260)));
				files.Columns.Add(new Column("Type", new SqlType(Kind.String, 1)));
				files.Columns.Add(new Column("FileId", SqlType.BigInt));
				files.Rows.Add(new object[] { Path.GetFileNameWithoutExtension(file), file, "D", 1L });
				Send(files);
				return;
			}
			if (!t[1].Is("DATABASE")) throw new SqlError(40000, "RESTORE " + t[1].Text + " is not supported by the SQL Server stand-in.");
			// MOVE ... TO places SQL Server's files; the stand-in keeps each database as <name>.sqlite in its data folder
			Database db = server.Get(DatabaseName(t[2]));
			int pages = SqliteBackup.Copy(file, db.File, Stats(t), p => w.Message(false, 3211, p + " percent processed.", null));
			db.Restored();
			w.Message(false, 3014, "RESTORE DATABASE successfully processed " + pages + " pages.", null);
		}

		string DatabaseName(Tok name)
		{
			return name.Type == T.Var ? Convert.ToString(Get(name.Name).Value) : name.Name;
		}

		/// <summary>The file of TO DISK = / FROM DISK =; a relative one lies in the data folder, as SQL Server's lie in its backup folder.</summary>
		string DiskFile(List<Tok> t)
		{
			int disk = t.FindIndex(x => x.Is("DISK"));
			if (disk < 0 || disk + 2 >= t.Count || !t[disk + 1].IsOp("=")) throw new SqlError(102, "Incorrect syntax: DISK = '<file>' expected.");
			int end = t.FindIndex(disk + 2, x => x.Is("WITH") || x.IsOp(","));
			string file = Convert.ToString(Scalar(t.GetRange(disk + 2, (end < 0 ? t.Count : end) - disk - 2)));
			return Path.Combine(server.DataDir, file);
		}

		/// <summary>STATS = n of the WITH options (STATS alone is every 10 percent); 0 without STATS.</summary>
		static int Stats(List<Tok> t)
		{
			int with = t.FindIndex(x => x.Is("WITH"));
			int stats = with < 0 ? -1 : t.FindIndex(with, x => x.Is("STATS"));
			if (stats < 0) return 0;
			return stats + 2 < t.Count && t[stats + 1].IsOp("=") ? int.Parse(t[stats + 2].Text) : 10;
		}
	}

	/// <summary>SQLite's online backup API (sqlite3_backup_*) on Debian's libsqlite3, which Mono.Data.Sqlite does not expose.</summary>
	static class SqliteBackup
	{
		const int SQLITE_OK = 0, SQLITE_BUSY = 5, SQLITE_LOCKED = 6, SQLITE_DONE = 101;
		const int OPEN_READONLY = 0x01, OPEN_READWRITE = 0x02, OPEN_CREATE = 0x04;

		[DllImport("sqlite3")] static extern int sqlite3_open_v2(byte[] filename, out IntPtr db, int flags, IntPtr vfs);
		[DllImport("sqlite3")] static extern int sqlite3_close(IntPtr db);
		[DllImport("sqlite3")] static extern IntPtr sqlite3_errmsg(IntPtr db);
		[DllImport("sqlite3")] static extern int sqlite3_exec(IntPtr db, byte[] sql, IntPtr callback, IntPtr arg, IntPtr errmsg);
		[DllImport("sqlite3")] static extern IntPtr sqlite3_backup_init(IntPtr dest, byte[] destName, IntPtr source, byte[] sourceName);
		[DllImport("sqlite3")] static extern int sqlite3_backup_step(IntPtr backup, int pages);
		[DllImport("sqlite3")] static extern int sqlite3_backup_remaining(IntPtr backup);
		[DllImport("sqlite3")] static extern int sqlite3_backup_pagecount(IntPtr backup);
		[DllImport("sqlite3")] static extern int sqlite3_backup_finish(IntPtr backup);

		static byte[] Utf8(string s) { return System.Text.Encoding.UTF8.GetBytes(s + "\0"); }

		static IntPtr Open(string file, int flags)
		{
			IntPtr db;
			int rc = sqlite3_open_v2(Utf8(file), out db, flags, IntPtr.Zero);
			if (rc != SQLITE_OK)
			{
				string message = db == IntPtr.Zero ? "error " + rc : Marshal.PtrToStringAnsi(sqlite3_errmsg(db));
				sqlite3_close(db);
				throw new SqlError(3201, "Cannot open backup device '" + file + "': " + message);
			}
			return db;
		}

		/// <summary>Whether the file is a SQLite database (a backup of the stand-in).</summary>
		public static bool IsDatabase(string file)
		{
			if (!File.Exists(file)) throw new SqlError(3201, "Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
			IntPtr db = Open(file, OPEN_READONLY);
			try { return sqlite3_exec(db, Utf8("SELECT count(*) FROM sqlite_master"), IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == SQLITE_OK; }
			finally { sqlite3_close(db); }
		}

		/// <summary>Copies the database in from over the one in to (created if missing); reports every stats percent; returns the page count.</summary>
		public static int Copy(string from, string to, int stats, Action<int> progress)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			IntPtr source = Open(from, OPEN_READONLY), dest = IntPtr.Zero;
			try
			{
				dest = Open(to, OPEN_READWRITE | OPEN_CREATE);
				IntPtr backup = sqlite3_backup_init(dest, Utf8("main"), source, Utf8("main"));
				if (backup == IntPtr.Zero) throw new SqlError(3013, "BACKUP/RESTORE is terminating abnormally: " + Marshal.PtrToStringAnsi(sqlite3_errmsg(dest)));
				int rc, reported = 0, total = 0;
				do
				{
					rc = sqlite3_backup_step(backup, 64);
					total = sqlite3_backup_pagecount(backup);
					int percent = total == 0 ? 100 : (int)((total - sqlite3_backup_remaining(backup)) * 100L / total);
					for (; stats > 0 && reported + stats <= percent; reported += stats) progress(reported + stats);
					if (rc == SQLITE_BUSY || rc == SQLITE_LOCKED) Thread.Sleep(20);
				} while (rc == SQLITE_OK || rc == SQLITE_BUSY || rc == SQLITE_LOCKED);
				rc = sqlite3_backup_finish(backup);
				if (rc != SQLITE_OK) throw new SqlError(3013, "BACKUP/RESTORE is terminating abnormally: " + Marshal.PtrToStringAnsi(sqlite3_errmsg(dest)));
				return total;
			}
			finally
			{
				if (dest != IntPtr.Zero) sqlite3_close(dest);
				sqlite3_close(source);
			}
		}
	}
}
