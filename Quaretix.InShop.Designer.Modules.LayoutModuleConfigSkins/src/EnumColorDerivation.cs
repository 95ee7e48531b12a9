/*
 * Ways a color can be derived: lightening, saturation, hue shift or transparency changes.
 */
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules
{
    public enum EnumColorDerivation
    {
        none,
        lighten,
        saturate,
        shifthue,
        setTransparency,
        shiftTransparency
    }
   
}
