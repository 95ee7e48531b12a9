using System;
using System.Security.Cryptography;
using System.Text;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Otisky hesel starsich verzi (MD5 hesla v UTF-16 jako Base64, nejvyse 30 znaku, jak je zapisuje installdb.sql a jak
	/// je obchod predava pri stazeni otisku): RehashPasswordHash je bez znalosti hesla prevede na otisk PBKDF2 se soli
	/// spocitany ze stareho otisku (PBKDF2MD5$iterace$sul$otisk), ktery CheckPassword overi pres stary otisk zadaneho hesla.
	/// </summary>
	public partial class Account
	{
		private const string LEGACY_HASH_PREFIX = "PBKDF2MD5";

		/// <summary>
		/// Prevede stary otisk hesla na novy (zmena se ulozi s uctem); otisk PBKDF2 a ucet bez otisku zustanou beze zmeny.
		/// </summary>
		public void RehashPasswordHash()
		{
			string hash = HashPassword;
			if (hash == null || hash.StartsWith(HASH_PREFIX + "$") || hash.StartsWith(LEGACY_HASH_PREFIX + "$"))
				return;
			byte[] salt = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
				rng.GetBytes(salt);
			byte[] rehashed = DeriveHash(hash, salt, HASH_ITERATIONS, 32);
			_Attributes.HashPassword = SetAttrribute(ref _Attributes.HashPassword,
				string.Join("$", LEGACY_HASH_PREFIX, HASH_ITERATIONS.ToString(), Convert.ToBase64String(salt), Convert.ToBase64String(rehashed)));
		}

		private static string LegacyPasswordHash(string password)
		{
			using (MD5 md5 = MD5.Create())
				return Convert.ToBase64String(md5.ComputeHash(Encoding.Unicode.GetBytes(password ?? string.Empty)));
		}
	}
}
