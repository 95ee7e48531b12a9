/*
 * Drives the Pohoda side of an exchange. Select clears the working folders, then either copies
 * externally produced data files into place or writes an INI file and XSLT-generated request files
 * and runs the Pohoda application, and finally checks that the expected source files exist. Update
 * writes the INI file, runs the application only when data were exported, and reads the response
 * files through AnalyzeUpdateResult to set per-record states, external IDs and relation links.
 * Both methods read xml_err.xml from the log directory after the run, and both report their
 * outcome through the base class's completed and failed events instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;

using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Provider;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;

using Quaretix.InShop.PohodaConnectors.Utils;

namespace Quaretix.InShop.PohodaConnectors
{
    public class PohodaDataProvider : ProcessDataProvider
    {
        public PohodaDataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {

        }

        /// <summary>
        /// Any exception from the steps below is caught and reported through OnSelectFailed,
        /// including the login failure thrown by AnalyzeLoginAndOtherErrors and the missing-file
        /// check; OnSelectCompleted is raised only when every step has passed.
        /// </summary>
        public override void Select(Channel channel)
        {
            try
            {
                debugMessage($"starting Select");

                // An empty log path skips both the preparation of the log directory and the later
                // analysis of xml_err.xml.
                String logDirectory = PohodaSetuper.GetLogPath(channel.Binding.Address);
                debugMessage($"Select: logDirectory: {logDirectory}");

                if (!String.IsNullOrEmpty(logDirectory))
                {

                    new DirectoryInfo(logDirectory).Clear("xml_err.xml");
                }

                // The four working locations are cleared before any file for this run is copied or
                // generated.
                channel.Locations.TemplateLocation.Clear();
                channel.Locations.SourceDataLocation.Clear();
                channel.Locations.TargetDataLocation.Clear();
                channel.Locations.RequestLocation.Clear();

                // When the preference is set, nothing is generated and Pohoda is not started; the
                // prepared files are only copied into the source-data location.
                if (Configuration.PreferenceWraper.ImportDataFromFiles)
                {
                    // soubory vygenerovala externi aplikace
                    CopyFiles(channel.Locations);
                }
                else
                {
                    // vygenerovat INI soubor
                    GenerateIniFile(channel);

                    // vygenerovat soubory pozadavku
                    GenerateRequests(channel.Locations.RequestLocation, channel.Entites);

                    // spustit Pohoda aplikaci
                    CallApplication(channel.Binding, channel.Entites);

                }

                // Runs in both branches; a single login-failure error throws here and ends in
                // OnSelectFailed before the file check.
                if (!String.IsNullOrEmpty(logDirectory))
                    AnalyzeLoginAndOtherErrors(Path.Combine(logDirectory, "xml_err.xml"));
                
                // pokud nebyly vystupni soubory nalezeny, je to chyba - CHECK_EXISTS
                if (!CheckFiles(CheckFilesMethod.Exists, GetSourceDataFilesWithCheckAttribute(channel,channel.Entites)))
                    throw new DataProviderException("Aplikace Pohoda nevygenerovala požadované datové soubory.");

                // vyvolat ukonceni tohoto stavu
                OnSelectCompleted(new EventArgs<States>(States.Success));
            }
            catch (Exception ex)
            {
                debugMessage($"select failed, error: {ex.Message}");

                OnSelectFailed(new EventArgs<Exception>(ex));
            }
        }

        /// <summary>
        /// Copies each configured external file into the trimmed source-data location under a fixed
        /// template name, overwriting any existing file; unset paths are skipped. Customer and
        /// order data are single paths, while product data is a pipe-separated list that must hold
        /// exactly six entries.
        /// </summary>
        protected void CopyFiles(Locations loc)
        {
            // pokud mely byt soubory vygenerovany mimo program, tak je ted jen se nakopiruji 

            if (!string.IsNullOrEmpty(loc.SourceFileCustomerData))
            {
                File.Copy(loc.SourceFileCustomerData, Path.Combine(loc.SourceDataLocation.Trim(), "CustomerImportRequestTemplate.xml"), true);
            }

            if (!string.IsNullOrEmpty(loc.SourceFileOrderData))
            {
                File.Copy(loc.SourceFileOrderData, Path.Combine(loc.SourceDataLocation.Trim(), "OrderImportRequestTemplate.xml"), true);
            }

            if (!string.IsNullOrEmpty(loc.SourceFileProductData))
            {

                string productPath, propsPath, areaPath, ipricePath, apricePath, extraPayPath;

                // Entries are taken by position: product, properties, levels, individual price
                // list, action price list, settling extra pay. For example "p.xml||l.xml|||"
                // copies p.xml to ProductImportRequestTemplate.xml and l.xml to
                // LevelsImportRequestTemplate.xml. A string with any other number of entries
                // copies no product file and raises no error.
                string[] sour = loc.SourceFileProductData.Split('|');
                if (sour.Length == 6)
                {
                    productPath = sour[0];
                    propsPath = sour[1];
                    areaPath = sour[2];
                    ipricePath = sour[3];
                    apricePath = sour[4];
                    extraPayPath = sour[5];

                    if (!string.IsNullOrEmpty(productPath))
                    {
                        File.Copy(productPath, Path.Combine(loc.SourceDataLocation.Trim(), "ProductImportRequestTemplate.xml"), true);
                    }

                    if (!string.IsNullOrEmpty(propsPath))
                    {
                        File.Copy(propsPath, Path.Combine(loc.SourceDataLocation.Trim(), "PropertyImportRequestTemplate.xml"), true);
                    }

                    if (!string.IsNullOrEmpty(areaPath))
                    {
                        File.Copy(areaPath, Path.Combine(loc.SourceDataLocation.Trim(), "LevelsImportRequestTemplate.xml"), true);
                    }

                    if (!string.IsNullOrEmpty(ipricePath))
                    {
                        File.Copy(ipricePath, Path.Combine(loc.SourceDataLocation.Trim(), "IndividualPriceListImportRequestTemplate.xml"), true);
                    }

                    if (!string.IsNullOrEmpty(apricePath))
                    {
                        File.Copy(apricePath, Path.Combine(loc.SourceDataLocation.Trim(), "ActionPriceListImportRequestTemplate.xml"), true);
                    }

                    if (!string.IsNullOrEmpty(extraPayPath))
                    {
                        File.Copy(extraPayPath, Path.Combine(loc.SourceDataLocation.Trim(), "SettlingExtraPayRequestTemplate.xml"), true);
                    }

                }
            }
        }

        /// <summary>
        /// The outer finally clears the target, template and request locations after either event
        /// has been raised, whatever the outcome; the source-data location is left as it is. A
        /// failure while clearing is only logged as a warning.
        /// </summary>
        public override void Update(Channel channel)
        {
            try
            {
                try
                {
                    debugMessage($"starting Update");

                    States updateResult = States.Success;

                    /// ZJISTIT, ZDA SOUBOR S LOGEM EXISTUJE
                    /// POKUD ANO, TAK NACIST, ZPRACOVAT A SMAZAT
                    String logDirectory = PohodaSetuper.GetLogPath(channel.Binding.Address);
                    debugMessage($"Update: logDirectory: {logDirectory}");

                    if (!String.IsNullOrEmpty(logDirectory))
                        new DirectoryInfo(logDirectory).Clear("xml_err.xml");

                    // When nothing was exported the program is not started and the update still
                    // completes with Success.
                    if (channel.getAreDataExported())
                    {
                        // Unlike Select, no request files are generated here; only the INI file is
                        // written before Pohoda is started.
                        debugMessage($"Update: data are exported");
                        // vygenerovat INI soubor
                        GenerateIniFile(channel);

                        // spustit Pohoda aplikaci
                        CallApplication(channel.Binding, channel.Entites);

                        if (!String.IsNullOrEmpty(logDirectory))
                            AnalyzeLoginAndOtherErrors(Path.Combine(logDirectory, "xml_err.xml"));

                        // analyzovat vystupni soubory
                        updateResult = AnalyzeUpdateResult(channel);
                        // A non-Success result is logged but still reported through OnUpdateCompleted,
                        // not OnUpdateFailed.
                        if (updateResult != States.Success)
                        {
                            // AnalyzeUpdateResult returns only Success or SuccessWithWarnings, so
                            // this branch means at least one response file was not valid.
                            LogManager.DataProviderMessage(MessageType.Error,
                                string.Format("PRI ANALYZE VYSTUPNICH DAT POHODY SE NEPODARILO OVERIT USPESNE ULOZENI VSECH EXPORTOVANZCH POLOZEK."));
                        }
                    }
                    else
                    {
                        debugMessage($"Update: data are NOT exported, Pohoda nebude spustena");
                        LogManager.DataProviderMessage(MessageType.Info,
                               string.Format("NEBYLA VYEXPORTOVÁNA ŽÁDNÁ DATA, VYNECHÁVÁ SE SPUŠTĚNÍ POHODY."));
                    }

                    debugMessage($"Update: finished, calling OnUpdateCompleted");
                    // Raised before the finally block clears the working locations.
                    OnUpdateCompleted(new EventArgs<States>(updateResult));
                }
                catch (Exception ex)
                {
                    debugMessage($"Error in Update: {ex.ToString()}");
                    OnUpdateFailed(new EventArgs<Exception>(ex));
                }
            }
            finally
            {
                // mazani souboru
                try
                {
                    channel.Locations.TargetDataLocation.Clear();
                    channel.Locations.TemplateLocation.Clear();
                    channel.Locations.RequestLocation.Clear();
                }
                catch (Exception ex)
                {
                    // Cleanup errors are swallowed after logging, so they cannot replace the event
                    // already raised.
                    LogManager.DataProviderMessage(MessageType.Warning, ex.Message);
                }
           }
        }

        /// <summary>
        /// Reads each route's response file, sets per-record state and external ID, and stores ID
        /// links for records that came through Success or SuccessWithWarnings.
        /// </summary>
        protected override States AnalyzeUpdateResult(Channel channel)
        {
            // Starts as Success and can only be lowered to SuccessWithWarnings; per-record
            // failures do not change it.
            States resultState = States.Success;

            foreach (var entity in channel.Entites)
            {
                foreach (Transform transfer in entity.Transfers)
                {
                    foreach (var route in transfer.Routes)
                    {
                        /// POKUD NEMA ROUTE VYSTUP, NEANALYZUJI SE JEHO VSTUPNI SOUBORY
                        /// INSHOP ANALYZUJE JEN SVOJE VLASTNI SOUBORY
                        /// CISLA OBJEDNANVEK, PRODUKTU, KATEGORII, APOD SE DOHLEDAVAJI V SAME POHODE (PRESNEJI SE PRIHLETI - VZDY ALE ULOZI)
                        /// INSHOP SI JE POTOM DO SVYCH TABULEK PROVEDE NEZAVISLE. PP ZE BY PORADI TVORBY OBJEDNANVEK BYL ROZHAZENY
                        if (route.DiscardTargetDataFile) continue;

                        // Response files are read from the request location, not the target-data
                        // location, under the route's TargetDataFile name.
                        String resultFileName = Path.Combine(channel.Locations.RequestLocation, route.TargetDataFile);

                        // backup souboru s logem
                        LogManager.BackupFile(BackupFolder.TargetFiles, resultFileName);

                        ResponsePack response = ResponseParser.Parse(resultFileName);

                        foreach (var item in response.ResponsePackItems)
                        {
                            // The response item ID is tried first as an InShop ID and then as a
                            // record name, both within the route's default relation table; items
                            // matching neither are ignored.
                            TransferRecord record = transfer.GetTransferRecordByInShopID(item.ID, route.DefaultRelationTable);
                            if (record == null)
                            {
                                record = transfer.GetTransferRecordByName(item.ID, route.DefaultRelationTable);
                            }
                            if (record != null)
                            {
                                // This tests the item's own state; the record's final state comes
                                // from item.Response.State in the switch below.
                                if (item.State == ResponseResultState.Ok)
                                {
                                    // uloz externi ID
                                    record.ExternalID = item.Response.ProducedDetails.ID;

                                    foreach (var request in item.Response.ImportDetails)
                                    {
                                        // Error details are appended with no separator, so errors
                                        // 101 and 102 give "101 : a102 : b" after any text already
                                        // in Message.
                                        if (request.State == ResponseResultState.Error)
                                            record.Message += $"{request.Errno} : {request.Note}";

                                        // A warning 601 whose XPath contains ord:carrier is only
                                        // logged, with the order name and the requested value; a
                                        // null ValueReq is shown as an empty string.
                                        if (request.State == ResponseResultState.Warning
                                           && request.Errno == "601"
                                           && request.XPath.Contains("ord:carrier"))
                                        {
                                            string req = "";
                                            if (request.ValueReq != null) req = (string)request.ValueReq;

                                            LogManager.DataProviderMessage(MessageType.Warning, $"U obj. č. {record.Name} je v Pohodě {request.Note.ToLower()} pro dopravu {req} v inShopu.");
                                        };
                                    }

                                    /// POKUD BY MEL RESPONSE STAV CHYBA, 
                                    /// POKUS NEPRESTAL PRACE
                                    /// POKUD UZ BYLA GENEROVANA INFORMACE PRO INSHOP (dalsiWarning), TAK JI
                                    /// NEPREPISOVAT ZPRAVOU, ZE EXPORT SELHAL

                                    // nastav stav na prenesen
                                    switch (item.Response.State)
                                    {
                                        case ResponseResultState.Ok:
                                            record.TransferState = States.Success;
                                            break;
                                        case ResponseResultState.Warning:
                                            record.TransferState = States.SuccessWithWarnings;
                                            break;
                                        // An error response discards the external ID set above, so
                                        // no relation is stored for it.
                                        case ResponseResultState.Error:
                                            record.TransferState = States.Failed;
                                            record.ExternalID = null;
                                            break;
                                    }
                                }
                                else
                                {
                                    // A failed item loses any external ID, and its Message is
                                    // overwritten with the item's note rather than appended to.
                                    record.TransferState = States.Failed;
                                    record.ExternalID = null;
                                    record.Message = item.Note;
                                    // export selhal pri importu. ExportDetaily neanalyzuji protoze neexistuj
                                }

                                // ulozit vazbu
                                if ((record.TransferState == States.Success || record.TransferState == States.SuccessWithWarnings) && (!String.IsNullOrEmpty(record.InShopID) && !String.IsNullOrEmpty(record.ExternalID)) && !String.IsNullOrEmpty(record.Table))
                                {
                                    // A link is stored only for Success or SuccessWithWarnings
                                    // records with non-empty InShopID, ExternalID and Table; the
                                    // transfer time is the local DateTime.Now.
                                    RelationDatabase.Insert(record.InShopID, record.ExternalID, record.Table);
                                    RelationDatabase.UpdateLastTransferTime(record.InShopID, record.ExternalID, record.Table, DateTime.Now);
                                }
                            }
                        }

                        // An invalid response downgrades the overall result to SuccessWithWarnings; record
                        // states already set stay as they are.
                        if (!response.IsValid())
                        { /// vzniklo tady chybejici pole s informaci,
                          /// ze se jedna o chybejici jeden eklektorovat soubor
                            resultState = States.SuccessWithWarnings;

                            // An invalid response whose state is Ok lowers the result without
                            // writing an error entry to the log.
                            if (response.State != ResponseResultState.Ok)
                                LogManager.DataProviderMessage(MessageType.Error, $"{entity.Name} : {Path.GetFileName(resultFileName)} {response.Note} ");
                        }
                    }
                }
            }
            return resultState;
        }

        /// <summary>
        /// Reads the Pohoda error log once: if the file is present it is backed up, parsed and
        /// deleted. Any exception in these steps is ignored. A parse failure leaves the result
        /// null, so nothing is reported; a delete failure leaves the file in place.
        /// </summary>
        private void AnalyzeLoginAndOtherErrors(string sLogFileName)
        {
            ResponsePack vysledek = null;

            try
            {
                if (File.Exists(sLogFileName))
                {
                    // backup souboru s logem
                    LogManager.BackupFile(BackupFolder.TargetFiles, sLogFileName);

                    vysledek = ResponseParser.Parse(sLogFileName);

                    File.Delete(sLogFileName);
                }
            }
            catch { }

            if ((vysledek != null) && (!vysledek.IsValid()))
            {
                List<ErrorDescribe> errors = vysledek.GetErrors();

                foreach (ErrorDescribe error in errors)
                {
                    // Every error is logged except the no-file-to-process message, which is
                    // matched after lower-casing Describe.
                    if (error.Describe.ToLower() != "nebyl nalezen žádný soubor pro zpracování.")
                        LogManager.DataProviderMessage(MessageType.Error, $"Chyba při přihlášení : {error.Describe}");
                }
                // pokud by v souboru xml_err.xml bylo napsano jen text aplikace nemohla prihlasit,
                if (errors.Count == 1)
                    if ((errors[0].Describe.Contains("Nepodařilo se přihlásit")) )
                    {
                        // Only a log with exactly one error that contains the login-failure text
                        // throws, and that error has already been logged above; with two or more
                        // errors nothing is thrown.
                        throw new Quaretix.InShop.DataConnectors.Exceptions.DataProviderException(errors[0].Describe);
               }
            }

        }


        #region Private methods

        /// <summary>
        /// Needs a binding parameter with identifier ini that gives the target path. If it is
        /// missing, DataConnectorException is thrown before the try, so it is not wrapped like the
        /// later failures.
        /// </summary>
        private void GenerateIniFile(Channel channel)
        {
            debugMessage($"starting GenerateIniFile");

            Parameter iniPath = channel.Binding.GetParameterByIdentifier("ini");

            if (iniPath == null)
            {
                debugMessage($"V konfiguraci datoveho konektoru nebyl specifikovan INI soubor");
                throw new DataConnectorException("V konfiguraci datového konektoru nebyl specifikován INI soubor.");
            }

            String path = iniPath.Value;

            try
            {
                IniFileHelper ih = new IniFileHelper();

                foreach (Metadata metadata in channel.Binding.Metadata)
                {
                    // Every binding metadata entry becomes a key in the [XML] section with its
                    // value wrapped in double quotes; for example Name=A, Value=B stores "B" with
                    // the quotes.
                    ih.TrySetValue("[XML]", metadata.Name, String.Format("\"{0}\"", metadata.Value));
                }

                // zapsat do Windows-1250 kodovani
                ih.SaveAs(path, Encoding.GetEncoding("windows-1250"));

                // zalohovat vygenerovany INI soubor
                LogManager.DataProviderMessage(MessageType.Info, String.Format("Vygenerován INI soubor {0}.", path));
                LogManager.BackupFile(BackupFolder.TargetFiles, path);

                debugMessage(String.Format("Vygenerován INI soubor {0}.",  path)); 
            }
            catch (Exception ex)
            {
                debugMessage($"Error v GenerateIniFile: '{ex.Message}', path='{path}'");
                // Any failure while building, saving, logging or backing up the file is wrapped,
                // together with the path, in a DataConnectorException.
                throw new DataConnectorException(String.Format("Nepovedlo se vygenerovat INI soubor {0} pro aplikaci Pohoda.", path), ex);
            }
        }

        /// <summary>
        /// Writes one request file for each query parameter of each entity and returns the written
        /// file names; Select does not use the returned list.
        /// </summary>
        private List<string> GenerateRequests(string requestsFolder, IEnumerable<ExchangeEntity> entites)
        {
            debugMessage($"starting GenerateRequest, requestsFolder='{requestsFolder}'");

            var res = new List<string>();

            // udelat objekty, ktere se preda xslts stylesheetu
            XsltArgumentList xslArg = new XsltArgumentList();
            
            // One extension object is shared by every transform. Its Mode and EntitesName are
            // reset per entity below, so each stylesheet sees the values of the entity being
            // processed.
            PohodaXslExtension xslExtension = new PohodaXslExtension(Configuration, RelationDatabase);
            xslArg.AddExtensionObject("xslExtension", xslExtension);

            // spustit XSLTransform
            XslCompiledTransform transformer = new XslCompiledTransform();

            foreach (var entity in entites)
            {
                xslExtension.Mode = entity.Mode;
                xslExtension.EntitesName = entity.Name;

                foreach (QueryParameter requestParameter in entity.Exchange.Parameters)
                {
                    try
                    {
                        // The parameter value names both the embedded stylesheet and the output
                        // file: value Orders loads resource
                        // Quaretix.InShop.PohodaConnectors.Requests.Orders.xslt and writes
                        // Orders.xml. A missing resource yields a null stream, which
                        // XmlReader.Create rejects, ending in the wrapped exception below.
                        using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"Quaretix.InShop.PohodaConnectors.Requests.{requestParameter.Value}.xslt"))
                        using (XmlReader reader = XmlReader.Create(stream))
                        {

                            // These settings enable the document() function and embedded script,
                            // and XmlUrlResolver lets the stylesheet resolve external resources.
                            transformer.Load(reader, new XsltSettings(true, true), new XmlUrlResolver());

                            string path = Path.Combine(requestsFolder, $"{requestParameter.Value}.xml");
                            using (XmlWriter writer = XmlWriter.Create(path))
                            {
                                // The input is an empty document, so all output comes from the
                                // stylesheet and its extension object.
                                transformer.Transform(new XmlDocument().CreateNavigator(), xslArg, writer);
                                res.Add($"{requestParameter.Value}.xml");
                            }

                            // zalohovat vygenerovany soubor
                            LogManager.BackupFile(BackupFolder.TargetFiles, path);

                            debugMessage($"Vygenerovan pozadavek jako soubor '{path}'");
                            LogManager.DataProviderMessage(MessageType.Info, String.Format("Vygenerovan požadavek jako soubor {0}.", path));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failing parameter aborts generation for all entities; files
                        // already written stay in place.
                        throw new DataConnectorException($"V konfiguraci entity {entity.Name} není buď uveden žádný parametr, nebo je jeho hodnota špatná.", ex);
                    }
                }
            }
            return res;
        }

        #endregion
    }

}
