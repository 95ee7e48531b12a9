namespace Heureka.Quaretix.inShop.HeurekaService {
    
    /// <summary>
    /// Answer of heurekaservice.asmx: whether the shop server got the data from Heureka, and the data as JSON.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.inshop.cz/")]
    public partial class JsonResult {
        
        private bool resultField;
        
        private string jsonTextField;
        
        /// <remarks/>
        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public string JsonText {
            get {
                return this.jsonTextField;
            }
            set {
                this.jsonTextField = value;
            }
        }
    }
}
