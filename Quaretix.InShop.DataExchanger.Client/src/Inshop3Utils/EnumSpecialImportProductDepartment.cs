namespace Inshop3Utils
{
	/// <summary>
	/// Oddeleni zvlastniho importu produktu (SpecialImportProduct.Department): None = bez oddeleni,
	/// ByTextID = oddeleni DepartmentTextID.
	/// </summary>
	public static class EnumSpecialImportProductDepartment
	{
		public const int None = 0;
		public const int ByTextID = 1;
	}
}
