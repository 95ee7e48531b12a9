/*
 * Provides the extension object that XSLT import and export stylesheets call into. It reads
 * connector preferences from Configuration and translates identifiers between InShop and an
 * external system through a relation database. It maps payment, country, currency, price-list and
 * other codes in both directions and adds string, name, address, file and database helpers.
 * Several groups keep per-instance state that stylesheets build up across calls, such as caches,
 * log deduplication tables, a parsed name, local variables, lookup tables and running values. Most
 * of these groups need an initialising or loading call before their readers return more than
 * defaults.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.Web;

using GotDotNet.XPath;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.SharedUtils;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Rozešíření XSLT stylesheetu Import a Export.
    /// </summary>
    public class DataConnectorXslExtension : BaseXslExtension
    {
        /// <summary>
        /// Leaves RelationDatabase null, so members that dereference it (translations, existence
        /// checks, transfer records) raise NullReferenceException, while the table-listing methods
        /// silently do nothing because their type test fails on null.
        /// </summary>
        public DataConnectorXslExtension(Configuration configuration)
            : this(configuration, null)
        {
        }

        /// <summary>
        /// Both dependencies are fixed for the lifetime of the instance, since the property setters
        /// are private and nothing below reassigns them.
        /// </summary>
        public DataConnectorXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
        {
            Configuration = configuration;
            RelationDatabase = relationDatabase;
        }

        /// <summary>
        /// Source of every preference, folder location and code mapping read below; members
        /// dereference it without a null check.
        /// </summary>
        protected Configuration Configuration { get; private set; }

        /// <summary>
        /// Store of InShopID and ExternalID pairs per named relation table, used by the
        /// translation, existence and transfer-record methods; null when the one-argument
        /// constructor was used.
        /// </summary>
        protected IRelationDatabase RelationDatabase { get; private set; }

        #region IXslExtensionContext Members

        /// <summary>
        /// Current import or export mode; GetMode, IsXmlModeValueAll, ImportWithFiles and the three
        /// mode-to-attribute mappers all read it, so it must be set before a stylesheet calls them.
        /// </summary>
        public Mode Mode { get; set; }

        /// <summary>
        /// Optional downloader; while it is null, downloadFileFromUrl and ServerDownloadFileFromUrl
        /// return an empty string without attempting any download.
        /// </summary>
        public FileDownloader FileDownloader { get; set; }

        #endregion

        /// <summary>
        /// Creates the transfer table named by the route's default relation table and passes
        /// through the boolean result of Transform.CreateTransferTable.
        /// </summary>
        public bool CreateTransferTable()
        {
            // Fails early with DataTransformException when the route names no default table,
            // instead of handing Transform an empty name.
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return Transform.CreateTransferTable(Route.DefaultRelationTable);
        }

        /// <summary>
        /// Skips the route check and hands the given table name straight to Transform, for
        /// stylesheets that work with several tables.
        /// </summary>
        public bool CreateTransferTable(string table)
        {
            return Transform.CreateTransferTable(table);
        }

        /// <summary>
        /// Convenience overload that records an empty message and the Undefine state name, which
        /// the five-argument overload parses back into States.
        /// </summary>
        public TransferMode CreateTransferRecord(string inShopID, string extrenalID, string name)
        {
            return CreateTransferRecord(inShopID, extrenalID, name, string.Empty, States.Undefine.ToString());
        }

        /// <summary>
        /// Chooses Insert or Update from the relation record of inShopID in the route's default
        /// table, writes the transfer record through Transform and returns the chosen mode so the
        /// stylesheet can branch on it.
        /// </summary>
        public TransferMode CreateTransferRecord(string inShopID, string extrenalID, string name, string message, string transferState)
        {
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            // The lookup is by InShop ID only; the external ID passed in plays no part in choosing
            // the mode.
            Record record = RelationDatabase.GetRecordByInShopID(inShopID, Route.DefaultRelationTable);

            // A record that is missing, or present but never stamped with an Updated time, counts
            // as new and yields Insert; only a record with Updated set yields Update.
            TransferMode transferMode = (record == null || !record.Updated.HasValue) ? TransferMode.Insert : TransferMode.Update;

            // transferState is parsed case-insensitively, so "undefine" works as well as
            // "Undefine", but a name not in States makes Enum.Parse throw ArgumentException before
            // anything is written.
            Transform.CreateTransferRecord(inShopID, extrenalID, name, Route.DefaultRelationTable, message, (States)Enum.Parse(typeof(States), transferState, true), transferMode);

            return transferMode;
        }

        /// <summary>
        /// Asks the configured transfer rules whether a given property of an object may be
        /// transferred in the given mode.
        /// </summary>
        public bool IsPropertyTransferEnable(string objectId, string propertyId, string transferMode)
        {
            // Unlike transferState above, this parse is case-sensitive: "insert" throws
            // ArgumentException where "Insert" succeeds.
            TransferMode tm = (TransferMode)Enum.Parse(typeof(TransferMode), transferMode);
            return Configuration.TransferRulesSetting.IsPropertyTransferEnable(objectId, propertyId, tm);
        }

        /// <summary>
        /// Writes to the transform log as a warning; EnsureMaxLength and the CSV, XML and extra-pay
        /// loaders report their problems through this method.
        /// </summary>
        public void LogWarningMessage(string message)
        {
            LogManager.TransformMessage(MessageType.Warning, message);
        }

        public void LogInfoMessage(string message)
        {
            LogManager.TransformMessage(MessageType.Info, message);
        }

        /// <summary>
        /// Přečte a vrátí hodnotu daného předvolby.
        /// </summary>
        public virtual string GetPreferenceValue(string preferenceName)
        {
            // A missing preference yields an empty string, so a stylesheet cannot tell a missing
            // preference from one stored with an empty value.
            Preference preference = Configuration.PreferenceWraper.GetSavePreference(preferenceName);

            if (preference != null)
                return preference.Value;

            return string.Empty;
        }

        /// <summary>
        /// Vyhodnotí pásivní-aktivní rod na základě souvislosti <paramref name="testExpression"/>.
        /// (Lze takto získat rod u Pohlaví = Žena nebo Muž - Marie Nováková, Jan Novák). 
        /// </summary>
        public virtual string GetSex(string testExpression, string femaleResult, string maleResult)
        {
            // Only the ending is checked, with and without the accent, and the check is
            // case-sensitive: a value ending in "OVÁ" or with a trailing space falls through to
            // maleResult, and a null testExpression throws NullReferenceException.
            return (testExpression.EndsWith("ová") || testExpression.EndsWith("ova")) ? femaleResult : maleResult;
        }

        /// <summary>
        /// Vrací true pokud je zadáno zpracování v časovém intervalu.
        /// </summary>
        public virtual bool UseAccountingYear()
        {
            // Gates both order date filters below; while this is false the From and To bounds are
            // not consulted at all.
            return Configuration.PreferenceWraper.UseAccountingYear;
        }

        /// <summary>
        /// Vrací začátek intervalu pokud je zadáno zpracování v časovém intervalu.
        /// </summary>
        public DateTime GetAccountingYearFrom()
        {
            return Configuration.PreferenceWraper.AccountingYearFrom;
        }

        /// <summary>
        /// Vrací konec ignorovaní.
        /// </summary>
        public DateTime GetIgnoreOrdersTo()
        {
            // Read by IsOrderValidByDateCreated, which applies this lower bound whether or not the
            // accounting year is in use.
            return Configuration.PreferenceWraper.OrderDateTimeIgnoreTo;
        }

        /// <summary>
        /// Vrací konec intervalu pokud je zadáno zpracování v časovém intervalu.
        /// </summary>
        public DateTime GetAccountingYearTo()
        {
            return Configuration.PreferenceWraper.AccountingYearTo;
        }

        /// <summary>
        /// Vrací true pokud je <paramref name="datetime"/> v zadaném intervalu účetního období.
        /// </summary>
        public virtual bool IsOrderValidByAccountingYear(string datetime)
        {
            // The range test is inclusive at both ends; when the accounting year is off, any
            // string is accepted without even being parsed.
            if (UseAccountingYear())
            {
                // DateTime.Parse follows the current culture and throws FormatException on text it
                // cannot read, which aborts the calling transform.
                DateTime dt = DateTime.Parse(datetime);
                //Kontrola zda je datum v zadaném rozmezí
                return dt >= GetAccountingYearFrom() && dt <= GetAccountingYearTo();
            }
            return true;
        }

        /// <summary>
        /// Combines two filters: the optional accounting-year window and the always-applied
        /// ignore-to date. Example: with the window off and ignore-to at 1 March, an order created
        /// on 28 February is rejected and one created on 1 March is accepted; with the window on
        /// and set to the current calendar year, an order from last year fails the first test and
        /// the second is never evaluated.
        /// </summary>
        public virtual bool IsOrderValidByDateCreated(string dateCreated)
        {
            // Parsed unconditionally, so a malformed date throws even when neither filter would
            // reject the order.
            DateTime dtCreated = DateTime.Parse(dateCreated);

            bool valid = true;
            // one directional filter -> Order filter from
            if (UseAccountingYear())
            {
                valid = dtCreated >= GetAccountingYearFrom() && dtCreated <= GetAccountingYearTo();
            }

            // and filter
            DateTime dtIgnoreTo = GetIgnoreOrdersTo();
            // The second test runs only after the first has passed, making the result the logical
            // AND of both.
            if (valid)
            {
                // main test to date from which to export
                valid = dtCreated >= dtIgnoreTo;
            }

            return valid;
        }

        /// <summary>
        /// Returns false when the ID is listed in IgnoreCustomers. The list is split on ';' without
        /// trimming and matched exactly and case-sensitively, so with the list "10; 20" the ID "20"
        /// is allowed because the stored entry is " 20".
        /// </summary>
        public bool IsAllowCustomer(string inShopCustomerID)
        {
            return !(new List<string>(Configuration.PreferenceWraper.IgnoreCustomers.Split(new char[] { ';' }))).Contains(inShopCustomerID);
        }

        /// <summary>
        /// Same rule as IsAllowCustomer but reads the separate IgnoreOrderCustomers list, so orders
        /// can be filtered by customer independently of customer export.
        /// </summary>
        public bool IsAllowOrderCustomer(string inShopCustomerID)
        {
            return !(new List<string>(Configuration.PreferenceWraper.IgnoreOrderCustomers.Split(new char[] { ';' }))).Contains(inShopCustomerID);
        }

        /// <summary>
        /// Vrací nadřazenou kategorii zboží pro import katalogu
        /// </summary>
        public string GetNewLevelParentLevel()
        {
            // Throws DataTransformException instead of returning an empty value, so a catalogue
            // import stops when this preference is not set.
            if (string.IsNullOrEmpty(Configuration.PreferenceWraper.NewLevelParentLevel))
                throw new DataTransformException("Není nastavena kategorie zboží pro import katalogu!");

            return Configuration.PreferenceWraper.NewLevelParentLevel;
        }
        /// <summary>
        /// Vrací nadřazenou kategorii zboží pro import katalogu
        /// </summary>
        public int GetNewLevelParentLevelType()
        {
            return Configuration.PreferenceWraper.NewLevelParentLevelType;
        }

        /// <summary>
        /// Vrací domácí měnu zdrojového systému - externí
        /// </summary>
        public string GetExternalHomeCurrency()
        {
            return Configuration.PreferenceWraper.ExternalHomeCurrency;
        }

        /// <summary>
        /// Vrací true, pokud se má použít UsePriceWithVat
        /// </summary>
        public bool GetUsePriceWithVat()
        {
            return Configuration.PreferenceWraper.UsePriceWithVat;
        }

        /// <summary>
        /// Vrací true, pokud se mají použít UseChargesWithVat
        /// </summary>
        public bool GetUseChargesWithVat()
        {
            return Configuration.PreferenceWraper.UseChargesWithVat;
        }

        /// <summary>
        /// Vrací true, pokud se mají exportovat jen neexportované objednávky
        /// </summary>
        public bool GetWithoutAlreadyExportedOrders()
        {
            // Inverts the preference: true means already exported orders are not wanted.
            return !Configuration.PreferenceWraper.WithAlreadyExportedOrders;
        }

        /// <summary>
        /// Vrací true, pokud se mají vynechat objednávky bez adresy
        /// </summary>
        public bool GetOmitOrdersWithoutAddress()
        {
            // Also inverted: true means orders without an address are to be left out.
            return !Configuration.PreferenceWraper.WithOrdersWithoutAddress;
        }

        /// <summary>
        /// Vrací true, pokud se mají sady považovat za zboží
        /// </summary>
        public bool GetItemsInSetAsItemsInOrder()
        {
            return Configuration.PreferenceWraper.ItemsInSetAsItemsInOrder;
        }

        /// <summary>
        /// Vrací true, pokud se mají sady považovat za zboží
        /// </summary>
        public bool GetItemsInSetAsItemsInOrderOnly()
        {
            return Configuration.PreferenceWraper.ItemsInSetAsItemsInOrderOnly;
        }

        /// <summary>
        /// Vrací true, pokud se mají vynechat objednávky bez zboží
        /// </summary>
        public bool GetOmitOrdersWithoutItems()
        {
            // Inverted as well: true means orders with no items are to be skipped.
            return !Configuration.PreferenceWraper.WithOrdersWithoutItems;
        }

        public string BackupExportSourceFile(string file)
        {
            // Builds the full path in the export source-data folder; the path is returned whether
            // or not the file exists, so callers can use it to create the file.
            string fullName = Path.Combine(Configuration.Channels.Export.Locations.SourceDataLocation, file);

            if (File.Exists(fullName))
            {
                // Only an existing file is copied into the source-files backup, keeping the
                // previous contents before the stylesheet overwrites them.
                LogManager.BackupFile(BackupFolder.SourceFiles, fullName);
            }

            return fullName;
        }

        /// <summary>
        /// Same behaviour as BackupExportSourceFile, rooted in the import source-data folder.
        /// </summary>
        public string BackupImportSourceFile(string file)
        {
            string fullName = Path.Combine(Configuration.Channels.Import.Locations.SourceDataLocation, file);

            if (File.Exists(fullName))
            {
                LogManager.BackupFile(BackupFolder.SourceFiles, fullName);
            }

            return fullName;
        }

        /// <summary>
        /// Resolves a file name against the import source-data folder. Any exception, such as
        /// Path.Combine rejecting illegal path characters, is written to the console and then
        /// either rethrown or turned into an empty string depending on throwException.
        /// </summary>
        public string GetFullImportFilePath(string file, bool existTest, bool throwException)
        {
            try
            {
                string fullName = Path.Combine(Configuration.Channels.Import.Locations.SourceDataLocation, file);
                // With existTest the path is returned only for an existing file and an empty
                // string otherwise; without it, the path is returned unchecked.
                if (existTest)
                {
                    if (File.Exists(fullName))
                    {
                        return fullName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return fullName;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // A bare throw keeps the original stack trace for the caller.
                if (throwException)
                    throw;
            }
            return string.Empty;
        }

        public string ReadOutputFileToString(string fileName)
        {
            // Reads from the export target-data folder, where previously generated output files
            // are written.
            string fullName = Path.Combine(Configuration.Channels.Export.Locations.TargetDataLocation, fileName);

            // A missing file yields an empty string rather than an exception, so the stylesheet
            // can treat absence as no content.
            if (File.Exists(fullName))
            {
                string content = File.ReadAllText(fullName);
                return content;
            }
            return string.Empty;
        }

        /// <summary>
        /// Decides whether an order currency differs from the reference currency; an empty
        /// reference means there is nothing to compare with and yields false.
        /// </summary>
        public bool IsOrderInForeignCurrency(string rootCurrency, string currency)
        {
            if (string.IsNullOrEmpty(rootCurrency))
                return false;

            // The comparison ignores case, so "czk" and "CZK" count as the same currency; a null
            // currency with a non-empty reference throws NullReferenceException.
            return rootCurrency.ToLower() != currency.ToLower();
        }

        /// <summary>
        /// Vrací úplnou cestu k náhledovému obrázku zboží.
        /// </summary>
        /// <param name="file">Název souboru.</param>
        public virtual string GetFullThumbPath(string file)
        {
            // Returns the path only when the file exists in the import source-file folder;
            // GetFullPicturePath below behaves identically.
            string fullName = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, file);

            return (File.Exists(fullName)) ? fullName : string.Empty;
        }

        /// <summary>
        /// Vrací úplnou cestu k obrázku zboží.
        /// </summary>
        /// <param name="file">Název souboru.</param>
        public virtual string GetFullPicturePath(string file)
        {
            string fullName = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, file);

            return (File.Exists(fullName)) ? fullName : string.Empty;
        }

        public string GetMode()
        {
            // Returns the enum member name, for example "OnlyChangeWithFiles"; ImportWithFiles
            // relies on the text of these names.
            return this.Mode.ToString();
        }

        /// <summary>
        /// Vrací true pokud ma být YML dokument importován pomocí all.
        /// </summary>
        /// <returns>True pokud má být dokument importován pomocí all.</returns>
        public virtual bool IsXmlModeValueAll()
        {
            // True for the four modes whose names start with All; None, the OnlyChange modes and
            // any other value give false.
            if (this.Mode == Mode.All ||
                this.Mode == Mode.AllWithFiles ||
                this.Mode == Mode.AllMirror ||
                this.Mode == Mode.AllWithFilesMirror)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Vrací hodnotu <c>xml/@mode</c> pro YML dokumenty.
        /// </summary>
        /// <returns>Řetězec reprezentující hodnotu atributu <c>xml/@mode</c>.</returns>
        public virtual string GetModeAsXmlModeValue()
        {
            // Only the two full mirror modes produce "all"; every other listed All or OnlyChange
            // mode produces "change", so a plain All import is still sent as a change document.
            switch (this.Mode)
            {
                case Mode.None:
                    return string.Empty;
                case Mode.All:
                    return "change";
                case Mode.OnlyChange:
                    return "change";
                case Mode.AllWithFiles:
                    return "change";
                case Mode.OnlyChangeWithFiles:
                    return "change";
                case Mode.AllMirror:
                    return "all";
                case Mode.OnlyChangeMirror:
                    return "change";
                case Mode.AllWithFilesMirror:
                    return "all";
                case Mode.OnlyChangeWithFilesMirror:
                    return "change";
                default:
                    // Any mode value not listed above, such as a later enum member, stops the
                    // transform with DataConnectorException rather than producing an empty
                    // attribute.
                    throw new DataConnectorException(string.Format("Mapování pro mód {0} není definováno.", this.Mode));
            }
        }

        /// <summary>
        /// Vrací hodnotu <c>products/@mode</c> pro YML dokumenty.
        /// </summary>
        /// <returns>Řetězec reprezentující hodnotu atributu <c>products/@mode</c>.</returns>
        public virtual string GetProductModeAsXmlModeValue()
        {
            // Ignores the mirror flag: every All mode yields "all" and every OnlyChange mode
            // yields "change". Example: AllWithFiles gives "change" for xml/@mode but "all" for
            // products/@mode.
            switch (this.Mode)
            {
                case Mode.None:
                    return string.Empty;
                case Mode.All:
                    return "all";
                case Mode.OnlyChange:
                    return "change";
                case Mode.AllWithFiles:
                    return "all";
                case Mode.OnlyChangeWithFiles:
                    return "change";
                case Mode.AllMirror:
                    return "all";
                case Mode.OnlyChangeMirror:
                    return "change";
                case Mode.AllWithFilesMirror:
                    return "all";
                case Mode.OnlyChangeWithFilesMirror:
                    return "change";
                default:
                    throw new DataConnectorException(string.Format("Mapování pro mód {0} není definováno.", this.Mode));
            }
        }

        /// <summary>
        /// Vrací hodnotu <c>products/@bind_mode</c> pro YML dokumenty.
        /// </summary>
        /// <returns>Řetězec reprezentující hodnotu atributu <c>products/@bind_mode</c>.</returns>
        public virtual string GetModeAsXmlBindModeValue()
        {
            // Follows the same split as GetModeAsXmlModeValue: only AllMirror and
            // AllWithFilesMirror give "bind_all", and all other listed modes except None give
            // "bind_changes".
            switch (this.Mode)
            {
                case Mode.None:
                    return string.Empty;
                case Mode.All:
                    return "bind_changes";
                case Mode.OnlyChange:
                    return "bind_changes";
                case Mode.AllWithFiles:
                    return "bind_changes";
                case Mode.OnlyChangeWithFiles:
                    return "bind_changes";
                case Mode.AllMirror:
                    return "bind_all";
                case Mode.OnlyChangeMirror:
                    return "bind_changes";
                case Mode.AllWithFilesMirror:
                    return "bind_all";
                case Mode.OnlyChangeWithFilesMirror:
                    return "bind_changes";
                default:
                    throw new DataConnectorException(string.Format("Mapování pro mód {0} není definováno.", this.Mode));
            }
        }

        /// <summary>
        /// Reports whether the text carries the marker "AUKRO:" anywhere, matched case-sensitively;
        /// null or empty text gives false.
        /// </summary>
        public bool IsAukroItem(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            if (text.IndexOf("AUKRO:") == -1)
                return false;

            return true;
        }

        /// <summary>
        /// Guards against null and empty paths before calling File.Exists.
        /// </summary>
        public bool FileExists(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            return File.Exists(path);
        }
        /// <summary>
        /// Přesune soubor na novou pozici
        /// </summary>
        /// <param name="sourcePath">Celá cesta k souboru</param>
        /// <param name="destinationPath">Celá cesta kam se má soubor přesunout</param>
        public bool FileMove(string sourcePath, string destinationPath)
        {
            // Returns true both when the file was moved and when the source did not exist, and
            // false on any exception, for example when FileInfo.MoveTo finds a file already at the
            // destination; callers therefore cannot tell a missing source from a completed move.
            try
            {
                FileInfo finfo = new FileInfo(sourcePath);

                if (finfo.Exists)
                {
                    finfo.MoveTo(destinationPath);
                }

                return true;
            }
            catch
            {
                // Cokoliv se děje tak nic
                return false;
            }
        }

        /// <summary>
        /// Vrací true pokud mají být parametry importovány jako vybírací.
        /// </summary>
        public bool ProductParameterAsSelectable()
        {
            return Configuration.PreferenceWraper.ProductParameterAsSelectable;
        }

        /// <summary>
        /// True when the mode name contains "WithFiles", which covers AllWithFiles,
        /// OnlyChangeWithFiles and their Mirror forms; the Mode property must already be set
        /// because GetMode reads it.
        /// </summary>
        public bool ImportWithFiles()
        {
            return (GetMode().Contains("WithFiles") || GetMode().Contains("WithFilesMirror"));
        }


        /// <summary>
        /// Decides from a service setting and the service amount whether postage, packing or
        /// payment becomes a separate order line. Example with value -50: Always gives true, Never
        /// gives false, OnlyWithValue gives false because only positive amounts count, and
        /// OnlyWithValueAndDiscount gives true because any non-zero amount, including a negative
        /// discount, counts.
        /// </summary>
        private bool GetItemAsOrderItem(ServicesAsOrderItem settingsOrderItem, double value)
        {
            switch (settingsOrderItem)
            {
                case ServicesAsOrderItem.Always:
                    return true;
                case ServicesAsOrderItem.Never:
                    return false;
                case ServicesAsOrderItem.OnlyWithValue:
                    return (value > 0.0);
                case ServicesAsOrderItem.OnlyWithValueAndDiscount:
                    return (value != 0.0);
                default:
                    break;
            }
            // An unrecognised setting falls back to the non-zero rule of OnlyWithValueAndDiscount.
            return (value != 0.0);
        }

        /// <summary>
        /// Vrací true pokud mají dopravy být přidány jako položky
        /// </summary>
        public bool GetPostageAsOrderItem(double value)
        {
            // Postage, packing and payment all go through GetItemAsOrderItem and differ only in
            // which setting they pass.
            return GetItemAsOrderItem(Configuration.PreferenceWraper.PostageAsOrderItem, value);
        }

        /// <summary>
        /// Vrací true pokud mají manipolační poplatky být přidány jako položky
        /// </summary>
        public bool GetPackingAsOrderItem(double value)
        {
            return GetItemAsOrderItem(Configuration.PreferenceWraper.PackingAsOrderItem, value);
        }

        /// <summary>
        /// Vrací true pokud mají platby být přidány jako položky
        /// </summary>
        public bool GetPaymentAsOrderItem(double value)
        {
            return GetItemAsOrderItem(Configuration.PreferenceWraper.PaymentAsOrderItem, value);
        }

        /// <summary>
        /// Vrací text doprav které mají být přidány jako položky.
        /// </summary>
        public string GetPostageAsOrderItemText(string defaultText)
        {
            // The configured text wins whenever it is non-empty, otherwise the stylesheet's
            // defaultText is used; packing and payment below follow the same rule.
            return (string.IsNullOrEmpty(Configuration.PreferenceWraper.PostageAsOrderItemText) ? defaultText : Configuration.PreferenceWraper.PostageAsOrderItemText);
        }

        /// <summary>
        /// Vrací text manipolačních poplatků které mají být přidány jako položky.
        /// </summary>
        public string GetPackingAsOrderItemText(string defaultText)
        {
            return (string.IsNullOrEmpty(Configuration.PreferenceWraper.PackingAsOrderItemText) ? defaultText : Configuration.PreferenceWraper.PackingAsOrderItemText);
        }
        /// <summary>
        /// Vrací text plateb které mají být přidány jako položky.
        /// </summary>
        public string GetPaymentAsOrderItemText(string defaultText)
        {
            return (string.IsNullOrEmpty(Configuration.PreferenceWraper.PaymentAsOrderItemText) ? defaultText : Configuration.PreferenceWraper.PaymentAsOrderItemText);
        }

        /// <summary>
        /// Vrací text sazby daně doprav které je nastaveno v konfiguraci.
        /// </summary>
        public string GetPostageAsOrderItemVatRate()
        {
            // Returned as configured text, without parsing; the stylesheet decides how to use the
            // rate.
            return Configuration.PreferenceWraper.PostageAsOrderItemVatRate;
        }

        /// <summary>
        /// Vrací text sazby daně plateb které je nastaveno v konfiguraci.
        /// </summary>
        public string GetPaymentAsOrderItemVatRate()
        {
            return Configuration.PreferenceWraper.PaymentAsOrderItemVatRate;
        }

        /// <summary>
        /// Vrací text sazby daně manipolačních poplatků které je nastaveno v konfiguraci.
        /// </summary>
        public string GetPackingAsOrderItemVatRate()
        {
            return Configuration.PreferenceWraper.PackingAsOrderItemVatRate;
        }

        public bool IsJoinDifferentStore()
        {
            return Configuration.PreferenceWraper.JoinDifferentStore;
        }

        public bool IsExportCarrierToEs()
        {
            return Configuration.PreferenceWraper.ExportCarrierToEs;
        }

        public bool IsDifferentiateStore()
        {
            return Configuration.PreferenceWraper.DifferentiateStorerooms;
        }

        public bool IsExportVolumeDiscout()
        {
            return Configuration.PreferenceWraper.ExportVolumeDiscount;
        }

        public bool IsExportBonusDiscout()
        {
            return Configuration.PreferenceWraper.ExportBonusDiscount;
        }

        public bool IsUseEuOss()
        {
            return Configuration.PreferenceWraper.UseEuOss;
        }

        public bool ImportProductInNotMapStoreroom()
        {
            return Configuration.PreferenceWraper.ImportProductInNotMapStoreroom;
        }

        #region IXslExtensionFunction Members

        /// <summary>
        /// The one-argument form uses the route's default relation table and requires it to be set.
        /// </summary>
        public string TranslateExternalID(string externalID)
        {
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return TranslateExternalID(externalID, Route.DefaultRelationTable);
        }

        public string TranslateExternalID(string externalID, string relationTable)
        {
            // Passes a null default, so an unknown external ID gets a freshly generated InShop ID.
            return TranslateExternalID(externalID, relationTable, null);
        }

        /// <summary>
        /// Vrací jednoznačné <c>InShopID</c> na základě <see cref="IRelationDatabase"/> databáze.
        /// </summary>
        /// <param name="externalID">Externí jednoznačný identifikátor klíče.</param>
        /// <param name="relationTable">jméno vazební tabulky.</param>
        /// <param name="defaultInShopID">Jednoznačný identifikáror externího klíče.</param>
        /// <returns>Jednoznačný identifikátor klíče pro InShop.</returns>
        public virtual string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            // An empty or null external ID throws EmptyIDException before any database access.
            if (string.IsNullOrEmpty(externalID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, externalID));

            // Looks for an existing pair in the given relation table; the table name is passed
            // through unchecked.
            Record record = RelationDatabase.GetRecordByExternalID(externalID, relationTable);

            // On a miss a new relation row is inserted with the supplied default InShop ID or a
            // new one from CreateInShopID, so translating has the lasting side effect of
            // registering the pair. Example: an unknown external ID "A1" is stored against a new
            // GUID, and the next call for "A1" returns that same GUID.
            if (record == null)
                record = RelationDatabase.Insert((string.IsNullOrEmpty(defaultInShopID) ? CreateInShopID() : defaultInShopID), externalID, relationTable);

            LogManager.TransformMessage(string.Format("Překlad externího ID : '{0}' => '{1}'", externalID, record.InShopID));

            // Trimmed before returning, so padded values from the store compare equal in the
            // stylesheet; the log line above shows the untrimmed value.
            return record.InShopID.Trim();
        }

        /// <summary>
        /// Vrací jednoznačné <c>InShopID</c> na základě <c>eshopExternalID</c> v <see cref="IRelationDatabase"/> databáze.
        /// </summary>
        public virtual string TranslateExternalIDAsNewInshopID(string externalID, string relationTable, string newInShopID)
        {
            // Rebinds an external ID to a caller-chosen InShop ID; both IDs must be non-empty or
            // EmptyIDException is thrown.
            if (string.IsNullOrEmpty(externalID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, externalID));

            if (string.IsNullOrEmpty(newInShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, newInShopID));


            // The delete has to come first; otherwise the lookup inside TranslateExternalID would
            // find the old row and return its InShop ID unchanged instead of inserting the new
            // pair.
            RelationDatabase.DeleteByExternalID(externalID, relationTable);

            return TranslateExternalID(externalID, relationTable, newInShopID);
        }

        public string TranslateInShopID(string inShopID)
        {
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            // Uses the route's default relation table after checking that one is set.
            return TranslateInShopID(inShopID, Route.DefaultRelationTable);
        }

        public string TranslateInShopID(string inShopID, string relationTable)
        {
            // Passes a null default, so an unknown InShop ID gets a freshly generated external ID
            // from CreateNewExternalID.
            return TranslateInShopID(inShopID, relationTable, null);
        }

        /// <summary>
        /// Vrací jednoznačné <c>eshopExternalID</c> na základě <see cref="IRelationDatabase"/> databáze.
        /// </summary>
        /// <param name="inShopID">Externí jednoznačný identifikátor klíče.</param>
        /// <param name="relationTable">jméno vazební tabulky.</param>
        /// <param name="defaultExternalID">defaultní jednoznačný identifikáror vazebního klíče.</param>
        /// <returns>Jednoznačný identifikátor klíče.</returns>
        public virtual string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            if (string.IsNullOrEmpty(inShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, inShopID));

            // Mirror image of TranslateExternalID: looks up by InShop ID and on a miss inserts a
            // row with the supplied or generated external ID, so later calls return the same
            // external ID.
            Record record = RelationDatabase.GetRecordByInShopID(inShopID, relationTable);

            if (record == null)
                record = RelationDatabase.Insert(inShopID, (string.IsNullOrEmpty(defaultExternalID) ? CreateNewExternalID() : defaultExternalID), relationTable);

            LogManager.TransformMessage(string.Format("Překlad InShop ID : '{0}' => '{1}'", inShopID, record.ExternalID));

            // Trimmed for the same reason as the InShop ID in TranslateExternalID.
            return record.ExternalID.Trim();
        }

        /// <summary>
        /// Vrací jednoznačné <c>eshopExternalID</c> na základě <c>externalID</c> v <see cref="IRelationDatabase"/> databáze.
        /// </summary>
        public virtual string TranslateInshopIDAsNewExternalID(string inShopID, string relationTable, string newExternalID)
        {
            if (string.IsNullOrEmpty(inShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, inShopID));

            if (string.IsNullOrEmpty(newExternalID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, newExternalID));

            // Deleting the existing row for the InShop ID before translating forces the insert of
            // the new external ID; reversing the order would return the old one.
            RelationDatabase.DeleteByInShopID(inShopID, relationTable);

            return TranslateInShopID(inShopID, relationTable, newExternalID);
        }

        /// <summary>
        /// Vrací true pokud se jedná o nový záznam.
        /// </summary>
        public bool IsNewRecordByExternalID(string externalID)
        {
            return IsNewRecordByExternalID(externalID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací true pokud se jedná o nový záznam.
        /// </summary>
        public virtual bool IsNewRecordByExternalID(string externalID, string relationTable)
        {
            throw new Exception("Method IsNewRecordByExternalID is not implemented.");
        }

        /// <summary>
        /// Aktualizuje čas posledního transferu.
        /// </summary>
        public void UpdateTimeRecordByExternalID(string externalID)
        {
            UpdateTimeRecordByExternalID(externalID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Aktualizuje čas posledního transferu.
        /// </summary>
        public virtual void UpdateTimeRecordByExternalID(string externalID, string relationTable)
        {
            throw new Exception("Method UpdateTimeRecordByExternalID is not implemented.");
        }

        /// <summary>
        /// Vrací true pokud se jedná o nový záznam.
        /// </summary>
        public bool IsNewRecordByInshopID(string inshopID)
        {
            return IsNewRecordByInshopID(inshopID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací true pokud se jedná o nový záznam.
        /// </summary>
        public virtual bool IsNewRecordByInshopID(string inshopID, string relationTable)
        {
            throw new Exception("Method IsNewRecordByInshopID is not implemented.");
        }

        /// <summary>
        /// Aktualizuje čas posledního transferu.
        /// </summary>
        public void UpdateTimeRecordByInshopID(string inshopID)
        {
            UpdateTimeRecordByInshopID(inshopID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Aktualizuje čas posledního transferu.
        /// </summary>
        public virtual void UpdateTimeRecordByInshopID(string inshopID, string relationTable)
        {
            throw new Exception("Method UpdateTimeRecordByInshopID is not implemented.");
        }

        /// <summary>
        /// Vrací true pokud existuje záznam daného klíče.
        /// </summary>
        public bool ExistsExternalID(string externalID)
        {
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            // Checks the default table here and then delegates to the table-aware overload.
            return ExistsExternalID(externalID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací true pokud existuje záznam daného klíče.
        /// </summary>
        public virtual bool ExistsExternalID(string externalID, string relationTable)
        {
            // Empty IDs throw EmptyIDException, whose message is formatted with the table name;
            // any exception, from the check or the database, is written to the console and
            // rethrown unchanged.
            try
            {
                if (string.IsNullOrEmpty(externalID))
                    throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, relationTable));

                return RelationDatabase.ExistsByExternalID(externalID, relationTable);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Vrací true pokud existuje záznam daného klíče.
        /// </summary>
        public bool ExistsExternalIDForInshopID(string InShopID)
        {
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return ExistsExternalIDForInshopID(InShopID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací true pokud existuje záznam daného klíče.
        /// </summary>
        public virtual bool ExistsExternalIDForInshopID(string InShopID, string relationTable)
        {
            if (string.IsNullOrEmpty(InShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, relationTable));

            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            // True only when a row exists for the InShop ID and its ExternalID is non-empty; a row
            // whose external side is blank counts as absent.
            Record record = RelationDatabase.GetRecordByInShopID(InShopID, relationTable);
            
            if (record != null)
            {
                if (!string.IsNullOrEmpty(record.ExternalID))
                    return true;
            }
            

            return false;
        }

        /// <summary>
        /// Vrací true pokud existuje záznam daného klíče.
        /// </summary>
        public bool ExistsInShopID(string inShopID)
        {
            if (string.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return ExistsInShopID(inShopID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací true pokud existuje záznam daného klíče.
        /// </summary>
        public virtual bool ExistsInShopID(string inShopID, string relationTable)
        {
            // Unlike ExistsExternalIDForInshopID, a row counts as existing here whatever its
            // external side holds.
            if (string.IsNullOrEmpty(inShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, relationTable));

            return RelationDatabase.ExistsByInShopID(inShopID, relationTable);
        }

        /// <summary>
        /// Vyčistí vazební tabulku <paramref name="table"/>
        /// </summary>
        public virtual void ClearRelationTable(string table)
        {
            // Empties the named relation table through the relation database.
            RelationDatabase.ClearTable(table);
        }

        /// <summary>
        /// Vyčistí všechny tabulky vazební jejiž jméno začíná na předponu.
        /// </summary>
        public virtual void ClearRelationTablesWithPrefix(string tablePrefix)
        {
            // Only databases implementing IExtendRelationDatabase can list their tables; with any
            // other implementation, or a null database, the call does nothing.
            if (RelationDatabase is IExtendRelationDatabase)
            {
                IExtendRelationDatabase db = RelationDatabase as IExtendRelationDatabase;

                List<string> tableNames = db.GetTableNames();

                foreach (string tableName in tableNames)
                {
                    // Prefix matching is case-sensitive and uses each name exactly as returned by
                    // the database, without trimming.
                    if (tableName.StartsWith(tablePrefix))
                    {
                        ClearRelationTable(tableName);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Snapshot of trimmed relation table names; it starts empty and is replaced only by
        /// ReducedRelationTableNamesToCache, so cached lookups return false until that has run.
        /// </summary>
        private List<string> _cachedRelationTablenames = new List<string>();

        /// <summary>
        /// Rebuilds the cache from the database in one query so later ExistRelationTableName calls
        /// can avoid a database round trip per check.
        /// </summary>
        public virtual void ReducedRelationTableNamesToCache()
        {
            List<string> tableNames = new List<string>();

            if (RelationDatabase is IExtendRelationDatabase)
            {
                IExtendRelationDatabase db = RelationDatabase as IExtendRelationDatabase;

                List<string> tableNames2 = db.GetTableNames();

                foreach (string tableName in tableNames2)
                {
                    // Names are trimmed so that padded names from the store compare equal to plain
                    // ones in cached lookups.
                    tableNames.Add(tableName.Trim());
                }
            }

            // The whole list is replaced at once; a database that cannot list tables leaves the
            // cache empty rather than unchanged.
            _cachedRelationTablenames = tableNames;
        }

        public virtual bool ExistRelationTableName(string tableName)
        {
        
            // Defaults to querying the database on every call.
            return ExistRelationTableName(tableName,false);
        }
        public virtual bool ExistRelationTableName(string tableName, bool usCachedTableNames)
        {
            // With the cache, the comparison uses the trimmed names captured earlier; without it,
            // each call lists the tables anew and trims them before comparing. Both compare
            // exactly, so "Products" does not match "products".
            if (usCachedTableNames)
            {
                // get names from internal cache
                if (_cachedRelationTablenames != null)
                {
                    foreach(string cachedRelationTableName in _cachedRelationTablenames)
                    {
                        if (cachedRelationTableName == tableName)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // get names from database directly
                if (RelationDatabase is IExtendRelationDatabase)
                {
                    IExtendRelationDatabase db = RelationDatabase as IExtendRelationDatabase;

                    List<string> tableNames = db.GetTableNames();

                    foreach (string tableName2 in tableNames)
                    {
                        if (tableName2.Trim() == tableName)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Vrací záznamy vazební tabulky, které mají vyplněny oba klíče.
        /// </summary>
        public XPathNodeIterator GetRecordsFromTable(string tableName)
        {
            // Builds a records element holding one record element per pair, with InShopID and
            // ExternalID attributes, and returns an iterator over the record elements so the
            // stylesheet receives a node set.
            XmlDocument doc = new XmlDocument();

            doc.AppendChild(doc.CreateElement("records"));

            foreach (Record record in RelationDatabase.GetRecordsFromTable(tableName))
            {
                // Half-filled rows, missing either side, are left out so the stylesheet only sees
                // complete pairs.
                if (string.IsNullOrEmpty(record.InShopID) || string.IsNullOrEmpty(record.ExternalID))
                    continue;

                XmlElement el = doc.CreateElement("record");
                el.SetAttribute("InShopID", record.InShopID);
                el.SetAttribute("ExternalID", record.ExternalID);
                doc.DocumentElement.AppendChild(el);
            }

            XPathNavigator xpn = doc.CreateNavigator();

            // The XPath selects only the record children, so an empty table yields an empty
            // iterator rather than an error.
            return xpn.Select("/records/record");
        }

        /// <summary>
        /// Vrací jednoznačný identifikátor klíče.
        /// </summary>
        public virtual string CreateNewExternalID()
        {
            // The parameterless overloads delegate with the route's default table, so overriding
            // only the table-aware overload changes both.
            return CreateNewExternalID(Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací jednoznačný identifikátor klíče.
        /// </summary>
        public virtual string CreateInShopID()
        {
            return CreateInShopID(Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vrací jednoznačný identifikátor klíče.
        /// </summary>
        public virtual string CreateNewExternalID(string relationTable)
        {
            // Ignores relationTable and returns a new random GUID in its hyphenated 36-character
            // text form; derived classes may override this to produce table-specific IDs.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Vrací jednoznačný identifikátor klíče.
        /// </summary>
        public virtual string CreateInShopID(string relationTable)
        {
            return Guid.NewGuid().ToString();
        }

        #region TranslateCode

        /// <summary>
        /// Separates alternative external codes inside one mapping entry, as in "A||B"; public,
        /// static and writable, so a change affects every instance and every lookup.
        /// </summary>
        public static string MULTIPLE_MAPPING_SEPARATOR = "||";
        /// <summary>
        /// Separates an external code from a suffix, as in "CODE$SUFFIX"; only a split into exactly
        /// two non-empty parts counts as a suffix mapping.
        /// </summary>
        public static string SUFFIX_MAPPING_SEPARATOR = "$";

        /// <summary>
        /// Turns mapping entries into a mappings element with one mapping child per entry, so a
        /// stylesheet can iterate all InShop price lists that one external code maps to.
        /// </summary>
        private XPathNodeIterator GetXmlMappingValues(List<Mapping> mappingValues)
        {
            XmlDocument doc = new XmlDocument();

            doc.AppendChild(doc.CreateElement("mappings"));

            foreach (Mapping mapping in mappingValues)
            {
                XmlElement el = doc.CreateElement("mapping");

                foreach (Parameter parameter in mapping.Parameters)
                {
                    // Each named parameter of the entry becomes an attribute of its mapping
                    // element; nameless parameters are left out.
                    if (!string.IsNullOrEmpty(parameter.Name))
                        el.SetAttribute(parameter.Name, parameter.Value);
                }

                DefaultMapping defaultMapping = mapping as DefaultMapping;
                // The element text is the entry's InShop code, or DefaultInShopCode when the entry
                // is the default mapping.
                el.AppendChild(doc.CreateTextNode(defaultMapping != null ? defaultMapping.DefaultInShopCode : mapping.InShopCode));

                doc.DocumentElement.AppendChild(el);
            }

            XPathNavigator xpn = doc.CreateNavigator();

            return xpn.Select("/mappings/mapping");
        }

        /// <summary>
        /// Matches a mapping code against an external code: exact equality first, then, when suffix
        /// mapping is allowed, the part before '$'. Example: "CZK$2" matches "CZK", while "CZK$"
        /// and "A$B$C" do not, because splitting with RemoveEmptyEntries leaves one and three
        /// parts.
        /// </summary>
        private bool IsExternalCodeMatch(string mappingCode, string externalCode, bool TrySuffixMapping)
        {
            if (mappingCode == externalCode)
                return true;

            if (TrySuffixMapping && mappingCode.IndexOf(SUFFIX_MAPPING_SEPARATOR) != -1)
            {
                string[] suffixCodes = mappingCode.Split(new string[] { SUFFIX_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                if (suffixCodes.Length == 2)
                    return suffixCodes[0] == externalCode;
            }

            return false;
        }

        /// <summary>
        /// Maps an InShop code to the external code of the first entry with that InShop code. The
        /// external code is returned raw, so an entry whose external side is "A||B" is returned
        /// whole.
        /// </summary>
        private string TryTranslateInShopCode(IEnumerable<Mapping> source, string inShopCode)
        {
            Mapping mapping = source.FirstOrDefault(i => i.InShopCode == inShopCode);
            if (mapping != null)
                return mapping.ExternalCode;

            // Falls back to the DefaultExternalCode of the first default entry; null means neither
            // a match nor a non-empty default exists, and callers decide whether to throw.
            DefaultMapping defaultMapping = source.FirstOrDefault(i => i is DefaultMapping) as DefaultMapping;
            if (defaultMapping == null || string.IsNullOrEmpty(defaultMapping.DefaultExternalCode))
                return null;

            return defaultMapping.DefaultExternalCode;
        }

        /// <summary>
        /// Searches in two passes, both in source order, where the first entry found wins. Example
        /// with an entry whose external code is "PPL||DPD$1", externalCode "DPD" and both flags on:
        /// pass one fails because "PPL||DPD" is not "DPD"; pass two splits into "PPL" and "DPD$1",
        /// and "DPD$1" matches by suffix.
        /// </summary>
        private string TryTranslateExternalCode(IEnumerable<Mapping> source, string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // Pass one compares the whole ExternalCode, directly or by suffix.
            Mapping mapping = source.FirstOrDefault(i => IsExternalCodeMatch(i.ExternalCode, externalCode, TrySuffixMapping));

            if (mapping == null && TryMultipeMapping)
            {
                // Pass two runs only when multiple mapping is enabled and only considers entries
                // containing the "||" separator.
                mapping = source.FirstOrDefault(
                    i =>
                    {
                        if (i.ExternalCode.IndexOf(MULTIPLE_MAPPING_SEPARATOR) == -1)
                            return false;

                        string[] multiCodes = i.ExternalCode.Split(new string[] { MULTIPLE_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        return multiCodes.Any(singleCode => IsExternalCodeMatch(singleCode, externalCode, TrySuffixMapping));
                    });
            }

            if (mapping != null)
                return mapping.InShopCode;

            // On no match the first default entry's DefaultInShopCode is used; null tells the
            // public translators that nothing applies.
            DefaultMapping defaultMapping = source.FirstOrDefault(i => i is DefaultMapping) as DefaultMapping;
            if (defaultMapping == null || string.IsNullOrEmpty(defaultMapping.DefaultInShopCode))
                return null;

            return defaultMapping.DefaultInShopCode;
        }

        public virtual string TranslateInShopPaymentType(string inShopCode)
        {
            // Throws UnmappingValueException when neither an entry nor a default external code
            // exists, stopping the transform.
            string paymentTypeCode = TryTranslateInShopCode(Configuration.PaymentTypesMapping, inShopCode);
            if (paymentTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro typ platby {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));

            // Every successful call is logged, unlike the rate, country, currency and price-list
            // translations, which log each code only once.
            LogManager.TransformMessage(string.Format("Překlad kódu platby z InShopu : '{0}' => '{1}'", inShopCode, paymentTypeCode));

            return paymentTypeCode;
        }

        public virtual string TranslateInShopDeliveryMethod(string inShopCode)
        {
            // Same lookup as TranslateCarrierExternalID below, with its own log text.
            string deliveryMethodCode = TryTranslateInShopCode(Configuration.DeliveryMethodsMapping, inShopCode);
            if (deliveryMethodCode == null)
                throw new UnmappingValueException(string.Format("Pro druh dopravy {0} nebylo provedeno namapování na jemu odpovídající hodnotu v externím datovém zdroji.", inShopCode));

            LogManager.TransformMessage(string.Format("Překlad druhu dopravy z InShopu : '{0}' => '{1}'", inShopCode, deliveryMethodCode));

            return deliveryMethodCode;
        }

        public virtual string TranslateExternalPaymentType(string externalCode)
        {
            // The shorter overloads disable "||" alternatives and "$" suffixes, so only exact
            // codes and the default entry match.
            return TranslateExternalPaymentType(externalCode, false);
        }

        public virtual string TranslateExternalPaymentType(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalPaymentType(externalCode, TryMultipeMapping, false);
        }
        
        public virtual string TranslateExternalPaymentType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // The two flags enable "||" alternatives and "$" suffixes as described for
            // TryTranslateExternalCode.
            string paymentTypeCode = TryTranslateExternalCode(Configuration.PaymentTypesMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            if (paymentTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro typ platby {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));

            LogManager.TransformMessage(string.Format("Překlad kódu platby do InShopu : '{0}' => '{1}'", externalCode, paymentTypeCode));

            return paymentTypeCode;
        }

        public virtual string TranslateInShopRateType(string inShopCode)
        {
            string rateTypeCode = TryTranslateInShopCode(Configuration.RateTypesMapping, inShopCode);
            if (rateTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro daň {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));

            // Logged only the first time this instance translates the code, which keeps long order
            // exports from repeating the same line.
            if (!wasTranslateMessage("InshopVatRate", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu daně z InShopu : '{0}' => '{1}'", inShopCode, rateTypeCode));

            return rateTypeCode;
        }

        public virtual string TranslateExternalRateType(string externalCode)
        {
            return TranslateExternalRateType(externalCode, false);
        }

        public virtual string TranslateExternalRateType(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalRateType(externalCode, TryMultipeMapping, false);
        }

        public virtual string TranslateExternalRateType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // VAT rate codes are resolved with the same shared lookup and default fallback as the
            // other code types.
            string rateTypeCode = TryTranslateExternalCode(Configuration.RateTypesMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            if (rateTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro daň {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));

            if (!wasTranslateMessage("ExternalVatRate", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu daně do InShopu : '{0}' => '{1}'", externalCode, rateTypeCode));

            return rateTypeCode;
        }

        public virtual string TranslateInShopCountryType(string inShopCode)
        {
            string countryTypeCode = TryTranslateInShopCode(Configuration.CountryMapping, inShopCode);
            if (countryTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro zemi {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování zemí.)", inShopCode));

            if (!wasTranslateMessage("InshopCountry", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu země z InShopu : '{0}' => '{1}'", inShopCode, countryTypeCode));

            return countryTypeCode;
        }

        public virtual string TranslateExternalCountryType(string externalCode)
        {
            return TranslateExternalCountryType(externalCode, false);
        }

        public virtual string TranslateExternalCountryType(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalCountryType(externalCode, TryMultipeMapping, false);
        }

        public virtual string TranslateExternalCountryType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            string countryTypeCode = TryTranslateExternalCode(Configuration.CountryMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            if (countryTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro zemi {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování zemí.)", externalCode));

            if (!wasTranslateMessage("ExternalCountry", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu země do InShopu : '{0}' => '{1}'", externalCode, countryTypeCode));
            
            return countryTypeCode;
        }

        #region TransaltedMessageTable
        private Dictionary<string, bool> _translateMessagesTable;

        /// <summary>
        /// Reports whether a type and code pair was seen before and records it if not, so the first
        /// call returns false. The key ignores case: ("ExternalCountry", "cz") and
        /// ("externalcountry", "CZ") share the key "externalcountry@cz". A null code throws
        /// NullReferenceException.
        /// </summary>
        private bool wasTranslateMessage(string type, string code)
        {
            if (_translateMessagesTable == null)
            {
                // Created lazily on first use and never cleared, so deduplication lasts for the
                // life of the instance.
                _translateMessagesTable = new Dictionary<string, bool>();
            }

            string key = type.ToLower() + "@" + code.ToLower();
            if (_translateMessagesTable.ContainsKey(key))
            {
                return true;
            }
            else
            {
                _translateMessagesTable.Add(key, true);
                return false;
            }
        }
        #endregion


        /// <summary>
        /// Lenient form of TranslateInShopPricelistType: a missing mapping returns an empty string
        /// instead of throwing.
        /// </summary>
        public virtual string TryTranslateInShopPricelistType(string inShopCode)
        {
            string pricelistTypeCode = TryTranslateInShopCode(Configuration.PricelistMapping, inShopCode);
            if (pricelistTypeCode == null)
            {
                // The failure is logged on every call, because only successful translations pass
                // through the deduplication table.
                LogManager.TransformMessage(string.Format("Překlad kódu ceníku z InShopu : '{0}' se nezdařil. Neexistuje odpovídající mapování.", inShopCode));
                return string.Empty;
            }

            if (!wasTranslateMessage("InShopPriceList", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu ceníku z InShopu : '{0}' => '{1}'", inShopCode, pricelistTypeCode));

            return pricelistTypeCode;
        }

        public virtual bool CanTranslateInShopPriceListType(string inShopCode)
        {
            // Same lookup as the translators, without any logging.
            return TryTranslateInShopCode(Configuration.PricelistMapping, inShopCode) != null;
        }

        public virtual string TranslateInShopPricelistType(string inShopCode)
        {
            string pricelistTypeCode = TryTranslateInShopCode(Configuration.PricelistMapping, inShopCode);
            if (pricelistTypeCode == null)
                throw new UnmappingValueException(string.Format("Pro ceník {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování ceníků.)", inShopCode));

            if (!wasTranslateMessage("InShopPriceList", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu ceníku z InShopu : '{0}' => '{1}'", inShopCode, pricelistTypeCode));

            return pricelistTypeCode;
        }

        public virtual XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            return TranslateExternalPricelistType(externalCode, false);
        }
        /// <summary>
        /// Enables "||" alternatives but not "$" suffixes.
        /// </summary>
        public virtual XPathNodeIterator TranslateMultipeMappingExternalPricelistType(string externalCode)
        {
            return TranslateExternalPricelistType(externalCode, true);
        }

        public virtual XPathNodeIterator TranslateExternalPricelistType(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalPricelistType(externalCode, TryMultipeMapping, false);
        }
        /// <summary>
        /// Collects every price-list entry that matches rather than only the first, so one external
        /// code can yield several InShop price lists, returned as the node set built by
        /// GetXmlMappingValues. Matching follows the same exact, "||" and "$" rules as
        /// TryTranslateExternalCode.
        /// </summary>
        public virtual XPathNodeIterator TranslateExternalPricelistType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            List<Mapping> mapping = null;

            if (TryMultipeMapping)
            {
                mapping = Configuration.PricelistMapping
                    .Where(
                        i =>
                        {
                            // With multiple mapping on, an entry containing "||" matches when any
                            // alternative matches directly or by suffix.
                            if (i.ExternalCode.IndexOf(MULTIPLE_MAPPING_SEPARATOR) != -1)
                            {
                                string[] multiCodes = i.ExternalCode.Split(new string[] { MULTIPLE_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string singleCode in multiCodes)
                                {
                                    bool codeOK = singleCode == externalCode;
                                    if (!codeOK && TrySuffixMapping)
                                    {
                                        if (singleCode.IndexOf(SUFFIX_MAPPING_SEPARATOR) != -1)
                                        {
                                            string[] suffixCodes = singleCode.Split(new string[] { SUFFIX_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                                            if (suffixCodes.Length == 2)
                                            {
                                                codeOK = (suffixCodes[0] == externalCode);
                                            }
                                        }
                                    }

                                    if (codeOK)
                                        return true;
                                }
                            }
                            else
                            {
                                // Entries without "||" are compared as a whole, with the same
                                // suffix rule.
                                bool codeOK1 = i.ExternalCode == externalCode;
                                if (!codeOK1 && TrySuffixMapping)
                                {
                                    if (i.ExternalCode.IndexOf(SUFFIX_MAPPING_SEPARATOR) != -1)
                                    {
                                        string[] suffixCodes = i.ExternalCode.Split(new string[] { SUFFIX_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                                        if (suffixCodes.Length==2)
                                        {
                                            codeOK1 = (suffixCodes[0] == externalCode);
                                        }
                                    }
                                }

                                if (codeOK1)
                                    return true;
                            }


                            return false;
                        }
                    )
                    .ToList();
            }
            else
            {
                mapping = Configuration.PricelistMapping
                    .Where(
                        i =>
                        {
                            // Without multiple mapping, a code like "A||B" can only match if the
                            // external code is that whole string.
                            bool codeOK = i.ExternalCode == externalCode;
                            if (!codeOK && TrySuffixMapping)
                            {
                                if (i.ExternalCode.IndexOf(SUFFIX_MAPPING_SEPARATOR) != -1)
                                {
                                    string[] suffixCodes = i.ExternalCode.Split(new string[] { SUFFIX_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                                    if (suffixCodes.Length == 2)
                                    {
                                        codeOK = (suffixCodes[0] == externalCode);
                                    }
                                }


                            }

                            return codeOK;
                        }
                    )
                    .ToList();
            }

            // The default entry is added only when nothing matched and only when it has a
            // non-empty DefaultInShopCode; its node text is then that default code.
            if (mapping.Count == 0)
            {
                DefaultMapping defaultMapping = (Configuration.PricelistMapping.FirstOrDefault(i => i is DefaultMapping)) as DefaultMapping;

                if (defaultMapping != null && !string.IsNullOrEmpty(defaultMapping.DefaultInShopCode))
                    mapping.Add(defaultMapping);
            }

            // Still empty means neither a mapping nor a usable default exists, and the transform
            // stops.
            if (mapping.Count == 0)
                throw new UnmappingValueException(string.Format("Pro ceník {0} nebylo provedeno namapování na odpovídající kód ceníku v InShopu. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování ceníků.)", externalCode));

            return GetXmlMappingValues(mapping);
        }

        public virtual string TranslateInShopCurrencyType(string inShopCode)
        {
            // InShop to external direction, with the default entry's external code as fallback.
            string currencyCode = TryTranslateInShopCode(Configuration.CurrencyMapping, inShopCode);
            if (currencyCode == null)
                throw new UnmappingValueException(string.Format("Pro měnu {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování měn.)", inShopCode));

            if (!wasTranslateMessage("InShopCurrency", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu měny z InShopu : '{0}' => '{1}'", inShopCode, currencyCode));

            return currencyCode;
        }

        public virtual string TranslateExternalCurrencyType(string externalCode)
        {
            return TranslateExternalCurrencyType(externalCode, false);
        }

        public virtual string TranslateExternalCurrencyType(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalCurrencyType(externalCode, TryMultipeMapping, false);
        }

        public virtual string TranslateExternalCurrencyType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // Currency codes go through the same two-pass external lookup as payment and country
            // codes.
            string currencyCode = TryTranslateExternalCode(Configuration.CurrencyMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            if (currencyCode == null)
                throw new UnmappingValueException(string.Format("Pro měnu {0} nebylo provedeno namapování na její odpovídající měnu v InShopu. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování měn.)", externalCode));

            if (!wasTranslateMessage("ExternalCurrency", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu měny do InShopu : '{0}' => '{1}'", externalCode, currencyCode));

            return currencyCode;
        }

        public virtual string TranslateExternalLanguageCode(string externalCode)
        {
            return TranslateExternalLanguageCode(externalCode, false);
        }

        public virtual string TranslateExternalLanguageCode(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalLanguageCode(externalCode, TryMultipeMapping, false);
        }

        public virtual string TranslateExternalLanguageCode(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // Languages exist only in the external to InShop direction here.
            string languageCode = TryTranslateExternalCode(Configuration.LanguagesMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            if (languageCode == null)
                throw new UnmappingValueException(string.Format("Pro jazyk {0} nebylo provedeno namapování na odpovídající jazyk v InShopu. (Mapování provede v agendě: Economické systémy/(Váš ekonomický systém)/Mapování jazyků.)", externalCode));

            if (!wasTranslateMessage("ExternalLanguage", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu jazyka do InShopu : '{0}' => '{1}'", externalCode, languageCode));

            return languageCode;
        }

        public virtual string TranslateInShopOrderState(string inShopCode)
        {
            // Order states are logged on every call, with no deduplication.
            string orderStateCode = TryTranslateInShopCode(Configuration.OrderStateMapping, inShopCode);
            if (orderStateCode == null)
                throw new UnmappingValueException(string.Format("Pro kód stavu objednávky {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));

            LogManager.TransformMessage(string.Format("Překlad kódu stavu objednávky z InShopu : '{0}' => '{1}'", inShopCode, orderStateCode));

            return orderStateCode;
        }

        public virtual string TranslateExternalOrderState(string externalCode)
        {
            return TranslateExternalOrderState(externalCode, false);
        }

        public virtual string TranslateExternalOrderState(string externalCode, bool TryMultipeMapping)
        {
            return TranslateExternalOrderState(externalCode, TryMultipeMapping, false);
        }
        
        public virtual string TranslateExternalOrderState(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            string orderStateCode = TryTranslateExternalCode(Configuration.OrderStateMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            if (orderStateCode == null)
                throw new UnmappingValueException(string.Format("Pro kód stavu objednávky {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));

            LogManager.TransformMessage(string.Format("Překlad kódu stavu objednávky do InShopu : '{0}' => '{1}'", externalCode, orderStateCode));

            return orderStateCode;
        }

        /// <summary>
        /// Remembers which codes CanTranslateExternalPricelistType has already reported; unlike
        /// wasTranslateMessage, only the type is lowercased, so "vip" and "VIP" are tracked
        /// separately.
        /// </summary>
        private Hashtable _translatedCodes = new Hashtable();
        /// <summary>
        /// Returns true for a repeated type and code; otherwise records the pair and returns false.
        /// </summary>
        private bool getCodeAlreadyTranslated(string type, string externalCode)
        {
            if (_translatedCodes==null)
                return false;
            // The key joins type and code with '-', a different scheme from wasTranslateMessage,
            // so the two tables never share entries.
            string key = type.ToLower() + "-" + externalCode;
            if (_translatedCodes.ContainsKey(key))
                return true;

            _translatedCodes.Add(key, true);
            return false;
        }

        /// <summary>
        /// Logs a warning when no mapping exists.
        /// </summary>
        public virtual bool CanTranslateExternalPricelistType(string externalCode)
        {
            return CanTranslateExternalPricelistType(externalCode,false);
        }
        /// <summary>
        /// Suppresses only the warning; the informational lines still appear once per code.
        /// </summary>
        public virtual bool CanTranslateExternalPricelistTypeWithoutWarning(string externalCode)
        {
            return CanTranslateExternalPricelistType(externalCode, false, false, false);
        }

        public virtual bool CanTranslateMultipeMappingExternalPricelistTypeWithoutWarning(string externalCode)
        {
            // Like the variant above, but "||" alternatives are also tried.
            return CanTranslateExternalPricelistType(externalCode, true, false, false);
        }


        public virtual bool CanTranslateExternalPricelistType(string externalCode, bool TryMultipeMapping)
        {
            return CanTranslateExternalPricelistType(externalCode, TryMultipeMapping, false);
        }

        public virtual bool CanTranslateExternalPricelistType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            return CanTranslateExternalPricelistType(externalCode, TryMultipeMapping, TrySuffixMapping, true);
        }
        /// <summary>
        /// Logs the test and its outcome only the first time a code is checked, and the warning
        /// only when logWarning is set; the lookup itself runs on every call and decides the
        /// result.
        /// </summary>
        public virtual bool CanTranslateExternalPricelistType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping, bool logWarning)
        {
            // Must run before the lookup so the first call both records the code and still logs
            // the test message.
            bool alreadyQueried = getCodeAlreadyTranslated("PriceList", externalCode);
            if (!alreadyQueried)
                LogManager.TransformMessage(string.Format("Testování existence mapování kódu ceníku '{0}'", externalCode));

            string inshopCode = TryTranslateExternalCode(Configuration.PricelistMapping, externalCode, TryMultipeMapping, TrySuffixMapping);
            bool ok = inshopCode != null;

            if (!alreadyQueried)
            {
                if (ok)
                    LogManager.LogMessage(MessageType.Info, string.Format("Ceník '{0}' je namapován na kód inshopu: '{1}'", externalCode,inshopCode));
                else
                {
                    if (logWarning)
                        LogManager.LogMessage(MessageType.Warning, string.Format("Ceník '{0}' není namapován na kód inshopu: '{1}'", externalCode, inshopCode));
                }

            }

            return ok;
        }

        public virtual bool CanTranslateExternalPaymentType(string externalCode)
        {
            return CanTranslateExternalPaymentType(externalCode,false);
        }
        public virtual bool CanTranslateExternalPaymentType(string externalCode, bool TryMultipeMapping)
        {
            return CanTranslateExternalPaymentType(externalCode, TryMultipeMapping, false);
        }

        public virtual bool CanTranslateExternalPaymentType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // Logs on every call, unlike the language and price-list tests, which log each code
            // once.
            LogManager.TransformMessage(string.Format("Testování existence mapování platby '{0}'", externalCode));
            return TryTranslateExternalCode(Configuration.PaymentTypesMapping, externalCode, TryMultipeMapping, TrySuffixMapping) != null;
        }

        public virtual bool CanTranslateInShopPaymentType(string inShopCode)
        {
            // No deduplication here either; each test writes a log line.
            LogManager.TransformMessage(string.Format("Testovaní existence mapování platby '{0}'", inShopCode));
            return TryTranslateInShopCode(Configuration.PaymentTypesMapping, inShopCode) != null;
        }

        public virtual bool CanTranslateExternalCountryType(string externalCode)
        {
            return CanTranslateExternalCountryType(externalCode,false);
        }
        public virtual bool CanTranslateExternalCountryType(string externalCode, bool TryMultipeMapping)
        {
            return CanTranslateExternalCountryType(externalCode, TryMultipeMapping, false);
        }
        public virtual bool CanTranslateExternalCountryType(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            LogManager.TransformMessage(string.Format("Testovaní existence mapování země '{0}'", externalCode));

            return TryTranslateExternalCode(Configuration.CountryMapping, externalCode, TryMultipeMapping, TrySuffixMapping) != null;
        }
        public virtual bool CanTranslateExternalLanguageCode(string externalCode)
        {
            return CanTranslateExternalLanguageCode(externalCode,false);
        }
        public virtual bool CanTranslateExternalLanguageCode(string externalCode, bool TryMultipeMapping)
        {
            return CanTranslateExternalLanguageCode(externalCode, TryMultipeMapping, false);
        }
        public virtual bool CanTranslateExternalLanguageCode(string externalCode, bool TryMultipeMapping, bool TrySuffixMapping)
        {
            // Uses its own "ExternalLanguageTest" type, so it neither suppresses nor is suppressed
            // by the message that TranslateExternalLanguageCode logs for the same code.
            if (!wasTranslateMessage("ExternalLanguageTest", externalCode))
                LogManager.TransformMessage(string.Format("Testovaní existence mapování jazyka '{0}'", externalCode));

            return TryTranslateExternalCode(Configuration.LanguagesMapping, externalCode, TryMultipeMapping,TrySuffixMapping) != null;
        }

        public virtual bool CanTranslateInShopCountryType(string inShopCode)
        {
            LogManager.TransformMessage(string.Format("Testovaní existence mapování země '{0}'", inShopCode));

            return TryTranslateInShopCode(Configuration.CountryMapping, inShopCode) != null;
        }

        /// <summary>
        /// Returns the suffix after '$' for an entry whose InShop code matches and whose part
        /// before '$' equals externalCode, looking at whole codes and at "||" alternatives.
        /// Example: an entry with InShop code "P1" and external code "A$1||B$2", asked for "P1" and
        /// "B", gives "2". Returns an empty string when nothing matches.
        /// </summary>
        public string GetSuffixMappingByInShopAndExternalCode(IEnumerable<Mapping> source, string inshopCode, string externalCode)
        {
            foreach (Mapping mapping in source)
            {
                if (mapping.InShopCode == inshopCode)
                {

                    // A whole code like "A||B$2" splits on '$' into "A||B" and "2", whose first
                    // part is not a single code, so it fails here and is found by the alternatives
                    // loop below.
                    if (mapping.ExternalCode.IndexOf(SUFFIX_MAPPING_SEPARATOR) != -1)
                    {
                        string[] suffixCodes = mapping.ExternalCode.Split(new string[] { SUFFIX_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        if (suffixCodes.Length == 2)
                        {
                            if (suffixCodes[0] == externalCode)
                                return suffixCodes[1];
                        }
                    }

                    if (mapping.ExternalCode.IndexOf(MULTIPLE_MAPPING_SEPARATOR) != -1)
                    {
                        string[] multiCodes = mapping.ExternalCode.Split(new string[] { MULTIPLE_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string singleCode in multiCodes)
                        {

                            if (singleCode.IndexOf(SUFFIX_MAPPING_SEPARATOR) != -1)
                            {
                                string[] suffixCodes = singleCode.Split(new string[] { SUFFIX_MAPPING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                                if (suffixCodes.Length == 2)
                                {
                                    if (suffixCodes[0] == externalCode)
                                        return suffixCodes[1];
                                }
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        #endregion

        #region Store Mapping

        public string TranslateStorageExternalID(string pExternalID)
        {
            // Store codes are matched exactly, without "||" or "$" handling, but the default entry
            // still applies.
            string inShopCode = TryTranslateExternalCode(Configuration.StoreMapping, pExternalID, false,false);
            if (inShopCode == null)
                throw new UnmappingValueException(string.Format("Pro sklad {0} nebylo provedeno namapování na jeho odpovídající sklad v InShopu.", pExternalID));

            LogManager.TransformMessage(string.Format("Překlad kódu skladu do InShopu : '{0}' => '{1}'", pExternalID, inShopCode));

            return inShopCode;
        }

        public bool StorageMappingExist(string pExternalID)
        {
            // Same lookup returned as a boolean, so a stylesheet can skip unmapped stores instead
            // of failing.
            bool bExists = (TryTranslateExternalCode(Configuration.StoreMapping, pExternalID, false, false) != null);
            return bExists;
        }

        #endregion
        #region Carrier Mapping

        public string TranslateCarrierExternalID(string pInternalID)
        {
            // Takes an InShop delivery-method code and returns the mapped external code, the same
            // lookup as TranslateInShopDeliveryMethod.
            string carrierCode = TryTranslateInShopCode(Configuration.DeliveryMethodsMapping, pInternalID);
            if (carrierCode == null)
                throw new UnmappingValueException(string.Format("Pro metodu doručení {0} nebylo provedeno namapování na jeho odpovídající sklad v InShopu.", pInternalID));

            LogManager.TransformMessage(string.Format("Překlad doručovací metody do InShopu : '{0}' => '{1}'", pInternalID, carrierCode));

            return carrierCode;
        }

        public bool CarrierMappingExist(string pInternalID)
        {
            bool bExists = (TryTranslateInShopCode(Configuration.DeliveryMethodsMapping, pInternalID) != null);
            return bExists;
        }

        #endregion

        #region XSLFunction
        /// <summary>
        /// Converts a system.string to one which is safe to use in JavaScript.
        /// </summary>
        /// <param name="input">Input string.</param>
        public string EscapeString(string input)
        {
            // HttpUtility.JavaScriptStringEncode escapes quotes, backslashes and control
            // characters without adding surrounding quotes.
            return HttpUtility.JavaScriptStringEncode(input);
        }

        public int StringIndexOf(String str, String substr)
        {
            // Returns -1 when not found; a null str throws NullReferenceException, and an empty
            // substr returns 0.
            return str.IndexOf(substr);
        }

        public int StringNormalizeIndexOf(String str, String substr)
        {
            // A null or empty string or substring yields -1 instead of throwing or returning 0, so
            // the stylesheet can test for -1 alone.
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(substr))
                return -1;
            return str.IndexOf(substr);
        }

        public int StringLastIndexOf(String str, String substr)
        {
            // Same null and empty behaviour as StringIndexOf, searching from the end.
            return str.LastIndexOf(substr);
        }

        public int StringNormalizeLastIndexOf(String str, String substr)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(substr))
                return -1;
            return str.LastIndexOf(substr);
        }

        /// <summary>
        /// Nahrazuje v řetězci hodnotu první části určitou druhou částí. 
        /// </summary>
        /// <param name="source">Původní řetězec.</param>
        /// <param name="oldValue">Což se má nahradit.</param>
        /// <param name="newValue">Čím se má nahradit.</param>
        public string StringReplace(String source, String oldValue, String newValue)
        {
            // Replaces every occurrence; String.Replace throws when oldValue is null or empty.
            string newString = source.Replace(oldValue, newValue);
            return newString;
        }
        /// <summary>
        /// Konveruje řetězec obsah řetězce do MD5 řetězce
        /// </summary>
        public string ConvertStringToGuid(string input)
        {
            // Derives a GUID deterministically from text: the same input always gives the same
            // result for a given Encoding.Default, which depends on the runtime and system.
            Guid guid = Guid.Empty;

            using (System.Security.Cryptography.MD5 provider = System.Security.Cryptography.MD5.Create())
            {
                // MD5 yields exactly 16 bytes, the length the Guid constructor requires.
                byte[] bsource = provider.ComputeHash((Encoding.Default).GetBytes(input));
                // The Guid constructor reads the first eight bytes in little-endian groups, so the
                // text form is not the plain hex digest that other MD5 tools print.
                guid = new Guid(bsource);
            }

            return guid.ToString();
        }

        /// <summary>
        /// Splits on any single character of separators, keeping empty pieces, and returns one str
        /// node per piece. Example: source "a;;b", separators ";" and paramName "v" give three
        /// nodes with v="a", v="" and v="b".
        /// </summary>
        public XPathNodeIterator StringSplit(string source, string separators, string paramName)
        {
            string[] array = source.Split(separators.ToCharArray());
            XmlDocument doc = new XmlDocument();

            doc.AppendChild(doc.CreateElement("strings"));

            foreach (string item in array)
            {
                XmlElement el = doc.CreateElement("str");
                el.SetAttribute(paramName, item);
                doc.DocumentElement.AppendChild(el);
            }

            XPathNavigator xpn = doc.CreateNavigator();

            XPathNodeIterator xpni = xpn.Select("/strings/str");

            return xpni;
        }

        /// <summary>
        /// Pre-nominal academic titles, all lowercase with a trailing dot; FindTitles lowercases
        /// each segment and also tries it with a dot appended.
        /// </summary>
        private static List<string> _titles = new List<string>() { "prof.", "doc.", "bc.", "bca.", "mga.", "ing.", "mba.", "arch.", "judr.", "icdr.", "mddr.", "msdr.", "mudr.", "mvdr.", "paeddr.", "pharmdr.", "phdr.", "phmr.", "rndr.", "rsdr.", "rcdr.", "rtdr.", "thdr.", "thlic.", "thmgr.", "mgr." };
        /// <summary>
        /// Post-nominal titles; "dr." sits here, so a bare "Dr." segment is collected with the
        /// post-nominal titles.
        /// </summary>
        private static List<string> _titlesSuff = new List<string>() { "ph.d.", "th.d.", "csc.", "drsc.", "dsc.", "akad.", "dr." };

        /// <summary>
        /// Parts from the last ParseFullName call, read by the Get accessors; they persist until
        /// the next parse.
        /// </summary>
        private string _actualTitles = string.Empty;
        private string _actualFirstName = string.Empty;
        private string _actualSurName = string.Empty;
        private string _actualTitlesSuff = string.Empty;
        /// <summary>
        /// Full name last parsed through ParseFullNameAndGetItsPart, used to skip reparsing the
        /// same name.
        /// </summary>
        private string _prevFullName = string.Empty;

        public string GetActualTitles()
        {
            return _actualTitles;
        }

        public string GetActualFirstName()
        {
            return _actualFirstName;
        }

        public string GetActualSurName()
        {
            return _actualSurName;
        }

        public string GetActualTitlesSuff()
        {
            return _actualTitlesSuff;
        }

        public string GetPrevFullName()
        {
            return _prevFullName;
        }

        /// <summary>
        /// Joins titles and first name with a space, returning either part alone when the other is
        /// empty.
        /// </summary>
        public string GetActualFirstNameWithActualTitles()
        {
            if (string.IsNullOrEmpty(_actualTitles))
                return _actualFirstName;
            else if(string.IsNullOrEmpty(_actualFirstName))
                return _actualTitles;

            return _actualTitles + " " + _actualFirstName;
        }

        /// <summary>
        /// Joins surname and post-nominal titles with a comma and space; for example a surname with
        /// the title "Ph.D." becomes "surname, Ph.D.".
        /// </summary>
        public string GetActualSurNameWithActualTitlesSuff()
        {
            if (string.IsNullOrEmpty(_actualTitlesSuff))
                return _actualSurName;
            else if (string.IsNullOrEmpty(_actualSurName))
                return _actualTitlesSuff;

            return _actualSurName + ", " + _actualTitlesSuff;
        }

        /// <summary>
        /// Splits a full name into titles, first name, surname and post-nominal titles, clearing
        /// the previous result first. Example: "Ing. A B C, Ph.D." gives titles "Ing.", first name
        /// "A B", surname "C" and post-nominal "Ph.D.". A null fullName throws
        /// NullReferenceException.
        /// </summary>
        public void ParseFullName(string fullName)
        {
            _actualTitles = string.Empty;
            _actualFirstName = string.Empty;
            _actualSurName = string.Empty;
            _actualTitlesSuff = string.Empty;

            // Commas become spaces so that "C, Ph.D." separates into a name and a title.
            fullName = fullName.Replace(',', ' ');

            string[] nameSegments = fullName.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string nameSegment in nameSegments)
            {
                if (FindTitles(nameSegment, _titles, ref _actualTitles))
                    continue;

                if (FindTitles(nameSegment, _titlesSuff, ref _actualTitlesSuff))
                    continue;

                // The joining words "&" and "et." are dropped rather than treated as names.
                if (nameSegment == "&")
                    continue;

                if (nameSegment == "et.") 
                    continue;

                // The first plain word becomes the first name and the second the surname.
                if (string.IsNullOrEmpty(_actualFirstName))
                    _actualFirstName = nameSegment;
                else if (string.IsNullOrEmpty(_actualSurName))
                    _actualSurName = nameSegment;
                else
                {
                    // A third or later plain word pushes the current surname into the first name,
                    // so the surname is always the last plain word.
                    _actualFirstName = _actualFirstName + " " + _actualSurName;
                    _actualSurName = nameSegment;
                }
            }
        }

        public string ParseFullNameAndGetItsPart(string pFullname, string pPart)
        {
            // Reparses only when the name differs from the previous one or no surname was found,
            // so asking for each part of the same name in turn costs one parse.
            if (string.IsNullOrEmpty(_actualSurName) || pFullname != _prevFullName)
            {
                ParseFullName(pFullname);
                _prevFullName = pFullname;
            }

            // Part names are case-sensitive; an unknown part returns an empty string.
            switch (pPart)
            {
                case "FullName":
                    return pFullname;
                case "PreAcademic":
                    return _actualTitles;
                case "Firstname":
                    return _actualFirstName;
                case "Surname":
                    return _actualSurName;
                case "PostAcademic":
                    return _actualTitlesSuff;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Adds the segment to actualTitles in its original spelling when it matches a listed title
        /// with or without its trailing dot; "ING" and "Ing." both match "ing.".
        /// </summary>
        internal bool FindTitles(string nameSegment, List<string> titles, ref string actualTitles)
        {
            if (titles.Contains(nameSegment.ToLower()) || titles.Contains(nameSegment.ToLower() + "."))
            {
                if (string.IsNullOrEmpty(actualTitles))
                    actualTitles = nameSegment;
                else
                    actualTitles = actualTitles + " " + nameSegment;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits on spaces, commas and slashes and drops every integer token, joining the rest
        /// with single spaces. Example: "Main Street 12/3" gives "Main Street"; "3a" is not an
        /// integer, so "Main 12/3a" gives "Main 3a".
        /// </summary>
        public virtual string GetStreetName(string address)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string street in address.Split(new string[] { " ", ",", "/" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int number;

                if (int.TryParse(street, out number))
                {
                    continue;
                }

                if (sb.Length > 0)
                    sb.Append(" ");

                sb.Append(street);
            }

            return sb.ToString();
        }

        public virtual string GetStreetNumber(string address)
        {
            StringBuilder sb = new StringBuilder();

            // Uses the same split as GetStreetName but returns only the first integer token.
            // Example: "Main Street 12/3" gives "12"; no integer gives an empty string.
            foreach (string street in address.Split(new string[] { " ", ",", "/" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int number;

                if (!int.TryParse(street, out number))
                {
                    continue;
                }

                if (sb.Length > 0)
                    sb.Append(" ");

                sb.Append(street);

                break;
            }

            return sb.ToString();
        }

        public string GetStreetNumber2(string address)
        {
            StringBuilder sb = new StringBuilder();

            // Splits only on '/', so a token counts only if the whole piece is an integer.
            // Example: "Main 12/3" splits into "Main 12" and "3" and gives "3", while "12/3" gives
            // "12".
            foreach (string street in address.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int number;

                if (!int.TryParse(street, out number))
                {
                    continue;
                }

                if (sb.Length > 0)
                    sb.Append(" ");

                sb.Append(street);

                break;
            }

            return sb.ToString();
        }

        #endregion

        #region Local Variables Dictionary functions

        /// <summary>
        /// Null until createLocalVariablesDictionary runs and again after
        /// deleteLocalVariablesDictionary; while null, sets are ignored and gets return empty
        /// strings, so stylesheets can call them without checking.
        /// </summary>
        private Dictionary<string, string> _localVariables = null;

        public void createLocalVariablesDictionary()
        {
            _localVariables = new Dictionary<string, string>();
        }

        public void deleteLocalVariablesDictionary()
        {
            _localVariables = null;
        }

        public void setLocalVariable(string variable, string value)
        {
            // Adds a new variable or overwrites an existing one.
            if (_localVariables != null)
            {
                if (!_localVariables.ContainsKey(variable))
                {
                    _localVariables.Add(variable, value);
                }
                else
                {
                    _localVariables[variable] = value;
                }
            }
        }
        public string getLocalVariable(string variable)
        {
            if (_localVariables != null)
            {
                if (_localVariables.ContainsKey(variable))
                {
                    return _localVariables[variable];
                }
            }
            return string.Empty;
        }

        public bool isEqualLocalVariableWithValue(string variable,string value)
        {
            // A missing variable reads as an empty string; String.Compare is case-sensitive and
            // culture-aware here.
            return string.Compare(getLocalVariable(variable), value) == 0;
        }
        #endregion

        #region DBEngine functions

        private static bool IsSafeColumnName(string columnName)
        {
            // Accepts letters, digits and underscores not starting with a digit, optionally with a
            // leading '[' and a trailing ']'; the property readers return null for anything else
            // before composing SQL with the name.
            return !string.IsNullOrEmpty(columnName) && Regex.IsMatch(columnName, @"^\[?[A-Za-z_][A-Za-z0-9_]*\]?$");
        }

        /// <summary>
        /// Reads the language flagged as default; 0 means no such row or a NULL value, and
        /// ReadStateNameByStateCodeDB then filters by language 0.
        /// </summary>
        public int ReadDefaultLanguageIDFromDB(DBEngine dbEngine)
        {
            string _sqlCmd =
                "SELECT intIDLanguage from Language WHERE bitIsDefault = 1";

            object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd);
            if (o != null && o != System.DBNull.Value)
            {
                return Convert.ToInt32(o);
            }
            return 0;
        }

        /// <summary>
        /// Returns the external ID of the language's object, or an empty string when there is none.
        /// </summary>
        public string ReadDefaultLanguageCodeFromDB(DBEngine dbEngine, int LanguageID)
        {
            string _sqlCmd =
                "SELECT o.strExternalID from Language as L left join ISObject as o on o.intIDISObject = L.intIDISObject and o.bitIsDeleted = 0 WHERE L.intIDLanguage = ";

            // The integer ID is appended directly to the statement text.
            object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd + LanguageID);
            if (o != null && o != System.DBNull.Value)
            {
                return Convert.ToString(o);
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the product base with the given catalogue number that has a product whose object
        /// is not deleted; 0 when none is found.
        /// </summary>
        public int ReadProductBaseIDByCatalogueNumberFromDB(DBEngine dbEngine, string CatalogueNumber)
        {
            string _sqlCmd = "select pb.intIDProductBase from ProductBase as pb inner join Product as p on p.intIDProductBase = pb.intIDProductBase and pb.strCatalogueNumber = @CatalogueNumber inner join ISObject as o on o.intIDISObject = p.intIDISObject and o.bitIsDeleted = 0";

            object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd, new SqlParameter("@CatalogueNumber", CatalogueNumber));
            if (o != null && o != System.DBNull.Value)
            {
                return Convert.ToInt32(o);
            }
            return 0;
        }

        public object ReadProductLanguagePropertyByCatalogueNumberFromDB(DBEngine dbEngine, string CatalogueNumber, string property, int LanguageID)
        {
            // Returns null for a column name rejected by IsSafeColumnName.
            if (!IsSafeColumnName(property))
                return null;

            // The catalogue number is first resolved to a product base ID, then the column is read
            // from ProductBaseLangAttrs for one language.
            int productBaseID = ReadProductBaseIDByCatalogueNumberFromDB(dbEngine, CatalogueNumber);
            if (productBaseID != 0)
            {
                string _sqlCmd =
                    string.Format("SELECT {0} from ProductBaseLangAttrs WHERE intIDLanguage = @LanguageID and intIDProductBase = @IdProductBase", property);

                // Returns null for an unknown product, a missing language row or a NULL value;
                // otherwise the raw database value.
                object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd, new SqlParameter("@LanguageID", LanguageID), new SqlParameter("@IdProductBase", productBaseID));
                if (o != null && o != System.DBNull.Value)
                {
                    return o;
                }
            }
            return null;
        }

        public object ReadProductNumberPropertyByCatalogueNumberFromDB(DBEngine dbEngine, string CatalogueNumber, string property)
        {
            if (!IsSafeColumnName(property))
                return null;

            // Reads a ProductBase column directly in a single query, with the same null results as
            // the language variant.
            string _sqlCmd = string.Format(
                "select pb.{0} from ProductBase as pb inner join Product as p on p.intIDProductBase = pb.intIDProductBase and pb.strCatalogueNumber = @CatalogueNumber inner join ISObject as o on o.intIDISObject = p.intIDISObject and o.bitIsDeleted = 0", property);

            object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd, new SqlParameter("@CatalogueNumber", CatalogueNumber));
            if (o != null && o != System.DBNull.Value)
            {
                return o;
            }
            return null;
        }

        public string ReadStateNameByStateCodeDB(DBEngine dbEngine, string StateCode)
        {
            // Uses the default language from the database, which costs an extra query per call.
            return ReadStateNameByStateCodeDB(dbEngine, StateCode, ReadDefaultLanguageIDFromDB(dbEngine));
        }

        /// <summary>
        /// Řešení dvojího výskytu české republiky.
        /// Přidával se filtr na jazyk a tím se z databáze vrátila správná hodnota pro Česko.
        /// </summary>
        public string ReadStateNameByStateCodeDB(DBEngine dbEngine, string StateCode, int LanguageID)
        {
            try
            {
                string _sqlCmd =
                        "SELECT [strName],[intIDLanguage] FROM [dbo].[LanguageAttrs] as attrs inner join [dbo].[Country] as country " +
                        "on country.intIDLanguageDependant = attrs.intIDLanguageDependant  where attrs.bitDisabled = 0 and country.strTextCode = @StateCode and attrs.intIDLanguage = @LanguageID";

                // Filtering by language keeps one name per country code.
                object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd, new SqlParameter("@StateCode", StateCode), new SqlParameter("@LanguageID", LanguageID));
                if (o != null && o != System.DBNull.Value)
                {
                    // Returns null when the value is not a string; exceptions are swallowed below
                    // and also give null.
                    return o as string;
                }
            }
            catch
                (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Sets both the order state and the inner order state to the same value for the
        /// non-deleted order whose object has the given external ID.
        /// </summary>
        public bool SetDBOrderState(DBEngine dbEngine, string guid, int state)
        {
            try
            {
                string _sqlCmd =
                    "UPDATE [dbo].[Order] SET OrderState = @State, intInnerOrderState = @State FROM [dbo].[Order] as ord LEFT JOIN [dbo].ISObject as iso on iso.intIDISObject = ord.intIDISObject WHERE iso.bitIsDeleted = 0 AND iso.strExternalID = @OrderGUID ";

                object o = dbEngine.ExecuteScalar("", CommandType.Text, _sqlCmd, new SqlParameter("@State", state), new SqlParameter("@OrderGUID", guid));
            }
            catch (Exception)
            {
                // Returns false only when an exception occurs; true does not mean that any row was
                // updated.
                return false;
            }
            return true;
        }


        /// <summary>
        /// Pokus o stažení souboru z url.
        /// </summary>
        /// <param name="url">Url, na které se soubor nachází.</param>
        /// <returns>název souboru pokud se nepovedlo stažení, vrací prázdný řetězec.</returns>
        public string TryDownloadFileFromUrl(string url)
        {
            // Any exception from the download is swallowed, so an empty string means no
            // downloader, an empty URL, or a failed download.
            string fileName = string.Empty;
            try
            {
                fileName = downloadFileFromUrl(url);
            }
            catch
            {}

            return fileName;
        }

        /// <summary>
        /// Pokus o stažení souboru z url. 
        /// </summary>
        /// <param name="url">Url, na které se soubor nachází.</param>
        /// <returns>název souboru pokud se nepovedlo stažení, vyhazuje chybu.</returns>
        public string downloadFileFromUrl(string url)
        {
            if (FileDownloader != null && !string.IsNullOrEmpty(url))
            {
                // Downloads into the import source-file folder and returns whatever the downloader
                // reports.
                return FileDownloader.Download(url, Configuration.Channels.Import.Locations.SourceFileLocation);
            }
            return string.Empty;
        }

        /// <summary>
        /// Ujistí se, že existuje složka produktových obrázků.
        /// </summary>
        public void ServerDownloadProductPicturePrepareDirectory()
        {
            // Cesta do složky produktových obrázku
            string pictureRootFolder = Path.Combine(
                Configuration.Channels.Import.Locations.TargetFileLocation, 
                    "Catalogue", "Products", "Pictures");

            // Zkontroluje existenci cílové složky pro zboží
            CreateFolder(pictureRootFolder);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders; the path is returned for
        /// chaining.
        /// </summary>
        private static string CreateFolder(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Stáhne produktový obrázkek do složky produktových obrázků
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string ServerDownloadProductPictureFileFromUrl(string url)
        {
            // Targets the same Catalogue/Products/Pictures folder under the import target-file
            // location that ServerDownloadProductPicturePrepareDirectory creates.
            return ServerDownloadFileFromUrl(url, Path.Combine("Catalogue", "Products", "Pictures"));
        }

        /// <summary>
        /// Downloads below the import target-file folder and returns only the file name, or an
        /// empty string when nothing was downloaded.
        /// </summary>
        public string ServerDownloadFileFromUrl(string url, string dir)
        {
            if (FileDownloader != null && !string.IsNullOrEmpty(url))
            {
                // Defaultní cesta na užitečná data
                string tfl = Configuration.Channels.Import.Locations.TargetFileLocation;
                // Cílová složka
                string pictureRootFolder = Path.Combine(tfl, dir);

                // Stáhne data na server
                string destinationFilePath = FileDownloader.Download(url, pictureRootFolder);

                if (!string.IsNullOrEmpty(destinationFilePath))
                {
                    return Path.GetFileName(destinationFilePath);
                }
            }
            return string.Empty;
        }
        #endregion

        #region XslExtensions


        /// <summary>
        /// Trims and truncates to maxLength characters. Example: "  abcdef " with 3 gives "abc" and
        /// with 10 gives "abcdef". A null value, or maxLength of 0 or less, comes back unchanged
        /// and untrimmed.
        /// </summary>
        public string EnsureMaxLength(string value, int maxLength)
        {
            getShortened(ref value, maxLength);
            return value;
        }

        /// <summary>
        /// Returns true only when characters were cut; trimming alone does not count.
        /// </summary>
        private bool getShortened(ref string value, int maxLength)
        {
            if (value != null && maxLength > 0)
            {
                value = value.Trim();
                if (value.Length > maxLength)
                {
                    value = value.Substring(0, maxLength);
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        
        public string EnsureMaxLength(string value, int maxLength, string recordId, string fieldName)
        {
            // Keeps the value as passed in, before trimming and cutting, so the warning shows what
            // was lost.
            string shortening = value;
            if (getShortened(ref value, maxLength))
            {
                // Logged only when text was actually cut, naming the record and field.
                LogWarningMessage(recordId + ", zkráceno pole " + fieldName + "='" + shortening + "'");
            }
            return value;
        }

        public string StringNormalizeNumber(string number)
        {
            // Replaces decimal commas with dots, so "12,50" becomes "12.50"; grouping is left
            // alone, so "1.234,5" becomes "1.234.5".
            return number.Replace(',', '.');
        }

        #endregion

        #region CSV Data Mapping

        /// <summary>
        /// Named lookup tables shared by the CSV and XML loaders; a table loaded by one can be read
        /// or deleted through the other's methods.
        /// </summary>
        private Dictionary<string, CSVDataMapping> _localCSVDataMappings;

        /// <summary>
        /// Loads a semicolon-separated file whose first line holds the column names into a table
        /// keyed by KeyColumnName, replacing any table of the same name on success. Values are
        /// split on every ';' without quote handling, so a quoted field containing ';' is split as
        /// well.
        /// </summary>
        public void LoadCSVDataMappingFromSimpleFile(string FilePath, string MappingName, string KeyColumnName)
        {
            if (string.IsNullOrEmpty(FilePath) || string.IsNullOrEmpty(MappingName))
            {
                LogWarningMessage("LoadCSVDataMappingFromSimpleFile: parameters empty!");
                return;
            }

            if (!File.Exists(FilePath))
            {
                LogWarningMessage("LoadCSVDataMappingFromSimpleFile: File \"" + FilePath + "\" not exist!");
                return;
            }

            if (_localCSVDataMappings == null)
                _localCSVDataMappings = new Dictionary<string, CSVDataMapping>();

            CSVDataMapping dataMapping = null;

            // FileShare.ReadWrite lets the file be read while another process holds it open for
            // writing.
            using (FileStream stream = File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                try
                {
                    bool headerLine = true;
                    while (!reader.EndOfStream)
                    {
                        string[] values = reader.ReadLine().Split(new char[] { ';' });

                        if (headerLine)
                        {
                            // The header line fixes the column positions; CSVDataMapping throws
                            // when the key column is not among the headers, which lands in the
                            // catch below.
                            dataMapping = new CSVDataMapping(values, KeyColumnName);
                            headerLine = false;
                        }
                        else if (dataMapping != null)
                        {
                            // A data line too short to hold the key column throws here and
                            // discards the whole table.
                            dataMapping.Add(values);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogWarningMessage("LoadCSVDataMappingFromSimpleFile: File \"" + FilePath + "\" error: " + e.ToString());
                    // On any failure a warning is logged and the table is dropped, leaving an
                    // earlier table of the same name in place.
                    dataMapping = null;
                }
            }

            if (dataMapping != null)
                _localCSVDataMappings[MappingName] = dataMapping;
        }

        public void DeleteCSVDataMapping(string MappingName)
        {
            if (_localCSVDataMappings != null && _localCSVDataMappings.ContainsKey(MappingName))
                _localCSVDataMappings.Remove(MappingName);
        }

        public int GetCountCSVDataMapping(string MappingName, string KeyColumnValue)
        {
            // Number of rows with the given key value; 0 when the table or the key is unknown.
            if (_localCSVDataMappings != null && _localCSVDataMappings.ContainsKey(MappingName))
                return _localCSVDataMappings[MappingName].GetCount(KeyColumnValue);

            return 0;
        }

        public string GetCSVDataMappingColumn(string MappingName, string KeyColumnValue, int RowIndex, string ColumnName)
        {
            // Empty string when the table, key, row index or column is unknown.
            if (_localCSVDataMappings != null && _localCSVDataMappings.ContainsKey(MappingName))
                return _localCSVDataMappings[MappingName].GetDataColumn(KeyColumnValue, RowIndex, ColumnName);

            return string.Empty;
        }

        /// <summary>
        /// Nahradí v řetězci <paramref name="FormatColumnNames"/> výrazy {jméno sloupce} hodnotami daného řádku.
        /// </summary>
        public string GetFormatedCSVDataMappingColumn(string MappingName, string KeyColumnValue, int RowIndex, string FormatColumnNames)
        {
            // Replaces each {column} placeholder with that column's value in the chosen row.
            // Example: "{Name} ({Code})" splits on '{' into "", "Name} (" and "Code})", giving the
            // columns Name and Code. Unknown columns become empty, and an unknown table leaves the
            // format unchanged.
            string result = FormatColumnNames;

            if (_localCSVDataMappings != null && _localCSVDataMappings.ContainsKey(MappingName))
            {
                CSVDataMapping dataMapping = _localCSVDataMappings[MappingName];

                foreach (string part in FormatColumnNames.Split(new char[] { '{' }))
                {
                    int endIndex = part.IndexOf('}');
                    // Pieces without a closing brace are literal text and are left alone.
                    if (endIndex == -1)
                        continue;

                    string columnName = part.Substring(0, endIndex);
                    string columnValue = dataMapping.GetDataColumn(KeyColumnValue, RowIndex, columnName);
                    // Replaces every occurrence of the placeholder at once, so a column named
                    // twice is looked up twice but yields the same value.
                    result = result.Replace("{" + columnName + "}", columnValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Formats every row for the key and joins them with RowSeparator; two rows give row0,
        /// separator, row1, and an unknown key gives an empty string.
        /// </summary>
        public string GetAllFormatedCSVDataMappingColumn(string MappingName, string KeyColumnValue, string FormatColumnNames, string RowSeparator)
        {
            StringBuilder sb = new StringBuilder();

            if (_localCSVDataMappings != null && _localCSVDataMappings.ContainsKey(MappingName))
            {
                int count = GetCountCSVDataMapping(MappingName, KeyColumnValue);
                for (int rowIndex = 0; rowIndex < count; rowIndex++)
                {
                    if (rowIndex > 0)
                        sb.Append(RowSeparator);

                    sb.Append(GetFormatedCSVDataMappingColumn(MappingName, KeyColumnValue, rowIndex, FormatColumnNames));
                }
            }

            return sb.ToString();
        }

        #endregion

        #region XML Data Mapping

        /// <summary>
        /// Streams the XML file with XPathReader and adds one row per element matching ItemsPath.
        /// The columns are the ';'-separated names in RequiredTagItemsPath plus KeyTagPath if
        /// missing; each value is the inner text of the first element of that name inside the item,
        /// or empty. When IgnoreEmptyKeyTagValue is set, items with an empty key are skipped.
        /// </summary>
        public void LoadXMLDataMappingFromSimpleFile(string FilePath, string MappingName, string ItemsPath, string KeyTagPath, bool IgnoreEmptyKeyTagValue, string RequiredTagItemsPath)
        {
            if (string.IsNullOrEmpty(FilePath) || string.IsNullOrEmpty(MappingName) || string.IsNullOrEmpty(ItemsPath)
                || string.IsNullOrEmpty(KeyTagPath) || string.IsNullOrEmpty(RequiredTagItemsPath))
            {
                LogWarningMessage("LoadXMLDataMappingFromSimpleFile: parameters empty!");
                return;
            }

            if (!File.Exists(FilePath))
            {
                LogWarningMessage("LoadXMLDataMappingFromSimpleFile: File \"" + FilePath + "\" not exist!");
                return;
            }

            if (_localCSVDataMappings == null)
                _localCSVDataMappings = new Dictionary<string, CSVDataMapping>();

            CSVDataMapping dataMapping = null;

            try
            {
                // Columns come from the parameters, so unlike the CSV loader no header is read and
                // the key column always exists.
                List<string> tagNames = new List<string>(RequiredTagItemsPath.Split(new char[] { ';' }));
                if (!tagNames.Contains(KeyTagPath))
                    tagNames.Add(KeyTagPath);

                string[] columnNames = tagNames.ToArray();

                dataMapping = new CSVDataMapping(columnNames, KeyTagPath);

                using (XPathReader reader = new XPathReader(FilePath, ItemsPath))
                {
                    while (reader.ReadUntilMatch(false))
                    {
                        // Each item is loaded into its own document so GetElementsByTagName
                        // searches only within that item.
                        XmlDocument itemDocument = new XmlDocument();
                        itemDocument.LoadXml(reader.ReadOuterXml());

                        List<string> values = new List<string>();
                        foreach (string tagName in columnNames)
                        {
                            XmlNodeList nodes = itemDocument.GetElementsByTagName(tagName);
                            values.Add(nodes.Count > 0 ? nodes[0].InnerText : string.Empty);
                        }

                        dataMapping.Add(values.ToArray(), IgnoreEmptyKeyTagValue);
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the whole table is discarded, and any earlier table of that name
                // stays in place.
                LogWarningMessage("LoadXMLDataMappingFromSimpleFile: File \"" + FilePath + "\" error: " + e.ToString());
                dataMapping = null;
            }

            if (dataMapping != null)
                _localCSVDataMappings[MappingName] = dataMapping;
        }

        public void DeleteXMLDataMapping(string MappingName)
        {
            // XML tables share storage with the CSV ones, so these wrappers simply forward.
            DeleteCSVDataMapping(MappingName);
        }

        public int GetCountXMLDataMapping(string MappingName, string KeyTagPath)
        {
            // The second argument is the key value to count, not a tag name.
            return GetCountCSVDataMapping(MappingName, KeyTagPath);
        }

        public string GetXMLDataMappingTagValue(string MappingName, string KeyTagPathValue, int DataIndex, string RequiredTagItemsPath)
        {
            return GetCSVDataMappingColumn(MappingName, KeyTagPathValue, DataIndex, RequiredTagItemsPath);
        }

        public string GetFormatedXMLDataMappingTag(string MappingName, string KeyTagPathValue, int DataIndex, string FormatRequiredTagItemsPath)
        {
            return GetFormatedCSVDataMappingColumn(MappingName, KeyTagPathValue, DataIndex, FormatRequiredTagItemsPath);
        }

        public string GetAllFormatedXMLDataMappingTag(string MappingName, string KeyTagPathValue, string FormatRequiredTagItemsPath, string TagPathSeparator)
        {
            return GetAllFormatedCSVDataMappingColumn(MappingName, KeyTagPathValue, FormatRequiredTagItemsPath, TagPathSeparator);
        }

        #endregion

        #region Order ExtraPay

        /// <summary>
        /// Parsed extra-pay lists by name; each getter below reads a different pair of sums from
        /// the stored list.
        /// </summary>
        private Dictionary<string, ExtraPay.OrderExtraPaylist> _localOrderExtraPays;

        /// <summary>
        /// Parses an order's extra-pay XML with ExtraPay.ParseExtraPay and stores it under
        /// ExtraPayName, replacing an earlier list of that name.
        /// </summary>
        public void LoadOrderExtraPay(string xmlExtraPay, string ExtraPayName)
        {
            if (_localOrderExtraPays == null)
                _localOrderExtraPays = new Dictionary<string, ExtraPay.OrderExtraPaylist>();

            if (string.IsNullOrEmpty(xmlExtraPay) || string.IsNullOrEmpty(ExtraPayName))
            {
                LogWarningMessage("LoadOrderExtraPay: parameters empty!");
                // Empty arguments or a parse error log a warning and leave any earlier list of
                // that name in place, so the getters may still return its values.
                return;
            }

            ExtraPay.OrderExtraPaylist extraPayList = null;
            try
            {
                extraPayList = ExtraPay.ParseExtraPay(xmlExtraPay);
            }
            catch (Exception e)
            {
                LogWarningMessage("LoadOrderExtraPay: ParseExtraPay error: " + e.ToString());
                return;
            }

            if (extraPayList != null)
                _localOrderExtraPays[ExtraPayName] = extraPayList;
        }

        public void DeleteOrderExtraPay(string ExtraPayName)
        {
            if (_localOrderExtraPays != null && _localOrderExtraPays.ContainsKey(ExtraPayName))
                _localOrderExtraPays.Remove(ExtraPayName);
        }

        private ExtraPay.OrderExtraPaylist GetOrderExtraPayList(string ExtraPayName)
        {
            if (_localOrderExtraPays != null && _localOrderExtraPays.ContainsKey(ExtraPayName))
                return _localOrderExtraPays[ExtraPayName];

            return null;
        }

        public double GetOrderSettlingExtraPay(string ExtraPayName, bool WithVAT)
        {
            ExtraPay.OrderExtraPaylist extraPayList = GetOrderExtraPayList(ExtraPayName);
            if (extraPayList == null)
                return 0.0;

            // Returns the with-VAT or without-VAT sum, or 0.0 when no list of that name was
            // loaded.
            return WithVAT ? extraPayList.SumWithVat_101 : extraPayList.Sum_101;
        }

        public double GetOrderAuthorExtraPay(string ExtraPayName, bool WithVAT)
        {
            ExtraPay.OrderExtraPaylist extraPayList = GetOrderExtraPayList(ExtraPayName);
            if (extraPayList == null)
                return 0.0;

            return WithVAT ? extraPayList.SumWithVat_102 : extraPayList.Sum_102;
        }

        public double GetOrderUserExtraPay1(string ExtraPayName, bool WithVAT)
        {
            ExtraPay.OrderExtraPaylist extraPayList = GetOrderExtraPayList(ExtraPayName);
            if (extraPayList == null)
                return 0.0;

            return WithVAT ? extraPayList.SumWithVat_103 : extraPayList.Sum_103;
        }

        public double GetOrderUserExtraPay2(string ExtraPayName, bool WithVAT)
        {
            ExtraPay.OrderExtraPaylist extraPayList = GetOrderExtraPayList(ExtraPayName);
            if (extraPayList == null)
                return 0.0;

            return WithVAT ? extraPayList.SumWithVat_104 : extraPayList.Sum_104;
        }

        public double GetOrderUserExtraPay3(string ExtraPayName, bool WithVAT)
        {
            ExtraPay.OrderExtraPaylist extraPayList = GetOrderExtraPayList(ExtraPayName);
            if (extraPayList == null)
                return 0.0;

            return WithVAT ? extraPayList.SumWithVat_105 : extraPayList.Sum_105;
        }

        #endregion

        #region Order State

        /// <summary>
        /// Null until InitializeOrderStateDisabled runs; while null, no state counts as disabled.
        /// </summary>
        private List<EnumOrderState> _OrderStateExportDisable;

        /// <summary>
        /// Rebuilds the list from the ';'-separated OrderStateExportDisable preference, parsing
        /// names case-insensitively.
        /// </summary>
        public void InitializeOrderStateDisabled()
        {
            _OrderStateExportDisable = new List<EnumOrderState>();

            string disabledStates = Configuration.PreferenceWraper.OrderStateExportDisable;
            if (string.IsNullOrEmpty(disabledStates))
                return;

            foreach (string stateName in disabledStates.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    // Names that are not EnumOrderState members make Enum.Parse throw and are
                    // skipped, so one typo does not disable the rest.
                    _OrderStateExportDisable.Add((EnumOrderState)Enum.Parse(typeof(EnumOrderState), stateName, true));
                }
                catch
                {
                    // neznámý stav se ignoruje
                }
            }
        }

        /// <summary>
        /// Expects the numeric state value as text; a non-numeric string or an undefined value
        /// gives false.
        /// </summary>
        public bool IsOrderStateDisabledForExport(string strState)
        {
            if (_OrderStateExportDisable == null)
                return false;

            int stateValue;
            if (int.TryParse(strState, out stateValue))
            {
                EnumOrderState state = (EnumOrderState)Enum.ToObject(typeof(EnumOrderState), stateValue);
                if (Enum.IsDefined(typeof(EnumOrderState), state))
                    return _OrderStateExportDisable.Contains(state);
            }

            return false;
        }

        public string OrderStateToString(string strState)
        {
            int stateValue;
            if (int.TryParse(strState, out stateValue))
            {
                // Turns a numeric state into its member name; any other text, or an undefined
                // value, gives "Unknown".
                EnumOrderState state = (EnumOrderState)Enum.ToObject(typeof(EnumOrderState), stateValue);
                if (Enum.IsDefined(typeof(EnumOrderState), state))
                    return state.ToString();
            }

            return "Unknown";
        }

        #endregion

        #region Vat Rate

        /// <summary>
        /// Running maximum of integer VAT rates seen since the last reset; starts at 0.
        /// </summary>
        private int iMaxVatrate = 0;

        public void ResetVatRateMaxValue()
        {
            iMaxVatrate = 0;
        }

        public int GetVatRateMaxValue()
        {
            return iMaxVatrate;
        }

        public void SetVatRateMaxValue(string pValue)
        {
            int vatRate;
            // Text that is not a whole integer, such as "21.5" or "", is ignored, as are values
            // not above the current maximum. Example: after a reset, "10", "21" and "15" leave 21.
            if (int.TryParse(pValue, out vatRate) && vatRate > iMaxVatrate)
                iMaxVatrate = vatRate;
        }

        #endregion

        public string GetImportEndPriceListUID()
        {
            return Configuration.PreferenceWraper.ImportEndPriceListUID;
        }

        #region CSV Data Mapping class

        /// <summary>
        /// Row store used by both the CSV and the XML lookups: fixed column names, rows grouped by
        /// key value in insertion order, and column positions resolved by name.
        /// </summary>
        internal class CSVDataMapping
        {
            string[] _columnNames;
            string _keyColumnname;
            int _keyColumnIndex;
            Dictionary<string, List<string[]>> _mapping;
            /// <summary>
            /// Maps a column name to its index; for duplicate names the first position wins.
            /// </summary>
            Dictionary<string, int> _columnIndexMapping;

            /// <summary>
            /// Resolves the key column index once. Throws when no column names are given or when no
            /// column equals the key name; an empty or null key name matches only a column with an
            /// empty name.
            /// </summary>
            public CSVDataMapping(string[] ColumnNames, string KeyColumnname)
            {
                if (ColumnNames == null || ColumnNames.Length == 0)
                    throw new Exception("DataMapping: Empty ColumnNames!");

                _columnNames = ColumnNames;
                _mapping = new Dictionary<string, List<string[]>>();
                _columnIndexMapping = new Dictionary<string, int>();
                _keyColumnIndex = 0;
                if (string.IsNullOrEmpty(KeyColumnname))
                {
                    _keyColumnname = string.Empty;
                }
                else
                {
                    _keyColumnname = KeyColumnname;
                }

                bool KeyColumnFound = false;
                for (int i = 0; i < _columnNames.Length; i++)
                {
                    // Because duplicates are skipped, only the first column of a given name can
                    // become the key.
                    if (!_columnIndexMapping.ContainsKey(_columnNames[i]))
                    {
                        _columnIndexMapping.Add(_columnNames[i], i);
                        if (_columnNames[i] == _keyColumnname)
                        {
                            _keyColumnIndex = i;
                            KeyColumnFound = true;
                        }
                    }
                }
                if (!KeyColumnFound) throw new Exception("DataMapping: KeyColumn not found!");
            }

            public void Add(string[] ColumnValues)
            {
                Add(ColumnValues, false);
            }

            /// <summary>
            /// Adds a row under its key value; null or empty arrays are ignored, and an array too
            /// short to contain the key column throws.
            /// </summary>
            public void Add(string[] ColumnValues, bool IgnoreEmptyKey)
            {
                if (ColumnValues == null || ColumnValues.Length == 0)
                    return;

                if (!(ColumnValues.Length > _keyColumnIndex))
                    throw new Exception("DataMapping: Short ColumnValues!");

                string key = ColumnValues[_keyColumnIndex];
                // With IgnoreEmptyKey, rows whose key is empty are dropped; otherwise they are
                // stored under that key like any other.
                if ((!IgnoreEmptyKey) || (IgnoreEmptyKey && (!string.IsNullOrEmpty(key))))
                {

                    // Rows sharing a key are appended in order, so row index 0 is the first such
                    // row in the file.
                    if (_mapping.ContainsKey(key))
                    {
                        _mapping[key].Add(ColumnValues);
                    }
                    else
                    {
                        List<string[]> rows = new List<string[]>();
                        rows.Add(ColumnValues);
                        _mapping.Add(key, rows);
                    }

                }
            }

            public int GetCount(string KeyColumnValue)
            {
                if (_mapping.ContainsKey(KeyColumnValue))
                {
                    return _mapping[KeyColumnValue].Count;
                }
                
                return 0;
            }

            public string GetDataColumn(string KeyColumnValue, int RowIndex, string ColumnName)
            {
                if (_mapping.ContainsKey(KeyColumnValue))
                {
                    // Returns an empty string when the key, the row index or the column name is
                    // unknown.
                    if (RowIndex >= 0 && RowIndex < _mapping[KeyColumnValue].Count)
                    {
                        if (_columnIndexMapping.ContainsKey(ColumnName))
                        {
                            return _mapping[KeyColumnValue][RowIndex][_columnIndexMapping[ColumnName]];
                        }
                    }
                }

                return string.Empty;
            }
        }

        #endregion
    }
}
