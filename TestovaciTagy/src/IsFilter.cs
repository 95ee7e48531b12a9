/*
 * Declares a tag control with a bindable FilterType setting that starts as FilterType.APPLIED and
 * a WithTextSearch string that starts as null. Neither carries logic here.
 */
using System.ComponentModel;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using XmlSetting;

    [ToolboxData("<{0}:IsFilter runat=server />")]
    public class IsFilter : InShopBaseTagProvider
    {
        private FilterType _FilterType = FilterType.APPLIED;
        [Bindable(true)]
        public FilterType FilterType 
        {
            get
            { return _FilterType; }
            set
            {
                _FilterType = value;
            }
        }

        public string WithTextSearch { get; set; }

    }
}
