/*
 * A plain user control that only builds its designer layout; it does not implement IWizardPage.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage9 : UserControl
    {
        public WizardPage9()
        {
            InitializeComponent();
        }
    }
}
