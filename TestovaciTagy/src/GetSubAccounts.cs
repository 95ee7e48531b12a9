/*
 * Pairs a collection tag with its item tag. GetSubAccounts names GetSubAccount as its item and
 * DoGetSubAccounts as its action, and leaves the enumeration to InShopBaseCollectionTagProvider.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetSubAccounts runat=server></{0}:GetSubAccounts>")]
    public class GetSubAccounts : InShopBaseCollectionTagProvider
    {
      /// <summary>
      /// Stays 0 unless markup supplies ParentAccountID, which is parsed as a number.
      /// </summary>
      private int _parentAccountID = 0;

      [Bindable(true)]
      [Category("Appearance")]
      [ParsingType(ParseType.Number)] 
      public int ParentAccountID
      {
        get { return _parentAccountID; }
        set { _parentAccountID = value; }
      }

      /// <summary>
      /// Names the item tag declared below, so markup can nest GetSubAccount inside GetSubAccounts.
      /// </summary>
      public override String CollectionItem
      {
        get { return "GetSubAccount"; }
      }

      public override String CollectionAction
      {
        get { return "DoGetSubAccounts"; }
      }
    }

    [ToolboxData("<{0}:GetSubAccount runat=server />")]
    public class GetSubAccount : InshopBaseCollectionItemProvider
    {
    }
}
