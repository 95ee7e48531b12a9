/*
 * Serves a JPEG captcha through the same challenge-or-random drawing path as the session-based
 * handler, but never stores the answer. The answer is only in the image it returns, or in a
 * challenge the caller already holds.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;

namespace CaptchaGenerator{
    public class captcha2 : IHttpHandler {        

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "image/jpeg";
            string prefix = context.Request.QueryString["prefix"];
            
            EVBENIAAntiBot assemblyCaptcha = new EVBENIAAntiBot();

            string aText = string.Empty;

            // The challenge is read from the prefix followed by "challenge". A null prefix
            // concatenates as empty, so the key is then just "challenge".
            string challenge = context.Request.QueryString[prefix + "challenge"];
            string decChallenge = string.Empty;

            if (!string.IsNullOrEmpty(challenge))
            {
                decChallenge = assemblyCaptcha.Decrypt(challenge);
            }

            if (!string.IsNullOrEmpty(decChallenge))
            {
                aText = decChallenge;
                assemblyCaptcha.DrawText(decChallenge);
            }
            else
            {
                // Unlike the session handler, the "disc" branch here keeps the default 135-pixel
                // width and draws five characters, not seven.
                bool useNumbers = (prefix == null || prefix.ToLower() != "disc") ? true : false;
                if (useNumbers)
                    aText = assemblyCaptcha.DrawNumbers(5);
                else
                {
                    aText = assemblyCaptcha.GenerateText(5);
                }
            }

            /* Send image */
            using (System.Drawing.Bitmap result = assemblyCaptcha.Result)
                result.Save(context.Response.OutputStream, ImageFormat.Jpeg);

        }

        /// <summary>
        /// Safe to reuse across requests in the sense that all state is local to ProcessRequest.
        /// </summary>
        public bool IsReusable {
            get { return true; }
        }
    }
}
