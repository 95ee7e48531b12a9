namespace Quaretix.InShop.Designer.ImageSelector
{
  /// <summary>
  /// Explicit values keep each member's number fixed if members are reordered.
  /// </summary>
  public enum ImageSelectorReturnType
  {
    FileName = 0,
    URL = 1,
    SkinImage = 2,

    // names the skin module (051) uses for the choices above: a new picture from a file, a picture at a web address
    NewImage = FileName,
    File = FileName,
    NewExternalImage = URL,
    // name the category editor (078) uses for a local file
    LocalImage = FileName,
    // name the external tools' OpenSearch page (060) uses for a file chosen outside the shop's images
    External = FileName
  }
}
