/*
 * Wraps a BasicCollection as a read-only indexed list of Image objects; the implicit conversion
 * lets a BasicCollection be passed wherever an ImageCollection is expected.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Dialogs
{
  /// <summary>
  /// The skin images that LayoutModule.GetAllImages returns, read as Image objects.
  /// </summary>
  public class ImageCollection
  {
    private readonly BasicCollection images;

    public ImageCollection(BasicCollection images)
    {
      this.images = images;
    }

    public static implicit operator ImageCollection(BasicCollection images)
    {
      return new ImageCollection(images);
    }

    public int Count
    {
      get { return images.Count; }
    }

    public Image this[int index]
    {
      // Each item is cast only when it is read, not when the wrapper is built.
      get { return (Image)images[index]; }
    }
  }
}
