namespace Quaretix.InShop.BusinessLayer.Invoices
{
	/// <summary>
	/// Duvod odeslani udaje o trzbe do EET (ulozeno jako cislo).
	/// </summary>
	public enum EnumEetTransferReason
	{
		Undefined = 0,
		/// <summary>
		/// Platba.
		/// </summary>
		Payment = 1,
		/// <summary>
		/// Vraceni platby.
		/// </summary>
		Refund = 2,
		/// <summary>
		/// Storno drive odeslane trzby.
		/// </summary>
		Cancellation = 3
	}
}
