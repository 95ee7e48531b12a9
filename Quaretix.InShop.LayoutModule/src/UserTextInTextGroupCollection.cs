using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Zarazeni textu do skupin: texty jedne skupiny (UserTextInTextGroupsForGroup) nebo skupiny
    /// jednoho textu (UserTextInTextGroupsForText).
    /// </summary>
    public class UserTextInTextGroupCollection : BasicCollection
    {
        public UserTextInTextGroupCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public UserTextInTextGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new UserTextInTextGroup this[int index]
        {
            get { return (UserTextInTextGroup)base[index]; }
        }
    }
}
