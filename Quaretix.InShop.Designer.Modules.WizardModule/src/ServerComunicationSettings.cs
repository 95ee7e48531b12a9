/*
 * A first-run wizard page that edits six server connection values: the FTP address, user and
 * password, the WWW address, and the server user and password. On Load it labels its fields with
 * language texts and fills them from the current warehouse's config section, if that section
 * exists. ValidAndSave writes the fields back to the same section, saves the Designer config file
 * and tells the infrastructure the shop info changed. Both paths build the section name with
 * configSection, so reads and writes use the same keys.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Posledni stranka pruvodce prvnim spustenim: spojeni se serverem obchodu (FTP, WWW adresa, ucet
    /// serveru) v sekci "Shop.Connection.&lt;index skladu&gt;" konfigurace Designeru, kde ji hleda
    /// WizardModule.ServerComunicationSettingExist a nastaveni komunikace se serverem.
    /// </summary>
    [Localisation(ControlName = "FirstRunWizard.ServerComunicationSettings", TableName = "Wizards")]
    public partial class ServerComunicationSettings : UserControl, IWizardPage
    {
        /// <summary>
        /// Value names inside the "Shop.Connection.&lt;index&gt;" section; ValidAndSave writes them
        /// and the Load handler reads them back.
        /// </summary>
        private const string FTP_SERVER_ADDRESS = "FtpAddress";
        private const string FTP_SERVER_UID = "FtpUser";
        private const string FTP_SERVER_PWD = "FtpPassword";
        private const string WWW_ADDRESS = "WWWAddress";
        private const string SERVER_UID = "ServerUser";
        private const string SERVER_PWD = "ServerPassword";

        /// <summary>
        /// Set by the wizard framework through the Wizard property; the page itself never reads it.
        /// </summary>
        private DefaultWizard _wizard;

        public ServerComunicationSettings()
        {
            InitializeComponent();
            // Localisation is skipped when the infrastructure or its language manager is not set,
            // so the page can be built before WizardModule.InitInfrastructure runs.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region IWizardPage Members
        public static string Key { get { return "ServerComunicationSettings"; } }

        public string PageKey
        {
            get { return ServerComunicationSettings.Key; }
        }

        public string PageCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1165); }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1215); }
        }

        /// <summary>
        /// Posledni krok pruvodce odkazuje sam na sebe.
        /// </summary>
        public string MainNextPageKey
        {
            get { return ServerComunicationSettings.Key; }
        }

        public string NextPageKey
        {
            // NextPageKey and MainNextPageKey both give this page's own key, so there is no
            // further page to move to.
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// Nothing is checked, so empty fields pass and are saved as empty values.
        /// </summary>
        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        /// <summary>
        /// Zapise udaje spojeni do konfigurace skladu (zasifrovane, jako nastaveni komunikace se serverem) a ulozi
        /// konfiguracni soubor Designeru.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            // A failing Validate result is returned before anything is written.
            ValidationResult result = Validate();
            if (!result.Result)
                return result;
            try
            {
                string confSection = configSection();
                // Addresses and user names are trimmed before they are written, but the passwords
                // are written exactly as typed.
                InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_SERVER_ADDRESS, leFTPAddress.Text.Trim(), true);
                InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_SERVER_UID, leFTPUID.Text.Trim(), true);
                InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, FTP_SERVER_PWD, leFTPPWD.Text, true);
                InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, WWW_ADDRESS, leWWWAddress.Text.Trim(), true);
                InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, SERVER_UID, leServerUID.Text.Trim(), true);
                InstanceInfo.Infrastructure.ConfigManager.WriteValue(confSection, SERVER_PWD, leServerPWD.Text, true);
                // The file is saved only after all six writes succeed. If a write throws, the
                // values after it are not written and the file is not saved.
                InstanceInfo.Infrastructure.ConfigManager.SaveConfig(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Config, "Config", "config.xml"));
                // This runs after the file has been saved.
                InstanceInfo.Infrastructure.ShopInfoChanged();
            }
            catch (Exception ex)
            {
                // The exception is logged and its message goes into the returned result, so the
                // wizard gets an error result and no exception.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                result.setError(ex.Message);
            }
            return result;
        }

        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        public void Shown()
        {
        }

        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion

        private static string configSection()
        {
            // Example: WarehouseIndex 2 gives "Shop.Connection.2".
            return "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
        }

        private void ServerComunicationSettings_Load(object sender, EventArgs e)
        {
            // The labels are set on every Load, whether or not the section exists.
            leFTPAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1170);
            leFTPUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1171);
            leFTPPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1172);
            leWWWAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1173);
            leServerUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1192);
            leServerPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1193);

            string confSection = configSection();
            // Without the section the fields keep whatever text they already have, and nothing is
            // read.
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(confSection))
            {
                leFTPAddress.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTP_SERVER_ADDRESS);
                leFTPUID.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTP_SERVER_UID);
                leFTPPWD.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, FTP_SERVER_PWD);
                leWWWAddress.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, WWW_ADDRESS);
                leServerUID.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, SERVER_UID);
                leServerPWD.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(confSection, SERVER_PWD);
            }
        }
    }
}
