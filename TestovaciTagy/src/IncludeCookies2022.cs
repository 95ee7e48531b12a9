/*
 * Include tag that adds the Cookies2022.ascx template only when the BASIC configuration value
 * cookies2022enabled is true. When the value is false or missing, CreateChildControls adds
 * nothing.
 */
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Custom evaluation for Cookies 2022 implementation
    /// </summary>
    public class IncludeCookies2022 : IncludeTemplate
    {
        protected override void CreateChildControls()
        {
            bool enabled = true;

            // The false default applies when the setting is absent.
            enabled = (bool)SM.GetConfigValue("BASIC", "cookies2022enabled", typeof(bool), false);

            if (enabled==true)
            {
                // Assigned just before base.CreateChildControls, replacing any path set on the
                // tag.
                this.TemplatePath = "Cookies2022.ascx";
                base.CreateChildControls();
            }
        }
    }
}
