using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Jazykove hodnoty jedne vlastnosti tagu (kolekce TagPropertyLangValuesForProperty); kopii
    /// (Clone) lze upravovat a pak prenest zpet (UpdateBy).
    /// </summary>
    public class TagPropertyLangValueCollection : BasicCollection
    {
        private TagProperties _Property;

        public TagPropertyLangValueCollection(BusinessCore core, string Name, TagProperties Owner) : base(core, Name, Owner)
        {
            _Property = Owner;
        }

        public TagPropertyLangValueCollection(BasicCollection ParentCollection) : base(ParentCollection)
        {
            _Property = ((TagPropertyLangValueCollection)ParentCollection)._Property;
        }

        public new TagPropertyLangValue this[int index]
        {
            get
            {
                TagPropertyLangValue value = (TagPropertyLangValue)base[index];
                if (_Property != null)
                    value.ValueType = _Property.Type;
                return value;
            }
        }

        /// <summary>
        /// Hodnota pro profil a jazyk (mimo oznacene ke smazani), jinak null.
        /// </summary>
        public TagPropertyLangValue GetValue(int IDProfile, int IDLanguage)
        {
            for (int i = 0; i < Count; i++)
            {
                TagPropertyLangValue value = this[i];
                if (value.IDProfile == IDProfile && value.IDLanguage == IDLanguage && !value.IsRemoved)
                    return value;
            }
            return null;
        }

        /// <summary>
        /// Hodnota pro profil a jazyk v danem typu, neni-li zadna, null.
        /// </summary>
        public object GetValue(int IDProfile, int IDLanguage, Type ValueType)
        {
            TagPropertyLangValue value = GetValue(IDProfile, IDLanguage);
            return value != null ? LayoutValues.FromStored(value.strValue, ValueType) : null;
        }

        /// <summary>
        /// Nastavi (zalozi) hodnotu pro profil a jazyk a vrati ji.
        /// </summary>
        public TagPropertyLangValue SetTagPropertyLangValue(int IDTagProperties, int IDLanguage, int IDProfile, string Value, Type ValueType)
        {
            TagPropertyLangValue langValue = GetValue(IDProfile, IDLanguage);
            if (langValue == null)
            {
                langValue = new TagPropertyLangValue(BusinessCore);
                langValue.IDTagProperties = IDTagProperties;
                langValue.IDProfile = IDProfile;
                langValue.IDLanguage = IDLanguage;
                Add(langValue);
            }
            langValue.ValueType = ValueType;
            langValue.strValue = Value;
            return langValue;
        }

        /// <summary>
        /// Pripoji k hodnote pro profil a jazyk odkaz na jeji stranku (null odkaz zrusi).
        /// </summary>
        public void SetTagPropertyLangValueUrlRef(int IDLanguage, int IDProfile, URLReference UrlReference)
        {
            TagPropertyLangValue value = GetValue(IDProfile, IDLanguage);
            if (value != null)
                value.UrlRef = UrlReference != null ? UrlReference.Guid : string.Empty;
        }

        /// <summary>
        /// Oznaci hodnotu pro profil a jazyk ke smazani.
        /// </summary>
        public void RemoveValueForLanguage(int IDProfile, int IDLanguage)
        {
            TagPropertyLangValue value = GetValue(IDProfile, IDLanguage);
            if (value != null)
                value.SignedAsDeleted();
        }

        public void RemoveProfileAndLanguage(int IDProfile, int IDLanguage)
        {
            RemoveValueForLanguage(IDProfile, IDLanguage);
        }

        /// <summary>
        /// Kopie hodnot (nove, neulozene objekty) pro upravy mimo vlastnost.
        /// </summary>
        public TagPropertyLangValueCollection Clone()
        {
            TagPropertyLangValueCollection copy = new TagPropertyLangValueCollection(BusinessCore, Name, _Property);
            copy.Clear();
            for (int i = 0; i < Count; i++)
            {
                TagPropertyLangValue value = this[i];
                if (!value.IsRemoved)
                {
                    TagPropertyLangValue copied = copy.SetTagPropertyLangValue(value.IDTagProperties, value.IDLanguage, value.IDProfile, value.strValue, value.ValueType);
                    copied.IsDefault = value.IsDefault;
                    copied.UrlRef = value.UrlRef;
                }
            }
            return copy;
        }

        /// <summary>
        /// Prevezme hodnoty z upravene kopie (Clone): zmeni a zalozi hodnoty z kopie.
        /// </summary>
        public void UpdateBy(TagPropertyLangValueCollection Values)
        {
            for (int i = 0; i < Values.Count; i++)
            {
                TagPropertyLangValue value = Values[i];
                if (!value.IsRemoved)
                {
                    TagPropertyLangValue updated = SetTagPropertyLangValue(_Property != null ? _Property.IDTagProperties : value.IDTagProperties, value.IDLanguage,
                        value.IDProfile, value.strValue, value.ValueType);
                    updated.IsDefault = value.IsDefault;
                    updated.UrlRef = value.UrlRef;
                }
            }
        }
    }
}
