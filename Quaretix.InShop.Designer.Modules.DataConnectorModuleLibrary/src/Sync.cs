namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Agendy synchronizace se serverem obchodu (bity PreExchange.SyncAgend, jak je nastaveni vymeny dat uklada
    /// v SynchAgends): katalog, zakaznici, vzhled, nastaveni, objednavky, obrazky produktu a skladove stavy.
    /// </summary>
    public enum Sync
    {
        SyncProduct = 1,
        SyncCustomer = 2,
        SyncLayout = 4,
        SyncSettings = 8,
        SyncOrder = 16,
        CopyImages = 32,
        SyncStore = 64
    }
}
