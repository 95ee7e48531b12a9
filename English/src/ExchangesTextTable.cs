/*
 * Supplies the English texts for the dialogs, messages and protocol view of the data exchange, one
 * "[key]=value" line per text. A key joins a class name and a member name with a dot, for example
 * DataExchange.captionError. Lines are kept sorted by key, so a new text goes at its sorted place.
 * Several classes have matching keys with different wording, such as captionMainSetupMissing under
 * both connector modules, and each is looked up separately.
 */
namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// English texts of the "Exchanges" table, the data exchange and its protocol. BaseLanguage finds the
    /// table by this class's name and reads its lines as "[key]=value"; keys are not case sensitive.
    /// </summary>
    public class ExchangesTextTable
    {
        /// <summary>
        /// Some values carry parts a translation has to keep. errInvalidParameterValue holds format
        /// items {0} and {1} and escaped quotes. msgLowPrivileges holds a \n escape that the
        /// compiler turns into a real line break, preceded by two spaces. Keys differ in case, such
        /// as CaptionManagerVersion next to captionStartTime, which does no harm because lookup
        /// ignores case. The comma after the last line is allowed by C# array initializers.
        /// </summary>
        public static readonly string[] strings = new string[]
        {
            "[DataConnectorModuleLibrary.captionMainSetupMissing]=Basic connection data missing",
            "[DataConnectorModuleLibrary.msgMainSetupMissing]=The basic data of the connection have not been entered. They are needed for the connection to work.",
            "[DataExchange.captionError]=Error",
            "[DataExchange.captionProgramStoppedBeforeEnd]=Pause before the end.",
            "[DataExchange.captionProgramStoppedBySetting]=Pause before the start.",
            "[DataExchange.captionWarning]=Warning",
            "[DataExchange.errApplicationException]=An exception occurred in the application:",
            "[DataExchange.errInvalidParameterValue]=Invalid value of parameter {0}: \"{1}\"",
            "[DataExchange.msgExchangeCancelled]=The data exchange was interrupted.",
            "[DataExchange.msgExchangedFinishedWithErrors]=The data exchange finished with errors. Do you want to view the log?",
            "[DataExchange.msgExchangeFailed]=The data exchange failed. Do you want to view the log?",
            "[DataExchange.msgExchangeFailedNoProtocol]=The data exchange failed.",
            "[DataExchange.msgProgramStoppedBySetting]=The program has been paused by the DataExchangeSettings.ini settings. Press OK to continue.",
            "[ExchangeProtocol.actionCountAdded]=added:",
            "[ExchangeProtocol.actionCountTotal]=total:",
            "[ExchangeProtocol.actionCountUpdated]=updated:",
            "[ExchangeProtocol.actionFailed]=Failed",
            "[ExchangeProtocol.actionFinishedWithErrors]=Finished with errors",
            "[ExchangeProtocol.actionSkipped]=Skipped",
            "[ExchangeProtocol.actionSuccess]=Completed successfully",
            "[ExchangeProtocol.captionActionsGroup]=Actions",
            "[ExchangeProtocol.captionActionWithErrorItems]=Action with error items:",
            "[ExchangeProtocol.captionCountOfItemsWithError]=Number of items with errors:",
            "[ExchangeProtocol.captionFirstError]=First error:",
            "[ExchangeProtocol.captionFTPAddress]=FTP address:",
            "[ExchangeProtocol.captionInAction]=In action:",
            "[ExchangeProtocol.CaptionManagerVersion]=Manager version:",
            "[ExchangeProtocol.captionPhase]=Phase",
            "[ExchangeProtocol.captionSection]=Section",
            "[ExchangeProtocol.captionStartTime]=Start time:",
            "[ExchangeProtocol.captionSummaryResult]=Summary result:",
            "[ExchangeProtocol.captionTimeToLastAction]=Time to the last action:",
            "[ExchangeProtocol.captionWWWAddress]=WWW address:",
            "[ExchangeProtocol.ProtocolCannotBeLoaded]=The protocol cannot be loaded.",
            "[ExchangeProtocol.ShowErrorDetailTooltip]=Show error detail",
            "[ExchangeProtocol.ShowErrorItemListTooltip]=Show the list of items with errors",
            "[MoneyS5ConnectorModule.captionConvertRequired]=Conversion from the old connection has not been done",
            "[MoneyS5ConnectorModule.captionMainSetupMissing]=Basic connection data missing",
            "[MoneyS5ConnectorModule.msgConvertRequired]=The conversion from the old connection has to be done, or you have to choose in the conversion wizard that the old connection was not used.",
            "[MoneyS5ConnectorModule.msgMainSetupMissing]=Not all data for the connection with the JetSoft database have been entered.",
            "[ProtocolControl.msgLowPrivileges]=The exception below was probably caused by low privileges of the application.  \nDo you want to restart the program as administrator? (Recommended)",
        };
    }
}
