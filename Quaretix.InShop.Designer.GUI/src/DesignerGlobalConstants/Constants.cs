namespace Quaretix.InShop.Designer.DesignerGlobalConstants
{
	/// <summary>
	/// Spolecne konstanty Designeru.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Jednotka velikosti obrazku: pixely nebo procenta puvodni velikosti.
		/// </summary>
		public enum EnumPictureSize
		{
			ePixels = 0,
			ePercent = 1
		}

		/// <summary>
		/// Cast zaznamu, ktera se otevre k editaci (EditItemProperties ciselniku).
		/// </summary>
		public enum EnumEditItemProperty
		{
			EditGeneralProperties = 0,
			EditPictureProperties = 1
		}
	}
}
