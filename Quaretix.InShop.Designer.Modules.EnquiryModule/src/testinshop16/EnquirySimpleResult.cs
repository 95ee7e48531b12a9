namespace Quaretix.InShop.Designer.Modules.EnquiryModule.testinshop16 {

    /// <summary>
    /// Answer of enquiryservice.asmx: whether the call succeeded, else the error code (LOGINFAILED, ITEMNOTEXISTS) or
    /// message.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.inshop.cz/")]
    public partial class EnquirySimpleResult {

        /// <remarks/>
        public bool Result { get; set; }

        /// <remarks/>
        public string Error { get; set; }
    }
}
