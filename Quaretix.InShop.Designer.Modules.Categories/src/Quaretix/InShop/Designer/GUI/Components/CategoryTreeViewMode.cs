namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Zobrazeni stromu kategorii: FullView cely strom od korene (oddeleni, kategorizace, kategorie),
    /// SimpleView jen kategorie jedne kategorizace vybraneho oddeleni. Jmeno se uklada do klicu konfigurace stromu.
    /// </summary>
    public enum CategoryTreeViewMode
    {
        FullView,
        SimpleView
    }
}
