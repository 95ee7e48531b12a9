/*
 * Declares a tag provider for JSON output. It holds a value plus quote and type settings, all as
 * strings that stay null until set.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:ToJson runat=server />")]
    public class ToJson : InShopBaseTagProvider
    {
        private string _Value;
        private string _Quot;
        private string _Type;


        /// <summary>
        /// Value has no ParsingType marker, while Quot and Type are marked for integer parsing.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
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
        public string Quot
        {
            get
            {
                return _Quot;
            }
            set
            {
                _Quot = value;
            }
        }


        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Integer)]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
    }
}
