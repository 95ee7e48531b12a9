/*
 * Loads the image for a file in a background worker while a wait form is shown, then opens it in
 * the image viewer. The calling thread pumps messages until the worker finishes, so ShowImage
 * returns only after loading ends. The worker hands the image back by appending it to its
 * parameter list. The image comes from the file's in-memory data when assigned, otherwise from
 * OriginalFileName read as a local path or, failing that, as an absolute URL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.Utils;

namespace Quaretix.InShop.Designer.ImageViewer
{
    public class AsyncImageViewer
    {
        #region Public Methods
        /// <summary>
        /// The wait cursor is reset in finally even if loading or opening the viewer throws.
        /// </summary>
        public void ShowImage(SQLFile sqlFile, DesignerInfrastructure infrastructure)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ShowCategoryImageAsync(sqlFile, infrastructure);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Private Methods
        private void ShowCategoryImageAsync(SQLFile sqlFile, DesignerInfrastructure infrastructure)
        {
            WaitFormHelper waitFormHelper = new WaitFormHelper(infrastructure, true);

            try
            {
                waitFormHelper.SetInfoLabel(infrastructure.LanguageManager.GetString(515));
                waitFormHelper.Show();
                AVBackgroundWorker bw = new AVBackgroundWorker();
                bw.DoWork += bw_DoWork;
                bw.Parameters.Add(sqlFile);
                bw.RunWorkerAsync();
                // DoEvents keeps the UI and the wait form responsive while polling, and the 50 ms
                // sleep limits the busy wait.
                while (bw.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                // Parameters[0] is the file; a second entry exists only if the worker loaded an
                // image, so a failed load shows nothing.
                if (bw.Parameters.Count >= 2)
                    ImageViewerHelper.ShowImage(bw.Parameters[1] as Image, sqlFile.OriginalFileName + sqlFile.OriginalExtension, sqlFile.GetFileSizeString(), infrastructure);
            }
            finally
            {
                waitFormHelper.Dispose();
            }
        }

        /// <summary>
        /// Returns null without any request when the string is not a well-formed absolute URI;
        /// download and decoding errors propagate to the caller.
        /// </summary>
        private Image GetImageFromUrl(string url)
        {
            Image ret = null;
            using (WebClient wc = new WebClient())
            {
                if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                {
                    byte[] data = wc.DownloadData(url);
                    ret = Image.FromStream(new MemoryStream(data));
                }
            }

            return ret;
        }
        #endregion

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            SQLFile sqlFile = (sender as AVBackgroundWorker).Parameters[0] as SQLFile;
            // Decoding errors in this branch are not caught here; BackgroundWorker captures them,
            // so no image is added.
            if(sqlFile.IsDataAssigned())
            {
                // Read data as Image
                // The stream stays open for the lifetime of the image, as GDI+ requires.
                MemoryStream ms = new MemoryStream(sqlFile.Data);
                Image returnImage = Image.FromStream(ms);
                (sender as AVBackgroundWorker).Parameters.Add(returnImage);
            }
            else 
            {
                try
                {
                    Image returnImage = null;
                    // OriginalFileName is tried as a local path first and as a URL only when no
                    // such file exists; any failure is swallowed and leaves no image.
                    if (File.Exists(sqlFile.OriginalFileName))
                        returnImage = Image.FromFile(sqlFile.OriginalFileName);
                    else
                    {
                        returnImage = GetImageFromUrl(sqlFile.OriginalFileName);
                    }
                    if (returnImage != null)
                        (sender as AVBackgroundWorker).Parameters.Add(returnImage);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
