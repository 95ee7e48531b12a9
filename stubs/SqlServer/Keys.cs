// Keys of the SQL Server stand-in (the business layer's personal-data key): certificates protected by a password
// (CREATE CERTIFICATE .. ENCRYPTION BY PASSWORD), symmetric keys encrypted by a certificate (CREATE SYMMETRIC KEY ..
// ENCRYPTION BY CERTIFICATE), both kept in the tables __certificates and __symmetric_keys of their database. OPEN
// SYMMETRIC KEY .. DECRYPTION BY CERTIFICATE .. WITH PASSWORD opens a key for the session when the certificate's
// password is right (a wrong one is refused as SQL Server refuses it); CLOSE SYMMETRIC KEY closes it. EncryptByKey,
// DecryptByKey and Key_GUID work with the keys the session has open: AES-256 (CBC) keyed from the certificate's password
// and the key's own salt, the ciphertext being the key's GUID, the IV and the encrypted bytes (text as UTF-8).
// Key_GUID gives the GUID of an open key only (SQL Server gives it for any key; without the open key EncryptByKey is
// NULL either way).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
	public partial class Executor
	{
		const int KeyIterations = 10000;

		/// <summary>The keys each session has open (by spid): GUID and key bytes, for the SQLite functions below.</summary>
		internal static readonly ConcurrentDictionary<int, ConcurrentDictionary<Guid, OpenKey>> OpenKeys = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, OpenKey>>();

		internal class OpenKey
		{
			public string Database, Name;
			public byte[] Material;
		}

		ConcurrentDictionary<Guid, OpenKey> SessionKeys
		{
			get { return OpenKeys.GetOrAdd(spid, id => new ConcurrentDictionary<Guid, OpenKey>()); }
		}

		void KeyTables()
		{
			ExecSqlite("CREATE TABLE IF NOT EXISTS __certificates (name TEXT PRIMARY KEY COLLATE NOCASE, subject TEXT, salt BLOB, verifier BLOB)");
			ExecSqlite("CREATE TABLE IF NOT EXISTS __symmetric_keys (name TEXT PRIMARY KEY COLLATE NOCASE, guid TEXT, algorithm TEXT, certificate TEXT COLLATE NOCASE, salt BLOB)");
		}

		/// <summary>The value after NAME = (a string, or a variable's value), else null.</summary>
		string Option(List<Tok> t, string name)
		{
			int i = t.FindIndex(x => x.Is(name));
			if (i < 0 || i + 2 >= t.Count || !t[i + 1].IsOp("=")) return null;
			return t[i + 2].Type == T.Var ? Convert.ToString(Get(t[i + 2].Name).Value, CultureInfo.InvariantCulture) : t[i + 2].Name;
		}

		/// <summary>The name after the words first, second (e.g. BY CERTIFICATE x), else null.</summary>
		static string After(List<Tok> t, string first, string second)
		{
			for (int i = 0; i + 2 < t.Count; i++)
				if (t[i].Is(first) && t[i + 1].Is(second)) return t[i + 2].Name;
			return null;
		}

		object[] KeyRow(string sql, params object[] values)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, Conn))
			{
				for (int i = 0; i < values.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
				try
				{
					using (SqliteDataReader r = cmd.ExecuteReader())
						return r.Read() ? new object[] { r.GetValue(0), r.FieldCount > 1 ? r.GetValue(1) : null, r.FieldCount > 2 ? r.GetValue(2) : null, r.FieldCount > 3 ? r.GetValue(3) : null } : null;
				}
				catch (SqliteException e) { throw Map(e); }
			}
		}

		static byte[] Derive(string password, byte[] salt)
		{
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password ?? string.Empty, salt, KeyIterations))
				return pbkdf2.GetBytes(32);
		}

		static byte[] Salt()
		{
			byte[] salt = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
			return salt;
		}

		/// <summary>CREATE CERTIFICATE name ENCRYPTION BY PASSWORD = 'p' WITH SUBJECT = 's'</summary>
		void CreateCertificate(List<Tok> t)
		{
			string name = t[2].Name, password = Option(t, "PASSWORD");
			if (password == null || After(t, "ENCRYPTION", "BY") == null)
				throw new SqlError(15581, "Please create a master key in the database or open the master key in the session before performing this operation.");
			KeyTables();
			if (KeyRow("SELECT name FROM __certificates WHERE name = @p0", name) != null)
				throw new SqlError(15232, "A certificate with name '" + name + "' already exists or this certificate already has been added to the database.");
			byte[] salt = Salt();
			KeyRow("INSERT INTO __certificates (name, subject, salt, verifier) VALUES (@p0, @p1, @p2, @p3)", name, Option(t, "SUBJECT"), salt, Derive(password, salt));
		}

		/// <summary>CREATE SYMMETRIC KEY name WITH ALGORITHM = AES_256 ENCRYPTION BY CERTIFICATE cert</summary>
		void CreateSymmetricKey(List<Tok> t)
		{
			string name = t[3].Name, certificate = After(t, "BY", "CERTIFICATE");
			if (certificate == null) throw new SqlError(40000, "CREATE SYMMETRIC KEY without ENCRYPTION BY CERTIFICATE is not supported by the SQL Server stand-in.");
			KeyTables();
			if (KeyRow("SELECT name FROM __certificates WHERE name = @p0", certificate) == null)
				throw new SqlError(15151, "Cannot find the certificate '" + certificate + "', because it does not exist or you do not have permission.");
			if (KeyRow("SELECT name FROM __symmetric_keys WHERE name = @p0", name) != null)
				throw new SqlError(15282, "A key with name '" + name + "' or user defined unique identifier already exists or you do not have permissions to create it.");
			KeyRow("INSERT INTO __symmetric_keys (name, guid, algorithm, certificate, salt) VALUES (@p0, @p1, @p2, @p3, @p4)",
				name, Guid.NewGuid().ToString(), Option(t, "ALGORITHM"), certificate, Salt());
		}

		/// <summary>The stored key of that name (guid, certificate, salt) in the current database, else error 15151.</summary>
		object[] FindKey(string name)
		{
			KeyTables();
			object[] key = KeyRow("SELECT guid, certificate, salt FROM __symmetric_keys WHERE name = @p0", name);
			if (key == null) throw new SqlError(15151, "Cannot find the symmetric key '" + name + "', because it does not exist or you do not have permission.");
			return key;
		}

		/// <summary>OPEN SYMMETRIC KEY k DECRYPTION BY CERTIFICATE c [WITH PASSWORD = 'p'], CLOSE SYMMETRIC KEY k, CLOSE ALL SYMMETRIC KEYS</summary>
		void SymmetricKey(List<Tok> t)
		{
			ConcurrentDictionary<Guid, OpenKey> open = SessionKeys;
			OpenKey removed;
			if (t[0].Is("CLOSE") && t[1].Is("ALL"))
			{
				open.Clear();
				return;
			}
			string name = t[3].Name;
			object[] key = FindKey(name);
			Guid guid = new Guid(Convert.ToString(key[0]));
			if (t[0].Is("CLOSE"))
			{
				if (!open.TryRemove(guid, out removed)) throw new SqlError(15315, "The key '" + name + "' is not open. Please open the key before using it.");
				return;
			}
			if (open.ContainsKey(guid)) return;
			string certificate = After(t, "BY", "CERTIFICATE");
			if (certificate == null) throw new SqlError(40000, "OPEN SYMMETRIC KEY without DECRYPTION BY CERTIFICATE is not supported by the SQL Server stand-in.");
			object[] cert = KeyRow("SELECT salt, verifier FROM __certificates WHERE name = @p0", certificate);
			if (cert == null) throw new SqlError(15151, "Cannot find the certificate '" + certificate + "', because it does not exist or you do not have permission.");
			if (!string.Equals(Convert.ToString(key[1]), certificate, StringComparison.OrdinalIgnoreCase))
				throw new SqlError(15313, "The key is not encrypted using the specified decryptor.");
			string password = Option(t, "PASSWORD");
			if (!Derive(password, (byte[])cert[0]).SequenceEqual((byte[])cert[1]))
				throw new SqlError(15466, "An error occurred during decryption.");
			open[guid] = new OpenKey { Database = Database, Name = name, Material = Derive(password, (byte[])key[2]) };
		}

		void ForgetKeys()
		{
			ConcurrentDictionary<Guid, OpenKey> open;
			OpenKeys.TryRemove(spid, out open);
		}
	}

	public static partial class Functions
	{
		static Executor.OpenKey Key(object spid, Guid guid)
		{
			ConcurrentDictionary<Guid, Executor.OpenKey> open;
			Executor.OpenKey key;
			return Executor.OpenKeys.TryGetValue(Convert.ToInt32(spid), out open) && open.TryGetValue(guid, out key) ? key : null;
		}

		static byte[] Bytes(object v)
		{
			return v is byte[] ? (byte[])v : Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
		}

		/// <summary>Key_GUID(name): the GUID of the key of that name the session has open, else NULL.</summary>
		[SqliteFunction(Name = "T_KEY_GUID", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class KeyGuid : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				ConcurrentDictionary<Guid, Executor.OpenKey> open;
				if (a[1] is DBNull || !Executor.OpenKeys.TryGetValue(Convert.ToInt32(a[0]), out open)) return null;
				string name = Convert.ToString(a[1]);
				return open.Where(k => string.Equals(k.Value.Name, name, StringComparison.OrdinalIgnoreCase)).Select(k => k.Key.ToString()).FirstOrDefault();
			}
		}

		/// <summary>EncryptByKey(guid, value): NULL when the session hasn't that key open.</summary>
		[SqliteFunction(Name = "T_ENCRYPTBYKEY", Arguments = 3, FuncType = FunctionType.Scalar)]
		public class EncryptByKey : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				if (a[1] is DBNull || a[2] is DBNull) return null;
				Guid guid = new Guid(Convert.ToString(a[1]));
				Executor.OpenKey key = Key(a[0], guid);
				if (key == null) return null;
				using (Aes aes = Aes.Create())
				{
					aes.Key = key.Material;
					aes.GenerateIV();
					using (MemoryStream s = new MemoryStream())
					{
						s.Write(guid.ToByteArray(), 0, 16);
						s.Write(aes.IV, 0, 16);
						byte[] plain = Bytes(a[2]);
						using (ICryptoTransform enc = aes.CreateEncryptor())
						{
							byte[] cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
							s.Write(cipher, 0, cipher.Length);
						}
						return s.ToArray();
					}
				}
			}
		}

		/// <summary>DecryptByKey(ciphertext): the bytes encrypted, NULL when the session hasn't the key (named in the
		/// ciphertext) open or the value isn't its ciphertext.</summary>
		[SqliteFunction(Name = "T_DECRYPTBYKEY", Arguments = 2, FuncType = FunctionType.Scalar)]
		public class DecryptByKey : SqliteFunction
		{
			public override object Invoke(object[] a)
			{
				byte[] data = a[1] as byte[];
				if (data == null || data.Length < 48) return null;
				byte[] guid = new byte[16], iv = new byte[16];
				Array.Copy(data, guid, 16);
				Array.Copy(data, 16, iv, 0, 16);
				Executor.OpenKey key = Key(a[0], new Guid(guid));
				if (key == null) return null;
				try
				{
					using (Aes aes = Aes.Create())
					using (ICryptoTransform dec = aes.CreateDecryptor(key.Material, iv))
						return dec.TransformFinalBlock(data, 32, data.Length - 32);
				}
				catch (CryptographicException) { return null; }
			}
		}
	}
}
