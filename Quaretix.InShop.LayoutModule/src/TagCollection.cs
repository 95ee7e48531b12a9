using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Tagy jedne skupiny (kolekce TagsForGroup, vlastnikem je skupina), serazene podle priority.
    /// </summary>
    public class TagCollection : BasicCollection
    {
        public TagCollection(BusinessCore core, string Name, TagGroups Owner) : base(core, Name, Owner) { LayoutValues.OrderTexts(this, true); }

        public TagCollection(BusinessCore core, string Name) : base(core, Name) { LayoutValues.OrderTexts(this, true); }

        public TagCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new Tag this[int index]
        {
            get { return (Tag)base[index]; }
        }

        /// <summary>
        /// Tagy razene podle priority a pak podle jmena (vychozi); jinak jen podle jmena.
        /// </summary>
        public bool OrderByPriority
        {
            get { return LayoutValues.IsOrderedByPriority(this); }
            set { LayoutValues.OrderTexts(this, value); }
        }

        /// <summary>
        /// Jen polozky s touto prioritou; int.MinValue zadne omezeni.
        /// </summary>
        public int Priority
        {
            get { return LayoutValues.GetPriorityFilter(this); }
            set { LayoutValues.SetPriorityFilter(this, value); }
        }

        /// <summary>
        /// Omezeni podle pouziti; vzhled pouziti nevede, plati jen int.MinValue (bez omezeni).
        /// </summary>
        public int Using
        {
            get { return int.MinValue; }
            set { LayoutValues.CheckUsing(value); }
        }

        /// <summary>
        /// Tag daneho jmena (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public Tag FindTag(string Name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Compare(this[i].Name, Name, true) == 0)
                    return this[i];
            return null;
        }
    }
}
