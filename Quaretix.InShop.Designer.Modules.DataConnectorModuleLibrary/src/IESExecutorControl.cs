using System;
using System.ComponentModel;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Stranka modulu konektoru, ktera vymenu s ucetnim programem provede (ViewRunning): v pruvodci vymenou i bez
    /// okna z ulohy planovace. Dostane spravce konektoru, smer (import nebo export) a udaje o volani, spusti vymenu
    /// a ohlasi jeji prubeh a konec.
    /// </summary>
    public interface IESExecutorControl<T> where T : DataConnectorManager
    {
        T ConnectorManager { get; set; }

        /// <summary>
        /// Infrastruktura Designeru, ve ktere vymena bezi (u ulohy planovace ta jeji).
        /// </summary>
        DesignerInfrastructure Infrastructure { get; set; }

        bool Import { get; set; }

        bool Export { get; set; }

        ExchangeInvokeInfo InvokeInfo { get; set; }

        /// <summary>
        /// Beh ulohy planovace, ze ktereho byla vymena spustena.
        /// </summary>
        int IDTaskRun { get; set; }

        /// <summary>
        /// Adresar logu posledniho behu konektoru.
        /// </summary>
        string LogFolder { get; set; }

        /// <param name="silentMode">bez hlaseni uzivateli (uloha planovace)</param>
        void StartExchange(bool silentMode);

        void StopExchange();

        event ExchangeClientControl.CompletedAction ExchangeCompleted;

        event EventHandler<ProgressChangedEventArgs> OnProgressChanged;

        event EventHandler<MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet;

        event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;
    }
}
