using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// A form of the shop's pages posting to Action (an application path) by Method; the product
    /// list puts its items into one to add them to the cart.
    /// </summary>
    [ToolboxData("<{0}:Form runat=server></{0}:Form>")]
    public class Form : HtmlContainerControl
    {
        private ShopManager.ShopManager _SM;
        private MethodEnum _method = MethodEnum.post;

        public Form() : base("form")
        {
        }

        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                    _SM = ShopManager.ShopManager.GetShopManagerForControl(this);
                return _SM;
            }
        }

        [Bindable(true), Category("Behavior")]
        public string Action { get; set; }

        [Bindable(true), Category("Behavior")]
        public MethodEnum Method
        {
            get { return _method; }
            set { _method = value; }
        }

        protected override void RenderAttributes(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Action))
                writer.WriteAttribute("action", ResolveUrl(Action));
            writer.WriteAttribute("method", Method.ToString());
            base.RenderAttributes(writer);
        }
    }
}
