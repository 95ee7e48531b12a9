/*
 * Serves a JPEG captcha and keeps its answer in session state. If the challenge query value
 * decrypts through EVBENIAAntiBot.Decrypt, that text is drawn as given and the session is left
 * alone. Otherwise a fresh random answer is drawn and stored under a key built from the optional
 * prefix, so captchas with different prefixes keep separate answers. The whole image is rendered
 * before it is written to the response.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;

namespace CaptchaGenerator
{
    public class captcha : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context) {

            context.Response.ContentType = "image/jpeg";
            string prefix = context.Request.QueryString["prefix"];
            EVBENIAAntiBot assemblyCaptcha = new EVBENIAAntiBot();

            string aText = string.Empty;

            string challenge = context.Request.QueryString["challenge"];
            string decChallenge = string.Empty;
            
            if (!string.IsNullOrEmpty(challenge)) {
                decChallenge = assemblyCaptcha.Decrypt(challenge);
            }

            if (!string.IsNullOrEmpty(decChallenge)) {
                aText = decChallenge;                
                assemblyCaptcha.DrawText(decChallenge);
            } else {
                // No prefix, or any prefix other than "disc" in any letter case, gives five
                // digits. The "disc" prefix gives seven mixed characters instead.
                bool useNumbers = (prefix == null || prefix.ToLower() != "disc") ? true : false;
                if (useNumbers)
                    aText = assemblyCaptcha.DrawNumbers(5);
                else
                {
                    // Width has to change before GenerateText, because the bitmap is created at
                    // the current size on the first draw: 135 + 20 gives 155 pixels.
                    assemblyCaptcha.Width += 20;
                    aText = assemblyCaptcha.GenerateText(7);
                }
            }

            string SS_key = EVBENIAAntiBot.SESSION_CAPTCHA;

            if (!string.IsNullOrEmpty(prefix))
                SS_key = prefix + "_" + EVBENIAAntiBot.SESSION_CAPTCHA;

            // An answer that arrived inside the challenge is not written to the session, so any
            // value stored earlier under this key is kept.
            if (string.IsNullOrEmpty(decChallenge)) {
                if (HttpContext.Current.Session[SS_key] == null)
                    HttpContext.Current.Session.Add(SS_key, aText);
                else {
                    HttpContext.Current.Session[SS_key] = aText;
                }
            }

            /* Send image */

            using (System.Drawing.Bitmap result = assemblyCaptcha.Result)
                result.Save(context.Response.OutputStream, ImageFormat.Jpeg);            

        }

        /// <summary>
        /// Reusable because every per-request value lives in locals, not in fields.
        /// </summary>
        public bool IsReusable {
            get { return true; }
        }
    }
}
