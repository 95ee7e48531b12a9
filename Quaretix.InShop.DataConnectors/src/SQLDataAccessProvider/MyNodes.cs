using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Data.SqlClient;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log;
using System.IO;
using Quaretix.InShop.BusinessLogic;

namespace Quaretix.InShop.DataConnectors.SQLDataAccessProvider
{
    public class MyNodes
    {
        public delegate string d_getFormatedQuery(string Query, string Column);

        public static IEnumerable<T> Shim<T>(IEnumerable enumerable)
        {
            foreach (object o in enumerable)
                yield return (T)o;
        }

        private XmlNode[] _nodeArrayHash;
        private XmlNode[] _nodeArrayOutput;
        private HashItem[] _hashItemLoadStates;
        private int _lastLoadedItem;
        private SQLDataProvider _sqlProvider;
        private SqlParameter[] _sqlParametrs;
        private List<SqlParameter> _sqlListParametrs;
        private String _command;
        private SqlDataReader _sqlReader;
        private DataTransformator _transformator;
        private PrecompiledDataTransformElement _precompiledTranform;
        private Mode _modeDataRead;
        private TransformElement _myTransformElement;
        int _loadedCount = 0;
        int _releasedCount = 0;
        int _notFoundCount = 0;
        private int _cursor = 0;

        public event ProgressEventHandler OnProgress;

        public d_getFormatedQuery getFormatedQuery { get; set; }

        public SQLDataProvider SqlProvider
        {
            get { return _sqlProvider; }
            set { _sqlProvider = value; }
        }

        public SqlParameter[] SqlParametrs
        {
            get { return _sqlParametrs; }
            set 
            { 
                _sqlParametrs = value;
                _sqlListParametrs = new List<SqlParameter>();
                for(int i = 0; i < _sqlParametrs.Length; i++)
                {
                    _sqlListParametrs.Add(_sqlParametrs[i]);
                }
            }
        }

        public String SqlCommand
        {
            get { return _command; }
            set { _command = value; }
        }

        public DataTransformator DataTransformator
        {
            get { return _transformator; }
            set { _transformator = value; }
        }

        public PrecompiledDataTransformElement PrecompiledTransform
        {
            get { return _precompiledTranform; }
            set { _precompiledTranform = value; }
        }
        public Mode ModeDataRead
        {
            get { return _modeDataRead; }
            set { _modeDataRead = value; }
        }
        public TransformElement TransformElement
        {
            get { return _myTransformElement; }
            set { _myTransformElement = value; }
        }

        public SqlDataConnector DataConnector { get; set; }

        public MyNodes(XmlNodeList nodeList)
        {
            _nodeArrayHash = new System.Collections.Generic.List<XmlNode>(Shim<XmlNode>(nodeList)).ToArray();
            _nodeArrayOutput = new XmlNode[_nodeArrayHash.Length];
            _hashItemLoadStates = new HashItem[_nodeArrayHash.Length];
            _lastLoadedItem = -1;
            for (int i = 0; i < _hashItemLoadStates.Length; i++)
            {
                _hashItemLoadStates[i] = HashItem.NotLoaded;
                _nodeArrayOutput[i] = null;
            }
            _sqlReader = null;
        }

        public String getHashNode(int index)
        {
            return getHashNode(_nodeArrayHash[index]);
        }

        public static String getHashNode(XmlNode node)
        {
            if (node != null)
                return node.OuterXml;
            else
                return String.Empty;
        }

        public void deleteMyNode(int index)
        {
            switch (_hashItemLoadStates[index])
            {
                case HashItem.Loaded:
                    _hashItemLoadStates[index] = HashItem.LoadedAndReleased;
                    _releasedCount++;
                    break;
                case HashItem.NotFound:
                    _hashItemLoadStates[index] = HashItem.NotFoundAndReleased;
                    break;
                case HashItem.NotLoaded:
                    _hashItemLoadStates[index] = HashItem.NotLoadedAndReleased;
                    break;
                default:
                    _hashItemLoadStates[index] = HashItem.Error;
                    LogManager.TransformMessage(MessageType.Error, string.Concat("Nelze uvolnovat Item, který nebyl načten!, aktualni stav: ", _hashItemLoadStates[index].ToString()));
                    break;
            }
            _nodeArrayOutput[index] = null;
            _nodeArrayHash[index] = null;
        }

