namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Stav objektu pred ulozenim: ReadyForSave = objekt (i jeho podobjekty) lze ulozit,
	/// Invalid = chybi povinna hodnota a ulozeni se odmitne. Added, Changed a Deleted hlasi
	/// BusinessCore.AfterChangeObject po ulozeni.
	/// </summary>
	public enum EnumSaveState
	{
		ReadyForSave,
		Invalid,
		Added,
		Changed,
		Deleted,

		// stav objektu podle GetTotalSaveState: New = neni v databazi, standardData (unchanged)
		// = odpovida databazi
		New,
		standardData,
		unchanged = standardData
	}
}
