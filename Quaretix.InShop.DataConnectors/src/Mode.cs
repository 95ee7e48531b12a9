/*
 * Nine modes: None, then all or changes only, each optionally with files, mirrored, or both.
 */
namespace Quaretix.InShop.DataConnectors
{
    public enum Mode
    {
        None,
        All,
        OnlyChange,
        AllWithFiles,
        OnlyChangeWithFiles,
        AllMirror,
        OnlyChangeMirror,
        AllWithFilesMirror,
        OnlyChangeWithFilesMirror
    }
}
