/*
 * Plain holder with no logic that links an element ID, the CssXmlElement it belongs to, an
 * ICssSettingsClientComponent and a WinForms Label. Every field stays null until a caller assigns
 * it, and the setters do no checking, so the four values are only as consistent as the code that
 * fills them.
 */
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public class CssClientComponentInstance
    {
        private string elementID;
        private CssXmlElement xmlElement;

        public string ElementID
        {
            get { return elementID; }
            set { elementID = value; }
        }
        private ICssSettingsClientComponent instance;

        public ICssSettingsClientComponent Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public CssXmlElement XmlElement
        {
            get { return xmlElement; }
            set { xmlElement = value; }
        }

        private Label _label;

        public Label Label
        {
            get { return _label; }
            set { _label = value; }
        }

    }
}
