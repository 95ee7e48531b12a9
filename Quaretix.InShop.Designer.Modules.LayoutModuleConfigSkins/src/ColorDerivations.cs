using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// The steps of a derived colour, applied in their order to the source colour.
    /// </summary>
    public class ColorDerivations : List<ColorDerivation>
    {
    }
}
