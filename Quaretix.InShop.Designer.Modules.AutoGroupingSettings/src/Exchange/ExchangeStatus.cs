namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange {
    using System;
    
    
    /// <remarks/>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ExchangeStatus : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string exchangerIDField;
        
        private bool isRunningField;
        
        private System.DateTime lastClientActivityField;
        
        private bool asyncActionIsRunningField;
        
        private string asyncActionIDField;
        
        private string asyncActionNameField;
        
        private System.DateTime asyncActionStartTimeField;
        
        private AsyncActionStateEnum asyncActionStateField;
        
        private System.Nullable<AsyncActionResultStateEnum> asyncActionResultStateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ExchangerID {
            get {
                return this.exchangerIDField;
            }
            set {
                this.exchangerIDField = value;
                this.RaisePropertyChanged("ExchangerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool IsRunning {
            get {
                return this.isRunningField;
            }
            set {
                this.isRunningField = value;
                this.RaisePropertyChanged("IsRunning");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime LastClientActivity {
            get {
                return this.lastClientActivityField;
            }
            set {
                this.lastClientActivityField = value;
                this.RaisePropertyChanged("LastClientActivity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool AsyncActionIsRunning {
            get {
                return this.asyncActionIsRunningField;
            }
            set {
                this.asyncActionIsRunningField = value;
                this.RaisePropertyChanged("AsyncActionIsRunning");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string AsyncActionID {
            get {
                return this.asyncActionIDField;
            }
            set {
                this.asyncActionIDField = value;
                this.RaisePropertyChanged("AsyncActionID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string AsyncActionName {
            get {
                return this.asyncActionNameField;
            }
            set {
                this.asyncActionNameField = value;
                this.RaisePropertyChanged("AsyncActionName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime AsyncActionStartTime {
            get {
                return this.asyncActionStartTimeField;
            }
            set {
                this.asyncActionStartTimeField = value;
                this.RaisePropertyChanged("AsyncActionStartTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public AsyncActionStateEnum AsyncActionState {
            get {
                return this.asyncActionStateField;
            }
            set {
                this.asyncActionStateField = value;
                this.RaisePropertyChanged("AsyncActionState");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<AsyncActionResultStateEnum> AsyncActionResultState {
            get {
                return this.asyncActionResultStateField;
            }
            set {
                this.asyncActionResultStateField = value;
                this.RaisePropertyChanged("AsyncActionResultState");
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
