using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Rozvrzeni stranky, ktera schema nabizi (sloupec strLayoutIdentifiers, cisla oddelena strednikem).
        /// </summary>
        public List<Layout> LayoutIdentifiers
        {
            get
            {
                List<Layout> result = new List<Layout>();
                foreach (string item in splitList(CheckedList("LayoutIdentifiers")))
                {
                    int value;
                    if (int.TryParse(item, out value))
                        result.Add((Layout)value);
                }
                return result;
            }
        }

        /// <summary>
        /// Soubory stylu schematu (v jeho adresari), jeden ke kazdemu rozvrzeni LayoutIdentifiers ve stejnem
        /// poradi (sloupec strPossibleSchemata, jmena oddelena strednikem).
        /// </summary>
        public List<string> PossibleSchemata
        {
            get { return new List<string>(splitList(CheckedList("PossibleSchemata"))); }
        }

        /// <summary>
        /// Rozvrzeni, ktere ma schema vybrane.
        /// </summary>
        public Layout SelectedLayout
        {
            get { CheckAttributes("SelectedLayout"); return (Layout)_Attributes.SelectedLayout; }
            set { _Attributes.SelectedLayout = SetAttrribute(ref _Attributes.SelectedLayout, (int)value); }
        }

        /// <summary>
        /// Soubor stylu vybraneho rozvrzeni ("-" = rozvrzeni bez souboru stylu).
        /// </summary>
        public string FilesPath
        {
            get { CheckAttributes("FilesPath"); return _Attributes.FilesPath; }
            set { _Attributes.FilesPath = SetAttrribute(ref _Attributes.FilesPath, value); }
        }

        /// <summary>
        /// Byly styly rozvrzeni do schematu vlozeny bez puvodniho souboru (sloupec strInsertedLayoutCss)?
        /// </summary>
        public bool IsInsertedLayoutCss(Layout layout)
        {
            foreach (string item in splitList(CheckedList("InsertedLayoutCss")))
                if (item == ((int)layout).ToString())
                    return true;
            return false;
        }

        /// <summary>
        /// Puvodni soubor stylu rozvrzeni ("adresar/soubor"): soubor schematu, ze ktereho schema (pres vsechny
        /// kopie) vzniklo, u puvodniho schematu jeho vlastni; bez souboru prazdny retezec.
        /// </summary>
        public string GetOriginalCssFile(Layout layout)
        {
            Schema root = this;
            for (int depth = 0; depth < 32 && root.IDOriginalSchema != int.MinValue && root.IDOriginalSchema != root.IDSchema; depth++)
                root = root.OriginalSchema;
            int index = root.LayoutIdentifiers.IndexOf(layout);
            List<string> files = root.PossibleSchemata;
            if (index < 0 || index >= files.Count)
                return string.Empty;
            return root.Directory + "/" + files[index];
        }

        /// <summary>
        /// Ulozena kopie schematu se jmenem a adresarem stringID, s rozvrzenimi a soubory stylu schematu, ve stejnych
        /// sadach sablon; puvodnim schematem kopie je toto schema. Soubory stylu kopiruje volajici.
        /// </summary>
        public Schema Clone(string stringID)
        {
            PrepareForUpdate();
            Schema clone = new Schema(_BusinessCore);
            clone.Name = stringID;
            clone.Directory = stringID;
            clone.OriginalSchema = this;
            clone._Attributes.LayoutIdentifiers = _Attributes.LayoutIdentifiers;
            clone._Attributes.PossibleSchemata = _Attributes.PossibleSchemata;
            clone._Attributes.InsertedLayoutCss = _Attributes.InsertedLayoutCss;
            clone._Attributes.SelectedLayout = _Attributes.SelectedLayout;
            clone._Attributes.FilesPath = _Attributes.FilesPath;
            clone.ISObject.TextID = stringID;
            clone.Save();
            List<int> templateSets = new List<int>();
            using (SqlDataReader reader = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text,
                "SELECT intIDTemplateSet FROM SchemaForTemplateSet WHERE intIDSchema = @intIDSchema", new SqlParameter("@intIDSchema", IDSchema)))
                while (reader.Read())
                    templateSets.Add(Convert.ToInt32(reader[0]));
            foreach (int idTemplateSet in templateSets)
                clone.AssignToTemplateSet(new TemplateSet(_BusinessCore, idTemplateSet));
            return clone;
        }

        /// <summary>
        /// Pripravi schema na zmeny (PrepareForUpdate); s Reload ho predtim znovu nacte z databaze.
        /// </summary>
        public void AssignForUpdate(bool Reload)
        {
            if (Reload && !IsNew)
                Load(PrimaryKey);
            PrepareForUpdate();
        }

        /// <summary>
        /// Text sloupce se seznamem (LayoutIdentifiers, PossibleSchemata, InsertedLayoutCss).
        /// </summary>
        private string CheckedList(string property)
        {
            CheckAttributes(property);
            if (property == "LayoutIdentifiers") return _Attributes.LayoutIdentifiers;
            if (property == "PossibleSchemata") return _Attributes.PossibleSchemata;
            return _Attributes.InsertedLayoutCss;
        }

        private static string[] splitList(string value)
        {
            List<string> result = new List<string>();
            foreach (string item in (value ?? string.Empty).Split(';'))
                if (item.Trim().Length > 0)
                    result.Add(item.Trim());
            return result.ToArray();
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
