namespace Quaretix.InShop.Modules
{
   using System.Web;
   using System.Web.UI;
   using System.Web.UI.WebControls;
   using Quaretix.InShop;
   using Quaretix.InShop.BusinessLayer;

   /// <summary>
   /// This is  a levelprovider link output class.
   /// Tag produces a relative URL which refers to a Level detail page aimed at the most efficient navigation within the InShop shop.
   /// The  returned  value  is a site-absolute URL (referring the Level which is defined in the enclosing GetLevel tag).
   /// It can be used for assigning to the href property of a link control or can be written directly into the output HTML page.
   /// </summary>
   [ToolboxData("<{0}:ActionTopList runat=server></{0}:ActionTopList>")]
   public class LevelUrl : Link
   {
   }
}
