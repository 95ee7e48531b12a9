/*
 * Keeps dashboard messages and tips in memory, merges them from two XML files and from server
 * updates, and writes them back to a per-user XML file. MessageItem wraps a MessageDataObject with
 * local display state (shown counter, closed flag, preloaded flag) and converts itself to and from
 * XML nodes. MessagesDatabase holds the items twice, in a list for ordering and in a GUID-keyed
 * dictionary for lookup, and Add keeps the two in step. Load reads the bundled tips before the
 * local file, so saved entries whose GUID matches a preloaded tip only give that tip their flags.
 * The query methods filter the list by type, expiry, test flag and display state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Xml;

using Quaretix.InShop.Designer.Modules.DashBoard.managermessengerservices;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc;
using InstanceInfo = Quaretix.InShop.Designer.Modules.DashBoard.InstanceInfo;
using System.Diagnostics.Contracts;
namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    class MessageItem : MessageDataObject
    {
        /// <summary>
        /// Setting true adds one to the counter rather than just raising a flag, and setting false
        /// resets it, so assigning true twice gives ShownCount 2.
        /// </summary>
        public bool WasShown { get { return _shownCounter > 0; } set { if (value) _shownCounter++; else _shownCounter = 0; } }
        public int ShownCount { get { return _shownCounter; } }

        public bool WasClosed { get; set; }
        public bool PreLoaded { get; set; } // Pokud není ze serveru
        /// <summary>
        /// Derived from the Type string on every read, so changing Type changes the kind at once.
        /// </summary>
        public MessageType MessageType { get { return getMessageType(Type); } }
        public DateTime DateDownloaded { get; set; }
        /// <summary>
        /// Recomputed against the current clock on each read, so an item can become expired while
        /// it is held.
        /// </summary>
        public bool Expired { get { return getExpired(); } }


        private int _shownCounter = 0;

        public MessageItem(MessageDataObject source)
        {
            UpdateBy(source);
        }

        /// <summary>
        /// Copies the content fields and stamps the download time as now. Only when the source is
        /// also a MessageItem are its local state and original download date taken over. A plain
        /// MessageDataObject, such as a server update, leaves this item's closed flag, counter and
        /// PreLoaded as they were.
        /// </summary>
        public void UpdateBy(MessageDataObject source)
        {

            GUID = source.GUID;
            LastModified = source.LastModified;
            Message = source.Message;
            PublicFrom = source.PublicFrom;
            PublicTo = source.PublicTo;
            Type = source.Type;
            Title = source.Title;
            PublicTest = source.PublicTest;
            DateDownloaded = DateTime.Now;

            if (source is MessageItem)
            {
                MessageItem ms = source as MessageItem;
                PreLoaded = ms.PreLoaded;
                WasClosed = ms.WasClosed;
                _shownCounter = ms._shownCounter;
                DateDownloaded = ms.DateDownloaded;
            }
        }

        /// <summary>
        /// Goes through target.UpdateBy, so the target receives content and local state together.
        /// </summary>
        public void CopyTo(MessageItem target)
        {
            target.UpdateBy(this);
        }
        /// <summary>
        /// Copies only the closed flag and the counter, leaving the target's content and PreLoaded
        /// untouched. LoadFromXml uses it to restore saved state onto bundled tips.
        /// </summary>
        public void SetFlags(MessageItem target)
        {
            target.WasClosed = WasClosed;
            target._shownCounter = _shownCounter;
        }

        public MessageItem(XmlNode node)
        {
            GUID = StaticFunctions.GetAttributeValue(node, "guid");
            // A missing publicFrom falls back to MinValue and a missing publicTo to MaxValue, so a
            // MESSAGE without dates is never expired.
            if (node.Name == "MESSAGE")
            {
                PublicFrom = StaticFunctions.ConvertToDateTime(StaticFunctions.GetAttributeValue(node, "publicFrom"), DateTime.MinValue);
                PublicTo = StaticFunctions.ConvertToDateTime(StaticFunctions.GetAttributeValue(node, "publicTo"), DateTime.MaxValue);
                LastModified = StaticFunctions.ConvertToDateTime(StaticFunctions.GetAttributeValue(node, "lastModified"), DateTime.MinValue);
                Type = StaticFunctions.GetAttributeValue(node, "type");
                PublicTest = StaticFunctions.ConvertToBool(StaticFunctions.GetAttributeValue(node, "test"), false);
                DateDownloaded = StaticFunctions.ConvertToDateTime(StaticFunctions.GetAttributeValue(node, "downloaded"), DateTime.Now);
            }
            else if (node.Name == "TIP")
            {
                Type = "TIP";
                PreLoaded = true;
            }
            Message = StaticFunctions.GetNodeValue(node, "TEXT", typeof(string)).ToString().Trim();
            Title = StaticFunctions.GetNodeValue(node, "TITLE", typeof(string)).ToString().Trim();
            // Read for any node name, because SaveToXml writes these attributes for preloaded and
            // server items alike.
            WasClosed = StaticFunctions.ConvertToBool(StaticFunctions.GetAttributeValue(node, "wasclosed"), false);
            _shownCounter = StaticFunctions.ConvertToInt(StaticFunctions.GetAttributeValue(node, "shownCounter"), 0);
        }

        public void SaveToXml(XmlNode node)
        {
            // Clears existing attributes and children first, so a reused node does not keep stale
            // values.
            node.RemoveAll();

            StaticFunctions.SetAttributeValue(node, "guid", GUID);
            StaticFunctions.SetAttributeValue(node, "wasclosed", WasClosed.ToString());
            StaticFunctions.SetAttributeValue(node, "shownCounter", _shownCounter.ToString());

            // Preloaded items are stored only as GUID and flags. On the next load the GUID matches
            // the bundled tip again, and SetFlags restores its state.
            if (!PreLoaded) // Tady pozor, kdybych je chtal vracet zase do toho prvni okna 
            {
                StaticFunctions.SetAttributeValue(node, "type", Type);
                // The "s" pattern is culture-invariant (year-month-dayThour:minute:second), so the
                // file does not depend on the user's locale.
                StaticFunctions.SetAttributeValue(node, "lastModified", LastModified.ToString("s"));
                StaticFunctions.SetAttributeValue(node, "publicFrom", PublicFrom.ToString("s"));
                StaticFunctions.SetAttributeValue(node, "publicTo", PublicTo.ToString("s"));
                StaticFunctions.SetAttributeValue(node, "test", PublicTest.ToString());
                StaticFunctions.SetAttributeValue(node, "downloaded", DateDownloaded.ToString("s"));

                // TITLE and TEXT are child elements, the same names the XML constructor reads
                // back.
                var title = node.OwnerDocument.CreateElement("TITLE");
                node.AppendChild(title);
                title.InnerText = Title;

                var text = node.OwnerDocument.CreateElement("TEXT");
                node.AppendChild(text);
                text.InnerText = Message;
            }
        }

        static private MessageType getMessageType(string strType)
        {
            if (strType == null) return MessageType.unknown;
            // Matching ignores case through ToUpper, and several spellings map to one kind; for
            // example "Newsletter" gives mailing, and an unrecognised string gives unknown.
            switch (strType.ToUpper())
            {
                case "TIP":
                    return MessageType.tip;
                case "ANOUNCEMENT":
                case "ANNOUNCEMENT":
                    return MessageType.announcement;
                case "ERROR":
                    return MessageType.error;
                case "INFO":
                case "INFORMATION":
                    return MessageType.info;
                case "MAINTENANCE":
                case "PLANNED_MAINTENANCE":
                    return MessageType.planned_maintenance;
                case "MAILING":
                case "NEWSLETTER":
                    return MessageType.mailing;
                case "OFFER":
                    return MessageType.offer;
                default:
                    return MessageType.unknown;
            }

        }

        bool getExpired()
        {
            // Both bounds are inclusive, so an item is current from the first instant of
            // PublicFrom to the last of PublicTo; a PublicTo in the past makes it expired.
            if (PublicFrom <= DateTime.Now && PublicTo >= DateTime.Now) { return false; }
            return true;
        }
    }


    class MessagesDatabase
    {
        /// <summary>
        /// Replaces both collections, so every call starts empty. The tips come from the template
        /// folder of the selected language, and IsLoaded reflects only the result for the local
        /// messages file.
        /// </summary>
        public void Load()
        {
            _messages = new List<MessageItem>();
            _table = new Dictionary<string, MessageItem>();
            string fileAllTips = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "templates", InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode, "DashboardTips.xml");

            LoadFromXml(fileAllTips);


            string fileLocalMessages = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "QuaretixMessages.xml");

            _IsLoaded = LoadFromXml(fileLocalMessages);
        }

        /// <summary>
        /// Returns false when the file is missing or anything throws while it is read; items added
        /// before the exception stay in the collections.
        /// </summary>
        public bool LoadFromXml(string fileName)
        {
            if (File.Exists(fileName))
            {

                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    doc.XmlResolver = null;

                    doc.Load(fileName);


                    // Selects every child element of the root, whatever its name, so MESSAGE and
                    // TIP nodes are both read.
                    XmlNodeList list = doc.SelectNodes("/*/*");
                    foreach (XmlNode node in list)
                    {
                        MessageItem item = new MessageItem(node);
                        if (!String.IsNullOrEmpty(item.GUID))
                        {
                            // A GUID already held by a preloaded tip only passes on its flags. Any
                            // other GUID goes through Add, which inserts it or updates the
                            // existing item.
                            if (_table.ContainsKey(item.GUID) && _table[item.GUID].PreLoaded) item.SetFlags(_table[item.GUID]);
                            else Add(item);
                        }

                    }
                    return true;
                }
                catch (Exception)
                {

                    return false;
                }




            }

            return false;
        }

        public bool IsLoaded
        {
            get
            {

                return _IsLoaded;
            }
        }



        /// <summary>
        /// Even for a known GUID the existing object is updated in place rather than replaced, so
        /// references already handed out stay valid. A null GUID makes the dictionary call throw.
        /// </summary>
        public void Add(MessageDataObject item)
        {
            MessageItem msgItem = new MessageItem(item);

            if (!_table.ContainsKey(item.GUID))
            {
                _table.Add(item.GUID, msgItem);
                _messages.Add(msgItem);
            }
            else
            {
                _table[item.GUID].UpdateBy(item);
            }


        }

        public void Save()
        {
            // Tady to nemam zkopirovat, ale primo ulozit jako xml
            string fileAllTips = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "QuaretixMessages.xml");

            SaveToXml(fileAllTips);


        }

        public void SaveToXml(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            var root = doc.CreateElement("MESSAGES");
            doc.AppendChild(root);

            // Sorts the in-memory list itself, so later queries also see the newest PublicFrom
            // first.
            _messages.Sort(compareByPublishDate);
            int max = 0;

            for (int i = 0; i < _messages.Count; i++)
            {
                // Items whose PublicTo has already passed are left out of the file, except bundled
                // tips, which carry no dates.
                if (_messages[i].PreLoaded || _messages[i].PublicTo > DateTime.Now)
                {
                    var new_item = doc.CreateElement("MESSAGE");
                    _messages[i].SaveToXml(new_item);
                    root.AppendChild(new_item);
                    max++;
                    // The counter is raised before the test, so the loop stops after the 1001st
                    // written item when _maxCount is 1000.
                    if (max > _maxCount) { break; } // Ok nebudu ukladat do archivu
                }

            }

            doc.Save(fileName);

        }

        private int compareByPublishDate(MessageItem item1, MessageItem item2)
        {
            // The comparison is negated to give descending order: the item with the later
            // PublicFrom comes first.
            return -item1.PublicFrom.CompareTo(item2.PublicFrom);
        }

        public void Update(MessageDataObject[] items)
        {
            // Items missing from the array are kept; this only adds or refreshes.
            foreach (MessageDataObject item in items) Add(item);
        }

        public List<MessageItem> GetUnshownMessages()
        {
            List<MessageItem> list = new List<MessageItem>();

            foreach (MessageItem item in _messages)
            {
                // Only items never shown, currently public, not tips and not marked as test are
                // returned.
                if (
                    !item.WasShown
                    && !item.Expired
                    && item.MessageType != MessageType.tip
                    && item.PublicTest == false
                    ) list.Add(item);
            }

            return list;
        }



        public List<MessageItem> GetRandomTips(int maxCount)
        {
            return getRandomTips(maxCount);
        }

        /// <summary>
        /// Any tip that is still open is moved to the front after shuffling, so the first tip
        /// returned is an unclosed one whenever one exists. A maxCount of zero or less means no
        /// limit, and trimming drops items from the end.
        /// </summary>
        private List<MessageItem> getRandomTips(int maxCount)
        {
            List<MessageItem> list = new List<MessageItem>();

            foreach (MessageItem item in _messages)
            {
                if (item.MessageType == MessageType.tip)
                {
                    // The front or back placement is undone by the shuffle that follows; the swap
                    // after it is what brings an unclosed tip to the front.
                    if (!item.WasClosed) list.Insert(0, item); else list.Add(item);
                }
            }

            if (list.Count > 0)
            {
                randomize(list);

                // An index of 0 needs no swap, and -1 (every tip closed) fails the test below.
                int index = list.FindIndex(item => item.WasClosed == false); // Najdu nezavrenej
                if (index > 0)
                {
                    MessageItem tmpItem = list[0];
                    list[0] = list[index];
                    list[index] = tmpItem;
                }
            }


            if (maxCount > 0)
            {
                while (list.Count > maxCount) list.RemoveAt(list.Count - 1);
            }

            return list;
        }

        private void randomize(List<MessageItem> list)
        {
            Random random = new Random();


            // The guard matters: with one item the random index is always 0, so the retry loop
            // below would never end.
            if (list != null && list.Count > 1)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    int i2 = i;
                    // Each position is swapped with a different, randomly chosen position. A new
                    // Random is created on every call.
                    int i3 = random.Next(list.Count);
                    while (i2 == i3) i3 = random.Next(list.Count);

                    // zameni random polozky
                    MessageItem tmp = list[i2];
                    list[i2] = list[i3];
                    list[i3] = tmp;
                }
            }


        }

        public List<MessageItem> GetUnclosedMessages(bool includeWarnings)
        {
            List<MessageItem> list = new List<MessageItem>();

            foreach (MessageItem item in _messages)
            {
                // Unclosed non-tips are always returned, even if expired or marked as test. When
                // includeWarnings is set, closed error and planned-maintenance items are also
                // returned while they are still current.
                if (!item.WasClosed || (includeWarnings && !item.Expired && (item.MessageType == MessageType.planned_maintenance || item.MessageType == MessageType.error)))
                    if (!(item.MessageType == MessageType.tip)) list.Add(item);
            }

            return list;
        }

        public List<MessageItem> GetMessages()
        {
            List<MessageItem> list = new List<MessageItem>();

            foreach (MessageItem item in _messages)
            {
                // Returns every current non-tip, whatever its shown, closed or test flags.
                if (!item.Expired)
                    if (!(item.MessageType == MessageType.tip)) list.Add(item);
            }

            return list;
        }

        internal MessageItem GetMessage(string guid)
        {
            // Returns null for an unknown GUID instead of throwing.
            if (_table.ContainsKey(guid)) return _table[guid]; else return null;
        }

        /// <summary>
        /// Caps how many items SaveToXml writes to the local file.
        /// </summary>
        int _maxCount = 1000;
        List<MessageItem> _messages = new List<MessageItem>();
        Dictionary<string, MessageItem> _table = new Dictionary<string, MessageItem>();
        /// <summary>
        /// Set only by Load, from the result for the local messages file.
        /// </summary>
        private bool _IsLoaded = false;
    }


}
