/*
 * Lets the user choose a SQL Server instance, an authentication mode and a database, and enables
 * OK only when the chosen database contains a particular view. The constructor disables the inputs
 * and starts a BackgroundWorker that enumerates servers through SMO into sqlServerInstances. Its
 * completion handler re-enables the inputs and fills the server combo, filtered by the
 * local/remote radio buttons. Any change of server, authentication mode, user name or password
 * empties the database combo and marks it stale, so the names are queried again from sys.databases
 * on the next drop-down. The caller reads the choices through the Settings_ properties after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Languages;
using InstanceInfo.Infrastructure;
using Microsoft.SqlServer.Management.Smo;
using Quaretix.InShop.Designer.GUI.Components;
using System.Security.Principal;
using System.Diagnostics;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    [Localisation(ControlName = "MoneyS5FinderForm",
                  TableName = "ESTextTable")]
    public class MoneyS5FinderForm : Form
    {

        #region private data types
        /// <summary>
        /// Orders instances case-insensitively by FullName; LoadSQLServersInstanceInfo sorts with
        /// it before publishing the list, and the filtered lists keep that order.
        /// </summary>
        private class SQLServerInstanceInfoComparer : IComparer<SQLServerInstanceInfo>
        {
            public int Compare(SQLServerInstanceInfo x, SQLServerInstanceInfo y)
            {
                return String.Compare(x.FullName, y.FullName, true);
            }
        }
        #endregion


        /// <summary>
        /// Shared between the worker thread, which replaces its contents once under lock(this), and
        /// the UI thread, which filters it; it stays empty until enumeration finishes, and also if
        /// enumeration fails.
        /// </summary>
        private List<SQLServerInstanceInfo> sqlServerInstances = new List<SQLServerInstanceInfo>();
        private Label lblInfo;
        private Panel panel1;
        private Button btnStorno;
        private Button btnOk;
        private UnderlineLabel ulServer;
        private ComboBox lbServers;
        private Label lServer;
        private RadioButton rbRemoteServer;
        private RadioButton rbLocalServer;
        private Label lDB;
        private UnderlineLabel ulStore;
        private UnderlineLabel ulLogin;
        private Panel panel2;
        private RadioButton rbWA;
        private RadioButton rbSQL;
        private ComboBox cbDB;
        /// <summary>
        /// True means cbDB holds no current database names and must be queried on the next
        /// drop-down; CleanDBList sets it, cbDBUpdate clears it whether the query succeeded or not.
        /// </summary>
        private bool bReinitDBList = false;
        AVLabeledEdit tbUID;
        AVLabeledEdit tbPassword;
        /// <summary>
        /// Stays false until the server enumeration has completed, and cbDBUpdate does nothing
        /// while it is false.
        /// </summary>
        private bool bInitForm = false;
        /// <summary>
        /// Server and instance of the last selected entry; lbServersUpdate uses them to reselect
        /// that entry after the list is rebuilt.
        /// </summary>
        private string _serverName = String.Empty;
        private string _instanceName = String.Empty;
        /// <summary>
        /// Set only when a database item is selected; CleanDBList does not clear it, so it can
        /// still hold a name while OK is disabled.
        /// </summary>
        private string _SQLDB = String.Empty;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Vytvoří instanci okna MoneyS5FinderForm.
        /// </summary>
        public MoneyS5FinderForm()
            : base()
        {
            this.InitializeComponent();

            Cursor = Cursors.WaitCursor;

            btnOk.Enabled = false;

            // Kept disabled so no server or database query can start before the worker has filled
            // sqlServerInstances.
            rbLocalServer.Enabled = false;
            rbRemoteServer.Enabled = false;
            lbServers.Enabled = false;
            rbWA.Enabled = false;
            rbSQL.Enabled = false;
            tbUID.Enabled = false;
            tbPassword.Enabled = false;
            cbDB.Enabled = false;

            tbUID.Text = String.Empty;
            tbPassword.Text = String.Empty;
            // Checking the radio buttons raises their CheckedChanged handlers, which rebuild the
            // still empty server list and clear the database list, so lbServers and OK stay
            // disabled until enumeration completes.
            rbLocalServer.Checked = true;
            rbWA.Checked = true;

            // DoWork runs on a thread-pool thread; RunWorkerCompleted is raised through the
            // synchronization context of the UI thread that started the worker, so the completion
            // handler may touch controls.
            BackgroundWorker searchBackgroundWorker = new BackgroundWorker();
            searchBackgroundWorker.DoWork += new DoWorkEventHandler(this.LoadSQLServersInstanceInfo);
            searchBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.LoadSQLServersInstanceInfoCompleted);
            searchBackgroundWorker.RunWorkerAsync();
        }


        /// <summary>
        /// Setting false checks rbRemoteServer, which unchecks rbLocalServer because they share a
        /// container; either way the CheckedChanged handlers rebuild the server list. The handlers
        /// assign this property from the current state, which changes nothing and so does not
        /// recurse.
        /// </summary>
        public bool Settings_SQLLocalAtribute
        {
            get
            {
                return rbLocalServer.Checked;
            }
            set
            {
                if (value)
                {
                    rbLocalServer.Checked = true;
                }
                else
                {
                    rbRemoteServer.Checked = true;
                }
            }
        }

        /// <summary>
        /// Plain storage; lbServersUpdate and lbServers_SelectedIndexChanged overwrite it with the
        /// selected entry, so a value set before enumeration completes only decides which entry
        /// gets reselected.
        /// </summary>
        public string Settings_SQLServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                _serverName = value;
            }
        }

        public string Settings_SQLInstanceName
        {
            get
            {
                return _instanceName;
            }
            set
            {
                _instanceName = value;
            }
        }

        /// <summary>
        /// True means a SQL Server login with tbUID and tbPassword, false means Windows integrated
        /// authentication.
        /// </summary>
        public bool Settings_SQLAuthorization
        {
            get
            {
                return rbSQL.Checked;
            }
            set
            {
                if (value)
                {
                    rbSQL.Checked = true;
                }
                else
                {
                    rbWA.Checked = true;
                }
            }
        }

        /// <summary>
        /// Backed directly by the text box, so setting it raises TextChanged and clears the
        /// database list just as typing does.
        /// </summary>
        public string Settings_SQLID
        {
            get
            {
                return tbUID.Text;
            }
            set
            {
                tbUID.Text = value;
            }
        }

        public string Settings_SQLPassword
        {
            get
            {
                return tbPassword.Text;
            }
            set
            {
                tbPassword.Text = value;
            }
        }

        public string Settings_SQLDB
        {
            get
            {
                return _SQLDB;
            }
            set
            {
                _SQLDB = value;
            }
        }


        #region private methods, eventhandlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Setting DialogResult before Close lets a ShowDialog caller tell OK from Cancel; OK is
        /// only reachable once the view check has enabled btnOk.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        /// <summary>
        /// Runs when the worker ends, also when enumeration threw, since LoadSQLServersInstanceInfo
        /// logs and swallows exceptions and may leave the list empty. User name and password are
        /// enabled only for SQL authentication. Setting bInitForm here is what makes database
        /// queries possible from now on.
        /// </summary>
        private void LoadSQLServersInstanceInfoCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;

            rbLocalServer.Enabled = true;
            rbRemoteServer.Enabled = true;
            rbWA.Enabled = true;
            rbSQL.Enabled = true;
            if (rbSQL.Checked)
            {
                tbUID.Enabled = true;
                tbPassword.Enabled = true;
            }
            cbDB.Enabled = true;

            bInitForm = true;
            this.lbServersUpdate();

        }


        /// <summary>
        /// Rebuilds the server combo from the instances matching the local/remote choice. The saved
        /// server and instance are reselected when present; otherwise the first entry is selected
        /// and its names saved, and an empty list disables the combo. Selecting an item raises
        /// lbServers_SelectedIndexChanged, which also saves the names and clears the database list.
        /// </summary>
        private void lbServersUpdate()
        {
            List<SQLServerInstanceInfo> serverList = this.GetSupportedSQLServerInstance(Settings_SQLLocalAtribute);

            lbServers.BeginUpdate();
            try
            {
                // Clearing can raise SelectedIndexChanged with no selected item, which the handler
                // ignores.
                lbServers.Items.Clear();

                bool found = false;
                foreach (SQLServerInstanceInfo info in serverList)
                {
                    lbServers.Items.Add(info);

                    // Case-sensitive comparison: a saved "srv1" does not match an entry "SRV1", so
                    // the first entry would be selected instead.
                    if (Settings_SQLServerName == info.ServerName && Settings_SQLInstanceName == info.InstanceName)
                    {
                        found = true;
                        lbServers.SelectedItem = info;
                        lbServers.Enabled = true;
                    }
                }

                if (!found)
                {
                    if (lbServers.Items.Count > 0)
                    {
                        lbServers.Enabled = true;
                        lbServers.SelectedIndex = 0;

                        Settings_SQLServerName = (lbServers.SelectedItem as SQLServerInstanceInfo).ServerName;
                        Settings_SQLInstanceName = (lbServers.SelectedItem as SQLServerInstanceInfo).InstanceName;
                    }
                    else
                    {
                        lbServers.Enabled = false;
                    }
                }
            }
            finally
            {
                lbServers.EndUpdate();
                // In finally so the database list is reset and OK disabled even if filling the
                // combo throws.
                CleanDBList();
            }
        }


        private void CleanDBList()
        {
            // Empties the database combo and disables OK; called after every change that alters
            // which server or credentials a database query would use.
            cbDB.BeginUpdate();
            try
            {
                cbDB.Items.Clear();
            }
            finally
            {
                cbDB.EndUpdate();

                // pri dalsim pouziti seznam znovu nacti (pri kazdem dropdown)
                // vzhledem k uzivatelskym vlastnostem(chceckboxy, vkladani hesla) pri kazdem dotckunuti mezi dialogovym okny
                bReinitDBList = true;
                btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// Determines whether the current user has the administrative role
        /// </summary>
        public static bool IsAdmin()
        {
            // Under UAC a member of Administrators running unelevated holds a filtered token, so
            // this returns false until the process runs elevated.
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            WindowsPrincipal p = new WindowsPrincipal(id);
            return p.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Starts another copy of this executable through the shell with the runas verb, which asks
        /// for elevation. Arguments are "/DisableMutex", plus " showsqlinstaler" when requested.
        /// Returns true once the process has started; the caller then has to end this instance
        /// itself, as cbDBUpdate does with Application.Exit.
        /// </summary>
        public static bool RestartElevated(bool showSqlInstaler)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = true; //musi byt true aby mohlo pouzit verb=runas, vysledkem je pouzit Shell.
            info.WorkingDirectory = Environment.CurrentDirectory;
            info.FileName = Application.ExecutablePath;
            info.Verb = "runas"; //required to get RunAs dialog

            info.Arguments = "/DisableMutex"; //jinak by se v novém procesu zablokovala spustitelnost EX1 (new proces se označí jako drhá instance spouštěné applikace - a nespustí se...)
            if (showSqlInstaler)
                info.Arguments += " showsqlinstaler";
            try
            {
                Process p = Process.Start(info);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Do nothing. Probably the user canceled the UAC window
                return false;
            }
            return true;
        }




        /// <summary>
        /// Loads database names into cbDB when the drop-down opens, but only after enumeration and
        /// only when the list is marked stale. With no server selected it throws a plain Exception
        /// with isAdminError set, for which the general catch below shows nothing; the finally
        /// still clears bReinitDBList, so the next drop-down does not retry until something calls
        /// CleanDBList.
        /// </summary>
        private void cbDBUpdate()
        {
            if (!bInitForm)
                return;

            if (!bReinitDBList)
                // seznam je nacteny
                return;

            bool isAdminError = false;
            try
            {
                Cursor = Cursors.WaitCursor;
                string selectedSQLInstance = GetSelectedServerName();
                if (selectedSQLInstance == String.Empty)
                {
                    isAdminError = true;
                    throw new Exception();
                }

                string[] dbList = ReadDB(selectedSQLInstance, rbWA.Checked, tbPassword.Text, tbUID.Text);

                cbDB.BeginUpdate();
                try
                {
                    cbDB.Items.Clear();

                    foreach (String db in dbList)
                        cbDB.Items.Add(db);

                }
                finally
                {
                    cbDB.EndUpdate();
                }
            }

            catch (SqlException sqlex)
            {
                // The else belongs to the inner if: an elevated user sees the SQL error, an
                // unelevated one is asked whether to restart elevated, and on Yes with a started
                // process the application exits. This catch must precede the general one to be
                // reached at all.
                if (!isAdminError)
                    if (IsAdmin())
                    {
                        MessageBox.Show(sqlex.Message, sqlex.Number.ToString() + " - " + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NotReadFromSQL"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        DialogResult dlgRes = MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Message1") + "\n" + sqlex.Number + "\n" + sqlex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NotReadFromSQL"), MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                        if (dlgRes == DialogResult.Yes)
                        {
                            if (RestartElevated(false))
                            {
                                Application.Exit();
                            }
                        }
                    }
            }

            catch (Exception ex)
            {
                if (!isAdminError)
                    MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NotReadFromSQL"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Cleared after success and failure alike, so a failed load is not repeated on
                // every drop-down.
                bReinitDBList = false;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Connects without an initial catalog, using integrated security when WA is true and
        /// ignoring User and Password, otherwise a SQL login; null arguments become empty strings.
        /// Names come from sys.databases in name order, and the four system databases are dropped
        /// by comparing lower-cased names, so rows "Master" and "Shop" yield only "Shop".
        /// Connection and query errors propagate to the caller.
        /// </summary>
        public string[] ReadDB(String server, bool WA, string Password, string User)
        {

            List<string> result = new List<string>();
            string[] exclusiveDB = { "master", "model", "msdb", "tempdb" };

            String str;

            String cmd = "SELECT [name] FROM sys.databases order by [name]";

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? String.Empty;
            if (!WA)
            {
                builder.UserID = User ?? String.Empty;
                builder.Password = Password ?? String.Empty;
            }
            else
                builder.IntegratedSecurity = true;
            str = builder.ConnectionString;

            using (SqlConnection dbConnection = new SqlConnection(str))
            {
                dbConnection.Open();

                using (SqlCommand command = new SqlCommand(cmd, dbConnection))
                {
                    // The reader is closed in finally, before the connection, also when reading
                    // throws.
                    SqlDataReader reader = command.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            if (Array.IndexOf(exclusiveDB, reader.GetString(0).ToLower()) < 0)
                            {
                                result.Add(reader.GetString(0));
                            }
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
                dbConnection.Close();
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns the FullName as enumerated, which ReadDB and the view check use as the data
        /// source; String.Empty when nothing is selected, which cbDBUpdate treats as a reason to
        /// stop silently.
        /// </summary>
        private string GetSelectedServerName()
        {
            if (lbServers.SelectedItem != null)
                return (lbServers.SelectedItem as SQLServerInstanceInfo).FullName;
            else
                return String.Empty;

        }


        /// <summary>
        /// Ziska seznam uz vyfiltrovanych vyhovujících SQL instanci
        /// </summary>
        private List<SQLServerInstanceInfo> GetSupportedSQLServerInstance(bool IsOnLocalMachine)
        {
            // Returns a new list, in sorted order, of the instances whose IsLocal equals the
            // argument, leaving the shared list unchanged.
            List<SQLServerInstanceInfo> list = new List<SQLServerInstanceInfo>();

            foreach (SQLServerInstanceInfo info in sqlServerInstances)
                if (info.IsLocal == IsOnLocalMachine)
                {
                    list.Add(info);
                }

            return list;
        }


        /// <summary>
        /// Nacte seznam instanci SQL serveru.
        /// </summary>
        private void LoadSQLServersInstanceInfo(object sender, DoWorkEventArgs e)
        {

            // Runs on the worker thread and touches no controls. The argument false asks SMO to
            // search the network, not only this machine. Rows are collected and sorted in a local
            // list and swapped into sqlServerInstances in one locked step; any exception is logged
            // and leaves the shared list as it was.
            List<SQLServerInstanceInfo> tempServerInfoList = new List<SQLServerInstanceInfo>();

            try
            {
                DataTable serverTable = SmoApplication.EnumAvailableSqlServers(false);

                if (serverTable.Rows.Count > 0)
                {
                    foreach (DataRow row in serverTable.Rows)
                    {
                        SQLServerInstanceInfo serverInfo = new SQLServerInstanceInfo();

                        serverInfo.FullName = row["Name"].ToString();
                        serverInfo.ServerName = row["Server"].ToString();
                        serverInfo.InstanceName = row["Instance"].ToString();
                        // An empty Version makes lbServers_Format show the localized
                        // unknown-version text instead.
                        serverInfo.Version = row["Version"].ToString();
                        serverInfo.IsLocal = string.Compare(row["IsLocal"].ToString(), "true", true) == 0; //v SmoApplication IsLocal true nastavuje defaultne na false, prostě nemá zjišťovací mechanismus  

                        tempServerInfoList.Add(serverInfo);
                    }
                }

                tempServerInfoList.Sort(new SQLServerInstanceInfoComparer());

                lock (this)
                {
                    sqlServerInstances.Clear();
                    sqlServerInstances.AddRange(tempServerInfoList);

                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }

        }


        /// <summary>
        /// Both radio handlers do the same work; switching the pair raises both, so the server list
        /// is rebuilt twice. The assignment sets a radio already in that state, so no further event
        /// follows.
        /// </summary>
        private void rbLocalServer_CheckedChanged(object sender, EventArgs e)
        {
            Settings_SQLLocalAtribute = rbLocalServer.Checked;
            this.lbServersUpdate();
        }

        private void rbRemoteServer_CheckedChanged(object sender, EventArgs e)
        {
            Settings_SQLLocalAtribute = rbLocalServer.Checked;
            this.lbServersUpdate();
        }

        /// <summary>
        /// Builds only the display text; FullName still goes to the connection. Local entries show
        /// "(local)\" plus the upper-cased instance, remote ones the upper-cased FullName, followed
        /// by the version in parentheses. A local instance "sqlexpress" of version "10.50.1600.1"
        /// shows as "(local)\SQLEXPRESS  (10.50.1600.1)".
        /// </summary>
        private void lbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            SQLServerInstanceInfo info = (SQLServerInstanceInfo)e.ListItem;

            string serverString;

            #region Server name and version
            if (info.IsLocal)
            {
                serverString = ("(local)" + @"\" + info.InstanceName.ToUpper());
            }
            else
            {
                serverString = (info.FullName.ToUpper());
            }

            if (info.Version != String.Empty)
            {
                serverString += ("  (" + info.Version + ")");
            }
            else
            {
                serverString += ("  (" + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "UnknownVersion") + ")");
            }
            #endregion

            e.Value = serverString;
        }

        /// <summary>
        /// Raised both when this button becomes checked and when it becomes unchecked; either way
        /// the credentials change meaning, so the database list is cleared.
        /// </summary>
        private void rbWA_CheckedChanged(object sender, EventArgs e)
        {
            tbUID.Enabled = false;
            tbPassword.Enabled = false;
            this.CleanDBList();
        }

        private void rbSQL_CheckedChanged(object sender, EventArgs e)
        {
            tbUID.Enabled = true;
            tbPassword.Enabled = true;
            this.CleanDBList();
        }

        /// <summary>
        /// Saves the chosen server and instance and clears the database list; a null selection, as
        /// while Items.Clear runs, is ignored.
        /// </summary>
        private void lbServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbServers.SelectedItem as SQLServerInstanceInfo != null)
            {
                Settings_SQLServerName = (lbServers.SelectedItem as SQLServerInstanceInfo).ServerName;
                Settings_SQLInstanceName = (lbServers.SelectedItem as SQLServerInstanceInfo).InstanceName;
                CleanDBList();
            }
        }

        /// <summary>
        /// Each keystroke makes the loaded names stale, so the next drop-down queries again with
        /// the new credentials.
        /// </summary>
        private void tbUID_TextChanged(object sender, EventArgs e)
        {
            this.CleanDBList();
        }

        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            this.CleanDBList();
        }

        /// <summary>
        /// Database names are loaded lazily here; cbDBUpdate returns at once when the list is
        /// already current.
        /// </summary>
        private void cbDB_DropDown(object sender, EventArgs e)
        {
            this.cbDBUpdate();
        }



        /// <summary>
        /// Use to verify selected database - restrict to get incompatible data
        /// </summary>
        public static bool DBIsJetSoft(String dbName, String server, bool WA, string Password, string User)
        {
            // Opens a connection to dbName on server with the same authentication rules as ReadDB
            // and asks whether sys.views has a view of the given name. Returns true only when the
            // query yields 1; an empty dbName skips the connection, and any exception, from login
            // to the cast, leaves the result false.
            bool result = false;
            try
            {
                if (dbName != String.Empty)
                {
                    String cmd = String.Format("IF (EXISTS (SELECT * FROM sys.views WHERE [name] = '{0}')) SELECT 1 ELSE SELECT 0", "S5JET_SCS5_ViewZakaznici");

                    string connectString;
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                    builder.DataSource = server ?? String.Empty;
                    builder.InitialCatalog = dbName ?? String.Empty;
                    if (!WA)
                    {
                        builder.UserID = User ?? String.Empty;
                        builder.Password = Password ?? String.Empty;
                    }
                    else
                        builder.IntegratedSecurity = true;
                    connectString = builder.ConnectionString;

                    using (SqlConnection dbConnection = new SqlConnection(connectString))
                    {
                        dbConnection.Open();
                        using (SqlCommand command = new SqlCommand(cmd, dbConnection))
                        {
                            result = (int)command.ExecuteScalar() == 1; //vrací se zde vždy integer, dále se převádí na bool
                        }
                        dbConnection.Close();
                    }
                }
            }
            catch
            {
                //nothing, result is already false
            }
            return result;
        }

        /// <summary>
        /// Runs the view check synchronously for every selection and enables OK only when it
        /// passes. The credentials used match those that filled the list, because any credential
        /// change clears the list first.
        /// </summary>
        private void cbDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbDB.SelectedItem != null)
            {
                Settings_SQLDB = (string)cbDB.SelectedItem;
                if (DBIsJetSoft(Settings_SQLDB, GetSelectedServerName(), rbWA.Checked, tbPassword.Text, tbUID.Text))
                {
                    btnOk.Enabled = true;
                }
                else
                {
                    btnOk.Enabled = false;
                }

            }
        }

        #endregion

        #region Windows Form Designer generated code


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ulServer = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lbServers = new System.Windows.Forms.ComboBox();
            this.lServer = new System.Windows.Forms.Label();
            this.rbRemoteServer = new System.Windows.Forms.RadioButton();
            this.rbLocalServer = new System.Windows.Forms.RadioButton();
            this.lDB = new System.Windows.Forms.Label();
            this.ulStore = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbWA = new System.Windows.Forms.RadioButton();
            this.rbSQL = new System.Windows.Forms.RadioButton();
            this.cbDB = new System.Windows.Forms.ComboBox();
            this.tbUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.White;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.Location = new System.Drawing.Point(12, 26);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(338, 20);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Umístění databáze JetSoft pro Money S5";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnStorno);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Location = new System.Drawing.Point(0, 365);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(383, 50);
            this.panel1.TabIndex = 8;
            // 
            // btnStorno
            // 
            this.btnStorno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStorno.Location = new System.Drawing.Point(286, 13);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(75, 23);
            this.btnStorno.TabIndex = 4;
            this.btnStorno.Text = "Storno";
            this.btnStorno.UseVisualStyleBackColor = true;
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(205, 13);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ulServer
            // 
            this.ulServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulServer.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulServer.GradientHeight = 1;
            this.ulServer.GradientLength = 80;
            this.ulServer.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulServer.LineStartLeft = 0;
            this.ulServer.LineStartTop = 14;
            this.ulServer.Location = new System.Drawing.Point(13, 73);
            this.ulServer.Name = "ulServer";
            this.ulServer.Size = new System.Drawing.Size(312, 15);
            this.ulServer.TabIndex = 25;
            this.ulServer.Text = "Umístění";
            // 
            // lbServers
            // 
            this.lbServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lbServers.DropDownWidth = 251;
            this.lbServers.FormattingEnabled = true;
            this.lbServers.Location = new System.Drawing.Point(122, 141);
            this.lbServers.Name = "lbServers";
            this.lbServers.Size = new System.Drawing.Size(201, 21);
            this.lbServers.TabIndex = 24;
            this.lbServers.SelectedIndexChanged += new System.EventHandler(this.lbServers_SelectedIndexChanged);
            this.lbServers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbServers_Format);
            // 
            // lServer
            // 
            this.lServer.AutoSize = true;
            this.lServer.Location = new System.Drawing.Point(78, 144);
            this.lServer.Name = "lServer";
            this.lServer.Size = new System.Drawing.Size(38, 13);
            this.lServer.TabIndex = 23;
            this.lServer.Text = "Server";
            // 
            // rbRemoteServer
            // 
            this.rbRemoteServer.AutoSize = true;
            this.rbRemoteServer.Location = new System.Drawing.Point(16, 114);
            this.rbRemoteServer.Name = "rbRemoteServer";
            this.rbRemoteServer.Size = new System.Drawing.Size(280, 17);
            this.rbRemoteServer.TabIndex = 22;
            this.rbRemoteServer.TabStop = true;
            this.rbRemoteServer.Text = "Databáze je umístěna na jiném počítači ve firemní síti";
            this.rbRemoteServer.UseVisualStyleBackColor = true;
            this.rbRemoteServer.CheckedChanged += new System.EventHandler(this.rbRemoteServer_CheckedChanged);
            // 
            // rbLocalServer
            // 
            this.rbLocalServer.AutoSize = true;
            this.rbLocalServer.Location = new System.Drawing.Point(16, 91);
            this.rbLocalServer.Name = "rbLocalServer";
            this.rbLocalServer.Size = new System.Drawing.Size(223, 17);
            this.rbLocalServer.TabIndex = 21;
            this.rbLocalServer.TabStop = true;
            this.rbLocalServer.Text = "Databáze je umístěn na lokálním počítači";
            this.rbLocalServer.UseVisualStyleBackColor = true;
            this.rbLocalServer.CheckedChanged += new System.EventHandler(this.rbLocalServer_CheckedChanged);
            // 
            // lDB
            // 
            this.lDB.AutoSize = true;
            this.lDB.Location = new System.Drawing.Point(66, 332);
            this.lDB.Name = "lDB";
            this.lDB.Size = new System.Drawing.Size(53, 13);
            this.lDB.TabIndex = 34;
            this.lDB.Text = "Databáze";
            // 
            // ulStore
            // 
            this.ulStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulStore.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulStore.GradientHeight = 1;
            this.ulStore.GradientLength = 80;
            this.ulStore.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulStore.LineStartLeft = 0;
            this.ulStore.LineStartTop = 14;
            this.ulStore.Location = new System.Drawing.Point(16, 301);
            this.ulStore.Name = "ulStore";
            this.ulStore.Size = new System.Drawing.Size(312, 15);
            this.ulStore.TabIndex = 33;
            this.ulStore.Text = "Databáze JetSoft";
            // 
            // ulLogin
            // 
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLogin.GradientHeight = 1;
            this.ulLogin.GradientLength = 80;
            this.ulLogin.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLogin.LineStartLeft = 0;
            this.ulLogin.LineStartTop = 14;
            this.ulLogin.Location = new System.Drawing.Point(13, 179);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(312, 15);
            this.ulLogin.TabIndex = 32;
            this.ulLogin.Text = "Přihlašovací údaje";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbWA);
            this.panel2.Controls.Add(this.rbSQL);
            this.panel2.Location = new System.Drawing.Point(16, 197);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(345, 36);
            this.panel2.TabIndex = 31;
            // 
            // rbWA
            // 
            this.rbWA.AutoSize = true;
            this.rbWA.Location = new System.Drawing.Point(3, 10);
            this.rbWA.Name = "rbWA";
            this.rbWA.Size = new System.Drawing.Size(152, 17);
            this.rbWA.TabIndex = 6;
            this.rbWA.TabStop = true;
            this.rbWA.Text = "Použít Windows Autorizaci";
            this.rbWA.UseVisualStyleBackColor = true;
            this.rbWA.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // rbSQL
            // 
            this.rbSQL.AutoSize = true;
            this.rbSQL.Location = new System.Drawing.Point(182, 10);
            this.rbSQL.Name = "rbSQL";
            this.rbSQL.Size = new System.Drawing.Size(128, 17);
            this.rbSQL.TabIndex = 7;
            this.rbSQL.TabStop = true;
            this.rbSQL.Text = "Použít SQL autorizaci";
            this.rbSQL.UseVisualStyleBackColor = true;
            this.rbSQL.CheckedChanged += new System.EventHandler(this.rbSQL_CheckedChanged);
            // 
            // cbDB
            // 
            this.cbDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDB.FormattingEnabled = true;
            this.cbDB.Location = new System.Drawing.Point(125, 329);
            this.cbDB.Name = "cbDB";
            this.cbDB.Size = new System.Drawing.Size(188, 21);
            this.cbDB.TabIndex = 30;
            this.cbDB.DropDown += new System.EventHandler(this.cbDB_DropDown);
            this.cbDB.SelectedIndexChanged += new System.EventHandler(this.cbDB_SelectedIndexChanged);
            // 
            // tbUID
            // 
            this.tbUID.AcceptsReturn = true;
            this.tbUID.AcceptsTab = true;
            this.tbUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbUID.LabelSpacing = 8;
            this.tbUID.LabelText = "Přihlašovací jméno";
            this.tbUID.Location = new System.Drawing.Point(122, 239);
            this.tbUID.Name = "tbUID";
            this.tbUID.Size = new System.Drawing.Size(150, 20);
            this.tbUID.TabIndex = 28;
            this.tbUID.TextChanged += new System.EventHandler(this.tbUID_TextChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.AcceptsReturn = true;
            this.tbPassword.AcceptsTab = true;
            this.tbPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbPassword.LabelSpacing = 8;
            this.tbPassword.LabelText = "Heslo";
            this.tbPassword.Location = new System.Drawing.Point(122, 265);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(150, 20);
            this.tbPassword.TabIndex = 29;
            this.tbPassword.TextChanged += new System.EventHandler(this.tbPassword_TextChanged);
            // 
            // MoneyS5FinderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(379, 415);
            this.Controls.Add(this.lDB);
            this.Controls.Add(this.ulStore);
            this.Controls.Add(this.ulLogin);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.cbDB);
            this.Controls.Add(this.tbUID);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.ulServer);
            this.Controls.Add(this.lbServers);
            this.Controls.Add(this.lServer);
            this.Controls.Add(this.rbRemoteServer);
            this.Controls.Add(this.rbLocalServer);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(385, 441);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(385, 441);
            this.Name = "MoneyS5FinderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "JetSoft Money S5";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
