/*
 * Declares a tag provider for replacing text. It holds the source value, the text to find, its
 * replacement and a case-sensitivity flag.
 */
using System.ComponentModel;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextReplace runat=server />")]
    public class TextReplace : InShopBaseTagProvider, IPropertyListProvider
    {
        private string _Value;
        private string _Search;        
        private string _Replacement;
        /// <summary>
        /// False unless set, so the default is a case-insensitive setting.
        /// </summary>
        private bool _CaseSensitive;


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

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public string Search
        {
            get
            {
                return _Search;
            }
            set
            {
                _Search = value;
            }
        }

        /// <summary>
        /// Replacement is null when the attribute is omitted, just like Value and Search.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public string Replacement
        {
            get { return _Replacement; }
            set { _Replacement = value; }
        }

        [Bindable(true)]
        [Category("Data")]
        public bool CaseSensitive
        {
            get { return _CaseSensitive; }
            set { _CaseSensitive = value; }
        }
    }
}
