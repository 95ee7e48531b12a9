/*
 * Declares a tag provider with a single string Value, marked for integer parsing, as the text
 * whose length is wanted.
 */
using System.ComponentModel;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextLen runat=server />")]
    public class TextLen : InShopBaseTagProvider
    {
        /// <summary>
        /// Null until the Value attribute is set.
        /// </summary>
        private string _Value;       
       
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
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
