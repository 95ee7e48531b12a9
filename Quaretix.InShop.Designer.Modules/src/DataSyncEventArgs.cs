/*
 * Event arguments carrying a sync type name, an all-items flag and an exchange method number, all
 * set through public fields.
 */
using System;

namespace Quaretix.InShop.Designer.Modules
{
    public class DataSyncEventArgs : EventArgs
    {
        public string SyncType;
        public bool All;
        public int ExchangeMethod;
        public DataSyncEventArgs () { }
    }
}
