namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Groups of the skin pictures (ImageIdentifier.Priority), as the skin module's group buttons show them.
    /// </summary>
    public enum ImagePriorities
    {
        ipCovers = 1,
        ipPictureB = 2,
        ipPictureAC = 3,
        ipOtherPictures = 4,
        ipSliderImages = 5,
        ipCustomImages = 6
    }
}
