namespace Quaretix.InShop.DataExchange.DataConnectors.MoneyS5
{
    /// <summary>
    /// Prevod dat konektoru Money S5 ze starsi verze pro zvoleny e-shop Money S5.
    /// </summary>
    public class MoneyS5ConnectorConvertor : DataConnectorConvertor
    {
        public MoneyS5ConnectorConvertor(MoneyS5ConnectorManager manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Jmeno e-shopu Money S5, se kterym modul pracuje.
        /// </summary>
        public string eShopName { get; set; }
    }
}
