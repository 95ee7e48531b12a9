namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Rozvrzeni stranky obchodu (poradi sloupcu obsahu a menu), ktera schema nabizi; kazde ma svuj
    /// soubor stylu ve schematu (Schema.LayoutIdentifiers a PossibleSchemata).
    /// </summary>
    public enum Layout
    {
        Header = 0,
        ContentAndMenu = 1,
        MenuAndContent = 2,
        Content = 3,
        ContentMenu = 4,
        MenuContent = 5,

        // jmena, pod kterymi rozvrzeni ukazuje vyber rozvrzeni Designeru (LayoutForm)
        Full = Header,
        TwoColumnsMirror = ContentAndMenu,
        Two70Column = MenuAndContent,
        Two30Column = Content,
        Three = ContentMenu,
        Wide = MenuContent
    }
}
