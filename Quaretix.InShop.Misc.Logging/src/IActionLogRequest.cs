using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>Zpráva, která bude zapsána do logu.
    /// Pokud je typ zprávy ActionStart nebo ActionFinish, pak hodnoty atrubutů ActionType a ActionID musí být korektně vyplněny.
    /// Pokud je typ zprávy ActionFinish, pak atribut Duration specifikuje dobu provádění akce.</summary>
    public interface IActionLogRequest
    {
        /// <summary>ID log souboru, do kterého bude zpráva uložena.</summary>
        LogFileIdentifier LogFileID { get; set; }

        /// <summary>Priorita zprávy</summary>
        Int32 Priority { get; set; }

        /// <summary>Obsah zprávy</summary>
        String Message { get; set; }

        /// <summary>Popis zprávy</summary>
        String Description { get; set; }

        /// <summary>Čas zprávy</summary>
        DateTime TimeStamp { get; set; }

        /// <summary>Délka trvání zprávy (sekundy)</summary>
        Double Duration { get; set; }

        /// <summary>Typ zprávy</summary>
        LogRequestType RequestType { get; set; }

        /// <summary>Zda jde o začátek, nebo konec akce</summary>
        ActionType ActionType { get; set; }

        /// <summary>ID akce</summary>
        Guid ActionID { get; set; }

        /// <summary>ID uživatele, ke kterému se zpráva vztahuje</summary>
        Int32 UserID { get; set; }

        /// <summary>ID obchodu, ke kterému se zpráva vztahuje</summary>
        Int32 ShopID { get; set; }

        /// <summary>Optional result of the action, to be dumped with ActionFinish message</summary>
        Object Result { get; set; }
    }
}
