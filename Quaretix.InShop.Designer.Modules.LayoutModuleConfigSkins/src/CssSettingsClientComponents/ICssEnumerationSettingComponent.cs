/*
 * Contract for a setting limited to a settable list of allowed strings.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssEnumerationSettingComponent
    {
        String[] AllowedValues { set; get; }
    }
}
