namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// Texty modulu konfiguracnich parametru (cisla textu jazykoveho balicku Designeru).
    /// </summary>
    public static class LayoutModuleConfigTagProperties
    {
        public static class Strings
        {
            /// <summary>
            /// "Konfiguracni parametry skupiny" (titulek dialogu skupiny tagu).
            /// </summary>
            public const int TagGroupFormForm = 1148;

            /// <summary>
            /// "Storno".
            /// </summary>
            public const int CancelCaption = 2832;
        }
    }
}
