namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    /// <summary>
    /// Prevod dat konektoru Pohody ze starsi verze pro zvolenou ucetni jednotku.
    /// </summary>
    public class PohodaConnectorConvertor : DataConnectorConvertor
    {
        public PohodaConnectorConvertor(PohodaConnectorManager manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Datovy soubor ucetni jednotky, se kterou modul pracuje.
        /// </summary>
        public string AccountingUnit { get; set; }
    }
}
