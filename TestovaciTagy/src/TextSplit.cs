/*
 * Declares a tag provider for splitting text. It holds the value, the delimiter, the index of the
 * wanted piece and an include-delimiter setting, all as strings.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextSplit runat=server />")]
    public class TextSplit : InShopBaseTagProvider
    {
        private string _Value;

        /// <summary>
        /// Index and IncludeDelimiter start as empty strings, while Value and Delimiter start as
        /// null.
        /// </summary>
        private string _Index = string.Empty;
        private string _Delimiter;

        private string _includeDelimiter = string.Empty;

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
        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// Delimiter carries no ParsingType marker, unlike Value and Index.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        public string Delimiter
        {
            get { return _Delimiter; }
            set { _Delimiter = value; }
        }

        /// <summary>
        /// This property has no Bindable or Category attributes, unlike the other three.
        /// </summary>
        public string IncludeDelimiter
        {
            get { return _includeDelimiter; }
            set { _includeDelimiter = value; }
        }
    }
}