        public XmlNode getMyNode(int index, bool pSkipES = false, String pFolderPath = "")
        {
            XmlNode node = null;
            bool repeat;
            int cycle = 0;
            do
            {
                repeat = false;
                switch (_hashItemLoadStates[index])
                {
                    case HashItem.NotLoaded:
                        {
                            repeat = true;
                            if (cycle % 50 == 0 && cycle > 0)
                            {
                                bool cancel = false;
                                RaisePreloadingProgress(out cancel);
                                if (cancel)
                                {
                                    return null;
                                }
                            }
                            cycle++;
                            SQLObjectTable resultSet = null;
                            string optKey = _myTransformElement.InputQuery.HasItemSubqueries ? "ExternalUniqueID" : "UniqueID";
                            XmlNode hashItem = _nodeArrayHash[index];
                            XmlAttribute attr = hashItem.Attributes[optKey];

                            if (attr == null)
                            {
                                LogManager.TransformMessage(MessageType.Error, string.Format("Neexistující atribut UniqueID/ExternalUniqueID: {0}", this.getHashNode(index)));
                                _hashItemLoadStates[index] = HashItem.NotFound;
                                break;
                            }

                            XmlNode sourceData;
                            if (!pSkipES)
                            {
                                if (_myTransformElement.InputQuery.HasItemSubqueries)
                                {
                                    SqlParameter[] spars = getParametersForOneItem(attr.InnerText);
                                    foreach (var subquery in _myTransformElement.InputQuery.ItemSubqueries)
                                    {
                                        string s_query = subquery.getQuery(ModeDataRead);
                                        if (string.IsNullOrEmpty(s_query)) s_query = subquery.Query;

                                        if(!string.IsNullOrEmpty(s_query))
                                        {
                                            string command = getFormatedQuery(s_query, _myTransformElement.InputQuery.Column);
                                            _sqlProvider.CreateItemRowsObjTable(command, spars, subquery.Name, subquery.Type, ref resultSet);

                                        }
                                    }
                                }
                                else
                                {
                                    if (_sqlReader == null)
                                    {
                                        ReportStatus("opening data");
                                    }
                                    resultSet = _sqlProvider.CreateObjTableOverOneRow(_command, _sqlParametrs, ref _sqlReader);
                                    if (resultSet.Columns.Count == 0 && resultSet.Rows.Count == 0 && !string.IsNullOrEmpty(_command))
                                    {
                                        _hashItemLoadStates[index] = HashItem.NotFound;
                                        break;
                                    }
                                    _cursor++;
                                }

                                sourceData = DataTransformator.StreamToXmlNodeAndDispose(resultSet.Save());
                            }
                            else
                            {
                                sourceData = DataTransformator.StreamToXmlNodeAndDispose(
                                    new MemoryStream(
                                        File.ReadAllBytes(
                                            Path.Combine(
                                                pFolderPath, 
                                                TransformElement.SourceDataFile + "-" + attr.InnerText + ".xml"
                                            )
                                        )
                                    )
                                );
                            }

                            String suffix = "LAST";
                            if (_myTransformElement.InputQuery.HasItemSubqueries) suffix = attr.InnerText;

                            string fileName = string.Empty;
                            fileName = this.saveXmlNodeToFile(sourceData, "SourceFiles", "", this.TransformElement.SourceDataFile, suffix);
                            XmlNode TargetData = null;
                            List<MemoryStream> outData = _transformator.TransformElement(true, _precompiledTranform, sourceData as XmlElement);
                            if (outData.Count == 0)
                            {
                                if (_myTransformElement.InputQuery.HasItemSubqueries)
                                {
                                    _hashItemLoadStates[index] = HashItem.NotFound;
                                }
                                break;
                            }
                            try
                            {
                                TargetData = DataTransformator.StreamToXmlNodeAndDispose(outData[0]);
                                outData.Clear();

                                if (TargetData.Name == "empty")
                                {
                                    LogManager.TransformMessage(MessageType.Info, string.Concat("Transformace uzlu nevrací xml uzel: ", TargetData.InnerXml));
                                }
                            }
                            catch (Exception ex)
                            {
                                LogManager.TransformMessage(MessageType.Error, "Transformace uzlu nevrací xml uzel." + ex.Message);
                                throw;
                            }
                            string saveName = saveXmlInshopNodeToFile(TargetData, "TargetFiles", "Transformed-");

                            #region set hash values for one result
                            if (_myTransformElement.InputQuery.HasItemSubqueries)
                            {
                                _hashItemLoadStates[index] = HashItem.Loaded;
                                _nodeArrayOutput[index] = TargetData;
                            }
                            else
                            {
                                string uid = getUniqueID(TargetData);
                                if (File.Exists(fileName) && !string.IsNullOrEmpty(uid))
                                {
                                    string fnNew = fileName.Replace("-LAST.", "-" + uid + ".");
                                    string fnNew1 = fnNew;
                                    int count = 1;
                                    string fname = Path.GetFileNameWithoutExtension(fnNew);
                                    string extension = Path.GetExtension(fnNew);
                                    string path = Path.GetDirectoryName(fnNew);
                                    while (File.Exists(fnNew1))
                                    {
                                        fnNew1 = fname + "#" + count.ToString() + extension;
                                        fnNew1 = Path.Combine(path, fnNew1);
                                        count++;
                                    }
                                    if (count > 1) LogManager.DataProviderMessage(MessageType.Warning, string.Format("Položka {0} je ve zdroji duplicitně.", uid));
                                    File.Move(fileName, fnNew1);
                                }

                                #region check for unprocessed hash items
                                TestAndSetUniqueIDs(index, attr.Value, TargetData);
                                #endregion
                            }
                            #endregion
                            break;
                        }
                    case HashItem.NotFound:
                        node = _nodeArrayHash[index];
                        break;
                    case HashItem.Loaded:
                        node = _nodeArrayOutput[index];
                        break;
                    case HashItem.LoadedAndReleased:
                    case HashItem.NotFoundAndReleased:
                    case HashItem.NotLoadedAndReleased:
                        node = null;
                        break;
                    case HashItem.Error:
                        node = null;
                        break;
                } //switch 
            } while (repeat);
            return node;
        }//getMyNode

