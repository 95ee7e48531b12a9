/*
 * Carries the settings of one conversion run. The constructor sets the source data directory,
 * import mode, picture file and database engine. The price category and default country fields
 * stay null until assigned elsewhere.
 */
using Quaretix.InShop.DatabaseLayer;

namespace RalsaRel
{
    public class ZI3Context
    {
        public string SourceDataDir;
        public string PriceCatA;
        public string PriceCatB;
        public string PriceCatC;
        public string PriceCatD;
        
        public string DefaultCountry;
        public bool ImportFromInshop3;
        public string CSVImportPictureFile;
        public DBEngine DBEngine;

        public ZI3Context(string sourceDataDir, bool importFromInshop3, string csvImportPictureFile, DBEngine dbEngine)
        {
            this.SourceDataDir = sourceDataDir;
            this.ImportFromInshop3 = importFromInshop3;
            this.CSVImportPictureFile = csvImportPictureFile;
            this.DBEngine = dbEngine;
        }
    }
}
