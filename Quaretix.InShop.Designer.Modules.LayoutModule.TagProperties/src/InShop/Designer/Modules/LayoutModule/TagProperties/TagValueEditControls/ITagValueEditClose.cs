namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Editor, ktery po zavreni dialogu uklidi (docasne soubory).
    /// </summary>
    public interface ITagValueEditClose
    {
        void Closed();
    }
}
