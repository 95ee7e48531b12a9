namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Enumeration rule use for transferring page
    /// </summary>
    public enum UseableRules
    {
        /// <summary>
        /// When a transfer rule applies: always, for new records only, for updates only, or never.
        /// </summary>
        Always,
        OnlyNew,
        OnlyUpdate,
        None
    }
}
