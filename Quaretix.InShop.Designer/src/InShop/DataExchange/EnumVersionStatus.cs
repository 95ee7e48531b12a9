namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Stav databaze obchodu proti verzi aplikace (InshopInstaller.CheckVersion).
	/// </summary>
	public enum EnumVersionStatus
	{
		/// <summary>
		/// Databaze nema zaznam verze: obchod v ni neni nainstalovan.
		/// </summary>
		NotInstalled,
		UpToDate,
		/// <summary>
		/// Starsi hlavni nebo vedlejsi verze: aktualizace schematu.
		/// </summary>
		NeedUpgrade,
		/// <summary>
		/// Lisi se jen sestaveni: aktualizace dat.
		/// </summary>
		NeedUpgradeData,
		NeedTransformData,
		NewerDatabase,
	}
}
