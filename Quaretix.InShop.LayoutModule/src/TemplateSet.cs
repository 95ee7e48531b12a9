/*
 * Business object for a template set, derived from ISObjectBase. Its plain values sit in
 * TemplateSetAttributes, and its schemata come from a collection owned by the set. The Schemata
 * collection is created on first read and kept for the life of the object.
 */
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
        /// <summary>
        /// Null until Schemata is first read; the getter fills it once, and later reads return the
        /// same instance.
        /// </summary>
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

        /// <summary>
        /// Directory has no special handling here; as with Name, null is passed to SetAttrribute as
        /// given.
        /// </summary>
        public string Directory
        {
            get { CheckAttributes("Directory"); return _Attributes.Directory; }
            set { _Attributes.Directory = SetAttrribute(ref _Attributes.Directory, value); }
        }

        /// <summary>
        /// Zvolena varianta sady (podadresar se sablonami, ktere maji prednost), prazdna = zadna.
        /// </summary>
        public string SelectedVariant
        {
            get { CheckAttributes("SelectedVariant"); return _Attributes.SelectedVariant; }
            set { _Attributes.SelectedVariant = SetAttrribute(ref _Attributes.SelectedVariant, value); }
        }

        /// <summary>
        /// Zvolena verze sady (podadresar verze), prazdna = posledni verze, "0" = bez verze.
        /// </summary>
        public string SelectedVersion
        {
            get { CheckAttributes("SelectedVersion"); return _Attributes.SelectedVersion; }
            set { _Attributes.SelectedVersion = SetAttrribute(ref _Attributes.SelectedVersion, value); }
        }

        /// <summary>
        /// Schemata sady (kolekce SchemataForTemplateSet).
        /// </summary>
        public SchemaForTemplateSetCollection Schemata
        {
            get
            {
                // The collection is named SchemataForTemplateSet and gets this set as its owner;
                // after the first read the same instance is reused, even if the set's key changes
                // later.
                if (_Schemata == null)
                    _Schemata = new SchemaForTemplateSetCollection(_BusinessCore, "SchemataForTemplateSet", this);
                return _Schemata;
            }
        }

        public override string ToString()
        {
            // Returns Name as stored, which is an empty string for a set whose name was never
            // assigned.
            return Name;
        }

        public TemplateSet(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TemplateSet(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TemplateSet(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
