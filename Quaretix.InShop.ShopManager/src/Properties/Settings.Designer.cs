namespace Quaretix.InShop.ShopManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8098/protocolsender/RestrictionLogger.asmx")]
        public string ShopManager_WebServices_RestrictionLoggerService {
            get {
                return ((string)(this["ShopManager_WebServices_RestrictionLoggerService"]));
            }
        }
        
        /// <summary>
        /// Address the daily rates of the Czech National Bank are loaded from (the bank's address is
        /// CNBCurrencyRateLoader.MAINURL).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8099/cnb/denni_kurz.txt")]
        public string CNBCurrencyRateLoaderUrl {
            get {
                return ((string)(this["CNBCurrencyRateLoaderUrl"]));
            }
        }
        
        /// <summary>
        /// Address the daily euro rates of the European Central Bank are loaded from (the bank's
        /// address is ECBCurrencyRateLoader.MAINURL).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8099/ecb/eurofxref-daily.xml")]
        public string ECBCurrencyRateLoaderUrl {
            get {
                return ((string)(this["ECBCurrencyRateLoaderUrl"]));
            }
        }
    }
}
