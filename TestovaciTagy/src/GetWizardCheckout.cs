/*
 * Declares a tag control with one bindable string setting, Step, kept in a backing field and
 * marked with the CsvList parsing type. No other logic is declared.
 */
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.ShopManager;
    using XmlSetting;
    using System.ComponentModel;
    
    [ToolboxData("<{0}:GetWizardCheckout runat=server />")]
    public class GetWizardCheckout : InShopBaseTagProvider
    {
        string _Step;

        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string Step
        {
            get
            {
                return _Step;
            }
            set
            {
                _Step = value;
            }
        }
    }
}
