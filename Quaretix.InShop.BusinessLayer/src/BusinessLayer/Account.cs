using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Quaretix.InShop.BusinessLayer.Invoices;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uzivatelsky ucet (tabulka Account). Heslo se uklada jen jako otisk PBKDF2 (SHA-256) s
	/// nahodnou soli ve tvaru PBKDF2$iterace$sul$otisk.
	/// </summary>
	public partial class Account : ISObjectBase
	{
		private const int HASH_ITERATIONS = 10000;
		private const string HASH_PREFIX = "PBKDF2";

		private AccountAttributes _Attributes = new AccountAttributes();
		private AccountGroup _AccessGroup = null;
		private Subject _Subject = null;
		private Language _Language = null;
		private Currency _Currency = null;
		private DeliveryMethod _DeliveryMethod = null;
		private PaymentMethod _PaymentMethod = null;
		private PriceList _PreSelectPriceList = null;
		private RightsHolder _RightsHolder = null;
		private AccountInAccountGroupCollection _AccountInAccountGroups = null;
		private OrderCollection _Orders = null;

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
		/// Jazyk zakaznika; null = vychozi jazyk obchodu.
		/// </summary>
		public Language Language
		{
			get { CheckAttributes("IDLanguage"); return _Language = (Language)GetPropertyValue("Language", _Language, _Attributes.IDLanguage); }
			set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		public int IDCurrency
		{
			get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
		}

		/// <summary>
		/// Mena zakaznika; null = mena obchodu.
		/// </summary>
		public Currency Currency
		{
			get { CheckAttributes("IDCurrency"); return _Currency = (Currency)GetPropertyValue("Currency", _Currency, _Attributes.IDCurrency); }
			set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
		}

		/// <summary>
		/// Predvoleny zpusob dopravy; null = zadny.
		/// </summary>
		public DeliveryMethod DeliveryMethod
		{
			get { CheckAttributes("IDDeliveryMethod"); return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, _Attributes.IDDeliveryMethod); }
			set { _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : int.MinValue); }
		}

		/// <summary>
		/// Predvoleny zpusob platby; null = zadny.
		/// </summary>
		public PaymentMethod PaymentMethod
		{
			get { CheckAttributes("IDPaymentMethod"); return _PaymentMethod = (PaymentMethod)GetPropertyValue("PaymentMethod", _PaymentMethod, _Attributes.IDPaymentMethod); }
			set { _PaymentMethod = (PaymentMethod)SetProperty(_PaymentMethod, value, ref _Attributes.IDPaymentMethod, value != null ? value.IDPaymentMethod : int.MinValue); }
		}

		/// <summary>
		/// Cenik, ktery se zakaznikovi predvoli; null = zadny.
		/// </summary>
		public PriceList PreSelectPriceList
		{
			get { CheckAttributes("IDPreSelectPriceList"); return _PreSelectPriceList = (PriceList)GetPropertyValue("PreSelectPriceList", _PreSelectPriceList, _Attributes.IDPreSelectPriceList); }
			set { _PreSelectPriceList = (PriceList)SetProperty(_PreSelectPriceList, value, ref _Attributes.IDPreSelectPriceList, value != null ? value.IDPriceList : int.MinValue); }
		}

		/// <summary>
		/// Drzitel prav a slev uctu; ucet bez nej dostane novy, ktery se ulozi s uctem.
		/// </summary>
		public RightsHolder RightsHolder
		{
			get
			{
				CheckAttributes("IDRightsHolder");
				_RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, _Attributes.IDRightsHolder);
				if (_RightsHolder == null)
				{
					RightsHolder holder = new RightsHolder(_BusinessCore);
					holder.RightsHolderType = 1;
					_RightsHolder = (RightsHolder)SetProperty(_RightsHolder, holder, ref _Attributes.IDRightsHolder, int.MinValue);
				}
				return _RightsHolder;
			}
		}

		public string Note
		{
			get { CheckAttributes("Note"); return _Attributes.Note; }
			set { _Attributes.Note = SetAttrribute(ref _Attributes.Note, value); }
		}

		/// <summary>
		/// Zakaznik chce dostavat novinky e-mailem.
		/// </summary>
		public bool SendNews
		{
			get { CheckAttributes("SendNews"); return _Attributes.SendNews; }
			set { _Attributes.SendNews = SetAttrribute(ref _Attributes.SendNews, value); }
		}

		/// <summary>
		/// Dodaci adresa zakaznika se smi zverejnit.
		/// </summary>
		public bool PublicDeliveryAddress
		{
			get { CheckAttributes("PublicDeliveryAddress"); return _Attributes.PublicDeliveryAddress; }
			set { _Attributes.PublicDeliveryAddress = SetAttrribute(ref _Attributes.PublicDeliveryAddress, value); }
		}

		/// <summary>
		/// Posledni prihlaseni uctu.
		/// </summary>
		public DateTime LastAccess
		{
			get { CheckAttributes("LastAccess"); return _Attributes.LastAccess; }
			set { _Attributes.LastAccess = SetAttrribute(ref _Attributes.LastAccess, value); }
		}

		/// <summary>
		/// Pristup uctu k vernostnim bodum (0 az 3).
		/// </summary>
		public int PointsAccountAccess
		{
			get { CheckAttributes("PointsAccountAccess"); return _Attributes.PointsAccountAccess; }
			set { _Attributes.PointsAccountAccess = SetAttrribute(ref _Attributes.PointsAccountAccess, value); }
		}

		/// <summary>
		/// Zakaznik je dealer (velkoobchodni odberatel).
		/// </summary>
		public bool IsDealer
		{
			get { CheckAttributes("IsDealer"); return _Attributes.IsDealer; }
			set { _Attributes.IsDealer = SetAttrribute(ref _Attributes.IsDealer, value); }
		}

		/// <summary>
		/// Do kdy plati heslo; nezadano = bez omezeni.
		/// </summary>
		public DateTime PasswordValidTo
		{
			get { CheckAttributes("PasswordValidTo"); return _Attributes.PasswordValidTo; }
			set { _Attributes.PasswordValidTo = SetAttrribute(ref _Attributes.PasswordValidTo, value); }
		}

		/// <summary>
		/// Platnost hesla skoncila; uzivatel si ho musi zmenit.
		/// </summary>
		public bool PasswordExpired
		{
			get { return PasswordValidTo != DBEngine.DATETIME_NULL_VALUE && PasswordValidTo <= DateTime.Now; }
		}

		/// <summary>
		/// Jmeno kontaktni osoby (kontaktni adresa subjektu).
		/// </summary>
		public string ContactPersonFirstName
		{
			get { return Subject != null && Subject.ContactAddress != null ? Subject.ContactAddress.FirstName : string.Empty; }
		}

		public string ContactPersonSurname
		{
			get { return Subject != null && Subject.ContactAddress != null ? Subject.ContactAddress.Surname : string.Empty; }
		}

		public string ContactPersonEmail
		{
			get { return Subject != null && Subject.ContactAddress != null ? Subject.ContactAddress.Email : string.Empty; }
		}

		/// <summary>
		/// Klic jazyka uctu (Language), bez jazyka int.MinValue.
		/// </summary>
		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		/// <summary>
		/// Ucet vidi jen koncove ceny; obchod priznak drzi po dobu session navstevnika, v databazi se nevede.
		/// </summary>
		public bool HasOnlyEndPrices { get; set; }

		/// <summary>
		/// Pripravi ucet na zmeny (PrepareForUpdate); s Reload ho predtim znovu nacte z databaze.
		/// </summary>
		public void AssignForUpdate(bool Reload)
		{
			if (Reload && !IsNew)
				Load(PrimaryKey);
			PrepareForUpdate();
		}

		/// <summary>
		/// Libovolny udaj, ktery si k uctu ulozi volajici (neuklada se).
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Role uctu (IDRole).
		/// </summary>
		public Role AccountRole
		{
			get { return new Role(_BusinessCore, IDRole); }
			set { IDRole = value.IDRole; }
		}

		/// <summary>
		/// Druh uctu: dealer, firma (subjekt s firmou) nebo zakaznik.
		/// </summary>
		public EnumAccountType GetAccountType()
		{
			if (IsDealer)
				return EnumAccountType.Dealer;
			if (Subject != null && Subject.Firm != null)
				return EnumAccountType.Firm;
			return EnumAccountType.Customer;
		}

		/// <summary>
		/// Novy subjekt uctu s kontaktni adresou; ulozi se s uctem.
		/// </summary>
		public Subject CreateNewSubject()
		{
			Subject subject = new Subject(_BusinessCore);
			subject.CreateNewContactAddress();
			Subject = subject;
			return subject;
		}

		/// <summary>
		/// Clenstvi uctu ve skupinach; zmeny se ulozi s uctem.
		/// </summary>
		public AccountInAccountGroupCollection AccountInAccountGroups
		{
			get
			{
				if (_AccountInAccountGroups == null)
					_AccountInAccountGroups = new AccountInAccountGroupCollection(_BusinessCore, "AccountInAccountGroups", this);
				return _AccountInAccountGroups;
			}
		}

		/// <summary>
		/// Prida ucet do skupiny (je-li uz clenem, nic nedela); ulozi se s uctem.
		/// </summary>
		public void AddAccountGroup(AccountGroup accountGroup)
		{
			for (int i = 0; i < AccountInAccountGroups.Count; i++)
				if (AccountInAccountGroups[i].AccountGroup.IDAccountGroup == accountGroup.IDAccountGroup)
					return;
			AccountInAccountGroup item = new AccountInAccountGroup(_BusinessCore);
			item.AccountGroup = accountGroup;
			item.Account = this;
			AccountInAccountGroups.Add(item);
		}

		/// <summary>
		/// Skupiny, jejichz je ucet clenem (podle ulozeneho clenstvi).
		/// </summary>
		public AccountGroupCollection AccountGroupCollection
		{
			get { return new AccountGroupCollection(_BusinessCore, "AccountGroupsForAccount", this); }
		}

		/// <summary>
		/// Objednavky uctu.
		/// </summary>
		public OrderCollection Orders
		{
			get
			{
				if (_Orders == null)
					_Orders = new OrderCollection(_BusinessCore, "OrdersForAccount", this);
				return _Orders;
			}
		}

		/// <summary>
		/// Faktury uctu.
		/// </summary>
		public InvoiceCollectionForAccount Invoices
		{
			get { return new InvoiceCollectionForAccount(_BusinessCore, "InvoicesForAccount", this); }
		}

		/// <summary>
		/// Souhrn objednavek uctu: pocet platnych (nestornovanych) objednavek a jejich cena s DPH.
		/// </summary>
		public class AccountOrdersSummary
		{
			public int IDAccount;
			public int Count;
			public double OrderedItemsPriceWithVat;
		}

		/// <summary>
		/// Souhrn objednavek uctu pro obchodnika (Designer).
		/// </summary>
		public class MerchantAccountOrdersSummary : AccountOrdersSummary
		{
		}

		private const string ORDERS_SUMMARY = "SELECT COUNT(DISTINCT O.intIDOrder), SUM(P.numPieces * P.numPiecePriceWithVAT) FROM [Order] O LEFT JOIN OrderedProduct P ON P.intIDOrder = O.intIDOrder AND P.bitIsComponent = 0 WHERE O.intIDAccount = @intIDAccount AND O.intState <> @intCanceled";

		/// <summary>
		/// Souhrn objednavek uctu (stornovane objednavky se nepocitaji).
		/// </summary>
		public MerchantAccountOrdersSummary MerchantOrderSummary
		{
			get
			{
				MerchantAccountOrdersSummary summary = new MerchantAccountOrdersSummary();
				summary.IDAccount = IDAccount;
				if (!IsNew)
					using (SqlDataReader reader = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text, ORDERS_SUMMARY,
						new SqlParameter("@intIDAccount", IDAccount), new SqlParameter("@intCanceled", (short)EnumOrderState.Canceled)))
						if (reader.Read())
						{
							summary.Count = reader.IsDBNull(0) ? 0 : Convert.ToInt32(reader.GetValue(0));
							summary.OrderedItemsPriceWithVat = reader.IsDBNull(1) ? 0.0 : Convert.ToDouble(reader.GetValue(1));
						}
				return summary;
			}
		}

		/// <summary>
		/// Prihlasovaci jmeno musi byt jedinecne (EAccountAlreadyExists). Subjekt a drzitel prav (ucet bez
		/// nej ho dostane) se ulozi pred uctem, clenstvi ve skupinach po nem.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (!IsSignedAsDeleted)
			{
				object other = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
					"SELECT intIDAccount FROM Account WHERE strUsername = @strUsername AND (@intIDAccount IS NULL OR intIDAccount <> @intIDAccount)",
					new SqlParameter("@strUsername", Username),
					new SqlParameter("@intIDAccount", SqlDbType.Int) { Value = IsNew ? (object)DBNull.Value : IDAccount });
				if (other != null && !(other is DBNull))
					throw new EAccountAlreadyExists(Username);
				if (_Subject != null)
					_Subject.Save(CheckVersion);
				RightsHolder.Save(CheckVersion);
				SavePersonalDataHolders(CheckVersion);
			}
			else if (!IsNew)
			{
				_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, "DELETE FROM AccountInAccountGroup WHERE intIDAccount = @intIDAccount",
					new SqlParameter("@intIDAccount", IDAccount));
			}
			base.SaveAttrs(CheckVersion);
			if (_AccountInAccountGroups != null && !IsSignedAsDeleted)
			{
				for (int i = 0; i < _AccountInAccountGroups.Count; i++)
					_AccountInAccountGroups[i].Account = this;
				_AccountInAccountGroups.SaveCollection(CheckVersion);
			}
		}

		/// <summary>
		/// Odpovida heslo ulozenemu otisku; ucet bez hesla neodpovida nikdy.
		/// </summary>
		public bool CheckPassword(string password)
		{
			string[] parts = HashPassword.Split('$');
			int iterations;
			if (parts.Length != 4 || (parts[0] != HASH_PREFIX && parts[0] != LEGACY_HASH_PREFIX) || !int.TryParse(parts[1], out iterations))
				return false;
			byte[] salt = Convert.FromBase64String(parts[2]);
			byte[] expected = Convert.FromBase64String(parts[3]);
			byte[] actual = DeriveHash(parts[0] == LEGACY_HASH_PREFIX ? LegacyPasswordHash(password) : password ?? string.Empty, salt, iterations, expected.Length);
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
