/*
 * Tag that only stores a template parameter name in Parameter; the class contains no lookup or
 * output of its own.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    public class GetTemplateParameter : InShopBaseTagProvider, IPropertyListProvider
    {
        private string _Parameter;

        public string Parameter
        {
            get
            {
                return _Parameter;
            }
            set
            {
                _Parameter = value;
            }
        }
    }
}
