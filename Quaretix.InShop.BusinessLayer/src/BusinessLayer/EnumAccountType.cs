namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh uctu (Account.GetAccountType): zakaznik (osoba), firma, obchodnik.
	/// </summary>
	public enum EnumAccountType
	{
		Customer,
		Firm,
		Dealer
	}
}
