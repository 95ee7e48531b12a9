/*
 * Holds the options shared by ContinuityURLItemsTree and its worker thread: the on/off flag, the
 * log, the connection string, the retention period in days, the snapshot directory under the
 * application root, the fixed file-name parts, and how many old snapshot files are kept.
 */
using System;
using System.Web;
using System.IO;

using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.FriendlyURL.ContinuityURL

{
    public class ContinuityURLSettings
    {
        public ContinuityURLSettings()
        {   
               Enabled = true;
               DebugLog = null;
               // Days after which DeleteOlderContinuityInDB removes stored mappings.
               TimeContinuity = 90;
               DirectoryPath = Path.Combine(HttpRuntime.AppDomainAppPath, "ContinuityURL");  
        }

        public Boolean Enabled { get; set; }
        public FileLog DebugLog { get; set; }
        public string DBConnectionString { get; set; }
        public int TimeContinuity { get; set; }
        public string DirectoryPath { get; set; }
        public string FileNamePrefix { get { return "CDataTree_"; } }
        /// <summary>
        /// The format contains no dot, so MarkFile's extension swap replaces only the suffix.
        /// </summary>
        public string FileNameDateFormat { get { return "yyyy-MM-ddTHH-mm-ss"; } }
        public string FileNameSuffixWhenNotProcessed { get { return ".waiting"; } }
        public string FileNameSuffixWhenProcessed { get { return ".processed"; } }
        public string FileNameSuffixWhenCorrupted { get { return ".corrupted"; } }
        public string FileNameSuffixLog { get { return ".log"; } }

        /// <summary>
        /// After a successful run, this many of the newest processed or corrupted files are kept;
        /// older ones are deleted together with their logs.
        /// </summary>
        public int ProcessedFileCount { get { return 5; } }
        public int CorruptedFileCount { get { return 5; } }
    }
}
