using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Seznam poskytovatelu aukci
    /// </summary>
    public class AuctionProviderCollection : BasicCollection
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionProviderCollection( BasicCollection ParentCollection ) :
            base( ParentCollection )
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionProviderCollection( BusinessCore inpBussinessCore, string inpName ) :
            base( inpBussinessCore, inpName )
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionProviderCollection( BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner ) :
            base( inpBussinessCore, inpName, Owner )
        {

        }
    }
}
