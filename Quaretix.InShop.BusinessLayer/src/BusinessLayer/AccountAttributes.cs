/*
 * Serializable field record of one account row, keyed by IDAccount. Unset IDs start at
 * int.MinValue, texts start empty and dates start at DBEngine.DATETIME_NULL_VALUE; flags start
 * false.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class AccountAttributes : ISObjectBaseAttributes
	{
		public int IDAccount = int.MinValue;
		public string Username = string.Empty;
		/// <summary>
		/// Otisk hesla (Account.Password), prazdny = heslo nenastaveno.
		/// </summary>
		public string HashPassword = string.Empty;
		public bool Disabled = false;
		public bool IsAnonymous = false;
		/// <summary>
		/// A new account starts with the Customer role, not with an unset value.
		/// </summary>
		public int IDRole = (int)EnumRole.Customer;
		public int IDAccessGroup = int.MinValue;
		public int IDSubject = int.MinValue;
		public int IDLanguage = int.MinValue;
		public int IDCurrency = int.MinValue;
		public int IDDeliveryMethod = int.MinValue;
		public int IDPaymentMethod = int.MinValue;
		public int IDPreSelectPriceList = int.MinValue;
		public int IDRightsHolder = int.MinValue;
		public string Note = string.Empty;
		public bool SendNews = false;
		public bool PublicDeliveryAddress = false;
		public DateTime LastAccess = DBEngine.DATETIME_NULL_VALUE;
		public int PointsAccountAccess = int.MinValue;
		public bool IsDealer = false;
		public DateTime PasswordValidTo = DBEngine.DATETIME_NULL_VALUE;
		public int Version = int.MinValue;
		public int IDPersonalDataHolder = int.MinValue;
		public int IDAuxPersonalDataHolder = int.MinValue;

		/// <summary>
		/// The primary key is IDAccount, so SetPrimaryKey overwrites that same field.
		/// </summary>
		public override int GetPrimaryKey() { return IDAccount; }

		public override void SetPrimaryKey(int Value) { IDAccount = Value; }
	}
}
