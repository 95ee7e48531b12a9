/*
 * Wizard form for importing from an external shop. The constructor creates the shared
 * WizardPageInfrastructure. The Load handler localizes the buttons and caption, adds the shop
 * choice page and then three placeholder pages (Information, GetData, ViewRunning), and starts the
 * wizard. The placeholders are recorded in WizardEmptyPages so ChoiceExternalShop can later fill
 * them with the chosen shop's controls. The chosen shop's Accessories are also stored on this
 * form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Dialogs;
using Quaretix.InShop.Designer.Modules.Domain;
using Quaretix.InShop.Designer.Modules.ModifyModule;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.CategoriesManager;
using Quaretix.InShop.DatabaseManager;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.EShopRychle;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop
{
  public class WizardExternalShop : DefaultWizard
  {
    private Accessories _acc = null;

    WizardPageInfrastructure _wpi = null;

    private IContainer components = null;

    public Accessories Accessories
    {
      get { return _acc; }
      set { _acc = value; }
    }

    public WizardPageInfrastructure PInfrastructure
    {
      get
      {
        return _wpi;
      }
    }

    /// <summary>
    /// Maps a WizardPageKeys string to its WizardEmptyPage; null until the Load handler builds it.
    /// </summary>
    public Hashtable WizardEmptyPages { get; private set; }//klíč-stránka

    public WizardExternalShop ()
    {
      InitializeComponent ();
      base.LinkClickEnabled = false;
      // Reads the module-wide infrastructure from InstanceInfo, so InitInfrastructure must have
      // run before this form is constructed.
      _wpi = new WizardPageInfrastructure(InstanceInfo.Infrastructure.LanguageManager, InstanceInfo.Infrastructure);
    }

    private void WizardExternalShop_Load(object sender, EventArgs e)
    {
      btnNext.Text = _wpi.getBaseText("btnNext", "Další >");
      btnBack.Text = _wpi.getBaseText("btnBack", "< Zpět");

      this.Text = _wpi.getBaseText("caption");

      base.SaveUnfinishedEnabled = false;

      //eshop
      {//choice eshop typ.
        //ChoiceExternalShop
        base.AddWizardPage(new ChoiceExternalShop());

        //Standardní stránky
        this.WizardEmptyPages = new Hashtable();
        {
          //1
          WizardEmptyPage emptyPage = new WizardEmptyPage(WizardPageKeys.Information.ToString(), _wpi.getBaseText("Settings"), _wpi.getBaseText(WizardPageKeys.Information.ToString()),
                                                          WizardPageKeys.GetData.ToString());

          // Pages are added in order. Each one is registered under the same key string passed as
          // its first argument, and that is the key ChoiceExternalShop looks up.
          base.AddWizardPage(emptyPage);

          WizardEmptyPages.Add(WizardPageKeys.Information.ToString(), emptyPage);

          //2
          emptyPage = new WizardEmptyPage(WizardPageKeys.GetData.ToString(), _wpi.getBaseText("Settings"), _wpi.getBaseText(WizardPageKeys.GetData.ToString()),
                                          WizardPageKeys.ViewRunning.ToString());

          base.AddWizardPage(emptyPage);

          WizardEmptyPages.Add(WizardPageKeys.GetData.ToString(), emptyPage);

          //3
          emptyPage = new WizardEmptyPage(WizardPageKeys.ViewRunning.ToString(), _wpi.getBaseText(WizardPageKeys.ViewRunning.ToString()),
                                          _wpi.getBaseText(WizardPageKeys.ViewRunning.ToString()),
                                          WizardPageKeys.ViewRunning.ToString());

          // ViewRunning gets its own key as the last argument, while the other placeholders get
          // the key of the page after them.
          base.AddWizardPage(emptyPage);

          WizardEmptyPages.Add(WizardPageKeys.ViewRunning.ToString(), emptyPage);

        }
      }
      // Called only after every page is added, with the choice page first in the list.
      base.StartWizard();
    }

    protected override void Dispose ( bool disposing )
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent ()
    {
      this.SuspendLayout();
      //
      // WizardExternalShop
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = "WizardExternalShop";
      this.Load += new EventHandler(this.WizardExternalShop_Load);
      this.ResumeLayout(false);
    }
  }
}
