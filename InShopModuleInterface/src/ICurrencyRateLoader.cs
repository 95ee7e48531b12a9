using System.Collections.Generic;
using System.Collections;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.BusinessLayer;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc.Configuration;
using System.Threading.Tasks;


namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Implementation of this intreface each currency rate provider defines its core behavior and its information and capabilities.
    /// </summary>
    public interface ICurrencyRateLoader
    {
        /// <summary>
        /// Name of the rate provider.
        /// </summary>
        string Name { get; }
        IList<CurrencyRateInfo> LoadCurrencies();
        /// <summary>
        /// The overload without options leaves all options to the provider.
        /// </summary>
        IList<CurrencyRateInfo> LoadCurrencies(CurrencyRateLoaderOptions options);

        /// <summary>
        /// The async variants also take a logger for output while loading.
        /// </summary>
        Task<IList<CurrencyRateInfo>> LoadCurrenciesAsync(ILogger logger);
        Task<IList<CurrencyRateInfo>> LoadCurrenciesAsync(CurrencyRateLoaderOptions options, ILogger logger);
    }
}
