namespace Quaretix.InShop.Constants
{
    /// <summary>
    /// Numbers of the language pack's texts the skin module (LayoutModuleConfigSkins) shows on its controls
    /// (LanguageManager.GetString(int)).
    /// </summary>
    public static class LanguageConsts
    {
        public const int EshopDesigner_Design = 2872;
        public const int EshopDesigner_Colors = 1427;
        public const int EshopDesigner_Images = 1426;
        public const int EshopDesigner_Layout = 2315;
        public const int EshopDesigner_Schema = 2321;
        public const int EshopDesigner_UserMessageBoxTitle = 1507;
        public const int EshopDesigner_DefaultPriceList = 2868;
        public const int EshopDesigner_DefaultCategory = 2869;
        public const int EshopDesigner_TranslatesOfLabelsInModules = 1125;

        public const int EshopDesigner_LayoutModuleConfigSkins_CssSettingsTitle = 1484;
        public const int EshopDesigner_LayoutModuleConfigSkins_TemplateStructTitle = 1485;
        public const int EshopDesigner_LayoutModuleConfigSkins_ElementStylesTitle = 1486;
        public const int EshopDesigner_LayoutModuleConfigSkins_SetAsDefaultCssButtonText = 1491;
        public const int EshopDesigner_LayoutModuleConfigSkins_PreviewTitle = 1492;
        public const int EshopDesigner_LayoutModuleConfigSkins_SkinUsageCondition = 1509;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export = 1527;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_Tt = 1528;
        public const int EshopDesigner_LayoutModuleConfigSkins_Import = 1529;
        public const int EshopDesigner_LayoutModuleConfigSkins_Import_Tt = 1530;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_Title = 1535;
        public const int EshopDesigner_LayoutModuleConfigSkins_ExportImport_Title = 1535;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_All = 1214;
        public const int EshopDesigner_LayoutModuleConfigSkins_Export_Basic = 1216;
        public const int EshopDesigner_LayoutModuleConfigSkins_CloneSchemaButton = 2316;
        public const int EshopDesigner_LayoutModuleConfigSkins_CloneSkinButton = 2317;
        public const int EshopDesigner_LayoutModuleConfigSkins_DeleteSchemaButton = 2318;
        public const int EshopDesigner_LayoutModuleConfigSkins_DeleteSkinButton = 2319;
        public const int EshopDesigner_LayoutModuleConfigSkins_SetColorAsDefaultForSkin = 2320;

        public const int LAY_LayoutDesigner = 2322;
        public const int LAY_Structure = 1093;
        public const int LAY_SlimStructure = 1093;
        public const int LAY_SlimSkins = 1096;
        public const int LAY_SetDefaultSkin = 1103;
        public const int LAY_ColorScheme = 1207;
        public const int LAY_SetOfTemplates = 1208;
        public const int LAY_ShowImages = 1210;
        public const int LAY_MerchantImages = 1211;
        public const int LAY_NavigateImages = 1212;
        public const int LAY_OtherImages = 1213;
        public const int LAY_MarkImages = 2242;
        public const int AllImages = 1214;

        public const int ChangeImage = 1428;
        public const int RemoveImage = 1429;
        public const int ImageWidth = 1430;
        public const int ImageHeight = 1431;
        public const int Default = 1432;
        public const int SetDefaultSize = 1433;
        public const int CuttingWarning = 1434;
        public const int Dimensions = 552;
        public const int ImageName = 556;
        public const int ImageType = 557;
        public const int ImageFileSize = 558;
        public const int ImagePath = 559;
        public const int SaveDesign = 1506;
    }
}
