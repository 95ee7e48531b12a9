/*
 * Contract for a color setting control, with switches for transparency and automatic value,
 * fallback values, predefined and custom color lists, and an event for custom color changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssColorSettingComponent
    {
        //chovani
        Boolean TransparentEnabled { get; set; }
        String[] FallBackValues { get; }

        //chovani
        Boolean AutoEnabled { set; get; } //pokud je povoleno

        List<DerivedNamedColor> PredefinedColors { get; set; }
        Quaretix.InShop.Designer.GUI.Components.NamedColorList CustomColors { get; set; }
 
        event EventHandler CustomColorsChanged;
    }
}
