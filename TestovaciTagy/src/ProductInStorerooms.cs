/*
 * Sub-collection whose entries are rendered by the GetProductInStoreroom item tag;
 * ForCurrentCountry, PickupPointsOnly and Range are only stored here as strings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.ShopManagerInterface;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    public class ProductInStorerooms : InshopBaseSubCollectionProvider
    {

        public string ForCurrentCountry { get; set; }

        public string PickupPointsOnly { get; set; }

        public string Range { get; set; }

        /// <summary>
        /// Overrides PageSize with its own field, which defaults to 100.
        /// </summary>
        private int _PageSize = 100;
        public override int PageSize
        {
            get { return this._PageSize; }
            set { this._PageSize = value; }
        }

        public override string CollectionItem
        {
            get { return "GetProductInStoreroom"; }
        }

        /// <summary>
        /// Returns an empty action string.
        /// </summary>
        public override string CollectionAction
        {
            get { return ""; }
        }

    }
}
