namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Accessor to a configuration string of current web site database.
    /// </summary>
    public static class ConnectionStringAccessor
    {
        /// <summary>
        /// Gets inner connection string value.
        /// </summary>
        public static string ConnectionString;
    }
}
