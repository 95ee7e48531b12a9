using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Kusy konfigurace konektoru, ktere ctou a pisou databazi ucetniho programu prubezne (Money S5, Money S4/S5):
    /// spojeni s databazi v parametrech obou kanalu, prvek importu (dotaz nad pohledem e-shopu, seznam ID zaznamu a
    /// sablona radku) a prvek exportu (sablona, ktera z prvku obchodu udela prikaz SQL).
    /// </summary>
    public static class SqlConnectorConfiguration
    {
        public class SqlConnection
        {
            public string SQLServerName;
            public string SQLInstanceName;
            public bool SQLLocalAtribute;
            public bool SQLAuthorization;
            public string SQLID;
            public string SQLPassword;
            public string SQLDB;
            public string eShopGUID;
            public string eShopName;
        }

        /// <summary>
        /// Spojeni s databazi ucetniho programu v obou kanalech, jak je Setuper konektoru cte a uklada.
        /// </summary>
        public static void SetConnection(Configuration configuration, SqlConnection connection)
        {
            foreach (Channel channel in new[] { configuration.Channels.Import, configuration.Channels.Export })
            {
                channel.Binding.Parameters.Add(new Parameter("SQLServerName", connection.SQLServerName ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("SQLInstanceName", connection.SQLInstanceName ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("SQLLocalAtribute", connection.SQLLocalAtribute.ToString()));
                channel.Binding.Parameters.Add(new Parameter("SQLAuthorization", connection.SQLAuthorization.ToString()));
                channel.Binding.Parameters.Add(new Parameter("SQLID", connection.SQLID ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("SQLPassword", connection.SQLPassword ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("SQLDB", connection.SQLDB ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("eShopGUID", connection.eShopGUID ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("eShopName", connection.eShopName ?? string.Empty));
            }
        }

        /// <summary>
        /// Prvek importu: dotaz ({0} jsou sloupce), seznam ID zaznamu (sablona listTemplate nad sloupci, podle prvniho
        /// sloupce) a radky prevedene sablonou itemTemplate na prvky obchodu v souboru sourceDataFile.
        /// </summary>
        public static TransformElement Read(string sourceDataFile, string query, string columns, string listTemplate, string itemTemplate)
        {
            TransformElement element = new TransformElement { SourceDataFile = sourceDataFile, IsEnable = true };
            element.RouteElements.Add(new RouteElement(itemTemplate) { IsEnable = true });
            element.InputQuery = new TransformElementInput
            {
                Query = query,
                ColumnHashTable = columns.Split(',')[0],
                Column = columns,
                Route = new RouteElement(listTemplate) { IsEnable = true }
            };
            return element;
        }

        /// <summary>
        /// Prvek exportu: prvky obchodu objektu objectName prevede sablona template na prikazy SQL.
        /// </summary>
        public static TransformElement Write(string objectName, string template)
        {
            TransformElement element = new TransformElement { SourceDataFile = objectName, IsEnable = true };
            element.RouteElements.Add(new RouteElement(template) { IsEnable = true });
            return element;
        }

        public static ExchangeEntity Entity(string name, params TransformElement[] elements)
        {
            return new ExchangeEntity { Name = name, TransferElements = new List<Transfer>(elements) };
        }
    }
}
