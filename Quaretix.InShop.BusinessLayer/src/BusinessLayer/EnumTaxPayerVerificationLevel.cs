namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uroven overeni platce DPH. U firmy a adresy (short TaxPayerVerification) rika, jak bylo DIC
	/// overeno; v nastaveni cen, jaka uroven se vyzaduje: overeni plati, je-li jeho cislo aspon
	/// tak velke jako vyzadovana uroven. Nastaveni 1 az 3 (poradi voleb v Designeru) sdileji cisla
	/// s urovnemi overeni.
	/// </summary>
	public enum EnumTaxPayerVerificationLevel : short
	{
		UNKNOWN = -1,
		NONE = 0,
		AUTO_PARTIAL = 1,
		AUTO_FULL = 2,
		MANUAL = 3,
		Manuel = MANUAL,
		Rejected = -2,

		lvlInvalid = -3,
		VerificationOptional = -4,
		CanBeForwardedUnverified = AUTO_PARTIAL,
		CanBeForwardedVerified = AUTO_FULL,
		MustTryToVerify = MANUAL
	}
}
