/*
 * Asynchronous contract: an implementer runs the named action with its parameters, a logger and an
 * abortable-action handle, returning a task that yields the action result.
 */
using System.Threading.Tasks;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Interface to support async action processing
    /// </summary>
    public interface IAsyncActionProcessor
    {
        Task<InShopModuleActionProcessorResult> ProcessActionAsync(string actionName, InShopModuleParametersTable parameters, ILogger logger, IAbortableAction abortableAction);
    }
}
