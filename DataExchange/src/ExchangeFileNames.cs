using System.IO;
using Inshop3Utils;
using Quaretix.InShop.WinApps.Business;
using ExchangeClientControl;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Works out every data, configuration and log path from the startup path given to the
    /// constructor. Almost all paths go through SafeCombine, so an empty or invalid part gives ""
    /// instead of an exception.
    /// </summary>
    public class ExchangeFileNames
    {

        string _ApplicationStartupPath;


        /// <summary>
        /// Při vytvoření je třeba zadat aktuální adresář aplikace.
        /// </summary>
        public ExchangeFileNames(string ApplicationStartupPath)
        {
            _ApplicationStartupPath = ApplicationStartupPath;
        }


        /// <summary>
        /// Adresář, kde je spuštěný program.
        /// </summary>
        public string ApplicationPath
        {
            get
            {
                return _ApplicationStartupPath;
            }
        }


        /// <summary>
        /// Kořenový adresář aplikace, což je o úroveň výš než adresář programu.
        /// </summary>
        public string ApplicationRootPath
        {
            get
            {
                // The ".." is kept as written, not resolved. For example "C:\App\Bin" gives
                // "C:\App\Bin\..".
                return SafeCombine(ApplicationPath, "..");
            }
        }


        /// <summary>
        /// název konfiguračního souboru aplikace Správce katalogu.
        /// </summary>
        public string ConfigXml
        {
            get
            {
                return SafeCombine(ApplicationRootPath, "Config\\config.xml");
            }
        }


        /// <summary>
        /// Cesta k importovaným katalogovým souborům. Vrací adresář importu v zadaném designeru.
        /// </summary>
        public string ImportCatalogueDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            // Returns the same value as FileDir.
            return SafeCombine(ImportFileRootDir(Params, InitParams, Settings), @"Data\Out");
        }



        /// <summary>
        /// Cesta k exportovaným katalogovým souborům. "Data\In" v adresáři programu.
        /// </summary>
        public string ExportCatalogueDir
        {
            get
            {
                return SafeCombine(ApplicationPath, @"Data\In");
            }
        }


        /// <summary>
        /// Cesta k souboru v adresáři "Data/Out" v kořenovém adresáři importu.
        /// Bere v úvahu designer.
        /// </summary>
        public string FileInCatalogueDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings, string FileName)
        {
            return SafeCombine(ImportCatalogueDir(Params, InitParams, Settings), FileName);
        }


        /// <summary>
        /// cesta k souboru "fileinfos.xml" v adresáři importu "Data/Out".
        /// </summary>
        public string FileInfosXml(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            return FileInCatalogueDir(Params, InitParams, Settings, "fileinfos.xml");
        }


        /// <summary>
        /// Adresář "Data/Out" v kořenovém adresáři importu. Bere v úvahu designer.
        /// </summary>
        public string FileDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            return SafeCombine(ImportFileRootDir(Params, InitParams, Settings), @"Data\Out");
        }


        /// <summary>
        /// Kořenový adresář importu. Při importu z inshop3 je to adresář designeru, jinak adresář programu.
        /// </summary>
        public string ImportFileRootDir(ExchangeParams Params, ExecutorInitParams InitParams, DataExchangeSettings Settings)
        {
            // Used only when ImportFromInShop3 is set. The order is: ForceDesignerPath first, then
            // InitParams.DesignerPath, then SelectedDesignerPath, which may itself be empty.
            // Without the switch the program directory is used.
            if (Params.ImportFromInShop3)
            {
                if (!string.IsNullOrEmpty(Settings.ForceDesignerPath))
                    return Settings.ForceDesignerPath;
                else
                {
                    if (!string.IsNullOrEmpty(InitParams.DesignerPath))
                        return InitParams.DesignerPath;
                    return Settings.SelectedDesignerPath;
                }
            }
            else
                return ApplicationPath;
        }


        /// <summary>
        /// Adresář, kde se mají uložit commandline protokoly z exchange klienta.
        /// </summary>
        public string ProtocolDir
        {
            get
            {
                return ExchangeClientControl.GetProtocolDir();
            }
        }



        /// <summary>
        /// Cesta k protokolu importu z inshop3 nebo z ES.
        /// </summary>
        public string ProtocolPath_Import(ExchangeParams Params)
        {
            // A null description gives the log name without a suffix.
            return ProtocolPath_Import(Params, null);
        }


        /// <summary>
        /// Cesta k protokolu
        /// </summary>
        public string ProtocolPath_Import(ExchangeParams Params, string Description)
        {
            string s;
            if (Params.ImportFromInShop3)
                s = "Inshop3";
            else
                s = "ES";
            // For example, an ES import with Description "X" gives "Import_z_ES-X_log.xml", and
            // with no description gives "Import_z_ES_log.xml".
            if (string.IsNullOrEmpty(Description))
                return SafeCombine(ProtocolDir, "Import_z_" + s + "_log.xml");
            else
                return SafeCombine(ProtocolDir, "Import_z_" + s + "-" + Description + "_log.xml");
        }


        /// <summary>
        /// Cesta k protokolu odeslání na server
        /// </summary>
        public string ProtocolPath_UploadToServer
        {
            get
            {
                return SafeCombine(ProtocolDir, "Odeslat_na_server_log.xml");
            }
        }


        /// <summary>
        /// Cesta k protokolu stazení ze serveru
        /// </summary>
        public string ProtocolPath_DownloadFromServer
        {
            get
            {
                return SafeCombine(ProtocolDir, "Stahnout_ze_serveru_log.xml");
            }
        }


        /// <summary>
        /// Cesta k protokolu synchronizace se serverem
        /// </summary>
        public string ProtocolPath_SyncWithServer
        {
            get
            {
                return SafeCombine(ProtocolDir, "Synchronizovat_se_serverem_log.xml");
            }
        }


        /// <summary>
        /// Cesta k protokolu exportu do ES
        /// </summary>
        public string ProtocolPath_Export()
        {
            return SafeCombine(ProtocolDir, "Export_do_ES_log.xml");
        }


        /// <summary>
        /// Cesta k společnému protokolu
        /// </summary>
        public string ProtocolPath_JoinedLog()
        {
            return SafeCombine(ProtocolDir, "DataExchange_log.xml");
        }


        /// <summary>
        /// Sestaví text pro logování
        /// </summary>
        private string CreateExchangeTypeString(ProcessingDataType DataTypes)
        {
            // Set flags are joined with no separator, e.g. catalogue plus orders gives
            // "CatalogueOrders". If no flag is set the result is "".
            string dtype = "";

            if (DataTypes.Catalogue)
                dtype = dtype + "Catalogue";

            if (DataTypes.Customers)
            {
                dtype = dtype + "Customers";
            }

            if (DataTypes.Orders)
            {
                dtype = dtype + "Orders";
            }

            return dtype;
        }


        /// <summary>
        /// Systemový temp adresář + Manager. "c:\Windows\Temp\Manager"
        /// </summary>
        public string ManagerTempDir
        {
            get
            {
                // Calls Path.Combine directly, not SafeCombine, so it never falls back to "".
                return Path.Combine(Path.GetTempPath(), "Manager");
            }
        }


        /// <summary>
        /// Adresář Exchange klienta.
        /// </summary>
        public string ExchangeClientPath
        {
            get
            {
                // Calls Path.Combine directly. If ApplicationRootPath is "", the result is the
                // relative path "ExchangeClient".
                return Path.Combine(this.ApplicationRootPath, "ExchangeClient");
            }
        }


        /// <summary>
        /// Adresář k zadané relativní cestě pokud je relativní, jinak cesta samotná. Uvažuje, že Relative path je vztažená k adresáři Exchange Client
        /// </summary>
        public string ExchangeClientRelative(string RelativePath)
        {
            return PathRelatedTo(RelativePath, ExchangeClientPath);
        }


        /// <summary>
        /// Adresář k zadané relativní cestě pokud je relativní, jinak cesta samotná. Uvažuje, že Relative path je vztažená k adresáři BasePath
        /// </summary>
        public string PathRelatedTo(string RelativePath, string BasePath)
        {
            // A rooted path is returned unchanged; this includes "\dir" and "C:file", which are
            // not fully absolute. On .NET Framework, IsPathRooted throws on invalid path
            // characters before SafeCombine can catch anything.
            if (Path.IsPathRooted(RelativePath))
            {
                return RelativePath;
            }
            else
            {
                return SafeCombine(BasePath, RelativePath);
            }
        }


        /// <summary>
        /// cesta k xml souboru se schématem importu v adresáři exchange clienta (ExchangeClient)
        /// </summary>
        public string ExchangeClientImportCSVSchema(ProcessingDataType DataType)
        {
            // The first set flag wins, in the order catalogue, customers, orders. With no flag set
            // the result is "", not a path.
            if (DataType.Catalogue)
                return SafeCombine(ExchangeClientPath, "catalogue_inshop3.xml");
            else if (DataType.Customers)
                return SafeCombine(ExchangeClientPath, "customer_order_inshop3.xml");
            else if (DataType.Orders)
                return SafeCombine(ExchangeClientPath, "order_inshop3.xml");
            else
                return "";
        }


        /// <summary>
        /// cesta k catalogue_inshop3.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string Import_Catalogue_Inshop3_Cfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "catalogue_inshop3.xml");
            }
        }


        /// <summary>
        /// cesta k customer_inshop3.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string Import_Customers_Inshop3_Cfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "customer_inshop3.xml");
            }
        }


        /// <summary>
        /// cesta k order_inshop3.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string Import_Orders_Inshop3_Cfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "order_inshop3.xml");
            }
        }


        /// <summary>
        /// cesta k order_items_inshop3.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string Import_OrderItems_Inshop3_Cfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "order_items_inshop3.xml");
            }
        }


        /// <summary>
        /// cesta k import_inshop3.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string Import_Inshop3_Cfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "import_inshop3.xml");
            }
        }


        /// <summary>
        /// cesta k catalogue_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string ExportCatalogueCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "catalogue_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k customers_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string ExportCustomersCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "customers_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k orders_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string ExportOrdersCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "orders_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k upload_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string UploadToServerCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "upload_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k uploadstore_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string UploadStoreCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "uploadstore_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k catalogue_import_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string ImportCatalogueCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "catalogue_import_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k customers_import_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string ImportCustomersCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "customers_import_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k orders_import_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string ImportOrdersCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "orders_import_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k download_cfg.xml souboru v z exchange clienta (ExchangeClient)
        /// </summary>
        public string DownloadFromServerCfg
        {
            get
            {
                return SafeCombine(ExchangeClientPath, "download_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k export_to_csv_cfg.xml souboru v Temp adresáři
        /// </summary>
        public string ExportToCSVCfg
        {
            get
            {
                return SafeCombine(this.ManagerTempDir, "export_to_csv_cfg.xml");
            }
        }


        /// <summary>
        /// cesta k sync_cfg.xml souboru v Temp adresáři
        /// </summary>
        public string SyncWithServerCfg
        {
            get
            {
                return SafeCombine(this.ManagerTempDir, "sync_cfg.xml");
            }
        }


        /// <summary>
        /// Spojí cesty. Pokud by byly neplatné, vratí "".
        /// </summary>
        protected string SafeCombine(string Path1, string Path2)
        {
            // Returns "" when either part is null or empty, or when Path.Combine throws (for
            // example on invalid characters). Callers must cope with "". If Path2 is rooted,
            // Path.Combine returns Path2 alone.
            string ret = "";
            if (!string.IsNullOrEmpty(Path1) && !string.IsNullOrEmpty(Path2))
            {
                try
                {
                    // The relative names are written with Windows separators ("Data\Out").
                    ret = Path.Combine(Path1, Path2.Replace('\\', Path.DirectorySeparatorChar));
                }
                catch
                {

                }
            }
            return ret;
        }

        /// <summary>
        /// Vytvoří absolutní cestu využívající starou logiku cesty relativní vzhledem k adresáři programu.
        /// </summary>
        public string MakeAbsolutePath(string Path)
        {
            // A rooted argument comes back unchanged, because Path.Combine drops the first part
            // when the second is rooted.
            return SafeCombine(this.ApplicationPath, Path);
        }


        /// <summary>
        /// Složka config v rootu
        /// </summary>
        public string ConfigPath
        {
            get
            {
                return SafeCombine(ApplicationRootPath, "config");
            }
        }


        /// <summary>
        /// DataExchange.ini soubor s nastavením
        /// </summary>
        public string DataExchangeSettings_Ini
        {
            get
            {
                // The file name constant is taken as relative to the root, one level above the
                // program directory.
                var ret = SafeCombine(ApplicationRootPath, InShop3Constants.DATA_EXCHANGE_INI_APP_RELATIVE_FILE_NAME);
                return ret;
            }
        }
    }
}
