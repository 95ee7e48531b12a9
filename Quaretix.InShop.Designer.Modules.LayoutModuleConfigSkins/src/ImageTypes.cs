namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Kind of a skin picture's file in the SQL file system (SQLFile.ImageType): a picture stored with its data, or
    /// a picture shown from its web address.
    /// </summary>
    public enum ImageTypes
    {
        itPicture = 0,
        itURL = 1
    }
}
