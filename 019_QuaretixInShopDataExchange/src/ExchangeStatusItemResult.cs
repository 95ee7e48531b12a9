namespace Quaretix.InShop.DataExchange
    {
    /// <summary>
    /// Per-item outcome of an exchange, keeping unaffected items apart from failed ones.
    /// </summary>
    public enum ExchangeStatusItemResult
        {
        /// <summary>
        /// Chyba se nedotkla polozky a ani neni zadna informace
        /// zda uspesne nebo neuspesne tato polozka dopadla
        /// </summary>
        NOT_AFFECTED,
        SUCCESS,
        ERROR
        }
    }
