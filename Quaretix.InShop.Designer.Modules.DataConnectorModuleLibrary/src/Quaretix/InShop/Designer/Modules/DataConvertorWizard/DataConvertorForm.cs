using System;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.DataConvertorWizard
{
    /// <summary>
    /// Pruvodce prevodem dat konektoru ze stareho propojeni: prevod vazeb (ConvertPageControl) a zaver
    /// (ConfirmPageControl), kde si uzivatel muze vybrat, ktery pruvodce vymenou se ma potom otevrit (OpenWizard).
    /// Modul muze pred prevod a za nej pridat sve stranky (AddPages).
    /// </summary>
    public class DataConvertorForm : DefaultWizard
    {
        private readonly DataConnectorConvertor convertor;
        private readonly ConvertPageControl convertPage;
        private readonly ConfirmPageControl confirmPage;

        public DataConvertorForm(DataConnectorConvertor convertor)
        {
            this.convertor = convertor;
            convertPage = new ConvertPageControl(convertor);
            confirmPage = new ConfirmPageControl(convertor.Manager.Infrastructure);
        }

        public DataConnectorConvertor Convertor
        {
            get { return convertor; }
        }

        protected ConvertPageControl ConvertPage
        {
            get { return convertPage; }
        }

        /// <summary>
        /// Pruvodce vymenou, ktery se ma po prevodu otevrit (null: zadny).
        /// </summary>
        public WizardMode? OpenWizard
        {
            get { return confirmPage.OpenWizard; }
        }

        protected virtual void AddPages()
        {
            AddWizardPage(convertPage);
            AddWizardPage(confirmPage);
        }

        protected override void OnLoad(EventArgs e)
        {
            AddPages();
            StartWizard();
            base.OnLoad(e);
        }
    }
}
