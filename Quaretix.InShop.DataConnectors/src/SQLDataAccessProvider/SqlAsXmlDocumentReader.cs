/*
 * Turns one named import file into an XML record list that comes from an SQL query, or from a
 * saved list file when the connector skips the query. Load maps the file name to a configured
 * import entity and read mode, opens the import element on the connector and prepares the
 * transform and SQL parameters. RecordNodes then runs the query, transforms the result and caches
 * the node list; getNode and releaseNode fetch and free single records through MyNodes. Release
 * closes the import element with the state gathered so far. Subclasses supply query formatting and
 * the SQL parameters.
 */
namespace Quaretix.InShop.DataConnectors.SQLDataAccessProvider
{
    using Quaretix.InShop.BusinessLayer.BusinessConfig;
    using System;
    using System.IO;
    using System.Xml;
    using DataConnectors.DataExchangeLayer;
    using DataConnectors.Log;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Quaretix.Common;
    using Quaretix.InShop.DataConnectors.DataTransformLayer;

    /// <summary>
    /// Base reader for SQL-backed imports: it keeps the state of one file between Load,
    /// RecordNodes, getNode and Release.
    /// </summary>
    public abstract class SqlAsXmlDocumentReader : IXmlInshopDocumentReader
    {
        /// <summary>
        /// Set by some Load cases; getOuterMode uses it to choose the "bind" or "bind_changes"
        /// state instead of "all" or "changes".
        /// </summary>
        private bool _isBind = false;

        private SqlDataConnector _connector;

        private ExchangeEntity _entityTransfer;

        private Channel _myChannel;

        private States _state;

        private string _filename;

        private XmlDocument _xmlDoc;

        private Mode _modeDataRead;
        /// <summary>
        /// Reset to false on each Load and set by some file kinds; in the full modes getOuterMode
        /// then reports changes instead of all.
        /// </summary>
        private bool _outerStateIsChange = false;

        private XmlElement _documentElement;

        /// <summary>
        /// Empty list built on the first RecordNodes call; it also marks that the query has already
        /// run, so later calls reuse the cached result.
        /// </summary>
        private MyXmlNodeList _myNodelist;

        /// <summary>
        /// Parsed children of the transformed document; when set, RecordNodes returns this instead
        /// of the empty _myNodelist.
        /// </summary>
        private XmlNodeList _nodeList;

        private MyNodes _myNodes;

        private TransformElement _myTransformElement;

        private SqlParameter[] _sqlParametrs;

        PrecompiledDataTransformElement _precompiledTranform;
        private SQLDataProvider _sqlProvider;
        /// <summary>
        /// Record count from RecordNodes, used as the progress maximum when the transformator
        /// reports none.
        /// </summary>
        private int _hashCountForTransform = 0;
        /// <summary>
        /// Written to the root element as the ImportType attribute when not empty; Load resets it
        /// and some file kinds set it to "importdisabled".
        /// </summary>
        private string _importType = string.Empty;

        /// <summary>
        /// Builds the final SQL text; RecordNodes passes the input query's ColumnHashTable, while
        /// createMyNodes passes its Column value.
        /// </summary>
        public abstract string getFormatedQuery(string Query, string Column);

        /// <summary>
        /// Called last in Load, after the transform is ready; the parameters it sets in
        /// SqlParametrs go to the provider and to MyNodes.
        /// </summary>
        public abstract void CreateSqlParameters();

        public abstract string getLastTransferParameterValue();

        /// <summary>
        /// Only used to add the parameter text to the logged command text in RecordNodes.
        /// </summary>
        public abstract string getSqlParametrToLog();

