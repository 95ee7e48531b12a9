/*
 * Two plain data holders for a reCAPTCHA check: one carries challenge, response, client IP and
 * private key, the other a success flag and error code.
 */
using System;
using System.Data.SqlTypes;
using DynSql;
using InshopDiscussion.Sources.Module.Config;

namespace Quaretix.InShop.Modules.Discussions
{
    public class RecaptchaResult
    {
        public bool result = false;
        public string errCode = String.Empty;
    }
    public class RecaptchaParameters
    {
        public string challenge;
        public string response;
        public string clientIP;
        public string privateKey;
    }

}
