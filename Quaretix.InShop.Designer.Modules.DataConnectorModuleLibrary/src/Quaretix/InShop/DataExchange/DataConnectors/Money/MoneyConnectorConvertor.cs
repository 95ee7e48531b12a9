namespace Quaretix.InShop.DataExchange.DataConnectors.Money
{
    /// <summary>
    /// Prevod dat konektoru Money S3 ze starsi verze pro zvolenou agendu.
    /// </summary>
    public class MoneyConnectorConvertor : DataConnectorConvertor
    {
        public MoneyConnectorConvertor(MoneyConnectorManager manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Kod agendy Money, se kterou modul pracuje.
        /// </summary>
        public string Agenda { get; set; }
    }
}
