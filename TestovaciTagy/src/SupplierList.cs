/*
 * Collection tag whose items are rendered by GetSupplier. Besides the usual page size and empty
 * collection action, it carries a Level string and an ApplyFilters flag. No query or caching logic
 * lives here, so all of it comes from InShopBaseCollectionTagProvider.
 */
using System.Web.UI;
using System.ComponentModel;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.Web.Configuration;
namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:SupplierList runat=server></{0}:SupplierList>")]
    public class SupplierList : InShopBaseCollectionTagProvider
    {
      /// <summary>
      /// Null until set. It is marked for integer parsing but kept as a string.
      /// </summary>
      string _Level;
        /// <summary>
        /// list of manufacturers of all subjects of a concrete subject level and its child levels
        /// </summary>
        [
             Bindable(true),
             CategoryAttribute("Data"),
             ParsingType(ParseType.Int)
        ]
        public string Level
        {
           get
           {
              return _Level;
           }

           set
           {
              _Level = value;
           }
        }
        #region PageSize property
        /// <summary>
        /// PageSize starts at 0, as in the other collection tags here.
        /// </summary>
        int _PageSize = 0;
        /// <summary>
        /// Implementation of IBL behaviour
        /// </summary>
        public override int PageSize
        {
            get
            {
                return _PageSize;
            }

            set
            {
                _PageSize = value;
            }
        }
        #endregion

        public override string CollectionItem
        {
            get
            {
                return "GetSupplier";
            }
        }

      #region Apply filters property
         /// <summary>
         /// A string flag defaulting to "false", matching ManufacturerList's ApplyFilters default.
         /// </summary>
         string _ApplyFilters = "false";
         public string ApplyFilters
         {
            get
            {
               return _ApplyFilters;
            }
            set
            {
               _ApplyFilters = value;
            }
         }
      #endregion

        public override string CollectionAction
        {
            get
            {
                return "";
            }
        }
    }
}
