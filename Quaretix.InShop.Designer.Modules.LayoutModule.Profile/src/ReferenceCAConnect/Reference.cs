/*
 * SOAP client for a service that reports a shop's domain aliases, the start settings of each
 * domain and its redirections, and stores a redirection. Each operation has two forms. The
 * blocking method calls Invoke and casts the first result. The Async method calls InvokeAsync with
 * a callback that is created once and cached in a field. That callback turns the framework's
 * InvokeCompletedEventArgs into the operation's own event args and raises the matching Completed
 * event; it does nothing when no handler is attached. Below the client are the serialized data
 * classes, the result wrappers that pair an IsLoggedIn flag with one array, and the event types.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.ReferenceCAConnect
{
    /// <summary>
    /// Klient webove sluzby CAConnect obchodu (caconnect/service.asmx, SOAP): aliasy domen obchodu,
    /// nastaveni domen a jejich presmerovani. Adresu (Url) nastavuje volajici z ShopInfo obchodu;
    /// vysledky chodi asynchronne udalostmi *Completed ve vlakne, ktere volani spustilo.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = Service.ServiceNamespace)]
    public class Service : SoapHttpClientProtocol
    {
        /// <summary>
        /// Namespace shared by the binding, every SOAP action and every serialized type. Changing
        /// it breaks the match with the service's messages.
        /// </summary>
        public const string ServiceNamespace = "Quaretix.InShop.CAConnect";

        /// <summary>
        /// Completion callbacks are created lazily on the first Async call of each operation and
        /// reused by every later call.
        /// </summary>
        private SendOrPostCallback GetAliasesOperationCompleted;
        private SendOrPostCallback GetSettingDomainOperationCompleted;
        private SendOrPostCallback GetDomainRedirectionOperationCompleted;
        private SendOrPostCallback SetDomainRedirectionOperationCompleted;

        /// <summary>
        /// Each event is raised once per Async call. It is read only at completion, so a handler
        /// attached after the call starts still receives the result.
        /// </summary>
        public event GetAliasesCompletedEventHandler GetAliasesCompleted;
        public event GetSettingDomainCompletedEventHandler GetSettingDomainCompleted;
        public event GetDomainRedirectionCompletedEventHandler GetDomainRedirectionCompleted;
        public event SetDomainRedirectionCompletedEventHandler SetDomainRedirectionCompleted;

        #region GetAliases
        /// <summary>
        /// Document/literal wrapped: the action is the namespace plus the operation name, and the
        /// arguments travel inside one wrapper element in that namespace.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "/GetAliases", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AliasesResult GetAliases(string userName, string password)
        {
            // The argument array follows the method's parameter order, because Invoke serializes
            // it by position against this method's parameters.
            object[] results = this.Invoke("GetAliases", new object[] { userName, password });
            // A wrapped response holds one element, the return value, which arrives in results[0].
            return (AliasesResult)results[0];
        }

        public void GetAliasesAsync(string userName, string password)
        {
            // The field is null only before the first Async call; caching avoids a new delegate
            // per call.
            if (GetAliasesOperationCompleted == null)
                GetAliasesOperationCompleted = new SendOrPostCallback(OnGetAliasesOperationCompleted);
            // userState is always null here, so handlers cannot tell overlapping calls of the same
            // operation apart by UserState.
            this.InvokeAsync("GetAliases", new object[] { userName, password }, GetAliasesOperationCompleted, null);
        }

        private void OnGetAliasesOperationCompleted(object arg)
        {
            // With no subscriber the result, including any error, is dropped without notice.
            if (GetAliasesCompleted != null)
            {
                // The framework passes an InvokeCompletedEventArgs; its results, error, cancel
                // flag and user state are handed on to the typed args.
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                GetAliasesCompleted(this, new GetAliasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        #endregion

        #region GetSettingDomain
        [SoapDocumentMethod(ServiceNamespace + "/GetSettingDomain", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SettingDomainResult GetSettingDomain(string userName, string password, string domain)
        {
            // Same pattern as GetAliases, with the domain as the third argument.
            object[] results = this.Invoke("GetSettingDomain", new object[] { userName, password, domain });
            return (SettingDomainResult)results[0];
        }

        public void GetSettingDomainAsync(string userName, string password, string domain)
        {
            if (GetSettingDomainOperationCompleted == null)
                GetSettingDomainOperationCompleted = new SendOrPostCallback(OnGetSettingDomainOperationCompleted);
            this.InvokeAsync("GetSettingDomain", new object[] { userName, password, domain }, GetSettingDomainOperationCompleted, null);
        }

        private void OnGetSettingDomainOperationCompleted(object arg)
        {
            if (GetSettingDomainCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                GetSettingDomainCompleted(this, new GetSettingDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        #endregion

        #region GetDomainRedirection
        [SoapDocumentMethod(ServiceNamespace + "/GetDomainRedirection", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DomainRedirectionResult GetDomainRedirection(string userName, string password, string domain)
        {
            // Like the other readers, the reply comes wrapped with an IsLoggedIn flag next to the
            // list, unlike SetDomainRedirection.
            object[] results = this.Invoke("GetDomainRedirection", new object[] { userName, password, domain });
            return (DomainRedirectionResult)results[0];
        }

        public void GetDomainRedirectionAsync(string userName, string password, string domain)
        {
            if (GetDomainRedirectionOperationCompleted == null)
                GetDomainRedirectionOperationCompleted = new SendOrPostCallback(OnGetDomainRedirectionOperationCompleted);
            this.InvokeAsync("GetDomainRedirection", new object[] { userName, password, domain }, GetDomainRedirectionOperationCompleted, null);
        }

        private void OnGetDomainRedirectionOperationCompleted(object arg)
        {
            if (GetDomainRedirectionCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                GetDomainRedirectionCompleted(this, new GetDomainRedirectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        #endregion

        #region SetDomainRedirection
        /// <summary>
        /// Ulozi presmerovani domeny; spatne prihlaseni sluzba hlasi chybou (SOAP fault).
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "/SetDomainRedirection", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SetDomainRedirection(string userName, string password, string domain, DomainRedirectionSetting setting)
        {
            // There is no return value: the results of Invoke are ignored, and success means only
            // that no exception was thrown.
            this.Invoke("SetDomainRedirection", new object[] { userName, password, domain, setting });
        }

        public void SetDomainRedirectionAsync(string userName, string password, string domain, DomainRedirectionSetting setting)
        {
            if (SetDomainRedirectionOperationCompleted == null)
                SetDomainRedirectionOperationCompleted = new SendOrPostCallback(OnSetDomainRedirectionOperationCompleted);
            this.InvokeAsync("SetDomainRedirection", new object[] { userName, password, domain, setting }, SetDomainRedirectionOperationCompleted, null);
        }

        private void OnSetDomainRedirectionOperationCompleted(object arg)
        {
            if (SetDomainRedirectionCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                // No results array is passed, so these args expose only Error, Cancelled and
                // UserState.
                SetDomainRedirectionCompleted(this, new SetDomainRedirectionCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        #endregion
    }

    /// <summary>
    /// Stav aliasu na serveru (ciselne shodny s Profile.Status).
    /// </summary>
    [XmlType(Namespace = Service.ServiceNamespace)]
    public enum Status
    {
        /// <summary>
        /// XmlSerializer writes these members by name, so renaming a member breaks reading
        /// StatusDomain from the service.
        /// </summary>
        NULL = 0,
        OK = 1,
        WARNING = 2,
        ERROR = 3,
        UNDEFINE = 4
    }

    /// <summary>
    /// Jeden alias obchodu, napr. "http://www.obchod.cz", se stavem a zpravou serveru.
    /// </summary>
    [XmlType(Namespace = Service.ServiceNamespace)]
    public class Aliases
    {
        /// <summary>
        /// XmlSerializer maps public fields to elements of the same name; a field missing from a
        /// response stays null or false.
        /// </summary>
        public string AliasName;
        public Status StatusDomain;
        public string Message;
        public bool IsDeleted;
    }

    /// <summary>
    /// Startovni podminky domeny: "LangTextID=..&amp;Currency=..&amp;..." (viz ListSettingDomain).
    /// </summary>
    [XmlType(Namespace = Service.ServiceNamespace)]
    public class SettingDomains
    {
        public string Domain;
        /// <summary>
        /// The conditions arrive as one string and are not parsed in this class.
        /// </summary>
        public string StrStartConditions;
    }

    /// <summary>
    /// Presmerovani domeny; typy jsou cisla vyctu Aliases.DomainRedirectionType a ProtocolRedirectionType.
    /// </summary>
    [XmlType(Namespace = Service.ServiceNamespace)]
    public class DomainRedirectionSetting
    {
        public string Domain;
        public bool UseDefaultDomainRedirection;
        public bool UseDefaultProtocolRedirection;
        /// <summary>
        /// Kept as short, the redirection types serialize as numbers, not as enum names like
        /// Status.
        /// </summary>
        public short DomainRedirectionType;
        public short ProtocolRedirectionType;
        public string TargetDomain;
    }

    [XmlType(Namespace = Service.ServiceNamespace)]
    public class AliasesResult
    {
        /// <summary>
        /// Every result wrapper pairs the login flag with one array. The array is null when the
        /// response carries no list element, so callers check both.
        /// </summary>
        public bool IsLoggedIn;
        public Aliases[] ListAliases;
    }

    [XmlType(Namespace = Service.ServiceNamespace)]
    public class SettingDomainResult
    {
        public bool IsLoggedIn;
        public SettingDomains[] ListSettingDomain;
    }

    [XmlType(Namespace = Service.ServiceNamespace)]
    public class DomainRedirectionResult
    {
        public bool IsLoggedIn;
        public DomainRedirectionSetting[] ListDomainRedirection;
    }

    /// <summary>
    /// There is one delegate per operation, each taking its own event args type.
    /// </summary>
    public delegate void GetAliasesCompletedEventHandler(object sender, GetAliasesCompletedEventArgs e);
    public delegate void GetSettingDomainCompletedEventHandler(object sender, GetSettingDomainCompletedEventArgs e);
    public delegate void GetDomainRedirectionCompletedEventHandler(object sender, GetDomainRedirectionCompletedEventArgs e);
    public delegate void SetDomainRedirectionCompletedEventHandler(object sender, SetDomainRedirectionCompletedEventArgs e);

    /// <summary>
    /// Result vyhodi vyjimku, pokud volani skoncilo chybou nebo bylo zruseno.
    /// </summary>
    public class GetAliasesCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Raw results from InvokeCompletedEventArgs; only element 0 is ever read.
        /// </summary>
        private readonly object[] results;

        internal GetAliasesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public AliasesResult Result
        {
            get
            {
                // Before touching the results, which may be null after a failure, this throws a
                // TargetInvocationException wrapping Error, or an InvalidOperationException when
                // the call was cancelled.
                this.RaiseExceptionIfNecessary();
                return (AliasesResult)results[0];
            }
        }
    }

    public class GetSettingDomainCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetSettingDomainCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public SettingDomainResult Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Same guard as GetAliasesCompletedEventArgs.Result.
                return (SettingDomainResult)results[0];
            }
        }
    }

    public class GetDomainRedirectionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetDomainRedirectionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public DomainRedirectionResult Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Same guard as GetAliasesCompletedEventArgs.Result.
                return (DomainRedirectionResult)results[0];
            }
        }
    }

    public class SetDomainRedirectionCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Completion of an operation without a result: handlers check Error and Cancelled
        /// directly, as there is no Result to read.
        /// </summary>
        internal SetDomainRedirectionCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }
}
