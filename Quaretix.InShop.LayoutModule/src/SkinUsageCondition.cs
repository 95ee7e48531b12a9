/*
 * Business object for one skin usage condition, with its values held in a
 * SkinUsageConditionAttributes instance and each foreign key exposed twice, as a raw ID property
 * and as a related object. The object getters fetch through GetPropertyValue using the ID and
 * cache the result in a private field. The object setters go through SetProperty, which also
 * rewrites the matching ID field by reference, so the ID follows the assigned object. A null
 * object writes int.MinValue, the same value the attribute fields start with.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Podminka pouziti vzhledu (tabulka SkinUsageCondition): vzhled plati v profilu, pripadne jen
    /// pro jazyk, uroven katalogu nebo vyrobce; IsDefault oznacuje vychozi vzhled profilu.
    /// </summary>
    public class SkinUsageCondition : BaseBusinessObject
    {
        /// <summary>
        /// Created here, and again by CreateAttributes only when it has become null; the Attributes
        /// override hands this same instance to the base class.
        /// </summary>
        private SkinUsageConditionAttributes _Attributes = new SkinUsageConditionAttributes();
        /// <summary>
        /// Cached related objects, each filled by its property getter and replaced by its setter;
        /// the plain ID setters leave these fields as they are.
        /// </summary>
        private Skin _Skin = null;
        private Profile _Profile = null;
        private Language _Language = null;
        private Level _Level = null;
        private Manufacturer _Manufacturer = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SkinUsageConditionAttributes(); }

        public int IDSkinUsageCondition
        {
            get { CheckAttributes("IDSkinUsageCondition"); return _Attributes.IDSkinUsageCondition; }
            set { _Attributes.IDSkinUsageCondition = SetAttrribute(ref _Attributes.IDSkinUsageCondition, value); }
        }

        public int IDSkin
        {
            get { CheckAttributes("IDSkin"); return _Attributes.IDSkin; }
            set { _Attributes.IDSkin = SetAttrribute(ref _Attributes.IDSkin, value); }
        }

        public Skin Skin
        {
            get { return _Skin = (Skin)GetPropertyValue("Skin", _Skin, IDSkin); }
            set { _Skin = (Skin)SetProperty(_Skin, value, ref _Attributes.IDSkin, value != null ? value.IDSkin : int.MinValue); }
        }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(ref _Attributes.IDProfile, value); }
        }

        public Profile Profile
        {
            get { return _Profile = (Profile)GetPropertyValue("Profile", _Profile, IDProfile); }
            set { _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, value != null ? value.IDProfile : int.MinValue); }
        }

        public int IDLanguage
        {
            get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
            set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
        }

        public Language Language
        {
            get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
            set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
        }

        public int IDLevel
        {
            get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
            set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
        }

        public Level Level
        {
            get { return _Level = (Level)GetPropertyValue("Level", _Level, IDLevel); }
            // Level and Manufacturer take the key from PrimaryKey, while Skin, Profile and
            // Language use their own named ID property.
            set { _Level = (Level)SetProperty(_Level, value, ref _Attributes.IDLevel, value != null ? value.PrimaryKey : int.MinValue); }
        }

        public int IDManufacturer
        {
            get { CheckAttributes("IDManufacturer"); return _Attributes.IDManufacturer; }
            set { _Attributes.IDManufacturer = SetAttrribute(ref _Attributes.IDManufacturer, value); }
        }

        public Manufacturer Manufacturer
        {
            get { return _Manufacturer = (Manufacturer)GetPropertyValue("Manufacturer", _Manufacturer, IDManufacturer); }
            set { _Manufacturer = (Manufacturer)SetProperty(_Manufacturer, value, ref _Attributes.IDManufacturer, value != null ? value.PrimaryKey : int.MinValue); }
        }

        /// <summary>
        /// Plain flag with no related object, read and written through the same CheckAttributes and
        /// SetAttrribute pattern as the IDs.
        /// </summary>
        public bool IsDefault
        {
            get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
            set { _Attributes.IsDefault = SetAttrribute(ref _Attributes.IsDefault, value); }
        }

        /// <summary>
        /// Three constructors, each passed straight to the base: by primary key, from ObjectData
        /// with a property name, or with only the BusinessCore.
        /// </summary>
        public SkinUsageCondition(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public SkinUsageCondition(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public SkinUsageCondition(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
