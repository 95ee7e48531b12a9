/*
 * Declares the item tag that SelectLinked and SelledWithProduct name in their CollectionItem
 * strings. Each of its overrides hands straight back to InshopBaseCollectionItemProvider, so it
 * behaves exactly like that base.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetLinkedItem runat=server />")]
    public class GetLinkedItem : InshopBaseCollectionItemProvider
    {
      /// <summary>
      /// Both accessors pass through to the base property without changing the value.
      /// </summary>
      public override String ParentCollectionType
      {
        get
        {
          return base.ParentCollectionType;
        }
        set
        {
          base.ParentCollectionType = value;
        }
      }

      protected override void CreateChildControls()
      {
      	base.CreateChildControls();
      }
      protected override void OnLoad(EventArgs e)
      {
      	base.OnLoad(e);
      }
    }
}
