namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
   public partial class WizardPageChoice
   {
      /// <summary>
      /// Parametry na popisky v dialogu
      /// </summary>
      private enum DialogLabels
      {
         /// <summary>
         /// These are string ids for GetString. They must stay distinct from the 4611–4615 range
         /// used by the account page.
         /// </summary>
         Action = 4604,                  // "Vyberte akci, kterou budete provádět"
         ActionInstall = 4605,
         ActionStart = 4606,
         ActionStop = 4607,
         ActionUnInstall = 4608,
      }
   }
}
