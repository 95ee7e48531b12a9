using System;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>Zpráva, která bude zapsána do logu.</summary>
    public interface IMessageLogRequest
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

        /// <summary>Typ zprávy</summary>
        LogRequestType RequestType { get; set; }

        /// <summary>ID uživatele, ke kterému se zpráva vztahuje</summary>
        Int32 UserID { get; set; }

        /// <summary>ID obchodu, ke kterému se zpráva vztahuje</summary>
        Int32 ShopID { get; set; }
    }
}
