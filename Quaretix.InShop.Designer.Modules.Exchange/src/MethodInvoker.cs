using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// The calls of the other modules into the Exchange module. An agenda (the areas of the synchronization strips:
    /// catalogue, customers, orders, settings, layout, webconfig) exchanges its configurations of the ExchangeClient
    /// folder: &lt;agenda&gt;_cfg.xml uploaded, &lt;agenda&gt;_import_cfg.xml downloaded; the whole catalogue is the store
    /// (uploadstore_cfg.xml) and orders come down with their customers.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        /// <summary>
        /// The strips' commands: mode 0 synchronizes (changes up, then down), 1 uploads, 2 downloads; all false means
        /// the changes only. The exchange window shows the progress, then the result is told.
        /// </summary>
        public void RunExchangeFromAgend(string area, bool all, int mode)
        {
            RunAgend(area, all, mode, null, true, true);
        }

        /// <summary>
        /// An agenda's exchange by the engine's method (Send/Upload, Receive/Download, Synchronisation); done gets the
        /// result (Finished, FinishedWithErrors, Cancelled, Failed); showProgress shows the exchange window, showResult
        /// tells the result to the user.
        /// </summary>
        public void RunExchangeFromAgend(string area, bool all, EnumExchangeMethod method, EventHandler<TransferEventArgs> done, bool showProgress, bool showResult)
        {
            int mode = method == EnumExchangeMethod.Synchronisation ? 0 : method == EnumExchangeMethod.Download ? 2 : 1;
            RunAgend(area, all, mode, done, showProgress, showResult);
        }

        /// <summary>
        /// Downloads the agenda's data from the shop (all or only what the shop has not handed over yet) for the
        /// records ids; the shop answers with the agenda's configuration, so the records come with the rest of it.
        /// </summary>
        public void DownloadSelectedData(string area, string[] ids, bool all, EventHandler<TransferEventArgs> done)
        {
            ExchangeRun run = new ExchangeRun(area.ToLower(), EnumExchangeMethod.Download);
            run.Control.ImportXmlSchema = ImportConfig(area.ToLower());
            run.Control.ExchangeMode = (int)(all ? EnumExchangeMode.Complete : EnumExchangeMode.OnlyChanges);
            run.Control.ExchangeType = area.ToLower();
            run.Done = done;
            Start(run);
        }

        /// <summary>
        /// Downloads the customers' password hashes from the shop into their accounts (accounts the shop has and this
        /// database not are left out); done gets Completed, CompletedWithWarnings, Interrupted or Failed.
        /// </summary>
        public void DownloadPasswordHashes(EventHandler<TransferEventArgs> done)
        {
            ExchangeRun run = new ExchangeRun("passwordhashes", EnumExchangeMethod.DownloadPasswordHashes);
            run.Control.ImportXmlSchema = ExchangeRun.ConfigFile("passwordhashes_import_cfg.xml");
            run.Control.InsertImportDisabled = true;
            run.Control.ExchangeMode = (int)EnumExchangeMode.Complete;
            run.StatusOf = PasswordHashesStatus;
            run.Done = done;
            Start(run);
        }

        private static TransferStatus PasswordHashesStatus(EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.OK: return TransferStatus.Completed;
                case EnumFinishState.MULTIPLE_ERROR: return TransferStatus.CompletedWithWarnings;
                case EnumFinishState.StoppedByUser: return TransferStatus.Interrupted;
                default: return TransferStatus.Failed;
            }
        }

        /// <summary>
        /// Tests the login to the shop's exchange service (phase TESTWEBSERVICE), then, where the shop's connection
        /// sends files by FTP, the FTP (phase TESTFTP); done gets Finished or the failed phase with its error.
        /// </summary>
        public void TestConnectionToServer(EventHandler<TransferEventArgs> done)
        {
            ExchangeRun run = new ExchangeRun("TESTWEBSERVICE", EnumExchangeMethod.TestConnection);
            run.ShowProgress = false;
            run.Done = (sender, args) =>
            {
                if (args.Status == TransferStatus.Finished && FtpEnabled())
                {
                    ExchangeRun ftp = new ExchangeRun("TESTFTP", EnumExchangeMethod.TestFTPConnection);
                    ftp.ShowProgress = false;
                    ftp.Done = done;
                    Start(ftp);
                }
                else if (done != null)
                    done(sender, args);
            };
            Start(run);
        }

        /// <summary>
        /// The server settings' connection test: as TestConnectionToServer(done), the result told by the settings module
        /// (ShowTestConnectionResult: completed, cancelled, else failed with the offer of the protocol).
        /// </summary>
        public void TestConnectionToServer()
        {
            TestConnectionToServer((sender, args) => InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Settings", "ShowTestConnectionResult",
                args.Status == TransferStatus.Finished, args.Status == TransferStatus.Cancelled));
        }

        /// <summary>
        /// Shows the protocol of the last exchange (ProtocolForm of the exchange engine).
        /// </summary>
        public void ShowProtocol()
        {
            using (ProtocolForm form = new ProtocolForm(InstanceInfo.Infrastructure.LanguageManager))
            {
                form.ProtocolFile = ExchangeRun.ProtocolFile;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The data exchange settings were saved; each exchange reads the settings when it starts, so the module keeps
        /// nothing to refresh.
        /// </summary>
        public void OnSettingsChanged()
        {
        }

        /// <summary>
        /// Tests the shop's FTP (without the exchange window when silent); another exchange running refuses it with
        /// ERemoteExchangeRunning (ELocalExchangeRunning for one of this computer).
        /// </summary>
        public void TestFTP(bool silent, EventHandler<TransferEventArgs> done)
        {
            ExchangeRun run = new ExchangeRun("TESTFTP", EnumExchangeMethod.TestFTPConnection);
            run.ShowProgress = !silent;
            run.Done = done;
            run.CheckNotRunning();
            run.Start();
        }

        /// <summary>
        /// Fills the shop database with the demo data (ExchangeClient/DemoData, demodata_cfg.xml) in the exchange
        /// window; true when it succeeded.
        /// </summary>
        public bool FillDemoData()
        {
            ExchangeRun run = new ExchangeRun("demodata", EnumExchangeMethod.FillDemoData);
            run.Control.ImportXmlSchema = ExchangeRun.ConfigFile("demodata_cfg.xml");
            ResultData result = run.RunModal();
            return result != null && result.Result == EnumFinishState.OK;
        }

        /// <summary>
        /// Exports the area's records (the shop texts: "UserText", usertext_cfg.xml) into an XML file the user names, the
        /// file ImportXMLData takes back; the exchange window shows the progress, then the result is told. moduleId is the
        /// calling module's.
        /// </summary>
        public void ExportData(string area, string moduleId)
        {
            string agend = area.ToLower();
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "XML (*.xml)|*.xml";
                dialog.FileName = agend + ".xml";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                string dir = FileRunDir();
                ExchangeRun run = new ExchangeRun(agend, EnumExchangeMethod.First);
                run.Control.ExportXmlSchema = ExchangeRun.ConfigFile(agend + "_cfg.xml");
                run.Control.ExchangeMode = (int)EnumExchangeMode.Complete;
                run.Control.ExchangeType = agend;
                run.Control.DestDir = dir;
                run.ShowResult = true;
                ResultData result = run.RunModal();
                if (result != null && result.Result == EnumFinishState.OK)
                    File.Copy(Directory.GetFiles(dir, "*.xml")[0], dialog.FileName, true);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Imports an XML file the user picks (as ExportData writes it) into the area's records by its download
        /// configuration (&lt;area&gt;_import_cfg.xml); returns when the import has ended.
        /// </summary>
        public void ImportXMLData(string area)
        {
            string agend = area.ToLower();
            string configFile = ExchangeRun.ConfigFile(agend + "_import_cfg.xml");
            XmlDocument config = new XmlDocument();
            config.Load(configFile);
            ImportFile(agend, "XML (*.xml)|*.xml", config.DocumentElement.FirstChild.Name + ".xml", run =>
                run.Control.ImportXmlSchema = configFile);
        }

        /// <summary>
        /// Imports a CSV file the user picks (a header line naming the columns of &lt;area&gt;_import_csv_cfg.xml) into the
        /// area's records; returns when the import has ended.
        /// </summary>
        public void ImportCSVData(string area)
        {
            string agend = area.ToLower();
            XmlDocument schema = new XmlDocument();
            schema.Load(ExchangeRun.ConfigFile(agend + "_import_csv_cfg.xml"));
            ImportFile(agend, "CSV (*.csv)|*.csv", ((XmlElement)schema.DocumentElement.FirstChild).GetAttribute("File"), run =>
            {
                run.Control.ExportTypeFile = EnumExchangeFile.CSV;
                run.Control.ImportCSVSchema = schema;
            });
        }

        /// <summary>
        /// The file the user picks, under the name its configuration reads, imported from a folder of its own in the
        /// exchange window (modal).
        /// </summary>
        private static void ImportFile(string agend, string filter, string fileName, Action<ExchangeRun> configure)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                string dir = FileRunDir();
                File.Copy(dialog.FileName, Path.Combine(dir, fileName));
                ExchangeRun run = new ExchangeRun(agend, EnumExchangeMethod.Second);
                configure(run);
                run.Control.ExchangeType = agend;
                run.Control.InputDir = dir;
                run.ShowResult = true;
                run.RunModal();
                Directory.Delete(dir, true);
            }
        }

        private static string FileRunDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "InShopExchange_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Which parts of the catalogue its upload sends (the objects of catalogue_cfg.xml).
        /// </summary>
        public void SetupCatalogueUploadScheme()
        {
            using (UploadSchemeForm form = new UploadSchemeForm(ExchangeRun.ConfigFile("catalogue_cfg.xml")))
                form.ShowDialog();
        }

        private void RunAgend(string area, bool all, int mode, EventHandler<TransferEventArgs> done, bool showProgress, bool showResult)
        {
            string agend = area.ToLower();
            EnumExchangeMethod method = mode == 0 ? EnumExchangeMethod.Synchronisation : mode == 2 ? EnumExchangeMethod.Download
                : all ? EnumExchangeMethod.UploadStoreToServer : EnumExchangeMethod.Upload;
            ExchangeRun run = new ExchangeRun(agend, method);
            if (mode != 2)
                run.Control.ExportXmlSchema = ExchangeRun.ConfigFile(method == EnumExchangeMethod.UploadStoreToServer && agend == "catalogue" ? "uploadstore_cfg.xml" : agend + "_cfg.xml");
            if (mode != 1)
                run.Control.ImportXmlSchema = ImportConfig(agend);
            run.Control.ExchangeMode = (int)(all ? EnumExchangeMode.Complete : EnumExchangeMode.OnlyChanges);
            run.Control.ExchangeType = agend;
            run.ShowProgress = showProgress;
            run.ShowResult = showResult;
            run.Done = done;
            Start(run);
        }

        /// <summary>
        /// The agenda's download configuration; the orders' one also brings their customers (PreExchange joins the
        /// agendas' configurations).
        /// </summary>
        private static string ImportConfig(string agend)
        {
            if (agend != "orders")
                return ExchangeRun.ConfigFile(agend + "_import_cfg.xml");
            PreExchange preExchange = new PreExchange();
            preExchange.ExchangeMethod = EnumExchangeMethod.Download;
            preExchange.SyncAgend = (int)Sync.SyncCustomer | (int)Sync.SyncOrder;
            preExchange.ExchangeDir = ExchangeRun.ConfigDir;
            preExchange.PrepareExchange(InstanceInfo.Infrastructure.WarehouseIndex.ToString());
            return preExchange.ImportTemplate;
        }

        /// <summary>
        /// Starts the exchange; another exchange running is told to the user and handed to the caller as Failed.
        /// </summary>
        private static void Start(ExchangeRun run)
        {
            try
            {
                run.Start();
            }
            catch (UserMessageException error)
            {
                StandardHTMLDialog.Show(ExchangeRun.getText("ResultCaption", "Datová výměna"), error.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (run.Done != null)
                    run.Done(run, new TransferEventArgs() { Status = TransferStatus.Failed, Phase = run.Phase, Error = error });
            }
        }

        /// <summary>
        /// The shop's connection sends the products' files by FTP (Shop.Connection of the warehouse).
        /// </summary>
        private static bool FtpEnabled()
        {
            string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex;
            return InstanceInfo.Infrastructure.ConfigManager.SectionExists(section)
                && InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "FtpIsEnabled") == "1"
                && !string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "FtpAddress"));
        }
    }
}
