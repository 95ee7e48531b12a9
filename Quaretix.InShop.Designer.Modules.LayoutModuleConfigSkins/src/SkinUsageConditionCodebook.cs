using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// The conditions under which a skin is used in a profile (category level, manufacturer, language, default),
    /// shown on the skin module's "usage conditions" tab; edited in SkinUsageConditionCodebookEdit. Changes need
    /// the right MANAGER.SETTING.CHANGE.
    /// </summary>
    public class SkinUsageConditionCodebook : BaseCodebook
    {
        public SkinUsageConditionCodebook()
        {
            DataGrid.VisibleColumns = "Level.Name;Manufacturer.Name;Language.Name;IsDefault".Split(';');
            DataGrid.ColumnHeaders = "Kategorie;Výrobce;Jazyk;Výchozí".Split(';');
            HeaderText = "Podmínky použití vzhledu";
        }

        /// <summary>
        /// The layout module that creates new conditions.
        /// </summary>
        public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule { get; set; }

        public Profile Profile { get; set; }

        public Skin Skin { get; set; }

        public override void PrepareGUI()
        {
            ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
            base.PrepareGUI();
            HeaderText = getText("HeaderText", "Podmínky použití vzhledu");
            DataGrid.ColumnHeaders = new string[] { getText("Grid.colLevel", "Kategorie"), getText("Grid.colManufacturer", "Výrobce"),
                getText("Grid.colLanguage", "Jazyk"), getText("Grid.colIsDefault", "Výchozí") };
        }

        /// <summary>
        /// The conditions of the skin in the profile; none without a skin.
        /// </summary>
        public override void PrepareData()
        {
            if (Skin == null)
            {
                DataCollection = new SortedCollection();
                return;
            }
            SkinUsageConditionCollection conditions = new SkinUsageConditionCollection(Infrastructure.BusinessCore, "SkinUsageConditionsForSkin", Skin);
            if (Profile != null)
                conditions.setFilterCondition("SkinUsageConditionProfile", Profile.IDProfile);
            DataCollection = new SortedCollection(conditions);
        }

        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            return CreateMasterEditForm(editorMode, index, typeof(SkinUsageConditionCodebookEdit));
        }
    }
}
