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
        private SkinUsageConditionCollection _AllSkinUsageConditions = null;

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

        /// <summary>
        /// Podminky pouziti vzhledu v profilu (kolekce SkinUsageConditionsForProfile).
        /// </summary>
        public SkinUsageConditionCollection AllSkinUsageConditions
        {
            get
            {
                if (_AllSkinUsageConditions == null)
                    _AllSkinUsageConditions = new SkinUsageConditionCollection(_BusinessCore, "SkinUsageConditionsForProfile", this);
                return _AllSkinUsageConditions;
            }
        }

        /// <summary>
        /// Prida podminku pouziti vzhledu do profilu a ulozi ji.
        /// </summary>
        public void AddNewSkinUsageCondition(SkinUsageCondition condition)
        {
            condition.Profile = this;
            condition.Save();
            AllSkinUsageConditions.Refresh();
        }

        /// <summary>
        /// Ulozi zmenenou podminku pouziti vzhledu.
        /// </summary>
        public void EditSkinUsageCondition(SkinUsageCondition condition)
        {
            condition.Save();
            AllSkinUsageConditions.Refresh();
        }

        /// <summary>
        /// Smaze podminku pouziti vzhledu.
        /// </summary>
        public void DeleteSkinUsageCondition(SkinUsageCondition condition)
        {
            condition.SignedAsDeleted();
            condition.Save();
            AllSkinUsageConditions.Refresh();
        }

        public Profile(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Profile(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Profile(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
