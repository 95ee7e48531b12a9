namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh vlastnosti vyrobku: parametr (pevna hodnota) nebo volitelna vlastnost (zakaznik ji
	/// vybira, ProductPropertyRefinement.Selectable). Uroven uklada poradi druhu zobrazovanych u
	/// vyrobku (Level.PropertyKinds); cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	public enum EnumPropertyKind : short
	{
		Parameter = 1,
		SelectableProperty = 2
	}
}
