using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>Interface pro zapisování log záznamů</summary>
    public interface ILogger
    {
        /// <summary>Zapisuje text do logu. Text je zapisován s prioritou NORMAL.</summary>
        /// <param name="text">Text, který má být zapsán do logu</param>
        void Write(string text);

        /// <summary>Zapisuje text a výjimku do logu. Text a výjimka jsou zapisovány s prioritou ERROR.</summary>
        /// <param name="functionName">Jméno volající metody/funkce</param>
        /// <param name="ex">Výjimka</param>
        void Write(string functionName, Exception ex);

        /// <summary>Zapisuje výjimku do logu.</summary>
        /// <param name="ex">Výjimka</param>
        void Write(Exception ex);

        /// <summary>Zaznamenání vyhozené výjimky.</summary>
        void LogException(Exception ex);

        /// <summary>Zaznamenání vyhozené výjimky s poznámkou.</summary>
        void LogException(Exception ex, String note);
    }
}
