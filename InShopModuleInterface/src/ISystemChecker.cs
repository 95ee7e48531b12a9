using System;
using System.Runtime.CompilerServices;
using Quaretix.InShop.BusinessLayer;
using static System.Reflection.BindingFlags;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// ISystemChecker je modul pro jeden kontrolu konzistence v systemu, prebyvajici rezervace produktu, data nekonzistentni s hodnotami v DB apod.
    /// </summary>
    public interface ISystemChecker
    {
        /// <summary>
        /// Provede kontrolu a vrati vysledek
        /// </summary>
        ISystemCheckRunResult PerformCheck(InShopModuleParametersTable parameters);
    }

    /// <summary>
    /// Vysledek jedne kontroly
    /// </summary>
    public interface ISystemCheckRunResult
    {
        /// <summary>
        /// IDSystemCheck and CheckIdent are separate members, one numeric and one textual, and both
        /// are read-only on the result.
        /// </summary>
        int IDSystemCheck { get; }
        string CheckIdent { get; }
        /// <summary>
        /// Je tahle kontrola zaradena do planu?
        /// </summary>
        bool IsPlanned { get; }
        /// <summary>
        /// Pokud je kontrola zaradena v planu, vraci jeji hodnotu.
        /// </summary>
        int IDScheduledTaskrun { get; }
        /// <summary>
        /// Cas zahajeni kontroly
        /// </summary>
        DateTime StartDate { get; }
        /// <summary>
        /// Cas ukonceni
        /// </summary>
        DateTime EndDate { get; }
        /// <summary>
        /// Vysledek vyhodnoceni
        /// </summary>
        int Result { get; }
        /// <summary>
        /// Popis chyby
        /// </summary>
        string Error { get; }
        /// <summary>
        /// Dlouhy popisek vysledku
        /// </summary>
        string Message { get; }
    }
}
