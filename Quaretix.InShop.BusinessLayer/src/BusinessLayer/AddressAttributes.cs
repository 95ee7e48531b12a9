/*
 * Serializable value holder for the Address business object, one public field per stored column,
 * with defaults that mark values as unset. Address reads and writes these fields directly through
 * ref parameters.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class AddressAttributes : ISObjectBaseAttributes
	{
		/// <summary>
		/// int.MinValue marks an unsaved record or an unset key. The same marker is used for
		/// IDCountry.
		/// </summary>
		public int IDAddress = int.MinValue;
		public string FirstName = string.Empty;
		public string Surname = string.Empty;
		public string PreAcademic = string.Empty;
		public string PostAcademic = string.Empty;
		public string FirmName = string.Empty;
		public string Street = string.Empty;
		public string StreetNo = string.Empty;
		public string StreetNo2 = string.Empty;
		public string City = string.Empty;
		public string ZipCode = string.Empty;
		public string State = string.Empty;
		public int IDCountry = int.MinValue;
		public string Email = string.Empty;
		public string Phone = string.Empty;
		public string CellPhone = string.Empty;
		public string Fax = string.Empty;
		public string TaxID = string.Empty;
		public string VerifiedTaxID = string.Empty;
		public short TaxPayerVerification = 0;
		/// <summary>
		/// Starts at the database layer's null date rather than DateTime.MinValue, unlike the
		/// communication records.
		/// </summary>
		public DateTime TaxPayerVerifiedOn = DBEngine.DATETIME_NULL_VALUE;
		public int TaxIDVerificationState = 0;

		/// <summary>
		/// Maps the generic primary key to IDAddress, so SetPrimaryKey and IDAddress always refer
		/// to the same field.
		/// </summary>
		public override int GetPrimaryKey() { return IDAddress; }

		public override void SetPrimaryKey(int Value) { IDAddress = Value; }
	}
}