        private void RaisePreloadingProgress(out bool cancel)
        {
            cancel = false;
            if (OnProgress != null)
            {
                ProgressEventArgs pargs = new ProgressEventArgs(_cursor, _hashItemLoadStates.Length, "MSX: preloading");
                OnProgress(this, pargs);
                cancel = pargs.Cancel;
            }
        }

        private void ReportStatus(string status)
        {
            if (OnProgress != null)
            {
                ProgressEventArgs pargs = new ProgressEventArgs(-1, 0, "MSX: " + status);
                OnProgress(this, pargs);
            }
        }

        private SqlParameter[] getParametersForOneItem(string hashUniqueID)
        {
            SqlParameter[] pars;
            SqlParameter p = new SqlParameter("@ExternalUniqueID", hashUniqueID);
            _sqlListParametrs.Add(p);
            pars = _sqlListParametrs.ToArray();
            _sqlListParametrs.Remove(p);
            return pars;
        }

        private static string getUniqueID(XmlNode node)
        {
            string uid = string.Empty;
            XmlNode attr = node.SelectSingleNode("@UniqueID");
            if (attr != null) uid = attr.InnerText.Trim();
            return uid;
        }

        string saveXmlNodeToFile(MemoryStream stream, string dir, string namePrefix, string name, int index, string uniqueID)
        {
            try
            {
                if (namePrefix == null) namePrefix = string.Empty;
                string fileName = namePrefix + name + "-" + index.ToString() + "-" + uniqueID + ".xml";
                string path = Path.Combine(Path.Combine(DataConnector.Configuration.LogService.CurrentFolder, dir), fileName);
                string path1 = Path.GetDirectoryName(path);
                if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                doc.Save(path);
                return path;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }

        string saveXmlInshopNodeToFile(XmlNode node, string dir, string namePrefix)
        {
            if (namePrefix == null) namePrefix = string.Empty;
            string name = node.Name;
            string uniqueID = getUniqueID(node);
            string fileName = namePrefix + name + "-" + uniqueID + ".xml";
            string path = Path.Combine(Path.Combine(DataConnector.Configuration.LogService.CurrentFolder, dir), fileName);
            string path1 = Path.GetDirectoryName(path);
            if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
            if (File.Exists(path)) File.Delete(path);
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                sw.Write(node.OuterXml);
            }
            return path;
        }

