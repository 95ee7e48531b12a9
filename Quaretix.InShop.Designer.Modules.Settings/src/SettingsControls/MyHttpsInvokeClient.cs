using System.Net;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Web client of the SEO settings' HTTPS check: downloads the shop's home page over https (or http as the
    /// fallback) and reports the outcome in DownloadStringCompleted.
    /// </summary>
    internal class MyHttpsInvokeClient : WebClient
    {
    }
}
