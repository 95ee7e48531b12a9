using System;
using System.Security.Cryptography;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uzivatelsky ucet (tabulka Account). Heslo se uklada jen jako otisk PBKDF2 (SHA-256) s
	/// nahodnou soli ve tvaru PBKDF2$iterace$sul$otisk.
	/// </summary>
	public class Account : ISObjectBase
	{
		private const int HASH_ITERATIONS = 10000;
		private const string HASH_PREFIX = "PBKDF2";

		private AccountAttributes _Attributes = new AccountAttributes();
		private AccountGroup _AccessGroup = null;
		private Subject _Subject = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new AccountAttributes(); }

		public int IDAccount
		{
			get { CheckAttributes("IDAccount"); return _Attributes.IDAccount; }
			set { _Attributes.IDAccount = SetAttrribute(ref _Attributes.IDAccount, value); }
		}

		public string Username
		{
			get { CheckAttributes("Username"); return _Attributes.Username; }
			set { _Attributes.Username = SetAttrribute(ref _Attributes.Username, value); }
		}

		public string HashPassword
		{
			get { CheckAttributes("HashPassword"); return _Attributes.HashPassword; }
		}

		/// <summary>
		/// Nastavi nove heslo (ulozi se jen jeho otisk).
		/// </summary>
		public string Password
		{
			set { _Attributes.HashPassword = SetAttrribute(ref _Attributes.HashPassword, CreatePasswordHash(value)); }
		}

		public bool Disabled
		{
			get { CheckAttributes("Disabled"); return _Attributes.Disabled; }
			set { _Attributes.Disabled = SetAttrribute(ref _Attributes.Disabled, value); }
		}

		public bool IsAnonymous
		{
			get { CheckAttributes("IsAnonymous"); return _Attributes.IsAnonymous; }
		}

		public int IDRole
		{
			get { CheckAttributes("IDRole"); return _Attributes.IDRole; }
			set { _Attributes.IDRole = SetAttrribute(ref _Attributes.IDRole, value); }
		}

		public bool IsAdmin
		{
			get { return IDRole == (int)EnumRole.Admin; }
		}

		public bool IsMerchant
		{
			get { return IDRole == (int)EnumRole.ErMerchant; }
		}

		/// <summary>
		/// Skupina, ktera uctu dava pristup do Designeru; null = zadna.
		/// </summary>
		public AccountGroup AccessGroup
		{
			get { return _AccessGroup = (AccountGroup)GetPropertyValue("AccessGroup", _AccessGroup, _Attributes.IDAccessGroup); }
			set { _AccessGroup = (AccountGroup)SetProperty(_AccessGroup, value, ref _Attributes.IDAccessGroup, value != null ? value.IDAccountGroup : int.MinValue); }
		}

		/// <summary>
		/// Subjekt (osoba, firma) uctu; null = zadny.
		/// </summary>
		public Subject Subject
		{
			get { CheckAttributes("IDSubject"); return _Subject = (Subject)GetPropertyValue("Subject", _Subject, _Attributes.IDSubject); }
			set { _Subject = (Subject)SetProperty(_Subject, value, ref _Attributes.IDSubject, value != null ? value.IDSubject : int.MinValue); }
		}

		/// <summary>
		/// Odpovida heslo ulozenemu otisku; ucet bez hesla neodpovida nikdy.
		/// </summary>
		public bool CheckPassword(string password)
		{
			string[] parts = HashPassword.Split('$');
			int iterations;
			if (parts.Length != 4 || parts[0] != HASH_PREFIX || !int.TryParse(parts[1], out iterations))
				return false;
			byte[] salt = Convert.FromBase64String(parts[2]);
			byte[] expected = Convert.FromBase64String(parts[3]);
			byte[] actual = DeriveHash(password ?? string.Empty, salt, iterations, expected.Length);
			int diff = 0;
			for (int i = 0; i < expected.Length; i++)
				diff |= expected[i] ^ actual[i];
			return diff == 0;
		}

		private static byte[] DeriveHash(string password, byte[] salt, int iterations, int length)
		{
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations, HashAlgorithmName.SHA256))
				return pbkdf2.GetBytes(length);
		}

		private static string CreatePasswordHash(string password)
		{
			byte[] salt = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
				rng.GetBytes(salt);
			byte[] hash = DeriveHash(password ?? string.Empty, salt, HASH_ITERATIONS, 32);
			return string.Join("$", HASH_PREFIX, HASH_ITERATIONS.ToString(), Convert.ToBase64String(salt), Convert.ToBase64String(hash));
		}

		public Account(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Account(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Account(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
