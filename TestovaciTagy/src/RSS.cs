/*
 * Declares three head-link tags on InShopBaseTagProvider: RSSHeadLink, SchemaCSSLink and
 * OpenSearchHeadLink. Each stores its attributes as strings, most initialized to empty so that
 * unset values read as empty rather than null. Title and LinkVisible appear on all three.
 * SchemaCSSLink adds Media, Charset and Disabled, and RSSHeadLink adds VisibleForLevel. Nothing
 * here interprets the values; they are kept as written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.InShopModule;
using System.Drawing.Design;
using System.ComponentModel;

namespace Quaretix.InShop.Modules {
    [
        ToolboxData("<{0}:RSSHeadLink runat=server></{0}:RSSHeadLink>")
    ]
    public class RSSHeadLink : InShopBaseTagProvider {
        private string _Title = string.Empty;
        /// <summary>
        /// LinkVisible is a string, not a bool, so whatever text the markup gives is kept verbatim.
        /// </summary>
        private string _LinkVisible = string.Empty;

        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string Title { get { return _Title; } set{ _Title = value;}}

        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string LinkVisible { get { return _LinkVisible; } set { _LinkVisible = value; } }


        /// <summary>
        /// Unlike Title and LinkVisible, VisibleForLevel carries no Bindable, Category or
        /// ParsingType attribute.
        /// </summary>
        public string VisibleForLevel { get { return _VisibleForLevel; } set { _VisibleForLevel = value; } }

        private string _VisibleForLevel = string.Empty;
    }

    [
        ToolboxData("<{0}:SchemaCSSLink runat=server></{0}:SchemaCSSLink>")
    ]
    public class SchemaCSSLink : InShopBaseTagProvider {
        private string _Title = string.Empty;
        private string _Media = string.Empty;
        private string _Charset = string.Empty;
        /// <summary>
        /// Disabled is the only field here with a non-empty default; it holds the text "false"
        /// until set.
        /// </summary>
        private string _Disabled = "false";
        private string _LinkVisible = string.Empty;
        

        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string Title { get { return _Title; } set { _Title = value; } }
        
        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string Media { get { return _Media; } set { _Media = value; } }


        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string Charset { get { return _Charset; } set { _Charset = value; } }


        /// <summary>
        /// Disabled, like VisibleForLevel, has no metadata attributes, unlike the other
        /// SchemaCSSLink properties.
        /// </summary>
        public string Disabled { get { return _Disabled; } set { _Disabled = value; } }

        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string LinkVisible{ get { return _LinkVisible; } set { _LinkVisible = value; } }
    }
    
    [
        ToolboxData("<{0}:OpenSearchHeadLink runat=server></{0}:OpenSearchHeadLink>")
    ]
    public class OpenSearchHeadLink : InShopBaseTagProvider {
        /// <summary>
        /// Same pair of empty-string defaults as RSSHeadLink, without a VisibleForLevel.
        /// </summary>
        private string _Title = string.Empty;
        private string _LinkVisible = string.Empty;

        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string Title { get { return _Title; } set { _Title = value; } }

        [
            Bindable(true),
            Category("Appearance"),
            ParsingType(ParseType.String)
        ]
        public string LinkVisible { get { return _LinkVisible; } set { _LinkVisible = value; } }

    }
}
