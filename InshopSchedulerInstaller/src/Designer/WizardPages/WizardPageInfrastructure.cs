using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
   /// <summary>
   /// Třída obsahující zdroje, které musejí být ve všech stránkách Installeru
   /// </summary>
   public class WizardPageInfrastructure
   {
      /// <summary>
      /// One LanguageManager is shared by all pages. It is fixed at construction and cannot be
      /// replaced.
      /// </summary>
      private LanguageManager _languageManager;

      /// <summary>
      /// Null is not checked here; each page's UpdateGUI would then throw on GetString.
      /// </summary>
      public WizardPageInfrastructure(LanguageManager LanguageManager)
      {
         _languageManager = LanguageManager;
      }

      /// <summary>
      /// Return the language manager object for the Installer
      /// </summary>
      public LanguageManager LanguageManager
      {
         get { return _languageManager; }
      }
   }
}
