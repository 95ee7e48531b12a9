/*
 * Starts the external inshop.exe from a given directory and, in export mode, waits for it to
 * report completion through two registered window messages. RunAsExportToInShop4_Init creates the
 * wait event and a MessageCatcher for both message IDs. RunAsExportToInShop4_Start launches the
 * process and then polls that event once a second until a message arrives, the process exits, or a
 * cancel request is pending. HandleMessageFromDesigner records the outcome and signals the event,
 * and RunAsExportToInShop4_Finish stops the message catching. Cancel only sets a flag under a
 * lock; the polling loop in Start does the actual kill.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.IO;



namespace Quaretix.InShop.DataExchange
    {
    public class InShop3Designer
        {
        
        /// <summary>
        /// The IDs come from RegisterWindowMessage on these strings, so the external process must
        /// use identical strings for its messages to match.
        /// </summary>
        protected const string DesignerExportSuccededMessageName = "Quaretix_Inshop_Designer_Export_For_InShop4_Finished";
        protected const string DesignerExportErrorMessageName = "Quaretix_Inshop_Designer_Export_For_InShop4_Error";

        

        public enum RunResultEnum
            {
            SUCCESS,
            FILE_NOT_FOUND,
            ACCESS_DENIED,
            DESIGNER_EXITED_UNEXPECTEDLY,
            UNKNOWN_ERROR,
            CANCELLED
            }

        
        

        /// <summary>
        /// RegisterWindowMessage returns the same ID for the same string in every process of the
        /// session, which lets both sides agree without sharing constants.
        /// </summary>
        int DesignerExportSuccededMessage = Win32API.RegisterWindowMessage(DesignerExportSuccededMessageName);
        int DesignerExportErrorMessage = Win32API.RegisterWindowMessage(DesignerExportErrorMessageName);
        /// <summary>
        /// Written by HandleMessageFromDesigner before the event is set, and read by Start only
        /// after a successful wait.
        /// </summary>
        RunResultEnum _AsyncResult;
        /// <summary>
        /// Once set it stays set, because a ManualResetEvent does not reset itself and nothing here
        /// resets it.
        /// </summary>
        ManualResetEvent _ExportFinished;
        string _DesignerPath;
        MessageCatcher _DesignerMessageCatcher;
        Process DesignerProcess;
        /// <summary>
        /// Guarded by CancelSyncObj, so the thread calling Cancel and the thread polling in Start
        /// see consistent values.
        /// </summary>
        public bool Cancelling
            {
            get
                {
                lock (CancelSyncObj)
                    {
                    return _Cancelling;
                    }
                }
            set
                {
                lock (CancelSyncObj)
                    {
                    _Cancelling = value;
                    }
                }
            }
        bool _Cancelling;
        object CancelSyncObj = new object();
        /// <summary>
        /// Together with _Cancelling this decides whether a request is still pending;
        /// HandleCancelRequest sets it after the kill.
        /// </summary>
        bool _CancellingHandled;
        /// <summary>
        /// If HasExited or Kill throws, the lock block is skipped and both flags stay as they were,
        /// so the request remains pending.
        /// </summary>
        protected void HandleCancelRequest()
            {
                try
                    {
                    if (!DesignerProcess.HasExited)
                        {
                        DesignerProcess.Kill();
                        }
                    lock (CancelSyncObj)
                        {
                        _Cancelling = false;
                        _CancellingHandled = true;
                        }
                    }
                catch { }
            }
        /// <summary>
        /// Only reads the flags; it is true when cancel was requested and HandleCancelRequest has
        /// not yet completed.
        /// </summary>
        protected bool CancelHandlingRequestWaiting()
            {
            lock (CancelSyncObj)
                {
                if (_Cancelling && (!_CancellingHandled)) return true;
                }
            return false;
            }
        Control _Control;
        /// <summary>
        /// Needs _Control from RunAsExportToInShop4_Init, because its form owns the confirmation
        /// box. It does nothing while a request is already pending, and the request takes effect
        /// only at Start's next poll.
        /// </summary>
        public void Cancel()
            {
            if (!this.Cancelling)
                {
                if (MessageBox.Show(_Control.FindForm(), "Opravdu si přejete ukončit export dat z inShop3 Designeru ?", "DataExchange", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                    lock (this.CancelSyncObj)
                        {
                        this.Cancelling = true;
                        this._CancellingHandled = false;
                        }
                    }
                }
            }

        /// <summary>
        /// The argument is a directory; Run appends "inshop.exe" to it.
        /// </summary>
        public InShop3Designer(string DesignerPath)
            {
            _DesignerPath = DesignerPath;
            }
        public event EventHandler<EventArgs> DesignerStarted;
        /// <summary>
        /// Win32 error 2 (file not found) and 5 (access denied) get their own results. A null
        /// return from Process.Start leaves UNKNOWN_ERROR, and the out parameter is assigned on
        /// every path.
        /// </summary>
        protected RunResultEnum Run(string Arguments, out Process DesignerProcess)
            {
            RunResultEnum RunResult = RunResultEnum.UNKNOWN_ERROR;
            try
                {
                ProcessStartInfo ProcessStartInfo = new ProcessStartInfo();
                ProcessStartInfo.FileName = Path.Combine(_DesignerPath, "inshop.exe");
                ProcessStartInfo.Arguments = Arguments;
                // With the error dialog off, a launch failure surfaces only as the Win32Exception
                // handled below.
                ProcessStartInfo.ErrorDialog = false;
                ProcessStartInfo.UseShellExecute = true;
                DesignerProcess = Process.Start(ProcessStartInfo);
                if (DesignerProcess != null) RunResult = RunResultEnum.SUCCESS;
                }
            catch (Win32Exception ex)
                {
                DesignerProcess = null;
                if (ex.NativeErrorCode == 2) RunResult = RunResultEnum.FILE_NOT_FOUND;
                else if (ex.NativeErrorCode == 5) RunResult = RunResultEnum.ACCESS_DENIED;
                else RunResult = RunResultEnum.UNKNOWN_ERROR;
                }
            catch (System.Exception)
                {
                DesignerProcess = null;
                RunResult = RunResultEnum.UNKNOWN_ERROR;
                }
            return RunResult;
            }
        /// <summary>
        /// If the method returns InShop3Designer.RunResultEnum.SUCCESS, then you are responsible for calling RunAsExportToInShop4_Finish() method.
        /// </summary>
        /// <param name="Control"></param>
        public void RunAsExportToInShop4_Init(Control Control)
            {
            // Must run before Start. A catcher with a null invoker adds its message filter on the
            // calling thread, so call this on the thread whose message loop should receive the
            // messages.
            _Control = Control;
            _ExportFinished = new ManualResetEvent(false);
            _DesignerMessageCatcher = new MessageCatcher(null);
            _DesignerMessageCatcher.MessageCatched += new EventHandler<MessageCatcher.MessageCatched_EventArgs>(HandleMessageFromDesigner);
            _DesignerMessageCatcher.StartCatching(DesignerExportSuccededMessage);
            _DesignerMessageCatcher.StartCatching(DesignerExportErrorMessage);
            }
        public event EventHandler<EventArgs> ExportToInShop4Finished;
        /// <summary>
        /// For example, ShopKey "ABC" gives the arguments "ExportForInShop4=1 ShopKey=ABC". A null
        /// or empty key adds nothing.
        /// </summary>
        public RunResultEnum RunAsExportToInShop4_Start(string ShopKey)
            {
            RunResultEnum Result = RunResultEnum.UNKNOWN_ERROR;
            try
                {
                //Spustim designer
                string Arguments = "ExportForInShop4=1";
                if (!string.IsNullOrEmpty(ShopKey))
                    {
                    // The key is appended unquoted, so whitespace or a quote would split or break
                    // the argument; such keys are rejected before launch.
                    if (ShopKey.IndexOfAny(new char[] { ' ', '\t', '\r', '\n', '"' }) >= 0) return RunResultEnum.UNKNOWN_ERROR;
                    Arguments += " ShopKey=" + ShopKey;
                    }
                 
                // A cancel that is already pending returns before launch. It is not marked
                // handled, so it still counts as pending later.
                if (CancelHandlingRequestWaiting()) return RunResultEnum.CANCELLED;
                RunResultEnum RunResult = RunResultEnum.UNKNOWN_ERROR;
                RunResult = Run(Arguments, out DesignerProcess);
                if (RunResult == RunResultEnum.SUCCESS)
                    {
                      bool Result1 = false;



                    // One-second slices let the loop notice a cancel or the process exiting within
                    // about a second.
                    Result1 = _ExportFinished.WaitOne(1000, false);
                    while ((!Result1) && (!DesignerProcess.HasExited))
                        {
                        if (CancelHandlingRequestWaiting())
                            {
                            HandleCancelRequest();
                            return RunResultEnum.CANCELLED;
                            }
                        Result1 = _ExportFinished.WaitOne(1000, false);
                        }
                    // A signalled event means a message arrived, and only the success message
                    // gives SUCCESS. If the process exits with no message, the result is
                    // DESIGNER_EXITED_UNEXPECTEDLY.
                    if (Result1)
                        {
                        if (_AsyncResult == RunResultEnum.SUCCESS) Result = RunResultEnum.SUCCESS; else Result = RunResultEnum.UNKNOWN_ERROR;
                        }
                    else Result = RunResultEnum.DESIGNER_EXITED_UNEXPECTEDLY;
                    }
                else
                    {
                    Result = RunResult;
                    }
                }
            catch { }
            // Any exception in the steps above leaves Result at UNKNOWN_ERROR.
            return Result;
            }
        /// <summary>
        /// Call only after Init; afterwards the catcher is null.
        /// </summary>
        public void RunAsExportToInShop4_Finish()
            {
            //odhlaseni sledovani zprav
            _DesignerMessageCatcher.StopCatching();
            _DesignerMessageCatcher = null;
            }
       
            
        /// <summary>
        /// Blocks until the process ends, with no cancel check and no message wait. The exit code
        /// is not read, so SUCCESS means only that it started and ended.
        /// </summary>
        public RunResultEnum RunAndWaitForExit(string Arguments)
            {
            RunResultEnum Result = RunResultEnum.UNKNOWN_ERROR;
            try
                {
                Process MyProcess;
                RunResultEnum RunResult = RunResultEnum.UNKNOWN_ERROR;
                RunResult = Run(Arguments, out MyProcess);
                if (RunResult == RunResultEnum.SUCCESS)
                    {
                    MyProcess.WaitForExit();
                    Result = RunResultEnum.SUCCESS;
                    }
                else Result = RunResult;
                }
            catch (System.Exception)
                {
                Result = RunResultEnum.UNKNOWN_ERROR;
                }
            return Result;
            }
        /// <summary>
        /// Any caught message ends the wait, and an ID other than the success one counts as an
        /// error.
        /// </summary>
        protected void HandleMessageFromDesigner(object Sender, MessageCatcher.MessageCatched_EventArgs Args)
            {
            if (Args.CatchedMessage.Msg == DesignerExportSuccededMessage) _AsyncResult = RunResultEnum.SUCCESS;
            else if (Args.CatchedMessage.Msg == DesignerExportErrorMessage) _AsyncResult = RunResultEnum.UNKNOWN_ERROR;
            else _AsyncResult = RunResultEnum.UNKNOWN_ERROR;
            // Signalled after _AsyncResult is written, so the woken thread reads the final
            // outcome.
            _ExportFinished.Set();
            }
        }
    }
