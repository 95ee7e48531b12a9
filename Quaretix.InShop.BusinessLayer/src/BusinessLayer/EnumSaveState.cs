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

		// jmena stavu podle GetTotalSaveState: New = neni v databazi (ulozi se jako Added),
		// standardData a unchanged = odpovida databazi (ReadyForSave)
		New = Added,
		standardData = ReadyForSave,
		unchanged = ReadyForSave,
		// obchod (029): objekt zmeneny po nacteni (ulozi se jako Changed)
		DirtyCustom = Changed,
		// moduly obchodu (ankety, aukce): NOTCHANGED = odpovida databazi, CHANGED a UPDATING =
		// zmeneny (ulozi se jako Changed)
		NOTCHANGED = ReadyForSave,
		CHANGED = Changed,
		UPDATING = Changed
	}
}
