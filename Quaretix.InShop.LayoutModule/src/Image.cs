using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Obrazek vzhledu (tabulka Image): soubor Path ve schematu, identifikovany Guid.
    /// </summary>
    public class Image : ISObjectBase
    {
        private ImageAttributes _Attributes = new ImageAttributes();
        private Schema _Schema = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ImageAttributes(); }

        public int IDImage
        {
            get { CheckAttributes("IDImage"); return _Attributes.IDImage; }
            set { _Attributes.IDImage = SetAttrribute(ref _Attributes.IDImage, value); }
        }

        public int IDSchema
        {
            get { CheckAttributes("IDSchema"); return _Attributes.IDSchema; }
            set { _Attributes.IDSchema = SetAttrribute(ref _Attributes.IDSchema, value); }
        }

        public Schema Schema
        {
            get { return _Schema = (Schema)GetPropertyValue("Schema", _Schema, IDSchema); }
            set { _Schema = (Schema)SetProperty(_Schema, value, ref _Attributes.IDSchema, value != null ? value.IDSchema : int.MinValue); }
        }

        public string Guid
        {
            get { CheckAttributes("Guid"); return _Attributes.Guid; }
            set { _Attributes.Guid = SetAttrribute(ref _Attributes.Guid, value); }
        }

        public string Path
        {
            get { CheckAttributes("Path"); return _Attributes.Path; }
            set { _Attributes.Path = SetAttrribute(ref _Attributes.Path, value); }
        }

        /// <summary>
        /// Sirka, v jake obchod obrazek ukazuje; int.MinValue = sirka souboru.
        /// </summary>
        public int Width
        {
            get { CheckAttributes("Width"); return _Attributes.Width; }
            set { _Attributes.Width = SetAttrribute(ref _Attributes.Width, value); }
        }

        /// <summary>
        /// Vyska, v jake obchod obrazek ukazuje; int.MinValue = vyska souboru.
        /// </summary>
        public int Height
        {
            get { CheckAttributes("Height"); return _Attributes.Height; }
            set { _Attributes.Height = SetAttrribute(ref _Attributes.Height, value); }
        }

        /// <summary>
        /// Zrusi oznaceni ke smazani.
        /// </summary>
        public void ResetDeleted()
        {
            SignedAsDeleted(false);
        }

        public Image(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Image(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Image(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Novy obrazek identifikatoru Identifier (ExternalID jeho ISObjectu, podle nejz ho najde GetImage) ve
        /// schematu IDSchema (int.MinValue = bez schematu), s BuiltIn vestaveny.
        /// </summary>
        public Image(BusinessCore inBusinessCore, string Identifier, int IDSchema, bool BuiltIn) : base(inBusinessCore)
        {
            ISObject.ExternalID = Identifier;
            ISObject.BuiltIn = BuiltIn;
            this.IDSchema = IDSchema;
        }
    }
}
