using System;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// Rozhraní serveru aplikace
    /// zde je nutné definovat všechny metody, které se budou volat do speciálního modulu UI
    /// je nutné ošetřevat všechny výjimky, které by mohly být inicializovany na serveru, ale projevily by se na klientovi
    /// </summary>
    public interface ISchedulerServiceServer
    {
        /// <summary>
        /// Událost, vyhozena pokud dojde ke změně stavu probíhajícího scheduled tasku
        /// </summary>
        event EventHandler<TaskChangedEventArgs> TaskStatusChanged;

        /// <summary>
        /// Událost, vyhozena pokud schopny úlohy nahlasí progress
        /// </summary>
        event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// Raised on the server to push form data to connected designers.
        /// </summary>
        event EventHandler<FormDataEventArgs> FormUpdateGUI;//event for keeping forms fresh

        event EventHandler FormTabsReset;

        /// <summary>
        /// Metoda po napojení na službu si vyžádá načtení všech stránek pro naplnění předků
        /// </summary>
        List<FormDataEventArgs> DownloadAllPages();

        /// <summary>
        /// The Raise methods let server-side code fire each event through the same remoted
        /// instance.
        /// </summary>
        void RaiseStateChanged(TaskChangedEventArgs args);

        void RaiseProgressChanged(TaskProgressChangedEventArgs args);

        void RaiseFormUpdate(FormDataEventArgs args);

        void RaiseTabsReset();

        /// <summary>
        /// Zrušení nebo stornování úlohy
        /// </summary>
        /// <param name="IDScheduledTask">ID úlohy</param>
        /// <param name="warehouseInfo">Zdrojový sklad</param>
        void CancelTask(int IDScheduledTask, WarehouseInfo warehouseInfo);
    }
}
