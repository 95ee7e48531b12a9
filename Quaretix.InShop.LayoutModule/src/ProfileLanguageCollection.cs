using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Jazyky jednoho profilu (kolekce ProfileLanguages, vlastnikem je profil).
    /// </summary>
    public class ProfileLanguageCollection : BasicCollection
    {
        public ProfileLanguageCollection(BusinessCore core, string Name, Profile Owner) : base(core, Name, Owner) { }

        public ProfileLanguageCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new ProfileLanguage this[int index]
        {
            get { return (ProfileLanguage)base[index]; }
        }

        /// <summary>
        /// Jazyk profilu pro dany jazyk, neni-li v profilu, null.
        /// </summary>
        public ProfileLanguage FindBylanguage(int IDLanguage)
        {
            int index = IndexOf(IDLanguage);
            return index < 0 ? null : this[index];
        }

        /// <summary>
        /// Vychozi jazyk profilu (polozka s IsDefault), jinak null.
        /// </summary>
        public ProfileLanguage FindDefaultInProfile()
        {
            for (int i = 0; i < Count; i++)
                if (this[i].IsDefault)
                    return this[i];
            return null;
        }

        /// <summary>
        /// Poradi jazyka s klicem IDLanguage v profilu, jinak -1.
        /// </summary>
        public int IndexOf(int IDLanguage)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].IDLanguage == IDLanguage)
                    return i;
            return -1;
        }
    }
}
