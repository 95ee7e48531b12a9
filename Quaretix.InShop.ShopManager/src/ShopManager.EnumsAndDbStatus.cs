/*
 * Declares shared types of the partial ShopManager class: two handler delegates, enumerations of
 * asynchronous action kinds, known system errors and skin-selection sources, and a product
 * reservation table. It also holds the persistence part of DBConnectionStatus. SetOK leaves the
 * problem state only after the database has been reachable for more than 10 seconds. It then
 * records the outage in a history capped at 50 entries and writes the status through Save to
 * Logs\DBConnectionStatus.xml under the application path. Load reads that file back.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Base.Business;
using Quaretix.InShop.Misc.Helpers;
using System.Web.SessionState;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Security;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Web;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, IBaseShopManager
    {
        public delegate void ActionDefinedHandler(ActionDefinedArgs args);

        public delegate void ParamsDefinedHandler(InShopModuleParametersTable parameters);

        /// <summary>
        /// Members after GENERATEXML are numbered implicitly from 2 upward, so LOADCURRENCYRATES is
        /// 7 and PRODUCTEVENT is 13. Inserting or reordering a member changes the numbers of all
        /// later ones, which matters wherever these values are stored or compared as integers.
        /// </summary>
        public enum AsyncActionTypeEnum
        {
            GENERATESMALLCHANGESXML = 0,
            GENERATEXML = 1,
            PRODUCTSAVERULES,
            PRICEPRECALCULATION,
            INITCOMBINEDPROPERTIES,
            PRECALCCOMBINEDPROPERTIES,
            RELOADPICKUPPOINTS,
            LOADCURRENCYRATES,
            CLEARCACHE,
            AUTOGROUPING,
            REMINDABANDONEDCARTS,
            DELETEREMOVEDPRODUCTFILES,
            EVENT,
            PRODUCTEVENT
        }

        /// <summary>
        /// Numbering starts at 1, so GENERATEXMLFEEDDIRECTCALL is 2 and no member has the default
        /// value 0.
        /// </summary>
        public enum KnownSystemError
        {
            SCHEDULEDTASKSCALLING = 1,
            GENERATEXMLFEEDDIRECTCALL
        }

        partial class DBConnectionStatus
        {
            /// <summary>
            /// In the problem state, the first call only records its time. A later call more than
            /// 10 seconds after that ends the problem, dating the end to the first success rather
            /// than to now. For example, a first success at time T and a call at T plus 12 seconds
            /// closes the outage at T.
            /// </summary>
            public void SetOK()
            {
                if (_IsProblem.Bool)     // predchozi stav byl problem
                {
                    if (_firstOK == null)
                        _firstOK = new Misc.Cache.LockDateTime(DateTime.Now);
                    else
                    {
                        // pokud je ok uz 10 sekund, ukonci stav problemu
                        if ((DateTime.Now - _firstOK.DateTime).TotalSeconds > 10)
                        {
                            lock (_locker)
                            {
                                _IsProblem.Change(false);
                                _ProblemEnd.DateTime = _firstOK.DateTime;

                                DBConnectionLogItem logItem = new DBConnectionLogItem();
                                logItem.StartTime = _ProblemStart.DateTime;
                                logItem.EndTime = _firstOK.DateTime;

                                // Puts the newest outage first; the loop removes the oldest
                                // entries until at most 50 remain.
                                _prevProblems.Insert(0, logItem);
                                while (_prevProblems.Count > 50)
                                    _prevProblems.RemoveAt(_prevProblems.Count - 1);

                                Save();
                            }
                        }
                    }
                }
                else    // predchozi stav nebyl problem
                {
                    // Outside a problem, Save runs only while no status has yet been written or
                    // loaded, so repeated OK calls do not rewrite the file.
                    if (! _statusSaved.Bool)
                    {
                        Save();
                    }
                }
            }

            /// <summary>
            /// Restores the saved state when the file exists. ERROR restores the problem flag and
            /// converts ProblemStart with _appStartTime as the second argument. History entries are
            /// appended in file order, which is newest first as Save writes them, and only when
            /// both converted times are later than DateTime.MinValue. Any exception is swallowed,
            /// keeping whatever was read so far, and _statusSaved is set only after the whole file
            /// was read.
            /// </summary>
            void Load()
            {
                lock (_locker)
                {      
                    string fileName = Path.Combine(getPhysicalApplicationPath(), "Logs\\" + "DBConnectionStatus.xml");

                    if (File.Exists(fileName))
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(fileName);

                            XmlNode docNode = doc.SelectSingleNode("DBStatus");

                            string currentState = Misc.General.StaticFunctions.GetNodeValue(docNode, "CurrentState");
                            if (currentState == "ERROR")
                            {
                                _IsProblem.Change(true);
                                _ProblemStart.DateTime = StaticFunctions.ConvertToDateTime(StaticFunctions.GetNodeValue(docNode, "ProblemStart"), _appStartTime);
                            }

                            XmlNodeList list = docNode.SelectNodes("History/Problem");
                            foreach (XmlNode node in list)
                            {
                                DateTime startTime = StaticFunctions.ConvertToDateTime(StaticFunctions.GetAttributeValue(node, "start"), DateTime.MinValue);
                                DateTime endTime = StaticFunctions.ConvertToDateTime(StaticFunctions.GetAttributeValue(node, "end"), DateTime.MinValue);

                                if (startTime > DateTime.MinValue && endTime > DateTime.MinValue)
                                {
                                    DBConnectionLogItem logItem = new DBConnectionLogItem();
                                    logItem.StartTime = startTime;
                                    logItem.EndTime = endTime;

                                    _prevProblems.Add(logItem);
                                }
                            }

                            _statusSaved.Change(true);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the whole status: CurrentState ERROR with the problem start, or OK with
            /// ProblemEnd only when that end is later than the application start, followed by every
            /// history entry. All times use the round-trip "o" format.
            /// </summary>
            void Save()
            {
                XmlDocument doc = new XmlDocument();

                XmlNode docNode = doc.CreateElement("DBStatus");
                doc.AppendChild(docNode);

                XmlNode currentStateNode = doc.CreateElement("CurrentState");
                docNode.AppendChild(currentStateNode);

                if (_IsProblem.Bool)
                {
                    currentStateNode.InnerText = "ERROR";

                    XmlNode problemStartNode = doc.CreateElement("ProblemStart");
                    docNode.AppendChild(problemStartNode);
                    problemStartNode.InnerText = _ProblemStart.DateTime.ToString("o");
                }
                else
                {
                    currentStateNode.InnerText = "OK";

                    if (_ProblemEnd.DateTime > _appStartTime)
                    {
                        XmlNode problemEndNode = doc.CreateElement("ProblemEnd");
                        docNode.AppendChild(problemEndNode);
                        problemEndNode.InnerText = _ProblemEnd.DateTime.ToString("o");
                    }
                }

                XmlNode historyNode = doc.CreateElement("History");
                docNode.AppendChild(historyNode);

                foreach (DBConnectionLogItem item in _prevProblems)
                {
                    XmlNode problemNode = doc.CreateElement("Problem");
                    historyNode.AppendChild(problemNode);

                    StaticFunctions.SetAttributeValue(problemNode, "start", item.StartTime.ToString("o"));
                    StaticFunctions.SetAttributeValue(problemNode, "end", item.EndTime.ToString("o"));
                }

                string fileName = Path.Combine(getPhysicalApplicationPath(), "Logs\\" + "DBConnectionStatus.xml");

                // Keeps the previous file as a ~ copy; the old copy is deleted first because
                // File.Move does not overwrite an existing target.
                if (File.Exists(fileName))
                {
                    if (File.Exists(fileName + "~"))
                        File.Delete(fileName + "~");

                    File.Move(fileName, fileName + "~");
                }

                doc.Save(fileName);
                _statusSaved.Change(true);
            }
        }

        /// <summary>
        /// Concurrent dictionary from an int key to a reservation list, with properties recording
        /// how its loading went. CreationTime is set when the table is constructed, and
        /// LastLoadedIDProduct starts at 0.
        /// </summary>
        class ProductsTempReservationsTable : System.Collections.Concurrent.ConcurrentDictionary<int, TempProductReservations.ProductReservationList>
        {
            public bool Loaded { get; internal set; }

            public bool LoadingFailed { get; internal set; }

            public Exception LoadingError { get; internal set; }

            public int LastLoadedIDProduct { get; internal set; } = 0;

            public DateTime CreationTime { get; internal set; } = DateTime.Now;
        }

        enum EnumSkinSelection
        {
            SKINIDFROMSESSION,
            SKINUIDFROMSESSION,
            PROFILEDEFAULT,
        }
    }
}
