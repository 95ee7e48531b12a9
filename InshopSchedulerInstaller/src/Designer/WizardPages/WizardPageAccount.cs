using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    /// <summary>
    /// Stránka s editboxy pro zadání účtu pod kterým se bude spouštět služba
    /// </summary>
    public partial class WizardPageAccount : UserControl, IWizardPage
    {
        private WizardPageInfrastructure _infrastructure;
        private Wizard _wizard;
        private Settings _installerSettings;

        private bool _eventsEnabled = true;      // pomocná proměnná pro dočasné vypnutí událostí
       private bool _firstShow = true;         // pokud je zapnuto, je to první zobrazeni page

        #region ctors

        public WizardPageAccount()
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
         get { return "Account"; }
      }

       /// <summary>
       /// vrati alespoň jeden PageType podporovaný danou page
       /// </summary>
       public PageType[] PageTypes
       {
          get
          {
             return new PageType[] { PageType.Account };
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
         // The TextChanged handler does not check this flag, so the text set below on first show
         // still runs it and clears any error text.
         _eventsEnabled = false;       // změny nastavené přes kód nechceme vyhodnocovat

          // pozor lblErrDescription ukrivame porad - jinak se na strance objevi na chvili pri zobrazovani nekdy text
         if (string.IsNullOrEmpty(lblErrDescription.Text))
         {
             // No stored error text means no failed account test to report, so both labels stay
             // hidden.
             lblErr.Visible = false;
             lblErrDescription.Visible = false;
         }
         else
         {
             // The text comes from a failed TestAccount call in GetNextPageName, which kept the
             // wizard on this page.
             lblErr.Visible = true;
             lblErrDescription.Visible = true;
         }

         // The fields are filled only on the first show; on later shows the user's own input is
         // kept.
         if (_firstShow)
         {
            // With no saved account, the login defaults to the user of the current process.
            if (string.IsNullOrEmpty(_installerSettings.AccountName))
            {
               leLogin.Text = Quaretix.Utils.ProcessInfo.ExGetUserNameByCurrentProcess();
            }
            else
            {
               leLogin.Text = _installerSettings.AccountName;
            }
            // The password always comes from the settings, even when the login was defaulted.
            lePassword.Text = _installerSettings.AccountPassword;
            
         }

         _firstShow = false;
         _eventsEnabled = true;
      }


      /// <summary>
      /// Aktualizuj popisky podle jazyka
      /// </summary>
      public void UpdateGUI()
      {
         ulLabel.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.Account);
        lblLogin.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.AccountLogin);
      leLogin.LabelText = _infrastructure.LanguageManager.GetString((int)DialogLabels.AccountName);
      lePassword.LabelText = _infrastructure.LanguageManager.GetString((int)DialogLabels.AccountPassword);
      lblErr.Text = _infrastructure.LanguageManager.GetString((int)DialogLabels.AccountNewLine);
      }



      /// <summary>
      /// vrati identifikaci page, kterou je treba zobrazit jako nasledujici
      /// </summary>
      public string GetNextPageName()
      {
          string errorMessage = string.Empty;
          // Settings are written only after the account passes the test; a failed test leaves the
          // saved account unchanged.
          if (SystemManipulate.TestAccount(leLogin.Text, lePassword.Text,
               _infrastructure.LanguageManager, out errorMessage))
          {
              _installerSettings.AccountName = leLogin.Text;
              _installerSettings.AccountPassword = lePassword.Text;
              // This must match the PageName of the page that follows.
              return "FileName";
          }
          else
          {
              lblErrDescription.Text = errorMessage;
              // Returning this page's own name keeps the user here, and the stored message is
              // shown on the next PageShow.
              return PageName;
          }
      }
      #endregion

        /// <summary>
        /// Any edit to login or password hides the previous error until the next test.
        /// </summary>
        private void leAccount_TextChanged(object sender, System.EventArgs e)
        {
            lblErrDescription.Text = String.Empty;
            lblErr.Visible = false;
            lblErrDescription.Visible = false;
        }
    }
}
