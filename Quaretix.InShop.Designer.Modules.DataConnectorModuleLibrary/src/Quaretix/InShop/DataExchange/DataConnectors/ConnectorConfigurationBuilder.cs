using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Kusy konfigurace konektoru, ze kterych spravci konektoru skladaji jeho entity: entita (jmeno podle volby
    /// konektoru ImportProduct, ImportCustomer, ExportOrder...), prenos zdrojoveho souboru a jeho cesty se sablonou
    /// z adresare sablon konektoru.
    /// </summary>
    public static class ConnectorConfigurationBuilder
    {
        public static ExchangeEntity Entity(string name, params Transfer[] transfers)
        {
            ExchangeEntity entity = new ExchangeEntity { Name = name, Exchange = new Exchange() };
            entity.Transfers.AddRange(transfers);
            return entity;
        }

        public static Transform Transfer(string id, string sourceDataFile, params Route[] routes)
        {
            Transform transform = new Transform(sourceDataFile) { ID = id, IsEnable = true };
            transform.Routes.AddRange(routes);
            return transform;
        }

        /// <param name="stylesheetFile">sablona v adresari sablon konektoru</param>
        /// <param name="relationTable">tabulka relacni databaze, do ktere cesta zapisuje vazby</param>
        public static Route Route(string id, string stylesheetFile, string targetDataFile, string relationTable)
        {
            return new Route(stylesheetFile, targetDataFile) { ID = id, IsEnable = true, DefaultRelationTable = relationTable };
        }
    }
}
