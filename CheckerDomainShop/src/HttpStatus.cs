/*
 * Turns the Status of a WebException into a Czech message for the user, and Program prints that
 * message when its response callback catches a web error. getMessageByStatus checks the status
 * against a chain of WebExceptionStatus values and returns the text of the one that matches. If no
 * listed value matches, it returns a generic unknown-error text. The class keeps no state, so each
 * call depends only on the exception it is given.
 */
using System.Net;

namespace CheckerDomainShop
{
    /// <summary>
    /// Has no fields, so a fresh instance per call, as Program creates, behaves the same as a
    /// shared one.
    /// </summary>
    class HttpStatus
    {
        /// <summary>
        /// The caller must pass a non-null exception, because reading ex.Status on null throws
        /// NullReferenceException.
        /// </summary>
        public string getMessageByStatus(WebException ex)
        {
            // This default is returned for any status that none of the branches below matches.
            string text = "Neznámá chyba";
            // A Success status still produces a generic error text, so this method never yields
            // the OK verdict that Program prints for a matching domain.
            if (ex.Status == WebExceptionStatus.Success)
            {
                text = "Došlo k chybě.";
            }
            else if (ex.Status == WebExceptionStatus.NameResolutionFailure)
            {
                text = "Nelze přeložit název hostitele."; // DNS Error.
            }
            else if (ex.Status == WebExceptionStatus.ConnectFailure)
            {
                text = "Bod vzdálené služby nelze kontaktovat na úrovni přenosu."; // Unable to connect to the remote server.
            }
            else if (ex.Status == WebExceptionStatus.ReceiveFailure)
            {
                text = "Nebyla přijata úplná odpověď ze vzdáleného serveru."; // No response was received from the server.
            }
            else if (ex.Status == WebExceptionStatus.SendFailure)
            {
                text = "Nelze odeslat úplný požadavek na vzdálený server.";
            }
            else if (ex.Status == WebExceptionStatus.PipelineFailure)
            {
                text = "Připojení bylo ukončeno dříve, než byla přijata odpověď."; // Pipelined connection has been closed.
            }
            else if (ex.Status == WebExceptionStatus.RequestCanceled)
            {
                text = "Požadavek byl zrušen.";
            }
            else if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                // EndGetResponse reports HTTP error statuses such as 404 or 500 as ProtocolError,
                // so any server error code gets this shop-specific text saying the shop is not on
                // this domain.
                text = "Na této doméně se nenachází vaše prodejna.";
            }
            else if (ex.Status == WebExceptionStatus.ConnectionClosed)
            {
                text = "Připojení bylo ukončeno předčasně.";
            }
            else if (ex.Status == WebExceptionStatus.TrustFailure)
            {
                text = "Nelze ověřit certifikát."; // Security requirements were not met.
            }
            else if (ex.Status == WebExceptionStatus.SecureChannelFailure)
            {
                text = "Došlo k chybě při navazování připojení pomocí protokolu SSL."; // Errors establishing a SSL connection.
            }
            else if (ex.Status == WebExceptionStatus.ServerProtocolViolation)
            {
                text = "Odpověď serveru nebyla platná odpověď HTTP.";
            }
            else if (ex.Status == WebExceptionStatus.KeepAliveFailure)
            {
                text = "Požadavek, který určuje připojení bylo neočekávaně ukončeno.";
            }
            else if (ex.Status == WebExceptionStatus.Pending)
            {
                text = "Vnitřní Asynchronní požadavek čeká na vyřízení.";
            }
            else if (ex.Status == WebExceptionStatus.Timeout)
            {
                // A timeout is reported as the domain probably not existing, which is a guess
                // about the cause rather than something the status proves.
                text = "Doména pravděpodobně neexistuje.";
            }
            else if (ex.Status == WebExceptionStatus.ProxyNameResolutionFailure)
            {
                text = "Nelze přeložit název hostitele serveru proxy."; // Error in resolving a proxy.
            }
            else if (ex.Status == WebExceptionStatus.UnknownError)
            {
                text = "Došlo k výjimce neznámého typu."; // Unknown error
            }
            else if (ex.Status == WebExceptionStatus.MessageLengthLimitExceeded)
            {
                text = "Byl překročen limit při odesílání/přijímání požadavku."; // Limit exceeded during sending/receiving total.
            }
            else if (ex.Status == WebExceptionStatus.CacheEntryNotFound)
            {
                text = "Položka mezipaměti zadaný nebyl nalezen."; // No cached content found in the cache based on the cache policy specified for the request
            }
            else if (ex.Status == WebExceptionStatus.RequestProhibitedByCachePolicy)
            {
                // The leading tab is part of the returned string and is carried into the line that
                // Program prints.
                text = "\tPožadavek není povolen zásadami mezipaměti.";
            }
            else if (ex.Status == WebExceptionStatus.RequestProhibitedByProxy)
            {
                text = "Tento požadavek proxy serverem není povoleno.";
            }
            // Each enum value matches at most one branch, so the order of the checks does not
            // change the result.
            return text;
        }
    }
}
