using System.Collections.Generic;
using System.IO;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Priprava vymeny se serverem obchodu, kterou moduly konektoru a ulohy planovace spousti pred nebo po vymene
    /// s ucetnim programem: z agend synchronizace (SyncAgend) a metody (stazeni ze serveru, odeslani na server,
    /// odeslani celeho skladu) sestavi konfiguraci vymeny z konfiguraci agend v adresari ExchangeClient
    /// (ImportTemplate pro stazeni, ExportTemplate pro odeslani) a jeji popis.
    /// </summary>
    public class PreExchange
    {
        public PreExchange()
        {
            ExchangeMethod = EnumExchangeMethod.Undefined;
            ExchangeMode = (int)EnumExchangeMode.OnlyChanges;
        }

        public EnumExchangeMethod ExchangeMethod { get; set; }

        /// <summary>
        /// Rozsah vymeny (EnumExchangeMode: 0 zmeny, 1 vse, 2 od data).
        /// </summary>
        public int ExchangeMode { get; set; }

        /// <summary>
        /// Agendy (soucet hodnot Sync).
        /// </summary>
        public int SyncAgend { get; set; }

        /// <summary>
        /// Adresar konfiguraci vymeny (ExchangeClient v koreni aplikace).
        /// </summary>
        public string ExchangeDir { get; set; }

        public bool WithFiles { get; set; }

        public bool IsEncryption { get; set; }

        public bool ContinueOnFilesUploadError { get; set; }

        public string ImportTemplate { get; private set; }

        public string ExportTemplate { get; private set; }

        /// <summary>
        /// Popis vymeny do protokolu: vybrane agendy.
        /// </summary>
        public string ExchangeType { get; private set; }

        public int ExchangeTypeNum { get; private set; }

        private static readonly KeyValuePair<Sync, string>[] Agends =
        {
            new KeyValuePair<Sync, string>(Sync.SyncProduct, "catalogue"),
            new KeyValuePair<Sync, string>(Sync.SyncCustomer, "customers"),
            new KeyValuePair<Sync, string>(Sync.SyncOrder, "orders")
        };

        public void PrepareExchange()
        {
            PrepareExchange(null);
        }

        /// <summary>
        /// Sestavi konfiguraci vymeny do adresare ExchangeDir (pro ulohu planovace do podadresare skladu).
        /// </summary>
        public void PrepareExchange(string warehouseSubdir)
        {
            List<string> agends = new List<string>();
            foreach (KeyValuePair<Sync, string> agend in Agends)
                if ((SyncAgend & (int)agend.Key) == (int)agend.Key)
                    agends.Add(agend.Value);
            ExchangeType = string.Join(",", agends.ToArray());
            ExchangeTypeNum = SyncAgend;
            WithFiles = WithFiles || (SyncAgend & (int)Sync.CopyImages) == (int)Sync.CopyImages;

            string dir = string.IsNullOrEmpty(warehouseSubdir) ? ExchangeDir : Path.Combine(ExchangeDir, warehouseSubdir);
            switch (ExchangeMethod)
            {
                case EnumExchangeMethod.Download:
                    ImportTemplate = Compose(dir, "IMPORT", agends, "_import_cfg.xml", "preexchange_import.xml");
                    break;
                case EnumExchangeMethod.Upload:
                    ExportTemplate = Compose(dir, "EXPORT", agends, "_cfg.xml", "preexchange_export.xml");
                    break;
                case EnumExchangeMethod.UploadStoreToServer:
                    ExportTemplate = Path.Combine(ExchangeDir, "uploadstore_cfg.xml");
                    break;
            }
        }

        /// <summary>
        /// Automaticka synchronizace (uloha planovace): vymena zmen vybranych agend; bez zvolene metody je to stazeni
        /// ze serveru obchodu.
        /// </summary>
        public void PrepareExchangeForAutoSync(string warehouseSubdir)
        {
            if (ExchangeMethod == EnumExchangeMethod.Undefined)
                ExchangeMethod = EnumExchangeMethod.Download;
            ExchangeMode = (int)EnumExchangeMode.OnlyChanges;
            PrepareExchange(warehouseSubdir);
        }

        /// <summary>
        /// Konfigurace vymeny slozena z objektu konfiguraci agend (&lt;agenda&gt;&lt;pripona&gt; v ExchangeDir).
        /// </summary>
        private string Compose(string dir, string root, List<string> agends, string suffix, string fileName)
        {
            XmlDocument result = new XmlDocument();
            result.AppendChild(result.CreateElement(root));
            foreach (string agend in agends)
            {
                XmlDocument config = new XmlDocument();
                config.Load(Path.Combine(ExchangeDir, agend + suffix));
                foreach (XmlNode item in config.DocumentElement.ChildNodes)
                    if (item.NodeType == XmlNodeType.Element)
                        result.DocumentElement.AppendChild(result.ImportNode(item, true));
            }
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, fileName);
            result.Save(path);
            return path;
        }
    }
}
