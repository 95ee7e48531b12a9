/*
 * Typed collection of the per-profile, per-language entries of one user text. It casts each item
 * to UserLanguageText and finds an entry by its profile and language ids with a linear scan,
 * returning null when no pair matches.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Texty jednoho uzivatelskeho textu v profilech a jazycich (kolekce UserLanguageTextsForText).
    /// </summary>
    public class UserLanguageTextCollection : BasicCollection
    {
        public UserLanguageTextCollection(BusinessCore core, string Name, UserText Owner) : base(core, Name, Owner) { }

        public UserLanguageTextCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new UserLanguageText this[int index]
        {
            get { return (UserLanguageText)base[index]; }
        }

        /// <summary>
        /// Text pro profil a jazyk, jinak null.
        /// </summary>
        public UserLanguageText GetByProfileAndLang(int IDProfile, int IDLanguage)
        {
            // Returns the first entry matching both ids, so if the same pair appears twice, the
            // later entry is never reached. An empty collection returns null.
            for (int i = 0; i < Count; i++)
                if (this[i].IDProfile == IDProfile && this[i].IDLanguage == IDLanguage)
                    return this[i];
            return null;
        }

        public UserLanguageText GetByProfileAndLang(Profile Profile, Language Language)
        {
            // A null profile or language returns null before any id is read.
            if (Profile == null || Language == null)
                return null;
            return GetByProfileAndLang(Profile.IDProfile, Language.IDLanguage);
        }
    }
}
