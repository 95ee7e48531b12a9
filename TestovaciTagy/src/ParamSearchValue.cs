/*
 * Declares a tag control with an empty constructor and no members beyond its base tag provider.
 */
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using XmlSetting;

    [ToolboxData("<{0}:ParamSearchValue runat=server />")]
    public class ParamSearchValue : InShopBaseTagProvider
    {
        public ParamSearchValue()
        {
        }
    }
}
