/*
 * Collects transfer records grouped by table name. Each record holds the items exchanged with
 * their state and mode. Records are added through CreateTransferRecord, which creates a table's
 * list on demand, and are found again by InShop ID, external ID or name within one table. Only ID
 * is written as an XML attribute; the record dictionary is excluded from XML serialization.
 */
using System.Collections.Generic;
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
using System;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors;

    public class Transfer
    {
        /// <summary>
        /// Maps a table name to its records; keys use the default case-sensitive comparison, while
        /// lookups inside a list ignore case.
        /// </summary>
        private Dictionary<string, List<TransferRecord>> _transferRecords;
        private string _id;


        public Transfer()
        {
            TransferRecords = new Dictionary<string, List<TransferRecord>>();
        }


        [XmlAttribute]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlIgnore()]
        public Dictionary<string, List<TransferRecord>> TransferRecords
        {
            get { return _transferRecords; }
            set { _transferRecords = value; }
        }

        /// <summary>
        /// Vytvori tabulku pro CT proces (pokud jeste neexistuje).
        /// </summary>
        /// <param name="table"></param>
        /// <returns>true - vytvořena nová tabulka, false - již existuje</returns>
        public bool CreateTransferTable(string table)
        {
            // A second call for the same table keeps the existing list and its records and returns
            // false.
            if (TransferRecords.ContainsKey(table))
                return false;

            TransferRecords.Add(table, new List<TransferRecord>());
            return true;
        }

        /// <summary>
        /// Builds a record from the arguments and appends it to the table's list, creating the list
        /// first if needed. Duplicates are not detected, so the lookup methods return the earliest
        /// of several records with the same key.
        /// </summary>
        public void CreateTransferRecord(string inShopID, string extrenalID, string name, string table, string message, States transferState, TransferMode transferMode)
        {
            TransferRecord transfer = new TransferRecord(inShopID, extrenalID, table);
            transfer.Name = name;
            transfer.Message = message;
            transfer.TransferState = transferState;
            transfer.TransferMode = transferMode;

            CreateTransferTable(table);
            TransferRecords[table].Add(transfer);
        }

        public TransferRecord GetTransferRecordByInShopID(string inShopID, string table)
        {
            // A null or empty inShopID or table throws ArgumentNullException, and an unknown table
            // returns null. Both sides are lowercased with the current culture, so "AB12" finds a
            // record stored as "ab12".
            if (string.IsNullOrEmpty(inShopID))
                throw new ArgumentNullException("inShopID");

            if (string.IsNullOrEmpty(table))
                throw new ArgumentNullException("table");


            if (!TransferRecords.ContainsKey(table))
                return null;

            foreach (TransferRecord item in TransferRecords[table])
            {
                if (item.InShopID.ToLower() == inShopID.ToLower())
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Case-insensitive match on ExternalID. A record with a null ExternalID is skipped.
        /// </summary>
        public TransferRecord GetTransferRecordByExternalID(string externalID, string table)
        {
            if (string.IsNullOrEmpty(externalID))
                throw new ArgumentNullException("externalID");

            if (string.IsNullOrEmpty(table))
                throw new ArgumentNullException("table");


            if (!TransferRecords.ContainsKey(table))
                return null;

            foreach (TransferRecord item in TransferRecords[table])
            {
                if (item.ExternalID != null && item.ExternalID.ToLower() == externalID.ToLower())
                    return item;
            }

            return null;
        }


        public TransferRecord GetTransferRecordByName(string name, string table)
        {
            // Same argument checks and case-insensitive matching as the InShop ID lookup, applied
            // to Name.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            if (string.IsNullOrEmpty(table))
                throw new ArgumentNullException("table");


            if (!TransferRecords.ContainsKey(table))
                return null;

            foreach (TransferRecord item in TransferRecords[table])
            {
                if (item.Name.ToLower() == name.ToLower())
                    return item;
            }

            return null;
        }
    }

}
