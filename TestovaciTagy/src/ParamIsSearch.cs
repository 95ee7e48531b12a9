/*
 * Declares a tag control that adds only an empty constructor to its base tag provider.
 */
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using XmlSetting;

    [ToolboxData("<{0}:ParamIsSearch runat=server />")]
    public class ParamIsSearch : InShopBaseTagProvider
    {
        public ParamIsSearch()
        {
        }
    }
}
