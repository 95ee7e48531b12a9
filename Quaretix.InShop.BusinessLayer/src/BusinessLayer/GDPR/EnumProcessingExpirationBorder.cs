namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Od ktere udalosti se pocita doba platnosti duvodu po ukonceni objednavky: od jejiho ukonceni, nebo
	/// od konce zaruky.
	/// </summary>
	public enum EnumProcessingExpirationBorder
	{
		ORDER_END = 0,
		GUARANTY = 1
	}
}
