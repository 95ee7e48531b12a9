/*
 * Wraps a single EnumTagCachingOption value. The parameterless constructor defaults it to
 * can_cache, and the other constructor takes it from the caller.
 */
namespace Quaretix.InShop.Modules
  {
  #region classes
  public class TagCachingOption : ITagCachingOption
    {
    public EnumTagCachingOption  Option { get; set; }

    public TagCachingOption(EnumTagCachingOption option)
      {
      this.Option = option;
      }
    public TagCachingOption()
      {
      this.Option = EnumTagCachingOption.can_cache;
      }
    }
  #endregion
  }
