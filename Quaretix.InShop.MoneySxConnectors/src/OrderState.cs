using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.MoneySxConnectors
{
    /// <summary>
    /// Stavy objednavky v InShopu, do kterych se prekladaji stavy objednavek z Money (kody stavu EnumOrderState).
    /// </summary>
    public enum OrderState
    {
        // prijata
        ACCEPTED = EnumOrderState.AcceptedByDealer,
        // storno
        STORNO = EnumOrderState.Canceled,
        // expedovana, vyrizena
        FINISHED = EnumOrderState.CompletelyExecuted,
        // ostatni stavy Money - objednavka se vyrizuje
        READY = EnumOrderState.Executing,
        // na ceste
        ON_TRIP = EnumOrderState.Shipped
    }
}
