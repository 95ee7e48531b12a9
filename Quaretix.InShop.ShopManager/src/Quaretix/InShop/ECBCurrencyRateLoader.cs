/*
 * Supplies currency rates quoted against the euro by reading an XML rate file cached in the
 * application's App_Data folder, and downloads that file from the configured address when it is
 * missing or stale. Each load path checks the file's age first. A file that is missing or older
 * than 48 hours forces a blocking download. A file older than 12 hours is still parsed and
 * returned, while a background download replaces it later. A parse failure triggers one forced
 * re-download and re-parse before the error is logged and rethrown. Each download lands in a
 * temporary file and is moved into place under a static lock, and the previous file is kept as a
 * .bak copy.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Web;
using System.Net;
using System.Globalization;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Net.Http;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;
using System.Collections.Generic;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop
{
    public class ECBCurrencyRateLoader : ICurrencyRateLoader
    {
        #region Private constants

        /// <summary>
        /// Static, so one lock orders temp-file writes and file moves across every loader instance
        /// in the process, including the completion handler of background downloads.
        /// </summary>
        private static object _locker = new object();
        private const string FILENAME = "ECB-Rates.xml";
        private const string MAINURL = "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";

        /// <summary>
        /// A file whose last write is older than this many hours is not served: the next load
        /// downloads it first and throws if that download fails.
        /// </summary>
        private const int MAX_FILE_OLD_HOURS = 48;
        /// <summary>
        /// Past this age, but within MAX_FILE_OLD_HOURS, the file is still served and a background
        /// refresh is started; e.g. a file written 20 hours ago is read as it is and replaced by a
        /// background download.
        /// </summary>
        private const int MAX_FILE_REFRESH_HOURS = 12;

        #endregion


        #region Private fields

        /// <summary>
        /// Source of BaseShopManager, which logs errors to the database whenever no logger is
        /// given.
        /// </summary>
        private InShopModuleInfrastructure _Infrastructure;

        #endregion



        public ECBCurrencyRateLoader(InShopModuleInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;
        }

        #region ICurrencyRateLoader Members

        public string Name { get { return "ECBCurrencyRateLoader"; } }

        public IList<BusinessLayer.CurrencyRateInfo> LoadCurrencies()
        {
            return LoadCurrencies(new CurrencyRateLoaderOptions());
        }

        public IList<BusinessLayer.CurrencyRateInfo> LoadCurrencies(CurrencyRateLoaderOptions options)
        {
            return LoadCurrencies(false);
        }

        public async Task<IList<BusinessLayer.CurrencyRateInfo>> LoadCurrenciesAsync(ILogger logger)
        {
            return await LoadCurrenciesAsync(new CurrencyRateLoaderOptions(), logger);
        }

        public async Task<IList<BusinessLayer.CurrencyRateInfo>> LoadCurrenciesAsync(CurrencyRateLoaderOptions options,
            ILogger logger)
        {
            return await LoadCurrenciesAsync(false, logger);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The download check runs outside the try, so a failed download throws
        /// ECurrenciesListDownloadError straight to the caller with no retry. A read or parse error
        /// inside the try calls this method again with forceRefresh true. That second call always
        /// downloads, and if its own parse fails it logs the error and rethrows, so the recursion
        /// stops after one level.
        /// </summary>
        private List<BusinessLayer.CurrencyRateInfo> LoadCurrencies(bool forceRefresh)
        {
            List<BusinessLayer.CurrencyRateInfo> rates = new List<BusinessLayer.CurrencyRateInfo>();

            string fileName = getFileName();

            if (forceRefresh || isImmediateDownloadRequired(fileName))
            {
                bool isDownloaded = DownloadFile(fileName);
                if (!isDownloaded)
                    throw new ECurrenciesListDownloadError();
            }

            try
            {
                List<BusinessLayer.CurrencyRateInfo> loadedRates = loadCurrencies(fileName);
                rates = loadedRates;
                // Checked after the parse. A file fetched just above is fresh and starts nothing,
                // while a file between 12 and 48 hours old is returned as it is and replaced later
                // by the background download.
                if (isNewDownloadRequired(fileName))
                    invokeDownloadFile(fileName);
            }
            catch (Exception ex)
            {
                if (!forceRefresh)
                    rates = LoadCurrencies(true);
                else
                {
                    _Infrastructure.BaseShopManager.LogToDB(ex);
                    throw;
                }
            }

            return rates;
        }

        /// <summary>
        /// Same flow as the synchronous overload, but reading and downloading with await. The
        /// fallback after a parse error calls the synchronous LoadCurrencies(true), so that retry
        /// blocks the calling thread.
        /// </summary>
        private async Task<List<BusinessLayer.CurrencyRateInfo>> LoadCurrenciesAsync(bool forceRefresh, ILogger logger)
        {
            List<BusinessLayer.CurrencyRateInfo> rates = new List<BusinessLayer.CurrencyRateInfo>();
            string fileName = getFileName();

            if (forceRefresh || isImmediateDownloadRequired(fileName))
            {
                bool isDownloaded = await DownloadFileAsync(fileName, logger);
                if (!isDownloaded)
                    throw new ECurrenciesListDownloadError();
            }

            try
            {
                rates = await loadCurrenciesAsync(fileName);
                if (isNewDownloadRequired(fileName))
                    invokeDownloadFile(fileName);
            }
            catch (Exception ex)
            {
                if (!forceRefresh)
                    rates = LoadCurrencies(true);
                else
                {
                    _Infrastructure.BaseShopManager.LogToDB(ex);
                    throw;
                }
            }

            return rates;
        }

        /// <summary>
        /// Selects the dated Cube inside the outer Cube, turns each of its child Cube elements into
        /// one rate, then appends EUR itself with rate 1 and amount 1. If the inner Cube is absent,
        /// rootNode is null and the next line throws; the caller's catch turns that into a forced
        /// re-download.
        /// </summary>
        private List<BusinessLayer.CurrencyRateInfo> loadCurrencies(string fileName)
        {
            List<BusinessLayer.CurrencyRateInfo> list = new List<BusinessLayer.CurrencyRateInfo>();

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("gesmes", "http://www.gesmes.org/xml/2002-08-01");
            ns.AddNamespace("eu", "http://www.ecb.int/vocabulary/2002-08-01/eurofxref");
            XmlNode rootNode = doc.SelectSingleNode("gesmes:Envelope/eu:Cube/eu:Cube", ns);
            XmlNodeList nodes = rootNode.SelectNodes("eu:Cube", ns);
            foreach (XmlNode node in nodes)
            {
                BusinessLayer.CurrencyRateInfo rateInfo = createCurrencyRateInfo(node);
                list.Add(rateInfo);
            }

            // add EUR as recalculation base for all methods
            BusinessLayer.CurrencyRateInfo eur = new BusinessLayer.CurrencyRateInfo();
            eur.RateToMainCurrency = 1;
            eur.ForAmount = 1;
            eur.CurrencyCode = "EUR";
            eur.MainCurrencyCode = "EUR";
            list.Add(eur);

            return list;
        }

        /// <summary>
        /// Parses the same way as loadCurrencies. The text is read through an asynchronous
        /// FileStream (4096-byte buffer, useAsync true) opened with FileShare.Read, then parsed
        /// with LoadXml.
        /// </summary>
        private async Task<List<BusinessLayer.CurrencyRateInfo>> loadCurrenciesAsync(string fileName)
        {
            List<BusinessLayer.CurrencyRateInfo> list = new List<BusinessLayer.CurrencyRateInfo>();

            XmlDocument doc = new XmlDocument();
            string source = String.Empty;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    source = await sr.ReadToEndAsync();
                }
            }

            doc.LoadXml(source);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("gesmes", "http://www.gesmes.org/xml/2002-08-01");
            ns.AddNamespace("eu", "http://www.ecb.int/vocabulary/2002-08-01/eurofxref");
            XmlNode rootNode = doc.SelectSingleNode("gesmes:Envelope/eu:Cube/eu:Cube", ns);
            XmlNodeList nodes = rootNode.SelectNodes("eu:Cube", ns);
            foreach (XmlNode node in nodes)
            {
                BusinessLayer.CurrencyRateInfo rateInfo = createCurrencyRateInfo(node);
                list.Add(rateInfo);
            }

            // add EUR as recalculation base for all methods
            BusinessLayer.CurrencyRateInfo eur = new BusinessLayer.CurrencyRateInfo();
            eur.RateToMainCurrency = 1;
            eur.ForAmount = 1;
            eur.CurrencyCode = "EUR";
            eur.MainCurrencyCode = "EUR";
            list.Add(eur);

            return list;
        }

        /// <summary>
        /// The rate attribute is units of the currency per euro, and RateToMainCurrency is the euro
        /// value of ForAmount units. For example, rate 150 gives ForAmount 100 and 100/150 ≈
        /// 0.6667; rate 15000 gives ForAmount 1000 and 1000/15000 ≈ 0.0667. Below 30, ForAmount
        /// keeps whatever CurrencyRateInfo starts with. A zero rate makes the decimal division
        /// throw DivideByZeroException.
        /// </summary>
        private BusinessLayer.CurrencyRateInfo createCurrencyRateInfo(XmlNode node)
        {
            BusinessLayer.CurrencyRateInfo rateInfo = new BusinessLayer.CurrencyRateInfo();
            rateInfo.CurrencyCode = StaticFunctions.GetAttributeValue(node, "currency");

            string rate = StaticFunctions.GetAttributeValue(node, "rate");
            decimal rateValue = StaticFunctions.ConvertToDecimal(rate);
            if (rateValue >= 30)
                rateInfo.ForAmount = 100;
            // Checked after the 30 threshold, so it overrides that amount for rates of 5000 and
            // more.
            if (rateValue >= 5000)
                rateInfo.ForAmount = 1000;
            rateInfo.RateToMainCurrency = rateInfo.ForAmount / rateValue;
            rateInfo.MainCurrencyCode = "EUR";
            return rateInfo;
        }

        /// <summary>
        /// Keeps the text before the first space (a space at index 0 is not cut, and Trim removes
        /// it), then parses it with Czech culture rules. When parsing fails, TryParse leaves dt at
        /// DateTime.MinValue, and that is returned.
        /// </summary>
        private DateTime parseDateValid(string line)
        {
            // ziskej casova data z prvniho retezce do prvni MEZERY
            string s = line;
            int pos = s.IndexOf(' ');
            if (pos > 0)
                s = s.Substring(0, pos);

            // ostran mezery
            s = s.Trim();

            DateTime dt = DateTime.MinValue;
            CultureInfo ci = CultureInfo.GetCultureInfo("cs-CZ");

            // format DD.MM.YYYY
            if (DateTime.TryParse(s, ci, DateTimeStyles.AssumeLocal, out dt))
                return dt;

            return dt;
        }

        private string getFileName()
        {
            // HttpRuntime.AppDomainAppPath is the root folder of the running web application.
            string fileName = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", FILENAME);
            return fileName;
        }

        private string getUrl()
        {
            // the application's setting (web.config applicationSettings) gives the address; its default
            // is this computer
            return Quaretix.InShop.ShopManager.Properties.Settings.Default.ECBCurrencyRateLoaderUrl;
        }

        /// <summary>
        /// True when the file is missing or its last write, in local time, is more than 48 hours
        /// before now; e.g. a file written 50 hours ago is downloaded before it is read.
        /// </summary>
        private bool isImmediateDownloadRequired(string fileName)
        {
            if (!File.Exists(fileName))
                return true;

            DateTime lastWrite = File.GetLastWriteTime(fileName);
            if (lastWrite < DateTime.Now.AddHours(-MAX_FILE_OLD_HOURS))
                return true;

            return false;
        }

        /// <summary>
        /// Same test with the 12-hour limit; callers reach it only after the file was read
        /// successfully.
        /// </summary>
        private bool isNewDownloadRequired(string fileName)
        {
            if (!File.Exists(fileName))
                return true;

            DateTime lastWrite = File.GetLastWriteTime(fileName);
            if (lastWrite < DateTime.Now.AddHours(-MAX_FILE_REFRESH_HOURS))
                return true;

            return false;
        }

        /// <summary>
        /// Blocks on the shared download with no logger, so errors go to the database log.
        /// downloadFileAsync awaits with ConfigureAwait(false), so its continuation does not need
        /// the context that Wait is blocking.
        /// </summary>
        private Boolean DownloadFile(string fileName)
        {
            string url = getUrl();
            var task = downloadFileAsync(fileName, url, null, _Infrastructure.BaseShopManager);
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// Uses logger directly, so it must not be null here.
        /// </summary>
        private async Task<Boolean> DownloadFileAsync(string fileName, ILogger logger)
        {
            string url = getUrl();
            logger.Write(Name + ": downloading rates from " + url);
            return await downloadFileAsync(fileName, url, logger, _Infrastructure.BaseShopManager);
            
        }

        /// <summary>
        /// Downloads the whole response into memory before taking the lock, so the network wait
        /// does not hold up other file operations. Under the lock it deletes an old .dl.tmp, writes
        /// the bytes, backs up the current file and moves the temp file into place. Any exception,
        /// from the network or the file system, is logged to the logger when one is given,
        /// otherwise to the database, and is reported as false.
        /// </summary>
        private static async Task<bool> downloadFileAsync(string fileName, string url, ILogger logger,
            IBaseShopManager baseShopManager)
        {
            try
            {
                // Uses a different suffix from the background download's .tmp, so a blocking
                // download and a pending background one never write the same temp file.
                string tempFile = fileName + ".dl.tmp";

                byte[] fileBytes = await MyHttpClient.Client.GetByteArrayAsync(url).ConfigureAwait(false);
                lock (_locker)
                {
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                    File.WriteAllBytes(tempFile, fileBytes);

                    if(File.Exists(tempFile))
                    {
                        // File.Move throws when the target exists, so the current file is moved to
                        // .bak first.
                        if (File.Exists(fileName))
                            backupFile(fileName);

                        File.Move(tempFile, fileName);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                if (logger != null)
                    logger.Write($"ECBCurrencyRateLoader.downloadFileAsync()", ex);
                else
                    baseShopManager.LogToDB(ex);
                return false;
            }
        }


        private static bool downloadFile(string fileName, string url, IBaseShopManager baseShopManager)
        {
            try
            {
                string tempFile = fileName + ".tmp";

                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }

                WebClient mywebclient = new WebClient();
                mywebclient.Proxy = null;
                mywebclient.DownloadFile(url, tempFile);
                
                if(File.Exists(tempFile))
                {
                    if (File.Exists(fileName))
                        backupFile(fileName);

                    File.Move(tempFile, fileName);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                baseShopManager.LogToDB(ex);
                return false;
            }
        }

        /// <summary>
        /// Starts a WebClient download into the .tmp file and returns at once. The lock covers only
        /// deleting the old temp file and starting the transfer. The DownloadContext passed as user
        /// state tells client_DownloadFileCompleted where to move the file. True means only that
        /// the download started; an error while starting is logged and gives false.
        /// </summary>
        private bool invokeDownloadFile(string fileName)
        {
            try
            {
                lock (_locker)
                {
                    string tempFile = fileName + ".tmp";

                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }

                    string url = getUrl();

                    WebClient wc = new WebClient();
                    wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
                    DownloadContext ctx = new DownloadContext();
                    ctx.fileName = fileName;
                    ctx.tempFileName = tempFile;
                    wc.DownloadFileAsync(new Uri(url), tempFile, ctx);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _Infrastructure.BaseShopManager.LogToDB(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs when the background download ends. A cancelled download is ignored and a failed one
        /// is only logged, so the current rate file stays as it was. On success, under the shared
        /// lock, the current file goes to .bak and the .tmp file replaces it. File errors here are
        /// logged rather than thrown.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                    _Infrastructure.BaseShopManager.LogToDB(e.Error);
                else
                {
                    lock (_locker)
                    {
                        try
                        {
                            DownloadContext ctx = e.UserState as DownloadContext;
                            if (ctx != null)
                            {
                                string tempFile = ctx.tempFileName;
                                if (File.Exists(tempFile))
                                {
                                    if (File.Exists(ctx.fileName))
                                        backupFile(ctx.fileName);

                                    File.Move(tempFile, ctx.fileName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _Infrastructure.BaseShopManager.LogToDB(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a single backup: any earlier .bak is deleted first because File.Move will not
        /// overwrite. The current file is then renamed, which leaves no file at fileName until the
        /// caller moves the new one in.
        /// </summary>
        private static void backupFile(string fileName)
        {
            string backFileName = fileName + ".bak";
            if (File.Exists(backFileName))
                File.Delete(backFileName);
            File.Move(fileName, backFileName);
        }

        #endregion

        /// <summary>
        /// Carries the final and temporary paths from invokeDownloadFile to the completion handler
        /// through the WebClient user state.
        /// </summary>
        class DownloadContext
        {
            public string fileName;
            public string tempFileName;
        }
    }
}
