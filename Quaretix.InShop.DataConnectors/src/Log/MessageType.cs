namespace Quaretix.InShop.DataConnectors.Log
{
    /// <summary>
    /// typ zaznamu logu
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// informacni zprava
        /// </summary>
        Info,
        /// <summary>
        /// varovani
        /// </summary>
        Warning,
        /// <summary>
        /// chyba
        /// </summary>
        Error
    }
}
