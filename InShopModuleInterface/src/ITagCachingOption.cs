/*
 * Wraps one read-only caching option, as passed per tag to a caching context's
 * SetTagCachingOption.
 */
namespace Quaretix.InShop.Modules
{
    public interface ITagCachingOption
    {
        EnumTagCachingOption Option { get; }
    }
}
