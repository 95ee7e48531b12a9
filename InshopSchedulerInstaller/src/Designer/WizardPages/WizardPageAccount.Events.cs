using System;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
   /// <summary>Datova trida povinneho parametru v eventu ao co stisknul uzivatel</summary>
   public class NextButtonEventArgs : EventArgs
   {
      /// <summary>If true, the new page is added to the history</summary>
      public bool UseHistory = true;
      /// <summary>If true, the history is cleaned befor the new page is added</summary>
      public bool CleanHistory = false;

      /// <summary>
      /// This is the only constructor, so the field initialisers above are always overwritten.
      /// </summary>
      public NextButtonEventArgs(bool useHistory, bool cleanHistory)
      {
         UseHistory = useHistory;
         CleanHistory = cleanHistory;
      }
   }
}
