using System;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    /// <summary>
    /// Tvurce pracovniho vlakna skladu: sluzba ho vytvori v nove AppDomain skladu (CreateInstanceAndUnwrap)
    /// a vola pres hranici domen, proto sluzba zna jen toto rozhrani.
    /// </summary>
    public interface ISchedulerThreadWorkerCreator
    {
        /// <summary>
        /// V domene tvurce nacte infrastrukturu skladu a pripravi (nespusti) jeho vlakno; null, neni-li
        /// sklad k dispozici.
        /// </summary>
        AppDomainSchedulerThreadWorker Create(WarehouseInfrastructureIdentity InfrastructureIdentity, AppDomainRestartServiceEvent RestartEvent, ISchedulerServiceServer sroRemotingServer);
    }
}
