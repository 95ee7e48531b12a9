namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh ostatniho odkazu objektu (URLReference.ReferenceType): adresa na webu nebo stranka
	/// nahrana do obchodu (soubory v FileList). Hodnoty sdili sloupec s URLReference.EnumUrlReferenceType.
	/// </summary>
	public enum URLReferenceTypes : short
	{
		OuterWWW = URLReference.EnumUrlReferenceType.Link,
		LocalSolution = URLReference.EnumUrlReferenceType.LocalSolution
	}
}
