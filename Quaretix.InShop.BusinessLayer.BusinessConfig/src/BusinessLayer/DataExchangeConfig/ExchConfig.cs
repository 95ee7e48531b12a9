/*
 * Reads the attributes of one named node of a data-exchange XML configuration into typed
 * properties, using a default when an attribute is absent, and builds an ExchConfigItem from that
 * node. The file-name constructor only looks up the node and builds RootItem, so all other
 * properties keep their CLR defaults. The XmlDocument constructor fills every property. In both
 * constructors any failure is rethrown wrapped in EXmlReadExchangeConfig. ImportModeEnum combines
 * the explicit ItemImportMode text with ImportEnabled and ImportType.
 */
namespace Quaretix.InShop.BusinessLayer.DataExchangeConfig
{
    using System;
    using System.Xml;
    using Quaretix.InShop.Misc.General;
    /// <summary>
    /// Wrapper with an empty message; the cause is kept only as the inner exception.
    /// </summary>
    public class EXmlReadExchangeConfig : Exception
    {
        public EXmlReadExchangeConfig(Exception e) : base(string.Empty, e){}
    }
  
    public class ExchConfig
  {
        /// <summary>
        /// Raw ItemImportMode text; only the XmlDocument constructor assigns it, so it stays null
        /// after the file-name constructor.
        /// </summary>
        string strItemImportMode = null;
        /// <summary>
        /// Loads the file and finds the node through StaticFunctions.GetNode. Load errors, a
        /// missing node and errors building RootItem all arrive wrapped in EXmlReadExchangeConfig.
        /// </summary>
        public ExchConfig(string FileName, string ItemName)
        {
            try
            {
                XmlDocument Document = new XmlDocument();
                Document.Load(FileName);
                XmlNode Item = StaticFunctions.GetNode(Document.DocumentElement, ItemName);
                if (Item == null) throw new Exception(string.Format("Node {0} does not exists in Config file {1}", ItemName, FileName));
                _RootItem = new ExchConfigItem(Item);
            }
            catch (Exception E)
            {
                throw new EXmlReadExchangeConfig(E);
            }
        }
        private ExchConfigItem _RootItem;
        public Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfigItem.EnumItemImportMode ImportModeEnum
        { 
            get {
                Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfigItem.EnumItemImportMode r;
                // Enum.IsDefined compares names case-sensitively, hence the uppercasing. For
                // example "insertonly" becomes "INSERTONLY" and is parsed when that name exists.
                if (!string.IsNullOrEmpty(strItemImportMode) && Enum.IsDefined(typeof(ExchConfigItem.EnumItemImportMode), strItemImportMode.ToUpper()))
                    r = (ExchConfigItem.EnumItemImportMode)Enum.Parse(typeof(ExchConfigItem.EnumItemImportMode), strItemImportMode.ToUpper(), true);
                else
                {
                    // Fallback when the explicit text is missing or unknown: NONE if import is
                    // disabled. Otherwise ImportType "onlyinsert" (any case) gives INSERTONLY, and
                    // any other value gives INSERTANDUPDATE.
                    r = Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfigItem.EnumItemImportMode.NONE;
                    if (ImportEnabled)
                        r = (this.ImportType.ToLower() == "onlyinsert") ? ExchConfigItem.EnumItemImportMode.INSERTONLY : ExchConfigItem.EnumItemImportMode.INSERTANDUPDATE;
                }
                return r;
            } 
        }
	    public string XmlFile { get; set;}
        /// <summary>
        /// HACK pro vynechani pripadneho pozadavku na soubor sobjectu v databazi
        /// </summary>
        public bool SkipIfSourceFileMissing { get; set; }

        public bool ImportEnabled { get; set; }

        public bool ExportFilesDisabled { get; set; }

		public string ImportType { get; set;}
        public bool Transformation { get; set; }
        public string TransformationFile { get; set; }
        public string TransformationSchema { get; set; }
        public string TransformationAssembly { get; set; }
        public string TransformationExtensionObjectType{ get; set; }
        public string TransformationExtensionObjectNamespace { get; set; }
        public string TransformationParameterName { get; set; }
        public string TransformationParameterNamespace { get; set; }
        public string TransformationParameterValue { get; set; }
        public string TransformationParameterType { get; set; }

        private bool _Bind;

        public bool Bind {
            get { return _Bind; }
        }
        private bool _IsDisabled;

        public bool IsDisabled {
            get { return _IsDisabled; }
        }
        private string _ISObjectType;

        public string ISObjectType {
            get { return _ISObjectType; }
        }
        private string _PreImportAssembly;

        public string PreImportAssembly {
            get { return _PreImportAssembly; }
            set { _PreImportAssembly = value; }
        }
        private bool _PreImport;

        public bool PreImport {
            get { return _PreImport; }
            set { _PreImport = value; }
        }
        private string _PreImportClass;
       public string PreImportClass {
            get { return _PreImportClass; }
            set { _PreImportClass = value; }
        }
        private string _PreImportMethod;

