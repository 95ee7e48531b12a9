namespace Quaretix.InShop.BusinessLayer.FileRemoving
{
	/// <summary>
	/// Maze soubor obrazku nebo nahledu vyrobku, ktery vyrobek prestal pouzivat (pri ulozeni
	/// noveho); soubor pouzivany jinym vyrobkem zustava.
	/// </summary>
	public interface IProductPictureRemover
	{
		void RemovePicture(Product product, string fileName, BusinessCore.EnumProductPicture type);
	}
}
