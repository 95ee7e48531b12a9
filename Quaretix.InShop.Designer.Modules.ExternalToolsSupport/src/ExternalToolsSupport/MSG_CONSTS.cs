namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// Language text numbers of the module's messages.
    /// </summary>
    internal static class MSG_CONSTS
    {
        /// <summary>
        /// Caption of an information message.
        /// </summary>
        public const int INFORMATION = 1848;
    }
}
