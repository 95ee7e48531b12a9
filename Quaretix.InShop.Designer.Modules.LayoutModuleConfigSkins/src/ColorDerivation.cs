namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// One step of deriving a colour from another: the way (Mode) and how much (Amount, in percent, for the hue in
    /// degrees; negative values go the other way: darken, desaturate, more opaque).
    /// </summary>
    public class ColorDerivation
    {
        public EnumColorDerivation Mode { get; set; }

        public int Amount { get; set; }
    }
}
