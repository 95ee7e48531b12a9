using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Vsechny uzivatelske texty skupiny textu (TextGroup.AllUserTexts, kolekce AllUserTextsForGroup).
    /// </summary>
    public class AllUserTextForGroupCollection : BasicCollection
    {
        public AllUserTextForGroupCollection(BusinessCore core, string Name, TextGroup Owner) : base(core, Name, Owner) { }

        public AllUserTextForGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new UserText this[int index]
        {
            get { return (UserText)base[index]; }
        }
    }
}
