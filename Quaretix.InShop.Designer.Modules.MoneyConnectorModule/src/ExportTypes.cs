/*
 * Declares two internal enums with the options for order export: where an exported order's
 * description is taken from, and how its year is set.
 */
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.MoneyConnectorModule;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    enum ExportOrderDescriptionFrom
    {
        Default
        , FirstItemFromOrder
    }

    enum ExportOrderYear
    {
        FromMoney
        , None
        , Manually
    }
}
