using System;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Tag nema vlastnost daneho jmena.
    /// </summary>
    public class EPropertyNotFoundInTag : Exception
    {
        public EPropertyNotFoundInTag(string tagName, string property)
            : base(string.Format("Tag {0} has no property {1}", tagName, property))
        {
        }
    }
}
