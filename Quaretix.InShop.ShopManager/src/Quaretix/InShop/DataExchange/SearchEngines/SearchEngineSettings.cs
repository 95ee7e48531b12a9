/*
 * Builds the product feeds for shopping search engines. ExportXmlAsync first asks
 * IsChangeXmlDataEx whether the catalogue or any XSLT template is newer than the last export, then
 * takes MainLock. It builds one in-memory product XML with buildProductsXml and runs every
 * template from getFeedTemplates over it, writing one output file per template into the XML
 * directory. The run's progress and result go to a status file in that directory and are then
 * copied to a second status file. On success the export time is stored under the SEARCHENGINES
 * key, and also under FULLSEARCHENGINES when the export was not a difference export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Xsl;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.DataExchange.SearchEngines
{
    /// <summary>
    /// Export XML pro vyhledavace zbozi: kazda sablona XSLT v adresari konfigurace (searchengines/config,
    /// vlastni sablony obchodu v podadresari user maji prednost) prevede XML vyrobku obchodu na feed
    /// vyhledavace (robots/.../&lt;sablona&gt;.xml). Cas posledniho exportu je v SVR_Garbage (SEARCHENGINES,
    /// FULLSEARCHENGINES), stav behu v _currentStatus.xml a _lastStatus.xml.
    /// </summary>
    public class SearchEngineSettings
    {
        /// <summary>
        /// The status file that ExportXmlAsync rewrites at the start and at the end of every run
        /// that gets past the change check and the lock.
        /// </summary>
        public const string CURRENT_STATUS_FILE = "_currentStatus.xml";
        /// <summary>
        /// A copy of the final status, written only in the finally block, so it always describes a
        /// finished run.
        /// </summary>
        public const string LAST_STATUS_FILE = "_lastStatus.xml";
        /// <summary>
        /// A subdirectory of the configuration directory whose templates override standard
        /// templates of the same name.
        /// </summary>
        public const string USER_CONFIG_DIR = "user";

        /// <summary>
        /// Zamek, pod kterym bezi export (a udalosti, ktere meni exportovana data).
        /// </summary>
        public static readonly RunLock MainLock = new RunLock();

        /// <summary>
        /// The directory that holds the standard .xsl templates; it is also the parent of the user
        /// subdirectory.
        /// </summary>
        private readonly string _ConfigDir;
        /// <summary>
        /// The target directory for the generated feed files and for both status files.
        /// </summary>
        private readonly string _XmlDir;

        public SearchEngineSettings(string configDir, string xmlDir)
        {
            _ConfigDir = configDir;
            _XmlDir = xmlDir;
        }

        /// <summary>
        /// Not read by any code in this class.
        /// </summary>
        public Dictionary<string, InShopModuleParametersTable> StartupConditionsForDomains { get; set; }

        /// <summary>
        /// Combined with ProtocolForSeo to form the base of the fallback product URLs in
        /// buildProductsXml.
        /// </summary>
        public string DomainForSeo { get; set; }

        public string ProtocolForSeo { get; set; }

        /// <summary>
        /// Posledni chyba exportu, jinak null.
        /// </summary>
        public Exception LastException { get; private set; }

        /// <summary>
        /// Computed on every access, so a user directory created while the process runs is picked
        /// up at the next call.
        /// </summary>
        private string userConfigDir
        {
            get { return Path.Combine(_ConfigDir, USER_CONFIG_DIR); }
        }

        /// <summary>
        /// Obchod ma vlastni sablony feedu.
        /// </summary>
        public bool UserConfigExists()
        {
            // The user configuration counts only when the directory exists and holds at least one
            // .xsl file; an empty directory gives false.
            return Directory.Exists(userConfigDir) && Directory.GetFiles(userConfigDir, "*.xsl").Length > 0;
        }

        /// <summary>
        /// Sablony feedu podle jmena (vlastni sablona nahradi standardni stejneho jmena).
        /// </summary>
        private Dictionary<string, string> getFeedTemplates()
        {
            // Keys compare case-insensitively, so Feed.xsl in the user directory replaces feed.xsl
            // from the standard directory.
            Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // The standard directory is scanned first and the user directory second, so for any
            // shared name the later assignment, the user file, wins.
            foreach (string dir in new string[] { _ConfigDir, userConfigDir })
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, "*.xsl"))
                        result[Path.GetFileNameWithoutExtension(file)] = file;
            return result;
        }

        /// <summary>
        /// Cas posledni zmeny sablon feedu (bez sablon DateTime.MinValue); message jmenuje zmenenou sablonu.
        /// </summary>
        public DateTime getConfigLastModification(BusinessCore core, ILogger logger, out string message)
        {
            // Starts at MinValue so that any real file time replaces it; with no templates the
            // method returns MinValue and an empty message.
            DateTime result = DateTime.MinValue;
            message = string.Empty;
            foreach (KeyValuePair<string, string> feed in getFeedTemplates())
            {
                DateTime time = File.GetLastWriteTime(feed.Value);
                // A strict comparison keeps the first template found when several share the newest
                // time.
                if (time > result)
                {
                    result = time;
                    message = Path.GetFileName(feed.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Je potreba novy export? Katalog (SVR_Garbage CatalogUpdated) nebo sablony feedu se zmenily po
        /// poslednim exportu; dateChange je cas zmeny, message co se zmenilo.
        /// </summary>
        public bool IsChangeXmlDataEx(BusinessCore core, out DateTime dateChange, out string message)
        {
            // A missing SEARCHENGINES entry reads as MinValue, so any real change date counts as
            // newer and forces an export.
            DateTime lastExport = core.readSVRGarbageDate("SEARCHENGINES", DateTime.MinValue);
            DateTime catalogue = core.readSVRGarbageDate("CatalogUpdated", DateTime.MinValue);
            string configMessage;
            DateTime config = getConfigLastModification(core, null, out configMessage);
            // Takes the later of the two dates, and a tie goes to the templates. For example,
            // catalogue 10:00, template 10:05 and last export 10:02 give dateChange 10:05, the
            // template message and true.
            dateChange = catalogue > config ? catalogue : config;
            message = catalogue > config ? "catalogue changed" : "feed template " + configMessage + " changed";
            // The result is false only when the last export is at least as new as both the
            // catalogue and the newest template.
            return dateChange > lastExport;
        }

        /// <summary>
        /// Export: bez force jen je-li potreba (jinak OUTDATED beze zmeny feedu), smallChangeOnly zapise jen
        /// rozdilovy export. Preruseni (abortable nebo zastaveni aplikace) da ABORTED, chyba FAILED.
        /// </summary>
        public async Task<SearchEnginesExportStatus> ExportXmlAsync(BusinessCore core, IFriendlyFilterTranslator translator, bool force,
            object options, ILogger logger, bool smallChangeOnly, IAbortableAction abortable)
        {
            // Built with load false, so nothing is read from the file; its contents come only from
            // Save calls later in the method.
            SearchEnginesExportStatus status = new SearchEnginesExportStatus(Path.Combine(_XmlDir, CURRENT_STATUS_FILE), false);
            status.DateStarted = DateTime.Now;
            status.DifExport = smallChangeOnly;
            status.Result = EnumFinishState.Unknown;
            LastException = null;
            DateTime change;
            string changeMessage;
            // Without force, an unchanged shop returns OUTDATED before the lock is taken, and
            // neither status file is touched.
            if (!force && !IsChangeXmlDataEx(core, out change, out changeMessage))
            {
                status.Result = EnumFinishState.OUTDATED;
                status.Message = "No change since the last export";
                return status;
            }
            // Waits up to 60000 ms for MainLock. If it cannot get it, the method returns FAILED
            // without entering the try block, so Unlock is never called for a lock it does not
            // own.
            if (!MainLock.TryLock(60000))
            {
                status.Result = EnumFinishState.FAILED;
                status.Message = "Another export is running";
                return status;
            }
            try
            {
                // Saves the running state, not yet finished, so a reader of the current status
                // file can see that an export is in progress.
                status.Save();
                Dictionary<string, string> feeds = getFeedTemplates();
                // The product document is built once on a thread-pool thread and shared by every
                // template, so all feeds reflect the same product snapshot.
                XmlDocument products = await Task.Run(() => buildProductsXml(core, abortable));
                int done = 0;
                foreach (KeyValuePair<string, string> feed in feeds)
                {
                    // Cancellation is checked only between templates, so a transform that has
                    // started always finishes writing its file.
                    if ((abortable != null && abortable.IsAbortRequested()) || BusinessCore.IsXmlExportCancelRequested())
                    {
                        status.Result = EnumFinishState.ABORTED;
                        break;
                    }
                    if (abortable != null)
                        abortable.StartSubPhase(feed.Key);
                    // Each template is compiled fresh from disk on every run, so template edits
                    // take effect at the next export.
                    XslCompiledTransform xslt = new XslCompiledTransform();
                    xslt.Load(feed.Value);
                    string output = Path.Combine(_XmlDir, feed.Key + ".xml");
                    // Uses the template's own output settings, such as encoding and indentation,
                    // and replaces any existing feed file of the same name.
                    using (XmlWriter writer = XmlWriter.Create(output, xslt.OutputSettings))
                        xslt.Transform(products, writer);
                    if (logger != null)
                        logger.Write("..feed " + feed.Key + " written to " + output);
                    done++;
                }
                // An aborted run leaves the SEARCHENGINES and FULLSEARCHENGINES dates unchanged,
                // so the next call without force still sees a pending change.
                if (status.Result != EnumFinishState.ABORTED)
                {
                    status.Result = EnumFinishState.SUCCEEDED;
                    // Stores the start time, not the finish time, so catalogue changes made during
                    // the run are newer than the stored date and trigger another export.
                    await core.writeSVRGarbageAsync("SEARCHENGINES", status.DateStarted);
                    if (!smallChangeOnly)
                        await core.writeSVRGarbageAsync("FULLSEARCHENGINES", status.DateStarted);
                }
                // Also written for aborted runs; for example, an abort before the third of five
                // templates gives "2/5 feeds exported".
                status.Message = string.Format("{0}/{1} feeds exported", done, feeds.Count);
            }
            catch (Exception ex)
            {
                // The exception is kept in LastException for callers and also reflected in the
                // saved status, so both show FAILED.
                LastException = ex;
                status.Result = EnumFinishState.FAILED;
                status.Message = ex.Message;
                if (logger != null)
                    logger.Write("ExportXmlAsync", ex);
            }
            finally
            {
                // The finally block runs on success, abort and failure alike, so the lock is
                // always released and both status files always end in a finished state.
                MainLock.Unlock();
                status.IsFinished = true;
                status.DateFinished = DateTime.Now;
                status.Save();
                // A separate object with copied fields, so the last-status file keeps the same
                // content as the final current-status file.
                SearchEnginesExportStatus last = new SearchEnginesExportStatus(Path.Combine(_XmlDir, LAST_STATUS_FILE), false);
                last.DateStarted = status.DateStarted;
                last.DateFinished = status.DateFinished;
                last.IsFinished = true;
                last.Result = status.Result;
                last.DifExport = status.DifExport;
                last.Message = status.Message;
                last.Save();
            }
            return status;
        }

        /// <summary>
        /// XML vyrobku obchodu pro sablony feedu: &lt;SHOP&gt;&lt;SHOPITEM&gt; s ID, katalogovym cislem, nazvem a URL
        /// detailu (pratelskym, je-li spravce pratelskych URL).
        /// </summary>
        private XmlDocument buildProductsXml(BusinessCore core, IAbortableAction abortable)
        {
            // Root SHOP with one SHOPITEM child per product; each item has ITEM_ID,
            // CATALOGUE_NUMBER, PRODUCTNAME and URL elements in that order.
            XmlDocument doc = new XmlDocument();
            XmlElement shop = doc.CreateElement("SHOP");
            doc.AppendChild(shop);
            string baseUrl = (string.IsNullOrEmpty(ProtocolForSeo) ? "http:" : ProtocolForSeo) + "//" + DomainForSeo;
            IFriendlyURLManager furlm = FriendlyURLManagerAccessor.Current;
            ProductCollection products = new ProductCollection(core, "AllProducts");
            for (int i = 0; i < products.Count; i++)
            {
                if (abortable != null)
                    abortable.Progress(i, products.Count);
                Product product = products[i];
                XmlElement item = doc.CreateElement("SHOPITEM");
                shop.AppendChild(item);
                appendElement(item, "ITEM_ID", product.IDProduct.ToString());
                appendElement(item, "CATALOGUE_NUMBER", product.CatalogueNumber);
                appendElement(item, "PRODUCTNAME", product.Name);
                string url = null;
                // Falls back to the detail-page URL when there is no friendly URL manager, when it
                // reports failure, or when it returns an empty URL.
                if (furlm == null || !furlm.CreateFriendlyURLForObject(product, true, null, null, null, false, out url) || string.IsNullOrEmpty(url))
                    url = baseUrl + System.Web.VirtualPathUtility.ToAbsolute("~/scripts/shop.aspx", "/inshop") + "?action=DoViewProductDetail&idproduct=" + product.IDProduct;
                appendElement(item, "URL", url);
            }
            return doc;
        }

        /// <summary>
        /// A null value becomes an empty element rather than a missing one, so every SHOPITEM has
        /// the same child structure.
        /// </summary>
        private static void appendElement(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = value ?? string.Empty;
            parent.AppendChild(element);
        }
    }
}
