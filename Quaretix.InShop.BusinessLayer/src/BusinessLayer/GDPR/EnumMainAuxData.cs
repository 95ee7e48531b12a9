namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Udaje, kterych se prirazeni duvodu tyka: udaje zakaznika (Main), nebo dalsi osoby (Aux, napr.
	/// prijemce na dodaci adrese).
	/// </summary>
	public enum EnumMainAuxData
	{
		Main = 0,
		Aux = 1
	}
}
