/*
 * String keys for LanguageManager.GetString(string), one per text, each value equal to its
 * constant's name, so the table can be searched for either. The values are the lookup keys
 * themselves and must match the table character for character, including case. A constant may be
 * renamed only if its value stays the same. Nothing here handles a key that is missing from the
 * table; what a lookup returns then depends on LanguageManager.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Keys of the texts of the auctions codebook (AuctionsCodebook) in the language pack's text table "Normal"
    /// (LanguageManager.GetString(string)); the key is the text's name.
    /// </summary>
    internal static class WordID
    {
        /// <summary>
        /// Kept in ordinal order, with capitals before lower case. A new key goes in at its ordinal
        /// place, so the list stays easy to check against the table.
        /// </summary>
        public const string ActualizeAukroValues = "ActualizeAukroValues";
        public const string AuctionGridTitle = "AuctionGridTitle";
        public const string AuctionNeedToBeProcessedTitle = "AuctionNeedToBeProcessedTitle";
        public const string AuctionsCommands = "AuctionsCommands";
        public const string AukceHeaderTitle = "AukceHeaderTitle";
        public const string CancelAllPublishedAuction = "CancelAllPublishedAuction";
        public const string CancelStatusAction = "CancelStatusAction";
        public const string CheckAuctionMessageBox = "CheckAuctionMessageBox";
        public const string CheckAuctionSelectInfo = "CheckAuctionSelectInfo";
        public const string CheckStatusAction = "CheckStatusAction";
        public const string ClosePublishedAuctionInfo = "ClosePublishedAuctionInfo";
        public const string CollectiveReplacedMultiMessageBox = "CollectiveReplacedMultiMessageBox";
        /// <summary>
        /// Title of the CollectiveReplacement dialog.
        /// </summary>
        public const string CollectiveReplacementAction = "CollectiveReplacementAction";
        public const string CollectiveReplacementAllAction = "CollectiveReplacementAllAction";
        public const string ConfigErrorMessage = "ConfigErrorMessage";
        public const string CopyAuctionAction = "CopyAuctionAction";
        public const string CopyAuctionTitle = "CopyAuctionTitle";
        public const string DownloadAuctionsCommand = "DownloadAuctionsCommand";
        public const string ErrString = "ErrString";
        /// <summary>
        /// The Exchange and Synchronization keys follow one pattern: a base message plus Default,
        /// Canceled and Error variants. Each variant is a separate key, not a suffix added at run
        /// time.
        /// </summary>
        public const string ExchangeFinishState = "ExchangeFinishState";
        public const string ExchangeMessage = "ExchangeMessage";
        public const string ExchangeMessageCanceled = "ExchangeMessageCanceled";
        public const string ExchangeMessageDefault = "ExchangeMessageDefault";
        public const string ExchangeMessageError = "ExchangeMessageError";
        public const string ExchangeMessageTitle = "ExchangeMessageTitle";
        public const string FininshedFilterTooltip = "FininshedFilterTooltip";
        public const string FinishedAucionsTitle = "FinishedAucionsTitle";
        public const string Help = "Help";
        public const string InvalidShopUrl = "InvalidShopUrl";
        public const string NotCheckAuctionMessageBox = "NotCheckAuctionMessageBox";
        public const string OnlyNewAuctionTitle = "OnlyNewAuctionTitle";
        public const string OnlyPublishedTitle = "OnlyPublishedTitle";
        public const string PaymentSettingsCommand = "PaymentSettingsCommand";
        public const string PreparingFilterTooltip = "PreparingFilterTooltip";
        /// <summary>
        /// The value keeps the full long name; the constant could get a shorter name, but the key
        /// text must stay as it is.
        /// </summary>
        public const string ProductIsInActiveAuctionYesToAllNoToAllMessageBox = "ProductIsInActiveAuctionYesToAllNoToAllMessageBox";
        public const string PublishAuctionCommand = "PublishAuctionCommand";
        public const string PublishedFilterTooltip = "PublishedFilterTooltip";
        public const string RemoveSelectedAuction = "RemoveSelectedAuction";
        /// <summary>
        /// The RemoveSelectedAuction family has four keys, one base key and three with suffixes,
        /// and each is looked up on its own.
        /// </summary>
        public const string RemoveSelectedAuctionResultinfo = "RemoveSelectedAuctionResultinfo";
        public const string RemoveSelectedAuctionSelectInfo = "RemoveSelectedAuctionSelectInfo";
        public const string RemoveSelectedAuctionYesNo = "RemoveSelectedAuctionYesNo";
        /// <summary>
        /// The ResultVerify keys and the VerifyResult key are different texts whose words come in a
        /// different order, so ordinal order places them far apart.
        /// </summary>
        public const string ResultVerifyCanceledAutuionsMessageBox = "ResultVerifyCanceledAutuionsMessageBox";
        public const string ResultVerifyCheckedAutuionsMessageBox = "ResultVerifyCheckedAutuionsMessageBox";
        public const string ShowAuctionLabel = "ShowAuctionLabel";
        public const string StatePublishedAuctionCommand = "StatePublishedAuctionCommand";
        /// <summary>
        /// The four Status keys are the names AuctionDetail.StateText shows. Without Infrastructure
        /// it displays these key strings unchanged, and StatusPreparedTitle is also what any
        /// unmapped state shows.
        /// </summary>
        public const string StatusDoneTitle = "StatusDoneTitle";
        public const string StatusPreparedTitle = "StatusPreparedTitle";
        public const string StatusPublishedTitle = "StatusPublishedTitle";
        public const string StatusWatingTitle = "StatusWatingTitle";
        public const string SynchronizationMessage = "SynchronizationMessage";
        public const string SynchronizationMessageCanceled = "SynchronizationMessageCanceled";
        public const string SynchronizationMessageDefault = "SynchronizationMessageDefault";
        public const string SynchronizationMessageError = "SynchronizationMessageError";
        public const string Tutorial = "Tutorial";
        public const string UpdateCountPreparedTitle = "UpdateCountPreparedTitle";
        public const string UpdatePriceParamPreparedTitle = "UpdatePriceParamPreparedTitle";
        public const string UpdatePricePreparedTitle = "UpdatePricePreparedTitle";
        public const string UpdatePricesAndCountPreparedTitle = "UpdatePricesAndCountPreparedTitle";
        public const string UploadAuctionMessageBox = "UploadAuctionMessageBox";
        public const string UploadErrorLabel = "UploadErrorLabel";
        public const string UserDefinedFilterTooltip = "UserDefinedFilterTooltip";
        public const string VerifyAction = "VerifyAction";
        public const string VerifyNewAuctionCommand = "VerifyNewAuctionCommand";
        public const string VerifyResultAuctionSelectedMessageBox = "VerifyResultAuctionSelectedMessageBox";
        public const string WaitingFilterTooltip = "WaitingFilterTooltip";
    }
}
