/*
 * Defines four date tags on InShopBaseTagProvider, each holding only string attributes that
 * default to empty. GetActualDate takes a Format, and DateAdd takes a Format, Value, DatePart and
 * Number. DateDiff takes two values and a DatePart, and GetDatePart takes a Value and a DatePart.
 * All properties are marked Bindable(false), and only the Format properties also carry
 * NotParseable(true). The classes keep the values as strings and convert nothing themselves.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.InShopModule;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quaretix.InShop.Modules {
    [
        ToolboxData("<{0}:GetActualDate runat=server></{0}:GetActualDate>")
    ]
    public class GetActualDate : InShopBaseTagProvider {
        
        [
            Bindable(false),
            Category("Data"),
            NotParseable(true)
        ]
        public string Format { get { return _Format; } set { _Format = value; } }
        /// <summary>
        /// Empty rather than null, so a Format never set in markup reads as an empty string.
        /// </summary>
        private string _Format = string.Empty;
        
    }

    [
        ToolboxData("<{0}:DateAdd runat=server></{0}:DateAdd>")
    ]
    public class DateAdd : InShopBaseTagProvider {
        
        [
            Bindable(false),
            Category("Data"),
            NotParseable(true)
        ]
        public string Format { get { return _Format; } set { _Format = value; } }

        [
            Bindable(false),
            Category("Data")
        ]
        public string Value { get { return _Value; } set { _Value = value; } }

        [
            Bindable(false),
            Category("Data")
        ]
        public string DatePart { get { return _DatePart; } set { _DatePart = value; } }

        [
            Bindable(false),
            Category("Data")
        ]
        public string Number { get { return _Number; } set { _Number = value; } }

        /// <summary>
        /// All four DateAdd fields start empty, so unset attributes read as empty strings, not
        /// null.
        /// </summary>
        private string _Format = string.Empty;
        private string _Value = string.Empty;       
        private string _DatePart = string.Empty;
        private string _Number = string.Empty;
    }

    [
        ToolboxData("<{0}:DateDiff runat=server></{0}:DateDiff>")
    ]
    public class DateDiff : InShopBaseTagProvider {
        
        [
            Bindable(false),
            Category("Data")
        ]
        public string Value1 { get { return _Value1; } set { _Value1 = value; } }

        [
            Bindable(false),
            Category("Data")
        ]
        public string Value2 { get { return _Value2; } set { _Value2 = value; } }

        [
            Bindable(false),
            Category("Data")
        ]
        public string DatePart { get { return _DatePart; } set { _DatePart = value; } }

        /// <summary>
        /// Both compared values and the part name default to empty.
        /// </summary>
        private string _Value1 = string.Empty;
        private string _Value2 = string.Empty;
        private string _DatePart = string.Empty;

    }

    /// <summary>
    /// The markup tag is registered as DatePart while the class is GetDatePart, so a page writes
    /// &lt;prefix:DatePart&gt; for this type.
    /// </summary>
    [
        ToolboxData("<{0}:DatePart runat=server></{0}:DatePart>")
    ]
    public class GetDatePart : InShopBaseTagProvider {
        [
            Bindable(false),
            Category("Data")
        ]
        public string Value { get { return _Value; } set { _Value = value; } }

        [
            Bindable(false),
            Category("Data")
        ]
        public string DatePart { get { return _DatePart; } set { _DatePart = value; } }

        private string _Value = string.Empty;
        private string _DatePart = string.Empty;

    }    
}
