/*
 * Stores one connector's pairs of shop object IDs and external IDs, grouped by table name, as rows
 * of DC_RelationRecord in the shop database. Every query goes through Select or Execute, which add
 * the connector name as @connector, so each instance sees only its own connector's rows. Lookups
 * return the row with the lowest intIDRelationRecord when several match. A pair counts as
 * transferred once UpdateLastTransferTime has set its datUpdated. Lookup, delete and update calls
 * trim the IDs they are given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Relacni databaze datoveho konektoru ulozena v databazi obchodu (tabulka DC_RelationRecord): pary ID objektu
    /// obchodu a ID ucetniho programu po tabulkach vazeb (Products, Customers, Orders...) jednoho konektoru.
    /// Konektor si pres ni (GetDBEngine) vede i casy posledniho prenosu.
    /// </summary>
    public class DataConnectorRelationDatabase : IExtendRelationDatabase
    {
        private readonly DBEngine dbEngine;
        private readonly string connectorName;

        /// <param name="dbEngine">databaze obchodu</param>
        /// <param name="connectorName">jmeno konektoru, jehoz vazby se ctou a zapisuji (napr. PohodaConnector)</param>
        public DataConnectorRelationDatabase(DBEngine dbEngine, string connectorName)
        {
            // Only the engine is required; connectorName is stored unchecked.
            if (dbEngine == null)
                throw new ArgumentNullException("dbEngine");
            this.dbEngine = dbEngine;
            this.connectorName = connectorName;
        }

        public string ConnectorName
        {
            get { return connectorName; }
        }

        private List<Record> Select(string condition, params SqlParameter[] parameters)
        {
            List<SqlParameter> all = new List<SqlParameter>(parameters);
            all.Add(new SqlParameter("@connector", connectorName));
            List<Record> records = new List<Record>();
            using (DataSet data = dbEngine.ExecuteDataset(CommandType.Text,
                "SELECT strInShopID, strExternalID, datUpdated FROM DC_RelationRecord WHERE strConnector = @connector AND " + condition + " ORDER BY intIDRelationRecord",
                all.ToArray()))
            {
                // Columns are read by position: shop ID, external ID, then datUpdated, whose
                // database NULL becomes a null Updated.
                foreach (DataRow row in data.Tables[0].Rows)
                    records.Add(new Record((string)row[0], (string)row[1], row[2] is DBNull ? (DateTime?)null : Convert.ToDateTime(row[2])));
            }
            return records;
        }

        private int Execute(string sql, params SqlParameter[] parameters)
        {
            List<SqlParameter> all = new List<SqlParameter>(parameters);
            all.Add(new SqlParameter("@connector", connectorName));
            return dbEngine.ExecuteNonQuery(CommandType.Text, sql, all.ToArray());
        }

        private static SqlParameter Table(string table)
        {
            return new SqlParameter("@table", table);
        }

        public Record GetRecordByInShopID(string inShopID, string table)
        {
            // Trim throws NullReferenceException on a null ID before any query runs; with
            // duplicate rows the one with the lowest intIDRelationRecord is returned, and null
            // when nothing matches.
            List<Record> records = Select("strTable = @table AND strInShopID = @id", Table(table), new SqlParameter("@id", inShopID.Trim()));
            return records.Count > 0 ? records[0] : null;
        }

        public Record GetRecordByExternalID(string externalID, string table)
        {
            List<Record> records = Select("strTable = @table AND strExternalID = @id", Table(table), new SqlParameter("@id", externalID.Trim()));
            return records.Count > 0 ? records[0] : null;
        }

        /// <summary>
        /// Matches the exact pair, whereas ExistsByInShopID and ExistsByExternalID match one side
        /// only.
        /// </summary>
        public bool Exists(string inShopID, string externalID, string table)
        {
            return Select("strTable = @table AND strInShopID = @inShopID AND strExternalID = @externalID", Table(table),
                new SqlParameter("@inShopID", inShopID.Trim()), new SqlParameter("@externalID", externalID.Trim())).Count > 0;
        }

        public bool ExistsByExternalID(string externalID, string table)
        {
            return GetRecordByExternalID(externalID, table) != null;
        }

        public bool ExistsByInShopID(string inShopID, string table)
        {
            return GetRecordByInShopID(inShopID, table) != null;
        }

        /// <summary>
        /// Nova vazba jeste nebyla prenesena: cas posledniho prenosu nastavi az UpdateLastTransferTime.
        /// </summary>
        public Record Insert(string inShopID, string externalID, string table)
        {
            // The returned Record is built in memory, not read back from the table, and no
            // datUpdated is written, so the Updated checks return false for this pair until its
            // time is set.
            Record record = new Record(inShopID, externalID);
            Execute("INSERT INTO DC_RelationRecord (strConnector, strTable, strInShopID, strExternalID) VALUES (@connector, @table, @inShopID, @externalID)",
                Table(table), new SqlParameter("@inShopID", record.InShopID), new SqlParameter("@externalID", record.ExternalID));
            return record;
        }

        public void Delete(string inShopID, string externalID, string table)
        {
            // Deletes only the exact pair; other pairs sharing either ID stay.
            Execute("DELETE FROM DC_RelationRecord WHERE strConnector = @connector AND strTable = @table AND strInShopID = @inShopID AND strExternalID = @externalID",
                Table(table), new SqlParameter("@inShopID", inShopID.Trim()), new SqlParameter("@externalID", externalID.Trim()));
        }

        public void DeleteByInShopID(string inShopID, string table)
        {
            Execute("DELETE FROM DC_RelationRecord WHERE strConnector = @connector AND strTable = @table AND strInShopID = @id", Table(table), new SqlParameter("@id", inShopID.Trim()));
        }

        public void DeleteByExternalID(string externalID, string table)
        {
            Execute("DELETE FROM DC_RelationRecord WHERE strConnector = @connector AND strTable = @table AND strExternalID = @id", Table(table), new SqlParameter("@id", externalID.Trim()));
        }

        public IEnumerable<Record> GetRecordsFromTable(string table)
        {
            // Returns the rows ordered by intIDRelationRecord; an unknown table gives an empty
            // list.
            return Select("strTable = @table", Table(table));
        }

        public void ClearTable(string table)
        {
            // Removes every pair of this table for this connector only; other connectors' rows
            // with the same table name remain.
            Execute("DELETE FROM DC_RelationRecord WHERE strConnector = @connector AND strTable = @table", Table(table));
        }

        public void UpdateLastTransferTime(string inShopID, string externalID, string table, DateTime dateTime)
        {
            // Updates every row of the pair, so duplicates all get the same time; a missing pair
            // changes nothing and raises no error.
            Execute("UPDATE DC_RelationRecord SET datUpdated = @updated WHERE strConnector = @connector AND strTable = @table AND strInShopID = @inShopID AND strExternalID = @externalID",
                Table(table), new SqlParameter("@inShopID", inShopID.Trim()), new SqlParameter("@externalID", externalID.Trim()), new SqlParameter("@updated", dateTime));
        }

        /// <summary>
        /// Databaze obchodu; konektory si v ni vedou casy posledniho prenosu (DBLastTransfer).
        /// </summary>
        public object GetDBEngine()
        {
            // Returned as object, so callers must cast it to DBEngine.
            return dbEngine;
        }

        /// <summary>
        /// Vazba objektu ucetniho programu byla prenesena (ma cas posledniho prenosu).
        /// </summary>
        public bool UpdatedByExternalID(string externalID, string table)
        {
            Record record = GetRecordByExternalID(externalID, table);
            // False both when no row exists and when the row has no datUpdated.
            return record != null && record.Updated.HasValue;
        }

        public bool UpdatedByInShopID(string inShopID, string table)
        {
            Record record = GetRecordByInShopID(inShopID, table);
            return record != null && record.Updated.HasValue;
        }

        public List<string> GetTableNames()
        {
            List<string> names = new List<string>();
            // Queries directly instead of through Select and lists each table name of this
            // connector once, sorted.
            using (DataSet data = dbEngine.ExecuteDataset(CommandType.Text, "SELECT DISTINCT strTable FROM DC_RelationRecord WHERE strConnector = @connector ORDER BY strTable",
                new SqlParameter("@connector", connectorName)))
            {
                foreach (DataRow row in data.Tables[0].Rows)
                    names.Add((string)row[0]);
            }
            return names;
        }
    }
}
