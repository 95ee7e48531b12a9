using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Seznam produktů aukro auctiony
    /// </summary>
    public class AuctionCollectionForProvider : AuctionCollection
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionCollectionForProvider( BasicCollection ParentCollection ) :
            base( ParentCollection )
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionCollectionForProvider( BusinessCore inpBussinessCore, string inpName, AuctionProvider Owner ) :
            base( inpBussinessCore, inpName, (BaseBusinessObject)Owner )
        {
           
        }

        /// <summary>
        /// Nastavi filtr na nove aukce a vrati jejich pohled
        /// </summary>
        public AuctionCollectionForProvider GetNewAuctions()
        {
            // Nejprve nastavim obrecne podminky na jak sestavit where klauzuli na bazi podminek
            FilterBindOperator FilterOperator = ((FilterBindOperator)this.ViewFilter.FilterRoot).AddFilterOperator(EnumBindOperator.EboOr);

            // Each status condition is added to an OR group, so any one matching value admits a
            // row; here only status 0 is tested, which selects the new auctions.
            WhereFilterValue ValueField = FilterOperator.AddFilterValue(this._BusinessCore.Config.GetConstraint("status"));
            ValueField.Value = 0;
            ValueField.CompareOperator = EnumCompareOperator.EcoEqual;

            // The cast with "as" yields null rather than throwing if GetView returns a view of
            // another type, so callers must check the result.
            AuctionCollectionForProvider view = this.GetView() as AuctionCollectionForProvider;
            // The view holds its own copy of the group; the provider's shared collection keeps none for the next list.
            FilterOperator.Parent.RemoveFilterOperator(FilterOperator);
            return view;
        }

        /// <summary>
        /// Nastavi filtr na publikovane aukce a aukce ke kontrole a vrati jejich pohled
        /// </summary>
        public AuctionCollectionForProvider GetPublishedAuctions()
        {
            // Nejprve nastavim obrecne podminky na jak sestavit where klauzuli na bazi podminek
            FilterBindOperator FilterOperator = ((FilterBindOperator)this.ViewFilter.FilterRoot).AddFilterOperator(EnumBindOperator.EboOr);

            // Both status conditions go into the same OR group, so the view holds auctions with
            // status 1 or status 2, not rows that must match both.
            WhereFilterValue ValueField = FilterOperator.AddFilterValue(this._BusinessCore.Config.GetConstraint("status"));
            ValueField.Value = 1;
            ValueField.CompareOperator = EnumCompareOperator.EcoEqual;

            // The second value is added to the same FilterOperator as the first; adding it to a
            // separate group would change how the two conditions combine.
            ValueField = FilterOperator.AddFilterValue(this._BusinessCore.Config.GetConstraint("status"));
            ValueField.Value = 2;
            ValueField.CompareOperator = EnumCompareOperator.EcoEqual;

            AuctionCollectionForProvider view = this.GetView() as AuctionCollectionForProvider;
            FilterOperator.Parent.RemoveFilterOperator(FilterOperator);
            return view;
        }
    }
}
