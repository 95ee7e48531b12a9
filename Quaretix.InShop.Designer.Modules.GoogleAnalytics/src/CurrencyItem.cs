namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
    /// <summary>
    /// Polozka vyberu meny: UniqueID meny, ktere se uklada do tagu, a nazev, ktery seznam ukazuje.
    /// </summary>
    public class CurrencyItem
    {
        public string UniqueId { get; private set; }

        public string Name { get; private set; }

        public CurrencyItem(string uniqueId, string name)
        {
            UniqueId = uniqueId;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
