/*
 * Lets the user pick a data store and a login mode for data exchange, and keeps those choices in
 * the ImportES section of the configuration file. InitConfig loads the configuration once.
 * ReadESSection caches the ImportES values in fields, and ReadWarehouses builds the store list
 * from the numbered connection-string sections, so both must run after InitConfig. RunForm
 * prepares the captions and the cache and tells the caller whether to show the dialog. When the
 * dialog is shown, the cached values preset the controls; when it closes with OK, the credentials
 * are tested through ExchangeClientControl.InitCore before they are written back.
 * GetAutoCredentials and FindStoreRoomByName use the same cache without showing the form, and the
 * settings button starts Manager or brings it forward.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.LANGUAGEMANAGER;
using System.IO;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Threading;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.DataExchange
{
    public partial class ESSettings : Form
    {
        /// <summary>
        /// InitConfig loads this, and SaveActiveSetting replaces it with a freshly loaded instance;
        /// every configuration read in the class goes through whichever instance is current.
        /// </summary>
        private ConfigManager _ConfigManager;
        public ConfigManager ConfigManager
        {
            get { return _ConfigManager; }
            set { _ConfigManager = value; }
        }

        /// <summary>
        /// Section and key names under which the dialog's choices are kept; ReadESSection reads
        /// them and SaveActiveSetting writes them.
        /// </summary>
        public const string SECTION_IMPORTES = "ImportES";
        public const string KEY_SHOWDIALOG = "ShowDialog";
        public const string KEY_STORE = "SelectedStore";
        public const string KEY_AUTOLOGIN = "AutoLogin";
        public const string KEY_LOGIN = "Login";
        public const string KEY_PASSWORD = "Password";

        /// <summary>
        /// One data store as read from a Shop.DatabaseLayer.ConnectionString.{i} section. Its
        /// position in the warehouses list is the store number used everywhere else, so list order
        /// must follow the section numbering.
        /// </summary>
        public class StoreInfo
        {
            public string Name;
            public string Database;
            public string Login;
            public string Password;
            public string Server;
            public string Description;
        }

        /// <summary>
        /// Bound to cbStores in ESSettings_Shown, so combo index i is store number i.
        /// </summary>
        private List<StoreInfo> warehouses;
        private string cfgPath;
        /// <summary>
        /// Set by the first InitConfig call; later ConfigPath arguments are ignored and the first
        /// path stays in cfgPath.
        /// </summary>
        private bool ConfigInitialized;

        public ESSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reuses the existing list object, clearing and refilling it, instead of creating a new
        /// one on each call.
        /// </summary>
        private void ReadWarehouses()
        {
            if (warehouses == null)
                warehouses = new List<StoreInfo>();
                
            warehouses.Clear();

            List<string> nextSections = new List<string>();
            int iCount = -1;
            // A missing or non-numeric CSCount leaves iCount at 0, because TryParse writes 0 on
            // failure, so no stores are read. With CSCount 3, the loop reads sections .0, .1 and
            // .2.
            int.TryParse(_ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out iCount);

            for (int i = 0; i <= iCount - 1; i++)
            {
                string section = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", i);
                StoreInfo si = new StoreInfo();

                    si.Database = _ConfigManager.ReadValue(section, "DATABASENAME");
                    si.Server = _ConfigManager.ReadValue(section, "SQLSERVER");
                    si.Login = _ConfigManager.ReadValue(section, "BusinessLayerUID");
                    si.Password = _ConfigManager.ReadValue(section, "BusinessLayerPWD");
                    si.Name = _ConfigManager.ReadValue(section, "ShopName");
                    si.Description = _ConfigManager.ReadValue(section, "Description");
                // The %DEFAULT% placeholder is swapped for a localized text so the combo and other
                // users of Description never see the raw marker.
                if (si.Description == "%DEFAULT%")
                    si.Description = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IdExportCBMask_EX3);
                warehouses.Add(si);
            }
        }

        /// <summary>
        /// Must run before the form is shown, because ESSettings_Shown relies on the config and
        /// cached fields it loads. Returns false only when ShowDialog was saved as "0", which
        /// SaveActiveSetting writes when chbShowDialog is checked; a missing key leaves showdialog
        /// empty and so returns true.
        /// </summary>
        public bool RunForm(string ConfigPath)
        {
            UpdateGui();

            InitConfig(ConfigPath);
            ReadESSection();
            return showdialog != "0";
        }

        private void InitConfig(string ConfigPath)
        {
            if (!ConfigInitialized)
            {
                cfgPath = ConfigPath;
                _ConfigManager = new ConfigManager();
                _ConfigManager.LoadConfig(ConfigPath);
                ConfigInitialized = true;
            }
        }

        private string password = string.Empty;
        private string login = string.Empty;
        private string autoLogin = string.Empty;
        /// <summary>
        /// Cached ImportES values. A key missing from the file leaves the earlier value in place,
        /// which starts as an empty string or store 0.
        /// </summary>
        private int selStore = 0;
        private string showdialog = string.Empty;

        private void ReadESSection()
        {
            if (_ConfigManager.ValueExists(ESSettings.SECTION_IMPORTES, ESSettings.KEY_LOGIN))
                login = _ConfigManager.ReadValue(ESSettings.SECTION_IMPORTES, ESSettings.KEY_LOGIN);
            if (_ConfigManager.ValueExists(ESSettings.SECTION_IMPORTES, ESSettings.KEY_PASSWORD))
                password = _ConfigManager.ReadValue(ESSettings.SECTION_IMPORTES, ESSettings.KEY_PASSWORD);
            if (_ConfigManager.ValueExists(ESSettings.SECTION_IMPORTES, ESSettings.KEY_AUTOLOGIN))
                autoLogin = _ConfigManager.ReadValue(ESSettings.SECTION_IMPORTES, ESSettings.KEY_AUTOLOGIN);
            if (_ConfigManager.ValueExists(ESSettings.SECTION_IMPORTES, ESSettings.KEY_STORE))
                int.TryParse(_ConfigManager.ReadValue(ESSettings.SECTION_IMPORTES, ESSettings.KEY_STORE), out selStore);
            if (_ConfigManager.ValueExists(ESSettings.SECTION_IMPORTES, ESSettings.KEY_SHOWDIALOG))
                showdialog = _ConfigManager.ReadValue(ESSettings.SECTION_IMPORTES, ESSettings.KEY_SHOWDIALOG);
        }

        /// <summary>
        /// Resolves credentials for store number StoreRoom without showing the dialog. With three
        /// stores, "2" is accepted, "3" fails with the range 0-2, and "x" fails as an invalid
        /// number.
        /// </summary>
        public void GetAutoCredentials(string ConfigPath, string StoreRoom, out string Login, out string Password)
        {
            InitConfig(ConfigPath);
            ReadESSection();
            ReadWarehouses();

            int iStore;

            if (!int.TryParse(StoreRoom, out iStore))
                throw new UserMessageException("Neplatné číslo datového skladu: " + StoreRoom);
            if ((iStore < 0) || (iStore >= warehouses.Count))
                throw new UserMessageException("Číslo datového skladu " + StoreRoom + " je mimo platný rozsah 0-" + (warehouses.Count - 1).ToString());
            // The store's own BusinessLayerUID and BusinessLayerPWD come first; the fallbacks
            // below apply only when both are empty.
            Login = warehouses[iStore].Login;
            Password = warehouses[iStore].Password;

            // Pokud jsou zadané prázdné přihlašovací údaje
            if ((String.IsNullOrEmpty(Login)) && (String.IsNullOrEmpty(Password)))
            {
                // Podívej se, jestli je zadáno konkrétní číslo datového skladu
                // a je to zároveň datový sklad naposledy zadaný v dialogu
                if ((selStore == iStore) && (autoLogin != "1") &&
                    ((!String.IsNullOrEmpty(login)) || (!String.IsNullOrEmpty(password))))
                {
                    // This also needs autoLogin to differ from "1", so an empty saved mode
                    // qualifies as well, and one non-empty saved value among login and password is
                    // enough.
                    Login = login;
                    Password = password;
                }
                // Jinak načti přihlašovací údaje pro Manager
                else
                {
                    // Manager's own login is the last fallback; auto login in TestDataStore and on
                    // closing uses the same Shop.BusinessLayer.Login keys.
                    Login = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "UID");
                    Password = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "PWD");
                }
            }
        }


        /// <summary>
        /// Replaces the designer's Czech captions with strings from the shared language manager. It
        /// needs no configuration, which lets RunForm call it first.
        /// </summary>
        public void UpdateGui()
        {
            this.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_TITLE);
            tpDesc.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_DESC);
            tpHeader.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_HEADER);
            lSelectStore.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_SELECTSTORE);
            glogin.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_GROUPLOGIN);
            rbAutoLogin.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_RBAUTO);
            rbManualLogin.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_RBMANUAL);
            leLogin.LabelText = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_LOGIN);
            lePassword.LabelText = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_PASSWORD);
            chbShowDialog.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_SAVEINI);
            btnRun.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_CHSETTING);
            btnOK.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDOK);
            btnCancel.Text = ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDCANCEL);
        }

        /// <summary>
        /// Fills the store list and presets the controls from the cached ImportES values, so
        /// ReadESSection must already have run; RunForm ensures this.
        /// </summary>
        private void ESSettings_Shown(object sender, EventArgs e)
        {
            ReadWarehouses();
            cbStores.DataSource = warehouses;
            // The bounds check keeps a stale stored index, such as 5 with only three stores, from
            // throwing; the combo then keeps the selection that binding produced.
            if (selStore < cbStores.Items.Count)
                cbStores.SelectedIndex = selStore;
            if (autoLogin == "1")
            {
                rbAutoLogin.Checked = true;
            }
            else
            {
                // Manager's AutomaticLogin setting decides the mode only when ImportES holds no
                // AutoLogin value.
                if (autoLogin == string.Empty)
                {
                    if (_ConfigManager.ValueExists("Shop.BusinessLayer.Login", "AutomaticLogin"))
                        autoLogin = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "AutomaticLogin");
                }
                // Only "0" selects manual mode with the saved credentials; any other value,
                // including an empty one, selects auto login.
                if (autoLogin == "0")
                {
                    rbManualLogin.Checked = true;
                    leLogin.Text = login;
                    lePassword.Text = password;
                }
                else
                    rbAutoLogin.Checked = true;
            }
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged. For example, rbAutoLogin starts checked in the designer, so the
            // panel's enabled state would otherwise not be synced.
            radioButton2_CheckedChanged(sender, e);
            this.Focus();
        }

        /// <summary>
        /// Shows "Name (Server)" and falls back to Database when Name is null or empty. With Name
        /// "", Database "shop1" and Server "srv", the item reads "shop1 (srv)".
        /// </summary>
        private void cbStores_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = string.Format("{0} ({1})", ((((e.ListItem as StoreInfo).Name == string.Empty) || ((e.ListItem as StoreInfo).Name == null)) ? (e.ListItem as StoreInfo).Database : (e.ListItem as StoreInfo).Name), (e.ListItem as StoreInfo).Server);
        }

        /// <summary>
        /// Shared by both radio buttons; the manual login fields are editable only while manual
        /// mode is checked.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            pManualLogin.Enabled = rbManualLogin.Checked;
        }

        private ExchangeClientControl exControl;

        internal ExchangeClientControl ExControl
        {
            get { return exControl; }
            set { exControl = value; }
        }

        /// <summary>
        /// Tries InitCore with the cached settings, not the controls: Manager's UID and PWD when
        /// autoLogin is "1", otherwise the saved login and password, always with store selStore.
        /// Any exception counts as failure and yields false.
        /// </summary>
        internal bool TestDataStore()
        {
            string login1 = string.Empty;
            string pass1 = string.Empty;
            if (autoLogin == "1")
            {
                login1 = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "UID");
                pass1 = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "PWD");
            }
            else
            {
                login1 = login;
                pass1 = password;
            }

            try
            {
                ExControl.InitCore(cfgPath, login1, pass1, selStore.ToString(), EnumExchangeMethod.emSettings, "TestDataStore");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns, as a string, the store number of the first store whose Name equals StoreName
        /// under an exact, case-sensitive comparison; throws when no store matches.
        /// </summary>
        internal string FindStoreRoomByName(string ConfigPath, string StoreName)
        {
            InitConfig(ConfigPath);
            ReadWarehouses();

            for (int i = 0; i < warehouses.Count; i++)
            {
                StoreInfo si = warehouses[i];
                if (si.Name == StoreName)
                    return i.ToString();
            }
            
            throw new UserMessageException("Požadovaný datový sklad neexistuje: " + StoreName);
        }

        /// <summary>
        /// Reloads the configuration from cfgPath, writes the ImportES keys and saves it back; the
        /// new instance also replaces the one that other methods read from.
        /// </summary>
        private void SaveActiveSetting()
        {
            _ConfigManager = new ConfigManager();
            _ConfigManager.LoadConfig(cfgPath);

            if (rbAutoLogin.Checked)
            {
                // Auto mode blanks the stored manual credentials, so none remain in the file after
                // switching to auto login.
                _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_LOGIN, string.Empty, true);
                _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_PASSWORD, string.Empty, true);
            }
            else
            {
                _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_PASSWORD, lePassword.Text.Trim(), true);
                _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_LOGIN, leLogin.Text.Trim(), true);
            }
            _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_AUTOLOGIN, rbAutoLogin.Checked ? "1" : "0");
            // Inverted on purpose: a checked box stores "0", which makes RunForm return false on
            // the next run.
            _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_SHOWDIALOG, chbShowDialog.Checked ? "0" : "1");
            // SelectedIndex equals the store number because cbStores is bound to warehouses in
            // store order; it is -1 when nothing is selected.
            _ConfigManager.WriteValue(SECTION_IMPORTES, KEY_STORE, cbStores.SelectedIndex.ToString());
            _ConfigManager.SaveConfig(cfgPath);
        }

        /// <summary>
        /// Checks run only for an OK result, so any failure can set e.Cancel and keep the dialog
        /// open for correction; Cancel closes without any checks.
        /// </summary>
        private void ESSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Manual mode is rejected only when both fields are blank; a single filled field
                // passes on to the login test.
                if ((rbManualLogin.Checked) &&
                    (lePassword.Text.Trim() == string.Empty) &&
                    (leLogin.Text.Trim() == string.Empty))
                {
                    MessageBox.Show(ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_EMPTYPWD_MSG),
                        ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_EMPTYPWD_CAP),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
                else
                {
                    int storeRoomId = cbStores.SelectedIndex;
                    // These locals hide the login field, so the value cached by ReadESSection
                    // stays unchanged.
                    string login, pass;
                    if (rbAutoLogin.Checked)
                    {
                        login = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "UID");
                        pass = _ConfigManager.ReadValue("Shop.BusinessLayer.Login", "PWD");
                    }
                    else
                    {
                        login = leLogin.Text.Trim();
                        pass = lePassword.Text.Trim();
                    }
                    try
                    {
                        // InitCore acts as the credential test. Its login exceptions are caught
                        // below and keep the form open, and nothing is saved unless it returns
                        // normally.
                        exControl.InitCore(cfgPath, login, pass, storeRoomId.ToString(), "ESSettings_FormClosing");
                        // Pokud chceme uložit nastavení, uložíme
                        if (CanSaveActiveSetting(ref e))
                        {
                            SaveActiveSetting();

                            // When the exchange control reports that no setting exists yet, the
                            // user is told the settings were saved and the form stays open.
                            if (!exControl.SettingAlreadyExists())
                            {
                                MessageBox.Show(ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDMSG_SETTINGS_SAVED),
                                    ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDMSG_SETTINGS_TITLE),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                e.Cancel = true;
                            }
                        }
                        else if (!e.Cancel)
                        {
                            // Reached when the write probe failed without cancelling, so the form
                            // closes after this message without saving anything.
                            StandardHTMLDialog.Show(ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ERROR),
                                ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IERR_SETTINGFILEISREADONLY),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    catch (IOException ex)
                    {
                        StandardHTMLDialog.Show(
                            ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ERROR),
                            ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_MISSING_CSVFILE) + "<BR><BR>(" + ex.Message + ")",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    }
                    catch (EInvalidPassword)
                    {
                        MessageBox.Show(ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_INVALIDPWD_MSG),
                            ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_EMPTYPWD_CAP),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                    catch (EAccountNotFound)
                    {
                        // An unknown account gets the same message and caption as a wrong
                        // password.
                        MessageBox.Show(ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_INVALIDPWD_MSG),
                            ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ESFORM_EMPTYPWD_CAP),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Probes write access by opening cfgPath for writing and closing it at once;
        /// FileInfo.OpenWrite creates the file if it does not exist. The closing event is passed in
        /// so the access-denied case can cancel closing itself, which also skips the caller's
        /// read-only message.
        /// </summary>
        private bool CanSaveActiveSetting(ref FormClosingEventArgs e)
        {
            bool canSave = false;
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(cfgPath);
                System.IO.FileStream s = fi.OpenWrite();
                s.Close();
                canSave = true;
            }
            // K tomu může dojít, pokud neexistuje cesta k souboru
            catch (DirectoryNotFoundException)
            {
                StandardHTMLDialog.Show(
                    ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ERROR),
                    string.Format(ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDMSG_NO_SAVE_TO_FOLDER), cfgPath),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // K tomu může dojít, pokud je momentálně soubor chránněn pro čtení
            catch (UnauthorizedAccessException ex)
            {
                StandardHTMLDialog.Show(
                    ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDS_ERROR),
                    ExchangeClientControl.InstanceInfo.LangManager.GetString((int)StringId.IDMSG_UNABLE_FILE) + "<BR><BR>(" + ex.Message + ")",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                canSave = false;
            }
            catch (Exception ex)
            {
                // Other failures are only logged; since e.Cancel stays unset, the caller then
                // shows its read-only message.
                ProtocolSender.Instance.LogException(ex);
                canSave = false;
            }

            return canSave;
        }

        /// <summary>
        /// Brings Manager forward, starting it if needed. The named mutex serves only as a probe:
        /// failing to take it within 1 ms means another process holds it, so a running Manager
        /// process is looked up first.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Mutex onlyOneMutex = new Mutex(false, "Quaretix InShop Designer 4");

            Process prc = null;

            if (!onlyOneMutex.WaitOne(1, true))
            {
                prc = RunningInstance();
                if (prc == null)
                    prc = RunNewInstance();
            }
            else
            {
                // Taking the mutex means no other process holds it; it is released at once because
                // it was only a probe, and a new Manager is then started.
                onlyOneMutex.ReleaseMutex();
                prc = RunNewInstance();
            }

            if (prc != null)
            {
                // Restores the window to normal size and position before bringing it to the
                // foreground.
                ShowWindowAsync(prc.MainWindowHandle, WS_SHOWNORMAL);
                SetForegroundWindow(prc.MainWindowHandle);
            }
        }

        /// <summary>
        /// Manager.exe is expected in the same folder as the running executable; Process.Start
        /// throws if the file cannot be started.
        /// </summary>
        private Process RunNewInstance()
        {
            string instPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            instPath = System.IO.Path.Combine(instPath, "Manager.exe");
            Process prc = new Process();

            prc.StartInfo.FileName = instPath;

            prc.Start();
            return prc;
        }

        /// <summary>
        /// Returns the first process named Manager whose id differs from the current process id, or
        /// null when there is none.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName("Manager");

            //Loop through the running processes in with the same name 
            foreach (Process process in processes)
            {
                //Ignore the current process 
                if (process.Id != current.Id)
                {
                    return process;
                }
            }

            //No other instance was found, return null. 
            return null;
        }

        /// <summary>
        /// Value 1 is the Win32 show-normal command that ShowWindowAsync receives.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private void pManualLogin_Paint(object sender, PaintEventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {
            
        }

    }
}
