// The SQL Server stand-in's engine: one SQLite file per database, stored procedures kept in the table
// __procedures of their database, and an Executor per connection that runs T-SQL batches, procedures and
// sp_executesql statement by statement (variables, IF/WHILE, transactions) and hands each statement to SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
	public class Server
	{
		public readonly string DataDir;
		readonly Dictionary<string, Database> dbs = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

		public Server(string dataDir)
		{
			DataDir = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(DataDir);
			foreach (Type f in typeof(Functions).GetNestedTypes()) SqliteFunction.RegisterFunction(f);
		}

		static string FileName(string name)
		{
			// Only letters, digits, underscore, hyphen, dot and space are accepted in a database
			// name here (error 4060 otherwise), while SQL Server accepts other characters in
			// bracketed names; the file name is lower-cased, so names differing only in case open
			// one database.
			if (!Regex.IsMatch(name, @"^[\w\-. ]{1,128}$") || name.Contains("..")) throw new SqlError(4060, "Cannot open database \"" + name + "\".");
			return name.ToLowerInvariant() + ".sqlite";
		}

		public bool Exists(string name) { return File.Exists(Path.Combine(DataDir, FileName(name))); }

		/// <summary>Names of the databases in the data folder (as their files are named: lower case).</summary>
		public IEnumerable<string> Names()
		{
			return Directory.GetFiles(DataDir, "*.sqlite").Select(f => Path.GetFileNameWithoutExtension(f));
		}

		/// <summary>The database of that name; a new one starts empty.</summary>
		public Database Get(string name)
		{
			lock (dbs)
			{
				Database db;
				if (!dbs.TryGetValue(name, out db)) dbs[name] = db = new Database(name, Path.Combine(DataDir, FileName(name)));
				return db;
			}
		}

		public void Drop(string name)
		{
			lock (dbs)
			{
				string file = Path.Combine(DataDir, FileName(name));
				if (!File.Exists(file)) throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist.");
				dbs.Remove(name);
				foreach (string suffix in new[] { "", "-wal", "-shm" }) File.Delete(file + suffix);
			}
		}
	}

	public class Database
	{
		public readonly string Name, File;
		readonly Dictionary<string, Proc> procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);

		public Database(string name, string file) { Name = name; File = file; }

		/// <summary>After RESTORE: the procedures are read again from the restored file.</summary>
		public void Restored()
		{
			lock (procs) procs.Clear();
		}

		public SqliteConnection Open()
		{
			SqliteConnection c = new SqliteConnection("Data Source=" + File + ";Version=3;Pooling=False;Journal Mode=WAL");
			c.Open();
			using (SqliteCommand cmd = new SqliteCommand("CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT)", c))
				cmd.ExecuteNonQuery();
			return c;
		}

		public Proc GetProc(SqliteConnection c, string name)
		{
			lock (procs)
			{
				Proc p;
				if (procs.TryGetValue(name, out p)) return p;
				using (SqliteCommand cmd = new SqliteCommand("SELECT definition FROM __procedures WHERE name = @n", c))
				{
					cmd.Parameters.Add(new SqliteParameter("@n", name));
					string text = cmd.ExecuteScalar() as string;
					return text == null ? null : procs[name] = Proc.Parse(Lexer.Tokenize(text));
				}
			}
		}

		public void SaveProc(SqliteConnection c, string name, string text)
		{
			lock (procs)
			{
				using (SqliteCommand cmd = new SqliteCommand(text == null ? "DELETE FROM __procedures WHERE name = @n" : "INSERT OR REPLACE INTO __procedures (name, definition) VALUES (@n, @d)", c))
				{
					cmd.Parameters.Add(new SqliteParameter("@n", name));
					cmd.Parameters.Add(new SqliteParameter("@d", text));
					cmd.ExecuteNonQuery();
				}
				procs.Remove(name);
			}
		}
	}

	public class ProcParam
	{
		public string Name;
		public SqlType Type;
		public bool Output, HasDefault;
		public object Default;
	}

	/// <summary>CREATE PROCEDURE name @p type [= default] [OUTPUT], ... AS body</summary>
	public class Proc
	{
		public string Name;
		public List<ProcParam> Params = new List<ProcParam>();
		public List<Node> Body;

		public static Proc Parse(List<Tok> t)
		{
			int i = 0;
			while (i < t.Count && !(t[i].Is("PROC") || t[i].Is("PROCEDURE"))) i++;
			Proc p = new Proc { Name = t[++i].Name };
			for (i++; i + 1 < t.Count && t[i].IsOp("."); i += 2) p.Name = t[i + 1].Name;
			if (i < t.Count && t[i].IsOp("(")) i++;
			while (i < t.Count && t[i].Type == T.Var)
			{
				ProcParam pp = new ProcParam { Name = t[i++].Name };
				if (t[i].Is("AS")) i++;
				int start = i++;
				if (i < t.Count && t[i].IsOp("(")) i = Lexer.Close(t, i) + 1;
				pp.Type = TypeOf(t.GetRange(start, i - start));
				if (t[i].Is("VARYING")) i++;
				if (t[i].IsOp("="))
				{
					i++;
					bool negative = t[i].IsOp("-");
					if (negative) i++;
					pp.HasDefault = true;
					pp.Default = t[i].Is("NULL") ? null : t[i].Type == T.Num ? (object)decimal.Parse((negative ? "-" : "") + t[i].Text, NumberStyles.Float, CultureInfo.InvariantCulture) : t[i].Name;
					i++;
				}
				for (; i < t.Count && (t[i].Is("OUT") || t[i].Is("OUTPUT") || t[i].Is("READONLY")); i++) pp.Output |= !t[i].Is("READONLY");
				p.Params.Add(pp);
				if (t[i].IsOp(",")) i++;
			}
			if (i < t.Count && t[i].IsOp(")")) i++;
			while (i < t.Count && !t[i].Is("AS")) i++;
			if (i >= t.Count) throw new SqlError(156, "Incorrect syntax: AS expected in CREATE PROCEDURE.");
			p.Body = Parser.Parse(t.GetRange(i + 1, t.Count - i - 1));
			return p;
		}

		public static SqlType TypeOf(List<Tok> toks)
		{
			string name = string.Join("", toks.Select(x => x.Type == T.Word ? x.Name : x.Text));
			SqlType type = SqlType.Parse(name);
			if (type == null) throw new SqlError(2715, "Column, parameter, or variable: Cannot find data type " + name + ".");
			return type;
		}
	}

	public class Var
	{
		public string Name;
		public SqlType Type;
		public object Value;
	}

	/// <summary>An argument of a procedure call; output values come back in Value.</summary>
	public class Arg
	{
		public string Name;
		public object Value;
		public SqlType Type;
		public bool Output, Default;
		public string Target;   // EXEC ... @x OUTPUT: the variable that receives the value
	}

	/// <summary>The client sent an attention (cancel) while a request ran.</summary>
	public class AttentionSignal : Exception { }
	class ReturnSignal : Exception { public int Status; public ReturnSignal(int s) { Status = s; } }
	class LoopSignal : Exception { public bool Break; public LoopSignal(bool b) { Break = b; } }

	public partial class Executor : IRewriteContext
	{
		readonly Server server;
		readonly int spid;
		readonly Dictionary<string, SqliteConnection> conns = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
		public string Database { get; private set; }
		public string Login { get; private set; }
		readonly string loginDatabase;
		Dictionary<string, Var> vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
		TokenWriter w;
		int tranCount, nestLevel;
		long tranId, rowCount;
		bool noCount;
		SqlError lastError;
		public Func<bool> Cancelled = () => false;
		static readonly bool Trace = Environment.GetEnvironmentVariable("STANDIN_TRACE") != null;

		public Executor(Server server, int spid, string login, string database)
		{
			this.server = server;
			this.spid = spid;
			Login = login;
			Database = loginDatabase = string.IsNullOrEmpty(database) ? "master" : database;
			server.Get(Database);
			Conn.ToString();
		}

		SqliteConnection Conn
		{
			get
			{
				SqliteConnection c;
				if (!conns.TryGetValue(Database, out c)) conns[Database] = c = server.Get(Database).Open();
				return c;
			}
		}

		#region IRewriteContext
		public SqlType VarType(string name) { Var v; return vars.TryGetValue(name, out v) ? v.Type : null; }
		public string DatabaseFile { get { return server.Get(Database).File; } }
		public IEnumerable<string> Databases { get { return server.Names(); } }

		public object SystemValue(string name)
		{
			switch (name)
			{
				case "@@ROWCOUNT": return rowCount;
				case "@@TRANCOUNT": return tranCount;
				// @@ERROR is always 0 here; SQL Server gives the number of the error raised by the
				// previous statement.
				case "@@ERROR": return 0;
				case "@@SPID": return spid;
				case "@@NESTLEVEL": return nestLevel;
				// Fixed at -1 here, as FETCH is refused; SQL Server reports the outcome of the
				// last FETCH.
				case "@@FETCH_STATUS": return -1;
				// Stays 7 here because SET DATEFIRST and SET LANGUAGE are ignored; in SQL Server
				// those statements change it.
				case "@@DATEFIRST": return 7;
				case "@@MAX_PRECISION": return 38;
				case "@@SERVERNAME": case "@@SERVICENAME": return "STANDIN";
				case "@@LANGUAGE": return "us_english";
				case "@@VERSION": return "Microsoft SQL Server stand-in on SQLite " + Conn.ServerVersion;
				// These return the last error a CATCH took, even after that CATCH block has ended,
				// as lastError is only ever overwritten; SQL Server gives NULL outside a CATCH
				// block.
				case "ERROR_MESSAGE": return lastError == null ? null : lastError.Message;
				case "ERROR_NUMBER": return lastError == null ? (object)null : lastError.Number;
				default: return null;
			}
		}
		#endregion

		#region Entry points (one per request type)
		public void Batch(string sql, TokenWriter writer)
		{
			w = writer;
			vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
			try { RunText(sql); }
			catch (ReturnSignal) { }
		}

		/// <summary>An RPC request: a stored procedure (or sp_executesql) called with typed parameters.</summary>
		public void Rpc(string name, List<Arg> args, TokenWriter writer)
		{
			w = writer;
			int status = CallProcedure(name, args);
			w.ReturnStatus(status);
			for (int i = 0; i < args.Count; i++)
				if (args[i].Output) w.ReturnValue(i, args[i].Name, args[i].Type, args[i].Value);
		}

		public void BeginTran(TokenWriter writer) { w = writer; Begin(); }
		public void CommitTran(TokenWriter writer) { w = writer; Commit(); }
		public void RollbackTran(string savepoint, TokenWriter writer) { w = writer; Rollback(savepoint); }

		/// <summary>sp_reset_connection: back to the login database, open transaction rolled back.</summary>
		public void Reset()
		{
			// Only the transaction, the database and NOCOUNT are reset; SQL Server's
			// sp_reset_connection also restores the other SET options and drops temporary tables.
			if (tranCount > 0) { Exec(Conn, "ROLLBACK"); tranCount = 0; }
			Database = loginDatabase;
			noCount = false;
			foreach (SqliteConnection c in conns.Values) Exec(c, "SELECT 1");
		}

		public void Close()
		{
			ForgetKeys();
			foreach (SqliteConnection c in conns.Values) c.Dispose();
			conns.Clear();
		}
		#endregion

		#region Batches and statements
		void RunText(string sql)
		{
			// The text is split at GO lines here, which SQL Server itself never does, since GO is
			// a client-tool separator that it rejects as a syntax error; all the parts also share
			// the batch's variables.
			foreach (string chunk in Lexer.SplitGo(sql))
			{
				List<Tok> t = Lexer.Tokenize(chunk);
				if (t.Count == 0) continue;
				int k = t[0].Is("CREATE") && t.Count > 2 && t[1].Is("OR") ? 3 : 1;
				if ((t[0].Is("CREATE") || t[0].Is("ALTER")) && k < t.Count && (t[k].Is("PROC") || t[k].Is("PROCEDURE"))) DefineProc(t, chunk);
				else if ((t[0].Is("CREATE") || t[0].Is("ALTER")) && k < t.Count && t[k].Is("VIEW")) DefineView(t, k);
				else Run(Parser.Parse(t));
			}
		}

		void Run(List<Node> nodes) { foreach (Node n in nodes) Run(n); }

		void Run(Node n)
		{
			if (Cancelled()) throw new AttentionSignal();
			if (n is Stmt) Statement(((Stmt)n).T);
			else if (n is Block) Run(((Block)n).Body);
			else if (n is IfNode)
			{
				IfNode i = (IfNode)n;
				if (Condition(i.Cond)) Run(i.Then);
				else if (i.Else != null) Run(i.Else);
			}
			else if (n is WhileNode)
			{
				WhileNode wn = (WhileNode)n;
				for (int guard = 0; Condition(wn.Cond); guard++)
				{
					// The loop is stopped after a million rounds with error 50000; SQL Server puts
					// no limit on WHILE.
					if (guard > 1000000) throw new SqlError(50000, "WHILE loop runs away.");
					try { Run(wn.Body); }
					catch (LoopSignal s) { if (s.Break) break; }
				}
			}
			else if (n is TryNode)
			{
				TryNode tn = (TryNode)n;
				try { Run(tn.Try); }
				catch (SqlError e) { lastError = e; Run(tn.Catch); }
			}
		}

		void Statement(List<Tok> t)
		{
			string k = t[0].U;
			switch (k)
			{
				case "DECLARE": Declare(t); return;
				case "SET": Set(t); return;
				case "SELECT": Select(t); return;
				case "EXEC": case "EXECUTE": ExecStatement(t); return;
				case "RETURN": throw new ReturnSignal(t.Count > 1 ? Convert.ToInt32(Scalar(t.GetRange(1, t.Count - 1)) ?? 0) : 0);
				case "BREAK": case "CONTINUE": throw new LoopSignal(k == "BREAK");
				case "PRINT": w.Message(false, 0, Convert.ToString(SqlType.NVarCharMax.Coerce(Scalar(t.GetRange(1, t.Count - 1)))), null); return;
				case "RAISERROR": RaisError(t); return;
				case "THROW":
					// Outside a CATCH block this rethrows an error caught earlier in the session,
					// where SQL Server refuses a bare THROW with error 10704.
					if (t.Count == 1) throw lastError ?? new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
					List<List<Tok>> a = Lexer.SplitCommas(t, 1, t.Count);
					// The state argument is ignored, and a number below 50000 is accepted, which
					// SQL Server refuses.
					throw new SqlError(Convert.ToInt32(Scalar(a[0])), Convert.ToString(Scalar(a[1])));
				case "USE": UseDatabase(t[1].Name); return;
				case "BEGIN": Begin(); return;
				case "COMMIT": Commit(); return;
				case "ROLLBACK": Rollback(t.Count > 2 ? t[2].Name : null); return;
				case "SAVE": Exec(Conn, "SAVEPOINT " + t[t.Count - 1].Text); return;
				case "CREATE": Create(t); return;
				case "ALTER": AlterTable(t); return;
				case "DROP": Drop(t); return;
				case "TRUNCATE":
					string table = Lexer.Emit(t.GetRange(2, t.Count - 2));
					Generic(Lexer.Tokenize("DELETE FROM " + table));
					Exec(Conn, "DELETE FROM sqlite_sequence WHERE name = '" + t[t.Count - 1].Name.Replace("'", "''") + "'");
					return;
				case "BACKUP": Backup(t); return;
				case "RESTORE": Restore(t); return;
				// WAITFOR returns at once instead of waiting, and DBCC, GRANT, DENY and REVOKE
				// change nothing and raise no error.
				case "WAITFOR": case "DBCC": case "GRANT": case "DENY": case "REVOKE": return;
				case "OPEN": case "CLOSE":
					// OPEN/CLOSE SYMMETRIC KEY (the business layer's personal-data key): Keys.cs
					if (t.Count > 2 && (t[1].Is("SYMMETRIC") || (t[1].Is("ALL") && t[2].Is("SYMMETRIC")))) { SymmetricKey(t); return; }
					throw new SqlError(40000, k + " is not supported by the SQL Server stand-in.");
				case "MERGE": case "FETCH": case "DEALLOCATE":
					throw new SqlError(40000, k + " is not supported by the SQL Server stand-in.");
				default: Generic(t); return;
			}
		}

		void Generic(List<Tok> t)
		{
			int changes;
			ResultSet rs = Query(Rewrite.Tokens(t, this), null, out changes);
			if (rs != null) { Send(rs); return; }
			rowCount = changes;
			int cmd = t[0].Is("INSERT") ? 0xC3 : t[0].Is("DELETE") ? 0xC4 : t[0].Is("UPDATE") ? 0xC5 : 0;
			if (cmd != 0) w.Done(noCount ? 0 : TokenWriter.DoneCount, cmd, changes);
		}

		void Send(ResultSet rs)
		{
			rowCount = rs.Rows.Count;
			w.Result(rs);
			w.Done(noCount ? 0 : TokenWriter.DoneCount, TokenWriter.CmdSelect, rs.Rows.Count);
		}

		bool Condition(List<Tok> cond)
		{
			List<Tok> q = Lexer.Tokenize("SELECT CASE WHEN");
			q.AddRange(cond);
			q.AddRange(Lexer.Tokenize("THEN 1 ELSE 0 END"));
			int changes;
			return Convert.ToInt64(Query(Rewrite.Tokens(q, this), null, out changes).Rows[0][0]) == 1;
		}

		/// <summary>The value of an expression (SELECT expr), as SQLite gives it.</summary>
		object Scalar(List<Tok> expr)
		{
			if (expr.Count == 1 && expr[0].Type == T.Var && !expr[0].Name.StartsWith("@@")) return Get(expr[0].Name).Value;
			List<Tok> q = new List<Tok> { Tok.W("SELECT") };
			q.AddRange(expr);
			int changes;
			ResultSet rs = Query(Rewrite.Tokens(q, this), null, out changes);
			return rs == null || rs.Rows.Count == 0 ? null : rs.Rows[0][0];
		}

		Var Get(string name)
		{
			Var v;
			if (!vars.TryGetValue(name, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
			return v;
		}

		void Declare(List<Tok> t)
		{
			foreach (List<Tok> item in Lexer.SplitCommas(t, 1, t.Count))
			{
				int i = 1;
				if (item.Count > 1 && item[1].Is("AS")) i++;
				if (item.Count <= i || item[i].Is("TABLE") || item[i].Is("CURSOR")) throw new SqlError(40000, "DECLARE of a table or cursor is not supported by the SQL Server stand-in.");
				int eq = item.FindIndex(x => x.IsOp("="));
				Var v = new Var { Name = item[0].Name, Type = Proc.TypeOf(item.GetRange(i, (eq < 0 ? item.Count : eq) - i)) };
				if (eq >= 0) v.Value = v.Type.Coerce(Scalar(item.GetRange(eq + 1, item.Count - eq - 1)));
				vars[v.Name] = v;
			}
		}

		void Set(List<Tok> t)
		{
			if (t.Count > 1 && t[1].Type == T.Var)
			{
				Var v = Get(t[1].Name);
				string op = t[2].Text;
				List<Tok> expr = t.GetRange(3, t.Count - 3);
				if (op != "=")
				{
					List<Tok> e = new List<Tok> { t[1], Tok.O(op.Substring(0, op.Length - 1)), Tok.O("(") };
					e.AddRange(expr);
					e.Add(Tok.O(")"));
					expr = e;
				}
				v.Value = v.Type.Coerce(Scalar(expr));
				return;
			}
			if (t.Count > 2 && t[1].Is("NOCOUNT")) noCount = t[2].Is("ON");
			// Other SET options (ANSI_NULLS, XACT_ABORT, IDENTITY_INSERT, isolation level, ...) do not apply to SQLite.
		}

		/// <summary>SELECT: a result set, or assignments to variables (SELECT @a = x, @b = y FROM ...) from its last row.</summary>
		void Select(List<Tok> t)
		{
			int start = 1;
			if (start < t.Count && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
			if (start < t.Count && t[start].Is("TOP")) start += t[start + 1].IsOp("(") ? Lexer.Close(t, start + 1) - start + 1 : 2;
			int end = start, depth = 0;
			for (; end < t.Count; end++)
			{
				if (t[end].IsOp("(")) depth++;
				else if (t[end].IsOp(")")) depth--;
				else if (depth == 0 && (t[end].Is("FROM") || t[end].Is("WHERE") || t[end].Is("GROUP") || t[end].Is("HAVING") || t[end].Is("ORDER")
					|| t[end].Is("UNION") || t[end].Is("EXCEPT") || t[end].Is("INTERSECT") || t[end].Is("INTO") || t[end].Is("OPTION") || t[end].Is("FOR"))) break;
			}
			List<List<Tok>> items = Lexer.SplitCommas(t, start, end);
			int changes;
			if (items[0].Count > 1 && items[0][0].Type == T.Var && items[0][1].IsOp("="))
			{
				List<Tok> q = t.GetRange(0, start);
				List<string> targets = new List<string>();
				for (int i = 0; i < items.Count; i++)
				{
					if (i > 0) q.Add(Tok.O(","));
					targets.Add(items[i][0].Name);
					q.AddRange(items[i].GetRange(2, items[i].Count - 2));
				}
				q.AddRange(t.GetRange(end, t.Count - end));
				ResultSet rs = Query(Rewrite.Tokens(q, this), null, out changes);
				rowCount = rs.Rows.Count;
				if (rs.Rows.Count > 0)
					for (int i = 0; i < targets.Count; i++) { Var v = Get(targets[i]); v.Value = v.Type.Coerce(rs.Rows[rs.Rows.Count - 1][i]); }
				return;
			}
			ResultSet result = Query(Rewrite.Tokens(t, this), items.Select(Hint).ToList(), out changes);
			if (items.Count == result.Columns.Count)
				for (int i = 0; i < items.Count; i++)
					if (Unnamed(items[i])) result.Columns[i].Name = "";
			Send(result);
		}

		/// <summary>An expression without alias: SQL Server leaves its column unnamed.</summary>
		static bool Unnamed(List<Tok> item)
		{
			if (item.Count > 2 && (item[item.Count - 2].Is("AS") || (item[0].Type == T.Word && item[1].IsOp("=")))) return false;
			if (item.All(x => x.Type == T.Word || x.IsOp(".") || x.IsOp("*"))) return false;
			return !(item.Count > 1 && item[item.Count - 1].Type == T.Word && !item[item.Count - 2].IsOp("."));
		}

		/// <summary>The type of a select-list item that SQLite cannot tell (variables, CAST/CONVERT, some functions).</summary>
		SqlType Hint(List<Tok> item)
		{
			if (item.Count == 0) return null;
			if (item.Count > 2 && item[0].Type == T.Word && item[1].IsOp("=")) item = item.GetRange(2, item.Count - 2);
			else if (item.Count > 2 && item[item.Count - 2].Is("AS")) item = item.GetRange(0, item.Count - 2);
			else if (item.Count > 1 && item[item.Count - 1].Type == T.Word && !item[item.Count - 2].IsOp(".")) item = item.GetRange(0, item.Count - 1);
			if (item.Count == 1 && item[0].Type == T.Var) return item[0].Name.StartsWith("@@") ? null : VarType(item[0].Name);
			string f = item[0].U;
			if (f == null || item.Count < 3 || !item[1].IsOp("(") || Lexer.Close(item, 1) != item.Count - 1) return f == "CURRENT_TIMESTAMP" ? SqlType.DateTime : null;
			switch (f)
			{
				case "CAST": case "TRY_CAST":
					int asAt = item.FindLastIndex(x => x.Is("AS"));
					return asAt < 0 ? null : SqlType.Parse(string.Join("", item.GetRange(asAt + 1, item.Count - asAt - 2).Select(x => x.Type == T.Word ? x.Name : x.Text)));
				case "CONVERT": case "TRY_CONVERT":
					return SqlType.Parse(string.Join("", Lexer.SplitCommas(item, 2, item.Count - 1)[0].Select(x => x.Type == T.Word ? x.Name : x.Text)));
				case "COUNT": case "LEN": case "CHARINDEX": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY": return SqlType.Int;
				case "COUNT_BIG": return SqlType.BigInt;
				case "GETDATE": case "GETUTCDATE": case "SYSDATETIME": case "DATEADD": return SqlType.DateTime;
				case "NEWID": return SqlType.Guid;
				case "SCOPE_IDENTITY": return new SqlType(Kind.Decimal, 17, 38, 0);
				default: return null;
			}
		}

		void RaisError(List<Tok> t)
		{
			int open = t.FindIndex(x => x.IsOp("("));
			List<List<Tok>> a = Lexer.SplitCommas(t, open + 1, Lexer.Close(t, open));
			string msg = Convert.ToString(Scalar(a[0]), CultureInfo.InvariantCulture);
			// Each %s, %d, %i, %u or %x is replaced in turn by its argument's plain text, so width
			// and flags such as %5d are dropped where SQL Server would pad. A message number in
			// place of text is printed as that number, not looked up as SQL Server would.
			for (int i = 3; i < a.Count; i++) msg = new Regex("%[-+ 0#]*\\d*[sdiux]").Replace(msg, Convert.ToString(Scalar(a[i]), CultureInfo.InvariantCulture), 1);
			int severity = Convert.ToInt32(Scalar(a[1]));
			if (severity > 10) throw new SqlError(50000, msg);
			w.Message(false, 50000, msg, null);
		}
		#endregion

		#region SQLite
		static void Exec(SqliteConnection c, string sql)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, c)) cmd.ExecuteNonQuery();
		}

		void ExecSqlite(string sql)
		{
			try { Exec(Conn, sql); }
			catch (SqliteException e) { throw Map(e); }
		}

		static SqlError Map(SqliteException e)
		{
			string msg = e.Message.Split('\n').Last().Trim();
			int number = msg.StartsWith("no such table") ? 208 : msg.StartsWith("no such column") ? 207 : msg.StartsWith("UNIQUE constraint") ? 2627
				: msg.Contains("syntax error") ? 102 : msg.StartsWith("no such function") ? 195 : msg.Contains("already exists") ? 2714 : msg.Contains("NOT NULL") ? 515 : msg.Contains("locked") || msg.Contains("busy") ? 1222 : 50000;
			return new SqlError(number, msg);
		}

		/// <summary>Runs one SQLite statement with the variables it names bound; returns its rows, or null and the changed row count.</summary>
		ResultSet Query(List<Tok> sqlite, List<SqlType> hints, out int changes)
		{
			string sql = Lexer.Emit(sqlite);
			if (Trace) Console.Error.WriteLine("sqlite: " + sql);
			changes = 0;
			using (SqliteCommand cmd = new SqliteCommand(sql, Conn))
			{
				HashSet<string> bound = new HashSet<string>();
				foreach (Tok k in sqlite)
					if (k.Type == T.Var && bound.Add(k.Name)) cmd.Parameters.Add(new SqliteParameter(k.Name, SqlType.ToSqlite(Get(k.Name).Value)));
				try
				{
					using (SqliteDataReader r = cmd.ExecuteReader())
					{
						if (r.FieldCount == 0) { changes = r.RecordsAffected; return null; }
						ResultSet rs = new ResultSet();
						List<object[]> rows = new List<object[]>();
						while (r.Read())
						{
							object[] row = new object[r.FieldCount];
							for (int i = 0; i < row.Length; i++) row[i] = Value(r, i);
							rows.Add(row);
						}
						changes = r.RecordsAffected;
						for (int i = 0; i < r.FieldCount; i++)
						{
							SqlType type = hints != null && hints.Count == r.FieldCount ? hints[i] : null;
							string name = r.GetName(i);
							rs.Columns.Add(new Column(name, type ?? SqlType.Parse(r.GetDataTypeName(i)) ?? Infer(rows, i)));
						}
						foreach (object[] row in rows)
						{
							for (int i = 0; i < row.Length; i++) row[i] = rs.Columns[i].Type.Coerce(row[i]);
							rs.Rows.Add(row);
						}
						return rs;
					}
				}
				catch (SqliteException e) { throw Map(e); }
			}
		}

		static object Value(SqliteDataReader r, int i)
		{
			try { return r.GetValue(i); }
			catch (FormatException) { return r.GetString(i); }
		}

		static readonly Regex DateShape = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d+)?$");

		/// <summary>The type of an expression column, from its values: whole numbers are int (bigint if too big), text shaped like a date is datetime.</summary>
		static SqlType Infer(List<object[]> rows, int i)
		{
			List<object> values = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList();
			if (values.Count == 0) return SqlType.Int;
			if (values.All(v => v is long || v is int))
				return values.All(v => Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue) ? SqlType.Int : SqlType.BigInt;
			if (values.All(v => v is long || v is int || v is double)) return SqlType.Float;
			if (values.All(v => v is byte[])) return SqlType.VarBinaryMax;
			if (values.All(v => v is string && DateShape.IsMatch((string)v))) return SqlType.DateTime;
			return values.Any(v => Convert.ToString(v, CultureInfo.InvariantCulture).Length > 4000) ? SqlType.NVarCharMax : SqlType.NVarChar;
		}
		#endregion

		#region Procedures
		void ExecStatement(List<Tok> t)
		{
			int i = 1;
			string retVar = null;
			if (t.Count > 3 && t[1].Type == T.Var && t[2].IsOp("=")) { retVar = t[1].Name; i = 3; }
			if (t[i].IsOp("("))
			{
				string sql = Convert.ToString(Scalar(t.GetRange(i + 1, Lexer.Close(t, i) - i - 1)));
				Dictionary<string, Var> saved = vars;
				vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
				try { RunText(sql); }
				catch (ReturnSignal) { }
				finally { vars = saved; }
				return;
			}
			string name = t[i++].Name;
			for (; i + 1 < t.Count && t[i].IsOp("."); i += 2) name = t[i + 1].Name;
			List<Arg> args = new List<Arg>();
			if (i < t.Count)
				foreach (List<Tok> a in Lexer.SplitCommas(t, i, t.Count))
				{
					Arg arg = new Arg();
					List<Tok> v = a;
					if (v.Count > 2 && v[0].Type == T.Var && v[1].IsOp("=")) { arg.Name = v[0].Name; v = v.GetRange(2, v.Count - 2); }
					if (v.Count > 1 && (v[v.Count - 1].Is("OUTPUT") || v[v.Count - 1].Is("OUT"))) { arg.Output = true; v = v.GetRange(0, v.Count - 1); }
					if (v.Count == 1 && v[0].Is("DEFAULT")) arg.Default = true;
					else arg.Value = Scalar(v);
					if (arg.Output && v.Count == 1 && v[0].Type == T.Var) { arg.Target = v[0].Name; arg.Type = Get(arg.Target).Type; }
					args.Add(arg);
				}
			int status = CallProcedure(name, args);
			foreach (Arg a in args.Where(x => x.Target != null)) { Var v = Get(a.Target); v.Value = v.Type.Coerce(a.Value); }
			if (retVar != null) Get(retVar).Value = (long)status;
		}

		int CallProcedure(string name, List<Arg> args)
		{
			// Only the last part of a dotted name is kept, so db.schema.proc runs the procedure of
			// the current database, not of the named one as SQL Server would.
			name = name.Split('.').Last().Trim('[', ']', '"');
			switch (name.ToLowerInvariant())
			{
				case "sp_executesql": return ExecuteSql(args);
				case "sp_procedure_params_100_managed": case "sp_procedure_params_managed": case "sp_procedure_params_rowset": return ProcParams(args);
				case "sp_reset_connection": Reset(); return 0;
				// Any object name argument is ignored and the whole database is reported;
				// index_size and unused are always 0 KB.
				case "sp_spaceused": return SpaceUsed();
			}
			Proc p = server.Get(Database).GetProc(Conn, name);
			if (p == null) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
			Dictionary<string, Var> scope = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
			Dictionary<ProcParam, Arg> given = new Dictionary<ProcParam, Arg>();
			int position = 0;
			foreach (Arg a in args)
			{
				ProcParam pp = a.Name == null ? (position < p.Params.Count ? p.Params[position++] : null) : p.Params.FirstOrDefault(x => x.Name.Equals(a.Name.TrimEnd(), StringComparison.OrdinalIgnoreCase));   // SQL Server ignores a name's trailing spaces
				if (pp == null) throw new SqlError(8144, a.Name == null ? "Procedure or function " + p.Name + " has too many arguments specified." : a.Name + " is not a parameter for procedure " + p.Name + ".");
				given[pp] = a;
			}
			foreach (ProcParam pp in p.Params)
			{
				Arg a;
				Var v = new Var { Name = pp.Name, Type = pp.Type };
				if (given.TryGetValue(pp, out a) && !a.Default) v.Value = pp.Type.Coerce(a.Value);
				else if (pp.HasDefault) v.Value = pp.Type.Coerce(pp.Default);
				else if (!pp.Output) throw new SqlError(201, "Procedure or function '" + p.Name + "' expects parameter '" + pp.Name + "', which was not supplied.");
				scope[pp.Name] = v;
			}
			int status = RunScoped(scope, () => Run(p.Body));
			foreach (KeyValuePair<ProcParam, Arg> g in given)
				if (g.Key.Output && g.Value.Output) g.Value.Value = scope[g.Key.Name].Value;
			return status;
		}

		/// <summary>Runs a procedure body or sp_executesql statement in its own variable scope; returns its RETURN status.</summary>
		int RunScoped(Dictionary<string, Var> scope, Action body)
		{
			Dictionary<string, Var> saved = vars;
			bool savedNoCount = noCount;
			vars = scope;
			w.ProcDepth++;
			nestLevel++;
			if (nestLevel > 32) throw new SqlError(217, "Maximum stored procedure nesting level exceeded (limit 32).");
			try { body(); return 0; }
			catch (ReturnSignal r) { return r.Status; }
			finally { vars = saved; noCount = savedNoCount; w.ProcDepth--; nestLevel--; }
		}

		/// <summary>sp_executesql @stmt, N'@p1 int, @p2 nvarchar(50) OUTPUT', @p1 = ..., @p2 = ...</summary>
		int ExecuteSql(List<Arg> args)
		{
			if (args.Count == 0) throw new SqlError(201, "Procedure expects parameter '@statement', which was not supplied.");
			string stmt = Convert.ToString(args[0].Value);
			Dictionary<string, Var> scope = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
			List<Var> declared = new List<Var>();
			if (args.Count > 1 && args[1].Value != null)
			{
				List<Tok> decl = Lexer.Tokenize(Convert.ToString(args[1].Value));
				foreach (List<Tok> d in Lexer.SplitCommas(decl, 0, decl.Count).Where(d => d.Count > 1))
				{
					int end = d.Count;
					while (end > 2 && (d[end - 1].Is("OUTPUT") || d[end - 1].Is("OUT") || d[end - 1].Is("READONLY"))) end--;
					Var v = new Var { Name = d[0].Name, Type = Proc.TypeOf(d.GetRange(1, end - 1)) };
					declared.Add(v);
					scope[v.Name] = v;
				}
			}
			int position = 0;
			foreach (Arg a in args.Skip(2))
			{
				Var v = a.Name == null ? (position < declared.Count ? declared[position++] : null) : scope.ContainsKey(a.Name) ? scope[a.Name] : null;
				if (v == null) throw new SqlError(8178, "The parameterized query expects a parameter that was not supplied or does not exist: " + a.Name);
				v.Value = v.Type.Coerce(a.Value);
			}
			int status = RunScoped(scope, () => RunText(stmt));
			// Only arguments given by name get output values back; SQL Server also returns them
			// for positional OUTPUT arguments.
			foreach (Arg a in args.Skip(2).Where(x => x.Output && x.Name != null && scope.ContainsKey(x.Name))) a.Value = scope[a.Name].Value;
			return status;
		}

		/// <summary>What SqlCommandBuilder.DeriveParameters asks for: one row per parameter, the return value first.</summary>
		int ProcParams(List<Arg> args)
		{
			Arg nameArg = args.FirstOrDefault(a => a.Name == null || a.Name.Equals("@procedure_name", StringComparison.OrdinalIgnoreCase));
			Proc p = nameArg == null ? null : server.Get(Database).GetProc(Conn, Convert.ToString(nameArg.Value));
			ResultSet rs = new ResultSet();
			foreach (string c in new[] { "PARAMETER_NAME", "PARAMETER_TYPE", "MANAGED_DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE",
				"TYPE_CATALOG_NAME", "TYPE_SCHEMA_NAME", "TYPE_NAME", "XML_CATALOGNAME", "XML_SCHEMANAME", "XML_SCHEMACOLLECTIONNAME", "SS_DATETIME_PRECISION" })
				rs.Columns.Add(new Column(c, c == "PARAMETER_TYPE" || c == "MANAGED_DATA_TYPE" || c.StartsWith("NUMERIC") ? SqlType.SmallInt
					: c == "CHARACTER_MAXIMUM_LENGTH" || c == "SS_DATETIME_PRECISION" ? SqlType.Int : new SqlType(Kind.String, 128)));
			if (p != null)
			{
				rs.Rows.Add(new object[] { "@RETURN_VALUE", 4L, 8L, null, 10L, 0L, null, null, "int", null, null, null, null });
				foreach (ProcParam pp in p.Params)
				{
					SqlType t = pp.Type;
					object length = t.Kind == Kind.String || t.Kind == Kind.Binary ? (object)(long)Math.Max(t.Size, 0) : null;
					rs.Rows.Add(new object[] { pp.Name, pp.Output ? 2L : 1L, (long)t.SqlDbTypeCode, length, (long)t.Precision, (long)t.Scale, null, null, t.ToString(), null, null, null, null });
				}
			}
			w.ProcDepth++;
			try { Send(rs); }
			finally { w.ProcDepth--; }
			return 0;
		}

		/// <summary>sp_spaceused (whole database): its two result sets, the sizes taken from the SQLite file's pages.</summary>
		int SpaceUsed()
		{
			Func<string, long> pragma = name => { using (SqliteCommand c = new SqliteCommand("PRAGMA " + name, Conn)) return Convert.ToInt64(c.ExecuteScalar()); };
			long pageSize = pragma("page_size"), pages = pragma("page_count"), free = pragma("freelist_count");
			SqlType size = new SqlType(Kind.String, 18);
			ResultSet database = new ResultSet();
			database.Columns.Add(new Column("database_name", new SqlType(Kind.String, 128)));
			database.Columns.Add(new Column("database_size", size));
			database.Columns.Add(new Column("unallocated space", size));
			database.Rows.Add(new object[] { Database, (pages * pageSize / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture) + " MB",
				(free * pageSize / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture) + " MB" });
			ResultSet usage = new ResultSet();
			foreach (string c in new[] { "reserved", "data", "index_size", "unused" }) usage.Columns.Add(new Column(c, size));
			long used = (pages - free) * pageSize / 1024;
			usage.Rows.Add(new object[] { used + " KB", used + " KB", "0 KB", "0 KB" });
			w.ProcDepth++;
			try { Send(database); Send(usage); }
			finally { w.ProcDepth--; }
			return 0;
		}

		void DefineProc(List<Tok> t, string text)
		{
			Proc p = Proc.Parse(t);
			bool exists = server.Get(Database).GetProc(Conn, p.Name) != null;
			if (t[0].Is("CREATE") && !t[1].Is("OR") && exists) throw new SqlError(2714, "There is already an object named '" + p.Name + "' in the database.");
			if (t[0].Is("ALTER") && !exists) throw new SqlError(208, "Invalid object name '" + p.Name + "'.");
			server.Get(Database).SaveProc(Conn, p.Name, text.Trim());
		}
		#endregion

		#region DDL
		void DefineView(List<Tok> t, int k)
		{
			List<Tok> rest = Rewrite.Clean(t.GetRange(k, t.Count - k));
			rest.RemoveAll(x => x.Is("SCHEMABINDING"));
			List<Tok> sqlite = Rewrite.Tokens(rest, this);
			if (t[0].Is("ALTER") || t[1].Is("OR")) ExecSqlite("DROP VIEW IF EXISTS " + sqlite[1].Text);
			ExecSqlite("CREATE " + Lexer.Emit(sqlite));
		}

		void Create(List<Tok> t)
		{
			int k = 1;
			while (k < t.Count && (t[k].Is("UNIQUE") || t[k].Is("CLUSTERED") || t[k].Is("NONCLUSTERED"))) k++;
			switch (t[k].U)
			{
				case "TABLE": foreach (string s in Rewrite.CreateTable(t, this)) ExecSqlite(s); return;
				case "INDEX": ExecSqlite(Lexer.Emit(Rewrite.Tokens(Rewrite.Clean(t), this))); return;
				case "DATABASE":
					if (server.Exists(t[2].Name)) throw new SqlError(1801, "Database '" + t[2].Name + "' already exists.");
					server.Get(t[2].Name).Open().Dispose();
					return;
				case "CERTIFICATE": CreateCertificate(t); return;
				case "SYMMETRIC": CreateSymmetricKey(t); return;
				case "PROC": case "PROCEDURE": case "VIEW":
					throw new SqlError(111, "'CREATE " + t[k].U + "' must be the first statement in a query batch.");
				default: throw new SqlError(40000, "CREATE " + t[k].U + " is not supported by the SQL Server stand-in.");
			}
		}

		void AlterTable(List<Tok> t)
		{
			if (t[1].Is("DATABASE")) return;   // SET options, single/multi user: nothing the stand-in keeps
			if (!t[1].Is("TABLE")) throw new SqlError(40000, "ALTER " + t[1].Text + " is not supported by the SQL Server stand-in.");
			List<Tok> head = Rewrite.Tokens(t.GetRange(0, 3), this);
			int add = t.FindIndex(x => x.Is("ADD"));
			if (add > 0 && add + 1 < t.Count && !(t[add + 1].Is("CONSTRAINT") || t[add + 1].Is("PRIMARY") || t[add + 1].Is("UNIQUE") || t[add + 1].Is("FOREIGN") || t[add + 1].Is("CHECK") || t[add + 1].Is("DEFAULT")))
			{
				foreach (List<Tok> def in Lexer.SplitCommas(t, add + 1, t.Count))
				{
					// NOT is dropped from NOT NULL when there is no DEFAULT, so the new column
					// accepts NULL, while SQL Server keeps it NOT NULL.
					if (!def.Any(x => x.Is("DEFAULT"))) { int nn = def.FindIndex(x => x.Is("NOT")); if (nn > 0 && nn + 1 < def.Count && def[nn + 1].Is("NULL")) def.RemoveAt(nn); }
					ExecSqlite(Lexer.Emit(head) + " ADD COLUMN " + Rewrite.ColumnDef(def, this));
				}
				return;
			}
			if (t.Count > 4 && t[3].Is("DROP") && t[4].Is("COLUMN")) ExecSqlite(Lexer.Emit(Rewrite.Tokens(t, this)));
			// Constraints, ALTER COLUMN and CHECK/NOCHECK change nothing the stand-in keeps.
		}

		void Drop(List<Tok> t)
		{
			bool ifExists = t.Count > 3 && t[2].Is("IF") && t[3].Is("EXISTS");
			string name = t[t.Count - 1].Name;
			switch (t[1].U)
			{
				case "PROC": case "PROCEDURE":
					if (server.Get(Database).GetProc(Conn, name) == null)
					{
						if (ifExists) return;
						throw new SqlError(3701, "Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.");
					}
					server.Get(Database).SaveProc(Conn, name, null);
					return;
				case "DATABASE":
					if (ifExists && !server.Exists(name)) return;
					if (name.Equals(Database, StringComparison.OrdinalIgnoreCase)) throw new SqlError(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
					SqliteConnection c;
					if (conns.TryGetValue(name, out c)) { c.Dispose(); conns.Remove(name); }
					server.Drop(name);
					return;
				case "INDEX":
					int on = t.FindIndex(x => x.Is("ON"));
					ExecSqlite("DROP INDEX " + (ifExists ? "IF EXISTS " : "") + (on > 0 ? t[on - 1].Text : t[t.Count - 1].Text));
					return;
				default: ExecSqlite(Lexer.Emit(Rewrite.Tokens(t, this))); return;
			}
		}

		void UseDatabase(string name)
		{
			string old = Database;
			server.Get(name);
			Database = name;
			Conn.ToString();
			w.EnvChange(1, name, old);
		}
		#endregion

		#region Transactions
		void Begin()
		{
			if (tranCount++ > 0) return;
			ExecSqlite("BEGIN");
			tranId++;
			w.EnvChangeBytes(8, BitConverter.GetBytes(tranId), new byte[0]);
		}

		void Commit()
		{
			if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			if (--tranCount > 0) return;
			ExecSqlite("COMMIT");
			w.EnvChangeBytes(9, new byte[0], BitConverter.GetBytes(tranId));
		}

		void Rollback(string savepoint)
		{
			if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			if (!string.IsNullOrEmpty(savepoint) && !savepoint.Equals("TRAN", StringComparison.OrdinalIgnoreCase) && !savepoint.Equals("TRANSACTION", StringComparison.OrdinalIgnoreCase))
			{
				try { Exec(Conn, "ROLLBACK TO \"" + savepoint + "\""); return; }
				catch (SqliteException) { }   // not a savepoint: the transaction's own name
			}
			tranCount = 0;
			ExecSqlite("ROLLBACK");
			w.EnvChangeBytes(10, new byte[0], BitConverter.GetBytes(tranId));
		}
		#endregion
	}

	/// <summary>T-SQL functions SQLite lacks, registered for every connection.</summary>
	public static partial class Functions
	{
		static DateTime? Date(object v)
		{
			if (v == null || v is DBNull) return null;
			return v is DateTime ? (DateTime)v : SqlType.ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture));
		}

		static string Text(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); }

		static string Part(object p)
		{
			switch (Convert.ToString(p).ToUpperInvariant())
			{
				case "YY": case "YYYY": return "YEAR";
				case "QQ": case "Q": return "QUARTER";
				case "MM": case "M": return "MONTH";
				case "DY": case "Y": return "DAYOFYEAR";
				case "DD": case "D": return "DAY";
				case "WK": case "WW": return "WEEK";
				case "DW": case "W": return "WEEKDAY";
				case "HH": return "HOUR";
				case "MI": case "N": return "MINUTE";
				case "SS": case "S": return "SECOND";
				case "MS": return "MILLISECOND";
				default: return Convert.ToString(p).ToUpperInvariant();
			}
		}

		[SqliteFunction(Name = "T_DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
		public class DateAdd : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				DateTime? d = Date(a[2]);
				if (d == null || a[1] is DBNull) return null;
				int n = Convert.ToInt32(a[1]);
				switch (Part(a[0]))
				{
					case "YEAR": return Text(d.Value.AddYears(n));
					case "QUARTER": return Text(d.Value.AddMonths(3 * n));
					case "MONTH": return Text(d.Value.AddMonths(n));
					case "WEEK": return Text(d.Value.AddDays(7 * n));
					case "HOUR": return Text(d.Value.AddHours(n));
					case "MINUTE": return Text(d.Value.AddMinutes(n));
					case "SECOND": return Text(d.Value.AddSeconds(n));
					case "MILLISECOND": return Text(d.Value.AddMilliseconds(n));
					// Day of year, weekday and any unknown part name all add days; SQL Server
					// refuses an unknown part.
					default: return Text(d.Value.AddDays(n));
				}
			}
		}

		[SqliteFunction(Name = "T_DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
		public class DateDiff : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				DateTime? x = Date(a[1]), y = Date(a[2]);
				if (x == null || y == null) return null;
				DateTime s = x.Value, e = y.Value;
				switch (Part(a[0]))
				{
					case "YEAR": return (long)(e.Year - s.Year);
					case "QUARTER": return (long)((e.Year - s.Year) * 4 + (e.Month - 1) / 3 - (s.Month - 1) / 3);
					case "MONTH": return (long)((e.Year - s.Year) * 12 + e.Month - s.Month);
					case "WEEK": return (long)((e.Date.AddDays(-(int)e.DayOfWeek) - s.Date.AddDays(-(int)s.DayOfWeek)).Days / 7);
					case "HOUR": return (long)Math.Floor((e - s.Date).TotalHours) - (long)Math.Floor((s - s.Date).TotalHours);
					case "MINUTE": return (long)((e.Ticks / TimeSpan.TicksPerMinute) - (s.Ticks / TimeSpan.TicksPerMinute));
					case "SECOND": return (long)((e.Ticks / TimeSpan.TicksPerSecond) - (s.Ticks / TimeSpan.TicksPerSecond));
					case "MILLISECOND": return (long)(e - s).TotalMilliseconds;
					// Day-of-year, weekday and unknown part names all count days; SQL Server
					// refuses an unknown part.
					default: return (long)(e.Date - s.Date).Days;
				}
			}
		}

		[SqliteFunction(Name = "T_DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class DatePart : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				DateTime? x = Date(a[1]);
				if (x == null) return null;
				DateTime d = x.Value;
				switch (Part(a[0]))
				{
					case "YEAR": return (long)d.Year;
					case "QUARTER": return (long)((d.Month - 1) / 3 + 1);
					case "MONTH": return (long)d.Month;
					case "DAYOFYEAR": return (long)d.DayOfYear;
					case "WEEK": return (long)CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
					case "WEEKDAY": return (long)d.DayOfWeek + 1;
					case "HOUR": return (long)d.Hour;
					case "MINUTE": return (long)d.Minute;
					case "SECOND": return (long)d.Second;
					case "MILLISECOND": return (long)d.Millisecond;
					default: return (long)d.Day;
				}
			}
		}

		[SqliteFunction(Name = "T_DATETIME", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class ToDateTime : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				DateTime? d = a[0] is long || a[0] is double ? new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(a[0])) : Date(a[0]);
				if (d == null) return null;
				return Convert.ToInt64(a[1]) == 1 ? d.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Text(d.Value);
			}
		}

		[SqliteFunction(Name = "T_OBJNAME", Arguments = 1, FuncType = FunctionType.Scalar)]
		public class ObjName : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				string s = Convert.ToString(a[0]);
				return s.Split('.').Last().Trim('[', ']', '"', ' ');
			}
		}

		[SqliteFunction(Name = "T_RIGHT", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class Right : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (a[0] is DBNull || a[1] is DBNull) return null;
				string s = Convert.ToString(a[0], CultureInfo.InvariantCulture);
				int n = Math.Max(0, Math.Min(s.Length, Convert.ToInt32(a[1])));
				// A negative length gives an empty string here; SQL Server's RIGHT raises an
				// error.
				return s.Substring(s.Length - n);
			}
		}

		[SqliteFunction(Name = "T_CHARINDEX", Arguments = 3, FuncType = FunctionType.Scalar)]
		public class CharIndex : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (a[0] is DBNull || a[1] is DBNull) return null;
				string s = Convert.ToString(a[1], CultureInfo.InvariantCulture);
				int start = Math.Max(1, Convert.ToInt32(a[2])) - 1;
				// Matching always ignores case here, where SQL Server follows the collation.
				return start >= s.Length ? 0L : (long)(s.IndexOf(Convert.ToString(a[0], CultureInfo.InvariantCulture), start, StringComparison.OrdinalIgnoreCase) + 1);
			}
		}

		[SqliteFunction(Name = "T_REPLICATE", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class Replicate : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (a[0] is DBNull || a[1] is DBNull) return null;
				// A negative count gives an empty string here; SQL Server returns NULL.
				return string.Concat(Enumerable.Repeat(Convert.ToString(a[0], CultureInfo.InvariantCulture), Math.Max(0, Convert.ToInt32(a[1]))));
			}
		}

		/// <summary>QUOTENAME(s, q): s between the quote character ([, ' or "), its closing one doubled.</summary>
		[SqliteFunction(Name = "T_QUOTENAME", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class QuoteName : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (a[0] is DBNull || a[1] is DBNull) return null;
				// Any character other than [ is used as both opening and closing quote, and no
				// length limit applies; SQL Server returns NULL for unsupported quote characters
				// and for input over 128 characters.
				string q = Convert.ToString(a[1], CultureInfo.InvariantCulture), close = q == "[" ? "]" : q;
				return q + Convert.ToString(a[0], CultureInfo.InvariantCulture).Replace(close, close + close) + close;
			}
		}

		[SqliteFunction(Name = "T_ISNUMERIC", Arguments = 1, FuncType = FunctionType.Scalar)]
		public class IsNumeric : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				double d;
				// Money-style text such as '$5' or '1,000' gives 0 here, though SQL Server's
				// ISNUMERIC gives 1 for it.
				return a[0] is long || a[0] is double || double.TryParse(Convert.ToString(a[0], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? 1L : 0L;
			}
		}
	}
}
