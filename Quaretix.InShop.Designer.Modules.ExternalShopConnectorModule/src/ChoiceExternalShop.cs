/*
 * First wizard page, where the user picks the external shop to import from. On its first Shown
 * call it builds a descriptor and a radio button for the shop it supports, and fills two lookups:
 * button name to shop enum, and shop enum to descriptor. Checking a button writes the chosen enum
 * into the wizard's shared page infrastructure and enables Next. When the page is left,
 * ValidAndSave finds that shop's descriptor, stores its accessories on the wizard and plugs its
 * controls into the wizard's placeholder pages, blanking every placeholder the shop does not
 * supply. The Wizard setter must run before Shown, Validate or the captions, since all of them
 * read _wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.WizardModule;
using System.Collections;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule {
  public class ChoiceExternalShop : UserControl , IWizardPageExtend {

    private UnderlineLabel lblChoice;

    private Panel RBPanel;

    /// <summary>
    /// Guards Shown so the radio button and lookup entries are added only once; Hashtable.Add
    /// throws on a duplicate key, so a second run would fail.
    /// </summary>
    private bool _firstShown = true;

    private Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.WizardExternalShop _wizard = null;

    /// <summary>
    /// Maps a radio button's Name, which is the shop's display name, to its ExternalShopNames
    /// value. The button and the descriptor must use the same string, or RadioButton_CheckedChanged
    /// finds no match.
    /// </summary>
    Hashtable _hTranslationNames = new Hashtable() ;
    /// <summary>
    /// Maps an ExternalShopNames value to the EShop descriptor whose delegates build that shop's
    /// accessories and pages.
    /// </summary>
    Hashtable _hTranslationEshop = new Hashtable();

    private System.ComponentModel.IContainer components = null;

    public ChoiceExternalShop ()
    {
      InitializeComponent ();
    }

    public string HelpKeyword
    {
      get
      {
        return string.Empty;
      }
    }

    public static string Key
    {
      get
      {
        return WizardPageKeys.ChoiceExternalShop.ToString () ;
      }
    }
    public String PageKey
    {
      get
      {
        return Key;
      }
    }
    
    public String PageCaption
    {
      get
      {
        // Goes through _wizard, so it needs the Wizard setter to have run first; before that
        // _wizard is null.
        return _wizard.PInfrastructure.getBaseText("ChoiceExternalShops.PageTitle");
      }
    }

    public String NavigatorCaption
    {
      get
      {
        return _wizard.PInfrastructure.getBaseText(WizardPageKeys.ChoiceExternalShop.ToString());
      }
    }

    public String MainNextPageKey
    {
      get
      {
        return WizardPageKeys.Information.ToString();
      }
    }
    public String NextPageKey
    {
      get
      {
        return MainNextPageKey;
      }
    }

    public DefaultWizard Wizard
    {
      get
      {
        return _wizard;
      }
      set//Metoda, která je suparem volána jako první. Nezjišťovat nic, co se týká tohoto wizardu.
      {
        // The cast throws InvalidCastException for any DefaultWizard that is not a
        // WizardExternalShop. The page needs that type's PInfrastructure, Accessories and
        // WizardEmptyPages.
        _wizard = (WizardExternalShop)value;
      }
    }

    public ValidationResult Validate()//Validace při otevření formuláře. Nevyplňovat nic, co se týká tohoto wizardu.
    {
      ValidationResult value = new ValidationResult();
      // Only checks that some shop is chosen. None is the value WizardPageInfrastructure starts
      // with, and it stays until a radio button is checked.
      if (this._wizard.PInfrastructure.ActualExternalShop == ExternalShopNames.None)
      {//nejprve nebyla vybrána žádná hodnota.
        value.setError("Není vybrán žádný eshop pro import!");
      }
      return value;
    }

    public ValidationResult ValidAndSave ()//Validace při opuštění formuláře. Vyplňovat něco týkajícího se tohoto wizardu.
    {
      // Reuses Validate, so nothing is stored when no shop is selected, and the failing result is
      // returned as it is.
      ValidationResult value = Validate() ;
      if (value.Result)
      {
        // A chosen enum with no registered descriptor takes the else branch, which clears the
        // accessories and every placeholder.
        if (_hTranslationEshop.ContainsKey(this._wizard.PInfrastructure.ActualExternalShop))
        {
          EShop eshopType = (EShop)_hTranslationEshop[this._wizard.PInfrastructure.ActualExternalShop];
          // Runs each time validation passes, so a fresh Accessories with a new connector manager
          // replaces whatever the wizard held before.
          this._wizard.Accessories = eshopType.GetAccessories(this._wizard.PInfrastructure.DesignerInfrastructure);

          Hashtable hashTable = eshopType.GetPages();
          // The keys of the shop's page table are WizardPageKeys strings, the same ones that key
          // WizardEmptyPages.
          List<String> listTakePages = hashTable.Keys.Cast<string>().ToList();

          // Starts with every placeholder key, and each key the shop fills is removed. Example:
          // placeholders Information, GetData and ViewRunning, with the shop supplying GetData and
          // ViewRunning, leaves only Information to be blanked below.
          List<String> listEmptyPages = _wizard.WizardEmptyPages.Keys.Cast<string>().ToList();
          foreach (String item in listTakePages)
          {
            if (this._wizard.WizardEmptyPages.ContainsKey(item))//pokud existuje v blank stránkách
            {
              // The same control is passed twice: once through "as" as its IWizardPageExtend,
              // which is null if it lacks that interface, and once as the control to display.
              UserControl eshopPage = (UserControl)hashTable[item];
              ((WizardEmptyPage)this._wizard.WizardEmptyPages[item]).SetDisplayPage(eshopPage as IWizardPageExtend, eshopPage);
              listEmptyPages.Remove(item);
            }
          }
          foreach (String item in listEmptyPages)
          {
            ((WizardEmptyPage)this._wizard.WizardEmptyPages[item]).SetDisplayPage(null, null);//nastaveno na null
          }
        }
        else
        {//null naplena
          this._wizard.Accessories = null;
          List<String> listEmptyPages = _wizard.WizardEmptyPages.Keys.Cast<string>().ToList();
          foreach (String item in listEmptyPages)
          {
            ((WizardEmptyPage)this._wizard.WizardEmptyPages[item]).SetDisplayPage(null, null);//nastaveno na null
          }
        }
      }
      return value;
    }

    public void Shown()//Metoda volána při zobrazení wizardu. Nevyplňovat nic, co se týká tohoto wizardu.
    {
      if (_firstShown)
      {
        // The label's Name doubles as the language key, so renaming the control changes which text
        // is loaded.
        lblChoice.Text = _wizard.PInfrastructure.getBaseText(lblChoice.Name);

        //eshopRychle.cz
        RadioButton eshopRychle;
        {
          // The descriptor and the radio button come from separate factory calls. They are linked
          // only through the shared name string held in _hTranslationNames.
          EShop eshopType = ExternalShop.EShopRychle.CreateInstance.EshopData(_wizard.PInfrastructure.DesignerInfrastructure);
          _hTranslationNames.Add(eshopType.Name, eshopType.EnumName);
          _hTranslationEshop.Add(eshopType.EnumName, eshopType);

          eshopRychle = ExternalShop.EShopRychle.CreateInstance.ERadioButton(_wizard.PInfrastructure.DesignerInfrastructure);
          eshopRychle.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);

          RBPanel.Controls.Add(eshopRychle);
        }

        // Next stays disabled until a shop is chosen. If a shop is already recorded on the shared
        // infrastructure, Next is enabled at once.
        if (_wizard.PInfrastructure.ActualExternalShop == ExternalShopNames.None) Wizard.DisableMoveToNextStep();
        else Wizard.EnableMoveToNextStep();

        _firstShown = false;
      }
    }

    public bool CanClose
    {
      get
      {
        return true;
      }
    }

    public void WizardClosing ( Object sender , FormClosingEventArgs e )
    {
    }

    public bool CallSaveOnNextPage
    {
      get
      {
        return true;
      }
    }

    public bool NotCallSaveOnCloseWizard
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// CheckedChanged fires for both checking and unchecking. Only a checked button updates the
    /// choice, and a name missing from _hTranslationNames leaves the choice unchanged.
    /// </summary>
    private void RadioButton_CheckedChanged(object sender, EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
      if (rb != null && rb.Checked)
      {
        if (_hTranslationNames.ContainsKey(rb.Name))
        {
          this._wizard.PInfrastructure.ActualExternalShop = (ExternalShopNames)_hTranslationNames[rb.Name];
        }
      }
      // Also runs for unchecked events; whenever a shop is recorded it enables Next.
      if (this._wizard.PInfrastructure.ActualExternalShop != ExternalShopNames.None) Wizard.EnableMoveToNextStep();
    }

    protected override void Dispose ( bool disposing )
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout only. The panel at (130, 79) hosts the radio buttons that Shown adds, and their
    /// positions inside it come from CreateInstance.ERadioButton.
    /// </summary>
    private void InitializeComponent ()
    {
      this.RBPanel = new Panel();
      this.lblChoice = new UnderlineLabel();
      this.SuspendLayout();
      //
      // RBPanel
      //
      this.RBPanel.Location = new System.Drawing.Point(130, 79);
      this.RBPanel.Name = "RBPanel";
      this.RBPanel.Size = new System.Drawing.Size(267, 268);
      this.RBPanel.TabIndex = 28;
      //
      // lblChoice
      //
      this.lblChoice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.lblChoice.GradientEndColor = System.Drawing.Color.Transparent;
      this.lblChoice.GradientHeight = 1;
      this.lblChoice.GradientLength = 80;
      this.lblChoice.GradientStartColor = System.Drawing.SystemColors.ControlDark;
      this.lblChoice.ImeMode = ImeMode.NoControl;
      this.lblChoice.LineStartLeft = 0;
      this.lblChoice.LineStartTop = 14;
      this.lblChoice.Location = new System.Drawing.Point(16, 20);
      this.lblChoice.Name = "lblChoice";
      this.lblChoice.Size = new System.Drawing.Size(518, 11);
      this.lblChoice.TabIndex = 27;
      // Design-time text; Shown overwrites it with the text looked up under the label's Name.
      this.lblChoice.Text = "Vyberte externí eShop, z nějž si přejete načíst data";
      //
      // ChoiceExternalShop
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.RBPanel);
      this.Controls.Add(this.lblChoice);
      this.Name = "ChoiceExternalShop";
      this.Size = new System.Drawing.Size(562, 403);
      this.ResumeLayout(false);
    }
  }
}
