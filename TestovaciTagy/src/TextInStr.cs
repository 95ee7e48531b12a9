/*
 * Declares a tag provider for a text search. It holds the text to search, the text to find, a
 * start position and a case-sensitivity flag.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextInStr runat=server />")]
    public class TextInStr : InShopBaseTagProvider
    {
        private string _Value;
        private string _Search;
        
        /// <summary>
        /// An unset Start stays 0, so the default start position is the beginning of the text.
        /// </summary>
        private int _Start;
        
        /// <summary>
        /// Defaults to false when the attribute is not given, unlike the string fields, which
        /// default to null.
        /// </summary>
        private bool _CaseSensitive;

        /// Obsah, ve kterem se bude hledat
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

        /// Text ktery se bude hledat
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

        /// Pozice od ktere se bude hledat
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public int Start
        {
            get
            {
                return _Start;
            }
            set
            {
                _Start = value;
            }
        }

        /// <summary>
        /// CaseSensitive has no ParsingType marker, unlike the three properties above.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        public bool CaseSensitive
        {
            get { return _CaseSensitive; }
            set { _CaseSensitive = value; }
        }
    }
}
