namespace Quaretix.InShop.Designer.Modules.EnquiryModule.testinshop16 {

    /// <summary>
    /// Answer of GetEnquiryResult: the vote counts of the poll's answers 1 to 10.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.inshop.cz/")]
    public partial class EnquiryResult : EnquirySimpleResult {

        /// <remarks/>
        public int Count1 { get; set; }
        /// <remarks/>
        public int Count2 { get; set; }
        /// <remarks/>
        public int Count3 { get; set; }
        /// <remarks/>
        public int Count4 { get; set; }
        /// <remarks/>
        public int Count5 { get; set; }
        /// <remarks/>
        public int Count6 { get; set; }
        /// <remarks/>
        public int Count7 { get; set; }
        /// <remarks/>
        public int Count8 { get; set; }
        /// <remarks/>
        public int Count9 { get; set; }
        /// <remarks/>
        public int Count10 { get; set; }
    }
}
