// TDS 7.4 building blocks of the SQL Server stand-in: byte buffers, the SQL types it knows (how they travel
// on the wire and how values are converted to them) and the response tokens it writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace Stubs.SqlServer
{
	/// <summary>An error that goes back to the client as an ERROR token (the client throws SqlException).</summary>
	public class SqlError : Exception
	{
		public readonly int Number;
		public SqlError(int number, string message) : base(message) { Number = number; }
	}

	public class ByteReader
	{
		readonly byte[] data;
		public int Pos;
		public ByteReader(byte[] data, int pos = 0) { this.data = data; Pos = pos; }
		public bool End { get { return Pos >= data.Length; } }
		public byte U8() { return data[Pos++]; }
		public ushort U16() { ushort v = BitConverter.ToUInt16(data, Pos); Pos += 2; return v; }
		public uint U32() { uint v = BitConverter.ToUInt32(data, Pos); Pos += 4; return v; }
		public ulong U64() { ulong v = BitConverter.ToUInt64(data, Pos); Pos += 8; return v; }
		public byte[] Bytes(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(data, Pos, b, 0, n); Pos += n; return b; }
		public string Ucs2(int chars) { string s = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return s; }
		public string BVarChar() { return Ucs2(U8()); }
		public string UsVarChar() { return Ucs2(U16()); }
	}

	public class ByteBuf
	{
		public readonly MemoryStream S = new MemoryStream();
		public long Length { get { return S.Length; } }
		public ByteBuf U8(int v) { S.WriteByte((byte)v); return this; }
		public ByteBuf U16(int v) { return Raw(BitConverter.GetBytes((ushort)v)); }
		public ByteBuf U32(long v) { return Raw(BitConverter.GetBytes((uint)v)); }
		public ByteBuf I32(int v) { return Raw(BitConverter.GetBytes(v)); }
		public ByteBuf U64(ulong v) { return Raw(BitConverter.GetBytes(v)); }
		public ByteBuf Raw(byte[] b) { S.Write(b, 0, b.Length); return this; }
		public ByteBuf BVarChar(string s) { s = s ?? ""; U8(s.Length); return Raw(Encoding.Unicode.GetBytes(s)); }
		public ByteBuf UsVarChar(string s) { s = s ?? ""; U16(s.Length); return Raw(Encoding.Unicode.GetBytes(s)); }
		public byte[] ToArray() { return S.ToArray(); }
	}

	public enum Kind { Int, Bit, Decimal, Float, DateTime, Date, String, Binary, Guid }

	/// <summary>
	/// A SQL type as the stand-in sends it: Size is the byte width of Int/Float, the length in characters of
	/// String or in bytes of Binary (-1 = max). Values are held as long, bool, decimal, double, DateTime,
	/// string, byte[] and Guid.
	/// </summary>
	public class SqlType
	{
		public Kind Kind;
		public int Size;
		public byte Precision, Scale;
		// Czech_CI_AS (LCID 0x0405, case and width insensitive).
		public static readonly byte[] Collation = { 0x05, 0x04, 0xD0, 0x00, 0x00 };
		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		public SqlType(Kind kind, int size = 0, byte precision = 0, byte scale = 0) { Kind = kind; Size = size; Precision = precision; Scale = scale; }

		public static readonly SqlType Int = new SqlType(Kind.Int, 4), BigInt = new SqlType(Kind.Int, 8), SmallInt = new SqlType(Kind.Int, 2),
			Bit = new SqlType(Kind.Bit), Float = new SqlType(Kind.Float, 8), DateTime = new SqlType(Kind.DateTime),
			NVarChar = new SqlType(Kind.String, 4000), NVarCharMax = new SqlType(Kind.String, -1), Guid = new SqlType(Kind.Guid),
			VarBinaryMax = new SqlType(Kind.Binary, -1);

		bool Plp { get { return (Kind == Kind.String && (Size < 0 || Size > 4000)) || (Kind == Kind.Binary && (Size < 0 || Size > 8000)); } }

		/// <summary>Reads a T-SQL type name such as int, nvarchar(50), decimal(18, 2) or varchar(max); null when unknown.</summary>
		public static SqlType Parse(string name)
		{
			if (string.IsNullOrWhiteSpace(name)) return null;
			string n = name.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
			int p = n.IndexOf('(');
			string args = p < 0 ? "" : n.Substring(p + 1).TrimEnd(')', ' ');
			if (p >= 0) n = n.Substring(0, p).Trim();
			if (n.StartsWith("dbo.")) n = n.Substring(4);
			string[] a = args.Split(',');
			int len = args.Length == 0 ? 1 : (a[0].Trim() == "max" ? -1 : ParseInt(a[0], 1));
			// Lengths above SQL Server's limits of 4000 for nvarchar and 8000 for varchar and
			// varbinary are accepted here, and Plp sends them as max types (anything past 1000000
			// becomes max outright), whereas SQL Server rejects such declarations.
			if (len > 1000000) len = -1;
			switch (n)
			{
				case "int": case "integer": return Int;
				case "bigint": return BigInt;
				case "smallint": return SmallInt;
				case "tinyint": return new SqlType(Kind.Int, 1);
				case "bit": case "boolean": return Bit;
				case "decimal": case "numeric": case "dec":
					return new SqlType(Kind.Decimal, 17, (byte)(args.Length == 0 ? 18 : ParseInt(a[0], 18)), (byte)(a.Length > 1 ? ParseInt(a[1], 0) : 0));
				case "money": return new SqlType(Kind.Decimal, 17, 19, 4);
				case "smallmoney": return new SqlType(Kind.Decimal, 17, 10, 4);
				case "float": case "double": return Float;
				case "real": return new SqlType(Kind.Float, 4);
				// datetime2, datetimeoffset and smalldatetime all become datetime here, so values
				// travel with datetime's 1/300-second ticks and lose any offset, unlike SQL
				// Server, which keeps each type with its own precision.
				case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset": return DateTime;
				case "date": return new SqlType(Kind.Date);
				// char and nchar become the same variable-length string as nvarchar, so values are
				// never padded with spaces to the declared length as SQL Server pads them.
				case "char": case "varchar": case "nchar": case "nvarchar": case "sysname": return n == "sysname" ? new SqlType(Kind.String, 128) : new SqlType(Kind.String, len);
				// text, ntext, xml and time are all reported as nvarchar(max) in this stub, unlike
				// SQL Server, which returns each of them with its own type.
				case "text": case "ntext": case "xml": case "time": return NVarCharMax;
				case "binary": case "varbinary": return new SqlType(Kind.Binary, len);
				case "image": return VarBinaryMax;
				case "timestamp": case "rowversion": return new SqlType(Kind.Binary, 8);
				case "uniqueidentifier": return Guid;
				// sql_variant values are sent as nvarchar(4000), whereas SQL Server returns them
				// as sql_variant with their base type.
				case "sql_variant": return NVarChar;
			}
			return null;
		}

		static int ParseInt(string s, int def) { int v; return int.TryParse(s.Trim(), out v) ? v : def; }

		/// <summary>The SqlDbType number DeriveParameters expects (character types are reported as nvarchar).</summary>
		public short SqlDbTypeCode
		{
			get
			{
				switch (Kind)
				{
					case Kind.Int: return (short)(Size == 8 ? 0 : Size == 2 ? 16 : Size == 1 ? 20 : 8);
					case Kind.Bit: return 2;
					case Kind.Decimal: return 5;
					case Kind.Float: return (short)(Size == 4 ? 13 : 6);
					case Kind.DateTime: return 4;
					case Kind.Date: return 31;
					case Kind.String: return 12;
					case Kind.Binary: return 21;
					default: return 14;
				}
			}
		}

		#region Conversion
		public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>Converts any value coming from SQLite or from the client to this type's value (null for NULL).</summary>
		public object Coerce(object v)
		{
			if (v == null || v is DBNull) return null;
			try
			{
				switch (Kind)
				{
					case Kind.Int:
						// A string with a decimal point is truncated to an integer here, so '1.5'
						// becomes 1, whereas SQL Server fails to convert '1.5' to int with error
						// 245.
						if (v is string) { string s = ((string)v).Trim(); return s.Contains(".") ? (long)decimal.Parse(s, Inv) : long.Parse(s, Inv); }
						if (v is bool) return (bool)v ? 1L : 0L;
						if (v is double || v is float) return (long)Math.Truncate(Convert.ToDouble(v));
						// No range check is made for the declared width, so an out-of-range
						// tinyint or smallint value is not rejected with the arithmetic overflow
						// error SQL Server raises, and WriteValue then keeps only its low bytes.
						return Convert.ToInt64(v, Inv);
					case Kind.Bit:
						if (v is string) { string s = ((string)v).Trim(); return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? true : s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) ? false : throw new FormatException(); }
						return Convert.ToDecimal(v, Inv) != 0;
					case Kind.Decimal: return v is string ? decimal.Parse((string)v, NumberStyles.Float, Inv) : Convert.ToDecimal(v, Inv);
					case Kind.Float: return v is string ? double.Parse((string)v, NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv);
					case Kind.DateTime:
					case Kind.Date:
						DateTime d = v is DateTime ? (DateTime)v : v is DateTimeOffset ? ((DateTimeOffset)v).DateTime : ParseDate(Convert.ToString(v, Inv));
						return Kind == Kind.Date ? d.Date : d;
					case Kind.Guid:
						if (v is Guid) return v;
						if (v is byte[] && ((byte[])v).Length == 16) return new Guid((byte[])v);
						return new Guid(Convert.ToString(v, Inv).Trim());
					case Kind.Binary:
						if (v is byte[]) return v;
						if (v is Guid) return ((Guid)v).ToByteArray();
						return Encoding.UTF8.GetBytes(Convert.ToString(v, Inv));
					default:
						if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
						if (v is bool) return (bool)v ? "1" : "0";
						if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
						if (v is double) return ((double)v).ToString("R", Inv);
						return Convert.ToString(v, Inv);
				}
			}
			catch (Exception e) when (!(e is SqlError))
			{
				throw new SqlError(245, "Conversion failed when converting the value '" + Convert.ToString(v, Inv) + "' to data type " + this + ".");
			}
		}

		static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFF" };

		public static DateTime ParseDate(string s)
		{
			DateTime d;
			s = s.Trim();
			if (System.DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
			return System.DateTime.Parse(s, Inv);
		}

		/// <summary>The value as SQLite stores it: integers, doubles, text (dates as yyyy-MM-dd HH:mm:ss.fff, Guids in lower case) or blobs.</summary>
		public static object ToSqlite(object v)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			if (v is bool) return (bool)v ? 1L : 0L;
			if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
			if (v is Guid) return ((Guid)v).ToString("D");
			if (v is decimal || v is float) return Convert.ToDouble(v, Inv);
			if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long) return Convert.ToInt64(v);
			if (v is char) return v.ToString();
			return v;
		}

		public override string ToString()
		{
			switch (Kind)
			{
				case Kind.Int: return Size == 8 ? "bigint" : Size == 2 ? "smallint" : Size == 1 ? "tinyint" : "int";
				case Kind.Decimal: return "decimal(" + Precision + "," + Scale + ")";
				case Kind.String: return "nvarchar(" + (Size < 0 ? "max" : Size.ToString()) + ")";
				case Kind.Binary: return "varbinary(" + (Size < 0 ? "max" : Size.ToString()) + ")";
				case Kind.Guid: return "uniqueidentifier";
				default: return Kind.ToString().ToLowerInvariant();
			}
		}
		#endregion

		#region Wire format
		public void WriteTypeInfo(ByteBuf b)
		{
			switch (Kind)
			{
				case Kind.Int: b.U8(0x26).U8(Size); break;
				case Kind.Bit: b.U8(0x68).U8(1); break;
				case Kind.Decimal: b.U8(0x6A).U8(17).U8(Precision == 0 ? 38 : Precision).U8(Scale); break;
				case Kind.Float: b.U8(0x6D).U8(Size == 4 ? 4 : 8); break;
				case Kind.DateTime: b.U8(0x6F).U8(8); break;
				case Kind.Date: b.U8(0x28); break;
				case Kind.Guid: b.U8(0x24).U8(16); break;
				case Kind.String: b.U8(0xE7).U16(Plp ? 0xFFFF : Size * 2).Raw(Collation); break;
				case Kind.Binary: b.U8(0xA5).U16(Plp ? 0xFFFF : Size); break;
			}
		}

		public void WriteValue(ByteBuf b, object value)
		{
			object v = Coerce(value);
			switch (Kind)
			{
				case Kind.Int:
					if (v == null) { b.U8(0); break; }
					long l = (long)v;
					b.U8(Size);
					if (Size == 1) b.U8((byte)l); else if (Size == 2) b.Raw(BitConverter.GetBytes((short)l)); else if (Size == 4) b.I32((int)l); else b.Raw(BitConverter.GetBytes(l));
					break;
				case Kind.Bit: if (v == null) b.U8(0); else b.U8(1).U8((bool)v ? 1 : 0); break;
				case Kind.Float:
					if (v == null) b.U8(0);
					else if (Size == 4) b.U8(4).Raw(BitConverter.GetBytes((float)(double)v));
					else b.U8(8).Raw(BitConverter.GetBytes((double)v));
					break;
				case Kind.Decimal:
					if (v == null) { b.U8(0); break; }
					// The value is never checked against Precision, so a number with too many
					// digits is sent with its magnitude cut to 16 bytes, where SQL Server raises
					// an arithmetic overflow error.
					decimal dec = Math.Round((decimal)v, Math.Min((int)Scale, 28));
					int[] bits = decimal.GetBits(dec);
					BigInteger m = (new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | (uint)bits[0];
					int scale = (bits[3] >> 16) & 0xFF;
					m = scale <= Scale ? m * BigInteger.Pow(10, Scale - scale) : m / BigInteger.Pow(10, scale - Scale);
					byte[] mag = new byte[16];
					byte[] mb = m.ToByteArray();
					Buffer.BlockCopy(mb, 0, mag, 0, Math.Min(mb.Length, 16));
					b.U8(17).U8(dec < 0 ? 0 : 1).Raw(mag);
					break;
				case Kind.DateTime:
					if (v == null) { b.U8(0); break; }
					DateTime d = (DateTime)v;
					int days = (d.Date - Base1900).Days;
					long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
					if (ticks >= 300L * 86400) { days++; ticks = 0; }
					b.U8(8).I32(days).U32(ticks);
					break;
				case Kind.Date:
					if (v == null) { b.U8(0); break; }
					int dd = (((DateTime)v).Date - System.DateTime.MinValue).Days;
					b.U8(3).U8(dd & 0xFF).U8((dd >> 8) & 0xFF).U8((dd >> 16) & 0xFF);
					break;
				case Kind.Guid: if (v == null) b.U8(0); else b.U8(16).Raw(((Guid)v).ToByteArray()); break;
				case Kind.String:
				case Kind.Binary:
					byte[] data = v == null ? null : Kind == Kind.String ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
					if (Plp)
					{
						if (data == null) { b.U64(ulong.MaxValue); break; }
						b.U64((ulong)data.Length);
						if (data.Length > 0) b.U32(data.Length).Raw(data);
						b.U32(0);
					}
					else if (data == null) b.U16(0xFFFF);
					else
					{
						int max = Kind == Kind.String ? Size * 2 : Size;
						if (data.Length > max) Array.Resize(ref data, max);
						b.U16(data.Length).Raw(data);
					}
					break;
			}
		}

		/// <summary>The TYPE_INFO of a parameter sent by the client, with what is needed to read its value.</summary>
		public class Wire
		{
			public byte Tds;
			public int Len;
			public byte Precision, Scale;
			public Encoding Enc;
			public SqlType Type;
		}

		public static Wire ReadTypeInfo(ByteReader r)
		{
			Wire w = new Wire { Tds = r.U8() };
			switch (w.Tds)
			{
				case 0x30: w.Len = 1; w.Type = new SqlType(Kind.Int, 1); break;        // tinyint
				case 0x34: w.Len = 2; w.Type = SmallInt; break;
				case 0x38: w.Len = 4; w.Type = Int; break;
				case 0x7F: w.Len = 8; w.Type = BigInt; break;
				case 0x32: w.Len = 1; w.Type = Bit; break;
				case 0x3B: w.Len = 4; w.Type = new SqlType(Kind.Float, 4); break;
				case 0x3E: w.Len = 8; w.Type = Float; break;
				case 0x3D: w.Len = 8; w.Type = DateTime; break;
				case 0x3A: w.Len = 4; w.Type = DateTime; break;
				case 0x3C: w.Len = 8; w.Type = new SqlType(Kind.Decimal, 17, 19, 4); break;
				case 0x7A: w.Len = 4; w.Type = new SqlType(Kind.Decimal, 17, 10, 4); break;
				case 0x26: w.Len = r.U8(); w.Type = new SqlType(Kind.Int, w.Len); break;
				case 0x68: w.Len = r.U8(); w.Type = Bit; break;
				case 0x6D: w.Len = r.U8(); w.Type = new SqlType(Kind.Float, w.Len); break;
				case 0x6E: w.Len = r.U8(); w.Type = new SqlType(Kind.Decimal, 17, (byte)(w.Len == 4 ? 10 : 19), 4); break;
				case 0x6F: w.Len = r.U8(); w.Type = DateTime; break;
				case 0x24: w.Len = r.U8(); w.Type = Guid; break;
				case 0x6A: case 0x6C: w.Len = r.U8(); w.Precision = r.U8(); w.Scale = r.U8(); w.Type = new SqlType(Kind.Decimal, 17, w.Precision, w.Scale); break;
				case 0x28: w.Type = new SqlType(Kind.Date); break;
				case 0x29: case 0x2A: case 0x2B: w.Scale = r.U8(); w.Type = w.Tds == 0x29 ? NVarChar : DateTime; break;
				case 0xE7: case 0xEF: case 0xA7: case 0xAF:
					w.Len = r.U16();
					byte[] coll = r.Bytes(5);
					if (w.Tds == 0xA7 || w.Tds == 0xAF) w.Enc = CodePage(coll);
					w.Type = new SqlType(Kind.String, w.Len == 0xFFFF ? -1 : (w.Tds == 0xE7 || w.Tds == 0xEF ? w.Len / 2 : w.Len));
					break;
				case 0xA5: case 0xAD: w.Len = r.U16(); w.Type = new SqlType(Kind.Binary, w.Len == 0xFFFF ? -1 : w.Len); break;
				case 0x63: case 0x23: w.Len = (int)r.U32(); coll = r.Bytes(5); if (w.Tds == 0x23) w.Enc = CodePage(coll); w.Type = NVarCharMax; break;
				case 0x22: w.Len = (int)r.U32(); w.Type = VarBinaryMax; break;
				case 0xF1: if (r.U8() != 0) throw new SqlError(206, "Typed xml parameters are not supported."); w.Len = 0xFFFF; w.Type = NVarCharMax; break;
				default: throw new SqlError(8009, "The stand-in does not support parameter type 0x" + w.Tds.ToString("X2") + ".");
			}
			return w;
		}

		static Encoding CodePage(byte[] coll)
		{
			try { return Encoding.GetEncoding(new CultureInfo(coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16)).TextInfo.ANSICodePage); }
			catch (Exception) { return Encoding.GetEncoding(1252); }
		}

		public static object ReadValue(ByteReader r, Wire w)
		{
			switch (w.Tds)
			{
				case 0x30: case 0x34: case 0x38: case 0x7F: case 0x32: case 0x3B: case 0x3E: case 0x3D: case 0x3A: case 0x3C: case 0x7A:
					return Fixed(r, w.Tds, w.Len);
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
					int n = r.U8();
					if (n == 0) return null;
					if (w.Tds == 0x24) return new Guid(r.Bytes(16));
					byte t = w.Tds == 0x26 ? (byte)(n == 1 ? 0x30 : n == 2 ? 0x34 : n == 4 ? 0x38 : 0x7F) : w.Tds == 0x68 ? (byte)0x32
						: w.Tds == 0x6D ? (byte)(n == 4 ? 0x3B : 0x3E) : w.Tds == 0x6E ? (byte)(n == 4 ? 0x7A : 0x3C) : (byte)(n == 4 ? 0x3A : 0x3D);
					return Fixed(r, t, n);
				case 0x6A: case 0x6C:
					n = r.U8();
					if (n == 0) return null;
					bool positive = r.U8() == 1;
					byte[] mag = r.Bytes(n - 1);
					BigInteger m = new BigInteger(Concat(mag, new byte[] { 0 }));
					decimal value = (decimal)m / (decimal)BigInteger.Pow(10, w.Scale);
					return positive ? value : -value;
				case 0x28:
					if (r.U8() == 0) return null;
					return System.DateTime.MinValue.AddDays(r.U8() | (r.U8() << 8) | (r.U8() << 16));
				case 0x29: case 0x2A: case 0x2B:
					n = r.U8();
					if (n == 0) return null;
					int tlen = w.Scale <= 2 ? 3 : w.Scale <= 4 ? 4 : 5;
					byte[] tb = r.Bytes(tlen);
					long units = 0;
					for (int i = tlen - 1; i >= 0; i--) units = (units << 8) | tb[i];
					TimeSpan time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - w.Scale));
					if (w.Tds == 0x29) return time.ToString();
					DateTime date = System.DateTime.MinValue.AddDays(r.U8() | (r.U8() << 8) | (r.U8() << 16)).Add(time);
					if (w.Tds == 0x2B) date = date.AddMinutes((short)r.U16());
					return date;
				case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: case 0xF1:
					byte[] data;
					if (w.Len == 0xFFFF) data = ReadPlp(r);
					else { int len = r.U16(); data = len == 0xFFFF ? null : r.Bytes(len); }
					return Decode(data, w);
				case 0x63: case 0x23: case 0x22:
					uint l = r.U32();
					return Decode(l == 0xFFFFFFFF ? null : r.Bytes((int)l), w);
			}
			throw new SqlError(8009, "Unsupported parameter type.");
		}

		static object Decode(byte[] data, Wire w)
		{
			if (data == null) return null;
			switch (w.Tds)
			{
				case 0xA5: case 0xAD: case 0x22: return data;
				case 0xA7: case 0xAF: case 0x23: return (w.Enc ?? Encoding.GetEncoding(1250)).GetString(data);
				default: return Encoding.Unicode.GetString(data);
			}
		}

		static byte[] ReadPlp(ByteReader r)
		{
			ulong total = r.U64();
			if (total == ulong.MaxValue) return null;
			MemoryStream ms = new MemoryStream();
			for (uint chunk = r.U32(); chunk != 0; chunk = r.U32()) { byte[] c = r.Bytes((int)chunk); ms.Write(c, 0, c.Length); }
			return ms.ToArray();
		}

		static byte[] Concat(byte[] a, byte[] b) { byte[] c = new byte[a.Length + b.Length]; a.CopyTo(c, 0); b.CopyTo(c, a.Length); return c; }

		static object Fixed(ByteReader r, byte tds, int len)
		{
			switch (tds)
			{
				case 0x30: return (long)r.U8();
				case 0x34: return (long)(short)r.U16();
				case 0x38: return (long)(int)r.U32();
				case 0x7F: return (long)r.U64();
				case 0x32: return r.U8() != 0;
				case 0x3B: return (double)BitConverter.ToSingle(r.Bytes(4), 0);
				case 0x3E: return BitConverter.ToDouble(r.Bytes(8), 0);
				case 0x3C: long hi = (int)r.U32(); long lo = r.U32(); return ((hi << 32) | lo) / 10000m;
				case 0x7A: return (int)r.U32() / 10000m;
				case 0x3A: int sd = r.U16(); int mins = r.U16(); return Base1900.AddDays(sd).AddMinutes(mins);
				default: int days = (int)r.U32(); uint t = r.U32(); return Base1900.AddDays(days).AddMilliseconds(Math.Round(t / 0.3));
			}
		}
		#endregion
	}

	/// <summary>A result column and a buffered result set.</summary>
	public class Column
	{
		public string Name;
		public SqlType Type;
		public Column(string name, SqlType type) { Name = name; Type = type; }
	}

	public class ResultSet
	{
		public List<Column> Columns = new List<Column>();
		public List<object[]> Rows = new List<object[]>();
	}

	/// <summary>Writes the response tokens of one request; Finish() makes the last DONE token final.</summary>
	public class TokenWriter
	{
		public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
		public const int CmdSelect = 0xC1;
		public readonly ByteBuf B = new ByteBuf();
		long lastDone = -1;
		bool lastIsDone;
		public int ProcDepth;   // > 0 while statements of a procedure or sp_executesql run

		public void EnvChange(int type, string newValue, string oldValue)
		{
			ByteBuf v = new ByteBuf().U8(type).BVarChar(newValue).BVarChar(oldValue);
			B.U8(0xE3).U16((int)v.Length).Raw(v.ToArray());
		}

		public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue)
		{
			ByteBuf v = new ByteBuf().U8(type).U8(newValue.Length).Raw(newValue).U8(oldValue.Length).Raw(oldValue);
			B.U8(0xE3).U16((int)v.Length).Raw(v.ToArray());
		}

		public void Message(bool error, int number, string text, string proc)
		{
			// The server name STANDIN, state 1 and line number 1 are fixed, and severity is always
			// 16 for errors or 0 otherwise, unlike SQL Server, which reports each message's real
			// severity, state and line.
			ByteBuf v = new ByteBuf().I32(number).U8(1).U8(error ? 16 : 0).UsVarChar(text).BVarChar("STANDIN").BVarChar(proc ?? "").I32(1);
			B.U8(error ? 0xAA : 0xAB).U16((int)v.Length).Raw(v.ToArray());
		}

		public void Result(ResultSet rs)
		{
			B.U8(0x81).U16(rs.Columns.Count);
			foreach (Column c in rs.Columns)
			{
				// These flags are the same for every column whatever its data, whereas SQL Server
				// sets them from each column's actual definition.
				B.U32(0).U16(0x01 | 0x08);   // nullable, updateability unknown
				c.Type.WriteTypeInfo(B);
				B.BVarChar(c.Name);
			}
			foreach (object[] row in rs.Rows)
			{
				B.U8(0xD1);
				for (int i = 0; i < row.Length; i++) rs.Columns[i].Type.WriteValue(B, row[i]);
			}
		}

		public void Done(int status, int curCmd, long rows)
		{
			lastDone = B.Length;
			lastIsDone = ProcDepth == 0;
			B.U8(ProcDepth > 0 ? 0xFF : 0xFD).U16(status | DoneMore).U16(curCmd).U64((ulong)rows);
		}

		public void ReturnStatus(int status) { B.U8(0x79).I32(status); }

		public void ReturnValue(int ordinal, string name, SqlType type, object value)
		{
			B.U8(0xAC).U16(ordinal).BVarChar(name).U8(0x01).U32(0).U16(0x01);
			type.WriteTypeInfo(B);
			type.WriteValue(B, value);
		}

		/// <summary>Closes the response: DONEPROC for an RPC, otherwise the last DONE loses its MORE bit (or a DONE is added).</summary>
		public byte[] Finish(bool rpc, bool error, bool attention = false)
		{
			int status = (error ? DoneError : 0) | (attention ? DoneAttn : 0);
			if (rpc) B.U8(0xFE).U16(status).U16(0).U64(0);
			else if (lastIsDone && lastDone + 13 == B.Length && !error)
			{
				B.S.Position = lastDone + 1;
				int st = B.S.ReadByte() & ~DoneMore;
				B.S.Position = lastDone + 1;
				B.S.WriteByte((byte)st);
				B.S.Position = B.S.Length;
			}
			else B.U8(0xFD).U16(status).U16(0).U64(0);
			return B.ToArray();
		}
	}
}
