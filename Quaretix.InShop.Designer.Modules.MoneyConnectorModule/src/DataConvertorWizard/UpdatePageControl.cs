/*
 * Runs a data exchange through an embedded ExchangeClientControl as soon as the wizard shows the
 * page. While the exchange runs, the page locks the wizard. Shown disables back and next, and the
 * exchangeActive and _canClose flags make WizardClosing cancel the exchange and refuse to close.
 * Shown fills a PreExchange, initializes the client with it and starts the exchange
 * asynchronously. The completion handler clears both flags and then either advances the wizard on
 * OK or replaces the client with resultControl showing the outcome. Any exception during setup is
 * logged and shown in resultControl instead.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.DataConvertorWizard;
using Quaretix.InShop.Designer.Languages;

using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Exchange;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
    [Localisation(ControlName = "UpdatePageControl", TableName = "ESTextTable")]
    public partial class UpdatePageControl : UserControl, IWizardPage
    {
        /// <summary>
        /// Created anew on every Shown call and read later by WizardClosing and the completion
        /// handler.
        /// </summary>
        private ExchangeClientControl clientControl;
        /// <summary>
        /// True only from just before RunActionAsync until completion or a setup exception.
        /// WizardClosing checks it.
        /// </summary>
        private bool exchangeActive = false;
        /// <summary>
        /// One instance is reused to display either a setup exception or a non-OK exchange result
        /// in the holder panel.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);
        private WizardModule.DefaultWizard _wizard;
        private bool _canClose = true;

        public UpdatePageControl()
        {
            InitializeComponent();
        }

        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        #region IWizardPage Members

        public static string Key { get { return "UpdatePageControl"; } }
        public string PageKey
        {
            get { return Key; }
        }
        public string PageCaption
        {
            get { return "Stažení aktulizovaných dat na serveru"; }
        }
        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NavigatorCaption"); }
        }
        public string MainNextPageKey
        {
            get { return ConfirmPageControl.Key; }
        }
        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }
        public WizardModule.DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }
        public bool CanClose
        {
            get { return _canClose; }
        }
        public WizardModule.ValidationResult ValidAndSave()
        {
            return Validate();
        }
        public WizardModule.ValidationResult Validate()
        {
            return new WizardModule.ValidationResult();
        }

        /// <summary>
        /// The next step is never re-enabled here. The only forward move is Wizard.MoveToNextStep
        /// in the completion handler when the result is OK.
        /// </summary>
        public void Shown()
        {
            Wizard.DisableMoveToBackStep();
            Wizard.DisableMoveToNextStep();

            // Cleared before the try block so a close during setup is refused; the catch block
            // sets it back.
            _canClose = false;
            try
            {
                clientControl = new ExchangeClientControl();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);

                PreExchange pe = new PreExchange();
                pe.ExchangeMethod = EnumExchangeMethod.Addon;
                // Raises SyncAgend by 1 here and by 2 on the next line, 3 in all.
                ++pe.SyncAgend; //alow catalogues
                pe.SyncAgend += 2; //alow orders

                pe.ExchangeMode = 0;
                // The folder is resolved relative to the executable. An executable in bin gives
                // bin/../ExchangeClient.
                pe.ExchangeDir = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), Path.Combine("..", "ExchangeClient"));
                pe.PrepareExchange();

                // The config file is read from DesignerPaths.Config under Config/config.xml. The
                // last argument is a caller tag, and DeInitCore in the completion handler passes a
                // matching one.
                clientControl.InitCore(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession, InstanceInfo.Infrastructure.WarehouseIndex.ToString(), "MoneyConnectorModule.DataConvertorWizard.UpdatePageControl");

                clientControl.ImportXmlSchema = pe.ImportTemplate;
                clientControl.ExportXmlSchema = pe.ExportTemplate;
                clientControl.ExchangeMethod = pe.ExchangeMethod;
                clientControl.ExchangeMode = pe.ExchangeMode;
                clientControl.ExchangeType = pe.ExchangeType;
                clientControl.ExchangeTypeNum = pe.ExchangeTypeNum;
                clientControl.WithFiles = pe.WithFiles;

                clientControl.VisibleCancelButton = false;
                clientControl.DisabledConfirmCancel = true;
                clientControl.Dock = DockStyle.Fill;

                clientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, @"ExchangeProtocol.xml");
                // Subscribed before RunActionAsync starts, so the client's completion callback
                // reaches this page.
                clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedAction);

                exchangeActive = true;
                clientControl.RunActionAsync();
            }
            catch (Exception ex)
            {
                // Reached when any step of setup or start throws. Back and next stay disabled, but
                // the flags are reset so the wizard can be closed.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);

                exchangeActive = false;
                _canClose = true;

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;
                resultControl.ShowException(ex);
            }
        }
        /// <summary>
        /// While the exchange runs, this triggers the client's cancel and blocks this close. Once
        /// completion clears exchangeActive, a later close goes through.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            if (exchangeActive)
            {
                clientControl.btnCancel_Click(EventArgs.Empty);
                e.Cancel = true;		//bloking wizard window from closing
            }
        }
        #endregion

        /// <summary>
        /// Clears both flags before anything else, so a close after completion is not blocked. The
        /// holder panel is emptied in both outcomes, and on OK the wizard moves on to
        /// ConfirmPageControl.
        /// </summary>
        private void clientControl_OnCompletedAction(ResultData args)
        {
            exchangeActive = false;
            _canClose = true;

            this.clientControl.DeInitCore("MoneyConnectorModule.DataConvertorWizard.UpdatePageControl.OnCompletedAction");
            this.clientControl.ClearProgress();  //to remove import.xml from working dir

            pControlHolder.Controls.Clear();
            if (!(args.Result == EnumFinishState.OK))		//pokud vse probehne pokracuje se pozadovanou cestou
            {
                pControlHolder.Controls.Add(resultControl);
                resultControl.ProtocolPath = this.clientControl.ProtocolPath;
                // The numeric value of the finish state is passed along with the error and the
                // "CONVERT" tag.
                resultControl.UpdateGuiData((int)args.Result, args.Error, "CONVERT");
                resultControl.Dock = DockStyle.Fill;
            }
            else
                Wizard.MoveToNextStep();
        }
    }
}
