namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh obrazku ulozeneho v SQL souborovem systemu (SQLFile.ImageType): bitmapovy obrazek nebo
	/// animace Flash (banner urovne, zobrazuje se odkazem).
	/// </summary>
	public enum EnumImageType : short
	{
		Bitmap = 0,
		SWF = 1
	}
}
