/*
 * Holds one PROTOCOL phase. load reads its header elements, builds a ProtocolAction for each
 * direct ACTION child, then in one pass collects all error items and finds the latest time. The
 * error, abort and first-exception queries scan the actions in document order and stop at the
 * first match. load must run before ErrorneousItems or ErrorneousItemsCount are used, because the
 * list is only created there.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Jedna faze vymeny (uzel PROTOCOL): prvky ExchangeType, Mode, Method, ManagerVersion,
    /// WWWAddress, FTPAddress, StartTime, Cancelled a akce ACTION. Priklad:
    /// <code>
    /// &lt;PROTOCOL&gt;&lt;Method&gt;UploadToServerFromDB&lt;/Method&gt;&lt;StartTime&gt;2024-05-20T10:00:00&lt;/StartTime&gt;
    ///   &lt;ACTION name="Login" result="SUCCESS" time="2024-05-20T10:00:02"/&gt;
    ///   &lt;ACTION name="LocalImportAction" result="WITHERRORS" time="..."&gt;
    ///     &lt;SUBACTION name="Products" result="WITHERRORS" count="10" countForInsert="4" successInserted="3"/&gt;
    ///     &lt;ERRORITEM&gt;&lt;strError&gt;ESQLError&lt;/strError&gt;&lt;strErrorDescription&gt;...&lt;/strErrorDescription&gt;&lt;/ERRORITEM&gt;
    ///   &lt;/ACTION&gt;
    /// &lt;/PROTOCOL&gt;
    /// </code>
    /// </summary>
    public class ProtocolSection
    {
        private readonly List<ProtocolAction> actions = new List<ProtocolAction>();
        private List<ErrorItem> errorneousItems;

        /// <summary>
        /// The manager is passed to every action as it loads, so it must be assigned before load.
        /// </summary>
        public LanguageManager LanguageManager;
        public string ExchangeType = string.Empty;
        public string Mode = string.Empty;
        public string Method = string.Empty;
        public string ManagerVersion = string.Empty;
        public string WWWAddress = string.Empty;
        public string FTPAddress = string.Empty;
        public DateTime StartTime = DateTime.MinValue;
        /// <summary>
        /// The latest time in the phase: the start time, or any later time of an action or a nested
        /// item.
        /// </summary>
        public DateTime lastTime = DateTime.MinValue;
        public bool Cancelled;

        public List<ProtocolAction> Actions
        {
            get { return actions; }
        }

        public bool WasError
        {
            get { return actions.Exists(a => a.WasError); }
        }

        public bool WithErrorItems
        {
            get { return actions.Exists(a => a.WithErrorItems); }
        }

        /// <summary>
        /// Nektera akce byla prerusena (vysledek ABORT).
        /// </summary>
        public bool Aborted
        {
            // Only top-level actions are checked here, so an ABORT inside a nested action does not
            // make the phase aborted.
            get { return actions.Exists(a => a.Result == ProtocolItem.ResultEnum.ABORT); }
        }

        /// <summary>
        /// Chybne polozky vsech akci v poradi protokolu.
        /// </summary>
        public List<ErrorItem> ErrorneousItems
        {
            get { return errorneousItems; }
        }

        public int ErrorneousItemsCount
        {
            get { return errorneousItems.Count; }
        }

        /// <summary>
        /// Prvni vyjimka faze; null, nebyla-li zadna.
        /// </summary>
        public ProtocolException firstException
        {
            get
            {
                foreach (ProtocolAction action in actions)
                {
                    ProtocolException exception = action.findException();
                    if (exception != null) return exception;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the deepest failed action within the first top-level action that has one, or
        /// null when there is none.
        /// </summary>
        public string FirstFailedActionName
        {
            get
            {
                foreach (ProtocolAction action in actions)
                {
                    string name = action.findFailedActionName();
                    if (name != null) return name;
                }
                return null;
            }
        }

        public void load(XmlNode node)
        {
            ExchangeType = Functions.getNodeValue(node, "ExchangeType");
            Mode = Functions.getNodeValue(node, "Mode");
            Method = Functions.getNodeValue(node, "Method");
            ManagerVersion = Functions.getNodeValue(node, "ManagerVersion");
            WWWAddress = Functions.getNodeValue(node, "WWWAddress");
            FTPAddress = Functions.getNodeValue(node, "FTPAddress");
            Cancelled = Functions.AsBool(Functions.getNodeValue(node, "Cancelled"));
            StartTime = ProtocolItem.parseTime(Functions.getNodeValue(node, "StartTime"));

            // Clearing makes a repeated load replace the actions instead of adding to them; the
            // error list is rebuilt the same way.
            actions.Clear();
            // SelectNodes takes only direct ACTION children; deeper ones are loaded by
            // ProtocolAction itself.
            foreach (XmlNode child in node.SelectNodes("ACTION"))
            {
                ProtocolAction action = new ProtocolAction();
                action.load(child, LanguageManager);
                actions.Add(action);
            }

            errorneousItems = new List<ErrorItem>();
            // Starting from StartTime keeps it as the answer when no action has a later time. With
            // no start time and no timed actions, lastTime stays DateTime.MinValue.
            lastTime = StartTime;
            foreach (ProtocolAction action in actions)
            {
                action.collectErrorItems(errorneousItems);
                DateTime t = action.lastTime();
                if (t > lastTime) lastTime = t;
                // When the header had no start time, the first action with a time supplies it.
                // Later actions cannot change it, because StartTime is then already set.
                if (StartTime == DateTime.MinValue && action.time != DateTime.MinValue) StartTime = action.time;
            }
        }
    }
}
