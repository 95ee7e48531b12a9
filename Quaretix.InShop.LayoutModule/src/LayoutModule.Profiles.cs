using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using CacheManager = Quaretix.InShop.Misc.Cache.CacheManager;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Sprava vzhledu obchodu mimo obchod (Designer, planovac): profily obchodu s jejich jazyky.
    /// </summary>
    public partial class LayoutModule
    {
        private DBEngine _DBEngine;
        private LogObject _LogObject;
        private CacheManager _CacheManager;

        public LayoutModule(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore)
        {
            _DBEngine = dbEngine;
            _LogObject = logObject;
            _CacheManager = cacheManager;
            Core = businessCore;
            // mimo obchod (Designer) bez sluzeb obchodu: texty se ctou primo z databaze
            infrastructure = new Quaretix.InShop.Modules.InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, null, null);
        }

        /// <summary>
        /// Business vrstva, nad kterou modul pracuje.
        /// </summary>
        public BusinessCore Core { get; private set; }

        /// <summary>
        /// Vsechny profily obchodu (kolekce Profiles).
        /// </summary>
        public ProfileCollection GetProfiles()
        {
            return new ProfileCollection(Core, "Profiles");
        }
    }
}
