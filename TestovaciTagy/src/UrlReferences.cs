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
	///  Returns list of URL references decorating tag <see cref="Quaretix.InShopWeb.Modules.GetUrlReference">
	/// GetUrlReference</see> decorators.
	/// </summary>
	[ToolboxData("<{0}:UrlReferences runat=server></{0}:UrlReferences>")]
	public class UrlReferences : InshopBaseSubCollectionProvider
	{
      /// <summary>
      /// Zero is the default enum value when no ReferenceType is set.
      /// </summary>
      private EnumUrlReferenceType referenceType = 0;
      /// <summary>
      /// Null means no filter by extension. The same holds for the name filter below.
      /// </summary>
      private string fileExtension = null;
      private string fileNameContains = null;

		#region CollectionItem property
		public override string CollectionItem
		{
			get
			{
				// Name of the decorator tag that renders each reference.
				return "GetUrlReference";
			}
		}
		#endregion

		#region CollectionAction property
		public override string CollectionAction
		{
			get
			{
				return "";
			}
		}
		#endregion

      /// <summary>
      /// If tag decorator <see cref="Quaretix.InShopWeb.Modules.GetUrlReference"> GetUrlReference</see>
      /// specifies LinkDisplayType = display_type_actual then ajustSelection controls, which reference is
      /// displayed.
      /// </summary>
      [Bindable(true), CategoryAttribute ("Data")]
      public EnumUrlReferenceType ReferenceType
      {
         set { referenceType = value; }
         // Only takes effect when GetUrlReference uses display_type_actual, as its summary states.
         get { return referenceType; }
      }

      /// <summary>
      /// After implementation tag decorator
      /// </summary>
      public bool Protected { get; set;}

      /// <summary>
      /// Select url reference according file extension
      /// </summary>
      [Bindable(true), CategoryAttribute ("Data")]
      public string FileExtension
      {
         get { return fileExtension; }
         set { fileExtension = value; }
      }

      [Bindable(true), CategoryAttribute("Data")]
      public string FileNameContains
      {
         get { return fileNameContains; }
         set { fileNameContains = value; }
      }
      
	}
}
