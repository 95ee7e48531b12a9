/*
 * Shares one HttpClient, created once in a static field, among all callers.
 */
using System.Net.Http;

namespace Quaretix.InShop.Utils
{
    public class MyHttpClient
    {
        private static HttpClient _client = new HttpClient();

        public static HttpClient Client { get => _client;}
    }
}
