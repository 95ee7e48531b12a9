/*
 * Runs an export from an external designer application and reports its state through a status
 * label hosted in the parent control. Initialize_Invoked takes the designer path and shop key from
 * the settings. Perform creates the Designer object, initializes and finishes it on the UI thread,
 * calls its start step from the worker thread, and renames the exported order files on success.
 * Cancellation is forwarded to the Designer once it exists.
 */
using System;

using System.Windows.Forms;
using System.IO;

using Quaretix.Win32API;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ResourceManager;
using Quaretix.InShop.DataTransfer.Product;
using Quaretix.InShop.CommonDataTypes;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Proveděcí objekt pro export dat z inShop3 Designeru.
    /// </summary>
    class Executor_DesignerExport : Executor_Base
    {
        #region Fields
        /// <summary>
        /// Cesta k inShop3 designeru.
        /// </summary>
        protected string _DesignerPath;

        /// <summary>
        /// Klíč obchodu používaný k synchronizaci.
        /// </summary>
        protected string _ShopKey;

        /// <summary>
        /// Sdělení o stavu operace.
        /// </summary>
        protected Label _lblStatus;
        #endregion
        /// <summary>
        /// Instance prováděcího objektu.
        /// </summary>
        /// <param name="FileNames"></param>
        /// <param name="Settings"></param>
        /// <param name="Params"></param>
        public Executor_DesignerExport(ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params) : base(FileNames, Settings, Params)
        {
        }

        /// <summary>
        /// Instance ovládacího prvku se vytvoří ve vlákně UI.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected override void Create_Invoked(object Sender, EventArgs Args)
        {
            base.Create_Invoked(Sender, Args);
            // The label is created on the UI thread and becomes _Control, so the base activation
            // docks it and Perform can invoke through it.
            _lblStatus = new Label();
            _lblStatus.Text = "";
            _Control = _lblStatus;
        }


        /// <summary>
        /// Nastaví příznak na požadavek zrušení a aktivně se pokusí zrušit potřebné operace.
        /// </summary>
        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();
            // A cancel request is handled immediately instead of waiting for a polling loop, since
            // Perform does not poll.
            HandleCancelRequest();
        }


        protected override void HandleCancelRequest()
        {
            // Designer exists only once Perform has created it; before that nothing is cancelled
            // here, and Perform returns CANCELED on entry when Cancelling is already set.
            if (_Control != null && Designer!=null)
            {
                _Control.Invoke(new MethodInvoker(() =>
                {
                    Designer.Cancel();
                }
                ));
                base.HandleCancelRequest();
            }
        }

        /// <summary>
        /// Inicializace prováděcího objektu bez generování.
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Args"></param>
        protected override void Initialize_Invoked(object Sender, InitParams_EventArgs Args)
        {
            // Initialization always succeeds; the path and key are also written to the shared init
            // params.
            _InitializeResult = true;
            _DesignerPath = _Settings.SelectedDesignerPath;
            _ShopKey = _Settings.SelectedShopKey;
            Args.InitParams.DesignerPath = _Settings.SelectedDesignerPath;
            Args.InitParams.ShopKey = _Settings.SelectedShopKey;
        }


        private InShop3Designer Designer;
        /// <summary>
        /// Metoda provádí operace nad daty v jiném threadu než hlavním 
        /// </summary>
        protected override EntityProcessingResult Perform()
        {
            // A cancel requested before the Designer exists ends the step here as CANCELED.
            if (Cancelling)
                return EntityProcessingResult.CANCELED;
            EntityProcessingResult Result;
            try
            {
                Designer = new InShop3Designer(_DesignerPath);
                _Control.Invoke(new MethodInvoker(() =>
                {
                    _lblStatus.Text = "Čekám na dokončení exportu dat z inShop3 Designeru...";
                    // Init receives the status label as its control and runs on the UI thread.
                    Designer.RunAsExportToInShop4_Init(_Control);
                }
                ));

                // The start step runs on the worker thread, and its result selects the outcome:
                // SUCCESS also renames files, CANCELLED maps to CANCELED, and any other value maps
                // to ERROR.
                switch (Designer.RunAsExportToInShop4_Start(_ShopKey))
                {
                    case InShop3Designer.RunResultEnum.SUCCESS:
                        // Přejmenování exportovaných souborů objednávek na orders.txt, orderitems.txt a ordercomponents.txt
                        #region Přejmenování souborů
                        string path = Path.Combine(_DesignerPath, "Data\\Out");
                        // Existing orders.txt, orderitems.txt and ordercomponents.txt are deleted
                        // first because File.Move throws when the destination exists; missing
                        // source files are skipped.
                        if (File.Exists(Path.Combine(path, "orders.txt"))) File.Delete(Path.Combine(path, "orders.txt"));
                        if (File.Exists(Path.Combine(path, "orderitems.txt"))) File.Delete(Path.Combine(path, "orderitems.txt"));
                        if (File.Exists(Path.Combine(path, "ordercomponents.txt"))) File.Delete(Path.Combine(path, "ordercomponents.txt"));

                        if (File.Exists(Path.Combine(path, "zi-obj.txt"))) File.Move(Path.Combine(path, "zi-obj.txt"), Path.Combine(path, "orders.txt"));
                        if (File.Exists(Path.Combine(path, "zi-zbo.txt"))) File.Move(Path.Combine(path, "zi-zbo.txt"), Path.Combine(path, "orderitems.txt"));
                        if (File.Exists(Path.Combine(path, "zi-ses.txt"))) File.Move(Path.Combine(path, "zi-ses.txt"), Path.Combine(path, "ordercomponents.txt"));
                        #endregion
                        Result = EntityProcessingResult.SUCCESS;
                        break;
                    case InShop3Designer.RunResultEnum.CANCELLED:
                        Result = EntityProcessingResult.CANCELED;
                        break;
                    default:
                        Result = EntityProcessingResult.ERROR;
                        break;
                }

                _Control.Invoke(new MethodInvoker(() =>
                {
                    // Finish is called on the UI thread whatever the outcome; on success the
                    // parent form is also brought to the foreground and pending messages are
                    // processed.
                    Designer.RunAsExportToInShop4_Finish();
                    if (Result == EntityProcessingResult.SUCCESS)
                    {
                        _lblStatus.Text = "Export dat z inShop3 Designeru byl dokončen.";
                        IntPtr handle = _Control.FindForm().Handle;
                        Win32API.SetForegroundWindow(handle);
                        Application.DoEvents();
                    }
                    else
                        _lblStatus.Text = "Export dat z inShop3 Designeru se nezdařil.";
                }
                ));
            }
            catch (Exception e)
            {
                // Any exception is shown in a message box and then rethrown to the caller.
                System.Windows.Forms.MessageBox.Show("Při exportu dat z inShop3 Designeru došlo k výjimce " + e.Message + " v " + e.Source, "DataExchnage", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                throw e;
            }
            return Result;
        }


        /// <summary>
        /// Metoda se provádí po proběhlém Run, tak aby dovolovala získávat výsledky.
        /// </summary>
        protected override void EvaluateResults()
        {
        }
    }
}
