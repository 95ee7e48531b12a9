using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Tridni Bussines vrstva. Ceska
    /// </summary>
    public class AukroBaseModule 
    {
        private BusinessCore _Core = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AukroBaseModule( BusinessCore core )
        {
            _Core = core;
        }

        /// <summary>
        /// Návrací objekt providera
        /// <param name="Identity">Identifikátor providera pro klienta</param>
        /// </summary>
        public AuctionProvider GetAuctionProvider( string Identity )
        {
            try
            {
                // The provider is looked up within the nest of the current user session, so the
                // same Identity can give different providers to different users.
                return new AuctionProvider( this._Core, Identity, this._Core.UserSession.UserNest.IDNest, true );
            }
            catch ( System.Exception )
            {
                // Every exception, including a missing user session, is turned into null here, so
                // callers cannot tell a missing provider from another failure.
                return null;
            }
        }

        /// <summary>
        /// Vráti objekt na základe jedineho číslice uniqueID
        /// <param name="UniqueID">Jedinecný identifikátor auctionu</param>
        /// </summary>
        public Quaretix.InShop.Modules.Aukro.Auction GetAuction( string UniqueID )
        {
            Auction AuctionLoad = null;
            
            try
            {
                // Only EdbItmNotExists is caught, so a missing auction returns null while other
                // errors still propagate to the caller.
                AuctionLoad = new Quaretix.InShop.Modules.Aukro.Auction( this._Core, UniqueID, 1, true );
            }
            catch ( EdbItmNotExists )
            {
                //Pokud aukce nebude nalezena, tak NULL.
            }

            return AuctionLoad;
        }

        /// <summary>
        /// Návrací objekt providera
        /// </summary>
        public AuctionProvider GetAukroczProvider()
        {
            try
            {
                // Uses the fixed identity AUKRO_CZ_PROVIDER in the session's nest and, like
                // GetAuctionProvider, returns null on any failure.
                return new AuctionProvider( this._Core, "AUKRO_CZ_PROVIDER", this._Core.UserSession.UserNest.IDNest, true );
            }
            catch ( System.Exception )
            {
                return null;
            }
        }
    }
}
