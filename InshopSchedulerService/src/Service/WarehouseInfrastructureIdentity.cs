/*
 * Carries an ID and name pair across remoting boundaries by reference; InitializeLifetimeService
 * returns null, so the remote object's lease never expires.
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    public class WarehouseInfrastructureIdentity : MarshalByRefObject
    {
        public string ID { get; private set; }
        public string Name { get; private set; }

        public WarehouseInfrastructureIdentity(string ID, string Name)
        {
            this.ID = ID;
            this.Name = Name;
        }

        public override Object InitializeLifetimeService()
        {
            return null;
        }
    }
}
