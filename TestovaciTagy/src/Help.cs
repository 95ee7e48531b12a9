/*
 * Defines two enumerations used by the modules: the kind of filter and the kind of input control.
 */
using Quaretix.InShop.ShopManager;

using Quaretix.InShop.GlobalConstants;
using Quaretix.InShop.GlobalConstants.Web;

using System.Web.UI;
using squishyTree;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// APPLIED is 1, so PERMANENT is 2 and SEARCH is 3. The default value 0 matches no member.
    /// </summary>
    public enum FilterType
    {
        APPLIED = 1,

        PERMANENT,

        SEARCH
    }

    /// <summary>
    /// Numbering starts at 1, so each later member is one higher, ending with RANGESLIDER as 12. A
    /// zero value names no control type.
    /// </summary>
    public enum EnumControlType
    {
        DEFAULT = 1,
        LABEL,
        TEXTBOX,
        DROPDOWNLIST,
        LISTBOX,
        DUALLISTBOX,
        CHECKBOX,
        CHECKBOXLIST,
        RADIOBUTTON,
        RADIOBUTTONLIST,
        RANGE,
        RANGESLIDER
    }
}
