#pragma warning disable 1591

namespace Quaretix.InShop.DataExchange.cz.inshop.www {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SendProtocolServiceSoap", Namespace="http://protocolservice.example/")]
    public partial class SendProtocolService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendProtocolOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendProtocolToHotlineOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendProtocolToHotlineTestOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHotlineEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSMTPOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SendProtocolService() {
            this.Url = global::Quaretix.InShop.DataExchange.Properties.Settings.Default.ExchangeClientControl_cz_inshop_www_SendProtocolService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SendProtocolCompletedEventHandler SendProtocolCompleted;
        
        /// <remarks/>
        public event SendProtocolToHotlineCompletedEventHandler SendProtocolToHotlineCompleted;
        
        /// <remarks/>
        public event SendProtocolToHotlineTestCompletedEventHandler SendProtocolToHotlineTestCompleted;
        
        /// <remarks/>
        public event GetHotlineEmailCompletedEventHandler GetHotlineEmailCompleted;
        
        /// <remarks/>
        public event GetSMTPCompletedEventHandler GetSMTPCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://protocolservice.example/SendProtocol", RequestNamespace="http://protocolservice.example/", ResponseNamespace="http://protocolservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProtocolSendingError SendProtocol(string Protocol, string AttachmentName, string Sender, string Recipients, string Subject, string Comment, DataExchnageSettings ShopData, string AdditionalInfo, string Password) {
            object[] results = this.Invoke("SendProtocol", new object[] {
                        Protocol,
                        AttachmentName,
                        Sender,
                        Recipients,
                        Subject,
                        Comment,
                        ShopData,
                        AdditionalInfo,
                        Password});
            return ((ProtocolSendingError)(results[0]));
        }
        
        /// <remarks/>
        public void SendProtocolAsync(string Protocol, string AttachmentName, string Sender, string Recipients, string Subject, string Comment, DataExchnageSettings ShopData, string AdditionalInfo, string Password) {
            this.SendProtocolAsync(Protocol, AttachmentName, Sender, Recipients, Subject, Comment, ShopData, AdditionalInfo, Password, null);
        }
        
