namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Editor, ktery pri OK dialogu sam ulozi, co k hodnote patri (soubory, jazykove hodnoty).
    /// </summary>
    public interface ITagValueEditAccept
    {
        void Accept();
    }
}
