/*
 * Font-family setting contract that adds font URLs, the selected family list and a settable
 * collection of own font families to the general setting component.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssFontFamilySettingsClientComponent : ICssSettingsClientComponent
    {
        /// <summary>
        /// url vztahuji k projektu nebo layoutu
        /// </summary>
        List<string> FontUrls { get; }
        WebFontFamilyList SelectedFontFamily { get; }
        ListWebFontFamilyList OwnFontFamilies { get; set; }
    }
}
