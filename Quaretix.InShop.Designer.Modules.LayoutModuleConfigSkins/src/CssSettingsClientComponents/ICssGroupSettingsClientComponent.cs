/*
 * Setting contract that spans several elements: values and defaults are read and written by
 * element name, and getAllCss returns their combined CSS.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssGroupSettingsClientComponent : ICssSettingsClientComponent
    {
        String[] OtherElements { get;}
        void SetElementValue(String element, String value);
        String GetElementValue(String element);
        void SetElementDefaultValue(String element, String value);

        String getAllCss(Boolean forPreview);
    }
}
