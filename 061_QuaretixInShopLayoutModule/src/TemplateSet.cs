using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Sada sablon obchodu (tabulka TemplateSet): adresar se sablonami stranek a schemata
    /// (barevna provedeni), ktera k ni patri.
    /// </summary>
    public class TemplateSet : ISObjectBase
    {
        private TemplateSetAttributes _Attributes = new TemplateSetAttributes();
        private SchemaForTemplateSetCollection _Schemata = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TemplateSetAttributes(); }

        public int IDTemplateSet
        {
            get { CheckAttributes("IDTemplateSet"); return _Attributes.IDTemplateSet; }
            set { _Attributes.IDTemplateSet = SetAttrribute(ref _Attributes.IDTemplateSet, value); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public string Directory
        {
            get { CheckAttributes("Directory"); return _Attributes.Directory; }
            set { _Attributes.Directory = SetAttrribute(ref _Attributes.Directory, value); }
        }

        /// <summary>
        /// Schemata sady (kolekce SchemataForTemplateSet).
        /// </summary>
        public SchemaForTemplateSetCollection Schemata
        {
            get
            {
                if (_Schemata == null)
                    _Schemata = new SchemaForTemplateSetCollection(_BusinessCore, "SchemataForTemplateSet", this);
                return _Schemata;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public TemplateSet(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TemplateSet(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TemplateSet(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
