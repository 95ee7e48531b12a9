/*
 * Lazily builds an ExtraPayCodeBook the first time ShowCodeBook is called and docks it to fill
 * this control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public partial class ModuleControl : UserControl
  {
    private BaseCodebook codebook = null;

    public ModuleControl()
    {
      this.InitializeComponent();
    }

    public void ShowCodeBook()
    {
      // Later calls reuse the same codebook instead of creating another.
      if (this.codebook == null)
      {
        this.codebook = new ExtraPayCodeBook();
        // The infrastructure and invoker come from InstanceInfo, so InitInfrastructure must have
        // run first.
        CodebookHelper.InstantiateCodebook(this, true, this.codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0]);
      }
      if (this.codebook != null)
      {
        this.Controls.Add(this.codebook);
        this.codebook.Dock = DockStyle.Fill;
      }
    }
  }
}
