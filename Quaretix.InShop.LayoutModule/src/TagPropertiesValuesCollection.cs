using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Hodnoty jedne vlastnosti tagu v profilech (kolekce TagPropertiesValuesForProperty).
    /// </summary>
    public class TagPropertiesValuesCollection : BasicCollection
    {
        public TagPropertiesValuesCollection(BusinessCore core, string Name, TagProperties Owner) : base(core, Name, Owner) { }

        public TagPropertiesValuesCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TagPropertiesValues this[int index]
        {
            get { return (TagPropertiesValues)base[index]; }
        }

        /// <summary>
        /// Hodnota v profilu (mimo hodnoty oznacene ke smazani), jinak null.
        /// </summary>
        public TagPropertiesValues GetForProfile(int IDProfile)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].IDProfile == IDProfile && !this[i].IsRemoved)
                    return this[i];
            return null;
        }

        /// <summary>
        /// Oznaci hodnotu v profilu ke smazani (smaze se pri ulozeni vlastnosti).
        /// </summary>
        public void RemoveForProfile(int IDProfile)
        {
            TagPropertiesValues value = GetForProfile(IDProfile);
            if (value != null)
                value.SignedAsDeleted();
        }
    }
}
