namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    /// <summary>Společné rozhraní stránek Installeru</summary>
    interface IWizardPage
    {
       /// <summary>
       /// This is the id that other pages return from GetNextPageName. A page returning its own
       /// name stays on screen.
       /// </summary>
       string PageName { get; }
       PageType[] PageTypes { get; }
       WizardPageInfrastructure Infrastructure { get; set; }
       Wizard Wizard { get; set; }
       Settings InstallerSettings { get; set; }

       /// <summary>
       /// This runs on every display of the page, not just the first, so per-show state must be
       /// reset here.
       /// </summary>
       void PageShow();
       void UpdateGUI();
       /// <summary>
       /// Besides choosing the next page, this may write the user's choices into InstallerSettings.
       /// </summary>
       string GetNextPageName();
    }

    /// <summary>Types of wizard pages. Used to determine which page show next.</summary>
    public enum PageType
    {
        /// <summary>Page to welcome user and let decide test or exit.</summary>
        Welcome,
        /// <summary>Page from which you can select what todo. Install/Start/Stop</summary>
        Choice,
       /// <summary>stranka pro zadani účtu na kterém se service spustit</summary>
       Account,
        /// <summary>Page to where FileName can be set.</summary>
        FileName,
        /// <summary>Page summarizig what will be install.</summary>
        PreInstallSummary,
        /// <summary>Stranka provádědící nejakou akci s Service</summary>
        DoAction,
        /// <summary>konecna stranka s vysledkem</summary>
        End,
        All
    }
}