        public void TestAndSetUniqueIDs(int indexHashID, string hashID, XmlNode transDbNode)
        {
            //1 - najit a naplnit node...
            XmlAttribute transDbAttr = transDbNode.Attributes["UniqueID"];
            if (transDbAttr == null)
            {
                LogManager.TransformMessage(MessageType.Info, string.Format("Neexistující atribut UniqueID: {0}", getHashNode(transDbNode)));
                return;
            }
            if (String.Compare(hashID, transDbAttr.Value) == 0)
            {
                _hashItemLoadStates[indexHashID] = HashItem.Loaded;
                _nodeArrayOutput[indexHashID] = transDbNode;
                //artificially increment
                _lastLoadedItem++;
                _loadedCount++;
                return;
            }
            else
            {
                for (int i = _lastLoadedItem + 1; i < _hashItemLoadStates.Length; i++)
                {
                    XmlNode hashNode = _nodeArrayHash[i];
                    if (hashNode == null)
                    {
                        LogManager.TransformMessage(MessageType.Warning, String.Format("Hash node je null na indexu {0}, hledany index {1}, hledany UniqueID={2}", i, indexHashID, transDbAttr.Value));
                        continue;
                    }
                    XmlAttribute attr = hashNode.Attributes["UniqueID"];
                    if (attr == null)
                    {
                        LogManager.TransformMessage(MessageType.Info, string.Format("Neexistující atribut UniqueID: {0}", getHashNode(i)));
                        _hashItemLoadStates[i] = HashItem.NotFound;
                        continue;
                    }
                    if (String.Compare(transDbAttr.Value, attr.Value) == 0)
                    {
                        _hashItemLoadStates[i] = HashItem.Loaded;
                        _nodeArrayOutput[i] = transDbNode;
                        _lastLoadedItem = i;
                        _loadedCount++;
#if DEBUG
                        if ((_loadedCount % 10) == 0)
                            LogManager.TransformMessage(MessageType.Info, string.Concat("TransformLoaded : ", _loadedCount, "/", _hashItemLoadStates.Length));
#endif
                        for (int h = indexHashID; h < i; h++)
                        {
                            _hashItemLoadStates[h] = HashItem.NotFound;
                        }
                        return;
                    }
                }
            }
            _notFoundCount++;
#if DEBUG
            if ((_notFoundCount % 10) == 0)
                LogManager.TransformMessage(MessageType.Info, string.Concat("TransformNotfound : ", _notFoundCount, "/", _hashItemLoadStates.Length));
#endif
        }

        string saveXmlNodeToFile(XmlNode node, string dir, string namePrefix, string name, string uniqueID)
        {
            try
            {
                if (namePrefix == null) namePrefix = string.Empty;
                string fileName = namePrefix + name + "-" + uniqueID + ".xml";
                string path = Path.Combine(Path.Combine(DataConnector.Configuration.LogService.CurrentFolder, dir), fileName);
                string path1 = Path.GetDirectoryName(path);
                if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
                if (File.Exists(path)) File.Delete(path);
                using (StreamWriter sw = new StreamWriter(path, false))
                {
                    sw.Write(node.OuterXml);
                }
                return path;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }

        public void Release()
        {
            _sqlProvider.ReleaseReader(_sqlReader);
        }

        public enum HashItem
        {
            NotLoaded = 0,
            Loaded = 1, 
            LoadedAndReleased = 2, 
            NotFound = 3, 
            NotFoundAndReleased = 4, 
            NotLoadedAndReleased = 5, 
            Error = 6
        }

    }
}
