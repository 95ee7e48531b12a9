/*
 * Writes exported shop objects, received one XML element at a time, into a SQL database by running
 * precompiled transforms that turn each element into SQL object tables. The constructor points the
 * connector at its export channel and gets a SQL provider. StartWriteWithMode must run before any
 * insert: it picks the export entity for the object type, begins the export element and builds
 * `_precompiledTranforms`. InsertElement then transforms and saves each node inside database
 * transactions, and Save ends the export with the accumulated `_state`. The
 * `SourceFiles`/`TargetFiles` copies written along the way land under the log service's current
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data.SqlClient;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors.Log;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
using Quaretix.InShop.DataConnectors.Log.File;

namespace Quaretix.InShop.DataConnectors.SQLDataAccessProvider
{
    public class SqlAsXmlDocumentWriter : IXmlInshopDocumentWriter
    {
        private SqlDataConnector _connector;
        private ExchangeEntity _entityTransfer;
        private Channel _myChannel;
        /// <summary>
        /// Starts as Success and becomes Failed when preparing the entity or saving any element
        /// fails; Save passes it on to ExecuteExportElementEnd.
        /// </summary>
        private States _state;
        private TransformElement _currentElement;
        private SQLDataProvider _sqlProvider;
        private XmlDocument _xmlDoc;
        private int _Count;
        private List<SqlParameter> _sqlOptionParams;
        private List<PrecompiledDataTransformElement> _precompiledTranforms;
        /// <summary>
        /// Set to true in the constructor and cleared by the first failed insert; Save hands the
        /// final value to ExecuteExportElementEnd.
        /// </summary>
        private Boolean _breakOnFailed;
        /// <summary>
        /// Initialized to true and not changed in this class, so a Failed `_state` alone does not
        /// stop later inserts.
        /// </summary>
        private Boolean _canContinueOnError = true;

        public SqlAsXmlDocumentWriter(SqlDataConnector connector)
        {
            _connector = connector;
            _entityTransfer = null;
            _myChannel = null;
            _state = States.Success;
            _xmlDoc = new XmlDocument();
            _Count = 0;
            _sqlOptionParams = new List<SqlParameter>();
            _precompiledTranforms = null;

            Binding bind = _connector.Configuration.Channels.Export.Binding;
            // Makes the export channel the connector's current channel for the rest of the export.
            _connector.CurrentChannel = _connector.Configuration.Channels.Export;

            _sqlProvider = _connector.GetSqlDataProvider();
            _breakOnFailed = true;
        }

        public void StartWriteWithMode(bool isChange, bool isBind, bool AppliedFilter, string ISObjectTypeConfig, ExchConfig config)
        {
            String entity_name = String.Empty;
            // Only CUSTOMER and ORDER map to an entity name; any other type leaves `entity_name`
            // empty, `_entityTransfer` stays null, and InsertElement and Save then do no database
            // work.
            switch (ISObjectTypeConfig)
                {
                    case "CUSTOMER":
                        //dohledaní sql elementu pro daný objekt
                        entity_name = "ExportCustomer";
                        break;
                    case "ORDER":
                        //dohledaní sql elementu pro daný objekt
                        entity_name = "ExportOrder";
                        // The preference becomes the `@_InsertExistOrder` value "1" or "0", which
                        // is passed to every later SaveObjTable call.
                        if (_connector.Configuration.PreferenceWraper.WithAlreadyExportedOrders)
                        {
                            _sqlOptionParams.Add(new SqlParameter("@_InsertExistOrder", "1"));
                        }
                        else
                        {
                            _sqlOptionParams.Add(new SqlParameter("@_InsertExistOrder", "0"));
                        }
                        break;
                    default:
                        break;
                }
            if (!string.IsNullOrEmpty(entity_name))
            {
                // The first export entity whose name matches exactly (case-sensitive comparison)
                // is used.
                foreach (ExchangeEntity ee in _connector.Configuration.Channels.Export.Entites)
                {
                    if (String.Compare(ee.Name, entity_name) == 0)
                    {
                        _entityTransfer = ee;
                        break;
                    }//if
                }//foreach
            }//if (entity_name.Length>0)
            if (_entityTransfer != null)
            {
                string path = config.RootItem.Property;
                // With a single transfer element it is used directly; otherwise the element is
                // chosen by matching `config.RootItem.Property` as its source file.
                if (_entityTransfer.TransferElements.Count == 1)
                    _currentElement = (TransformElement)_entityTransfer.TransferElements[0];
                else
                {
                    _currentElement = _entityTransfer.getElementBySourceFile(path);
                }
                _myChannel = new Channel();
                _myChannel.Entites.Add(_entityTransfer);
                bool f = _connector.LastTransferEntitiesName == null;
                _state = _connector.ExecuteExportElementBegin(_myChannel, f);

                LogManager.AddExchangeEntityInfo(new ExchangeEntityInfo()
                {
                    Name = entity_name,
                    Mode = _entityTransfer.Mode,
                });
                LogManager.LogMessage(MessageType.Info, String.Format("TransformEntity: \"{0}\"", entity_name));
                try
                {
                    _connector.LastTransferEntitiesName = _entityTransfer.Name;

                    _connector.DataTransformator.PrepareTransformElement(_entityTransfer, _connector.Configuration.Channels.Export.Locations);
                    _precompiledTranforms = this._connector.DataTransformator.GeneratePreCompiledTranforms(_entityTransfer);
                }
                catch (Exception exc)
                {
                    _entityTransfer = null;
                    _state = States.Failed;
                    _connector.ExecuteExportElementFailed(_myChannel, exc);
                }
            }//if
        }

        public XmlElement CreateElement(string name)
        {
            return _xmlDoc.CreateElement(name);
        }

        /// <summary>
        /// For each precompiled transform, the node is transformed into output streams, and each
        /// stream is loaded as a SQL object table and saved. All streams of one transform share one
        /// database transaction: if any of them fails, the transaction is rolled back and the
        /// exception reaches the outer handler. Returns true on success or for a node marked
        /// deleted, and false when a failure is logged.
        /// </summary>
        public bool InsertElement(System.Xml.XmlElement node)
        {
            if (_state != States.Success && !_canContinueOnError) return false;
            Boolean ret = false;

            if (node != null)
            {
                XmlAttribute attr_d = node.Attributes["Deleted"];

                // A node with `Deleted` set to "1" or to "true" in any letter case is skipped as a
                // success, before `_Count` is incremented.
                if (attr_d != null && attr_d.Value != null)
                {
                    Boolean deleted = attr_d.Value == "1" || attr_d.Value.ToLower() == "true";
                    if (deleted) return true;
                }
            }

            if (_entityTransfer != null)
            {

                #region processing the new way of transofrmation precompiled elements
                try
                {
                    // The UniqueID attribute, trimmed, or an empty string; it only names the saved
                    // diagnostic files.
                    String uniqueID = getUniqueID(node);

                    foreach (PrecompiledDataTransformElement precompiledElement in _precompiledTranforms)
                    {

                        Boolean logTransOperation = true;

                        string saveName = String.Empty;
                        if (logTransOperation)
                        {
                            // The source node is kept in SourceFiles with prefix "Exported-" and
                            // deleted again after a successful commit, so files that remain mark
                            // nodes that did not complete.
                            saveName = saveXmlInshopNodeToFile(node, "SourceFiles", "Exported-");
                        }

                        List<MemoryStream> outputStreams = _connector.DataTransformator.TransformElement(false, precompiledElement, node);

                        if (outputStreams.Count > 0)
                        {
                            try
                            {
                                _sqlProvider.DBEngine.BeginTransaction();

                                // Incremented before use, so the first output stream is saved with
                                // index 2, the second with 3, and so on.
                                int index = 1;
                                foreach (MemoryStream outputStream in outputStreams)
                                {
                                    index++;

                                    string saveName1 = String.Empty;
                                    if (logTransOperation)
                                    {
                                        saveName1 = this.saveXmlNodeToFile(outputStream, "TargetFiles", "Transformed-", node.Name, index, uniqueID);
                                    }

                                    // SQLObjectTable.Load reads from the stream's current
                                    // position, so the stream is rewound before loading.
                                    outputStream.Seek(0, System.IO.SeekOrigin.Begin);

                                    SQLObjectTable resultSet = null;
                                    try
                                    {
                                        resultSet = SQLObjectTable.Load(outputStream);
                                        // With SkipExportToEs the transforms still run and the
                                        // target files are still written, but nothing is saved to
                                        // the database and the source file is kept.
                                        var skipsave = _connector.SkipExportToEs;

                                        if (!resultSet.IsEmpty())
                                        {
                                            if (!skipsave)
                                            {
                                                _sqlProvider.SaveObjTable(resultSet, _sqlOptionParams);
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        if (!logTransOperation)
                                        {
                                            saveXmlNodeToFile(outputStream, "TargetFiles", "Error-", node.Name, index, uniqueID);
                                        }

                                        #region Info for Exceptions
                                        // Each diagnostic detail is added to `ex.Data` in its own
                                        // try block, so a failure while collecting one detail does
                                        // not replace the original exception; the outer handler
                                        // logs these keys.
                                        try
                                        {
                                            if (resultSet != null)
                                                if(!resultSet.IsEmpty())
                                                    ex.Data.Add("SqlCommand", resultSet.CommandText);
                                        }
                                        catch
                                        {

                                        }
                                        try
                                        {
                                            if (outputStream != null)
                                            {
                                                outputStream.Seek(0, SeekOrigin.Begin);
                                                StreamReader sr = new StreamReader(outputStream);
                                                string strStreamContent = sr.ReadToEnd();
                                                ex.Data.Add("SqlObj", strStreamContent);
                                            }
                                        }
                                        catch
                                        { 
                                        
                                        }
                                        try
                                        {
                                            string strKeys = string.Empty;
                                            foreach (SqlParameter p in _sqlOptionParams)
                                            {
                                                strKeys = strKeys + "(" + p.ParameterName + ":" + p.Value + ")";
                                            }
                                            ex.Data.Add("SqlOptionParams", strKeys);

                                        }
                                        catch
                                        {

                                        }
                                        #endregion
                                        throw ex;
                                    }
                                }//foreach (MemoryStream outputStream in outputStreams)
                                // Commits only after every output stream of this transform has
                                // been saved.
                                _sqlProvider.DBEngine.CommitTransaction();

                                if (logTransOperation)
                                {
                                    if (File.Exists(saveName))
                                        if(!_connector.SkipExportToEs)File.Delete(saveName);
                                }
                            }
                            catch (Exception ex)
                            {
                                _sqlProvider.DBEngine.RollbackTransaction();
                                if (!logTransOperation)
                                {
                                    saveXmlInshopNodeToFile(node, "SourceFiles", "Error-");
                                }
                                throw ex;
                            }
                        }
                    }

                    ret = true;
                }
                catch (Exception ex)
                {
                    // The first failure clears this flag before it is checked below, so the error
                    // is logged, false is returned and later inserts continue.
                    _breakOnFailed = false;
                    MemoryStream mem = new MemoryStream();
                    // The node is briefly attached to `_xmlDoc` only to serialize it for the log.
                    // XmlDocument accepts only nodes it created itself, so callers should build
                    // nodes with CreateElement.
                    _xmlDoc.AppendChild(node);
                    _xmlDoc.Save(mem);
                    _xmlDoc.RemoveChild(node);

                    mem.Seek(0, SeekOrigin.Begin);
                    StreamReader sr = new StreamReader(mem);
                    LogManager.TransformMessage(MessageType.Error, String.Format("Input node: {0}", sr.ReadToEnd()));

                    try
                    {
                        if (ex.Data.Contains("SqlCommand"))
                        {
                            LogManager.TransformMessage(MessageType.Error, string.Format("SqlCommand: {0}", ex.Data["SqlCommand"]));
                        }
                        if (ex.Data.Contains("SqlObj"))
                        {
                            LogManager.TransformMessage(MessageType.Error, string.Format("SqlObj: {0}", ex.Data["SqlObj"]));
                        }
                        if (ex.Data.Contains("SqlOptionParams"))
                        {
                            LogManager.TransformMessage(MessageType.Error, string.Format("SqlOptionParams: {0}", ex.Data["SqlOptionParams"]));
                        }


                    }
                    catch
                    {

                    }

                    _state = States.Failed;

                    ActionsIdentifier actionID = ActionsIdentifier.TransformData;
                    // SQL errors are reported as a data-provider update failure; any other
                    // exception counts as a transform failure.
                    if (ex is SqlException)
                    {
                        actionID = ActionsIdentifier.DataProviderUpdateData;
                    }
                    if (_breakOnFailed)
                    {
                        _connector.ExecuteExportElementFailed(actionID, _myChannel, ex);
                        throw;
                    }
                    else
                    {
                        LogManager.TransformMessage(MessageType.Error, ex.GetBaseException().Message, ex);
                        ret = false;
                    }
                }
                #endregion
            }


            // Counts calls that get past the deleted-node check, including failed inserts and
            // calls made when no entity was set up.
            _Count++;
            return ret;
        }


        private static string getUniqueID(XmlNode node)
        {
            string uid = string.Empty;
            XmlNode attr = node.SelectSingleNode("@UniqueID");
            if (attr != null) uid = attr.InnerText.Trim();
            return uid;
        }

        /// <summary>
        /// Writes the raw stream bytes without re-parsing them. GetBuffer returns the whole
        /// internal array, which can be longer than the data, so only `Length` bytes are written.
        /// The stream's position is not used or changed.
        /// </summary>
        string saveXmlNodeToFile(MemoryStream stream, string dir, string namePrefix, string name, int index, string uniqueID)
        {
            if (namePrefix == null) namePrefix = string.Empty;
            string fileName = namePrefix + name + "-" + index.ToString() + "-" + uniqueID + ".xml";
            string path = Path.Combine(Path.Combine(_connector.Configuration.LogService.CurrentFolder, dir), fileName);
            string path1 = Path.GetDirectoryName(path);
            if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(stream.GetBuffer(), 0, ((int)stream.Length));
            }
            return path;
        }

        /// <summary>
        /// Saves the node's outer XML as `&lt;prefix&gt;&lt;element name&gt;-&lt;UniqueID&gt;.xml`,
        /// for example "Exported-Order-42.xml". An existing file with that name is deleted first,
        /// so a later node with the same name and UniqueID replaces the earlier copy.
        /// </summary>
        string saveXmlInshopNodeToFile(XmlNode node, string dir, string namePrefix)
        {
            if (namePrefix == null) namePrefix = string.Empty;
            string name = node.Name;
            string uniqueID = getUniqueID(node);
            string fileName = namePrefix + name + "-" + uniqueID + ".xml";
            string path = Path.Combine(Path.Combine(_connector.Configuration.LogService.CurrentFolder, dir), fileName);
            string path1 = Path.GetDirectoryName(path);
            if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
            if (File.Exists(path)) File.Delete(path);
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                sw.Write(node.OuterXml);
            }
            return path;
        }

        public void CloseRootElement()
        {
        }

        /// <summary>
        /// Ends the export only when StartWriteWithMode found and prepared an entity, passing the
        /// final state and the `_breakOnFailed` flag.
        /// </summary>
        public void Save()
        {
            if (_entityTransfer != null)
            {
                _connector.ExecuteExportElementEnd(_myChannel, _entityTransfer, _currentElement, _state, _breakOnFailed);
            }

        }

        public int Count
        {
            get { return _Count; }
        }

    }//class
}
