/*
 * Renders a data collection through a template into HTML on a background worker, then shows that
 * HTML, or an existing file, in an Internet Explorer print preview with a temporarily changed page
 * header and footer. The collection path runs Print, then bw_DoWork, which builds a markup
 * fragment and parses it with a PrintingCore. Progress flows back through
 * printingCore_CollectionProgress and bw_ProgressChanged to the PrintForm, and the path ends in
 * bw_RunWorkerCompleted and PrintDocument. Both paths load the HTML into a WebBrowser, save the
 * current per-user page setup values, write the requested ones and open the preview. A second
 * worker waits until the preview dialog window is gone and then writes the saved values back.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.InteropServices; 
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.ComponentModel;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.DataLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Printing
{
    public class PrintingHelper
    {
        public const string TEMPLATES_DIR = "templates";
        public const string USER_TEMPLATES_DIR = "UserTemplates";
        public const string TEMPLATE_FILENAME_EXTENSION = ".dat";

        /// <summary>
        /// Per-user registry key whose header and footer values are saved, overwritten for the
        /// preview and restored afterwards.
        /// </summary>
        const string IE_PAGE_SETUP_KEY = @"Software\Microsoft\Internet Explorer\PageSetup";
        
        PrintForm printForm;
        Quaretix.Utils.AVBackgroundWorker bw;
        Quaretix.Utils.AVBackgroundWorker ieCloseHandler;
        /// <summary>
        /// HTML produced on the worker thread in bw_DoWork and read on completion in
        /// bw_RunWorkerCompleted.
        /// </summary>
        string result;
        /// <summary>
        /// Header and footer read from the registry before the preview and kept so
        /// RollbackIERegistryValues can write them back. SaveIERegistryValuesToMemory must run
        /// before PutNewIERegistryValues, or the rollback would restore the new values.
        /// </summary>
        string ieHeader;
        string ieFooter;
        /// <summary>
        /// Header and footer to write for the current preview. The file path sets both to empty
        /// strings, which PutNewIERegistryValues writes because it skips only null.
        /// </summary>
        string currentHeader;
        string currentFooter;

        /// <summary>
        /// Used by ieCloseHandler_DoWork to poll for the preview dialog by window class; a result
        /// above zero means a matching top-level window exists.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int FindWindow(
            string lpClassName, // pointer to class name
            string lpWindowName // pointer to window name
            );
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_CLOSE = 0xF060;

        /// <summary>
        /// Key/value pairs that bw_DoWork turns into setvalue tags ahead of the template include.
        /// </summary>
        Hashtable settingsTable;


        
        DesignerInfrastructure infrastructure;
        public PrintingHelper(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// Returns as soon as the worker starts, and the preview opens later from
        /// bw_RunWorkerCompleted. The collection and template name go in as worker parameters 0 and
        /// 1, which bw_DoWork reads back by index.
        /// </summary>
        public void Print(BasicCollection collection, string templateFileName, string header, string footer, Hashtable settingsTable)
        {
            currentHeader = header;
            currentFooter = footer;
            this.settingsTable = settingsTable;
            printForm = new PrintForm(infrastructure);
            printForm.Message = infrastructure.LanguageManager.GetString(1769);
            printForm.OnCancelled += new EventHandler(printForm_OnCancelled);            
            printForm.Show();
            using (bw = new Quaretix.Utils.AVBackgroundWorker())
            {

                bw.Parameters.Add(collection);
                bw.Parameters.Add(templateFileName);
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;                
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
        }



        /// <summary>
        /// Skips template rendering and hands the file straight to PrintFile on the calling thread.
        /// Both current values are set to empty strings, so empty values are written to the page
        /// setup key for this preview.
        /// </summary>
        public void Print(string FileName, string header, string footer, Hashtable settingsTable)
        {
            currentHeader = string.Empty;
            currentFooter = string.Empty;
            this.settingsTable = settingsTable;
            printForm = new PrintForm(infrastructure);
            printForm.Message = infrastructure.LanguageManager.GetString(1769);
            printForm.OnCancelled += new EventHandler(printForm_OnCancelled);
            printForm.Show();
            PrintFile(FileName);
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a worker failure the progress form is closed and the error message is shown; no
            // preview opens and the registry is left untouched.
            if (e.Error != null)
            {
                if (printForm != null)
                    printForm.Dispose();
                MessageBox.Show(e.Error.Message, "Tisk selhal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PrintDocument(result);
        }

        void PrintDocument(string source)
        {
            if (printForm != null)
                printForm.Message = infrastructure.LanguageManager.GetString(1771);

            // A cancel on the progress form stops here, after rendering but before the registry is
            // touched.
            if (printForm.Cancelled)
            {
                printForm.Dispose();
                return;
            }
            
            // The hidden browser is parented to the main form, which is fetched from the core
            // module.
            Form mainForm = (Form)infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("core", "GetMainForm", new object[0]);

            using (WebBrowser wb = new WebBrowser())
            {
                wb.Parent = mainForm;
                wb.DocumentText = source;
                // Document loading is driven by the UI message loop, so messages are pumped with
                // DoEvents while ReadyState is polled every 50 ms; without DoEvents, ReadyState
                // would not advance on this thread.
                while (wb.ReadyState != WebBrowserReadyState.Complete)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }                
                // Saving first keeps the user's original header and footer for the later rollback.
                SaveIERegistryValuesToMemory();
                PutNewIERegistryValues(currentHeader, currentFooter);                
                if (printForm != null)
                    printForm.Dispose();

                // The worker starts only after ShowPrintPreviewDialog, so the dialog window can
                // exist when polling begins. If no such window is found, the loop ends at once and
                // the values are restored immediately.
                ieCloseHandler = new Quaretix.Utils.AVBackgroundWorker();
                ieCloseHandler.DoWork +=new DoWorkEventHandler(ieCloseHandler_DoWork);
                ieCloseHandler.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(ieCloseHandler_RunWorkerCompleted);
                wb.ShowPrintPreviewDialog();
                ieCloseHandler.RunWorkerAsync();
            }
        }

        void PrintFile(string FileName)
        {
            if (printForm != null)
                printForm.Message = infrastructure.LanguageManager.GetString(1771);

            if (printForm.Cancelled)
            {
                printForm.Dispose();
                return;
            }

            Form mainForm = (Form)infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("core", "GetMainForm", new object[0]);

            using (WebBrowser wb = new WebBrowser())
            {
                wb.Parent = mainForm;
                wb.Navigate(FileName);
                DateTime StartTime = DateTime.Now;
                // Unlike PrintDocument, loading here is given just over one second; after that an
                // error is shown and nothing is written to the registry.
                while (wb.ReadyState != WebBrowserReadyState.Complete)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                    if ((DateTime.Now - StartTime).TotalSeconds > 1)
                    {
                        MessageBox.Show("Soubor se nepodařilo načíst.", "Tisk selhal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                SaveIERegistryValuesToMemory();
                PutNewIERegistryValues(currentHeader, currentFooter);
                if (printForm != null)
                    printForm.Dispose();

                ieCloseHandler = new Quaretix.Utils.AVBackgroundWorker();
                ieCloseHandler.DoWork +=new DoWorkEventHandler(ieCloseHandler_DoWork);
                ieCloseHandler.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(ieCloseHandler_RunWorkerCompleted);
                wb.ShowPrintPreviewDialog();
                ieCloseHandler.RunWorkerAsync();
            }
        }

        void ieCloseHandler_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is set to true only after no dialog window of that class remains, so
            // restoring follows the close.
            if ((bool)e.Result)
                RollbackIERegistryValues();
        }

        void ieCloseHandler_DoWork(object sender, DoWorkEventArgs e)
        {
            // Polls every 100 ms, off the UI thread, while any top-level window of the IE print
            // dialog class is open.
            while (FindWindow("Internet Explorer_TridentDlgFrame", null)>0)
            {
                System.Threading.Thread.Sleep(100);
            }
            e.Result = true;
        }

        

        void printForm_OnCancelled(object sender, EventArgs e)
        {            
            if (bw != null && bw.Parameters!=null && bw.Parameters.Count > 3)
                ((PrintingCore)bw.Parameters[3]).Cancelled = true;
        }

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressHolder progress = (ProgressHolder)e.UserState;

            // Message is a format string with a {0} slot for the percentage, which is computed
            // with integer division: item 3 of 12 gives 100*3/12 = 25, shown as "25%".
            printForm.Message = String.Format(progress.Message, Convert.ToString(100*progress.Progress/progress.MaxProgress)+"%");
            printForm.Progress = progress.Progress;
            printForm.MaxProgress = progress.MaxProgress;
            printForm.Refresh();
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            PrintingCore printingCore = new PrintingCore();
            

            printingCore.UserTemplatesDir = USER_TEMPLATES_DIR;
            printingCore.TemplateFileNameExtension = TEMPLATE_FILENAME_EXTENSION;
            
            BasicCollection templateCollection = (BasicCollection)bw.Parameters[0];
            templateCollection.Tag = "@base";
            printingCore.Collections.Add(templateCollection);            
            string templFile = (string)bw.Parameters[1];            
            bw.Parameters.Add(printingCore);


            // Templates load from Languages/templates/<language code>, or from its UserTemplates
            // subfolder when a user copy exists. For template "invoice" and code "en", the file
            // checked is Languages/templates/en/UserTemplates/invoice.dat.
            printingCore.TemplatesDir = Path.Combine(Path.Combine(infrastructure.DesignerPaths.Languages, PrintingHelper.TEMPLATES_DIR), infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            string localTempl = Path.Combine(infrastructure.DesignerPaths.Languages, PrintingHelper.TEMPLATES_DIR, infrastructure.LanguageManager.SelectedLanguage.LanguageCode, PrintingHelper.USER_TEMPLATES_DIR, templFile + PrintingHelper.TEMPLATE_FILENAME_EXTENSION);

            if(File.Exists(localTempl))
            {
                printingCore.TemplatesDir = Path.Combine(Path.Combine(infrastructure.DesignerPaths.Languages, PrintingHelper.TEMPLATES_DIR), infrastructure.LanguageManager.SelectedLanguage.LanguageCode, PrintingHelper.USER_TEMPLATES_DIR);
            }
            // Set before the progress handler is attached, so printingCore_CollectionProgress can
            // reach the worker through the form's Tag.
            printForm.Tag = bw;            
            StringBuilder printFragment = new StringBuilder();
            // With settings {copies: 2} and template "invoice", the fragment becomes <setvalue
            // _name="copies" _value="2" /><include _template="invoice" />. Hashtable enumeration
            // order decides the order of the setvalue tags.
            if (settingsTable != null)
            {
                foreach (object o in settingsTable.Keys)
                    printFragment.Append(string.Format("<setvalue _name=\"{0}\" _value=\"{1}\" />", o, settingsTable[o]));
            }
            
            printFragment.Append(string.Format("<include _template=\"{0}\" />",templFile));
                        
            printingCore.CollectionProgress += new PrintingCore.OnCollectionProgress(printingCore_CollectionProgress);
            result = printingCore.Parse(printFragment.ToString());                                                                            
            // The rendered HTML is also written to PrintHelper.txt in the local application data
            // folder, replacing any earlier copy.
            using(StreamWriter sw = new StreamWriter(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"PrintHelper.txt"), false))
                sw.WriteLine(result);
        }

        /// <summary>
        /// Raised during Parse on the worker thread; it wraps the counts in a ProgressHolder and
        /// passes it through ReportProgress to bw_ProgressChanged, which derives the percentage
        /// itself.
        /// </summary>
        void printingCore_CollectionProgress(object sender, string reportText, int actualItem, int totalItems)
        {
            ProgressHolder progress = new ProgressHolder();
            progress.Message = reportText;
            progress.MaxProgress = totalItems;
            progress.Progress = actualItem;
            ((Quaretix.Utils.AVBackgroundWorker)printForm.Tag).ReportProgress(0, progress);
        }

        
        void SaveIERegistryValuesToMemory()
        {
            // Opened for writing but only read. A missing key yields empty strings, so the
            // rollback later writes empty values.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(IE_PAGE_SETUP_KEY, true);
            try
            {
                if (rk != null)
                {
                    ieHeader = rk.GetValue("header", string.Empty).ToString();
                    ieFooter = rk.GetValue("footer", string.Empty).ToString();
                }
                else
                {
                    ieHeader = string.Empty;
                    ieFooter = string.Empty;
                }
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
        }
        
        void PutNewIERegistryValues(string header, string footer)
        {
            // CreateSubKey opens the key, or creates it when absent. A null argument leaves that
            // value as it is.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(IE_PAGE_SETUP_KEY);
            try
            {
                if (header != null)
                    rk.SetValue("header", (string)header);
                if (footer != null)
                    rk.SetValue("footer", (string)footer);
            }
            finally
            {
                rk.Close();
            }
        }

        void RollbackIERegistryValues()
        {
            // Writes the saved values back unconditionally, including empty strings when the key
            // or values were missing at save time.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(IE_PAGE_SETUP_KEY);
            try
            {
                rk.SetValue("header", (string)ieHeader);
                rk.SetValue("footer", (string)ieFooter);
            }
            finally
            {
                rk.Close();
            }    
        }                
    }

    /// <summary>
    /// Carries one progress report from the worker to the UI handler; Message is a format string
    /// that expects the percentage as {0}.
    /// </summary>
    internal class ProgressHolder
    {
        public string Message;
        public int Progress;
        public int MaxProgress;
    }

}
