/*
 * Holds the numbers of the skin module's texts in the language pack. The module passes them to the
 * language manager's GetString to get captions, questions and messages in the current language.
 * For example, the stylesheet import takes the open-file dialog's filter from lblCssFilter.
 */
namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Numbers of the language pack's texts of the skin module's messages and questions (cloning and deleting
    /// skins and colour schemes, the CSS export).
    /// </summary>
    internal static class LangRes
    {
        public const int msgLayoutModuleCloneSkinQuest = 2129;
        public const int msgLayoutModuleCloneSkinQuestTitle = 2128;
        public const int msgLayoutModuleSkinCloneInputTitle = 2130;
        public const int msgLayoutModuleSkinCloneInputMsg = 2131;
        public const int colSkinStringID = 2132;
        public const int msgLayoutModuleInputStringIDEmpty = 2133;
        public const int msgLayoutModuleSkinCloneTitle = 2316;
        /// <summary>
        /// Same number as msgLayoutModuleSkinCloneInputMsg, so both names fetch one text, and
        /// renumbering one of them parts them.
        /// </summary>
        public const int msgLayoutModuleSkinCloneMsg = 2131;
        /// <summary>
        /// Shares 2132 with colSkinStringID, so both names fetch the same text.
        /// </summary>
        public const int msgLayoutModuleSkinCloneLabel = 2132;
        public const int msgLayoutModuleSkinCloneDefaultName = 1091;

        public const int msgLayoutModuleCloneSchemeConfirm = 1525;
        public const int msgLayoutModuleCloneSchemeConfirmTitle = 1524;
        public const int msgLayoutModuleSchemeCloneTitle = 1519;
        public const int msgLayoutModuleSchemeCloneMsg = 1520;
        public const int colSchemaStringID = 1521;
        public const int msgLayoutModuleIDExists = 2328;
        public const int msgLayoutModuleCloneError = 1518;
        public const int msgLayoutModuleCloneErrorDesc = 1517;

        /// <summary>
        /// The import sets OpenFileDialog.Filter from this text, so it must keep the
        /// "description|pattern" form, or setting the filter throws.
        /// </summary>
        public const int lblCssFilter = 1530;
        public const int msgLayoutModuleCssSaveTitle = 1533;
        public const int msgLayoutModuleCssSavedCaption = 1534;
        public const int msgLayoutModuleCssSavedHTML = 1535;

        public const int msgLayoutModuleSkinDeleteTitle = 2318;
        public const int msgLayoutModuleSkinDeleteQuest = 71;
        public const int msgLayoutModuleSkinDontDelete = 2139;
        public const int msgLayoutModuleSchemaDeleteTitle = 2311;
        public const int msgLayoutModuleSchemaDontDelete = 2310;
        public const int msgLayoutModuleSchemaDontDelete2 = 2312;

        public const int zzNotActivated = 73;
    }
}
