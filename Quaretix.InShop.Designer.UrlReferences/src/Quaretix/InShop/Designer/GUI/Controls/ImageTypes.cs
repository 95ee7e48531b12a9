namespace Quaretix.InShop.Designer.GUI.Controls
{
    /// <summary>
    /// Druh souboru v SQL souborovem systemu (SQLFile.ImageType): soubor bez obrazku (stranka, styl, skript)
    /// nebo obrazek volneho tvaru (ikona odkazu).
    /// </summary>
    public enum ImageTypes
    {
        Nothing = 0,
        FreeForm = 1
    }
}
