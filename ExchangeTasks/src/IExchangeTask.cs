using System;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Uloha planovace, ktera bezi pres datovou vymenu (MainExchanger): krome prubehu (OnProgress) ohlasi
    /// seznam akci vymeny, jakmile ho vymena vytvori.
    /// </summary>
    public interface IExchangeTask : ITask
    {
        event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;
    }
}
