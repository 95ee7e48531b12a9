/*
 * Contract for the window hosting setting components: components save their CSS value through it,
 * request previews from HTML or an element, select the parent, and read the skin, schema and
 * parser.
 */
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssSettingsParentWindow
    {
        void SaveCssValue(ICssSettingsClientComponent sender);
        void ShowPreview(string htmlCode);
        bool ShowPreview(CssXmlElement cssXmlElement);
        Skin SelectedSkin { get; }
        Schema ActualSchema { get; }
        EnhCSSParser Parser { get; }
        void SelectParent();
    }
}
