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
        ERROR,
        // Jmena, pod kterymi stavy pouziva vymena (045): E_ pro vysledek kroku, EX_ pro stav dat smeru.
        E_NA = NOT_AFFECTED,
        E_SUCCESSFUL = SUCCESS,
        E_ERROR = ERROR,
        EX_NO_CHANGES = NOT_AFFECTED,
        EX_DATA_UPLOADED = SUCCESS,
        EX_NO_DATA = ERROR
        }
    }
