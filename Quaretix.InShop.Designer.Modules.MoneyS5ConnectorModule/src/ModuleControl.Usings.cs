using System.ComponentModel;
using System.Windows.Forms;
using static Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Exchanges.Configuration;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public partial class ModuleControl : UserControl
    {        
    }
}
