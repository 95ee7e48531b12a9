/*
 * Hosts a protocol viewer inside a user control and lets the user save the shown protocol file to
 * another location or send its text to the hotline service. ViewDocument records the path that
 * SaveProtocol and SendProtocol both read later. SendProtocol first calls LoadSettings, which
 * fills connection settings from the configuration section of the warehouse chosen through
 * WarehouseIndex. CfgMan and WarehouseIndex must therefore be set before sending, or the settings
 * come out empty.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Web.Services;
using System.Web;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.DataExchange.cz.inshop.www;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Summary description for ProtocolControl.
    /// </summary>
    public partial class ProtocolControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Key names read inside a warehouse's connection section of the configuration.
        /// </summary>
        private const string FTP_SERVER_ADDRESS = "FtpAddress";
        private const string FTP_SERVER_UID = "FtpUser";
        private const string FTP_SERVER_PWD = "FtpPassword";
        private const string WWW_ADDRESS = "WWWAddress";
        private const string FTP_ENABLED = "FtpIsEnabled"; 
        private const string SERVER_UID = "ServerUser";
        private const string SERVER_PWD = "ServerPassword";

        /// <summary>
        /// When null, LoadSettings clears the settings instead of reading them.
        /// </summary>
        private ConfigManager _CfgMan = null;        
        private Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl _innerControl;
        private Quaretix.InShop.Designer.Languages.LanguageManager _LanguageManager;
        /// <summary>
        /// Path of the protocol file; SaveProtocol copies it and SendProtocol reads it.
        /// </summary>
        private string _FileName; // nazev souboru, ktery se bude zobrazovat
        /// <summary>
        /// Picks the configuration section: index 2 gives "Shop.Connection.2", while the default -1
        /// gives "Shop.Connection.-1".
        /// </summary>
        private int _WarehouseIndex = -1;
        public Quaretix.InShop.Misc.Configuration.ConfigManager CfgMan
        {
            get { return _CfgMan; }
            set { _CfgMan = value; }
        }

        public int WarehouseIndex
        {
            get { return _WarehouseIndex; }
            set { _WarehouseIndex = value; }
        }


        /// <summary>
        /// InitializeComponent runs first so saveFileDialog exists before any save.
        /// </summary>
        public ProtocolControl(Quaretix.InShop.Designer.Languages.LanguageManager langManager)
        {
            // 
            // Required for Windows Form Designer support
            // 
            InitializeComponent();

            _LanguageManager = langManager;

            _innerControl = new Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl();

            _innerControl.LanguageManager = _LanguageManager;
            // Set its size and position to fit the main panel
            _innerControl.Size = this.ClientSize;
            // Placing the inner control at 0,0 at client size, then anchoring it on all sides,
            // keeps it filling this control as it resizes.
            _innerControl.Left = 0;
            _innerControl.Top = 0;
            this.Controls.Add(_innerControl);

            // Make the InnerControl anchored on all four sides
            _innerControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;

        }


        /// <summary>
        /// Setting this only stores the path; it does not update or show the inner viewer, which
        /// ViewDocument does.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }


        /// <summary>
        /// Hands the path to the inner viewer and makes it visible.
        /// </summary>
        public void ViewDocument(string FileName)
        {
            _FileName = FileName; 
            _innerControl.FileName = FileName;
            _innerControl.Visible = true;           
        }
      
        /// <summary>
        /// Ulozeni dokumentu.
        /// </summary>
        public void SaveProtocol()
        {
            // A missing file, or a null or empty path, makes File.Exists false, so nothing is
            // shown or copied. Only UnauthorizedAccessException is handled here; other exceptions
            // reach the caller.
            try
            {
                // byl otevren soubor k zobrazeni?
                if (System.IO.File.Exists(_FileName))
                {
                    System.Windows.Forms.DialogResult res = this.saveFileDialog.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        // The third argument lets the copy overwrite an existing file the user
                        // picked.
                        System.IO.File.Copy(_FileName, this.saveFileDialog.FileName, true);
                    }
                }               
            }
            catch (UnauthorizedAccessException e)
            {
                // INFO: For a system administrator user this should not occur.
                // Recommend closing the application and running it in "Run as Administrator".
                if (Quaretix.InShop.Designer.OSSecurity.IsAdmin())
                {
                    // no yes-no question, no elevating possible
                    MessageBox.Show(e.Message, "Nelze uložit protokol.",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // yes-no question
                    System.Windows.Forms.DialogResult dialResult = MessageBox.Show(
                        getText("msgLowPrivileges", "Níže uvedená vyjímka byla pravděpodobně způsobena nízkým oprávněním aplikace.  \nChcete restartovat program jako admin? (Doporučeno)") + "\n" +
                        e.Source + "\n" +
                        e.Message, "Quaretix InShop Manager 4",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                    // On Yes, the current UI thread's message loop ends only if an elevated
                    // restart was started; if RestartElevated returns false, nothing more happens.
                    if (dialResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        //try to elevate and restart Manager as admin
                        if(Quaretix.InShop.Designer.OSSecurity.RestartElevated(""))
                        {
                            System.Windows.Forms.Application.ExitThread();
                        }
                    }
                }                
            }             

        }



      
    /// <summary>
    /// Looks up "ProtocolControl." + key in the "Exchanges" section, so "msgLowPrivileges" becomes
    /// "ProtocolControl.msgLowPrivileges". It falls back to def when there is no language manager
    /// or the lookup returns null or empty.
    /// </summary>
    private string getText(string key, string def) {
      if (_LanguageManager == null) return def;
      string result = _LanguageManager.GetString("Exchanges", "ProtocolControl." + key);
      if (string.IsNullOrEmpty(result)) return def;
      return result;
    }


        /// <summary>
        /// Fills the given settings object in place. Only the FTP server, FTP login, web address
        /// and exchange login are set.
        /// </summary>
        public void LoadSettings(DataExchnageSettings des)
        {
            // Vychozi hodnoty z aktualniho skladu pro komunikaci s internetem
            string cs = "Shop.Connection." + _WarehouseIndex.ToString();
            if (_CfgMan != null && _CfgMan.SectionExists(cs))
            {
                des.FTPServer = _CfgMan.ReadValue(cs, FTP_SERVER_ADDRESS);
                des.LoginName = _CfgMan.ReadValue(cs, FTP_SERVER_UID);
                des.WWWAddress = _CfgMan.ReadValue(cs, WWW_ADDRESS);
                des.ExchangeLoginName = _CfgMan.ReadValue(cs, SERVER_UID);
            }
            else
            {
                // The chained assignment sets all four fields to empty, so no earlier values stay
                // in the object.
                des.WWWAddress = des.ExchangeLoginName = des.LoginName = des.FTPServer = string.Empty;
            }
        }

        /// <summary>
        /// Odeslani protokolu
        /// </summary>
        /// <returns></returns>
        public bool SendProtocol( )
        {
            // Returns true only when the user confirms the send form and the service reports OK.
            // Cancelling the form or any error result returns false.
            SendProtocolService sps = new SendProtocolService();

            DataExchnageSettings des = new DataExchnageSettings();
            LoadSettings(des);
            SendProtocolForm spf = new SendProtocolForm();
            if (spf.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // Expects _FileName to name an existing file, which is read whole as text.
                string xmlProtocol = System.IO.File.ReadAllText(_FileName);
                ProtocolSendingError pse = sps.SendProtocolToHotline(
                    xmlProtocol, string.Empty, spf.Email, spf.Subject, spf.Note, des, string.Empty,
                    "HASH_KEY_PLACEHOLDER"
                    );
                // The error's enum name is inserted into the localized message, so the user sees
                // which failure occurred.
                if (pse != ProtocolSendingError.OK)
                {
                    Designer.GUI.Dialogs.StandardHTMLDialog.Show(
                        this.Text,
                        string.Format(ExchangeClientControl.InstanceInfo.LangManager.GetString(2391), pse.ToString()),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    Designer.GUI.Dialogs.StandardHTMLDialog.Show(
                        this.Text,
                        ExchangeClientControl.InstanceInfo.LangManager.GetString(2390),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
            }
            // Reached when the send form closes with anything other than OK.
            return false;
        }



    }
}
