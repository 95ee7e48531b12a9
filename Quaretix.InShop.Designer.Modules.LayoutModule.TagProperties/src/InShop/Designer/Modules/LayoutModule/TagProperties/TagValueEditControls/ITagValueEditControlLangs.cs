using System;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Editor s hodnotou pro kazdy jazyk: hlasi zmenu jazyka, ktery prave edituje.
    /// </summary>
    public interface ITagValueEditControlLangs
    {
        event EventHandler OnLanguageChanged;

        int IDLanguage { get; }
    }
}
