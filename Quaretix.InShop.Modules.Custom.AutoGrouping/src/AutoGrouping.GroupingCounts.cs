/*
 * Tallies what a grouping run did in integer counters that start at zero, and merges tallies from
 * several runs by adding one instance into another through Append. EditedGroupingCounts adds
 * counters for edits such as new or deleted coupled products, properties and main products; its
 * Append override adds the base counters first and then its own.
 */
using System.Linq;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// Counters are public fields, so callers increment them directly; Append only adds and never
    /// resets them.
    /// </summary>
    public class GroupingCounts
    {
        /// <summary>
        /// The constructor does nothing; every counter gets its value from its initializer.
        /// </summary>
        public GroupingCounts() { }

        public int GroupingsCount = 0;
        public int MainCoupledCount = 0;
        public int CoupledProductCount = 0;
        public int RefinementsCount = 0;
        public int CreatedMainProducts = 0;
        public int UpdatedMainProducts = 0;

        public int HiddenItemsCount = 0;
        public int SaleForbiddenProductCount = 0;

        /// <summary>
        /// Sums every counter of source into this instance. A null source is ignored.
        /// </summary>
        internal virtual void Append(GroupingCounts source)
        {
            if (source == null)
                return;
            GroupingsCount += source.GroupingsCount;
            MainCoupledCount += source.MainCoupledCount;
            CoupledProductCount += source.CoupledProductCount;
            RefinementsCount += source.RefinementsCount;
            CreatedMainProducts += source.CreatedMainProducts;
            UpdatedMainProducts += source.UpdatedMainProducts;
            HiddenItemsCount += source.HiddenItemsCount;
            SaleForbiddenProductCount += source.SaleForbiddenProductCount;
        }
    }

    public class EditedGroupingCounts : GroupingCounts
    {
        public int NewCoupledProducts = 0;
        public int DeletedCoupledProducts = 0;
        public int ResetedMissplacedAGHidden = 0;
        public int UnhiddenUnCoupledProducts = 0;

        public int NewHiddenItemsCount = 0;
        public int NewMarkedItemsCount = 0;
        public int StateUpdatedMainProducts = 0;

        public int NewPropertyTextValues = 0;
        public int NewPropertiesCount = 0;
        public int DeletedProductPropertyRefinements = 0;

        public int NewMainProducts = 0;
        public int DeletedMainProducts = 0;
        /// <summary>
        /// This field hides the inherited UpdatedMainProducts, so base.Append adds to the base
        /// field and not to this one.
        /// </summary>
        public int UpdatedMainProducts = 0;
        /// <summary>
        /// These two have no initializer but, as int fields, still start at 0 like the others.
        /// </summary>
        public int DeletedProductGroupingMembers;
        public int DeletedProductGroupings;

        /// <summary>
        /// Sums the base counters and, when source is an EditedGroupingCounts, the counters declared here.
        /// </summary>
        internal override void Append(GroupingCounts source)
        {
            // base.Append returns early on null; this check guards the derived counters too,
            // though the is test alone is already false for null.
            base.Append(source);
            if (source != null && source is EditedGroupingCounts)
            {
                EditedGroupingCounts eSource = source as EditedGroupingCounts;
                NewCoupledProducts += eSource.NewCoupledProducts;
                DeletedCoupledProducts += eSource.DeletedCoupledProducts;
                NewHiddenItemsCount += eSource.NewHiddenItemsCount;
                UnhiddenUnCoupledProducts += eSource.UnhiddenUnCoupledProducts;
                StateUpdatedMainProducts += eSource.StateUpdatedMainProducts;
                NewPropertyTextValues += eSource.NewPropertyTextValues;
                NewPropertiesCount += eSource.NewPropertiesCount;
                DeletedProductPropertyRefinements += eSource.DeletedProductPropertyRefinements;
                // Only the derived field is touched here, because base.Append above has already
                // added the source's inherited UpdatedMainProducts. For example, with 2 in the
                // source's base field and 5 in this field, this instance's base field grows by 2
                // and this field by 5.
                UpdatedMainProducts += eSource.UpdatedMainProducts;
                NewMainProducts += eSource.NewMainProducts;
                DeletedMainProducts += eSource.DeletedMainProducts;
                DeletedProductGroupingMembers += eSource.DeletedProductGroupingMembers;
                DeletedProductGroupings += eSource.DeletedProductGroupings;
                NewMarkedItemsCount += eSource.NewMarkedItemsCount;
                ResetedMissplacedAGHidden += eSource.ResetedMissplacedAGHidden;
            }
        }
    }


}
