/*
 * Pairs a download flag and an upload flag in a value type and derives five read-only combinations
 * from them. Both, None, OnlyDownload and OnlyUpload exclude each other and together cover all
 * four flag states, while Any is true in every state except None.
 */
namespace Quaretix.InShop.DataExchange
{
    public struct DownloadUpload
    {
        public bool Download;
        public bool Upload;

        public DownloadUpload(bool Download, bool Upload)
        {
            this.Download = Download;
            this.Upload = Upload;
        }
        
        public bool Both
        {
            get
            {
                return Download && Upload;
            }
        }

        public bool None
        {
            get
            {
                return !Download && !Upload;
            }
        }

        public bool OnlyDownload
        {
            get
            {
                return (Download && !Upload);
            }
        }

        public bool OnlyUpload
        {
            get
            {
                return (!Download && Upload);
            }
        }

        public bool Any
        {
            get
            {
                return (Download || Upload);
            }
        }
    }
}
