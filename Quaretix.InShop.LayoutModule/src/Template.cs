/*
 * Business object for one template row, holding only plain values in TemplateAttributes: the
 * owning set's ID, the page identifier, the usage type and the file path. There is no
 * related-object property, so the owning TemplateSet is reached only through IDTemplateSet.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Sablona sady sablon (tabulka LAY_Template): soubor sablony (Path, relativne k adresari sady) pro stranku (PageIdentifier; "default" = pro vsechny stranky, ktere vlastni nemaji) a pozici na strance (UsageType: LAYOUT, MAINBAR, HEADER...).
    /// </summary>
    public class Template : BaseBusinessObject
    {
        /// <summary>
        /// Replaced by CreateAttributes only when it is null.
        /// </summary>
        private TemplateAttributes _Attributes = new TemplateAttributes();

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TemplateAttributes(); }

        public int IDTemplate
        {
            get { CheckAttributes("IDTemplate"); return _Attributes.IDTemplate; }
            set { _Attributes.IDTemplate = SetAttrribute(ref _Attributes.IDTemplate, value); }
        }

        public int IDTemplateSet
        {
            get { CheckAttributes("IDTemplateSet"); return _Attributes.IDTemplateSet; }
            set { _Attributes.IDTemplateSet = SetAttrribute(ref _Attributes.IDTemplateSet, value); }
        }

        public string PageIdentifier
        {
            get { CheckAttributes("PageIdentifier"); return _Attributes.PageIdentifier; }
            // Unlike the text setters in the tag value classes, PageIdentifier, UsageType and Path
            // pass null to SetAttrribute unchanged.
            set { _Attributes.PageIdentifier = SetAttrribute(ref _Attributes.PageIdentifier, value); }
        }

        public string UsageType
        {
            get { CheckAttributes("UsageType"); return _Attributes.UsageType; }
            set { _Attributes.UsageType = SetAttrribute(ref _Attributes.UsageType, value); }
        }

        public string Path
        {
            get { CheckAttributes("Path"); return _Attributes.Path; }
            set { _Attributes.Path = SetAttrribute(ref _Attributes.Path, value); }
        }

        /// <summary>
        /// The constructors are passed to the base unchanged: load by primary key, build from
        /// ObjectData and a property name, or create with only the BusinessCore.
        /// </summary>
        public Template(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Template(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Template(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
