using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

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

        /// <summary>
        /// Certifikat HTTPS serveru na adrese (WWW adresa obchodu; port z adresy https, jinak 443): chybi (server zadny
        /// nepredlozi nebo HTTPS neodpovida), neplatny (jine jmeno, vyprsela nebo zrusena platnost), neduveryhodny
        /// (neduveryhodny koren) nebo duveryhodny; adresa bez serveru je unknown, selhani spojeni s predlozenym
        /// certifikatem certificate_error.
        /// </summary>
        public static CertificateValidityEnum IsValidCertificate(string address)
        {
            string text = (address ?? string.Empty).Trim();
            if (text.IndexOf("://", StringComparison.Ordinal) < 0)
                text = "https://" + text;
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
                return CertificateValidityEnum.unknown;
            int port = uri.Scheme == Uri.UriSchemeHttps ? uri.Port : 443;
            bool presented = false;
            SslPolicyErrors errors = SslPolicyErrors.None;
            X509ChainStatusFlags chainStatus = X509ChainStatusFlags.NoError;
            try
            {
                using (TcpClient client = new TcpClient(uri.Host, port))
                using (SslStream ssl = new SslStream(client.GetStream(), false, (sender, certificate, chain, policyErrors) =>
                {
                    presented = certificate != null;
                    errors = policyErrors;
                    if (chain != null)
                        foreach (X509ChainStatus status in chain.ChainStatus)
                            chainStatus |= status.Status;
                    return true;
                }))
                    ssl.AuthenticateAsClient(uri.Host);
            }
            catch (Exception)
            {
                return presented ? CertificateValidityEnum.certificate_error : CertificateValidityEnum.certificate_missing;
            }
            if (!presented || (errors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0)
                return CertificateValidityEnum.certificate_missing;
            if ((errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0
                || (chainStatus & (X509ChainStatusFlags.NotTimeValid | X509ChainStatusFlags.Revoked | X509ChainStatusFlags.NotSignatureValid)) != 0)
                return CertificateValidityEnum.certificate_invalid;
            if ((errors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
                return CertificateValidityEnum.certificate_untrusted;
            return CertificateValidityEnum.certificate_trusted;
        }
    }
}