       public string PreImportMethod {
            get { return _PreImportMethod; }
            set { _PreImportMethod = value; }
        }

       public bool DisableChangeMark { get; set; }

        /// <summary>
        /// Each attribute is read with its own default. ISobjectType falls back to ItemName,
        /// IMPORTFile to the node's name, ImportEnabled to true, and the other flags to false or an
        /// empty string.
        /// </summary>
        public ExchConfig(XmlDocument document, string ItemName)
        {
            try
            {
                XmlNode Item = StaticFunctions.GetNode(document.DocumentElement, ItemName);
                strItemImportMode = (string)StaticFunctions.GetAttributeValue(Item, "ItemImportMode", typeof(string), string.Empty);
                _ISObjectType = (string)StaticFunctions.GetAttributeValue(Item, "ISobjectType", typeof(string), ItemName);
                _IsDisabled = (bool)StaticFunctions.GetAttributeValue(Item, "IsDisabled", typeof(bool), false);
                _Bind = (bool)StaticFunctions.GetAttributeValue(Item, "Bind", typeof(bool), false);
                _PreImport = (bool)StaticFunctions.GetAttributeValue(Item, "PreImport", typeof(bool), false);
                _PreImportAssembly = (string)StaticFunctions.GetAttributeValue(Item, "PreImportAssembly", typeof(string), string.Empty);
                _PreImportClass = (string)StaticFunctions.GetAttributeValue(Item, "PreImportClass", typeof(string), string.Empty);
                _PreImportMethod = (string)StaticFunctions.GetAttributeValue(Item, "PreImportMethod", typeof(string), string.Empty);
                // DisableChangeMark is assigned only when the attribute has text; otherwise it
                // keeps false. Text that ConvertToBool cannot read also gives false, its fallback.
                string strChangeMarkDisabled = StaticFunctions.GetAttributeValue(Item, "DisableChangeMark");
                if (!string.IsNullOrEmpty(strChangeMarkDisabled))
                    this.DisableChangeMark = StaticFunctions.ConvertToBool(strChangeMarkDisabled, false);
                this.SkipIfSourceFileMissing = (bool) StaticFunctions.GetAttributeValue(Item, "SkipIfSourceFileMissing", typeof (bool), false);
                this.ImportEnabled = (bool)StaticFunctions.GetAttributeValue(Item, "ImportEnabled", typeof(bool), true);
                this.ExportFilesDisabled = (bool)StaticFunctions.GetAttributeValue(Item, "ExportFilesDisabled", typeof(bool), false);
                this.ImportType = (string)StaticFunctions.GetAttributeValue(Item, "ImportType", typeof(string), string.Empty);

                this.Transformation = (bool) StaticFunctions.GetAttributeValue(Item, "Transformation", typeof (bool), false);
                this.TransformationFile = (string) StaticFunctions.GetAttributeValue(Item, "TransformationFile", typeof (string), string.Empty);
                this.TransformationSchema = (string)StaticFunctions.GetAttributeValue(Item, "TransformationSchema", typeof(string), string.Empty);
                this.TransformationAssembly = (string)StaticFunctions.GetAttributeValue(Item, "TransformationAssembly", typeof(string), string.Empty);
                this.TransformationExtensionObjectType = (string)StaticFunctions.GetAttributeValue(Item, "TransformationExtensionObjectType", typeof(string), string.Empty);
                this.TransformationExtensionObjectNamespace = (string)StaticFunctions.GetAttributeValue(Item, "TransformationExtensionObjectNamespace", typeof(string), string.Empty);
                this.TransformationParameterName = (string)StaticFunctions.GetAttributeValue(Item, "TransformationParameterName", typeof(string), string.Empty);
                this.TransformationParameterNamespace = (string)StaticFunctions.GetAttributeValue(Item, "TransformationParameterNamespace", typeof(string), string.Empty);
                this.TransformationParameterValue = (string)StaticFunctions.GetAttributeValue(Item, "TransformationParameterValue", typeof(string), string.Empty);
                this.TransformationParameterType = (string)StaticFunctions.GetAttributeValue(Item, "TransformationParameterType", typeof(string), string.Empty);

                this.XmlFile = (string)StaticFunctions.GetAttributeValue(Item, "IMPORTFile", typeof(string), Item.Name);
                // The same node both fills these properties and becomes the root of the item tree.
                _RootItem = new ExchConfigItem(Item);
                if (Item == null) throw new Exception(string.Format("Node {0} does not exists in Config file ", ItemName));
             }
            catch (Exception E)
            {
                // Any error in reading or conversion is wrapped, so callers catch one exception
                // type for both constructors.
                throw new EXmlReadExchangeConfig(E);
            }
        }
        /// <summary>
        /// Null only if construction threw; both constructors assign it before returning normally.
        /// </summary>
        public ExchConfigItem RootItem { get { return _RootItem; } }
  
  }
}
