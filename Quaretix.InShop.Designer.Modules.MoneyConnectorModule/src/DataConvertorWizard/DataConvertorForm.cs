using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConvertorWizard;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
    /// <summary>
    /// Data conversion wizard of the Money S3 module: its information page (convert or skip), the conversion, the
    /// download of the updated data from the shop server and the closing page.
    /// </summary>
    public class DataConvertorForm : Modules.DataConvertorWizard.DataConvertorForm
    {
        public DataConvertorForm(DataConnectorConvertor convertor)
            : base(convertor)
        {
        }

        protected override void AddPages()
        {
            AddWizardPage(new InfoPageControl());
            ConvertPage.NextKey = UpdatePageControl.Key;
            AddWizardPage(new UpdatePageControl());
            base.AddPages();
        }
    }
}
