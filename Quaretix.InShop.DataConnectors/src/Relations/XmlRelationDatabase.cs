using System;
using System.Collections.Generic;
using System.Linq;

using Quaretix.InShop.DataConnectors.Exceptions;
using System.Xml.Serialization;

using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataConnectors.Relations
{
    /// <summary>
    /// XML database for internal relations
    /// </summary>
    public class XmlRelationDatabase : IRelationDatabase
    {
        private List<Table> _tables;

        public XmlRelationDatabase()
        {
            this.Tables = new List<Table>();
        }

        #region IRelationDatabase Members
        /// <summary>
        /// Tables
        /// </summary>
        [XmlArray]
        public List<Table> Tables
        {
            get
            {
                return _tables;
            }
            set
            {
                _tables = value;
            }
        }

        /// <summary>
        /// Returns table with specified name
        /// </summary>
        /// <param name="name">Tables name</param>
        /// <returns>Table</returns>
        public Table GetTable(string name)
        {
            // Names are compared exactly, with case mattering; if two tables share a name, the
            // first one wins.
            var t = Tables.FirstOrDefault(i => i.Name == name);

            // An unknown table name is an error rather than an empty result, so callers can rely
            // on a non-null table.
            if (t == null)
                throw new UknowRelationTableException(string.Format(ExceptionsMessages.UknowRelationTable, name));
            else
                return t;
        }

        /// <summary>
        /// Gets record by InShop's ID
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="table">Table where record should be</param>
        /// <returns>Specified record or null if not exist</returns>
        public Record GetRecordByInShopID(string inShopID, string table)
        {
            // With duplicate IDs only the first match is returned; Insert prevents duplicates, but
            // data loaded from a file may contain them.
            return GetTable(table).Records.FirstOrDefault(i => i.InShopID == inShopID);
        }

        /// <summary>
        /// Gets record by external ID
        /// </summary>
        /// <param name="externalID">External ID</param>
        /// <param name="table">Table where record should be</param>
        /// <returns>Specified record or null if not exist</returns>
        public Record GetRecordByExternalID(string externalID, string table)
        {
            return GetTable(table).Records.FirstOrDefault(i => i.ExternalID == externalID);
        }

        /// <summary>
        /// Returns, if exist relation
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="externalID">External ID</param>
        /// <param name="table">Table where record should be</param>
        /// <returns>true, if exist, false otherwise.</returns>
        public bool Exists(string inShopID, string externalID, string table)
        {
            return GetTable(table).Records.Any(i => i.InShopID == inShopID && i.ExternalID == externalID);
        }

        /// <summary>
        /// Returns, if exist relation
        /// </summary>
        /// <param name="externalID">External ID</param>
        /// <param name="table">Table where record should be</param>
        /// <returns>true, if exist, false otherwise.</returns>
        public bool ExistsByExternalID(string externalID, string table)
        {
            return GetTable(table).Records.Any(i => i.ExternalID == externalID);
        }

        /// <summary>
        /// Returns, if exist relation
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="table">Table where record should be</param>
        /// <returns>true, if exist, false otherwise.</returns>
        public bool ExistsByInShopID(string inShopID, string table)
        {
            return GetTable(table).Records.Any(i => i.InShopID == inShopID);
        }

        /// <summary>
        /// Inserts record to table
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="externalID">External ID</param>
        /// <param name="table">Table when record should be add</param>
        /// <returns>Inserted record</returns>
        public Record Insert(string inShopID, string externalID, string table)
        {
            // The external ID is checked first, so when both IDs collide the exception reports the
            // external ID.
            if (ExistsByExternalID(externalID, table))
                throw new MappingConflictIDException(string.Format(ExceptionsMessages.MappingConflictIDExceptionExternalID, table, externalID));

            if (ExistsByInShopID(inShopID, table))
                throw new MappingConflictIDException(string.Format(ExceptionsMessages.MappingConflictIDExceptionInShopID, table, inShopID));

            // The record trims both IDs, while the uniqueness checks above used the untrimmed
            // values, so " 5" passes a check against "5" and is then stored as "5".
            var record = new Record(inShopID, externalID);

            GetTable(table).Records.Add(record);

            return record;
        }

        /// <summary>
        /// Deletes record
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="externalID">External ID</param>
        /// <param name="table">Table where record should be</param>
        public void Delete(string inShopID, string externalID, string table)
        {
            // Both the shop ID and externalID are used to find the record; only the exact pair
            // is removed.
            var record = GetTable(table).Records.FirstOrDefault(i => i.InShopID == inShopID && i.ExternalID == externalID);
            if (record != null)
                GetTable(table).Records.Remove(record);
        }

        /// <summary>
        /// Deletes record by inshopId
        /// </summary>
        /// <param name="inShopID">InShop's ID</param>
        /// <param name="table">Table where record should be</param>
        public void DeleteByInShopID(string inShopID, string table)
        {
            var record = GetRecordByInShopID(inShopID, table);
            if (record != null)
                GetTable(table).Records.Remove(record);
        }

        /// <summary>
        /// Deletes record by extern ID
        /// </summary>
        /// <param name="externalID">External ID</param>
        /// <param name="table">Table where record should be</param>
        public void DeleteByExternalID(string externalID, string table)
        {
            var record = GetRecordByExternalID(externalID, table);
            if (record != null)
                GetTable(table).Records.Remove(record);
        }

        #endregion

        #region IRelationDatabase Members


        /// <summary>
        /// Gets records from table
        /// </summary>
        /// <param name="table">Target table</param>
        /// <returns>Records of the table</returns>
        public IEnumerable<Record> GetRecordsFromTable(string table)
        {
            return GetTable(table).Records;
        }

        /// <summary>
        /// Clears target table
        /// </summary>
        /// <param name="table">Target table</param>
        public void ClearTable(string table)
        {
            // Removes the records but keeps the table, so later lookups on it still succeed.
            GetTable(table).Records.Clear();
        }

        #endregion

        #region IRelationDatabase Members


        /// <summary>
        /// Does nothing here; last-transfer times are not kept by the XML store.
        /// </summary>
        public void UpdateLastTransferTime(string inShopID, string externalID, string table, DateTime dateTime)
        {
            // prazdný skelet
        }

        #endregion

        #region IRelationDatabase Members


        /// <summary>
        /// This store has no database engine and always returns null.
        /// </summary>
        public Object GetDBEngine()
        {
            return null;
        }

        #endregion
    }
}
