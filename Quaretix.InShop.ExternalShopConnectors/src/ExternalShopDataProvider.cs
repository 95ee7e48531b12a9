/*
 * Fetches the external shop's XML exports into the channel's source data folder and reports the
 * result through the select events. Select clears the folder, copies or downloads the configured
 * customer, order and stock files under fixed names, and checks that the files it needs exist.
 * CopyFile takes a local path as is; any other value is treated as an HTTP(S) address and fetched
 * through a FileDownloader. CheckFiles resolves wildcard names to a real file before the base
 * check runs. Updates are not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Provider;
using Quaretix.InShop.DataConnectors.DataTransformLayer.Caches.Core;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;
using EventArgs = System.EventArgs;

namespace Quaretix.InShop.ExternalShopConnectors
{
    class ExternalShopDataProvider : ProcessDataProvider
    {
        #region ExternalShopDataProvider

        public ExternalShopDataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {

        }

        public override void Select(Channel channel)
        {
            // Starts as Failed, so any exception before AnalyzeSelectResult leaves Failed as the
            // reported state.
            var state = States.Failed;
           
            // Each failure below, whether thrown here or by the copy and file checks, ends in
            // OnSelectFailed and is not passed on to the caller.
            try
            {
                // clear directory
                channel.Locations.SourceDataLocation.TryClear();

                // copy files
                if (Configuration.PreferenceWraper.ImportDataFromFiles)
                {
                    // Copying only runs when the ImportDataFromFiles preference is on; with it off
                    // the select fails.
                    CopyFiles(channel.Locations);
                }
                else
                    throw new DataProviderException("ImportDataFromFiles is not turned on!");

                // check valid xml file
                var sourceFiles = GetSourceDataFiles(channel, channel.Entites);
                // The data files required for the channel's entities must all be present after
                // copying, or the select fails.
                if (!CheckFiles(CheckFilesMethod.Exists, sourceFiles))
                    throw new DataProviderException("ExternalShopConnector nemá k dispozici požadované datové soubory.");

                // check files format
                CheckFilesFormat(sourceFiles, channel);

                // analyze result
                state = AnalyzeSelectResult(channel);
            }
            catch (Exception ex)
            {
                // OnSelectCompleted still runs after this, carrying Failed, so listeners get both
                // events.
                OnSelectFailed(new DataConnectors.EventArgs<Exception>(ex));
            }

            // Raised on success and on failure alike; the state tells them apart.
            OnSelectCompleted(new DataConnectors.EventArgs<States>(state));
        }

        void CheckFilesFormat(IEnumerable<string> sourceFiles, Channel channel)
        {
        }

        /// <summary>
        /// Each configured source is saved under a fixed file name in the source data folder; a
        /// source left empty is skipped, so its file will be missing at the existence check.
        /// </summary>
        protected void CopyFiles(Locations loc)
        {
            // One downloader serves all three files.
            FileDownloader fd = new FileDownloader();

            if (!String.IsNullOrEmpty(loc.SourceFileCustomerData))
            {
                String strSource = System.IO.Path.Combine(loc.SourceDataLocation.Trim(), "Adresar.xml");
                CopyFile(loc.SourceFileCustomerData, strSource, fd);
            }

            if (!String.IsNullOrEmpty(loc.SourceFileOrderData))
            {
                String strSource = System.IO.Path.Combine(loc.SourceDataLocation.Trim(), "Objednavky.xml");
                CopyFile(loc.SourceFileOrderData, strSource, fd);
            }

            if (!String.IsNullOrEmpty(loc.SourceFileProductData))
            {
                String strSource = System.IO.Path.Combine(loc.SourceDataLocation.Trim(), "Zasoby.xml");
                CopyFile(loc.SourceFileProductData, strSource, fd);
            }

            // Waits for any download still running before Select checks the files.
            fd.WaitingForAllDownloaded();
        }

        protected void CopyFile(String from, String to, FileDownloader fd)
        {
            if (System.IO.File.Exists(from))
            {
                System.IO.File.Copy(from, to, true);
            }
            else
            {
                if (!from.ToLower().StartsWith("http:\\\\") && !from.ToLower().StartsWith("http://") && !from.ToLower().StartsWith("https://"))
                {
                    from = "http://" + from;
                }

                Uri uriResult;
                // After prefixing, only an absolute http or https URI is downloaded; anything else
                // is reported as unavailable.
                if (Uri.TryCreate(from, UriKind.Absolute, out uriResult)
                    && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
                {
                    // The file is downloaded into the target's folder; Download returns the path
                    // it wrote.
                    string tempfile = fd.Download(from, System.IO.Path.GetDirectoryName(to));
                    // Blocks until this download finishes, so the file exists before the check
                    // below.
                    fd.WaitingForAllDownloaded();

                    if (!System.IO.File.Exists(tempfile))
                    {
                        throw new Exception(string.Format("File '{0}' is unavailable!", from));
                    }

                    // Overwrites any existing file under the fixed target name.
                    System.IO.File.Copy(tempfile, to, true);
                }
                else
                    throw new Exception(string.Format("File '{0}' is unavailable!", from));
            }
        }


        public override void Update(Channel channel)
        {
            throw new DataProviderException("Update is not supported!");
        }

		// Analyze result

        protected override States AnalyzeSelectResult(Channel channel)
        {
            // Nothing in the fetched data is inspected; reaching this line after the checks counts
            // as success.
            return States.Success;
        }

        protected override States AnalyzeUpdateResult(Channel channel)
        {
            throw new DataProviderException("AnalyzeUpdateResult is not supported!");
        }

		// Helper methods

        protected override Boolean CheckFiles(CheckFilesMethod method, IEnumerable<String> files)
        {
            // Holds the names passed to the base check, with each wildcard name replaced by a real
            // file.
            List<string> files2 = new List<string>();
            foreach (String file in files)
            {
                if (file.Contains("*"))
                {
                    // The folder is taken up to the last backslash, so a wildcard name must use
                    // backslashes; with none, LastIndexOf gives -1 and Substring throws.
                    int pos = file.LastIndexOf('\\');
                    string dir = file.Substring(0, pos);
                    string mask = file.Substring(pos + 1);
                    System.IO.FileInfo[] fis = new DirectoryInfo(dir).GetFiles(mask);
                    if (fis.Length == 0)
                    {
                        // A mask with no match settles the result at once: false for an Exists
                        // check, true for any other method, and later files are not checked.
                        return method == CheckFilesMethod.Exists ? false : true;
                    }
                    else
                    {
                        // When several files match, only the first one returned by GetFiles is
                        // passed on; the transformator instead picks the newest.
                        files2.Add(fis[0].FullName);
                    }
                }
                else
                {
                    files2.Add(file);
                }
            }



            return base.CheckFiles(method, files2);
        }

        #endregion

    }
}
