using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Net;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Třída obsluhuje stahování souboru z internetu / intranetu. A vyvoláním
    /// události pak vrací ikdy se soubor stáhl OK v počtu stažených.
    /// </summary>
    public class FileDownloader
    {
        /// <summary>
        /// Událost vyvolá když se zvýší počet żádaných downloadu souborů
        /// </summary>
        public event EventHandler<DownloadFilesEventArgs> DownloadFilesCountChanged;

        /// <summary>
        /// Událost vyvolá když se zvýší počte dostahovaných souborů
        /// </summary>
        public event EventHandler<DownloadFilesEventArgs> DownloadedFilesCountChanged;

        /// <summary>
        /// Guards every counter, the URL table and the error map, because completion callbacks run
        /// on thread-pool threads.
        /// </summary>
        object _lock = new object();
        private int _cFile = 0;
        private int _cFileDownloaded = 0;
        private int _cFileDownloadedErr = 0;
        private string _lastError = string.Empty;

        private Dictionary<string, string> _fileErrors = new Dictionary<string, string>();
        /// <summary>
        /// Each FileDownloader instance has its own wait handle, signalled when all of its
        /// downloads have finished.
        /// </summary>
        private ManualResetEvent _AllDonwloaded = new ManualResetEvent(true);
        /// <summary>
        /// Maps an absolute URI to its target path, so each URI is downloaded only once per
        /// instance.
        /// </summary>
        private Hashtable _htFiles = new Hashtable();

        public FileDownloader()
        {
        }

        /// <summary>
        /// Celkový počet souborů k downloadu
        /// </summary>
        public int CountFileForDownload
        {
            get
            {
                lock (_lock)
                {
                    return _cFile;
                }
            }
        }

        /// <summary>
        /// Celkový počet souborů staženo
        /// </summary>
        public int CountFileDownloaded
        {
            get
            {
                lock (_lock)
                {
                    return _cFileDownloaded;
                }
            }
        }

        /// <summary>
        /// Celkový počet souborů staženo chybou
        /// </summary>
        public int CountFileDownloadedWithError
        {
            get
            {
                lock (_lock)
                {
                    return _cFileDownloadedErr;
                }
            }
        }

        /// <summary>
        /// Celkový počet souborů staženo
        /// </summary>
        public int CountFileDownloadedWithSuccess
        {
            get
            {
                lock (_lock)
                {
                    return _cFileDownloaded - _cFileDownloadedErr;
                }
            }
        }

        /// <summary>
        /// Poslední chyba, když k ní došlo. Slouží pouze k logování / debugování
        /// </summary>
        public string LastError
        {
            get
            {
                lock (_lock)
                {
                    return _lastError;
                }
            }
        }

        /// <summary>
        /// string popisující dosavadní činnost downloadu
        /// </summary>
        public string StrActualState
        {
            get
            {
                lock (_lock)
                {
                    // LastError takes _lock again; the Monitor lock is re-entrant, so this does
                    // not deadlock.
                    return "CountFileForDownload(" + _cFile + ") Success(" + (_cFileDownloaded - _cFileDownloadedErr) 
                        + ") Error(" + _cFileDownloadedErr + ") LastError: " + this.LastError;
                }
            }
        }

        /// <summary>
        /// Provede stažení souboru do daného adresáře. Funkce okamžitě vrací
        /// cestu a nazev stahovaného souboru. Stáhnuti probíhá asynchroně. Až
        /// je připraveno, je vyvolána událost DownloadedFilesCountChanged, která
        /// dává informaci o stavu downloadování souboru.
        /// </summary>
        /// <param name="url">Internetová URL stahovaného souboru</param>
        /// <param name="downloadPath">Adresář, kam bude soubor stažen</param>
        /// <returns>Název souboru, i s cestou</returns>
        public string Download(string url, string downloadPath)
        {
            var uri = new Uri(url);
            // The file name is the last segment of the URL path; a URL ending in "/" gives an
            // empty name and a GUID.down file.
            string filename = Path.GetFileName(uri.LocalPath);

            return Download(uri, downloadPath, filename, eDownloadType.WebClient_FileAsync, 0);
        }

        /// <summary>
        /// Provede stažení souboru do daného adresáře. Funkce okamžitě vrací
        /// celou cestu a nazev stahovaného souboru. Stáhnuti probíhá asynchroně. Až
        /// je připraveno, je vyvolána událost DownloadedFilesCountChanged, která
        /// dává informaci o stavu downloadování souboru.
        /// </summary>
        /// <param name="uri">URL</param>
        /// <param name="downloadPath">Adresář, kam bude soubor stažen</param>
        /// <param name="filename">Název souboru, pod kterým bude soubor uložen, když je null je vyplněn temporary</param>
        /// <param name="downType">Metoda použitá pro download, může být potřeba při dalších požadavcích - rozšířeni downloaderu</param>
        /// <param name="timeout">Timeout pokud je požadavek nahozen přes WebRequest</param>
        /// <returns>Název souboru, i s cestou</returns>
        public string Download(Uri uri, string downloadPath, string filename, eDownloadType downType, int timeout)
        {
            if (string.IsNullOrEmpty(filename))
            {
                filename = string.Format("{0}.down", Guid.NewGuid());
            }

            string net_path = Path.Combine(Path.GetFullPath(downloadPath), filename);

            lock (_lock)
            {
                // A repeated URI returns the path stored the first time and does not start another
                // download.
                if (!_htFiles.ContainsKey(uri.AbsoluteUri))
                {
                    try
                    {
                        this._cFile++;
                        // Resets the shared handle before the download starts, so a waiter cannot
                        // slip through between the count increase and the start.
                        _AllDonwloaded.Reset();
                        _htFiles.Add(uri.AbsoluteUri, net_path);
                        if (this.DownloadFilesCountChanged != null)
                        {
                            // Handlers run inside the lock; a handler that blocks on another
                            // thread using this downloader can deadlock.
                            this.DownloadFilesCountChanged(this, new DownloadFilesEventArgs(_cFile, this._cFileDownloaded, this._cFileDownloadedErr));
                        }

                        switch (downType)
                        {
                            case eDownloadType.WebClient_FileAsync:
                                WebClient client = new WebClient();
                                client.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);
                                client.QueryString.Add("InternalFileURL", uri.ToString());
                                client.DownloadFileAsync(uri, net_path);
                                break;
      
                            case eDownloadType.WebRequest_Async:
                                WebRequest request = WebRequest.Create(uri);
                                // Timeout is in milliseconds; 0 makes the request time out at
                                // once.
                                request.Timeout = timeout;
                                DownloadAsyncObject And = new DownloadAsyncObject(request, net_path);

                                request.BeginGetResponse(new AsyncCallback(DownloadRequestCompleted), And);
                                break;
                        }

                        return net_path;
                    }
                    catch
                    {
                        // Undoes the registration when starting the download throws, and returns
                        // an empty string instead of a path.
                        this._cFile--;
                        _htFiles.Remove(uri.AbsoluteUri);
                        if (this.DownloadFilesCountChanged != null)
                        {
                            this.DownloadFilesCountChanged(this, new DownloadFilesEventArgs(_cFile, this._cFileDownloaded, this._cFileDownloadedErr));
                        }
                        if (_cFile == _cFileDownloaded) _AllDonwloaded.Set();
                        return string.Empty;
                    }
                }
                else
                {
                    return (string)_htFiles[uri.AbsoluteUri];
                }
            }
        }

        private void DownloadCompleted(Exception Error, bool bCancelled, string URL)
        {
            lock (_lock)
            {
                // Failures and cancellations both count as errors, and both are still counted as
                // finished below.
                if (Error != null | bCancelled)
                {
                    this._cFileDownloadedErr++;
                    if (!string.IsNullOrEmpty(Error.Message))
                    {
                        this._lastError = Error.Message;
                        if (!string.IsNullOrEmpty(URL))
                        {
                            if (!_fileErrors.ContainsKey(URL))
                            {
                                this._fileErrors.Add(URL, Error.ToString());
                            }
                        }
                    }
                }
                // Every completion, successful or not, moves toward _cFile, which releases the
                // waiters.
                this._cFileDownloaded++;
                if (this.DownloadedFilesCountChanged != null)
                {
                    this.DownloadedFilesCountChanged(this, new DownloadFilesEventArgs(_cFile, this._cFileDownloaded, this._cFileDownloadedErr));
                }
                if (_cFile == _cFileDownloaded) _AllDonwloaded.Set();
            }
        }

        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            string httpPath = string.Empty;
            try
            {
                // The original URL travels in the client's QueryString, so the handler can log it
                // against the error.
                httpPath = ((WebClient)sender).QueryString["InternalFileURL"];
            }
            catch
            {
                //musíme pokračovat, dlělo by se při selhání webclient stiahnuti 
            }

            var exception = e.Error;
            var isCanceled = e.Cancelled;

            DownloadCompleted(exception, isCanceled, httpPath);
        }

        private void DownloadRequestCompleted(IAsyncResult asyncResult)
        {
            Exception ex = null;

            try
            {
                DownloadAsyncObject da = (DownloadAsyncObject)asyncResult.AsyncState;
                WebRequest wr = (WebRequest)da.Object1;
                string net_path = (string)da.Object2;

                var response = wr.EndGetResponse(asyncResult);
                using (var responseStream = response.GetResponseStream())
                {
                    using (var fileStream = new FileStream(net_path, FileMode.Create))
                        responseStream.CopyTo(fileStream);
                }
            }
            catch (Exception exception)
            {
                ex = exception;
            }

            // This path passes no URL, so its errors update LastError but are not added to
            // GetErrors.
            DownloadCompleted(ex, false, null);
        }

        /// <summary>
        /// Funkce vrací informaci zda proces stahování souborů skončil
        /// </summary>
        /// <returns>True pokud je vše stáhnuto</returns>
        public bool IsAllDownloaded()
        {
            lock (_lock)
            {
                // True also before any download was requested, when both counts are zero.
                return _cFile == _cFileDownloaded;
            }
        }

        public bool WaitingForAllDownloaded()
        {
            // Waits on this instance's handle, so only downloads started by this instance are
            // awaited.
            return _AllDonwloaded.WaitOne();
        }

        public bool WaitingForAllDownloaded(TimeSpan timeout)
        {
            return _AllDonwloaded.WaitOne(timeout);
        }

        /// <summary>
        /// Vrací seznam chyb, ke kterým došlo během stahování
        /// </summary>
        /// <returns>List of errors</returns>
        public List<string> GetErrors()
        {
            var Errors = new List<string>();
            lock (_lock)
            {
                foreach (var URL in _fileErrors.Keys)
                {
                    string strError = _fileErrors[URL];
                    Errors.Add("Download file from \"" + URL + "\" exceprion: " + strError);
                }
            }
            return Errors;
        }

        /// <summary>
        /// Carries the request and the target path through BeginGetResponse's state object.
        /// </summary>
        private class DownloadAsyncObject
        {
            public DownloadAsyncObject(object o1, object o2)
            {
                Object1 = o1;
                Object2 = o2;
            }
            public object Object1 { get; private set; }
            public object Object2 { get; private set; }
        }

        public enum eDownloadType
        {
            WebClient_FileAsync = 1,
            WebRequest_Async = 2
        }
    }
}
