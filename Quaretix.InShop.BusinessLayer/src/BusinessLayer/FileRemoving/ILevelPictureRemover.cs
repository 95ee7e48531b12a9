namespace Quaretix.InShop.BusinessLayer.FileRemoving
{
	/// <summary>
	/// Maze soubor obrazku nebo nahledu urovne, ktery uroven prestala pouzivat (pri ulozeni
	/// noveho); soubor pouzivany jinou urovni zustava.
	/// </summary>
	public interface ILevelPictureRemover
	{
		void RemovePicture(Level level, string fileName, BusinessCore.EnumProductPicture type);
	}
}
