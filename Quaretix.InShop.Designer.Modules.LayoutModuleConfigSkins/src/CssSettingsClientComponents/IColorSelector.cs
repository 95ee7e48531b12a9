/*
 * Contract for a color picker that gives the chosen color both as CSS text (plain, with
 * transparency, or for preview) and as Color values, and reports whether the choice is derived or
 * unknown. Hosts supply the predefined and custom color lists, the infrastructure, and the
 * buttons, transparency spinner and code box through setter-only members. Hosts listen to two
 * events, one for a selected color and one for changes to the custom list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    interface IColorSelector
    {
        String CssValue { set; get; }
        String CssValueSolid { get; }
        String CssValueForPreview { get; }
        String GetCssValue(Boolean withTransparency, Boolean forPreview); 

        Color ColorValue { get; }
        Color ColorForPreview { get; } //with transparency if is define 
        String ColorName { get; }

        Boolean TransparentEnabled { get; set; }
        Boolean SelectedIsDerived { get; }
        Boolean SelectedIsUnknown { get; }
        String TransparentName { set; }
        String UnknownColorName { set; }

        void setInfrastructure(DesignerInfrastructure value);

        List<DerivedNamedColor> PredefinedColors { get; set; }
        Quaretix.InShop.Designer.GUI.Components.NamedColorList CustomColors { get; set; }

        event EventHandler OnColorSelected;
        event EventHandler OnCustomColorsChanged;
        Button NewColorButton {  set; }
        Button DeleteColorButton {  set; }
        NumericUpDown numTransparency {  set; }
        MaskedTextBox ColorCodeBox {  set; }

    }
}
