/*
 * Declares a contract for tree nodes that give a display label and a stored-procedure SQL string,
 * plus enums for server/local usage, data protection and export mode.
 */
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public interface ITreeNode
    {
        string GetLabel();
       
        string ToStoreProcSql();
    }

    public enum EnumServerLocalUsage { BOTH, SERVER, LOCAL, No, Strong, StrongOnly }
    public enum EnumDataProtection {NONE, PERSONALDATA, WHOLE}
    public enum EnumExportMode {NONE, ALL, CHANGES, SELECTEDITEMS, EXCHANGE }
}
