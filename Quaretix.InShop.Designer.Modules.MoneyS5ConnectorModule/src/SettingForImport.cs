/*
 * Lets the user choose which data sets to import (customers, orders, products), whether each takes
 * only changes or everything, the product mode, image import and sending to the server afterwards.
 * The connector's DataConnectorSettings object is the shared state. Shown copies its flags into
 * the controls, and every CheckedChanged handler writes its control's state straight back into it,
 * so the settings are live while the page is open. Shown then clears and locks the sections the
 * user's rights forbid. Validate demands at least one import section, ValidAndSave persists the
 * settings only when that passes, and Next leads to the ViewRunning page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule {
  [Quaretix.InShop.Designer.Languages.Localisation(ControlName = "MoneyS5SettingForImport", TableName = "ESTextTable" )]
  public partial class SettingForImport : UserControl, IWizardPageExtend {
    /// <summary>
    /// The controls must exist before LocalizeControl runs, so InitializeComponent comes first.
    /// </summary>
    public SettingForImport() {
      InitializeComponent();
      InstanceInfo.Infrastructure.LanguageManager.LocalizeControl( this );
    }
    /// <summary>
    /// Null until the wizard assigns it through Wizard; ExchangeWizard and every handler
    /// dereference it, so they throw if used before then.
    /// </summary>
    private DefaultWizard _wizard = null;
    #region IWizardPageExtend Members

    /// <summary>
    /// Casts the wizard, so a wizard that is not an ExchangeWizard raises InvalidCastException on
    /// first use.
    /// </summary>
    public ExchangeWizard ExchangeWizard {
      get { return (ExchangeWizard)Wizard; }
    }

    public string HelpKeyword {
      get { return string.Empty; }
    }

    #endregion

    #region IWizardPage Members

    public static string Key {
      get { return "SettingForImport"; }
    }

    public string PageKey {
      get { return Key; }
    }

    public string PageCaption {
      get { return InstanceInfo.Infrastructure.LanguageManager.GetString( this, "PageCaption" ); }
    }

    public string NavigatorCaption {
      get { return InstanceInfo.Infrastructure.LanguageManager.GetString( this, "NavigatorCaption" ); }
    }

    /// <summary>
    /// Both Next targets lead to ViewRunning, and Shown relabels the Next button with the
    /// StartProcedure text.
    /// </summary>
    public string MainNextPageKey {
      get { return ViewRunning.Key; }
    }

    public string NextPageKey {
      get { return MainNextPageKey; }
    }

    public DefaultWizard Wizard {
      set { _wizard = value; }
      get { return _wizard; }
    }

    /// <summary>
    /// Fails only when all three import checkboxes are unchecked; the mode radios and the extra
    /// options are not checked here.
    /// </summary>
    public ValidationResult Validate() {
      ValidationResult result = new ValidationResult(); //vystup
      if (!cbImportAccounts.Checked && !cbImportOrders.Checked && !cbImportProducts.Checked) {
        result.setError( InstanceInfo.Infrastructure.LanguageManager.GetString( this, "NothingToImport" ) );
      }
      return result;
    }

    public ValidationResult ValidAndSave() {
      ValidationResult result = Validate(); //validace
      // Saves the whole settings object, which already holds every change because the handlers
      // write through on each click.
      if (result.Result) ((System.Configuration.SettingsBase)this.ExchangeWizard.ConnectorManager.Settings).Save(); //ulozit nastaveni prg, DB
      return result;
    }

    /// <summary>
    /// Setting a control's Checked fires its CheckedChanged handler whenever the value actually
    /// changes. Loading therefore writes the same values back into the settings, and when products
    /// go from unchecked to checked it can show the mapping warning from
    /// cbImportProducts_CheckedChanged.
    /// </summary>
    public void Shown() {
      cbImportAccounts.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportAccounts;
      grbImportAccounts.Enabled = cbImportAccounts.Checked;
      // Checking a radio button unchecks its siblings in the same group box, so when both flags
      // are true the later assignment wins.
      rbImportAccountsChanges.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportAccountsChanges;
      rbImportAccountAll.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportAccountsAll;

      cbImportOrders.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportOrders;
      grbImportOrders.Enabled = cbImportOrders.Checked;
      rbImportOrdersChanges.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportOrdersChanges;
      rbImportOrdersAll.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportOrdersAll;

      cbImportProducts.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProducts;
      grbImportProducts.Enabled = cbImportProducts.Checked;
      rbImportProductsChanges.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProductsChanges;
      rbImportProductsAll.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProductsAll;
      rbImportProductsMirror.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProductsMirror;
      // When its value changes, checking rbImportStore fires its handler, which disables and
      // clears cbImportImages. Through that checkbox's handler, it also sets ImportImages to false
      // before the next line reads it.
      rbImportStore.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportStore;
      cbImportImages.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportImages;

      cbAfterImportSendToServer.Checked = ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).AfterImportSendToServer;

      Wizard.SetBtnNextText( InstanceInfo.Infrastructure.LanguageManager.GetString( this, "StartProcedure" ) );

      // Rights are applied after loading so they override saved flags; setting Checked to false
      // fires the handler, which also writes false into the settings.
      if (!ExchangeWizard.UserRights.CanRunCatalog) {
        cbImportProducts.Checked = false;
        cbImportProducts.Enabled = false;
        grbImportProducts.Enabled = false;
      }
      if (!ExchangeWizard.UserRights.CanRunOrders) {
        cbImportOrders.Checked = false;
        cbImportOrders.Enabled = false;
        grbImportOrders.Enabled = false;
      }
      if (!ExchangeWizard.UserRights.CanRunCustomers) {
        cbImportAccounts.Checked = false;
        cbImportAccounts.Enabled = false;
        grbImportAccounts.Enabled = false;
      }
    }

    public bool CanClose {
      get { return true; }
    }

    public void WizardClosing(object sender, FormClosingEventArgs e) {
    }

    public bool CallSaveOnNextPage {
      get { return true; }
    }

    public bool NotCallSaveOnCloseWizard { get { return true; } }

    #endregion

    /// <summary>
    /// The group box follows the checkbox, so the mode radios are usable only while that data set
    /// is selected.
    /// </summary>
    private void cbImportAccounts_CheckedChanged( object sender, EventArgs e ) {
      grbImportAccounts.Enabled = cbImportAccounts.Checked;
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportAccounts = cbImportAccounts.Checked;
    }

    private void cbImportOrders_CheckedChanged( object sender, EventArgs e ) {
      grbImportOrders.Enabled = cbImportOrders.Checked;
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportOrders = cbImportOrders.Checked;
    }

    /// <summary>
    /// Besides storing the flag, warns when products are switched on without a price list mapping
    /// (unless the preference says to skip that check) or without a language mapping.
    /// </summary>
    private void cbImportProducts_CheckedChanged( object sender, EventArgs e ) {
      grbImportProducts.Enabled = cbImportProducts.Checked;
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProducts = cbImportProducts.Checked;

      if (cbImportProducts.Checked) {
        String s = String.Empty;

        if (((BaseSetuper)ExchangeWizard.ConnectorManager.Setuper).PricelistMapping.Count == 0 && !ExchangeWizard.ConnectorManager.Setuper.PreferenceWraper.IgnoreCheckPricelistMapping)
          s += InstanceInfo.Infrastructure.LanguageManager.GetString( this, "NotMappingPriceLists" );

        if (((BaseSetuper)ExchangeWizard.ConnectorManager.Setuper).LanguagesMapping.Count == 0) {
          // Puts a blank line between the two messages only when both are present.
          if (!String.IsNullOrEmpty( s )) s += "\n\n";
          s += InstanceInfo.Infrastructure.LanguageManager.GetString( this, "NotMappingLanguages" );
        }

        // An empty text means both mappings exist, so no box is shown; the warning never unchecks
        // products.
        if (!String.IsNullOrEmpty( s )) MessageBox.Show( s, InstanceInfo.Infrastructure.LanguageManager.GetString( this, "NotMappingTitle" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }

    }

    private void cbImportImages_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportImages = cbImportImages.Checked;
    }

    private void rbImportProductsMirror_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProductsMirror = rbImportProductsMirror.Checked;
    }

    private void rbImportProductsAll_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProductsAll = rbImportProductsAll.Checked;
    }

    private void rbImportProductsChanges_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportProductsChanges = rbImportProductsChanges.Checked;
    }

    private void rbImportOrdersAll_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportOrdersAll = rbImportOrdersAll.Checked;
    }

    private void rbImportOrdersChanges_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportOrdersChanges = rbImportOrdersChanges.Checked;
    }

    private void rbImportAccountAll_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportAccountsAll = rbImportAccountAll.Checked;
    }

    private void rbImportAccountsChanges_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportAccountsChanges = rbImportAccountsChanges.Checked;
    }

    private void cbAfterImportSendToServer_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).AfterImportSendToServer = cbAfterImportSendToServer.Checked;
    }

    /// <summary>
    /// Any change of this radio clears the image checkbox, whose handler writes ImportImages as
    /// false. The checkbox stays disabled while stock-only is chosen and is enabled again, still
    /// unchecked, when another product mode is picked.
    /// </summary>
    private void rbImportStore_CheckedChanged( object sender, EventArgs e ) {
      ((DataConnectorSettings)ExchangeWizard.ConnectorManager.Settings).ImportStore = rbImportStore.Checked;
      cbImportImages.Enabled = !rbImportStore.Checked;
      cbImportImages.Checked = false;
    }

  }
}
