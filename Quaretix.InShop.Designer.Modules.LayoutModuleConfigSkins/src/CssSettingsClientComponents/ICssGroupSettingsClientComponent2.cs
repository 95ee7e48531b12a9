/*
 * Adds a write-only NextElements list to the group setting contract.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssGroupSettingsClientComponent2: ICssGroupSettingsClientComponent, ICssSettingsClientComponent
    {
        String[] NextElements { set; }
    }
}
