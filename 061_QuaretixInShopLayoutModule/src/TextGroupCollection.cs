using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Skupiny textu (TextGroups vsechny, TopLevelTextGroups bez nadrazene skupiny, ChildTextGroups
    /// podrizene skupine vlastnika).
    /// </summary>
    public class TextGroupCollection : BasicCollection
    {
        public TextGroupCollection(BusinessCore core, string Name) : base(core, Name) { }

        public TextGroupCollection(BusinessCore core, string Name, TextGroup Owner) : base(core, Name, Owner) { }

        public TextGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TextGroup this[int index]
        {
            get { return (TextGroup)base[index]; }
        }
    }
}
