using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Seznam produktů aukro auctiony
    /// </summary>
    public class AuctionCollection : BasicCollection
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionCollection( BasicCollection ParentCollection ) :
            base( ParentCollection )
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionCollection( BusinessCore inpBussinessCore, string inpName ) :
            base( inpBussinessCore, inpName )
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AuctionCollection( BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner ) :
            base( inpBussinessCore, inpName, Owner )
        {

        }
    }
}
