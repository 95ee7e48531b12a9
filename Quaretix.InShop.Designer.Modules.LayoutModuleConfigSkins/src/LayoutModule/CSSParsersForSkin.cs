/*
 * Maps string keys to EnhCSSParser instances for one Skin, which is fixed when the dictionary is
 * constructed and exposed read-only.
 */
using System.Collections.Generic;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public class CSSParsersForSkin : Dictionary<string,EnhCSSParser >
    {
        private Skin skin;

        public CSSParsersForSkin(Skin skin)
        {
            this.skin = skin;
        }

        public Skin Skin
        {
            get { return skin; }
        }

    }
}
