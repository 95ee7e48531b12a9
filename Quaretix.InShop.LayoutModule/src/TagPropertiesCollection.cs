using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vlastnosti jednoho tagu (kolekce TagPropertiesForTag), serazene podle priority.
    /// </summary>
    public class TagPropertiesCollection : BasicCollection
    {
        public TagPropertiesCollection(BusinessCore core, string Name, Tag Owner) : base(core, Name, Owner) { LayoutValues.OrderTexts(this, true); }

        public TagPropertiesCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TagProperties this[int index]
        {
            get { return (TagProperties)base[index]; }
        }

        /// <summary>
        /// Vlastnosti razene podle priority a pak podle jmena (vychozi); jinak jen podle jmena.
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
        /// Vlastnost daneho jmena (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public TagProperties FindByName(string Name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Compare(this[i].Name, Name, true) == 0)
                    return this[i];
            return null;
        }
    }
}
