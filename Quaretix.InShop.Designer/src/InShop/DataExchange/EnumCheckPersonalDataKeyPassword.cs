namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Vysledek overeni hesla klice osobnich udaju (InshopInstaller.CheckPersonalDataKeyPassword).
	/// </summary>
	public enum EnumCheckPersonalDataKeyPassword
	{
		Valid,
		Invalid,
		Missing,
	}
}
