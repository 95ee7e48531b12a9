using System;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Třída argumentů události FileDownloaderu
    /// </summary>
    public class DownloadFilesEventArgs : EventArgs
    {
        /// <summary>
        /// A snapshot of the downloader counters at the moment the event was raised.
        /// </summary>
        private int _cFile = 0;
        private int _cFileDownloaded = 0;
        private int _cFileDownloadedErr = 0;

        public DownloadFilesEventArgs(int cFile, int cFileDownloaded, int cFileDownloadedErr)
        {
            this._cFile = cFile;
            this._cFileDownloaded = cFileDownloaded;
            this._cFileDownloadedErr = cFileDownloadedErr;
        }

        /// <summary>
        /// Celkový počet souborů k downloadu
        /// </summary>
        public int CountFileForDownload
        {
            get { return _cFile; }
        }

        /// <summary>
        /// Celkový počet souborů staženo
        /// </summary>
        public int CountFileDownloaded
        {
            get { return _cFileDownloaded; }
        }

        /// <summary>
        /// Celkový počet souborů staženo chybou
        /// </summary>
        public int CountFileDownloadedWithError
        {
            get { return this._cFileDownloadedErr; }
        }

        /// <summary>
        /// Celkový počet souborů staženo
        /// </summary>
        public int CountFileDownloadedWithSuccess
        {
            // Finished downloads minus failures, e.g. 10 finished with 3 errors gives 7.
            get { return _cFileDownloaded - _cFileDownloadedErr; }
        }
    }
}
