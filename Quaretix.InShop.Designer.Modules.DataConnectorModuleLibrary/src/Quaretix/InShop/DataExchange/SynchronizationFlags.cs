using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Agendy synchronizace se serverem obchodu pod jmeny, jak je pricita modul importu z externich obchodu do
    /// PreExchange.SyncAgend: tytez bity jako Sync; Full je zaklad souctu (zadna agenda navic).
    /// </summary>
    public enum SynchronizationFlags
    {
        Full = 0,
        Customers = Sync.SyncCustomer,
        Shoppers = Sync.SyncOrder,
        ProductsAvailability = Sync.SyncStore
    }
}
