/*
 * Builds the store and price code lists used for mapping. It runs an import through the connector
 * and then reads the product XML that the import leaves in its source data location. Load does
 * this work on a BackgroundWorker and raises LoadCompleted with a success flag and the error. Both
 * lists are written with one shared serializer under the root "Codebook", so Deserialize can read
 * either file back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Ciselniky Pohody pro mapovani (sklady a ceny zasob): nacte seznam zasob z Pohody konektorem a z odpovedi
    /// vybere sklady (StoreList.xml) a cenove udaje (PriceList.xml) do dokumentu konektoru. Nacita se na pozadi,
    /// konec ohlasi LoadCompleted.
    /// </summary>
    public class PohodaCodebooksHelper
    {
        /// <summary>
        /// Shared by Serialize and Deserialize so that written files and files read back use the
        /// same root element.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<DatabaseRow>), new XmlRootAttribute("Codebook"));
        /// <summary>
        /// Namespace that the XPath prefix "stk" is bound to when stock headers are selected.
        /// </summary>
        private const string Stock = "http://www.stormware.cz/schema/version_2/stock.xsd";

        public class LoadCompletedEventArgs : EventArgs
        {
            public bool IsSuccess { get; set; }

            public Exception Exception { get; set; }
        }

        /// <summary>
        /// Raised once per Load call; IsSuccess is false and Exception is set when LoadCodebooks
        /// threw.
        /// </summary>
        public event EventHandler<LoadCompletedEventArgs> LoadCompleted;

        public void Load(PohodaConnectorManager connectorManager, string folder)
        {
            BackgroundWorker worker = new BackgroundWorker();
            // An exception thrown here reaches RunWorkerCompleted as e.Error instead of ending the
            // process.
            worker.DoWork += (s, e) => LoadCodebooks(connectorManager, folder);
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (LoadCompleted != null)
                    LoadCompleted(this, new LoadCompletedEventArgs { IsSuccess = e.Error == null, Exception = e.Error });
            };
            worker.RunWorkerAsync();
        }

        private static void LoadCodebooks(PohodaConnectorManager connectorManager, string folder)
        {
            // Stops before any connection is made when the generated configuration is not valid;
            // this message then arrives through LoadCompleted.
            if (!connectorManager.GenerateConfig().IsValid)
                throw new InvalidOperationException("Nastavení propojení s Pohodou není úplné.");
            PohodaConnector connector = new PohodaConnector(connectorManager.ConfigPath, new DataConnectorRelationDatabase(connectorManager.Infrastructure.DbEngine, "PohodaConnector"), null)
            {
                ImportProduct = Mode.All
            };
            Exception failure = null;
            // Keeps only the first failure reported during the import and rethrows it after
            // ExecuteImport returns; later failures are dropped.
            connector.ExecuteFailed += (s, e) => { if (failure == null) failure = e.Exception; };
            connector.ExecuteImport();
            if (failure != null)
                throw failure;

            XmlDocument response = new XmlDocument();
            response.Load(Path.Combine(connector.Configuration.Channels.Import.Locations.SourceDataLocation, "ProductImportRequestTemplate.xml"));
            XmlNamespaceManager ns = new XmlNamespaceManager(response.NameTable);
            ns.AddNamespace("stk", Stock);
            List<DatabaseRow> stores = new List<DatabaseRow>();
            List<DatabaseRow> prices = new List<DatabaseRow>();
            // A stockHeader child named storage adds its text as a store code. A child whose local
            // name ends in Price adds that element name as a price code. Duplicates are filtered
            // by a linear search. For example, two headers each holding storage "A" and a
            // purchasePrice give stores [A] and prices [purchasePrice].
            foreach (XmlElement header in response.SelectNodes("//stk:stockHeader", ns))
                foreach (XmlElement item in header.ChildNodes)
                {
                    // Because of the else, an element named storage is never tested as a price.
                    if (item.LocalName == "storage" && !stores.Exists(r => r.Code == item.InnerText))
                        stores.Add(new DatabaseRow(item.InnerText));
                    else if (item.LocalName.EndsWith("Price") && !prices.Exists(r => r.Code == item.LocalName))
                        prices.Add(new DatabaseRow(item.LocalName));
                }
            // Both files are overwritten every time; when nothing matches, each holds an empty
            // list.
            Serialize(stores, Path.Combine(folder, "StoreList.xml"));
            Serialize(prices, Path.Combine(folder, "PriceList.xml"));
        }

        private static void Serialize(List<DatabaseRow> rows, string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
                serializer.Serialize(writer, rows);
        }

        public static List<DatabaseRow> Deserialize(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName))
                return (List<DatabaseRow>)serializer.Deserialize(reader);
        }
    }
}
