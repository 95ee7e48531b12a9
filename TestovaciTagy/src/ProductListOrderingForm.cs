/*
 * A form that asks the shop manager for ordering-form data while rendering: the returned string
 * becomes the form's Action, and the returned dictionary becomes hidden inputs placed before the
 * form's other children. The children step depends on the attribute step having filled the
 * dictionary; if it has not, no hidden inputs are added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;

using Quaretix.InShop.Modules.Base;

namespace Quaretix.InShop.Modules
{
    [
        ToolboxData("<{0}:ProductListOrderingForm runat=server></{0}:ProductListOrderingForm>"),
        ToolboxItem(typeof(WebControlToolboxItem)),
        Designer(typeof(System.Web.UI.Design.ContainerControlDesigner))
    ]
    public class ProductListOrderingForm : Form
    {
        private ShopManager.ShopManager _SM;
        public new ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                { _SM = ShopManager.ShopManager.GetShopManagerForControl(this); }
                return _SM;
            }
        }

        private Dictionary<string, string> parameters = null;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        /// <summary>
        /// Reports its bare ID as UniqueID so each hidden input's name is the parameter key itself,
        /// without container prefixes.
        /// </summary>
        private class Hidden : System.Web.UI.HtmlControls.HtmlInputHidden
        {
            public override string UniqueID
            {
                get
                {
                    return this.ID;
                }
            }
        }

        protected override void RenderAttributes(System.Web.UI.HtmlTextWriter writer)
        {
            Action = SM.GetOrderingFormData(true, out parameters);
            base.RenderAttributes(writer);
        }

        protected override void RenderChildren(System.Web.UI.HtmlTextWriter writer)
        {
            if (parameters != null)
            {
                System.Web.UI.HtmlControls.HtmlInputHidden h;
                foreach (string name in parameters.Keys)
                {
                    h = new Hidden();
                    h.ID = name;
                    h.Name = name;
                    h.Value = parameters[name];
                    // Inserting at index 0 puts the inputs ahead of existing children, in reverse
                    // key order: keys a then b render as b, a.
                    Controls.AddAt(0, h);
                }
            }            

            base.RenderChildren(writer);
        }
    }
}
