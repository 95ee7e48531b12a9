namespace Quaretix.InShop.BusinessLayer.FileRemoving
{
	/// <summary>
	/// Maze soubory patrici business objektu (obrazky, prilohy) pri jeho odstraneni.
	/// </summary>
	public interface IFileRemover
	{
		bool RemoveFiles(BaseBusinessObject owner);

		bool RemoveFiles(BaseBusinessObject owner, string Reason);
	}
}
