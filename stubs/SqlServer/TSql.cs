// T-SQL side of the SQL Server stand-in: tokenizer, statement parser (batches, IF/ELSE, WHILE, BEGIN..END,
// TRY/CATCH) and the rewrite of the T-SQL dialect into SQL that SQLite runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.SqlServer
{
	public enum T { Word, Var, Str, Num, Op }

	public class Tok
	{
		public T Type;
		public string Text;      // as emitted to SQLite
		public string Name;      // words: without brackets/quotes; strings: the value; vars: with @
		public bool Quoted;
		public string U { get { return Type == T.Word && !Quoted || Type == T.Var ? Name.ToUpperInvariant() : null; } }
		public Tok(T type, string text, string name = null, bool quoted = false) { Type = type; Text = text; Name = name ?? text; Quoted = quoted; }
		public static Tok W(string s) { return new Tok(T.Word, s); }
		public static Tok O(string s) { return new Tok(T.Op, s); }
		public static Tok S(string s) { return new Tok(T.Str, "'" + s.Replace("'", "''") + "'", s); }
		public bool Is(string word) { return U == word; }
		public bool IsOp(string op) { return Type == T.Op && Text == op; }
		public override string ToString() { return Text; }
	}

	public static class Lexer
	{
		public static List<Tok> Tokenize(string sql)
		{
			List<Tok> list = new List<Tok>();
			int i = 0, n = sql.Length;
			while (i < n)
			{
				char c = sql[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
				if (c == '/' && i + 1 < n && sql[i + 1] == '*')
				{
					int depth = 0;
					do
					{
						if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
						else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; }
						else i++;
					} while (depth > 0 && i < n);
					continue;
				}
				// The N prefix is dropped, so N'..' gives the same string token as '..'. SQL
				// Server types the first as nvarchar and the second as varchar.
				if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
				if (c == '\'' || c == '[' || c == '"')
				{
					char close = c == '[' ? ']' : c;
					StringBuilder sb = new StringBuilder();
					int j = i + 1;
					for (; j < n; j++)
					{
						if (sql[j] == close) { if (j + 1 < n && sql[j + 1] == close) { sb.Append(close); j++; } else break; }
						else sb.Append(sql[j]);
					}
					if (j >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
					i = j + 1;
					// Double-quoted text always becomes an identifier in this stub, whatever SET
					// QUOTED_IDENTIFIER says. SQL Server reads it as a string literal when that
					// option is OFF.
					if (c == '\'') list.Add(Tok.S(sb.ToString()));
					else list.Add(new Tok(T.Word, "\"" + sb.ToString().Replace("\"", "\"\"") + "\"", sb.ToString(), true));
					continue;
				}
				if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
				{
					int j = i + 2;
					while (j < n && Uri.IsHexDigit(sql[j])) j++;
					string hex = sql.Substring(i + 2, j - i - 2);
					list.Add(new Tok(T.Num, "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'"));
					i = j;
					continue;
				}
				if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
				{
					int j = i;
					while (j < n && (char.IsDigit(sql[j]) || sql[j] == '.')) j++;
					if (j < n && (sql[j] == 'e' || sql[j] == 'E') && j + 1 < n && (char.IsDigit(sql[j + 1]) || ((sql[j + 1] == '-' || sql[j + 1] == '+') && j + 2 < n && char.IsDigit(sql[j + 2]))))
					{ j += 2; while (j < n && char.IsDigit(sql[j])) j++; }
					list.Add(new Tok(T.Num, sql.Substring(i, j - i)));
					i = j;
					continue;
				}
				if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
				{
					int j = i + 1;
					while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_' || sql[j] == '#' || sql[j] == '$' || sql[j] == '@')) j++;
					string w = sql.Substring(i, j - i);
					i = j;
					if (c == '@') list.Add(new Tok(T.Var, w));
					else if (c == '#') list.Add(new Tok(T.Word, "\"" + w + "\"", w, false));
					else list.Add(new Tok(T.Word, w));
					continue;
				}
				string two = i + 1 < n ? sql.Substring(i, 2) : "";
				if (two == "<>" || two == ">=" || two == "<=" || two == "!=" || two == "||" || two == "+=" || two == "-=" || two == "*=" || two == "/=")
				{ list.Add(Tok.O(two)); i += 2; continue; }
				if (two == "!<") { list.Add(Tok.O(">=")); i += 2; continue; }
				if (two == "!>") { list.Add(Tok.O("<=")); i += 2; continue; }
				list.Add(Tok.O(c.ToString()));
				i++;
			}
			return list;
		}

		public static string Emit(IEnumerable<Tok> toks) { return string.Join(" ", toks.Select(t => t.Text)); }

		/// <summary>Splits a script at lines holding only GO.</summary>
		public static IEnumerable<string> SplitGo(string sql)
		{
			return Regex.Split(sql, @"^[ \t]*GO[ \t]*;?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(s => s.Trim().Length > 0);
		}

		/// <summary>Index of the parenthesis closing the one at open.</summary>
		public static int Close(List<Tok> t, int open)
		{
			int depth = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")") && --depth == 0) return i;
			}
			throw new SqlError(102, "Incorrect syntax: missing ')'.");
		}

		/// <summary>Splits tokens at commas outside parentheses.</summary>
		public static List<List<Tok>> SplitCommas(List<Tok> t, int from, int to)
		{
			List<List<Tok>> parts = new List<List<Tok>> { new List<Tok>() };
			int depth = 0;
			for (int i = from; i < to; i++)
			{
				if (t[i].IsOp("(")) depth++;
				if (t[i].IsOp(")")) depth--;
				if (depth == 0 && t[i].IsOp(",")) parts.Add(new List<Tok>());
				else parts[parts.Count - 1].Add(t[i]);
			}
			return parts;
		}
	}

	#region Parse tree
	public abstract class Node { }
	public class Stmt : Node { public List<Tok> T; }
	public class IfNode : Node { public List<Tok> Cond; public Node Then, Else; }
	public class WhileNode : Node { public List<Tok> Cond; public Node Body; }
	public class Block : Node { public List<Node> Body; }
	public class TryNode : Node { public Block Try, Catch; }

	/// <summary>Splits a batch into statements. T-SQL needs no semicolons, so a statement ends where a statement keyword starts one.</summary>
	public class Parser
	{
		static readonly HashSet<string> Starts = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "MERGE", "SET", "DECLARE", "IF", "WHILE",
			"BEGIN", "EXEC", "EXECUTE", "RETURN", "PRINT", "USE", "COMMIT", "ROLLBACK", "SAVE", "CREATE", "ALTER", "DROP", "TRUNCATE", "WITH",
			"RAISERROR", "THROW", "BREAK", "CONTINUE", "WAITFOR", "OPEN", "FETCH", "CLOSE", "DEALLOCATE", "DBCC", "GRANT", "DENY", "REVOKE", "BACKUP", "RESTORE" };
		static readonly HashSet<string> Joiners = new HashSet<string> { "ON", "UNION", "ALL", "EXCEPT", "INTERSECT", "FOR", "AFTER", "OF", "GRANT", "DENY", "REVOKE", "TO", "THEN", "ROWS", "ROW", "INTO" };

		readonly List<Tok> t;
		int p;
		Parser(List<Tok> toks) { t = toks; }

		public static List<Node> Parse(List<Tok> toks)
		{
			Parser ps = new Parser(toks);
			List<Node> list = ps.List(false);
			if (ps.p < toks.Count) throw new SqlError(156, "Incorrect syntax near the keyword '" + toks[ps.p].Text + "'.");
			return list;
		}

		bool Kw(int i, string w) { return i < t.Count && t[i].Is(w); }

		void Expect(string w)
		{
			if (!Kw(p, w)) throw new SqlError(102, "Incorrect syntax near '" + (p < t.Count ? t[p].Text : "end of batch") + "', expected " + w + ".");
			p++;
		}

		List<Node> List(bool inBlock)
		{
			List<Node> list = new List<Node>();
			while (p < t.Count)
			{
				if (t[p].IsOp(";")) { p++; continue; }
				if (inBlock && Kw(p, "END")) break;
				if (Kw(p, "END") || Kw(p, "ELSE")) break;
				list.Add(One());
			}
			return list;
		}

		Node One()
		{
			if (Kw(p, "BEGIN") && Kw(p + 1, "TRY"))
			{
				p += 2;
				Block tryBlock = new Block { Body = List(true) };
				Expect("END"); Expect("TRY"); Expect("BEGIN"); Expect("CATCH");
				Block catchBlock = new Block { Body = List(true) };
				Expect("END"); Expect("CATCH");
				return new TryNode { Try = tryBlock, Catch = catchBlock };
			}
			if (Kw(p, "BEGIN") && !Kw(p + 1, "TRAN") && !Kw(p + 1, "TRANSACTION") && !Kw(p + 1, "DISTRIBUTED"))
			{
				p++;
				Block b = new Block { Body = List(true) };
				Expect("END");
				return b;
			}
			if (Kw(p, "IF") || Kw(p, "WHILE"))
			{
				bool isIf = Kw(p, "IF");
				p++;
				List<Tok> cond = Collect(true);
				Node body = One();
				while (p < t.Count && t[p].IsOp(";")) p++;
				if (!isIf) return new WhileNode { Cond = cond, Body = body };
				Node other = null;
				if (Kw(p, "ELSE")) { p++; other = One(); }
				return new IfNode { Cond = cond, Then = body, Else = other };
			}
			return new Stmt { T = Collect(false) };
		}

		List<Tok> Collect(bool condition)
		{
			int start = p, depth = 0, caseDepth = 0;
			string first = condition ? null : t[p].U;
			List<Tok> list = new List<Tok>();
			bool seenQuery = false, seenSet = false;
			for (; p < t.Count; p++)
			{
				Tok k = t[p];
				if (depth == 0 && caseDepth == 0 && p > start || (condition && depth == 0 && caseDepth == 0))
				{
					if (k.IsOp(";")) break;
					if (k.Is("END") || k.Is("ELSE")) break;
					if (k.U != null && Starts.Contains(k.U) && (p > start || condition))
					{
						Tok prev = p > start ? t[p - 1] : null;
						if (!(prev != null && prev.U != null && Joiners.Contains(prev.U)) && StartsHere(k.U, first, seenQuery, seenSet, condition)) break;
					}
				}
				if (k.IsOp("(")) depth++;
				else if (k.IsOp(")")) depth--;
				else if (k.Is("CASE")) caseDepth++;
				else if (k.Is("END") && caseDepth > 0) caseDepth--;
				if (first == "SET" && list.Count >= 2 && list[1].Type != T.Var && (k.Is("ON") || k.Is("OFF"))) { list.Add(k); p++; break; }
				if (depth == 0 && (k.Is("SELECT") || k.Is("VALUES") || k.Is("INSERT") || k.Is("UPDATE") || k.Is("DELETE")) && p > start) seenQuery = true;
				if (depth == 0 && k.Is("SET") && p > start) seenSet = true;
				list.Add(k);
			}
			if (list.Count == 0) throw new SqlError(102, "Incorrect syntax near '" + (p < t.Count ? t[p].Text : "end of batch") + "'.");
			return list;
		}

		static bool StartsHere(string kw, string first, bool seenQuery, bool seenSet, bool condition)
		{
			if (condition) return kw != "WITH";
			switch (kw)
			{
				case "SELECT": return !((first == "INSERT" || first == "WITH") && !seenQuery);
				case "INSERT": case "UPDATE": case "DELETE": case "MERGE": return !(first == "WITH" && !seenQuery);
				case "SET": return !(first == "UPDATE" && !seenSet) && first != "MERGE" && first != "ALTER";
				case "ROLLBACK": return first != "ALTER";   // ALTER DATABASE ... SET ... WITH ROLLBACK IMMEDIATE
				case "EXEC": case "EXECUTE": return first != "INSERT";
				case "WITH": return false;
				case "DROP": case "ALTER": case "CREATE": return first != "ALTER";
				case "IF": return first != "DROP";
				default: return true;
			}
		}
	}
	#endregion

	/// <summary>What the rewrite needs to know about the session.</summary>
	public interface IRewriteContext
	{
		SqlType VarType(string name);
		object SystemValue(string name);   // @@ROWCOUNT and friends
		string Database { get; }
		string Login { get; }
		string DatabaseFile { get; }                // the current database's file (sysfiles)
		IEnumerable<string> Databases { get; }      // every database of the server (sysdatabases)
	}

	/// <summary>Rewrites one T-SQL statement into SQLite SQL.</summary>
	public static class Rewrite
	{
		/// <summary>
		/// This yields text from SQLite's local clock with milliseconds, where GETDATE, SYSDATETIME
		/// and CURRENT_TIMESTAMP in SQL Server return date and time typed values.
		/// </summary>
		const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
		/// <summary>
		/// The result is random hex in the 8-4-4-4-12 layout, as lowercase text with no version
		/// bits set. SQL Server's NEWID gives a uniqueidentifier, which reads uppercase when
		/// converted to a string.
		/// </summary>
		const string NewGuid = "lower(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6)))";
		const string Objects = "(SELECT 1 FROM (SELECT name FROM sqlite_master UNION ALL SELECT name FROM sqlite_temp_master UNION ALL SELECT name FROM __procedures) WHERE name = T_OBJNAME({0}) COLLATE NOCASE LIMIT 1)";
		static readonly HashSet<string> Hints = new HashSet<string> { "NOLOCK", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "XLOCK", "TABLOCK", "TABLOCKX",
			"PAGLOCK", "READUNCOMMITTED", "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "NOWAIT", "INDEX", "NOEXPAND", "FORCESEEK" };
		static readonly HashSet<string> StringFunctions = new HashSet<string> { "LTRIM", "RTRIM", "UPPER", "LOWER", "REPLACE", "SUBSTRING", "LEFT",
			"RIGHT", "STR", "CONCAT", "REPLICATE", "SPACE", "CHAR", "NCHAR", "DB_NAME", "NEWID", "QUOTENAME" };
		static readonly HashSet<string> DateParts = new HashSet<string> { "YEAR", "YY", "YYYY", "QUARTER", "QQ", "Q", "MONTH", "MM", "M", "DAYOFYEAR",
			"DY", "Y", "DAY", "DD", "D", "WEEK", "WK", "WW", "WEEKDAY", "DW", "W", "HOUR", "HH", "MINUTE", "MI", "N", "SECOND", "SS", "S", "MILLISECOND", "MS" };

		public static string ToSqlite(List<Tok> input, IRewriteContext ctx)
		{
			return Lexer.Emit(Tokens(input, ctx));
		}

		public static List<Tok> Tokens(List<Tok> input, IRewriteContext ctx)
		{
			List<Tok> t = new List<Tok>(input);
			OdbcEscapes(t);
			Concatenation(t, ctx);
			CatalogViews(t);
			Prefixes(t);
			SystemTables(t, ctx);
			// Locking and index hints are removed outright, so they have no effect in this stub.
			// SQL Server honors them.
			TableHints(t);
			UpdateFrom(t);
			DeleteFrom(t);
			CompoundMembers(t);
			Top(t);
			OffsetFetch(t);
			return Expressions(t, ctx);
		}

		static bool IsStringOperand(List<Tok> t, int i, bool left, IRewriteContext ctx)
		{
			if (i < 0 || i >= t.Count) return false;
			Tok k = t[i];
			if (k.Type == T.Str) return true;
			if (k.Type == T.Var) { SqlType v = ctx.VarType(k.Name); return v != null && v.Kind == Kind.String; }
			if (!left) return k.U != null && (StringFunctions.Contains(k.U) || ((k.Is("CAST") || k.Is("CONVERT")) && IsCharCast(t, i + 1)));
			if (!k.IsOp(")")) return false;
			int depth = 0, j = i;
			for (; j >= 0; j--) { if (t[j].IsOp(")")) depth++; else if (t[j].IsOp("(") && --depth == 0) break; }
			if (j <= 0 || t[j - 1].U == null) return false;
			return StringFunctions.Contains(t[j - 1].U) || ((t[j - 1].Is("CAST") || t[j - 1].Is("CONVERT")) && IsCharCast(t, j));
		}

		static bool IsCharCast(List<Tok> t, int open)
		{
			if (open >= t.Count || !t[open].IsOp("(")) return false;
			int close = Lexer.Close(t, open);
			for (int i = open + 1; i < close; i++)
				if (t[i].U != null && (t[i].U.EndsWith("CHAR") || t[i].U.EndsWith("TEXT") || t[i].U == "SYSNAME")) return true;
			return false;
		}

		// T-SQL joins strings with '+'; SQLite needs '||'. Decided by what stands next to the '+'.
		static void Concatenation(List<Tok> t, IRewriteContext ctx)
		{
			// Only literals, string-typed variables, and calls to the listed string functions or
			// character casts count as strings. A + between two text columns therefore stays
			// numeric addition in SQLite, where SQL Server would concatenate.
			for (int i = 0; i < t.Count; i++)
				if (t[i].IsOp("+") && (IsStringOperand(t, i - 1, true, ctx) || IsStringOperand(t, i + 1, false, ctx))) t[i] = Tok.O("||");
				else if (t[i].IsOp("+=") && i > 0 && IsStringOperand(t, i - 1, true, ctx)) t[i] = Tok.O("||=");
		}

		// ODBC escapes: {ts '2024-01-02 03:04:05'}, {d '...'}, {t '...'}, {fn name(args)} keep only their inside.
		static void OdbcEscapes(List<Tok> t)
		{
			for (int i = 0; i + 2 < t.Count; i++)
			{
				if (!t[i].IsOp("{") || !(t[i + 1].Is("TS") || t[i + 1].Is("D") || t[i + 1].Is("T") || t[i + 1].Is("FN"))) continue;
				int close = t.FindIndex(i, x => x.IsOp("}"));
				if (close < 0) continue;
				t.RemoveAt(close);
				t.RemoveRange(i, 2);
			}
		}

		// sys.views, sys.tables -> the views or tables of the SQLite file, each with its name
		static void CatalogViews(List<Tok> t)
		{
			// The replacement has only a name column, unlike SQL Server's sys.views and
			// sys.tables, which also carry object_id, schema_id and more.
			for (int i = 0; i + 2 < t.Count; i++)
				if (t[i].Is("SYS") && t[i + 1].IsOp(".") && (t[i + 2].Is("VIEWS") || t[i + 2].Is("TABLES")))
				{
					string type = t[i + 2].Is("VIEWS") ? "view" : "table";
					t.RemoveRange(i, 3);
					t.InsertRange(i, Lexer.Tokenize("(SELECT name FROM sqlite_master WHERE type = '" + type + "')"));
				}
		}

		// dbo.x, [dbo].[x], db.dbo.x, tempdb..#x
		static void Prefixes(List<Tok> t)
		{
			// A database part such as db.dbo.x or tempdb..#x is dropped, so the name resolves in
			// the current database's file. SQL Server uses the named database.
			for (int i = 0; i + 2 < t.Count; i++)
			{
				if (t[i].Type != T.Word || !t[i + 1].IsOp(".")) continue;
				if (t[i + 2].IsOp(".")) { t.RemoveRange(i, 3); i--; }
				else if (t[i].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 2].Type == T.Word) { t.RemoveRange(i, 2); i--; }
				else if (i + 4 < t.Count && t[i + 2].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 3].IsOp(".")) { t.RemoveRange(i, 4); i--; }
			}
		}

		static readonly HashSet<string> AfterTable = new HashSet<string> { "AS", "WHERE", "ORDER", "GROUP", "HAVING", "INNER", "LEFT", "RIGHT", "FULL",
			"CROSS", "OUTER", "JOIN", "ON", "UNION", "EXCEPT", "INTERSECT", "WITH", "OPTION", "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "IF", "ELSE", "END" };

		// SQL Server's catalog tables as far as the code reads them: sysobjects (tables U, views V, procedures P),
		// sysdatabases (the server's databases) and sysfiles (the current database's one data file).
		static void SystemTables(List<Tok> t, IRewriteContext ctx)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Type != T.Word || (i > 0 && t[i - 1].IsOp(".")) || (i + 1 < t.Count && (t[i + 1].IsOp("(") || t[i + 1].IsOp(".")))) continue;
				string table;
				switch (t[i].Name.ToUpperInvariant())
				{
					case "SYSOBJECTS":
						// This sysobjects has only name, type and xtype, and only tables, views
						// and procedures. SQL Server's also has id, crdate and other columns, and
						// lists further object types.
						table = "SELECT name COLLATE NOCASE AS name, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS xtype"
							+ " FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!' AND name <> '__procedures'"
							+ " UNION ALL SELECT name, 'P', 'P' FROM __procedures";
						break;
					case "SYSDATABASES":
						table = string.Join(" UNION ALL ", ctx.Databases.Select(n => "SELECT " + Tok.S(n).Text + " COLLATE NOCASE AS name"));
						if (table.Length == 0) table = "SELECT NULL AS name LIMIT 0";
						break;
					case "SYSFILES":
						// This gives one fixed row, where SQL Server's sysfiles also lists the log
						// file.
						table = "SELECT 1 AS fileid, 2 AS status, " + Tok.S(ctx.DatabaseFile).Text + " AS filename, " + Tok.S(ctx.Database).Text + " AS name";
						break;
					default: continue;
				}
				bool alias = i + 1 >= t.Count || t[i + 1].Type != T.Word || (t[i + 1].U != null && AfterTable.Contains(t[i + 1].U));
				List<Tok> sub = Lex("(" + table + ")" + (alias ? " " + t[i].Name : ""));
				t.RemoveAt(i);
				t.InsertRange(i, sub);
				i += sub.Count - 1;
			}
		}

		static void TableHints(List<Tok> t)
		{
			for (int i = 0; i + 2 < t.Count; i++)
			{
				int open = t[i].Is("WITH") && t[i + 1].IsOp("(") ? i + 1 : t[i].IsOp("(") && i > 0 && t[i - 1].Type == T.Word ? i : -1;
				if (open < 0 || t[open + 1].U == null || !Hints.Contains(t[open + 1].U)) continue;
				t.RemoveRange(i, Lexer.Close(t, open) - i + 1);
				i--;
			}
		}

		// UPDATE x SET .. FROM .. x [[AS] a] .. [WHERE ..] (or UPDATE a SET .. FROM x a ..): SQLite's UPDATE FROM takes no
		// second instance of the target. When SET takes values of the target only, the statement becomes
		// UPDATE x SET .. WHERE rowid IN (SELECT <x's instance>.rowid FROM .. WHERE ..). Otherwise (x first in FROM) the FROM's
		// copy becomes (SELECT rowid AS __rid, * FROM x) AS __upd, references to x (or a) after SET point at it, the target
		// is x, and WHERE joins the copy to the updated row by rowid.
		static void UpdateFrom(List<Tok> t)
		{
			if (t.Count < 4 || !t[0].Is("UPDATE")) return;
			int set = 2;
			if (!t[set].Is("SET")) return;
			string target = t[1].Name;
			int from = -1, where = -1, depth = 0;
			for (int i = set + 1; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")")) depth--;
				else if (depth == 0 && from < 0 && t[i].Is("FROM")) from = i;
				else if (depth == 0 && from > 0 && t[i].Is("WHERE")) { where = i; break; }
			}
			if (from < 0 || from + 1 >= t.Count) return;
			string table, alias;
			int item, itemEnd;
			FindInstance(t, from, where, target, out table, out alias, out item, out itemEnd);
			if (item < 0) return;
			string reference = alias ?? table;
			bool byTable = alias != null && string.Equals(table, target, StringComparison.OrdinalIgnoreCase);
			if (InnerJoinsOnly(t, from + 1, where))
			{
				// the target joined with the others by inner joins only: UPDATE x [AS a] SET .. FROM y, z WHERE (on ..) AND (..)
				List<Tok> conditions = new List<Tok>();
				List<Tok> list = new List<Tok>();
				int end = t[t.Count - 1].IsOp(";") ? t.Count - 1 : t.Count;
				int stop = where > 0 ? where : end;
				for (int j = from + 1, d = 0; j < stop; j++)
				{
					if (j == item) { j = itemEnd - 1; continue; }
					if (t[j].IsOp("(")) d++;
					else if (t[j].IsOp(")")) d--;
					if (d == 0 && (t[j].Is("INNER") || t[j].Is("JOIN")))
					{
						if (t[j].Is("INNER")) j++;
						if (list.Count > 0 && j + 1 != item) list.Add(Tok.O(","));
						continue;
					}
					if (d == 0 && t[j].Is("ON"))
					{
						conditions.Add(conditions.Count > 0 ? Tok.W("AND") : Tok.W("WHERE"));
						conditions.Add(Tok.O("("));
						int k = j + 1;
						for (int dd = 0; k < stop; k++)
						{
							if (t[k].IsOp("(")) dd++;
							else if (t[k].IsOp(")")) dd--;
							if (dd == 0 && (t[k].Is("INNER") || t[k].Is("JOIN"))) break;
						}
						conditions.AddRange(t.GetRange(j + 1, k - j - 1));
						conditions.Add(Tok.O(")"));
						j = k - 1;
						continue;
					}
					list.Add(t[j]);
				}
				List<Tok> rest = new List<Tok>();
				if (where > 0)
				{
					rest.Add(conditions.Count > 0 ? Tok.W("AND") : Tok.W("WHERE"));
					rest.Add(Tok.O("("));
					rest.AddRange(t.GetRange(where + 1, end - where - 1));
					rest.Add(Tok.O(")"));
				}
				List<Tok> result = new List<Tok> { t[0], t[item] };
				if (alias != null) { result.Add(Tok.W("AS")); result.Add(Tok.W(alias)); }
				result.AddRange(t.GetRange(set, from - set));
				// SET's own columns lose their qualifier
				for (int i = 3; i + 3 < result.Count; i++)
					if (result[i].Type == T.Word && result[i + 1].IsOp(".") && result[i + 3].IsOp("=") && (result[i - 1].Is("SET") || result[i - 1].IsOp(",")))
						result.RemoveRange(i, 2);
				if (list.Count > 0) { result.Add(Tok.W("FROM")); result.AddRange(list); }
				result.AddRange(conditions);
				result.AddRange(rest);
				if (end < t.Count) result.Add(t[end]);
				t.Clear();
				t.AddRange(result);
				return;
			}
			// SET taking values of the target only: UPDATE x SET .. WHERE rowid IN (SELECT <copy>.rowid FROM .. WHERE ..),
			// where unqualified columns of the FROM's WHERE name the FROM's tables, as in T-SQL
			bool setOfTargetOnly = true;
			for (int i = set + 1; i + 1 < from; i++)
				if (t[i].Type == T.Word && t[i + 1].IsOp(".") && !string.Equals(t[i].Name, reference, StringComparison.OrdinalIgnoreCase)
					&& !string.Equals(t[i].Name, target, StringComparison.OrdinalIgnoreCase))
					setOfTargetOnly = false;
			if (setOfTargetOnly)
			{
				for (int i = set + 1; i + 2 < from; i++)
					if (t[i].Type == T.Word && t[i + 1].IsOp(".") && (string.Equals(t[i].Name, reference, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(t[i].Name, target, StringComparison.OrdinalIgnoreCase)))
					{
						t.RemoveRange(i, 2);
						from -= 2;
						item -= 2;
						itemEnd -= 2;
					}
				Tok copyTok = t[item];
				if (alias == null)
				{
					// the FROM's instance gets a name of its own, references to the target in FROM and WHERE name it
					for (int i = from + 1; i + 1 < t.Count; i++)
						if (t[i].Type == T.Word && t[i + 1].IsOp(".") && string.Equals(t[i].Name, table, StringComparison.OrdinalIgnoreCase))
							t[i] = Tok.W("__upd");
					t.Insert(item + 1, Tok.W("AS"));
					t.Insert(item + 2, Tok.W("__upd"));
				}
				int end = t.Count;
				if (t[end - 1].IsOp(";")) end--;
				t.Insert(end, Tok.O(")"));
				List<Tok> head = Lexer.Tokenize("WHERE rowid IN ( SELECT " + (alias ?? "__upd") + ".rowid");
				t.InsertRange(from, head);
				t[1] = copyTok;
				return;
			}
			if (item != from + 1) return;
			if (byTable) reference = alias;
			// qualified references to the target after SET (SET's own columns lose their qualifier)
			for (int i = set + 1; i + 2 < t.Count; i++)
			{
				if (i == from + 1) { i = itemEnd - 1; continue; }
				if (t[i].Type != T.Word || !t[i + 1].IsOp(".") || !string.Equals(t[i].Name, reference, StringComparison.OrdinalIgnoreCase)) continue;
				bool setColumn = i < from && (t[i - 1].Is("SET") || t[i - 1].IsOp(",")) && i + 3 < t.Count && t[i + 3].IsOp("=");
				if (setColumn) { t.RemoveRange(i, 2); from -= 2; itemEnd -= 2; if (where > 0) where -= 2; }
				else t[i] = Tok.W("__upd");
			}
			Tok tableTok = t[from + 1];
			List<Tok> copy = Lexer.Tokenize("(SELECT rowid AS __rid, * FROM");
			copy.Add(tableTok);
			copy.AddRange(Lexer.Tokenize(") AS __upd"));
			t.RemoveRange(from + 1, itemEnd - from - 1);
			t.InsertRange(from + 1, copy);
			if (where > 0) where += copy.Count - (itemEnd - from - 1);
			t[1] = tableTok;
			List<Tok> join = new List<Tok> { tableTok };
			join.AddRange(Lexer.Tokenize(".rowid = __upd.__rid"));
			if (where > 0)
			{
				t.Insert(where + 1, Tok.O("("));
				int end = t.Count;
				for (int i = where + 2, d = 0; i < t.Count; i++)
				{
					if (t[i].IsOp("(")) d++;
					else if (t[i].IsOp(")") && --d < 0) { end = i; break; }
					else if (d == 0 && t[i].IsOp(";")) { end = i; break; }
				}
				t.Insert(end, Tok.O(")"));
				t.Insert(end + 1, Tok.W("AND"));
				t.InsertRange(end + 2, join);
			}
			else
			{
				int end = t.Count;
				if (t[end - 1].IsOp(";")) end--;
				t.Insert(end, Tok.W("WHERE"));
				t.InsertRange(end + 1, join);
			}
		}

		/// <summary>The instance of the target in a FROM list: the first item or a joined one, named as the target or aliased
		/// by it (item: its table's token, itemEnd: after its alias); item -1 when none.</summary>
		static void FindInstance(List<Tok> t, int from, int where, string target, out string table, out string alias, out int item, out int itemEnd)
		{
			table = null; alias = null; item = -1; itemEnd = -1;
			for (int j = from + 1, d = 0; j < (where > 0 ? where : t.Count); j++)
			{
				if (t[j].IsOp("(")) d++;
				else if (t[j].IsOp(")")) d--;
				if (d != 0 || t[j].Type != T.Word || !(j == from + 1 || t[j - 1].Is("JOIN") || t[j - 1].IsOp(","))) continue;
				string name = t[j].Name, as_ = null;
				int end = j + 1;
				if (end < t.Count && t[end].Is("AS")) end++;
				if (end < t.Count && t[end].Type == T.Word && !FromKeywords.Contains(t[end].U ?? "") && !t[end].IsOp(","))
					as_ = t[end++].Name;
				else if (end > j + 1) end--;
				if (string.Equals(as_ ?? name, target, StringComparison.OrdinalIgnoreCase) || (as_ != null && string.Equals(name, target, StringComparison.OrdinalIgnoreCase)))
				{
					table = name; alias = as_; item = j; itemEnd = end;
					return;
				}
			}
		}

		// DELETE [FROM] x FROM .. x [[AS] a] .. [WHERE ..] (or DELETE a FROM x a ..): DELETE FROM x WHERE rowid IN (SELECT
		// <x's instance>.rowid FROM .. WHERE ..).
		static void DeleteFrom(List<Tok> t)
		{
			if (t.Count < 4 || !t[0].Is("DELETE")) return;
			int name = t[1].Is("FROM") ? 2 : 1;
			if (name + 1 >= t.Count || t[name].Type != T.Word || !t[name + 1].Is("FROM")) return;
			int from = name + 1, where = -1;
			for (int i = from + 1, d = 0; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) d++;
				else if (t[i].IsOp(")")) d--;
				else if (d == 0 && t[i].Is("WHERE")) { where = i; break; }
			}
			string table, alias;
			int item, itemEnd;
			FindInstance(t, from, where, t[name].Name, out table, out alias, out item, out itemEnd);
			if (item < 0) return;
			Tok tableTok = t[item];
			if (alias == null)
			{
				for (int i = from + 1; i + 1 < t.Count; i++)
					if (t[i].Type == T.Word && t[i + 1].IsOp(".") && string.Equals(t[i].Name, table, StringComparison.OrdinalIgnoreCase) && !InOwnInstance(t, i, table))
						t[i] = Tok.W("__upd");
				t.Insert(item + 1, Tok.W("AS"));
				t.Insert(item + 2, Tok.W("__upd"));
			}
			int end = t.Count;
			if (t[end - 1].IsOp(";")) end--;
			t.Insert(end, Tok.O(")"));
			List<Tok> head = Lexer.Tokenize("DELETE FROM");
			head.Add(tableTok);
			head.AddRange(Lexer.Tokenize("WHERE rowid IN ( SELECT " + (alias ?? "__upd") + ".rowid"));
			t.RemoveRange(0, from);
			t.InsertRange(0, head);
		}

		/// <summary>Whether the reference at names an instance of table that a subquery around it has in its own FROM
		/// (e.g. DELETE x FROM x INNER JOIN (SELECT x.a FROM y INNER JOIN x ..) AS s ..).</summary>
		static bool InOwnInstance(List<Tok> t, int at, string table)
		{
			for (int i = at - 1, d = 0; i >= 0; i--)
			{
				if (t[i].IsOp(")")) d++;
				else if (t[i].IsOp("(") && --d < 0)
				{
					for (int j = i + 1, dd = 0, close = Lexer.Close(t, i); j < close; j++)
					{
						if (t[j].IsOp("(")) dd++;
						else if (t[j].IsOp(")")) dd--;
						else if (dd == 0 && (t[j].Is("FROM") || t[j].Is("JOIN")) && t[j + 1].Type == T.Word
							&& string.Equals(t[j + 1].Name, table, StringComparison.OrdinalIgnoreCase)) return true;
					}
					d = 0;
				}
			}
			return false;
		}

		/// <summary>Whether the FROM after the target's item joins with inner joins only (up to WHERE).</summary>
		static bool InnerJoinsOnly(List<Tok> t, int from, int where)
		{
			for (int j = from, d = 0; j < (where > 0 ? where : t.Count); j++)
			{
				if (t[j].IsOp("(")) d++;
				else if (t[j].IsOp(")")) d--;
				else if (d == 0 && (t[j].Is("LEFT") || t[j].Is("RIGHT") || t[j].Is("FULL") || t[j].Is("CROSS") || t[j].Is("OUTER") || t[j].IsOp(","))) return false;
			}
			return true;
		}

		static readonly HashSet<string> FromKeywords = new HashSet<string> { "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "JOIN", "WHERE", "ON", "GROUP", "ORDER" };

		// (SELECT ..) UNION [ALL] (SELECT ..): SQLite takes no parenthesized member of a compound SELECT, each becomes
		// SELECT * FROM (SELECT ..).
		static void CompoundMembers(List<Tok> t)
		{
			for (int i = 0; i + 1 < t.Count; i++)
			{
				if (!t[i].IsOp("(") || !t[i + 1].Is("SELECT")) continue;
				int close = Lexer.Close(t, i);
				bool before = i > 0 && (t[i - 1].Is("UNION") || t[i - 1].Is("ALL") || t[i - 1].Is("EXCEPT") || t[i - 1].Is("INTERSECT"));
				bool after = close + 1 < t.Count && (t[close + 1].Is("UNION") || t[close + 1].Is("EXCEPT") || t[close + 1].Is("INTERSECT"));
				// a member starts a statement or a subquery, or follows the set operator
				bool member = before || i == 0 || t[i - 1].IsOp("(") || t[i - 1].IsOp(";");
				if (!member || (!before && !after)) continue;
				t.InsertRange(i, Lex("SELECT * FROM"));
				i += 3;
			}
		}

		// SELECT [DISTINCT] TOP (n) [PERCENT] ... -> SELECT ... LIMIT n, at the end of that SELECT's scope.
		static void Top(List<Tok> t)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (!(t[i].Is("SELECT") || t[i].Is("UPDATE") || t[i].Is("DELETE"))) continue;
				int k = i + 1;
				if (k < t.Count && (t[k].Is("DISTINCT") || t[k].Is("ALL"))) k++;
				if (k >= t.Count || !t[k].Is("TOP")) continue;
				int end = k + 2;
				List<Tok> limit;
				if (t[k + 1].IsOp("(")) { end = Lexer.Close(t, k + 1) + 1; limit = t.GetRange(k + 1, end - k - 1); }
				else limit = new List<Tok> { t[k + 1] };
				bool percent = end < t.Count && t[end].Is("PERCENT");
				if (percent) end++;
				if (end + 1 < t.Count && t[end].Is("WITH") && t[end + 1].Is("TIES")) end += 2;
				t.RemoveRange(k, end - k);
				// Unlike SQL Server, TOP .. PERCENT adds no LIMIT here, so every row comes back.
				// WITH TIES is dropped, so tied rows past n are cut. TOP in UPDATE or DELETE is
				// removed, so every matching row is changed.
				if (percent || !t[i].Is("SELECT")) continue;
				int depth = 0, j = i;
				for (; j < t.Count; j++)
				{
					if (t[j].IsOp("(")) depth++;
					else if (t[j].IsOp(")") && --depth < 0) break;
					else if (depth == 0 && (t[j].IsOp(";") || (j > i && (t[j].Is("UNION") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT"))))) break;
				}
				t.Insert(j, Tok.W("LIMIT"));
				t.InsertRange(j + 1, limit);
			}
		}

		// ORDER BY .. OFFSET n ROWS [FETCH NEXT m ROWS ONLY] -> LIMIT m OFFSET n
		static void OffsetFetch(List<Tok> t)
		{
			for (int i = 0; i < t.Count; i++)
			{
				if (!t[i].Is("OFFSET")) continue;
				int r = i + 1;
				while (r < t.Count && !t[r].Is("ROWS") && !t[r].Is("ROW")) r++;
				if (r >= t.Count) continue;
				List<Tok> offset = t.GetRange(i + 1, r - i - 1);
				List<Tok> fetch = new List<Tok> { new Tok(T.Num, "-1") };
				int end = r + 1;
				if (end < t.Count && t[end].Is("FETCH"))
				{
					int r2 = end + 2;
					while (r2 < t.Count && !t[r2].Is("ROWS") && !t[r2].Is("ROW")) r2++;
					fetch = t.GetRange(end + 2, r2 - end - 2);
					end = r2 + 2;
				}
				List<Tok> repl = new List<Tok> { Tok.W("LIMIT") };
				repl.AddRange(fetch);
				repl.Add(Tok.W("OFFSET"));
				repl.AddRange(offset);
				t.RemoveRange(i, Math.Min(end, t.Count) - i);
				t.InsertRange(i, repl);
				i += repl.Count - 1;
			}
		}

		static List<Tok> Lex(string sql) { return Lexer.Tokenize(sql); }

		/// <summary>Function calls, system variables, types in CAST and collations.</summary>
		static List<Tok> Expressions(List<Tok> t, IRewriteContext ctx)
		{
			List<Tok> o = new List<Tok>();
			for (int i = 0; i < t.Count; i++)
			{
				Tok k = t[i];
				if (k.Type == T.Var && k.Name.StartsWith("@@"))
				{
					// @@IDENTITY and SCOPE_IDENTITY both map to last_insert_rowid(), which gives 0
					// when no row was inserted. SQL Server gives NULL in that case.
					if (k.U == "@@IDENTITY") o.AddRange(Lex("last_insert_rowid()"));
					else
					{
						object v = ctx.SystemValue(k.U);
						o.Add(v == null ? Tok.W("NULL") : v is string ? Tok.S((string)v) : new Tok(T.Num, Convert.ToString(v, CultureInfo.InvariantCulture)));
					}
					continue;
				}
				if (k.Is("CURRENT_TIMESTAMP")) { o.AddRange(Lex(Now)); continue; }
				if (k.Is("COLLATE") && i + 1 < t.Count)
				{
					o.Add(k);
					// Only case sensitivity survives, as BINARY or NOCASE. Accent, kana and width
					// sensitivity are lost, and SQLite's NOCASE folds ASCII letters only.
					o.Add(Tok.W(t[i + 1].Name.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 || t[i + 1].Name.IndexOf("BIN", StringComparison.OrdinalIgnoreCase) >= 0 ? "BINARY" : "NOCASE"));
					i++;
					continue;
				}
				if (k.IsOp("(") && i + 2 < t.Count && t[i + 1].Is("MAX") && t[i + 2].IsOp(")")) { o.AddRange(Lex("(2147483647)")); i += 2; continue; }
				if (k.U == null || i + 1 >= t.Count || !t[i + 1].IsOp("(") || (i > 0 && t[i - 1].IsOp("."))) { o.Add(k); continue; }
				int close = Lexer.Close(t, i + 1);
				List<List<Tok>> raw = Lexer.SplitCommas(t, i + 2, close);
				List<Tok> call = Call(k, raw, ctx);
				if (call == null) { o.Add(k); continue; }
				o.AddRange(call);
				i = close;
			}
			return o;
		}

		static List<Tok> Call(Tok k, List<List<Tok>> raw, IRewriteContext ctx)
		{
			string f = k.U;
			Func<int, string> a = n => n < raw.Count ? Lexer.Emit(Expressions(raw[n], ctx)) : "NULL";
			string part = raw.Count > 0 && raw[0].Count == 1 && raw[0][0].U != null && DateParts.Contains(raw[0][0].U) ? "'" + raw[0][0].U + "'" : null;
			string s;
			switch (f)
			{
				case "GETDATE": case "SYSDATETIME": s = Now; break;
				case "GETUTCDATE": case "SYSUTCDATETIME": s = "strftime('%Y-%m-%d %H:%M:%f','now')"; break;
				// NEWSEQUENTIALID gives the same random value as NEWID here, not values that
				// increase as in SQL Server.
				case "NEWID": case "NEWSEQUENTIALID": s = NewGuid; break;
				case "ISNULL": s = "IFNULL(" + a(0) + ", " + a(1) + ")"; break;
				case "LEN": s = "length(rtrim(" + a(0) + "))"; break;
				case "DATALENGTH": s = "length(CAST(" + a(0) + " AS BLOB))"; break;
				case "SUBSTRING": s = "substr(" + a(0) + ", " + a(1) + ", " + a(2) + ")"; break;
				case "LEFT": s = "substr(" + a(0) + ", 1, " + a(1) + ")"; break;
				case "RIGHT": s = "T_RIGHT(" + a(0) + ", " + a(1) + ")"; break;
				case "CHARINDEX": s = raw.Count > 2 ? "T_CHARINDEX(" + a(0) + ", " + a(1) + ", " + a(2) + ")" : "instr(" + a(1) + ", " + a(0) + ")"; break;
				case "SPACE": s = "T_REPLICATE(' ', " + a(0) + ")"; break;
				case "REPLICATE": s = "T_REPLICATE(" + a(0) + ", " + a(1) + ")"; break;
				case "QUOTENAME": s = "T_QUOTENAME(" + a(0) + ", " + (raw.Count > 1 ? a(1) : "'['") + ")"; break;
				// SQL Server's STR right-aligns the number in 10 characters rounded to an integer
				// by default, and takes length and decimals arguments. This stub casts to text and
				// ignores those arguments.
				case "STR": s = "CAST(" + a(0) + " AS TEXT)"; break;
				case "CONCAT": s = "(" + string.Join(" || ", Enumerable.Range(0, raw.Count).Select(n => "IFNULL(" + a(n) + ", '')")) + ")"; break;
				case "ISNUMERIC": s = "T_ISNUMERIC(" + a(0) + ")"; break;
				case "CEILING": s = "ceil(" + a(0) + ")"; break;
				// A third argument is ignored, so ROUND(x, n, 1) rounds here, where SQL Server
				// truncates.
				case "ROUND": s = "round(" + a(0) + ", " + a(1) + ")"; break;
				case "COUNT_BIG": s = "count(" + a(0) + ")"; break;
				case "STRING_AGG": s = "group_concat(" + a(0) + ", " + a(1) + ")"; break;
				case "SCOPE_IDENTITY": s = "last_insert_rowid()"; break;
				case "IDENT_CURRENT": s = "(SELECT seq FROM sqlite_sequence WHERE name = T_OBJNAME(" + a(0) + ") COLLATE NOCASE)"; break;
				// OBJECT_ID gives 1 for any table, view or procedure of that name, or NULL, and
				// ignores a type argument. SQL Server returns each object's own id.
				case "OBJECT_ID": s = string.Format(Objects, a(0)); break;
				case "DB_NAME": s = Tok.S(ctx.Database).Text; break;
				// The value is always 1, whichever database is current. SQL Server gives each
				// database its own id.
				case "DB_ID": s = "1"; break;
				case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": s = Tok.S(ctx.Login).Text; break;
				// These values are fixed. SQL Server returns the workstation and application names
				// the client sent at login.
				case "HOST_NAME": s = "'localhost'"; break;
				case "APP_NAME": s = "''"; break;
				case "SERVERPROPERTY":   // the stand-in's machine is the server's (MachineName); other properties are unknown
					s = raw.Count > 0 && raw[0].Count == 1 && string.Equals(raw[0][0].Name, "MachineName", StringComparison.OrdinalIgnoreCase) ? Tok.S(Environment.MachineName).Text : "NULL";
					break;
				case "ERROR_MESSAGE": case "ERROR_NUMBER":
					object e = ctx.SystemValue(f);
					s = e == null ? "NULL" : e is string ? Tok.S((string)e).Text : Convert.ToString(e, CultureInfo.InvariantCulture);
					break;
				case "KEY_GUID": s = "T_KEY_GUID(" + ctx.SystemValue("@@SPID") + ", " + a(0) + ")"; break;   // keys: Keys.cs
				case "ENCRYPTBYKEY": if (raw.Count != 2) return null; s = "T_ENCRYPTBYKEY(" + ctx.SystemValue("@@SPID") + ", " + a(0) + ", " + a(1) + ")"; break;
				case "DECRYPTBYKEY": s = "T_DECRYPTBYKEY(" + ctx.SystemValue("@@SPID") + ", " + a(0) + ")"; break;
				case "YEAR": case "MONTH": case "DAY": s = "T_DATEPART('" + f + "', " + a(0) + ")"; break;
				case "DATEPART": if (part == null) return null; s = "T_DATEPART(" + part + ", " + a(1) + ")"; break;
				case "DATEADD": if (part == null) return null; s = "T_DATEADD(" + part + ", " + a(1) + ", " + a(2) + ")"; break;
				case "DATEDIFF": if (part == null) return null; s = "T_DATEDIFF(" + part + ", " + a(1) + ", " + a(2) + ")"; break;
				case "CONVERT": case "TRY_CONVERT":
					// The style argument of CONVERT is ignored. TRY_CONVERT and TRY_CAST take the
					// same path as CONVERT and CAST, so a failed conversion gives SQLite's cast
					// result rather than NULL.
					s = Cast(Lexer.Emit(Expressions(raw[1], ctx)), raw[0]);
					break;
				case "CAST": case "TRY_CAST":
					List<Tok> inner = raw[0];
					int asAt = inner.FindLastIndex(x => x.Is("AS"));
					if (asAt < 0) return null;
					s = Cast(Lexer.Emit(Expressions(inner.GetRange(0, asAt), ctx)), inner.GetRange(asAt + 1, inner.Count - asAt - 1));
					break;
				default:
					if (!raw.Any(r => r.Count > 0)) return null;
					List<Tok> o = new List<Tok> { k, Tok.O("(") };
					for (int n = 0; n < raw.Count; n++) { if (n > 0) o.Add(Tok.O(",")); o.AddRange(Expressions(raw[n], ctx)); }
					o.Add(Tok.O(")"));
					return o;
			}
			return Lex(s);
		}

		static string Cast(string expr, List<Tok> typeToks)
		{
			SqlType type = SqlType.Parse(string.Join("", typeToks.Select(x => x.Type == T.Word ? x.Name : x.Text)));
			if (type == null) throw new SqlError(243, "Type " + Lexer.Emit(typeToks) + " is not a defined system type.");
			switch (type.Kind)
			{
				case Kind.Int: case Kind.Bit: return "CAST(" + expr + " AS INTEGER)";
				// Decimals become rounded REAL values. Precision is ignored, so there is no
				// arithmetic overflow error as SQL Server raises, and results are not exact
				// decimals.
				case Kind.Decimal: return "round(CAST(" + expr + " AS REAL), " + type.Scale + ")";
				case Kind.Float: return "CAST(" + expr + " AS REAL)";
				case Kind.DateTime: return "T_DATETIME(" + expr + ", 0)";
				case Kind.Date: return "T_DATETIME(" + expr + ", 1)";
				case Kind.Binary: return "CAST(" + expr + " AS BLOB)";
				case Kind.Guid: return "lower(CAST(" + expr + " AS TEXT))";
				// char(n) and nchar(n) are cut to n characters but not padded with spaces as SQL
				// Server pads them.
				default: return type.Size > 0 ? "substr(CAST(" + expr + " AS TEXT), 1, " + type.Size + ")" : "CAST(" + expr + " AS TEXT)";
			}
		}

		/// <summary>CREATE TABLE: IDENTITY columns become INTEGER PRIMARY KEY AUTOINCREMENT, character columns compare case-insensitively,
		/// SQL Server storage options go away. Returns the SQLite statements to run.</summary>
		public static List<string> CreateTable(List<Tok> t, IRewriteContext ctx)
		{
			int open = t.FindIndex(x => x.IsOp("("));
			if (open < 0) throw new SqlError(102, "Incorrect syntax near '" + Lexer.Emit(t) + "'.");
			int close = Lexer.Close(t, open);
			List<Tok> head = t.GetRange(0, open);
			Prefixes(head);
			Tok name = head[head.Count - 1];
			bool temp = name.Name.StartsWith("#");
			List<List<Tok>> defs = Lexer.SplitCommas(t, open + 1, close);
			string identity = null;
			long seed = 1;
			List<string> cols = new List<string>();
			foreach (List<Tok> d in defs)
			{
				if (d.Count == 0) continue;
				List<Tok> def = new List<Tok>(d);
				Prefixes(def);
				if (IsConstraint(def)) { cols.Add(Constraint(def, identity, ctx)); continue; }
				int idn = def.FindIndex(x => x.Is("IDENTITY"));
				if (idn < 0) { cols.Add(ColumnDef(def, ctx)); continue; }
				identity = def[0].Name;
				// Only the seed of IDENTITY(seed, increment) is kept. SQLite's AUTOINCREMENT
				// always steps by 1, whatever increment SQL Server would apply.
				if (idn + 1 < def.Count && def[idn + 1].IsOp("(")) { seed = long.Parse(def[idn + 2].Text, CultureInfo.InvariantCulture); def.RemoveRange(idn, Lexer.Close(def, idn + 1) - idn + 1); }
				else def.RemoveAt(idn);
				List<Tok> tail = Clean(def.GetRange(TypeEnd(def), def.Count - TypeEnd(def)));
				int pk = tail.FindIndex(x => x.Is("PRIMARY"));
				if (pk >= 0) tail.RemoveRange(pk, 2);
				cols.Add(def[0].Text + " INTEGER PRIMARY KEY AUTOINCREMENT " + Lexer.Emit(Expressions(tail, ctx)));
			}
			List<string> sql = new List<string> { "CREATE " + (temp ? "TEMP " : "") + "TABLE " + name.Text + " (" + string.Join(", ", cols.Where(c => c != null)) + ")" };
			if (identity != null && seed != 1)
				sql.Add("INSERT INTO sqlite_sequence (name, seq) VALUES (" + Tok.S(name.Name).Text + ", " + (seed - 1) + ")");
			return sql;
		}

		static bool IsConstraint(List<Tok> def)
		{
			return def[0].Is("CONSTRAINT") || def[0].Is("PRIMARY") || def[0].Is("UNIQUE") || def[0].Is("FOREIGN") || def[0].Is("CHECK") || def[0].Is("INDEX");
		}

		static string Constraint(List<Tok> def, string identity, IRewriteContext ctx)
		{
			int pk = def.FindIndex(x => x.Is("PRIMARY"));
			List<Tok> d = Clean(def);
			// Inline INDEX definitions are dropped, so no index is created for them.
			if (d.Count > 0 && d[0].Is("INDEX")) return null;
			if (pk >= 0 && identity != null)
			{
				int open = d.FindIndex(x => x.IsOp("("));
				List<Tok> keys = d.GetRange(open + 1, Lexer.Close(d, open) - open - 1).Where(x => x.Type == T.Word && !x.Is("ASC") && !x.Is("DESC")).ToList();
				if (keys.Count == 1 && keys[0].Name.Equals(identity, StringComparison.OrdinalIgnoreCase)) return null;
				// A primary key declared beside an identity column becomes UNIQUE. SQLite lets
				// UNIQUE columns hold repeated NULLs, while SQL Server's primary key rejects NULL.
				return "UNIQUE (" + string.Join(", ", keys.Select(k => k.Text)) + ")";
			}
			return Lexer.Emit(Expressions(d, ctx));
		}

		static int TypeEnd(List<Tok> def)
		{
			int typeEnd = Math.Min(2, def.Count);
			if (typeEnd < def.Count && def[typeEnd].IsOp("(")) typeEnd = Lexer.Close(def, typeEnd) + 1;
			return typeEnd;
		}

		/// <summary>One column: its type keeps its T-SQL name (the stand-in reads result types from it); text columns get COLLATE NOCASE.</summary>
		public static string ColumnDef(List<Tok> def, IRewriteContext ctx)
		{
			if (def.Count > 1 && def[1].Is("AS")) return Lexer.Emit(Expressions(def, ctx));   // computed column
			int typeEnd = TypeEnd(def);
			string typeName = string.Join("", def.GetRange(1, typeEnd - 1).Select(x => x.Type == T.Word ? x.Name : x.Text));
			SqlType type = SqlType.Parse(typeName);
			List<Tok> tail = Clean(def.GetRange(typeEnd, def.Count - typeEnd));
			int dflt = tail.FindIndex(x => x.Is("DEFAULT"));
			if (dflt >= 0 && dflt + 2 < tail.Count && tail[dflt + 1].Type == T.Word && tail[dflt + 2].IsOp("("))
			{
				tail.Insert(Lexer.Close(tail, dflt + 2) + 1, Tok.O(")"));   // DEFAULT GETDATE() -> DEFAULT (GETDATE())
				tail.Insert(dflt + 1, Tok.O("("));
			}
			tail = Expressions(tail, ctx);
			if (type != null && (type.Kind == Kind.String || type.Kind == Kind.Guid) && !tail.Any(x => x.Is("COLLATE"))) tail.InsertRange(0, Lex("COLLATE NOCASE"));
			return def[0].Text + " " + Regex.Replace(typeName, @"\(\s*max\s*\)", "(2147483647)", RegexOptions.IgnoreCase) + " " + Lexer.Emit(tail);
		}

		/// <summary>Drops CLUSTERED/NONCLUSTERED, ON [PRIMARY], WITH (...) options, ROWGUIDCOL and NOT FOR REPLICATION.</summary>
		public static List<Tok> Clean(List<Tok> src)
		{
			List<Tok> t = new List<Tok>(src);
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED") || t[i].Is("ROWGUIDCOL") || t[i].Is("SPARSE")) { t.RemoveAt(i--); continue; }
				if (t[i].Is("NOT") && i + 2 < t.Count && t[i + 1].Is("FOR") && t[i + 2].Is("REPLICATION")) { t.RemoveRange(i--, 3); continue; }
				if ((t[i].Is("ON") || t[i].Is("TEXTIMAGE_ON")) && i + 1 < t.Count && t[i + 1].Name.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { t.RemoveRange(i--, 2); continue; }
				if ((t[i].Is("WITH") || t[i].Is("INCLUDE")) && i + 1 < t.Count && t[i + 1].IsOp("(")) { t.RemoveRange(i, Lexer.Close(t, i + 1) - i + 1); i--; continue; }
				if (t[i].Is("WITH") && i + 1 < t.Count && t[i + 1].Is("FILLFACTOR")) { t.RemoveRange(i--, Math.Min(4, t.Count - i)); continue; }
			}
			return t;
		}
	}
}
