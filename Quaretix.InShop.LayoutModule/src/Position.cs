namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Umisteni prvku vzhledu (hodnota vlastnosti tagu typu Position). Dve rady jmen znamenaji totez:
    /// rohy (topleft, ...) a smery (ToRight, ...), jak je Designer zobrazuje stejnymi texty.
    /// </summary>
    public enum Position
    {
        topleft = 0,
        topright = 1,
        bottomleft = 2,
        bottomright = 3,
        none = 4,

        ToRight = topright,
        ToBottom = bottomleft,
        ToTop = bottomright,
        Inherited = none
    }
}
