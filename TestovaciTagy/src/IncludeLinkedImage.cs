using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Image link of the pager (First, Previous, Next, Last, Up): SuccImg is the image of the
    /// active link, AltImg of the inactive one; a Disabled link writes only its image.
    /// </summary>
    [ToolboxData("<{0}:IncludeLinkedImage runat=server />")]
    public class IncludeLinkedImage : HyperLink
    {
        [Bindable(true), Category("Appearance")]
        public string SuccImg { get; set; }

        [Bindable(true), Category("Appearance")]
        public string AltImg { get; set; }

        /// <summary>The link is inactive: no link is written.</summary>
        [Bindable(true), Category("Behavior")]
        public bool Disabled { get; set; }

        /// <summary>The image shown is the inactive one (AltImg).</summary>
        [Bindable(true), Category("Behavior")]
        public bool UseAlt { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!Disabled)
            {
                base.Render(writer);
                return;
            }
            string image = !string.IsNullOrEmpty(ImageUrl) ? ImageUrl : (UseAlt ? AltImg : SuccImg);
            if (!string.IsNullOrEmpty(image))
                writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(ResolveClientUrl(image)) + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
            else
                writer.Write(HttpUtility.HtmlEncode(Text));
        }
    }
}
