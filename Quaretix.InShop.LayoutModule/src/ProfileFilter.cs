/*
 * Business object tying a profile to a list filter. The three identifiers live in
 * ProfileFilterAttributes, and the Filter property resolves IDFilter to a ListFilter object and
 * keeps the two in step.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Staly filtr vypisu profilu obchodu (tabulka LAY_ProfileFilter): profil a filtr (podminky a razeni), ktery obchod uplatnuje na vsechny vypisy vyrobku profilu.
    /// </summary>
    public class ProfileFilter : BaseBusinessObject
    {
        private ProfileFilterAttributes _Attributes = new ProfileFilterAttributes();

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProfileFilterAttributes(); }

        public int IDProfileFilter
        {
            // Each getter passes its own property name to CheckAttributes before it reads the
            // field.
            get { CheckAttributes("IDProfileFilter"); return _Attributes.IDProfileFilter; }
            set { _Attributes.IDProfileFilter = SetAttrribute(ref _Attributes.IDProfileFilter, value); }
        }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(ref _Attributes.IDProfile, value); }
        }

        public int IDFilter
        {
            get { CheckAttributes("IDFilter"); return _Attributes.IDFilter; }
            set { _Attributes.IDFilter = SetAttrribute(ref _Attributes.IDFilter, value); }
        }

        private ListFilter _Filter = null;

        public ListFilter Filter
        {
            // The resolved ListFilter is stored back into _Filter, so later reads hand the cached
            // object to GetPropertyValue together with the current IDFilter.
            get { CheckAttributes("IDFilter"); return _Filter = (ListFilter)GetPropertyValue("Filter", _Filter, _Attributes.IDFilter); }
            // Setting null writes int.MinValue into IDFilter; otherwise the new filter's IDFilter
            // is written through the ref.
            set { _Filter = (ListFilter)SetProperty(_Filter, value, ref _Attributes.IDFilter, value != null ? value.IDFilter : int.MinValue); }
        }

        /// <summary>
        /// The constructors build the object by primary key, from ObjectData under a property name,
        /// or empty.
        /// </summary>
        public ProfileFilter(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public ProfileFilter(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public ProfileFilter(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
