namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Result of an action processor that performs a check
    /// </summary>
    public class InShopModuleCheckActionProcessorResult : InShopModuleActionProcessorResult
    {
        /// <summary>
        /// Defaults to false, so a result built and returned without setting it reports a failed
        /// check.
        /// </summary>
        public bool CheckPassed;

        public InShopModuleCheckActionProcessorResult()
        {
        }
    }
}
