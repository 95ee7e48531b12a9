/*
 * Builds an HTML link that re-sorts the active collection. It takes the current ordering form data
 * from SM, sets the Ordering and ordertype query values, and wraps the resulting URL in an anchor
 * that shows Text. Ordering drives both the default direction and the query value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetSortLink runat=server />")]
   public class GetSortLink : InShopBaseTagProvider
   {
      string _Ordering;
      string _OrderType;
      string _Text;

      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         // The default direction is "desc" when SM reports _Ordering as descending, and "asc"
         // otherwise.
         string ordertype = SM.IsSortDescendant(_Ordering) ? "desc" : "asc";
         string _TempOrderType;
         // Reads the "ordertype" tag parameter, passing that computed direction as GetValue's
         // third argument.
         _TempOrderType = (string)parameters.GetValue("ordertype", typeof(string), ordertype);
         Dictionary<string, string> query;
         string url = SM.GetOrderingFormData(true, out query);
         url = UrlPath.GetAbsoluteUrl(url);
         // An empty or null result leaves whatever ordertype the form data already holds.
         if (!string.IsNullOrEmpty(_TempOrderType))
            query["ordertype"] = _TempOrderType;

         // Always overwrites any Ordering entry already in the form data, even with null.
         query["Ordering"] = _Ordering;
         UriBuilder uri = new UriBuilder(url);
         // The query string is rebuilt entirely from the dictionary, replacing any query the URL
         // carried.
         uri.Query = UrlPath.CreateQSFromDictionary(query, true);

         return string.Format("<a href=\"{0}\">{1}</a>", uri.ToString(), _Text);
      }

      #region ParamsToUrl
      [ParsingType(ParseType.String)]
      public string ParamsToUrl
      {
         get;
         set;
      }
      #endregion
      
      #region Ordering
      [Bindable(true)]
      public string Ordering
      {
         get
         {
            return _Ordering;
         }
         set
         {
            _Ordering = value;
         }
      }
      #endregion

      #region OrderType
      [Bindable(true)]
      public string OrderType
      {
         get
         {
            return _OrderType;
         }
         set
         {
            _OrderType = value;
         }
      }
      #endregion

      #region Text
      [Bindable(true)]
      [ParsingType(ParseType.Int)]
      public string Text
      {
         get
         {
            return _Text;
         }
         set
         {
            _Text = value;
         }
      }
      #endregion
   }
}
