/*
 * Event argument types that each carry a list, of alias rows, domain settings or redirection
 * settings, plus a Result flag that starts false until the producer sets it.
 */
using System;
namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    class AliasesEventArgs : EventArgs
    {
        public System.Collections.Generic.List<ListAliases.AliasStatus> List;
        public bool Result = false;
        
    }

    class SettingDomainEventArgs : EventArgs
    {
        public System.Collections.Generic.List<SettingDomain> List;
        public bool Result = false;
    }

    class AliasRedirectionEventArgs : EventArgs
    {
        public System.Collections.Generic.List<Profile.Aliases.AliasRedirectionSetting> List;
        public bool Result = false;
    }
}
