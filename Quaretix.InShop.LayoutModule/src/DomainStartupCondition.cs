/*
 * Business object for one domain startup condition row, holding its key, the domain and the
 * conditions string. Its state lives in a DomainStartupConditionAttributes instance, which is
 * exposed to the base class through Attributes. Each getter calls CheckAttributes with the
 * property name before reading its field. Each setter passes the field by reference to
 * SetAttrribute and stores the value that call returns. The constructors pass the core to the base
 * class, together with a primary key, with an ObjectData and a property name, or alone.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vychozi podminky domeny obchodu (tabulka LAY_DomainStartupCondition): pro pozadavky na domenu (Domain) nastavi obchod profil, vzhled, zemi, uroven... podle radku podminek "&amp;klic=hodnota&amp;..." (Conditions: profileid, skinid, skinuid, country, targetcountry, level, leveltextid, language...).
    /// </summary>
    public class DomainStartupCondition : BaseBusinessObject
    {
        private DomainStartupConditionAttributes _Attributes = new DomainStartupConditionAttributes();

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// Creates the attribute holder only when it is missing, so an existing holder keeps its
        /// values.
        /// </summary>
        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DomainStartupConditionAttributes(); }

        public int IDDomainStartupCondition
        {
            get { CheckAttributes("IDDomainStartupCondition"); return _Attributes.IDDomainStartupCondition; }
            set { _Attributes.IDDomainStartupCondition = SetAttrribute(ref _Attributes.IDDomainStartupCondition, value); }
        }

        public string Domain
        {
            get { CheckAttributes("Domain"); return _Attributes.Domain; }
            set { _Attributes.Domain = SetAttrribute(ref _Attributes.Domain, value); }
        }

        public string Conditions
        {
            get { CheckAttributes("Conditions"); return _Attributes.Conditions; }
            set { _Attributes.Conditions = SetAttrribute(ref _Attributes.Conditions, value); }
        }

        public DomainStartupCondition(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public DomainStartupCondition(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public DomainStartupCondition(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
