namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vysledek overeni DIC (adresa, firma, session).
	/// </summary>
	public enum EnumTaxIDVerificationState
	{
		None = 0,
		Unknown = 1,
		Verified = 2,
		Rejected = 3
	}
}
