/*
 * Exposes the address of the protocol web service as a read-only, application-scoped setting.
 */
namespace Quaretix.InShop.DataExchange.Properties
{
    /// <summary>
    /// Nastaveni programu (DataExchange.exe.config, sekce applicationSettings).
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>
        /// Adresa sluzby hotline pro odeslani protokolu.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://protocolservice.example/SendProtocolService.asmx")]
        public string ExchangeClientControl_cz_inshop_www_SendProtocolService
        {
            // The key must equal the property name, because the settings base class finds the
            // value by it. Without an entry in the config file, the DefaultSettingValue above is
            // returned.
            get { return ((string)(this["ExchangeClientControl_cz_inshop_www_SendProtocolService"])); }
        }
    }
}