        /// <summary>
        /// Sets every field to its empty starting value and gets the SQL provider from the
        /// connector once; the state starts as Success.
        /// </summary>
        public SqlAsXmlDocumentReader(SqlDataConnector connector)
        {
            _connector = connector;
            _entityTransfer = null;
            _myChannel = null;
            _state = States.Success;
            _filename = string.Empty;
            _xmlDoc = new XmlDocument();
            _modeDataRead = Mode.None;
            _documentElement = null;
            _myNodelist = null;
            _nodeList = null;
            _myNodes = null;
            _myTransformElement = null;
            _sqlParametrs = null;
            _sqlProvider = _connector.GetSqlDataProvider();
        }

        public SqlParameter[] SqlParametrs
        {
            get { return _sqlParametrs; }
            set { _sqlParametrs = value; }
        }

        public ExchangeEntity CurrentTransferEntity
        {
            get { return _entityTransfer; }
        }

        /// <summary>
        /// Raised by ReportStatus, by the forwarded transform progress and by progress from
        /// MyNodes, always with this reader as sender.
        /// </summary>
        public event ProgressEventHandler OnProgress;
        /// <summary>
        /// Expects a path to a file with an extension. A name that matches no case leaves the
        /// entity name empty, so findEntity returns null, nothing is opened and RecordNodes later
        /// returns an empty list.
        /// </summary>
        public void Load(string file)
        {
            // The file name is taken between the last backslash (or slash, under Mono) and the last
            // dot. For example, "C:\in\ORDER.xml" gives index 6 and ext 12, so the name is "ORDER".
            // A path with no dot makes the length negative, and Substring then throws.
            int index = Math.Max(file.LastIndexOf('\\'), file.LastIndexOf('/')) + 1;
            int ext = file.LastIndexOf('.');
            _filename = file.Substring(index, ext - index);
            _outerStateIsChange = false;
            _importType = string.Empty;
            string EntitesName = string.Empty;
            // Each case picks the configured entity name, the read mode and the flags for the root
            // element. Most catalogue files take their mode from the connector's ImportProduct
            // setting, while STORESTATE and PRICELIST always read only changes and the CONVERT
            // files read everything.
            switch (_filename)
            {
                case "CUSTOMER":
                    EntitesName = "ImportCustomer";
                    _modeDataRead = _connector.ImportCustomer;
                    _outerStateIsChange = true;
                    _isBind = false;
                    break;
                case "ORDER":
                    EntitesName = "ImportOrder";
                    _modeDataRead = _connector.ImportOrder;
                    _outerStateIsChange = true;
                    _importType = "importdisabled";
                    break;

                case "PRODUCT":
                    EntitesName = "ImportCatalogue";
                    _modeDataRead = _connector.ImportProduct;
                    break;

                case "PRODUCTFILES":
                case "PRODUCTIMAGES":
                    _outerStateIsChange = true;
                    _modeDataRead = _connector.ImportProduct;
                    EntitesName = "ImportCatalogue";
                    _isBind = true;
                    _importType = "importdisabled";
                    break;

                case "INLEVELS":
                case "PRODUCTPROPERTYREFINEMENTS":
                case "PRODUCTTEXTS":
                case "PRICES":
                    _modeDataRead = _connector.ImportProduct;
                    EntitesName = "ImportCatalogue";
                    _isBind = true;
                    _importType = "importdisabled";
                    break;

                case "COUPLEDPRODUCT":
                    EntitesName = "ImportCatalogue";
                    _modeDataRead = _connector.ImportProduct;
                    _isBind = false;
                    break;

                case "COMPGROUPSFORPRODUCT":
                case "COMPONENTS":
                    EntitesName = "ImportCatalogue";
                    _modeDataRead = _connector.ImportProduct;
                    _isBind = true;
                    _importType = "importdisabled";
                    break;

                case "COMPONENTGROUP":
                    EntitesName = "ImportCatalogue";
                    _modeDataRead = _connector.ImportProduct;
                    _isBind = false;
                    break;

                case "STORESTATE":
                case "STORESTATES":
                    EntitesName = "ImportStoreState";
                    _outerStateIsChange = true;
                    _modeDataRead = Mode.OnlyChange;
                    _importType = "importdisabled";
                    break;

                case "PROPERTY":
                case "PROPERTYTEXTVALUE":
                    EntitesName = "ImportCatalogue";
                    _modeDataRead = _connector.ImportProduct;
                    break;

                case "LEVELS":
                    EntitesName = "ImportCategory";
                    _outerStateIsChange = true;
                    _modeDataRead = _connector.ImportProduct;
                    break;

                case "CONVERT_CUSTOMER":
                case "CONVERT_PRODUCT":
                case "CONVERT_ORDER":
                    EntitesName = "Convert";
                    _modeDataRead = Mode.All;
                    break;
                case "PRICELIST":
                    EntitesName = "ImportPriceList";
                    _modeDataRead = Mode.OnlyChange;
                    break;
            }

            // Everything below needs a configured entity; without one the reader stays idle and
            // Release does nothing.
            _entityTransfer = findEntity(EntitesName);
            if (_entityTransfer != null)
            {
                _myChannel = new Channel();
                _myChannel.Entites.Add(_entityTransfer);

                // True only when the connector has no entity name recorded yet, i.e. on the first
                // Load on this connector.
                bool forceCreateLogFile = (_connector.LastTransferEntitiesName == null);
                _state = _connector.ExecuteImportElementBegin(_myChannel, forceCreateLogFile);
                
                LogManager.LogMessage(MessageType.Info, String.Format("TransformEntity: \"{0}\", ModeDataRead={1}",
                        EntitesName, _modeDataRead));
                
                try
                {
                    // The transfer time and LastTransfer baseline are only set when the entity
                    // changes. For example, PRODUCT followed by PRICES both map to
                    // ImportCatalogue, so the second file reuses the first file's LastTransferNow
                    // and LastTransfer.
                    if (_connector.LastTransferEntitiesName == null || _connector.LastTransferEntitiesName != _entityTransfer.Name)
                    {
                        _connector.LastTransferEntitiesName = _entityTransfer.Name;
                        _connector.LastTransferNow = DateTime.Now;

                        _connector.SetTransferStart(_connector.LastTransferEntitiesName, _connector.LastTransferNow);
                        // Modes whose name contains "WithFiles" record a second start under the
                        // entity name plus "WF", which is the key later read for the baseline.
                        if (_modeDataRead.ToString().Contains("WithFiles"))
                            _connector.SetTransferStart(_connector.LastTransferEntitiesName + "WF", _connector.LastTransferNow);


                        // Change modes read the stored last transfer time for the entity (or its
                        // "WF" key); every other mode uses SqlDateTime.MinValue, so nothing is
                        // excluded by date.
                        if (_modeDataRead == Mode.OnlyChange || _modeDataRead == Mode.OnlyChangeMirror || _modeDataRead == Mode.OnlyChangeWithFiles || _modeDataRead == Mode.OnlyChangeWithFilesMirror)
                        {
                            if (_modeDataRead.ToString().Contains("WithFiles"))
                            {
                                _connector.LastTransfer = _connector.getLastTransfer(_connector.GetDbEngine(), _connector, _connector.LastTransferEntitiesName + "WF");
                            }
                            else
                            {
                                _connector.LastTransfer = _connector.getLastTransfer(_connector.GetDbEngine(), _connector, _connector.LastTransferEntitiesName);
                            }

                            
                        }
                        else
                        {
                            _connector.LastTransfer = SqlDateTime.MinValue;
                        }
                    }

                    // The mode must be set on the entity before PrepareTransformElement and before
                    // the input transform is looked up.
                    _entityTransfer.Mode = _modeDataRead;
                    _connector.DataTransformator.PrepareTransformElement(_entityTransfer, _connector.Configuration.Channels.Import.Locations);
                    _myTransformElement = findInputTranformQuery();

                    // Precompiles the chosen transform once; createMyNodes hands it to MyNodes for
                    // the per-record work.
                    _precompiledTranform = _connector.DataTransformator.GeneratePreCompiledTranform(_myTransformElement);
                    CreateSqlParameters();

                }
                catch (Exception e)
                {
                    // Clearing the entity makes RecordNodes return an empty list and Release skip
                    // the end call. A SqlException is reported as a data select failure; any other
                    // exception counts as a transform failure.
                    _entityTransfer = null;
                    _state = States.Failed;
                    ActionsIdentifier actionsIdentifier = ActionsIdentifier.TransformData;
                    if (e is SqlException)
                        actionsIdentifier = ActionsIdentifier.DataProviderSelectData;
                    _connector.ExecuteImportElementFailed(actionsIdentifier, _myChannel, e);
                }
            }
        }

