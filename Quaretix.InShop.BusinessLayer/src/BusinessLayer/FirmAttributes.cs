/*
 * Raw values of a company. The key and IDFirmAddress start at int.MinValue, strings start empty,
 * TaxPayer starts false, and the verification numbers start at 0. TaxPayerVerifiedOn starts at
 * DBEngine.DATETIME_NULL_VALUE, the value used for an unset date.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class FirmAttributes : BaseAttributes
	{
		public int IDFirm = int.MinValue;
		public string CompanyName = string.Empty;
		public string CompanyID = string.Empty;
		public string TaxID = string.Empty;
		public bool TaxPayer = false;
		public string VerifiedTaxID = string.Empty;
		public short TaxPayerVerification = 0;
		public DateTime TaxPayerVerifiedOn = DBEngine.DATETIME_NULL_VALUE;
		public int TaxIDVerificationState = 0;
		public int IDFirmAddress = int.MinValue;

		public override int GetPrimaryKey() { return IDFirm; }

		public override void SetPrimaryKey(int Value) { IDFirm = Value; }
	}
}
