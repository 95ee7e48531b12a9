using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Schema vzhledu (tabulka Schema): barevne provedeni s vlastnim adresarem stylu a obrazku;
    /// kopie schematu si pamatuje puvodni schema (OriginalSchema). Ke sadam sablon patri pres
    /// SchemaForTemplateSet.
    /// </summary>
    public class Schema : ISObjectBase
    {
        private SchemaAttributes _Attributes = new SchemaAttributes();
        private Schema _OriginalSchema = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SchemaAttributes(); }

        public int IDSchema
        {
            get { CheckAttributes("IDSchema"); return _Attributes.IDSchema; }
            set { _Attributes.IDSchema = SetAttrribute(ref _Attributes.IDSchema, value); }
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

        public int IDOriginalSchema
        {
            get { CheckAttributes("IDOriginalSchema"); return _Attributes.IDOriginalSchema; }
            set { _Attributes.IDOriginalSchema = SetAttrribute(ref _Attributes.IDOriginalSchema, value); }
        }

        /// <summary>
        /// Schema, z nehoz bylo toto zkopirovano, jinak null.
        /// </summary>
        public Schema OriginalSchema
        {
            get { return _OriginalSchema = (Schema)GetPropertyValue("OriginalSchema", _OriginalSchema, IDOriginalSchema); }
            set { _OriginalSchema = (Schema)SetProperty(_OriginalSchema, value, ref _Attributes.IDOriginalSchema, value != null ? value.IDSchema : int.MinValue); }
        }

        /// <summary>
        /// Libovolny objekt, ktery si k schematu pripojuje Designer (neuklada se).
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Zaradi schema do sady sablon (hned v databazi; schema uz musi byt ulozeno).
        /// </summary>
        public void AssignToTemplateSet(TemplateSet templateSet)
        {
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text,
                "INSERT INTO SchemaForTemplateSet (intIDTemplateSet, intIDSchema) VALUES (@intIDTemplateSet, @intIDSchema)",
                new SqlParameter("@intIDTemplateSet", templateSet.IDTemplateSet), new SqlParameter("@intIDSchema", IDSchema));
            _BusinessCore.InvalidateCollections("Schema");
        }

        public override string ToString()
        {
            return Name;
        }

        public Schema(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Schema(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Schema(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
