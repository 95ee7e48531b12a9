/*
 * Declares a tag provider with five string arguments, Arg0 to Arg4, each marked with the
 * ParsingType attribute for date parsing. The class also implements IPropertyListProvider.
 */
using System.ComponentModel;
using System.Web.UI;
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:FormatString runat=server />")]
    public class FormatString : InShopBaseTagProvider, IPropertyListProvider
    {
        /// <summary>
        /// Each argument field is null until its property is set, unlike the empty-string defaults
        /// used in FormatDate.
        /// </summary>
        private string _Arg0;
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Arg0
        {
            get { return _Arg0; }
            set { _Arg0 = value; }
        }
        private string _Arg1;

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Arg1
        {
            get { return _Arg1; }
            set { _Arg1 = value; }
        }
        private string _Arg2;

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Arg2
        {
            get { return _Arg2; }
            set { _Arg2 = value; }
        }
        private string _Arg3;

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Arg3
        {
            get { return _Arg3; }
            set { _Arg3 = value; }
        }
        private string _Arg4;
        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.Date)]
        public string Arg4
        {
            get { return _Arg4; }
            set { _Arg4 = value; }
        }
    }
}
