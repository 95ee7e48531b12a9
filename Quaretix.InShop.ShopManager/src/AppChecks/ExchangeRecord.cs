/*
 * Maps the current row of an open SqlDataReader into an ExchangeRecord by column name, converting
 * the integer columns into the DataExchange enums with the ConvertTo extension.
 */
using System;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class ExchangeRecord
    {
        public string ExchangeID { get; set; }
        public DateTime Time { get; set; }
        public string ExchangeType { get; set; }
        public DataExchange.EnumExchangeDirect Direction { get; set; }
        public DataExchange.EnumImportMode Mode { get; set; }
        public DataExchange.EnumExchangeStatus Status { get; set; }

        public ExchangeRecord(SqlDataReader reader)
        {
            ExchangeID = reader["strExchangeID"].ToString();
            ExchangeType = reader["strExchangeType"].ToString();
            Direction = reader["intExchangeDirect"].ConvertTo<DataExchange.EnumExchangeDirect>();
            Mode = reader["intExchangeMode"].ConvertTo<DataExchange.EnumImportMode>();
            // The status column may hold null or DBNull; then Status falls back to the enum value
            // 0 instead of being converted.
            object value = reader["intExchangeStatus"];
            if (value != null && value != System.DBNull.Value)
                Status = value.ConvertTo<DataExchange.EnumExchangeStatus>();
            else Status = 0;
            Time = reader["datDateTime"].ConvertTo<DateTime>();


        }
    }
}
