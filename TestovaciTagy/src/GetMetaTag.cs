/*
 * Tag that outputs one HTML meta element built from its name and content values.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    public class GetMetaTag : InShopBaseTagProvider
    {
        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public string Name { get; set; }

        [Bindable(true)]
        [Category("Data")]
        [ParsingType(ParseType.pureValue)]
        public string Content { get; set; }

        /// <summary>
        /// Only calls the base, so behaviour is unchanged.
        /// </summary>
        protected override void EnsureChildControls()
        {
            base.EnsureChildControls();
        }

        /// <summary>
        /// Takes name and content from the tag parameters, each defaulting to an empty string,
        /// rather than from the Name and Content properties. All existing children are replaced by
        /// the single HtmlMeta.
        /// </summary>
        protected override void CreateChildControls()
        {
            var parms = SM.GetTagParams(this);
            string name = (string)parms.GetValue("name", typeof(string), string.Empty);
            string content = (string)parms.GetValue("content", typeof(string), string.Empty);

            HtmlMeta meta = new HtmlMeta();
            meta.Name = name;
            meta.Content = content;

            this.Controls.Clear();
            this.Controls.Add(meta);
        }
    }
}
