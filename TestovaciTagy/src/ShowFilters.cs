/*
 * Defines a tag control with four string settings kept in backing fields and an auto-implemented
 * QueryRequired string. None of them has logic of its own. Separator, ShowBinds, RemoveLink and
 * WithTextSearch are bindable, placed in the Data category and marked not parseable, while
 * QueryRequired carries no attributes and starts as null.
 */
using System.ComponentModel;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.BL;
    using Quaretix.InShop.Data;
    using XmlSetting;

    [ToolboxData("<{0}:ShowFilters runat=server />")]
    public class ShowFilters : InShopBaseTagProvider
    {
        /// <summary>
        /// The Separator default is a space followed by a comma, not a comma followed by a space.
        /// ShowBinds and WithTextSearch start as "false" and RemoveLink as an empty string.
        /// </summary>
        string _Separator = " ,";
        string _ShowBinds = "false";
        string _RemoveLink = "";
        string _WithTextSearch="false";

        [Bindable(true)]
        [Category("Data")]
        [NotParseableAttribute(true)]
        public string Separator
        {
            get
            {
                return _Separator;
            }
            set
            {
                _Separator = value;
            }
        }

        [Bindable(true)]
        [Category("Data")]
        [NotParseableAttribute(true)]
        public string ShowBinds
        {
            get
            {
                return _ShowBinds;
            }
            set
            {
                _ShowBinds = value;
            }
        }

        [Bindable(true)]
        [Category("Data")]
        [NotParseableAttribute(true)]
        public string RemoveLink
        {
            get
            {
                return _RemoveLink;
            }
            set
            {
                _RemoveLink = value;
            }
        }
        [Bindable(true)]
        [Category("Data")]
        [NotParseableAttribute(true)]
        public string WithTextSearch
        {
            get
            {
                return _WithTextSearch;
            }
            set
            {
                _WithTextSearch = value;
            }
        }

        public string QueryRequired { get; set; }

       
    }
}
