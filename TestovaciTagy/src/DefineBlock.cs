/*
 * Tag that holds a named block of markup: inner content is parsed into the Block template instead
 * of child controls, and BlockName labels it. The class declares only these two properties and
 * does not instantiate Block itself.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;



namespace Quaretix.InShop.Modules
{
    [ParseChildren(true, "Block")]
    [PersistChildren(false)]
    [DefaultProperty("Block")]
    [ToolboxData("<{0}:DefineBlock runat=server></{0}:DefineBlock>")]
    public class DefineBlock : InShopBaseTagProvider, INamingContainer
    {
        [NotParseable(true)]
        [Bindable(true)]
        [Category("Data")]
        public string BlockName
        {
            get
            {
                return _BlockName;
            }
            set
            {
                _BlockName = value;
            }
        }
        private string _BlockName;

        /// <summary>
        /// Instances of the template are created in a Container. The null default means a tag
        /// without inner content leaves Block unset.
        /// </summary>
        [TemplateContainer(typeof(Container))]
        [PersistenceModeAttribute(PersistenceMode.EncodedInnerDefaultProperty)]
        [Browsable(false)]
        [DefaultValue(null)]
        public ITemplate Block
        {
            get
            {
                return _Block;
            }
            set
            {
                _Block = value;
            }
        }


        private ITemplate _Block;
    }
}
