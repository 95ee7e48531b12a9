/*
 * Declares a progress callback and three int-backed enums with explicit values, so each member
 * maps to a fixed integer: error kinds, button sets and dialog answers. Alias members reuse
 * existing values instead of adding new ones.
 */
namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    using System.Windows.Forms;

    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.Modules;

    /// <summary>
    /// Callback that receives a position and a total count as plain ints.
    /// </summary>
    public delegate void BatchProgressHandler(int index, int total);

    /// <summary>
    /// Values run 0 through 24 without gaps; casting an int outside that range compiles but matches
    /// no named member.
    /// </summary>
    public enum ErrorTypeEnum : int
    {
        UNKNOWN = 0,
        EDBITMNOTEXISTS = 1,
        EEXCHANGEITEMMISSING = 2,
        PRIMARYKEYVIOLATION = 3,
        DUPLICATECATALOGUENUMBER = 4,
        DUPLICATEEXTERNALID = 5,
        EDELETELASTCATEGORIZATION = 6,
        EDELETELASTDEPARTMENT = 7,
        EACCOUNTALREADYEXISTS = 8,
        INVALIDNULLVALUE = 9,
        ACCOUNTHASORDERS = 10,
        FOREIGNKEYCONSTRAINTVIOLATIONINSERT = 11,
        FOREIGNKEYCONSTRAINTVIOLATIONUPDATE = 12,
        FOREIGNKEYCONSTRAINTVIOLATIONDELETE = 13,
        OTHERDBERROR = 14,
        OTHERKNOWNERROR = 15,
        EACTIVESAVERULEINCATEGORY = 16,
        EACTIVESAVERULEINSUBCATEGORY = 17,
        EUSEDSAVERULEINCATEGORY = 18,
        EUSEDSAVERULEINSUBCATEGORY = 19,
        USEDRULECANNOTBEDELETED = 20,
        EACTIVESAVERULEINPROPERTY = 21,
        EUSEDSAVERULEINPROPERTY = 22,
        UPDATINGMISSINGORDER = 23,
        CONFLICTINGUPDATE = 24,
    }

    public enum MemoryBoxButtons : int
    {
        YesNoAll = 0,
        YesNoAllCancel = 1,
        // name the auctions module (091) uses for the same buttons
        YesNoYesToAllNoToAll = YesNoAll
    }

    public enum MemoryDialogResult : int
    {
        Yes = 0,
        YesToAll = 1,
        No = 2,
        NoToAll = 3,
        Cancel = 4,
        // names the auctions module (091) uses: no answer yet, and the to-all answers
        Undefined = -1,
        /// <summary>
        /// YesAll equals YesToAll (1) and NoAll equals NoToAll (3), so either name compares equal
        /// to the same answer.
        /// </summary>
        YesAll = YesToAll,
        NoAll = NoToAll
    }
}
