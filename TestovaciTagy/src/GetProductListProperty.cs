/*
 * Tag whose DoProcessTag override forwards to the base unchanged, so its output is whatever
 * InShopBaseTagProvider produces.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.ResultFormater.ProductPropertyFormating;
using Quaretix.InShop.BusinessLayer;
using InShop.ModuleParameters;
using Quaretix.InShop.ResultFormater;
using Quaretix.InShop.Internal.IBLModule;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetProductListProperty runat=server />")]
   public class GetProductListProperty : InShopBaseTagProvider, IPropertyListProvider
   {
      #region DoProcessTag
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         return base.DoProcessTag(tagName, parameters);
      }
      #endregion


      #region ParamsToUrl
      /// <summary>
      /// ParamsToUrl, QueryRequired and Encoded are stored as strings and read nowhere in this
      /// class. Only ParamsToUrl has a ParsingType attribute.
      /// </summary>
      [ParsingType(ParseType.String)]
      public string ParamsToUrl { get; set; }
      #endregion

      public string QueryRequired { get; set;}
      public string Encoded { get; set;}
   }

}
