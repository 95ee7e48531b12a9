namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
   public partial class WizardPageAccount
   {
      /// <summary>
      /// Parametry na popisky v dialogu
      /// </summary>
      private enum DialogLabels
      {
         /// <summary>
         /// These are the string ids passed to LanguageManager.GetString. They must not clash with
         /// the ids of other pages.
         /// </summary>
         Account = 4611,              // "Účet pod kterým se bude služba pouštět:"

          AccountLogin = 4612,
          AccountName = 4613,
          AccountPassword = 4614,
         AccountNewLine = 4615
      }
   }
}
