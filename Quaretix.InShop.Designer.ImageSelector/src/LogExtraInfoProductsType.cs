namespace Quaretix.InShop.Designer.ImageSelector
{
  /// <summary>
  /// Priority of the image processing's log messages (1 = most important, 10 = written only with the most detailed
  /// logging).
  /// </summary>
  public enum LogExtraInfoProductsType : short
  {
    ExtraMessages = 10
  }
}
