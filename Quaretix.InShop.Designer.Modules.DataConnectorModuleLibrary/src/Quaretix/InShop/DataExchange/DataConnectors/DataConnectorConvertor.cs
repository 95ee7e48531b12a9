using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Prevod dat konektoru ze starsi verze: starsi konektory drzely vazby objektu obchodu a ucetniho programu
    /// v relacni databazi uvnitr sve konfigurace (DefaultRelationDatabase), nynejsi je drzi v databazi obchodu
    /// (DataConnectorRelationDatabase). Dokud konfigurace konektoru vazby obsahuje, je prevod nutny (IsConvertRequire)
    /// a import ani export se nespusti.
    /// </summary>
    public class DataConnectorConvertor
    {
        private readonly DataConnectorManager manager;

        public DataConnectorConvertor(DataConnectorManager manager)
        {
            this.manager = manager;
        }

        public DataConnectorManager Manager
        {
            get { return manager; }
        }

        private Configuration LoadConfiguration()
        {
            return File.Exists(manager.ConfigPath) ? ConfigurationManager.Load(manager.ConfigPath) : null;
        }

        /// <summary>
        /// Ma konfigurace konektoru vazby starsi verze?
        /// </summary>
        public virtual bool IsConvertRequire()
        {
            Configuration configuration = LoadConfiguration();
            if (configuration == null || configuration.DefaultRelationDatabase == null || configuration.DefaultRelationDatabase.Tables == null)
                return false;
            return configuration.DefaultRelationDatabase.Tables.Exists(t => t.Records != null && t.Records.Count > 0);
        }

        /// <summary>
        /// Prevede vazby starsi verze do relacni databaze v databazi obchodu (vazby, ktere tam uz jsou, zustanou)
        /// a z konfigurace je odstrani. Vraci pocet prevedenych vazeb.
        /// </summary>
        public virtual int Convert()
        {
            Configuration configuration = LoadConfiguration();
            if (configuration == null || configuration.DefaultRelationDatabase == null || configuration.DefaultRelationDatabase.Tables == null)
                return 0;
            DataConnectorRelationDatabase relations = new DataConnectorRelationDatabase(manager.Infrastructure.DbEngine, manager.ConnectorName);
            int count = 0;
            foreach (Table table in configuration.DefaultRelationDatabase.Tables)
            {
                if (table.Records == null)
                    continue;
                foreach (Record record in table.Records)
                {
                    if (!relations.Exists(record.InShopID, record.ExternalID, table.Name))
                    {
                        relations.Insert(record.InShopID, record.ExternalID, table.Name);
                        count++;
                    }
                }
                table.Records = new List<Record>();
            }
            ConfigurationManager.Save(configuration, manager.ConfigPath);
            return count;
        }

        /// <summary>
        /// Otevre klic sifrovanych dat pro dobu prevodu; vazby konektoru sifrovana data nenesou.
        /// </summary>
        public virtual void OpenKeyDataEncrypted()
        {
        }

        public virtual void CloseKeyDataEncrypted()
        {
        }
    }
}
