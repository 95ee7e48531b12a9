namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// The browser family a gradient declaration is written for (its own function name and syntax), or All for the
    /// standard one.
    /// </summary>
    public enum BrowserCompatibilityEnum
    {
        All,
        WebKit,
        SafariNew,
        MozillaFirefox,
        Opera,
        IE5To7,
        WindowsMetro,
        SVG
    }
}
