/*
 * Wizard page that runs the conversion as soon as it is displayed. It reports the returned count,
 * or the error message, in a single label that fills the page. The convertor's encrypted key data
 * is opened before Convert and always closed afterwards. Navigation continues to NextKey, which
 * defaults to the confirmation page. Validation always passes, so the wizard can move on even
 * after a failed conversion.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.DataConvertorWizard
{
    /// <summary>
    /// Stranka prevodu: po zobrazeni prevede vazby stareho propojeni do relacni databaze obchodu a ohlasi jejich pocet.
    /// </summary>
    public class ConvertPageControl : UserControl, IWizardPage
    {
        /// <summary>
        /// Supplied by the caller. The page only drives it inside Shown and never disposes it.
        /// </summary>
        private readonly DataConnectorConvertor convertor;
        private readonly Label lblResult = new Label { Dock = DockStyle.Fill };

        public ConvertPageControl(DataConnectorConvertor convertor)
        {
            this.convertor = convertor;
            Controls.Add(lblResult);
            // Defaults to the confirmation page. The setter lets the caller route the wizard to
            // another page; both next-page keys follow it.
            NextKey = ConfirmPageControl.Key;
        }

        public static string Key { get { return "ConvertPageControl"; } }

        /// <summary>
        /// Stranka po prevodu (vychozi zaver pruvodce).
        /// </summary>
        public string NextKey { get; set; }

        public string PageKey { get { return Key; } }

        public string MainNextPageKey { get { return NextKey; } }

        public string NextPageKey { get { return NextKey; } }

        public DefaultWizard Wizard { get; set; }

        public string PageCaption { get { return "Převod dat ze starého propojení"; } }

        public string NavigatorCaption { get { return "Převod dat"; } }

        public bool CanClose { get { return true; } }

        public string HelpKeyword { get { return string.Empty; } }

        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        /// <summary>
        /// Conversion runs on every call to Shown. If the wizard shows the page again, the
        /// conversion runs again.
        /// </summary>
        public void Shown()
        {
            try
            {
                // The key data must be open before Convert. The inner finally is entered only
                // after a successful open, so Close is never called for a failed open.
                convertor.OpenKeyDataEncrypted();
                try
                {
                    lblResult.Text = string.Format("Převedeno vazeb: {0}", convertor.Convert());
                }
                finally
                {
                    convertor.CloseKeyDataEncrypted();
                }
            }
            catch (Exception ex)
            {
                // An exception from opening, converting or closing ends up here. Only its message
                // is shown and it is not rethrown.
                lblResult.Text = ex.Message;
            }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
