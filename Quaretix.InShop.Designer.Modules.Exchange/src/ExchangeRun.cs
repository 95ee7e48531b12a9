using System;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// One exchange with the shop server in the exchange window (ExchangeForm, the engine's ExchangeClientControl signed
    /// in with the Designer's session): the caller sets the method and configurations on Control and starts it; the
    /// window shows the progress (unless ShowProgress is off), goes away when the exchange ends, the result is told to
    /// the user with ShowResult and handed to Done as a TransferEventArgs (Phase, status by StatusOf, error).
    /// </summary>
    internal class ExchangeRun
    {
        private readonly ExchangeForm form;
        private ResultData result;

        public ExchangeRun(string phase, EnumExchangeMethod method)
        {
            Phase = phase;
            ShowProgress = true;
            StatusOf = FinishedStatus;
            form = new ExchangeForm(InstanceInfo.Infrastructure);
            form.ExchangeClientControl.ExchangeMethod = method;
            form.ExchangeClientControl.ProtocolPath = ProtocolFile;
            form.ExchangeClientControl.OnCompletedAction += Completed;
        }

        /// <summary>
        /// The folder of the exchange's configurations (ExchangeClient of the application root).
        /// </summary>
        public static string ConfigDir
        {
            get { return Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient"); }
        }

        /// <summary>
        /// The protocol of the last exchange (in the user's local folder).
        /// </summary>
        public static string ProtocolFile
        {
            get { return Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml"); }
        }

        public static string ConfigFile(string fileName)
        {
            return Path.Combine(ConfigDir, fileName);
        }

        public ExchangeClientControl Control
        {
            get { return form.ExchangeClientControl; }
        }

        public string Phase { get; private set; }

        public bool ShowProgress { get; set; }

        public bool ShowResult { get; set; }

        public EventHandler<TransferEventArgs> Done { get; set; }

        /// <summary>
        /// The caller's status of the exchange's result (callers name the same results differently).
        /// </summary>
        public Func<EnumFinishState, TransferStatus> StatusOf { get; set; }

        /// <summary>
        /// The result, once the exchange has ended (null before).
        /// </summary>
        public ResultData Result
        {
            get { return result; }
        }

        public static TransferStatus FinishedStatus(EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.OK: return TransferStatus.Finished;
                case EnumFinishState.MULTIPLE_ERROR: return TransferStatus.FinishedWithErrors;
                case EnumFinishState.StoppedByUser: return TransferStatus.Cancelled;
                default: return TransferStatus.Failed;
            }
        }

        /// <summary>
        /// Another exchange of the shop runs (this program, another one on this computer, or another computer as the
        /// shop server says): ERemoteExchangeRunning or ELocalExchangeRunning, the window is given up.
        /// </summary>
        public void CheckNotRunning()
        {
            bool isRemote;
            System.Collections.Generic.List<string> who;
            if (Control.Exchanger.ExchangeAlreadyRuning(out isRemote, out who, null))
            {
                Close();
                string message = getText("Running", "Právě probíhá jiná datová výměna obchodu.");
                if (isRemote)
                    throw new ERemoteExchangeRunning(message + " (" + string.Join(", ", who.ToArray()) + ")");
                throw new ELocalExchangeRunning(message);
            }
        }

        /// <summary>
        /// Starts the exchange (the window shown beside the Designer); another exchange running refuses it with
        /// ERemoteExchangeRunning or ELocalExchangeRunning.
        /// </summary>
        public void Start()
        {
            if (ShowProgress)
                form.Show();
            try
            {
                Control.RunActionAsync();
            }
            catch (UserMessageException)
            {
                Close();
                throw;
            }
            // refused by the user after the question about another computer's exchange
            if (result == null && !Control.ActionRunning)
                Report(new ResultData() { Result = EnumFinishState.StoppedByUser });
        }

        /// <summary>
        /// Runs the exchange in the window shown modally; returns when it has ended.
        /// </summary>
        public ResultData RunModal()
        {
            form.Shown += (sender, e) =>
            {
                try
                {
                    Control.RunActionAsync();
                }
                catch (UserMessageException error)
                {
                    Report(new ResultData() { Result = EnumFinishState.ERROR, Error = error });
                }
                if (result == null && !Control.ActionRunning)
                    Report(new ResultData() { Result = EnumFinishState.StoppedByUser });
            };
            form.ShowDialog();
            form.Dispose();
            return result;
        }

        private void Completed(ResultData data)
        {
            Report(data);
        }

        private void Report(ResultData data)
        {
            if (result != null)
                return;
            result = data;
            form.finishState = data.Result;
            Close();
            // a refused licence has been told by the exchange itself
            if (ShowResult && data.Result != EnumFinishState.LICENCE_BROKEN)
                ShowResultMessage(data);
            if (Done != null)
                Done(this, new TransferEventArgs() { Status = StatusOf(data.Result), Phase = Phase, Error = data.Error, MissingUIDs = data.MissingUIDs });
        }

        private void Close()
        {
            try
            {
                Control.DeInitCore("Exchange.ExchangeRun");
                if (form.Modal)
                    form.DialogResult = DialogResult.OK;
                else
                    form.Close();
            }
            catch
            { }
            finally
            {
                if (!form.Modal)
                    form.Dispose();
            }
        }

        private void ShowResultMessage(ResultData data)
        {
            string caption = getText("ResultCaption", "Datová výměna");
            switch (data.Result)
            {
                case EnumFinishState.OK:
                    StandardHTMLDialog.Show(caption, getText("Succeeded", "Datová výměna proběhla úspěšně."), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case EnumFinishState.MULTIPLE_ERROR:
                    StandardHTMLDialog.Show(caption, string.Format(getText("FinishedWithErrors", "Datová výměna skončila, některé záznamy se nepřenesly. Podrobnosti jsou v protokolu {0}."), Control.ProtocolPath), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case EnumFinishState.StoppedByUser:
                    StandardHTMLDialog.Show(caption, getText("Cancelled", "Datová výměna byla přerušena."), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default:
                    StandardHTMLDialog.Show(caption, getText("Failed", "Datová výměna skončila chybou.") + (data.Error == null ? string.Empty : "<BR>" + data.Error.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        internal static string getText(string key, string defaultText)
        {
            string text = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchange." + key);
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }
    }
}