        /// <summary>
        /// Returns the first import entity whose name matches exactly, case included; an empty or
        /// unknown name gives null.
        /// </summary>
        private ExchangeEntity findEntity(string EntitesName)
        {
            if (!string.IsNullOrEmpty(EntitesName))
            {
                foreach (ExchangeEntity eEntitty in _connector.Configuration.Channels.Import.Entites)
                {
                    if (string.Compare(eEntitty.Name, EntitesName) == 0)
                    {
                        return eEntitty;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Built once, on first access: an element named after the file, with a Mode attribute from
        /// getOuterMode and, when set, an ImportType attribute.
        /// </summary>
        public XmlElement DocumentElement
        {
            get
            {
                if (_documentElement == null)
                {
                    _documentElement = _xmlDoc.CreateElement(_filename);
                    XmlAttribute nodeMode = _xmlDoc.CreateAttribute("Mode");
                    string outerDataMode = getOuterMode();
                    nodeMode.Value = outerDataMode;
                    _documentElement.Attributes.Append(nodeMode);
                    if (!String.IsNullOrEmpty(_importType))
                    {
                        XmlAttribute importType = _xmlDoc.CreateAttribute("ImportType");
                        importType.Value = _importType;
                        _documentElement.Attributes.Append(importType);
                    }
                }
                return _documentElement;
            }
        }

        /// <summary>
        /// Maps the read mode and the two flags to the Mode attribute text. For example,
        /// PRODUCTFILES sets both flags, so Mode.All gives "bind_changes" and Mode.AllMirror gives
        /// "bind". A mode outside the listed ones gives an empty string, or "changes" if
        /// _outerStateIsChange is set.
        /// </summary>
        private string getOuterMode()
        {
            string fileState = string.Empty;
            switch (_modeDataRead)
            {
                case Mode.All:
                case Mode.AllWithFiles:
                    if (_isBind)
                    {
                        fileState = "bind";
                        if (_outerStateIsChange)
                            fileState = "bind_changes";
                    }
                    else
                    {
                        fileState = "all";
                        if (_outerStateIsChange)
                            fileState = "changes";
                    }
                    break;
                case Mode.AllMirror:
                case Mode.AllWithFilesMirror:
                    if (_isBind)
                    {
                        fileState = "bind";
                    }
                    else
                    {
                        fileState = "all";
                    }
                    break;
                case Mode.OnlyChange:
                case Mode.OnlyChangeWithFiles:
                case Mode.OnlyChangeMirror:
                case Mode.OnlyChangeWithFilesMirror:

                    if (_isBind)
                        fileState = "bind_changes";
                    else
                        fileState = "changes";
                    break;
                default:
                    fileState = "";
                    if (_outerStateIsChange)
                        fileState = "changes";
                    break;
            }
            return fileState;
        }

        /// <summary>
        /// Picks the first transfer element for this file name (exact, case-sensitive) that has an
        /// input query with both a ColumnHashTable and a Query; otherwise null, and RecordNodes
        /// then produces no records.
        /// </summary>
        private TransformElement findInputTranformQuery()
        {
            TransformElement inputTransform = null;
            if (_entityTransfer != null && _entityTransfer.TransferElements != null)
            {
                foreach (TransformElement transfrom in _entityTransfer.TransferElements)
                {
                    if (!string.IsNullOrEmpty(transfrom.SourceDataFile) &&
                        string.Compare(transfrom.SourceDataFile, _filename) == 0)
                    {
                        if (transfrom.InputQuery != null &&
                                transfrom.InputQuery.ColumnHashTable != null &&
                                transfrom.InputQuery.Query != null)
                        {
                            inputTransform = transfrom;
                            break;
                        }
                    }
                }
            }
            return inputTransform;
        }

        /// <summary>
        /// Sends a status text with value -1 and maximum 0, prefixed with "MSX: ".
        /// </summary>
        private void ReportStatus(string status)
        {
            if (OnProgress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(-1, 0, "MSX: " + status);
                OnProgress(this, args);
            }
        }

        /// <summary>
        /// Lazy: the query and transform run only on the first access, and later calls return the
        /// cached list. After a failure the failed state is reported, the import element is ended
        /// and the exception is rethrown. A later call finds _myNodelist set and returns the empty
        /// list without retrying.
        /// </summary>
        public XmlNodeList RecordNodes
        {
            get
            {
                if (_myNodelist == null)
                {
                    try
                    {
                        _myNodelist = new MyXmlNodeList();
                        if (_entityTransfer != null)
                        {
                            if (_myTransformElement != null)
                            {
                                {
                                    int numRecords = 0;
                                    MemoryStream inSqlStream;
                                    // With SkipES off, the data comes from the database; otherwise
                                    // it is read from "List-<SourceDataFile>.xml" in the
                                    // connector's folder, and numRecords stays 0.
                                    if (_connector.SkipES == false)
                                    {
                                        // The query for the current mode is preferred; the input
                                        // query's default Query is used when the mode has none.
                                        string source = _myTransformElement.InputQuery.getQuery(_modeDataRead);
                                        if (String.IsNullOrEmpty(source))
                                        {
                                            source = _myTransformElement.InputQuery.Query;
                                        }

                                        string query = getFormatedQuery(source, _myTransformElement.InputQuery.ColumnHashTable);
                                        ReportStatus("opening list");
                                        Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects.SQLObjectTable TransferCustomerQueryResult = _sqlProvider.CreateObjTableAsArrayOfOneArgument(query, _sqlParametrs);
                                        // The count taken here is the number of Columns on the
                                        // result table, and it is used both for the empty-result
                                        // log and as the progress maximum.
                                        numRecords = TransferCustomerQueryResult.Columns.Count;
                                        // An empty result is logged as a Warning only for the full
                                        // modes on PRODUCT or CUSTOMER (compared
                                        // case-insensitively); every other case is logged as Info.
                                        if (numRecords == 0 && !String.IsNullOrEmpty(query))
                                        {
                                            if (_modeDataRead == Mode.All || _modeDataRead == Mode.AllWithFiles || _modeDataRead == Mode.AllMirror || _modeDataRead == Mode.AllWithFilesMirror)
                                            {
                                                if (_myTransformElement.SourceDataFile.ToUpper() == "PRODUCT" || _myTransformElement.SourceDataFile.ToUpper() == "CUSTOMER")
                                                    LogManager.LogMessage(MessageType.Warning, String.Format("Dotaz na {0} nevrací žádná data.", _myTransformElement.SourceDataFile));
                                                else
                                                    LogManager.LogMessage(MessageType.Info, String.Format("Dotaz na {0} nevrací žádná data.", _myTransformElement.SourceDataFile));
                                            }
                                            else
                                                LogManager.LogMessage(MessageType.Info, String.Format("Dotaz na {0} nevrací žádná data.", _myTransformElement.SourceDataFile));
                                        }

                                        string LastTransferParamVal = getLastTransferParameterValue();
                                        // The command text is set before Save. It joins a
                                        // @LastTransfer declaration with the value from
                                        // getLastTransferParameterValue, the parameter text and
                                        // the query, so the statement can be read back.
                                        TransferCustomerQueryResult.CommandText = "Declare @LastTransfer='" + LastTransferParamVal + "';\n" + getSqlParametrToLog() + "\n" + query;

                                        inSqlStream = TransferCustomerQueryResult.Save();

                                    }
                                    else
                                    {
                                        LogManager.TransformMessage(MessageType.Info, @"Buse importovat ze slozky: " + _connector.FolderPath);
                                        inSqlStream = new MemoryStream(File.ReadAllBytes(Path.Combine(_connector.FolderPath, "List-" + _myTransformElement.SourceDataFile + ".xml")));
                                    }

                                    // Stores the untransformed list under SourceFiles in the
                                    // current log folder; a failed write is only printed and does
                                    // not stop the import.
                                    string tempListFilename = saveXmlNodeToFile(inSqlStream, "SourceFiles", "List-", _myTransformElement.SourceDataFile, 0, null);

                                    MemoryStream outSqlStream = null;
                                    ReportStatus("starting transform list");
                                    // The handler is attached only for the length of
                                    // TransformStream. Removing it with a new delegate works
                                    // because C# delegates with the same target and method compare
                                    // equal.
                                    _connector.DataTransformator.TransformProgress += new ProgressEventHandler(DataTransformator_TransformProgress);
                                    try
                                    {
                                        _hashCountForTransform = numRecords;
                                        outSqlStream = _connector.DataTransformator.TransformStream(true, inSqlStream, _myTransformElement, _myTransformElement.InputQuery.Route, true);
                                    }
                                    finally
                                    {
                                        _connector.DataTransformator.TransformProgress -= new ProgressEventHandler(DataTransformator_TransformProgress);
                                    }
                                    if (outSqlStream != null)
                                    {
                                        string tempListFilename1 = saveXmlNodeToFile(outSqlStream, "TargetFiles", "List-", _myTransformElement.SourceDataFile, 0, null);

                                        // The saved target copy leaves the stream at its end;
                                        // getNodeListFromStream rewinds it before parsing.
                                        _nodeList = getNodeListFromStream(outSqlStream);
                                        createMyNodes(_nodeList, _myTransformElement);

                                        ReportStatus("data prepared");

                                        // Logs when the query returned data but the transform kept
                                        // no records, with the same Warning and Info split as the
                                        // empty-query case.
                                        if (numRecords > 0 && _nodeList.Count == 0)
                                        {
                                            if (_modeDataRead == Mode.All || _modeDataRead == Mode.AllWithFiles || _modeDataRead == Mode.AllMirror || _modeDataRead == Mode.AllWithFilesMirror)
                                            {
                                                if (_myTransformElement.SourceDataFile.ToUpper() == "PRODUCT" || _myTransformElement.SourceDataFile.ToUpper() == "CUSTOMER")
                                                    LogManager.LogMessage(MessageType.Warning, String.Format("Dotaz na {0} vrací {1} záznamů, ale po transformaci je seznam prázdný.", _myTransformElement.SourceDataFile, numRecords.ToString()));
                                                else
                                                    LogManager.LogMessage(MessageType.Info, String.Format("Dotaz na {0} vrací {1} záznamů, ale po transformaci je seznam prázdný.", _myTransformElement.SourceDataFile, numRecords.ToString()));
                                            }
                                            else
                                                LogManager.LogMessage(MessageType.Info, String.Format("Dotaz na {0} vrací {1} záznamů, ale po transformaci je seznam prázdný.", _myTransformElement.SourceDataFile, numRecords.ToString()));

                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        _state = States.Failed;
                        ActionsIdentifier actionsIdentifier = ActionsIdentifier.TransformData;
                        if (exception is SqlException)
                        {
                            actionsIdentifier = ActionsIdentifier.DataProviderSelectData;
                        }
                        _connector.ExecuteImportElementFailed(actionsIdentifier, _myChannel, exception);

                        _connector.ExecuteImportElementEnd(_myChannel, States.Failed);
                        throw;
                    }
                }

                if (_nodeList != null)
                    return _nodeList;

                return _myNodelist;
            }
        }

        /// <summary>
        /// Passes transform progress on to OnProgress. A maximum of zero or less is replaced by
        /// _hashCountForTransform, so MaxCount 0 with 12 counted gives a maximum of 12; the state
        /// text defaults to "MSX: transform list" unless the event carries a string.
        /// </summary>
        void DataTransformator_TransformProgress(object sender, ProgressEventArgs e)
        {
            if (OnProgress != null)
            {
                int progressValue = e.ProgressPercentage;
                int progressMax = e.MaxCount;
                if (!(progressMax > 0))
                    progressMax = _hashCountForTransform;
                string state = "MSX: transform list";
                if (e.UserState is string)
                    state = e.UserState as string;
                ProgressEventArgs args = new ProgressEventArgs(progressValue, progressMax, state);
                OnProgress(this, args);
            }
        }

        /// <summary>
        /// Returns null until RecordNodes has built MyNodes. Any failure is logged with the
        /// record's hash node, marks the reader failed and is rethrown. The import element is ended
        /// only when the exception is an EXmlInshopDocumentReader with breakOnError set.
        /// </summary>
        public XmlNode getNode(int index)
        {
            XmlNode node = null;
            if (_myNodes != null)
            {
                try
                {
                    node = _myNodes.getMyNode(index, this._connector.SkipES, this._connector.FolderPath);
                }
                catch (Exception exception)
                {
                    LogManager.TransformMessage(MessageType.Error, String.Format("Failed to load HashNode: {0}", _myNodes.getHashNode(index)));
                    
                    ActionsIdentifier actionsIdentifier = ActionsIdentifier.TransformData;
                    if (exception is SqlException)
                        actionsIdentifier = ActionsIdentifier.DataProviderSelectData;
                    _state = States.Failed;
                    _connector.ExecuteImportElementFailed(actionsIdentifier, _myChannel, exception);

                    bool endElement = false;
                    {
                        EXmlInshopDocumentReader connEx = exception as EXmlInshopDocumentReader;
                        if (connEx != null && connEx.breakOnError == true)
                            endElement = true;
                    }
                    
                    if (endElement)
                    {
                        _connector.ExecuteImportElementEnd(_myChannel, States.Failed);
                    }
                    throw;
                }
            }
            return node;
        }

        /// <summary>
        /// Lets MyNodes drop one record; it does nothing before RecordNodes has built the records.
        /// </summary>
        public void releaseNode(int index)
        {
            if (_myNodes != null)
            {
                _myNodes.deleteMyNode(index);
            }
        }

        /// <summary>
        /// Must be the last call: it frees the record store and ends the import element with the
        /// current state, which stays Success unless some step failed.
        /// </summary>
        public void Release()
        {
            if (_entityTransfer != null)
            {
                if (_myNodes != null)
                {
                    _myNodes.Release();
                }
                _connector.ExecuteImportElementEnd(_myChannel, _state);
            }
        }

        /// <summary>
        /// Builds the name from the prefix, the name, "-index" when the index is not 0, "-uniqueID"
        /// when one is given, and ".xml". For example, "List-", "ORDER", 0 and null give
        /// "List-ORDER.xml" under &lt;log folder&gt;\SourceFiles. Any error is written to the
        /// console and an empty string is returned.
        /// </summary>
        private string saveXmlNodeToFile(MemoryStream stream, string dir, string namePrefix, string name, int index, string uniqueID)
        {
            try
            {                                
                if (namePrefix == null)
                    namePrefix = string.Empty;
                string fileName = namePrefix + name;
                if (index != 0)
                    fileName = fileName + "-" + index.ToString();
                if (!string.IsNullOrEmpty(uniqueID))
                    fileName = fileName + "-" + uniqueID;
                fileName = fileName + ".xml";
                string dataFilename = Path.Combine(Path.Combine(_connector.Configuration.LogService.CurrentFolder, dir), fileName);
                
                var folder = Path.GetDirectoryName(dataFilename);
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

                byte[] bytes = new byte[256];
                int cnt;
                // Rewinds first, because the stream may already have been read or written, then
                // copies it in 256-byte chunks into a new or overwritten file.
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                using (System.IO.FileStream savefstr = new System.IO.FileStream(dataFilename, System.IO.FileMode.Create))
                {
                    int offset = 0;
                    int count = 256;
                    while ((cnt = stream.Read(bytes, offset, count)) > 0)
                    {
                        savefstr.Write(bytes, 0, cnt);
                    }
                }
                return dataFilename;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives MyNodes everything it needs to load records on demand: provider, parameters,
        /// transformator, precompiled transform, mode, element, connector and this reader's
        /// getFormatedQuery as a delegate.
        /// </summary>
        private void createMyNodes(XmlNodeList nodeList, TransformElement transformElement)
        {
            _myNodes = new MyNodes(nodeList);
            _myNodes.OnProgress += new ProgressEventHandler(_myNodes_OnProgress);
            _myNodes.SqlProvider = _sqlProvider;
            _myNodes.SqlParametrs = _sqlParametrs;
            _myNodes.DataTransformator = _connector.DataTransformator;
            _myNodes.PrecompiledTransform = _precompiledTranform;
            _myNodes.ModeDataRead = _modeDataRead;
            _myNodes.TransformElement = transformElement;
            _myNodes.DataConnector = _connector;
            _myNodes.getFormatedQuery = new MyNodes.d_getFormatedQuery(this.getFormatedQuery);
            // Same choice of query as in RecordNodes, but the command is formatted with the input
            // query's Column instead of ColumnHashTable.
            string source = transformElement.InputQuery.getQuery(_modeDataRead);
            if (String.IsNullOrEmpty(source))
            {
                source = transformElement.InputQuery.Query;
            }

            _myNodes.SqlCommand = getFormatedQuery(source, transformElement.InputQuery.Column);
        }

        /// <summary>
        /// Forwards MyNodes progress unchanged, with this reader as sender.
        /// </summary>
        private void _myNodes_OnProgress(object sender, ProgressEventArgs e)
        {
            if (OnProgress != null)
            {
                OnProgress(this, e);
            }
        }

        /// <summary>
        /// Loads the whole stream into a new document and returns the children of its root element,
        /// so the caller gets one entry per transformed record.
        /// </summary>
        private XmlNodeList getNodeListFromStream(MemoryStream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            XmlDocument xmlDocNodeList = new XmlDocument();
            xmlDocNodeList.Load(stream);
            return xmlDocNodeList.DocumentElement.ChildNodes;
        }

    }

    /// <summary>
    /// XmlNodeList kept in a plain List, used as the empty result of RecordNodes; Item throws for
    /// an index outside the list.
    /// </summary>
    public class MyXmlNodeList : XmlNodeList
    {
        List<XmlNode> _list;

        public MyXmlNodeList()
        {
            _list = new List<XmlNode>();
        }

        public override int Count
        {
            get { return _list.Count; }
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public override XmlNode Item(int index)
        {
            return _list[index];
        }

        /// <summary>
        /// Gives direct access to the list; replacing it changes what Count, Item and GetEnumerator
        /// see.
        /// </summary>
        public List<XmlNode> MyXmlList
        {
            get { return _list; }
            set { _list = value; }
        }
    }
}
