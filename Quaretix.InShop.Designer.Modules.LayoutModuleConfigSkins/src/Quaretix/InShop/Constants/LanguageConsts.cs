/*
 * Holds only integer constants, grouped into general designer texts, skin-module texts, layout
 * texts and image texts, with no state and no call order. They are const, so the compiler copies
 * each value into every caller, and a changed number reaches another assembly only after that
 * assembly is rebuilt. Some names share one number and therefore fetch the same text.
 */
namespace Quaretix.InShop.Constants
{
    /// <summary>
    /// Numbers of the language pack's texts the skin module (LayoutModuleConfigSkins) shows on its controls
    /// (LanguageManager.GetString(int)).
    /// </summary>
    public static class LanguageConsts
    {
        public const int EshopDesigner_Design = 2871;
        public const int EshopDesigner_Colors = 1426;
        public const int EshopDesigner_Images = 1425;
        public const int EshopDesigner_Layout = 2314;
        public const int EshopDesigner_Schema = 2320;
        public const int EshopDesigner_UserMessageBoxTitle = 1506;
        public const int EshopDesigner_DefaultPriceList = 2867;
        public const int EshopDesigner_DefaultCategory = 2868;
        /// <summary>
        /// LayoutModuleConfigTexts and its MethodInvoker pass 1124 to GetString as a literal, so
        /// renumbering this constant does not change the text they show.
        /// </summary>
        public const int EshopDesigner_TranslatesOfLabelsInModules = 1124;

        /// <summary>
        /// Texts of the skin module's own titles, buttons and export choices.
        /// </summary>
        public const int EshopDesigner_LayoutModuleConfigSkins_CssSettingsTitle = 1483;
        public const int EshopDesigner_LayoutModuleConfigSkins_TemplateStructTitle = 1484;
        public const int EshopDesigner_LayoutModuleConfigSkins_ElementStylesTitle = 1485;
        public const int EshopDesigner_LayoutModuleConfigSkins_SetAsDefaultCssButtonText = 1490;
        public const int EshopDesigner_LayoutModuleConfigSkins_PreviewTitle = 1491;
        public const int EshopDesigner_LayoutModuleConfigSkins_SkinUsageCondition = 1508;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export = 1526;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_Tt = 1527;
        public const int EshopDesigner_LayoutModuleConfigSkins_Import = 1528;
        public const int EshopDesigner_LayoutModuleConfigSkins_Import_Tt = 1529;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_Title = 1534;
        /// <summary>
        /// Same number as Export_Title, so both names return one text, and changing either name's
        /// value separates them.
        /// </summary>
        public const int EshopDesigner_LayoutModuleConfigSkins_ExportImport_Title = 1534;
        /// <summary>
        /// 1213 is also the value of AllImages below, so both names look up the same text.
        /// </summary>
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_All = 1213;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_Basic = 1215;
        public const int EshopDesigner_LayoutModuleConfigSkins_CloneSchemaButton = 2315;
        public const int EshopDesigner_LayoutModuleConfigSkins_CloneSkinButton = 2316;
        public const int EshopDesigner_LayoutModuleConfigSkins_DeleteSchemaButton = 2317;
        public const int EshopDesigner_LayoutModuleConfigSkins_DeleteSkinButton = 2318;
        public const int EshopDesigner_LayoutModuleConfigSkins_SetColorAsDefaultForSkin = 2319;

        /// <summary>
        /// Texts of the layout designer's structure, skin, colour scheme and image selections.
        /// </summary>
        public const int LAY_LayoutDesigner = 2321;
        public const int LAY_Structure = 1092;
        /// <summary>
        /// Shares 1092 with LAY_Structure, so the slim and full structure labels read alike.
        /// </summary>
        public const int LAY_SlimStructure = 1092;
        public const int LAY_SlimSkins = 1095;
        public const int LAY_SetDefaultSkin = 1102;
        public const int LAY_ColorScheme = 1206;
        public const int LAY_SetOfTemplates = 1207;
        public const int LAY_ShowImages = 1209;
        public const int LAY_MerchantImages = 1210;
        public const int LAY_NavigateImages = 1211;
        public const int LAY_OtherImages = 1212;
        public const int LAY_MarkImages = 2241;
        public const int AllImages = 1213;

        /// <summary>
        /// Texts of the image editing controls: change, remove, size, default size, cutting warning
        /// and file details.
        /// </summary>
        public const int ChangeImage = 1427;
        public const int RemoveImage = 1428;
        public const int ImageWidth = 1429;
        public const int ImageHeight = 1430;
        public const int Default = 1431;
        public const int SetDefaultSize = 1432;
        public const int CuttingWarning = 1433;
        public const int Dimensions = 551;
        public const int ImageName = 555;
        public const int ImageType = 556;
        public const int ImageFileSize = 557;
        public const int ImagePath = 558;
        public const int SaveDesign = 1505;
    }
}
