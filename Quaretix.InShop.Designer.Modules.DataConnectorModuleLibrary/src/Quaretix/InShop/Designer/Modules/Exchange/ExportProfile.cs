namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Profil exportu: konfigurace vymeny (koren EXPORT) v adresari ExchangeClient, jmenem souboru bez _cfg.xml.
    /// </summary>
    public class ExportProfile
    {
        public string ProfileName { get; set; }

        /// <summary>
        /// Cesta ke konfiguraci vymeny.
        /// </summary>
        public string FileName { get; set; }
    }
}
