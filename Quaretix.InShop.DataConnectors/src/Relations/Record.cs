/*
 * A single mapping between an InShop ID and an external ID, stored as XML attributes. The optional
 * Updated time is excluded from serialization.
 */
using System;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Relations
{
    /// <summary>
    /// Relation's record
    /// </summary>
    public class Record
    {
        private string _inShopID;
        private string _externalID;
        private DateTime? _updated;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="externalID">External ID</param>
        public Record(string inShopID, string externalID, DateTime? updated)
        {
            // Both IDs are trimmed on construction, so a null ID throws a NullReferenceException,
            // and padded input is stored without spaces.
            this.InShopID = inShopID.Trim();
            this.ExternalID = externalID.Trim();
            this.Updated = updated;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="externalID">External ID</param>
        public Record(string inShopID, string externalID)
            : this(inShopID, externalID, null)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Record()
        {
            //empty
        }

        /// <summary>
        /// InShop's ID
        /// </summary>
        [XmlAttribute]
        public string InShopID
        {
            get
            {
                return _inShopID;
            }
            set
            {
                _inShopID = value;
            }
        }

        /// <summary>
        /// External ID
        /// </summary>
        [XmlAttribute]
        public string ExternalID
        {
            get
            {
                return _externalID;
            }
            set
            {
                _externalID = value;
            }
        }

        /// <summary>
        /// Not written to XML, so a deserialized record always has a null Updated value.
        /// </summary>
        [XmlIgnore]
        public DateTime? Updated
        {
            get
            {
                return _updated;
            }
            set
            {
                _updated = value;
            }
        }
    }
}