        /// <remarks/>
        public void SendProtocolAsync(string Protocol, string AttachmentName, string Sender, string Recipients, string Subject, string Comment, DataExchnageSettings ShopData, string AdditionalInfo, string Password, object userState) {
            if ((this.SendProtocolOperationCompleted == null)) {
                this.SendProtocolOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendProtocolOperationCompleted);
            }
            this.InvokeAsync("SendProtocol", new object[] {
                        Protocol,
                        AttachmentName,
                        Sender,
                        Recipients,
                        Subject,
                        Comment,
                        ShopData,
                        AdditionalInfo,
                        Password}, this.SendProtocolOperationCompleted, userState);
        }
        
        private void OnSendProtocolOperationCompleted(object arg) {
            if ((this.SendProtocolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendProtocolCompleted(this, new SendProtocolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://protocolservice.example/SendProtocolToHotline", RequestNamespace="http://protocolservice.example/", ResponseNamespace="http://protocolservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProtocolSendingError SendProtocolToHotline(string Protocol, string AttachmentName, string Sender, string Subject, string Comment, DataExchnageSettings ShopData, string AdditionalInfo, string Password) {
            object[] results = this.Invoke("SendProtocolToHotline", new object[] {
                        Protocol,
                        AttachmentName,
                        Sender,
                        Subject,
                        Comment,
                        ShopData,
                        AdditionalInfo,
                        Password});
            return ((ProtocolSendingError)(results[0]));
        }
        
        /// <remarks/>
        public void SendProtocolToHotlineAsync(string Protocol, string AttachmentName, string Sender, string Subject, string Comment, DataExchnageSettings ShopData, string AdditionalInfo, string Password) {
            this.SendProtocolToHotlineAsync(Protocol, AttachmentName, Sender, Subject, Comment, ShopData, AdditionalInfo, Password, null);
        }
        
        /// <remarks/>
        public void SendProtocolToHotlineAsync(string Protocol, string AttachmentName, string Sender, string Subject, string Comment, DataExchnageSettings ShopData, string AdditionalInfo, string Password, object userState) {
            if ((this.SendProtocolToHotlineOperationCompleted == null)) {
                this.SendProtocolToHotlineOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendProtocolToHotlineOperationCompleted);
            }
            this.InvokeAsync("SendProtocolToHotline", new object[] {
                        Protocol,
                        AttachmentName,
                        Sender,
                        Subject,
                        Comment,
                        ShopData,
                        AdditionalInfo,
                        Password}, this.SendProtocolToHotlineOperationCompleted, userState);
        }
        
        private void OnSendProtocolToHotlineOperationCompleted(object arg) {
            if ((this.SendProtocolToHotlineCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendProtocolToHotlineCompleted(this, new SendProtocolToHotlineCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://protocolservice.example/SendProtocolToHotlineTest", RequestNamespace="http://protocolservice.example/", ResponseNamespace="http://protocolservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProtocolSendingError SendProtocolToHotlineTest(string Protocol, string AttachmentName, string Sender, string Recipients, string Subject, string Comment, string FTP, string Login, string WWW, string ExchangeLogin, string AdditionalInfo, string Password) {
            object[] results = this.Invoke("SendProtocolToHotlineTest", new object[] {
                        Protocol,
                        AttachmentName,
                        Sender,
                        Recipients,
                        Subject,
                        Comment,
                        FTP,
                        Login,
                        WWW,
                        ExchangeLogin,
                        AdditionalInfo,
                        Password});
            return ((ProtocolSendingError)(results[0]));
        }
        
        /// <remarks/>
        public void SendProtocolToHotlineTestAsync(string Protocol, string AttachmentName, string Sender, string Recipients, string Subject, string Comment, string FTP, string Login, string WWW, string ExchangeLogin, string AdditionalInfo, string Password) {
            this.SendProtocolToHotlineTestAsync(Protocol, AttachmentName, Sender, Recipients, Subject, Comment, FTP, Login, WWW, ExchangeLogin, AdditionalInfo, Password, null);
        }
        
        /// <remarks/>
        public void SendProtocolToHotlineTestAsync(string Protocol, string AttachmentName, string Sender, string Recipients, string Subject, string Comment, string FTP, string Login, string WWW, string ExchangeLogin, string AdditionalInfo, string Password, object userState) {
            if ((this.SendProtocolToHotlineTestOperationCompleted == null)) {
                this.SendProtocolToHotlineTestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendProtocolToHotlineTestOperationCompleted);
            }
            this.InvokeAsync("SendProtocolToHotlineTest", new object[] {
                        Protocol,
                        AttachmentName,
                        Sender,
                        Recipients,
                        Subject,
                        Comment,
                        FTP,
                        Login,
                        WWW,
                        ExchangeLogin,
                        AdditionalInfo,
                        Password}, this.SendProtocolToHotlineTestOperationCompleted, userState);
        }
        
        private void OnSendProtocolToHotlineTestOperationCompleted(object arg) {
            if ((this.SendProtocolToHotlineTestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendProtocolToHotlineTestCompleted(this, new SendProtocolToHotlineTestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://protocolservice.example/GetHotlineEmail", RequestNamespace="http://protocolservice.example/", ResponseNamespace="http://protocolservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHotlineEmail(string Password) {
            object[] results = this.Invoke("GetHotlineEmail", new object[] {
                        Password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetHotlineEmailAsync(string Password) {
            this.GetHotlineEmailAsync(Password, null);
        }
        
        /// <remarks/>
        public void GetHotlineEmailAsync(string Password, object userState) {
            if ((this.GetHotlineEmailOperationCompleted == null)) {
                this.GetHotlineEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHotlineEmailOperationCompleted);
            }
            this.InvokeAsync("GetHotlineEmail", new object[] {
                        Password}, this.GetHotlineEmailOperationCompleted, userState);
        }
        
        private void OnGetHotlineEmailOperationCompleted(object arg) {
            if ((this.GetHotlineEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetHotlineEmailCompleted(this, new GetHotlineEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://protocolservice.example/GetSMTP", RequestNamespace="http://protocolservice.example/", ResponseNamespace="http://protocolservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSMTP(string Password) {
            object[] results = this.Invoke("GetSMTP", new object[] {
                        Password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSMTPAsync(string Password) {
            this.GetSMTPAsync(Password, null);
        }
        
        /// <remarks/>
        public void GetSMTPAsync(string Password, object userState) {
            if ((this.GetSMTPOperationCompleted == null)) {
                this.GetSMTPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSMTPOperationCompleted);
            }
            this.InvokeAsync("GetSMTP", new object[] {
                        Password}, this.GetSMTPOperationCompleted, userState);
        }
        
        private void OnGetSMTPOperationCompleted(object arg) {
            if ((this.GetSMTPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSMTPCompleted(this, new GetSMTPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://protocolservice.example/")]
    public partial class DataExchnageSettings {
        
        private string fTPServerField;
        
        private string loginNameField;
        
        private string wWWAddressField;
        
        private string exchangeLoginNameField;
        
        /// <remarks/>
        public string FTPServer {
            get {
                return this.fTPServerField;
            }
            set {
                this.fTPServerField = value;
            }
        }
        
        /// <remarks/>
        public string LoginName {
            get {
                return this.loginNameField;
            }
            set {
                this.loginNameField = value;
            }
        }
        
        /// <remarks/>
        public string WWWAddress {
            get {
                return this.wWWAddressField;
            }
            set {
                this.wWWAddressField = value;
            }
        }
        
        /// <remarks/>
        public string ExchangeLoginName {
            get {
                return this.exchangeLoginNameField;
            }
            set {
                this.exchangeLoginNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendProtocolCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendProtocolCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ProtocolSendingError Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProtocolSendingError)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendProtocolToHotlineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendProtocolToHotlineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ProtocolSendingError Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProtocolSendingError)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendProtocolToHotlineTestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendProtocolToHotlineTestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ProtocolSendingError Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProtocolSendingError)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
