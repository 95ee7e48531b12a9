/*
 * Holds switches for XHTML output, most of them defaulting to true, plus a base domain from which
 * a host string is derived.
 */
using System;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class XhtmlOptions
    {
        private string baseDomain = string.Empty;
        private string host = string.Empty;

        public bool IncludeXmlDeclaration = false;
        public bool IncludeDoctype = false;
        public bool AddAltToImg = true;
        public bool OmitUnopenedClosingTags = true;
        public bool ReplaceOldFormattingTags = true;
        public bool RemoveInvalidTags = true;
        public bool RemoveImgBorder = true;
        public bool RemoveImgName = true;
        public bool RemovePAlign = true;
        public bool RemoveTarget = true;
        public bool RemoveInvalidAttributes = true;
        public bool UseInlineStyles = true;
        public bool RemoveBaseDomain = false;

        public string BaseDomain
        {
            get { return baseDomain; }
            set
            {
                baseDomain = value;
                try
                {
                    Uri baseUri = new Uri(baseDomain);
                    host = string.Format("http://{0}", baseUri.Host);
                }
                catch
                {
                    host = baseDomain;
                }
                HostDifferBaseDomain = baseDomain != host;
            }
        }

        public bool HostDifferBaseDomain { get; private set; }

        public string Host
        {
            get
            {
                return host;
            }
        }
    }
}
