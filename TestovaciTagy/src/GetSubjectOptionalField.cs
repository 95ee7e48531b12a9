/*
 * Item tag named by GetSubjectOptionalFields as its CollectionItem. It stores a Name string, and
 * its Render and CreateChildControls overrides only call the base, so rendering is inherited.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetSubjectOptionalField  runat=server />")]
   public class GetSubjectOptionalField : InshopBaseCollectionItemProvider
   {
      /// <summary>
      /// Null until set. It is kept as a string even though it is marked for integer parsing.
      /// </summary>
      private string _Name;
      
      #region Name
      [Bindable(true), CategoryAttribute("Data"), ParsingType(ParseType.Int)]
      public string Name
      {
         get 
         {
            return _Name;
         }
         set
         {
            _Name = value;
         }
      }
      #endregion

      protected override void Render(HtmlTextWriter output)
      {
         base.Render(output);
      }

      protected override void CreateChildControls()
      {
         base.CreateChildControls();
      }
   }
}
