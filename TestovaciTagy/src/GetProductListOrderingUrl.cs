using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Interfaces;

using Quaretix.InShop.Internal.IBLModule;
using Quaretix.InShop.ResultFormater;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetProductListOrderingUrl runat=server/>")]
   public class GetProductListOrderingUrl : InShopBaseTagProvider
   {
      private string _Direction;
      private string _DisplayType;

      #region Parameters
      /// <summary>
      /// A URL of a page that should be displayed after adding a product, service or coupon to the cart.
      /// If not set, current URL is used.
      /// </summary>
      public string Direction { get { return _Direction; } set { _Direction = value; } }


      /// <summary>
      /// Chooses a representaion of product list. If empty, current representation is used.
      /// </summary>
      public string DisplayType { get { return _DisplayType; } set { _DisplayType = value; } }

      public string QueryRequired { get; set;}

      #region ParamsToUrl
      public string ParamsToUrl { get; set; }
      #endregion

      #endregion

      #region DoProcessTag
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         // Only forwards to the base class.
         return base.DoProcessTag(tagName, parameters);
      }
      #endregion 

   }
}
