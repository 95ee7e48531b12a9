/*
 * Plugs a set of exchange and maintenance tasks into the scheduler through ITaskModule. It lists
 * the task kinds with their edit controls, builds display texts for tasks and their actions, opens
 * the result log of a finished run and checks whether a connector-backed task can connect. Init
 * must run first, because several instance members dereference the stored TaskInfrastructure
 * without a null check. Texts come from the language manager's ScheduledTasks section under keys
 * prefixed with ExchangeTasks., with built-in defaults when no text is found. Five connector task
 * idents are matched separately in getTasks, ShowTaskRunResult and TaskIsPrepared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.DataExchange.DataConnectors.MoneySx;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.DataExchange.DataConnectors.UniversalXML;
using Quaretix.InShop.DataExchange.ExportProtocols;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Scheduler.Standard;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.MoneySxConnectors;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Scheduler task module whose instance state is only the infrastructure reference handed over
    /// in Init.
    /// </summary>
    public class ExchangeTasksModule : ITaskModule 
    {
        /// <summary>
        /// Set by Init and null until then. getText tolerates null, but
        /// getTaskDescription(TaskBase), ShowTaskRunResult and TaskIsPrepared dereference it
        /// directly.
        /// </summary>
        TaskInfrastructure Infrastructure;

        /// <summary>
        /// Looks up ExchangeTasks.&lt;key&gt; in the ScheduledTasks section. Without an
        /// infrastructure or language manager it returns the key itself, which is non-empty for a
        /// non-empty key. With a manager it returns whatever the manager yields, so callers do
        /// their own empty checks.
        /// </summary>
        private string getText(string key)
        {
            if (Infrastructure != null && Infrastructure.LanguageManager != null)
            {
                return Infrastructure.LanguageManager.GetString("ScheduledTasks", "ExchangeTasks." + key);
            }
            else
                return key;
        }

        /// <summary>
        /// Static variant for the static description builders. Unlike the instance overload, it
        /// falls back to the supplied default both when there is no manager and when the lookup
        /// gives null or empty.
        /// </summary>
        private static string getText(Quaretix.InShop.Designer.Languages.LanguageManager languageManager, string key, string def)
        {
            if (languageManager == null)
                return def;
            else
            {
                // The section and key prefix match the instance overload, so both read the same
                // translations.
                string ret = languageManager.GetString("ScheduledTasks", "ExchangeTasks." + key);
                if (string.IsNullOrEmpty(ret))
                    return def;
                else
                    return ret;
            }
        }


        /// <summary>
        /// Maps an action name to a display title. It tries a localized ActionTitle.&lt;name&gt;
        /// text first, then a built-in table matched after upper-casing, and finally returns the
        /// name unchanged. A null name yields an empty string, which translateTaskAction turns back
        /// into the original action.
        /// </summary>
        private string getActionTitle(string actionName)
        {
            if (actionName == null)
                return string.Empty;
            else
            {
                // The instance getText returns the prefixed key when no language manager is set.
                // That result is non-empty and is returned as is, so the table below is reached
                // only when a manager exists and yields an empty text.
                string a = this.getText("ActionTitle." + actionName);
                if (!string.IsNullOrEmpty(a))
                    return a;
                else
                {
                    // All case labels are upper case, so localImportAction and LOCALIMPORTACTION
                    // hit the same entry. Names not listed fall out of the switch.
                    switch (actionName.ToUpper())
                    {
                        case "UPLOADTOSERVERFROMDB":
                            return "Export a odeslání dat (Manager -> server)";
                        case "DOWNLOADFROMSERVERTODB":
                            return "Stažení dat (server -> Manager)";
                        case "UPLOADDATAACTION":
                            return "Odeslání dat na server";
                        case "DATATRANSFORMATION":
                            return "Transformace dat";
                        case "IMPORTFROMESTOINSHOP":
                            return "Import dat z ES do Manageru";
                        case "ONLYIMPORT":
                            return "Import dat z ES do Manageru";
                        case "DATACHECKACTION":
                            return "Kontrola dat";
                        case "LOCALEXPORTACTION":
                            return "Export dat z Manageru do souboru";
                        case "REMOTEEXPORTACTION":
                            return "Export dat na serveru";
                        case "DBFILEEXPORTACTION":
                            return "Export souborů z databáze (obrázky)";
                        case "EXPORTPICTURESFROMDB":
                            return "Export obrázků z DB";
                        case "DATAPACKING":
                            return "Komprese dat";
                        case "UPLOADDATA":
                            return "Upload dat na server";
                        case "REMOTEMAKEDIRECTORY":
                            return "Vytvoření adresáře na serveru";
                        case "CSVTRANSFORM":
                            return "Převod z CSV souboru";
                        case "UPLOADDBFILESACTION":
                            return "Import souborů do DB";
                        case "UPLOADFILESTODB":
                            return "Nahrát obrázky do serverové DB";
                        case "DELETEUNREFERENCEDFILES":
                            return "Smazat nadbytečné soubory (obrázky)";
                        case "FINISHDOWNLOADACTION":
                            return "Dokončovací operace";
                        case "LOGIN":
                            return "Přihlášení k datové výměně";
                        case "UNPACKING":
                            return "Rozbalení dat";
                        case "DOWNLOADDATAACTION":
                            return "Stažení dat ze serveru";
                        case "LOCALIMPORTACTION":
                            return "Import dat do DB";
                        case "REMOTEIMPORTACTION":
                            return "Import dat na serveru";
                        case "REMOTEUNPACKING":
                            return "Rozbalování dat na serveru";
                        case "XSLTRANSFORMACTION":
                            return "Transformace podle šablony";
                        case "SENDMAILABOUTORDERSTATECHANGE":
                            return "Odeslání emailů o změně stavu objednávek";
                        case "REMOTEPREGENERATEACTION":
                            return "Dokončení";
                        case "GENERATEFRIENDLYURL":
                            return "Vytvoření přátelských odkazů";
                        case "CLEARCACHE":
                            return "Smazání keše";
                        case "STORESTATE":
                            return "Stav skladu";
                        case "CATALOGUE":
                            return "Katalog";
                        case "PRODUCT":
                            return "Zboží";
                        case "PRODUCTTEXTS":
                            return "Texty zboží";
                        case "PRICES":
                            return "Ceny";
                        case "INLEVELS":
                            return "Zařazení do kategorií";
                        case "PROPERTY":
                            return "Vlastnosti";
                        case "PROPERTYTEXTVALUE":
                            return "Hodnoty vlastností";
                        case "PRODUCTPROPERTYREFINEMENT":
                            return "Přiřazení vlastností ke zboží";
                        case "ORDER":
                            return "Objednávky";
                        case "ORDEREDPRODUCT":
                            return "Objednané zboží";
                        case "CUSTOMER":
                            return "Zákazníci";
                        case "LANGUAGE":
                            return "Jazyky";
                        case "PRICELIST":
                            return "Ceníky";
                        case "LEVEL":
                            return "Kategorie";

                    }
                    // Unknown action names are shown as they are.
                    return actionName;
                }
            }
        }

        /// <summary>
        /// Builds the one-line description of a scheduled task, chosen by TaskIdent. Report tasks
        /// combine a period text from Num1 with the objects named in Str1. Connector tasks derive a
        /// text key from the ESTaskData flags, and a few idents have fixed texts. Any other ident,
        /// such as RefreshOrders, UpdateCatalogue, UniversalXMLExchange or
        /// GenerateAvailabilityFeed, falls through and is returned as is. A null languageManager
        /// makes every lookup return its default.
        /// </summary>
        public static string getTaskDescription(TaskBase task, LanguageManager languageManager)
        {
            // Built for every ident, though only the connector branches read its flags.
            ESTaskData esTask = new ESTaskData(task);
            // Ident comparisons here are exact and case-sensitive, unlike ShowTaskRunResult and
            // TaskIsPrepared, which lower-case the ident first.
            if (task.TaskIdent == "Test")
            {
                return "Testovací úloha";
            }
            else
                if (task.TaskIdent == "ESReport")
                {
                    string descr = string.Empty;
                    // Num1 holds the report period as a PeriodEnum value. Any value other than
                    // Day, Week or Month gets the generic regular-report text.
                    switch ((ESReportTaskSetting.PeriodEnum)task.Num1)
                    {
                        case ESReportTaskSetting.PeriodEnum.Day:
                            descr = getText(languageManager, "DailyReport", "Denní report");
                            break;
                        case ESReportTaskSetting.PeriodEnum.Week:
                            descr = getText(languageManager, "WeeklyReport", "Týdenní report");
                            break;
                        case ESReportTaskSetting.PeriodEnum.Month:
                            descr = getText(languageManager, "MonthlyReport", "Měsíční report");
                            break;
                        default:
                            descr = getText(languageManager, "RegularReport", "Pravidelný report");
                            break;
                    }
                    // Str1 is scanned case-insensitively by substring. Any non-empty value starts
                    // with the generic refresh text; a catalog match replaces it, and order and
                    // customer matches append their texts after the localized and-word. For Str1
                    // "CatalogOrders" the result is the catalog text, a space, the and-text and
                    // then the orders text.
                    string objects = string.Empty;
                    if (!string.IsNullOrEmpty(task.Str1))
                        objects = getText(languageManager, "AgendRefresh", "aktualizace");
                    if ((task.Str1 ?? string.Empty).ToLower().Contains("catalog")) 
                    {
                        objects = getText(languageManager, "CatalogRefresh", "katalogu");
                    }
                    if ((task.Str1 ?? string.Empty).ToLower().Contains("order"))
                    {
                        if (!string.IsNullOrEmpty(objects))
                            objects = objects + " " + getText(languageManager, "and", "a");
                        objects += getText(languageManager, "OrdersRefresh", "objednávek");
                    }
                    if ((task.Str1 ?? string.Empty).ToLower().Contains("customer"))
                    {
                        if (!string.IsNullOrEmpty(objects))
                            objects = objects + " " + getText(languageManager, "and", "a");
                        objects += getText(languageManager, "CustomersRefresh", "zákazníků");
                    }
                    // The leading space separates the object list from the period text when both
                    // are joined in the return.
                    if (!string.IsNullOrEmpty(objects))
                        objects = " " + objects;
                    // Here Str1 is compared by exact value, so a prefix is added only when it
                    // holds one of these task idents. None of those idents contains catalog, order
                    // or customer, so in that case the object list is just the generic refresh
                    // text.
                    switch (task.Str1)
                    {
                        case "MoneyS5Exchange":
                            descr = "Money S5:" + descr;
                            break;
                        case "MoneySxExchange":
                            descr = "Money Sx (S4/S5):" + descr;
                            break;
                        case "MoneyExchange":
                            descr = "Money S3:" + descr;
                            break;
                        case "PohodaExchange":
                            descr = "Pohoda:" + descr;
                            break;
                    }
                    return descr + objects;
                }
                else if (task.TaskIdent == "ClearExchangeData")
                {
                    return "Smazání dat z logovacích složek";
                }
                else if (task.TaskIdent == "SortExchangeData")
                {
                    return "Přesun přenosových dat plánovaných úloh";
                }
                else 
                if (task.TaskIdent == "MoneyS5Exchange")
                {
                    // The two idents routed to the shared helper differ only in key prefix and
                    // default name.
                    return getMoneySxS5TaskDescription(languageManager, esTask, "MS5", "Money S5");
                }
                else
                if (task.TaskIdent == "MoneySxExchange")
                {
                    return getMoneySxS5TaskDescription(languageManager, esTask, "MSX", "Money Sx (S4/S5)");
                }
                else
                    if (task.TaskIdent == "MoneyExchange")
                    {
                        // Catalog is checked before Store, so a task with both flags gets the
                        // catalog text. ModeIsAll picks the All or the Change key.
                        if (esTask.Catalog)
                        {
                            if (esTask.ModeIsAll)
                                return getText(languageManager, "Money.ImportCatalogAll", "Money: Import celého katalogu");
                            else
                                return getText(languageManager, "Money.ImportCatalogChange", "Money: Import celého katalogu");
                        }
                        else
                            if (esTask.Store)
                            {
                                return getText(languageManager, "Money.ImportStoreState", "Money: Import stavu skladu");
                            }
                            else
                            {
                                // The key is built from the flags in a fixed order and then ends
                                // in All or Change. With Import and Orders set and ModeIsAll
                                // false, the prefix is followed by ImportOrdersChange. If no
                                // translation exists, the key itself becomes the description.
                                string key = "Money.";
                                if (esTask.Import)
                                    key += "Import";
                                if (esTask.Export)
                                    key += "Export";
                                if (esTask.Orders)
                                    key += "Orders";
                                if (esTask.Customers)
                                    key += "Customers";
                                if (esTask.Catalog)
                                    key += "Catalog";
                                if (esTask.ModeIsAll)
                                    key += "All";
                                else
                                    key += "Change";
                                return getText(languageManager, key, key);
                            }
                    }
                    else
                        if (task.TaskIdent == "PohodaExchange")
                        {
                            // Same scheme as the branch above, with its own key prefix and
                            // defaults.
                            if (esTask.Catalog)
                            {
                                if (esTask.ModeIsAll)
                                    return getText(languageManager, "Pohoda.ImportCatalogAll", "Pohoda: Import celého katalogu z Pohody");
                                else
                                    return getText(languageManager, "Pohoda.ImportCatalogChange", "Pohoda: Import celého katalogu z Pohody");
                            }
                            else
                                if (esTask.Store)
                                {
                                    return getText(languageManager, "Pohoda.ImportStoreState", "Pohoda: Import stavu skladu");
                                }
                                else
                                {
                                    string key = "Pohoda.";
                                    if (esTask.Import)
                                        key += "Import";
                                    if (esTask.Export)
                                        key += "Export";
                                    if (esTask.Orders)
                                        key += "Orders";
                                    if (esTask.Customers)
                                        key += "Customers";
                                    if (esTask.Catalog)
                                        key += "Catalog";
                                    if (esTask.ModeIsAll)
                                        key += "All";
                                    else
                                        key += "Change";
                                    return getText(languageManager, key, key);
                                }
                        } 
                        else
                            if (task.TaskIdent == "ExportOrders")
                                return getText(languageManager, "ExportOrders", "Export objednávek");

            // Fallback for every ident not handled above: the raw ident is the description.
            return task.TaskIdent;
        }

        /// <summary>
        /// Shared by two connector idents. txtKey selects the translation keys and defName builds
        /// the default texts. It follows the same order as the inline branches: Catalog, then
        /// Store, then the flag-built key.
        /// </summary>
        private static string getMoneySxS5TaskDescription(LanguageManager languageManager, ESTaskData esTask, string txtKey, string defName)
        {
            if (esTask.Catalog)
            {
                if (esTask.ModeIsAll)
                    return getText(languageManager, txtKey + ".ImportCatalogAll", defName + ": Import celého katalogu");
                else
                    return getText(languageManager, txtKey + ".ImportCatalogChange", defName + ": Import celého katalogu");
            }
            else
                if (esTask.Store)
                {
                    return getText(languageManager, txtKey + ".ImportStoreState", defName + ": Import stavu skladu");
                }
                else
                {
                    // Example: for txtKey MSX with Export and Customers set and ModeIsAll true,
                    // the key is MSX.ExportCustomersAll, returned unchanged when untranslated.
                    string key = txtKey + ".";
                    if (esTask.Import)
                        key += "Import";
                    if (esTask.Export)
                        key += "Export";
                    if (esTask.Orders)
                        key += "Orders";
                    if (esTask.Customers)
                        key += "Customers";
                    if (esTask.Catalog)
                        key += "Catalog";
                    if (esTask.ModeIsAll)
                        key += "All";
                    else
                        key += "Change";
                    return getText(languageManager, key, key);
                }
        }

        /// <summary>
        /// Template list of the task kinds this module offers, each paired with the control type
        /// used to edit it; the Test task has none. getTasks copies these entries rather than
        /// handing them out.
        /// </summary>
        TaskInfo[] myTasks = new TaskInfo[] { new TaskInfo("Test", null),
                                              new TaskInfo("RefreshOrders", typeof(RefreshOrdersTaskEdit)),
                                              new TaskInfo("ExportOrders", typeof(ExportOrdersTaskEdit)),
                                              new TaskInfo("UpdateCatalogue",typeof(UpdateCatalogueTaskEdit)),
                                              new TaskInfo("MoneyS5Exchange",typeof(MoneyS5TaskEdit)),
                                              new TaskInfo("MoneyExchange",typeof(BaseESTaskEdit)),
                                              new TaskInfo("PohodaExchange",typeof(BaseESTaskEdit)),
                                              new TaskInfo("MoneySxExchange",typeof(MoneySxTaskEdit)),
                                              new TaskInfo("UniversalXMLExchange",typeof(BaseESTaskEdit)),
                                              new TaskInfo("ClearExchangeData",typeof(ClearExchangeDataTaskEdit)),
                                              new TaskInfo("ESReport",typeof(ESReportTaskEdit)),
                                              new TaskInfo("GenerateAvailabilityFeed",typeof(GenerateAvailabilityFeedTaskEdit)),
                                              new TaskInfo("SortExchangeData",typeof(SortExchangeDataTaskEdit))
        };

        /// <summary>
        /// Returns fresh TaskInfo copies with localized label and description, so the shared
        /// templates are never changed. First it switches the language manager to LangCode when no
        /// language is selected, or when a non-empty code differs from the selected one. An empty
        /// LangCode leaves an existing selection alone.
        /// </summary>
        public List<TaskInfo> getTasks(string LangCode)
        {
            if (Infrastructure != null && Infrastructure.LanguageManager != null)
            {
                if(Infrastructure.LanguageManager.SelectedLanguage == null
                    || (!String.IsNullOrEmpty(LangCode) && Infrastructure.LanguageManager.SelectedLanguage.LanguageCode != LangCode))
                    Infrastructure.LanguageManager.SelectLanguage(LangCode);
            }

            List<TaskInfo> ret = new List<TaskInfo>();

            foreach (TaskInfo ti in myTasks)
            {
                TaskInfo nti = new TaskInfo(ti.TaskIdent);
                // With a manager present, a missing translation gives an empty label, and the
                // ident then serves as the label. Without a manager, getText returns the key, so
                // the label is the ident followed by .name.
                nti.Label = this.getText(ti.TaskIdent + ".name");
                if (String.IsNullOrEmpty(nti.Label))
                    nti.Label = ti.TaskIdent;
                // The description gets no fallback and may stay empty.
                nti.Description = this.getText(ti.TaskIdent + ".description");
                // Marks the five idents that have data-connector handling in ShowTaskRunResult and
                // TaskIsPrepared.
                if (ti.TaskIdent == "MoneyExchange" || ti.TaskIdent == "PohodaExchange" || ti.TaskIdent == "MoneyS5Exchange" || ti.TaskIdent == "MoneySxExchange" || ti.TaskIdent == "UniversalXMLExchange")
                    nti.IsESExchangeTask = true;

                // Copied from the template entry; it is null for the Test task.
                nti.EditControlType = ti.EditControlType;

                ret.Add(nti);
            }
            return ret;
        }

        /// <summary>
        /// Only stores the reference. It must be called before the instance members that read
        /// Infrastructure.
        /// </summary>
        public void Init(Quaretix.InShop.Modules.Scheduler.TaskInfrastructure infrastructure)
        {
            Infrastructure = infrastructure;
        }


        /// <summary>
        /// Infrastructure is dereferenced without a check, so calling this before Init throws
        /// NullReferenceException.
        /// </summary>
        public string getTaskDescription(TaskBase task)
        {
            return getTaskDescription(task,Infrastructure.LanguageManager);
        }

        /// <summary>
        /// Translates only by action name; the task argument is not read. A null or untitled action
        /// comes back unchanged through the empty-title fallback.
        /// </summary>
        public string translateTaskAction(TaskBase task, string action)
        {
            string ret = getActionTitle(action);
            if (String.IsNullOrEmpty(ret))
                return action;
            else
                return ret;
        }

        /// <summary>
        /// Gives the same result as the overload above; taskIdent is not read.
        /// </summary>
        public string translateTaskAction(string taskIdent, string action)
        {
            string ret = getActionTitle(action);
            if (String.IsNullOrEmpty(ret))
                return action;
            else
                return ret;
        }

        /// <summary>
        /// Parses a run's log directory name in a dashed day-month-year-hour-minute-second layout,
        /// using the current culture. On failure TryParseExact leaves dt at DateTime.MinValue, so
        /// callers get year 1 and month 1 rather than an exception.
        /// </summary>
        private static DateTime splitLogDirName(string logDirName)
        {
            DateTime dt = DateTime.MinValue;
            DateTime.TryParseExact(logDirName, "dd-MM-yyyy-HH-mm-ss", null, System.Globalization.DateTimeStyles.AssumeLocal, out dt);
            return dt;
        }

        /// <summary>
        /// Builds the month subfolder name as a two-digit month, a dash and the year. Month 3
        /// becomes 03 and month 11 stays 11; the MinValue fallback gives 01-1.
        /// </summary>
        private static string getMonthYearDirName(int loadYear, int loadMonth)
        {
            string mn = loadMonth.ToString();
            if (mn.Length == 1)
                mn = "0" + mn;
            string monthYearDirName = mn + "-" + loadYear.ToString();
            return monthYearDirName;
        }

        /// <summary>
        /// Opens the result of one run. For connector tasks ResultContext names the run's log
        /// directory; for the refresh tasks it names a protocol file. Connector tasks open
        /// FormDCExchangeResult modally on the first existing directory, or show a message box with
        /// the current-root path when none exists. The report ident and unknown idents show
        /// nothing, and IDRunTask is not read.
        /// </summary>
        public void ShowTaskRunResult(ScheduledTask task, int IDRunTask, string ResultContext)
        {
            // The ident is lower-cased first, so any casing of a known ident matches.
            if (task.TaskIdent.ToLower() == "moneys5exchange")
            {
                // Four candidates are probed in order: the current log root with the run directory
                // directly below it, then the old root likewise. After those come both roots with
                // the month-year subfolder, derived from the run directory name, in between.
                string cImportDataPath = Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.MoneyS5Connectors.MoneyS5Connector)), ResultContext);
                string cImportDataPathOld = Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.MoneyS5Connectors.MoneyS5Connector)), ResultContext);

                DateTime dateFromLogDirName = splitLogDirName(ResultContext);
                string monthYearDirName = getMonthYearDirName(dateFromLogDirName.Year, dateFromLogDirName.Month);
                string cImportDataPath2 = Path.Combine(Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.MoneyS5Connectors.MoneyS5Connector)), monthYearDirName), ResultContext);
                string cImportDataPath2Old = Path.Combine(Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.MoneyS5Connectors.MoneyS5Connector)), monthYearDirName), ResultContext);



                // cImportDataPath is replaced only when a later candidate exists. When nothing is
                // found it still holds the first path, and the error message reports that path.
                if (!Directory.Exists(cImportDataPath))
                {
                    if (Directory.Exists(cImportDataPathOld)) cImportDataPath = cImportDataPathOld;
                }
                if (!Directory.Exists(cImportDataPath))
                {
                    if (Directory.Exists(cImportDataPath2)) cImportDataPath = cImportDataPath2; else if (Directory.Exists(cImportDataPath2Old)) cImportDataPath = cImportDataPath2Old;
                }

                if (Directory.Exists(cImportDataPath))
                {
                    // ShowDialog blocks until the user closes the result window.
                    FormDCExchangeResult f = new FormDCExchangeResult(this.Infrastructure.LanguageManager);
                    f.ProtocolPath = cImportDataPath;
                    f.ShowDialog();
                }
                else
                {
                    // Translations of this key are passed to String.Format with a single argument,
                    // so they may use only the {0} placeholder.
                    string message = String.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, logovací složka \"{0}\" nebyla nalezena!"), cImportDataPath);
                    string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
                    System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            // Same probing as above. The connector type passed to GetRootLogFolder and
            // GetOldRootLogFolder is what selects the log folders.
            if (task.TaskIdent.ToLower() == "moneysxexchange")
            {
                string cImportDataPath = Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.MoneySxConnectors.MoneySxConnector)), ResultContext);
                string cImportDataPathOld = Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.MoneySxConnectors.MoneySxConnector)), ResultContext);

                DateTime dateFromLogDirName = splitLogDirName(ResultContext);
                string monthYearDirName = getMonthYearDirName(dateFromLogDirName.Year, dateFromLogDirName.Month);
                string cImportDataPath2 = Path.Combine(Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.MoneySxConnectors.MoneySxConnector)), monthYearDirName), ResultContext);
                string cImportDataPath2Old = Path.Combine(Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.MoneySxConnectors.MoneySxConnector)), monthYearDirName), ResultContext);



                if (!Directory.Exists(cImportDataPath))
                {
                    if (Directory.Exists(cImportDataPathOld)) cImportDataPath = cImportDataPathOld;
                }
                if (!Directory.Exists(cImportDataPath))
                {                    
                    if (Directory.Exists(cImportDataPath2)) cImportDataPath = cImportDataPath2; else if (Directory.Exists(cImportDataPath2Old)) cImportDataPath = cImportDataPath2Old;
                }

                if (Directory.Exists(cImportDataPath))
                {
                    FormDCExchangeResult f = new FormDCExchangeResult(this.Infrastructure.LanguageManager);
                    f.ProtocolPath = cImportDataPath;
                    f.ShowDialog();
                }
                else
                {
                    string message = String.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, logovací složka \"{0}\" nebyla nalezena!"), cImportDataPath);
                    string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
                    System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            else
                if (task.TaskIdent.ToLower() == "moneyexchange")
                {
                    // Same four-candidate probing, rooted at this connector type's log folders.
                    string cImportDataPath = Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)), ResultContext);
                    string cImportDataPathOld = Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)), ResultContext);

                    DateTime dateFromLogDirName = splitLogDirName(ResultContext);
                    string monthYearDirName = getMonthYearDirName(dateFromLogDirName.Year, dateFromLogDirName.Month);
                    string cImportDataPath2 = Path.Combine(Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)), monthYearDirName), ResultContext);
                    string cImportDataPath2Old = Path.Combine(Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)), monthYearDirName), ResultContext);



                    if (!Directory.Exists(cImportDataPath))
                    {
                        if (Directory.Exists(cImportDataPathOld)) cImportDataPath = cImportDataPathOld;
                    }
                    if (!Directory.Exists(cImportDataPath))
                    {
                        if (Directory.Exists(cImportDataPath2)) cImportDataPath = cImportDataPath2; else if (Directory.Exists(cImportDataPath2Old)) cImportDataPath = cImportDataPath2Old;

                    }


                    if (Directory.Exists(cImportDataPath))
                    {
                        FormDCExchangeResult f = new FormDCExchangeResult(this.Infrastructure.LanguageManager);
                        f.ProtocolPath = cImportDataPath;
                        f.ShowDialog();
                    }
                    else
                    {
                        string message = String.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, logovací složka \"{0}\" nebyla nalezena!"), cImportDataPath);
                        string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
                        System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }

                } else
                    if (task.TaskIdent.ToLower() == "pohodaexchange")
                    {
                        // Same probing again, for this connector type's log folders.
                        string cImportDataPath = Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)), ResultContext);
                        string cImportDataPathOld = Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)), ResultContext);

                        DateTime dateFromLogDirName = splitLogDirName(ResultContext);
                        string monthYearDirName = getMonthYearDirName(dateFromLogDirName.Year, dateFromLogDirName.Month);
                        string cImportDataPath2 = Path.Combine(Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)), monthYearDirName), ResultContext);
                        string cImportDataPath2Old = Path.Combine(Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)), monthYearDirName), ResultContext);

                        if (!Directory.Exists(cImportDataPath))
                        {
                            if (Directory.Exists(cImportDataPathOld)) cImportDataPath = cImportDataPathOld;
                        }
                        if (!Directory.Exists(cImportDataPath))
                        {
                            if (Directory.Exists(cImportDataPath2)) cImportDataPath = cImportDataPath2; else if (Directory.Exists(cImportDataPath2Old)) cImportDataPath = cImportDataPath2Old;
                        }

                        if (Directory.Exists(cImportDataPath))
                        {
                            FormDCExchangeResult f = new FormDCExchangeResult(this.Infrastructure.LanguageManager);
                            f.ProtocolPath = cImportDataPath;
                            f.ShowDialog();
                        }
                        else
                        {
                            string message = String.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, logovací složka \"{0}\" nebyla nalezena!"), cImportDataPath);
                            string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
                            System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        }

                    }
                    else
                        if (task.TaskIdent.ToLower() == "universalxmlexchange")
                        {
                            // Same probing again; this fifth connector ident completes the set
                            // marked as exchange tasks in getTasks.
                            string cImportDataPath = Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.UniversalXMLConnectors.UniversalXMLConnector)), ResultContext);
                            string cImportDataPathOld = Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.UniversalXMLConnectors.UniversalXMLConnector)), ResultContext);

                            DateTime dateFromLogDirName = splitLogDirName(ResultContext);
                            string monthYearDirName = getMonthYearDirName(dateFromLogDirName.Year, dateFromLogDirName.Month);
                            string cImportDataPath2 = Path.Combine(Path.Combine(DataConnectorDeployer.GetRootLogFolder(typeof(Quaretix.InShop.UniversalXMLConnectors.UniversalXMLConnector)), monthYearDirName), ResultContext);
                            string cImportDataPath2Old = Path.Combine(Path.Combine(DataConnectorDeployer.GetOldRootLogFolder(typeof(Quaretix.InShop.UniversalXMLConnectors.UniversalXMLConnector)), monthYearDirName), ResultContext);

                            if (!Directory.Exists(cImportDataPath))
                            {
                                if (Directory.Exists(cImportDataPathOld)) cImportDataPath = cImportDataPathOld;
                            }
                            if (!Directory.Exists(cImportDataPath))
                            {
                                if (Directory.Exists(cImportDataPath2)) cImportDataPath = cImportDataPath2; else if (Directory.Exists(cImportDataPath2Old)) cImportDataPath = cImportDataPath2Old;
                            }

                            if (Directory.Exists(cImportDataPath))
                            {
                                FormDCExchangeResult f = new FormDCExchangeResult(this.Infrastructure.LanguageManager);
                                f.ProtocolPath = cImportDataPath;
                                f.ShowDialog();
                            }
                            else
                            {
                                string message = String.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, logovací složka \"{0}\" nebyla nalezena!"), cImportDataPath);
                                string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
                                System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            }
                        }
                        else
                            if ((task.TaskIdent.ToLower() == "refreshorders")
                                || (task.TaskIdent.ToLower() == "updatecatalogue"))
                            {
                                // Refresh tasks keep a single protocol file under a fixed
                                // subfolder of the user's Personal folder. ResultContext is the
                                // file name relative to it, so it is checked with File.Exists
                                // instead of Directory.Exists.
                                string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"InShop4\Datové výměny");
                                string cProtocolPath = Path.Combine(logPath, ResultContext);

                                if (File.Exists(cProtocolPath))
                                {
                                    ProtocolForm protocolForm = new ProtocolForm(this.Infrastructure.LanguageManager);
                                    protocolForm.ProtocolFile = cProtocolPath;
                                    protocolForm.ShowDialog();
                                }
                                else
                                {
                                    // This reuses the msgLogDirectoryNotFound key with a different
                                    // default, so a translation of that key replaces this text
                                    // too.
                                    string message = String.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, protokol datové výměny \"{0}\" nebyl nalezen!"), cProtocolPath);
                                    string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
                                    System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                }
                            }
                            else
                            {
                                // The report ident is recognised here but has no result view, so
                                // nothing is shown.
                                if (task.TaskIdent.ToLower() == "esreport")
                                {

                                }
                            }
        }

        /// <summary>
        /// Reports whether a connector-backed task can reach its data source. It builds the
        /// connector manager for the ident, scoped to the designer's warehouse index passed as a
        /// string, and returns IsConnected. Idents without a connector count as prepared and return
        /// true. Any exception inside the try, including a null taskIdent failing at ToLower,
        /// yields false.
        /// </summary>
        public bool TaskIsPrepared(string taskIdent)
        {
            // Created before the try, so exceptions from createDesignerInfrastructure reach the
            // caller instead of turning into false.
            DesignerInfrastructure designerInfrastructure = this.Infrastructure.createDesignerInfrastructure();
            try
            {
                DataConnectorManager dcm = null;
                switch (taskIdent.ToLower())
                {
                    case "moneys5exchange":
                        dcm = new MoneyS5ConnectorManager(designerInfrastructure, designerInfrastructure.WarehouseIndex.ToString());
                        break;
                    case "moneysxexchange":
                        dcm = new MoneySxConnectorManager(designerInfrastructure, designerInfrastructure.WarehouseIndex.ToString());
                        break;
                    case "moneyexchange":
                        dcm = new MoneyConnectorManager(designerInfrastructure, designerInfrastructure.WarehouseIndex.ToString());
                        break;
                    case "pohodaexchange":
                        dcm = new PohodaConnectorManager(designerInfrastructure, designerInfrastructure.WarehouseIndex.ToString());
                        break;
                    case "universalxmlexchange":
                        dcm = new UniversalXMLConnectorManager(designerInfrastructure, designerInfrastructure.WarehouseIndex.ToString());
                        break;
                }
                // dcm stays null for idents not listed in the switch, which makes them report
                // true.
                if (dcm != null)
                    return dcm.IsConnected();
                else
                    return true;
            }
            catch (Exception)
            {
                return false;
            }            
        }

    }
}
