using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    /// <summary>
    /// The module's screen in the Designer's client area: the polls codebook (EnquiryCodebook) with its
    /// detail, filled as soon as the screen is made.
    /// </summary>
    public class ModuleControl : UserControl
    {
        private EnquiryCodebook codebook = null;

        public ModuleControl()
        {
            codebook = new EnquiryCodebook();
            // Current polls are shown first; the codebook's buttons switch to all polls.
            codebook.ShowActive = true;
            CodebookHelper.InstantiateCodebook(this, true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0]);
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
