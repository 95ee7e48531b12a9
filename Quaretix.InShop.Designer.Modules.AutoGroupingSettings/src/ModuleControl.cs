/*
 * Empty user control for the module; its settings come from InitializeComponent.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
    public partial class ModuleControl : UserControl
    {
        public ModuleControl()
        {
            InitializeComponent();
        }
    }
}
