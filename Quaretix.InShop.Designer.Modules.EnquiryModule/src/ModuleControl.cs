using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    /// <summary>
    /// The module's screen in the Designer's client area: the polls codebook (EnquiryCodebook) with the detail of the
    /// selected poll below the grid, filled as soon as the screen is made.
    /// </summary>
    public class ModuleControl : UserControl
    {
        private EnquiryCodebook codebook = null;

        public ModuleControl()
        {
            codebook = new EnquiryCodebook();
            CodebookHelper.InstantiateCodebook(this, true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker,
                new CodebookParameter("ShowDetailClientArea", true));
        }

        /// <summary>
        /// Stores the codebook's grid layout before the screen is disposed.
        /// </summary>
        public void SaveSettings()
        {
            codebook.SaveSettings();
        }
    }
}
