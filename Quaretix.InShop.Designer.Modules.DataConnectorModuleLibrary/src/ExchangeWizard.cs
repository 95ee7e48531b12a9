using System;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Pruvodce vymenou modulu konektoru: pro import nebo export nabidne stranky modulu (volby vymeny, ViewRunning),
    /// ktere odvozena trida modulu prida v AddPages; stranky v nem najdou spravce konektoru a prava uzivatele a hlasi,
    /// ze vymena zmenila data obchodu (DataWereChanged).
    /// </summary>
    public abstract class ExchangeWizard<TManager> : DefaultWizard where TManager : DataConnectorManager
    {
        private readonly WizardMode mode;
        private readonly TManager connectorManager;
        private readonly UserRights userRights;

        protected ExchangeWizard(WizardMode mode, TManager connectorManager, UserRights userRights)
        {
            this.mode = mode;
            this.connectorManager = connectorManager;
            this.userRights = userRights;
        }

        public WizardMode Mode
        {
            get { return mode; }
        }

        public TManager ConnectorManager
        {
            get { return connectorManager; }
        }

        public UserRights UserRights
        {
            get { return userRights; }
        }

        public bool DataWereChanged { get; set; }

        /// <summary>
        /// Stranky pruvodce pro jeho rezim (AddWizardPage).
        /// </summary>
        protected abstract void AddPages();

        protected override void OnLoad(EventArgs e)
        {
            AddPages();
            StartWizard();
            base.OnLoad(e);
        }
    }
}
