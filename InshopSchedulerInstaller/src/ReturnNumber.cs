namespace Quaretix.InShop.Modules.Scheduler.Installer
{
   /// <summary>
   /// Vrati kód navratu Main funkce programu
   /// </summary>
   public enum ReturnNumber : int
   {

      /// <summary>Nebyl nainstalován</summary>
      ServiceNotInstalled = 0,
      /// <summary>Nainstalována a zastavena</summary>
      ServiceInstalledAndStopes = 10,
      /// <summary>Nainstalována a spuštěna</summary>
      ServiceInstalledAndStarted = 11,
      /// <summary>Installer skončil v pořádku</summary>
      Ok = 100,
      /// <summary>Installer byl předčasně ukončen</summary>
      Canceled = 101,
      /// <summary>chyba v programu</summary>
      Exception = 102,
      /// <summary>neznamy stav</summary>
      Unknown = 103,

      /// <summary>aktuálni stav je již požadovaný</summary>
      Skipped_AllDone = 200,
      /// <summary>přeskočil novu instalaci, service neni instalovana</summary>
      Skipped_ServiceNotInstalled = 201,
   }
}
