namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Numbers of the language pack's texts of the skin module's messages and questions (cloning and deleting
    /// skins and colour schemes, the CSS export).
    /// </summary>
    internal static class LangRes
    {
        public const int msgLayoutModuleCloneSkinQuest = 2130;
        public const int msgLayoutModuleCloneSkinQuestTitle = 2129;
        public const int msgLayoutModuleSkinCloneInputTitle = 2131;
        public const int msgLayoutModuleSkinCloneInputMsg = 2132;
        public const int colSkinStringID = 2133;
        public const int msgLayoutModuleInputStringIDEmpty = 2134;
        public const int msgLayoutModuleSkinCloneTitle = 2317;
        public const int msgLayoutModuleSkinCloneMsg = 2132;
        public const int msgLayoutModuleSkinCloneLabel = 2133;
        public const int msgLayoutModuleSkinCloneDefaultName = 1092;

        public const int msgLayoutModuleCloneSchemeConfirm = 1526;
        public const int msgLayoutModuleCloneSchemeConfirmTitle = 1525;
        public const int msgLayoutModuleSchemeCloneTitle = 1520;
        public const int msgLayoutModuleSchemeCloneMsg = 1521;
        public const int colSchemaStringID = 1522;
        public const int msgLayoutModuleIDExists = 2329;
        public const int msgLayoutModuleCloneError = 1519;
        public const int msgLayoutModuleCloneErrorDesc = 1518;

        public const int lblCssFilter = 1531;
        public const int msgLayoutModuleCssSaveTitle = 1534;
        public const int msgLayoutModuleCssSavedCaption = 1535;
        public const int msgLayoutModuleCssSavedHTML = 1536;

        public const int msgLayoutModuleSkinDeleteTitle = 2319;
        public const int msgLayoutModuleSkinDeleteQuest = 72;
        public const int msgLayoutModuleSkinDontDelete = 2140;
        public const int msgLayoutModuleSchemaDeleteTitle = 2312;
        public const int msgLayoutModuleSchemaDontDelete = 2311;
        public const int msgLayoutModuleSchemaDontDelete2 = 2313;

        public const int zzNotActivated = 74;
    }
}
