/*
 * Holds the English captions, check box labels, tab titles, info texts and messages of the
 * module's settings control, one "[key]=value" line each, sorted by key. Almost every key is
 * ModuleControl followed by a member name, such as ModuleControl.chbConversionEnabled; the single
 * AgendTreeItem.ToolTip line serves a different class.
 */
namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// English texts of the "Heureka" table, the Heureka module. BaseLanguage finds the
    /// table by this class's name and reads its lines as "[key]=value"; keys are not case sensitive.
    /// </summary>
    public class HeurekaTextTable
    {
        /// <summary>
        /// The three lblGetFromHeureka keys carry the same text, and each one is looked up on its
        /// own. Some values start or end with a space, as in chbWidgetEnabled, LangInfoText and
        /// MainInfoText. These spaces are part of the string literals, so editing them changes the
        /// displayed text. Member names such as label2 and tbCerificat have to match the keys
        /// exactly, apart from case.
        /// </summary>
        public static readonly string[] strings = new string[]
        {
            "[AgendTreeItem.ToolTip]=Heureka services: Verified by customers, conversion measurement and the Heureka cart",
            "[ModuleControl.captionSaveChanges]=Save changes",
            "[ModuleControl.chbConversionEnabled]=Enable conversion measurement",
            "[ModuleControl.chbEnabledLang]=Enable Heureka services in this language version",
            "[ModuleControl.chbHeurekaAskCustomer]=Require the customer's consent to be included in the survey",
            "[ModuleControl.chbHeurekaCartEnabled]=Enable the Heureka cart",
            "[ModuleControl.chbHeurekaEnabled]=Enable sending the Verified by customers questionnaire",
            "[ModuleControl.chbHeurekaOrderInfo]=Besides the customer's e-mail, also send information about the order.",
            "[ModuleControl.chbWidgetEnabled]= Show the Verified by customers icon in the e-shop",
            "[ModuleControl.InfoHeurekaCart]=The Heureka cart lets customers buy in the shop directly from Heureka.",
            "[ModuleControl.InfoHeurekaCertificate]=The Verified by customers service sends the customers a questionnaire about their satisfaction with the purchase.",
            "[ModuleControl.InfoHeurekaConversions]=Conversion measurement tracks the orders made by visitors who came from Heureka.",
            "[ModuleControl.label2]=Icon display code",
            "[ModuleControl.LangInfoText]=Settings for the individual language versions of the shop. ",
            "[ModuleControl.lblGetFromHeureka1]=(get it from Heureka)",
            "[ModuleControl.lblGetFromHeureka2]=(get it from Heureka)",
            "[ModuleControl.lblGetFromHeureka3]=(get it from Heureka)",
            "[ModuleControl.lblMainHeurekaServer]=Send requests to the service:",
            "[ModuleControl.lblMapping]=Choose the deliveries and payments used and map them to the corresponding ones of Heureka",
            "[ModuleControl.lblMappingError]=At least one delivery and one payment must be enabled.",
            "[ModuleControl.lblPaymentForPayU]=Record payments via PayU as:",
            "[ModuleControl.lblQuestionForCustomer]=Question text",
            "[ModuleControl.lblSettingsByMainProfile]=All settings are the same as in the main profile.",
            "[ModuleControl.lblTabDesc]=Heureka",
            "[ModuleControl.MainInfoText]=Settings of the main profile, used by all language versions that have no own settings. ",
            "[ModuleControl.msgSaveChanges]=The settings have been changed. Do you want to save the changes?",
            "[ModuleControl.pnlHeurekaStateBinding]=Order states",
            "[ModuleControl.rbUseDefaultProfile]=Use the settings of the main profile",
            "[ModuleControl.rbUseLangProfile]=Use other settings:",
            "[ModuleControl.tbCerificat]=Customer satisfaction verification",
            "[ModuleControl.tpConversion]=Conversion measurement",
            "[ModuleControl.tpHeurekaCart]=Heureka cart",
            "[ModuleControl.tpLanguageProfiles]=Settings for languages",
            "[ModuleControl.tpMainProfile]=Main profile",
        };
    }
}
