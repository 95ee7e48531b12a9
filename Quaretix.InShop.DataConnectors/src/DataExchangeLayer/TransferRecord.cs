/*
 * Holds what is recorded for one exchanged item: its InShop and external IDs, the table it belongs
 * to, a name, a message, and the transfer state and mode, all serialized as XML attributes.
 * Transfer creates these records and looks them up by InShop ID, external ID or name.
 */
using Quaretix.InShop.Misc.Xml;
using System.Xml.Serialization;

using Quaretix.InShop.DataConnectors.Provider;
using Quaretix.InShop.SharedUtils;
using Quaretix.InShop.SharedUtils.Serialization;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Configurations;

using System.IO.Compression;
using Quaretix.InShop.GlobalResources.Messages.Loc;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors;

    public class  TransferRecord
    {
        private string _inShopID;
        private string _externalID;
        private string _table;
        private string _name;
        private string _message;
        private States _transferState;
        private TransferMode _transferMode;

        /// <summary>
        /// State and mode start as Undefine. XmlSerializer needs this parameterless constructor,
        /// and attributes present in the XML then overwrite these defaults.
        /// </summary>
        public TransferRecord()
        {            
            TransferState = States.Undefine;
            TransferMode = TransferMode.Undefine;
        }

        /// <summary>
        /// Chains to the default constructor so state and mode are Undefine before the IDs and
        /// table are set; no argument is checked, so nulls are stored as given.
        /// </summary>
        public TransferRecord(string inShopID, string externalID, string table)
            :this()
        {
            this.InShopID = inShopID;
            this.ExternalID = externalID;
            this.Table = table;
        }

        [XmlAttribute]
        public string InShopID
        {
            get { return _inShopID; }
            set { _inShopID = value; }
        }

        [XmlAttribute]
        public string ExternalID
        {
            get { return _externalID; }
            set { _externalID = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public States TransferState
        {
            get { return _transferState; }
            set { _transferState = value; }
        }

        [XmlAttribute]
        public TransferMode TransferMode
        {
            get { return _transferMode; }
            set { _transferMode = value; }
        }

        [XmlAttribute]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
