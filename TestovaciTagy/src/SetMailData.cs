/*
 * Tag that holds one string, Value, for its inherited tag-provider behaviour; the class itself
 * does nothing with it.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:SetMailData runat=server></{0}:SetMailData>")]
    public class SetMailData : InShopBaseTagProvider
    {
        /// <summary>
        /// Backing field for Value. It is null until markup sets it, and the accessors neither
        /// check nor change it.
        /// </summary>
        private string _Value;

        /// <summary>
        /// The value is parsed as a pure value before use.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.pureValue)]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }
    }
}
