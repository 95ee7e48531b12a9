namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Udaje, kterych se prirazeni duvodu tyka: udaje zakaznika (Main), nebo dalsi osoby (Aux, napr.
	/// prijemce na dodaci adrese).
	/// </summary>
	public enum EnumMainAuxData
	{
		Main = 0,
		Aux = 1,

		// jmena, ktera pouziva pruvodce ochranou dat (085)
		mainData = Main,
		Account = Main
	}
}
