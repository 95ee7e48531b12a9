/*
 * Lists three internal actions, named for reloading domain settings, generating friendly names and
 * reloading the friendly URL manager. The members take the implicit values 0, 1 and 2.
 */
using System.Web;
using Quaretix.InShop.InShopModuleInterface;
using QUARETIX.Common.Logging;
using System.Web.Configuration;
using Quaretix.InShop.Modules.FriendlyURL.Configuration;
using Quaretix.InShop.Php;
using BusinessConfig;
using System.Resources;
using QUARETIX.Common.Cache;
using QUARETIX.Common.Manager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    internal enum FriendlyUrlGenerateEnum
    { 
        ReloadDomainSettings, 
        GenerateFriendlyNames, 
        ReloadFriendlyUrlManager, 
    }
}
