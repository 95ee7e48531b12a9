namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Infobox for connection info
    /// </summary>
    public class DataStoreInfo
    {
        /// <summary>
        /// Database server (null if specified explicit in connection string)
        /// </summary>
        public string DBServerName;
        /// <summary>
        /// Databse name (null if specified explicit in connection string)
        /// </summary>
        public string DBName;
        /// <summary>
        /// Shop name
        /// </summary>
        public string ShopName;


        /// <summary>
        /// Parameterless constructor needed for XML serialisation of the header.
        /// </summary>
        public DataStoreInfo()
        {
        }

        public DataStoreInfo(string server, string db, string shopname)
        {
            DBServerName = server;
            DBName = db;
            ShopName = shopname;
        }

    }
}
