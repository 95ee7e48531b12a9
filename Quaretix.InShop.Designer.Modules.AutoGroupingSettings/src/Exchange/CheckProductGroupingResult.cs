/*
 * Carries the result of a product-grouping check as an XML-serialised reply: four key strings, a
 * caption and check information, on top of the success flag and error texts inherited from
 * RequestResult, which lists this type in an XmlInclude so it can be read where a RequestResult is
 * expected. Each setter stores the value first and then calls the inherited RaisePropertyChanged,
 * so handlers see the new value, and notification happens on every assignment, even of an
 * unchanged string. XmlSerializer writes the base members before these six.
 */
namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/")]
    public partial class CheckProductGroupingResult : RequestResult {
        
        private string key1Field;
        
        private string key2Field;
        
        private string key3Field;
        
        private string key4Field;
        
        private string captionField;
        
        private string checkInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key1 {
            get {
                return this.key1Field;
            }
            set {
                this.key1Field = value;
                // Raised after the field is written, so a PropertyChanged handler that reads Key1
                // gets the new value.
                this.RaisePropertyChanged("Key1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Key2 {
            get {
                return this.key2Field;
            }
            set {
                this.key2Field = value;
                this.RaisePropertyChanged("Key2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Key3 {
            get {
                return this.key3Field;
            }
            set {
                this.key3Field = value;
                this.RaisePropertyChanged("Key3");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Key4 {
            get {
                return this.key4Field;
            }
            set {
                this.key4Field = value;
                this.RaisePropertyChanged("Key4");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
                this.RaisePropertyChanged("Caption");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string CheckInfo {
            get {
                return this.checkInfoField;
            }
            set {
                this.checkInfoField = value;
                // Every member carries an explicit Order, which XmlSerializer then requires of any
                // member added to this type as well.
                this.RaisePropertyChanged("CheckInfo");
            }
        }
    }
}
