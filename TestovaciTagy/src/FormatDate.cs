/*
 * Declares a tag provider carrying a date value and a format string. Both start as empty strings
 * and are marked for date parsing.
 */
using System.ComponentModel;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// The toolbox markup names the tag FormatString, as written here.
    /// </summary>
    [ToolboxData("<{0}:FormatString runat=server />")]
    public class FormatDate : InShopBaseTagProvider
    {
        private string _Value = string.Empty;
        private string _Format = string.Empty;

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
    }
}
