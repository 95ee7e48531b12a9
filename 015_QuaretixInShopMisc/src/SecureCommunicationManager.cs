using System;
using System.Net;

namespace Quaretix.InShop.Misc
{
    /// <summary>
    /// Nastaveni zabezpeceni komunikace se servery (web sluzby, stahovani souboru).
    /// </summary>
    public static class SecureCommunicationManager
    {
        /// <summary>
        /// Povoli protokoly TLS 1.0 az 1.2 pro nasledujici spojeni (ServicePointManager), ostatni povolene zustavaji.
        /// </summary>
        public static void SetupSecurityProtocols()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
    }
}
