namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [Serializable()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportStateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LastDownloadRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MinimizeRequestResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckProductGroupingResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AutoGroupingResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AppVersion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModuleStatus))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RequestResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool resultField;
        
        private string errorField;
        
        private string errorTypeField;
        
        private string messageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
                this.RaisePropertyChanged("Error");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorType {
            get {
                return this.errorTypeField;
            }
            set {
                this.errorTypeField = value;
                this.RaisePropertyChanged("ErrorType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
