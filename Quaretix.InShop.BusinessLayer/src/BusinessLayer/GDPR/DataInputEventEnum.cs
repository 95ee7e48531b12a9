namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Udalost, pri ktere se zadal nebo odvolal duvod zpracovani osobnich udaju (ulozeno jako cislo).
	/// </summary>
	public enum DataInputEventEnum
	{
		Undefined = 0,
		/// <summary>
		/// Obchodnik v Designeru.
		/// </summary>
		Designer = 1
	}
}
