using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Uzivatelske texty skupiny textu, ktere maji text pro aktivni profil a jazyk
    /// (TextGroup.SelectedUserTexts, kolekce SelectedUserTextsForGroup).
    /// </summary>
    public class UserTextForGroupCollection : BasicCollection
    {
        public UserTextForGroupCollection(BusinessCore core, string Name, TextGroup Owner) : base(core, Name, Owner) { }

        public UserTextForGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new UserText this[int index]
        {
            get { return (UserText)base[index]; }
        }

        /// <summary>
        /// Text s danym klicem, jinak null.
        /// </summary>
        public UserText FindByPrimaryKey(int IDUserText)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].IDUserText == IDUserText)
                    return this[i];
            return null;
        }
    }
}
