namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Druh drzitele osobnich udaju (PersonalDataHolder.HolderType): ucet, nebo objednavka. Nastaveni
	/// starych registraci jmenuje tytez druhy LegacyAccount/clients a LegacyOrder/orders.
	/// </summary>
	public enum EnumPersonalDataHolderType
	{
		Account = PersonalDataHolder.HOLDER_ACCOUNT,
		LegacyAccount = PersonalDataHolder.HOLDER_ACCOUNT,
		clients = PersonalDataHolder.HOLDER_ACCOUNT,
		Order = PersonalDataHolder.HOLDER_ORDER,
		LegacyOrder = PersonalDataHolder.HOLDER_ORDER,
		orders = PersonalDataHolder.HOLDER_ORDER
	}
}
