namespace Quaretix.InShop.DataConnectors {
    using System;
    
    
    /// <summary>
    ///   Trida pro filtrovani retezcu podle jazyka a dalsich kulturnich nastaveni.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ExceptionsMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExceptionsMessages() {
        }
        
        /// <summary>
        ///   Vrati ukladanou instanci tridy ResourceManager pouzitou touto tridou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.DataConnectors.ExceptionsMessages", typeof(ExceptionsMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prepise aktualni vlakno CurrentUICulture pro vsechny prirazeni pro vyhledavani
        ///   zdroju pomoci teto tridy Resource, pretypovane na silne datovy typ.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Exception occurs while saving setup...
        /// </summary>
        internal static string BaseSetuperSaveException {
            get {
                return ResourceManager.GetString("BaseSetuperSaveException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Chyba pri nacitani nastaveni.
        /// </summary>
        internal static string DataConnectorConfigurationExceptionLoadFail {
            get {
                return ResourceManager.GetString("DataConnectorConfigurationExceptionLoadFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Chyba pri ukladani nastaveni.
        /// </summary>
        internal static string DataConnectorConfigurationExceptionSaveFail {
            get {
                return ResourceManager.GetString("DataConnectorConfigurationExceptionSaveFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá External ID of entity is Empty.
        /// </summary>
        internal static string EmptyIDExceptionExternalID {
            get {
                return ResourceManager.GetString("EmptyIDExceptionExternalID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá InShop ID of entity is Empty.
        /// </summary>
        internal static string EmptyIDExceptionInShopID {
            get {
                return ResourceManager.GetString("EmptyIDExceptionInShopID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Typ {0} vlastnosti {1} objektu {2} neni blizko typu {3} vlastnosti {4} objektu {5}.
        /// </summary>
        internal static string ExchangeEntityMapperExceptionPropertyInvalidType {
            get {
                return ResourceManager.GetString("ExchangeEntityMapperExceptionPropertyInvalidType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Connection problem - test failed.
        /// </summary>
        internal static string InaccessibleAddressException {
            get {
                return ResourceManager.GetString("InaccessibleAddressException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Ini file does not save for critical error: {0}.
        /// </summary>
        internal static string IniFileHelperSaveExecption {
            get {
                return ResourceManager.GetString("IniFileHelperSaveExecption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá To the left External ID with InShop ID {0} already exists in the exchange entity to the right.
        /// </summary>
        internal static string MappingConflictIDExceptionExternalID {
            get {
                return ResourceManager.GetString("MappingConflictIDExceptionExternalID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá To the left InShop ID with External ID {0} already exists in the exchange entity to the right.
        /// </summary>
        internal static string MappingConflictIDExceptionInShopID {
            get {
                return ResourceManager.GetString("MappingConflictIDExceptionInShopID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Method did not respond in time..
        /// </summary>
        internal static string MethodTimeoutException {
            get {
                return ResourceManager.GetString("MethodTimeoutException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Exit web service parameter in URL is invalid on key {0}.
        /// </summary>
        internal static string ParseQueryStringException {
            get {
                return ResourceManager.GetString("ParseQueryStringException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá StandaloneConfigurations: Invalid Property Path .
        /// </summary>
        internal static string StandaloneConfigurationsInvalidPropertyPath {
            get {
                return ResourceManager.GetString("StandaloneConfigurationsInvalidPropertyPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá StandaloneConfigurations: File is not set.
        /// </summary>
        internal static string StandaloneConfigurationsNotSetFile {
            get {
                return ResourceManager.GetString("StandaloneConfigurationsNotSetFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá StandaloneConfigurations: Property Path is not set.
        /// </summary>
        internal static string StandaloneConfigurationsNotSetPropertyPath {
            get {
                return ResourceManager.GetString("StandaloneConfigurationsNotSetPropertyPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá StandaloneConfigurations: Path does not exist.
        /// </summary>
        internal static string StandaloneConfigurationsPathNotExistst {
            get {
                return ResourceManager.GetString("StandaloneConfigurationsPathNotExistst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá The service can not be used by the standalone configuration.
        /// </summary>
        internal static string StandaloneDisableException {
            get {
                return ResourceManager.GetString("StandaloneDisableException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Import document contains a relationship to an unknown table ({0}).
        /// </summary>
        internal static string UknowRelationTable {
            get {
                return ResourceManager.GetString("UknowRelationTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá External ID of entity is not in relation with InShop ID of entity {0}.
        /// </summary>
        internal static string UnrelatedIDExceptionExternalID {
            get {
                return ResourceManager.GetString("UnrelatedIDExceptionExternalID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá InShop ID of entity not in relation with External ID entity {0}.
        /// </summary>
        internal static string UnrelatedIDExceptionInShopID {
            get {
                return ResourceManager.GetString("UnrelatedIDExceptionInShopID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá Failed to create an instance of an XSL function extension {0}: {1}.
        /// </summary>
        internal static string XslExtensionTypeCreateFail {
            get {
                return ResourceManager.GetString("XslExtensionTypeCreateFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá XslExtension: Type is not set.
        /// </summary>
        internal static string XslExtensionTypeNotSetType {
            get {
                return ResourceManager.GetString("XslExtensionTypeNotSetType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovaný retìzec, který odpovídá XslExtension: type {0} is not correct.
        /// </summary>
        internal static string XslExtensionTypeSetUknowType {
            get {
                return ResourceManager.GetString("XslExtensionTypeSetUknowType", resourceCulture);
            }
        }
    }
}
