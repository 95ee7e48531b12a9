using System;
using System.Security.Cryptography;

namespace Quaretix.InShop.BusinessLayer.Encryption
{
	/// <summary>
	/// Sifrovani osobnich udaju (AES): hesla klicu se generuji nahodne.
	/// </summary>
	public static class AesEncryption
	{
		private const string UPPER = "ABCDEFGHJKLMNPQRSTUVWXYZ";
		private const string LOWER = "abcdefghijkmnopqrstuvwxyz";
		private const string DIGITS = "23456789";
		private const string SPECIAL = "!#%+-=?_";

		/// <summary>
		/// Nahodne heslo dane delky (nejmene 4 znaky) z kryptografickeho generatoru; obsahuje velke a male pismeno,
		/// cislici i zvlastni znak, aby vyhovelo pravidlum slozitosti hesel SQL Serveru.
		/// </summary>
		public static string GenerateRNGPassword(int length)
		{
			if (length < 4)
				throw new ArgumentOutOfRangeException("length");
			string[] groups = { UPPER, LOWER, DIGITS, SPECIAL };
			string all = UPPER + LOWER + DIGITS + SPECIAL;
			char[] password = new char[length];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				for (int i = 0; i < length; i++)
				{
					string source = i < groups.Length ? groups[i] : all;
					password[i] = source[next(rng, source.Length)];
				}
				// znaky povinnych skupin na nahodna mista
				for (int i = length - 1; i > 0; i--)
				{
					int j = next(rng, i + 1);
					char c = password[i]; password[i] = password[j]; password[j] = c;
				}
			}
			return new string(password);
		}

		/// <summary>
		/// Klic AES (256 bitu) odvozeny z hesla (sifrovani dat vymeny).
		/// </summary>
		public static byte[] GenerateKey(string password)
		{
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, System.Text.Encoding.UTF8.GetBytes("Quaretix.InShop.Exchange"), 10000))
				return derive.GetBytes(32);
		}

		private static int next(RandomNumberGenerator rng, int max)
		{
			byte[] b = new byte[4];
			rng.GetBytes(b);
			return (int)(BitConverter.ToUInt32(b, 0) % (uint)max);
		}
	}
}
