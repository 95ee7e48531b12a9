/*
 * Configures the shared BaseESTaskEdit editor for the MoneySxExchange task by its default ident,
 * and turns on its import-store view option.
 */
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.UniversalXMLConnectorModule;
using Quaretix.InShop.DataExchange.DataConnectors;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public partial class MoneySxTaskEdit : BaseESTaskEdit
    {
        public MoneySxTaskEdit()
        {
            InitializeComponent();
            DefTaskIdent = "MoneySxExchange";
            EnableViewImportStore = true;
        }
    }
}
