using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Profil obchodu (tabulka LAY_Profile): jedna podoba obchodu s vlastnimi jazyky; vychozi profil
    /// (IsDefault) je aktivni v Designeru.
    /// </summary>
    public class Profile : ISObjectBase
    {
        private ProfileAttributes _Attributes = new ProfileAttributes();
        private ProfileLanguageCollection _ProfileLanguages = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProfileAttributes(); }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(ref _Attributes.IDProfile, value); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public bool IsDefault
        {
            get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
            set { _Attributes.IsDefault = SetAttrribute(ref _Attributes.IsDefault, value); }
        }

        /// <summary>
        /// Jazyky profilu (kolekce ProfileLanguages vlastnena profilem).
        /// </summary>
        public ProfileLanguageCollection ProfileLanguages
        {
            get
            {
                if (_ProfileLanguages == null)
                    _ProfileLanguages = new ProfileLanguageCollection(_BusinessCore, "ProfileLanguages", this);
                return _ProfileLanguages;
            }
        }

        public Profile(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Profile(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Profile(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
