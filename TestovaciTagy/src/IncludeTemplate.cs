/*
 * Include tag that lets the base provider build the included template, then flags the cookie
 * template in the page cache. When template display is enabled, it also wraps the content in start
 * and end HTML comments that report the elapsed time.
 */
using System;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:IncludeTemplate runat=server />")]
    public class IncludeTemplate : IncludeTagProvider, IPropertyListProvider
    {
        /// <summary>
        /// lze použít HTML obaly se značkami šablon pro jejich následující editaci
        /// </summary>
        /// <returns></returns>
        private bool canShowMargins()
        {            
            // Requires SM.Page as well as SM, and unlike CallTemplate's version does not catch
            // exceptions.
            if (SM != null &&
                SM.Page != null)
            {
                return SM.ShowTemplatesEnabled;            
            }
            return false;
        }

        protected override void CreateChildControls()
        {
            bool bShowMargins = canShowMargins();
            DateTime tBegin = DateTime.Now;
            base.CreateChildControls();
            // Matches "cookies2022" in any casing of the used path and sets the same page cache
            // flag as CallTemplate.
            if (this.UsedTemplatePath.ToLower().Contains(@"cookies2022"))
                SM.SaveDataToPageCache("cookies2022included", true);
            if (bShowMargins)
            {
                var evalFrom = new Literal();
                evalFrom.Text = "<!-- including template \"" + this.UsedTemplatePath + "\" -->";
                // Inserted at index 0 so the start marker comes before the content the base just
                // added; the reported duration covers the base build.
                this.Controls.AddAt(0, evalFrom);
                var evalTo = new Literal();
                TimeSpan treal = DateTime.Now - tBegin;
                evalTo.Text = "<!-- end template \"" + this.UsedTemplatePath + "\", duration: " + treal.ToString() + " -->";
                this.Controls.Add(evalTo);
            }
        }
    }
}
