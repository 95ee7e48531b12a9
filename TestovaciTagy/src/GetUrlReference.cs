using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using static Quaretix.InShop.BusinessLayer.URLReference;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// This tag decorates tag <see cref="Quaretix.InShopWeb.Modules.UrlReferences>UrlReferences</see> which
   /// returns list of URL references. Whereas tag <see cref="Quaretix.InShopWeb.Modules.UrlReferences>UrlReferences</see>
   /// returns complete UrlRerefence object with infos about its address and type, tag GetUrlReference returns
   /// only HTML part representing object UrlReference.
   /// </summary>
   [ToolboxData("<{0}:GetUrlReference runat=server />")]
   public class GetUrlReference : InshopBaseCollectionItemProvider
	{
      /// <summary>
      /// Defaults to display_type_actual, the mode in which ReferenceType on UrlReferences picks
      /// the reference.
      /// </summary>
      private EnumLinkDisplayType linkDisplayType = EnumLinkDisplayType.display_type_actual;
      /// <summary>
      /// Off by default, so table markup is used only when RenderAsTable is set.
      /// </summary>
      private bool renderAsTable = false;

      /// <summary>
      /// ajustSelection how is url reference ended
      /// </summary>
      [Bindable(true), CategoryAttribute("Data")]
      public EnumLinkDisplayType LinkDisplayType
      {
         set { linkDisplayType = value; }
         get { return linkDisplayType; }
      }

      /// <summary>
      /// If actual reference is for MTI, then render it using table HTML tag 
      /// </summary>
      [Bindable(true), CategoryAttribute("Data")]
      public bool RenderAsTable
      {
         get
         {
            return renderAsTable;
         }
         set
         {
            renderAsTable = value;
         }
      }

      /// <summary>
      /// Has no attribute and stays null unless set.
      /// </summary>
      public string Description
      {
         get;
         set;
      }
	}
}
