/*
 * Offers generic groups of a single type for selection. GetCollection replaces the base per-type
 * lookup with a group collection filtered on the GenericGroupType column, and it ignores
 * onlyActive.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.GUI.Components.FilteringControls
{
    public class GenericGroupSelect : ISObjectSelect<GenericGroup>
    {
        public EnumGenericGroupType GroupType { get; set; }

        protected override BasicCollection GetCollection(bool onlyActive)
        {
            GenericGroupCollection collection = new GenericGroupCollection(_Infrastructure.BusinessCore, "GenericGroups");
            // The enum is cast to short before it becomes the filter value for the
            // GenericGroupType column.
            collection.setFilterCondition("GenericGroupType", (short)GroupType);
            return collection;
        }
    }
}
