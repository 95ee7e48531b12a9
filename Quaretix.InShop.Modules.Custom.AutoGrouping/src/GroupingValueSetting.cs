using Quaretix.DynSql;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// metoda která specifikuje technický nazev pole v SQL databasi 
    /// a metoda která zjišťuje textovaou hodnotu grupovacího výrazu nad daným produktem
    /// </summary>
    public class GroupingValueSetting : FieldValueSetting
    {
        /// <summary>
        /// This type has no members of its own; all its behaviour comes from FieldValueSetting.
        /// </summary>
        public GroupingValueSetting() : base()
        { }
    }
}
