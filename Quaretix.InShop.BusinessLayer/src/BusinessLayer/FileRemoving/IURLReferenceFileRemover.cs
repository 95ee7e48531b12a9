namespace Quaretix.InShop.BusinessLayer.FileRemoving
{
	/// <summary>
	/// Maze soubory odkazu (URLReference): vsechny pri jeho odstraneni (IFileRemover), jeden soubor
	/// vyrazeny ze seznamu souboru odkazu (RemoveFile).
	/// </summary>
	public interface IURLReferenceFileRemover : IFileRemover
	{
		bool RemoveFile(URLReference reference, string fileName);
	}
}
