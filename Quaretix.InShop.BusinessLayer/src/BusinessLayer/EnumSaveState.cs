namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Stav objektu pred ulozenim: ReadyForSave = objekt (i jeho podobjekty) lze ulozit,
	/// Invalid = chybi povinna hodnota a ulozeni se odmitne.
	/// </summary>
	public enum EnumSaveState
	{
		ReadyForSave,
		Invalid
	}
}
