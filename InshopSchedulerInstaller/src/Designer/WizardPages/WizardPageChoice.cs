using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
   /// <summary>
   /// Stránka pro výběr akce se službou
   /// </summary>
   public partial class WizardPageChoice : UserControl, IWizardPage
   {
      private WizardPageInfrastructure _infrastructure;
      private Wizard _wizard;
      private Settings _installerSettings;

      private bool _eventsEnabled = true;      // pomocná proměnná pro dočasné vypnutí událostí
      private bool _firstShow = true;         // pokud je zapnuto, je to první zobrazeni page

      #region ctors

      public WizardPageChoice()
         : base()
      {
         InitializeComponent();
      }
      #endregion



      #region properties


      /// <summary>
      /// vrati nazev (id) dané stránky
      /// </summary>
      public string PageName
      {
         get { return "ChoiceAction"; }
      }

      /// <summary>
      /// vrati alespoň jeden PageType podporovaný danou page
      /// </summary>
      public PageType[] PageTypes
      {
         get
         {
            return new PageType[] { PageType.Choice };
         }
      }



      /// <summary>
      /// Vrati/nastavi pomocnou tridu obsahujici zdroje dat, ktere sdili ruzne pages Installeru
      /// </summary>
      public WizardPageInfrastructure Infrastructure
      {
         get { return _infrastructure; }
         set { _infrastructure = value; }
      }

      /// <summary>
      /// vrati objekt Wizard, ktery obsahuje danou page
      /// </summary>
      public Wizard Wizard
      {
         get { return _wizard; }
         set { _wizard = value; }
      }
      /// <summary>
      /// vrati data nastavení Installeru
      /// </summary>
      public Settings InstallerSettings
      {
         get { return _installerSettings; }
         set { _installerSettings = value; }
      }
      #endregion


      #region Implementation of IWizardPage
      /// <summary>
      /// Page je zobrazena uzivateli pres stisk zakladniho tlacitka
      /// </summary>
      public void PageShow()
      {
         _eventsEnabled = false;       // změny nastavené přes kód nechceme vyhodnocovat

         // aktualizujeme stav systemu
         if (!_firstShow)
         {
            // The service state is read again on every show except the first. This lets a return
            // to this page reflect actions done since.
            _installerSettings.InitActualServiceState();
         }

         // reset tlačítka
         _wizard.BtnNextStateText_Action();


         // urcime stav GUI podle zjisteneho stavu services: install | unInstall | start | stop
         if (!_installerSettings.ServiceInstalled)
         {
            // nenainstalovana implicitni nastaveni
            rbInstall.Enabled = true;
            // Start, stop and uninstall need an installed service.
            rbStart.Enabled = false;
            rbStop.Enabled = false;
            rbUnInstall.Enabled = false;
            rbInstall.Checked = true;
            // This is set explicitly because if rbInstall was already checked, no CheckedChanged
            // is raised to update the button.
            _wizard.BtnNextStateText_Next();
         }
         else
         {
            // nainstalovana
            rbInstall.Enabled = false;          // nelze znovu instalovat
            // Uninstall is offered whenever the service is installed. The running state decides
            // between start and stop.
            rbUnInstall.Enabled = true;

            if (!_installerSettings.ServiceRunning)
            {
               // nen spustena
               rbStart.Enabled = true;          // moze spustit
               rbStop.Enabled = false;
               // nova VOLBA
               rbStart.Checked = true;
            }
            else
            {
               // je spustena
               rbStart.Enabled = false;         // znovu uz nelze spustit
               rbStop.Enabled = true;           // muze zastavit
               // nova VOLBA
               rbStop.Checked = true;
            }
         }

         // An action chosen on an earlier visit overrides the default, but only if that option is
         // still enabled for the current state. Several flags may be set; the last enabled one in
         // this order wins.
         if (_installerSettings.ActionInstall)
            if (rbInstall.Enabled) rbInstall.Checked = true;
         if (_installerSettings.ActionStart)
            if (rbStart.Enabled) rbStart.Checked = true;
         if (_installerSettings.ActionStop)
            if (rbStop.Enabled) rbStop.Checked = true;
         if (_installerSettings.ActionUnInstall)
            if (rbUnInstall.Enabled) rbUnInstall.Checked = true;

         _firstShow = false;
         _eventsEnabled = true;
      }

      /// <summary>
      /// Aktualizuj popisky podle jazyka
      /// </summary>
      public void UpdateGUI()
      {
         this.ulLabel.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.Action);
         this.rbInstall.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.ActionInstall);
         this.rbStart.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.ActionStart);
         this.rbStop.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.ActionStop);
         this.rbUnInstall.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.ActionUnInstall);
      }



      /// <summary>
      /// vrati identifikaci page, kterou je treba zobrazit jako nasledujici
      /// </summary>
      public string GetNextPageName()
      {
         // pokud je checked Install, pokracujeme na Account stranku
         // v ostatnich pripadech vynechame Account a Filename

         if (rbInstall.Checked)
         {
            // This must match WizardPageAccount.PageName.
            _installerSettings.ActionInstall = true;
            return "Account";
         }
         else
         {
            // nastav stav volbou akce
            if (rbStart.Checked) _installerSettings.ActionStart = true;
            // These flags are only ever set to true here, never cleared, so choices from earlier
            // visits stay set.
            if (rbStop.Checked) _installerSettings.ActionStop = true;
            if (rbUnInstall.Checked) _installerSettings.ActionUnInstall = true;

            return "DoAction";
         }
      }

      #endregion

      /// <summary>
      /// Checked is not read, so this runs for the button being cleared as well as the one being
      /// set. Install leads on to more pages and shows Next; other actions show the action text.
      /// </summary>
      private void rb_CheckedChanged(object sender, System.EventArgs e)
      {
         if (sender == rbInstall)
         {
            _wizard.BtnNextStateText_Next();
         }
         else
         {
            _wizard.BtnNextStateText_Action();
         }
      }
   }
}
