/*
 * Wizard page where the user picks a SQL Server instance, an authentication mode and an existing
 * store database, then passes those choices on as wizard parameters. On first show it looks for a
 * supported local instance and takes the recommended database name from a replacement table. It
 * then fills the database list through the drop-down handler and tries to preselect that name,
 * with actiondisabled keeping message boxes quiet meanwhile. Choosing a database checks it through
 * wizard.DBIsInshopStore, shows its version, and reveals the personal-data key password field for
 * versions from 4.7.9 up. UpdateButtons recomputes whether Next is allowed after each relevant
 * change, and GetNextPageIndex stores the settings when Next is pressed.
 */
using System;
using System.Collections;
using System.Management;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using Quaretix.InShop.Designer.GUI.Components;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Quaretix.InShop.Designer.WizardPages
{
    public class WizzardPage8 : UserControl, IWizardPage
    {
        /// <summary>
        /// Default recommended database name; PageShow replaces it with the &lt;DBNAME&gt; entry of
        /// the replacement table when that entry exists.
        /// </summary>
        private const string MAINDBNAME = "QuaretixInShop2";

        private RadioButton rbLocalServer;
        private Label lDescription;
        private RadioButton rbRemoteServer;
        private Label lServer;
        private ComboBox lbServers;
        private RadioButton rbWA;
        private RadioButton rbSQL;
        private AVLabeledEdit tbPassword;
        private AVLabeledEdit tbUID;
        private ComboBox cbDB;
        private Panel panel1;
        private UnderlineLabel ulLogin;
        private UnderlineLabel ulStore;
        private Label lDB;
        private UnderlineLabel ulServer;
        private CheckBox chbPassShow;
        private Label lblVersion;
        private AVLabeledEdit tbPersonalDataKeyPassword;
        private CheckBox chbPassShow2;



        /// <summary>
        /// Supported instance found on the local machine at first show, or null. The local-server
        /// branches read its FullName, which is why PageShow disables rbLocalServer when it is
        /// null.
        /// </summary>
        SQLServerInstanceInfo localserver = null;
        /// <summary>
        /// Set through the IWizardPage properties. This field and infrastructure are used without
        /// null checks, so both must be assigned before PageShow or UpdateGUI runs.
        /// </summary>
        Wizard wizard = null;
        Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// True only while PageShow fills and preselects the database list itself. During that time
        /// cbDB_DropDown and cbDB_SelectedIndexChanged skip their message boxes, so automatic
        /// detection fails quietly.
        /// </summary>
        bool actiondisabled = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public WizzardPage8()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enables Next only when every required input is filled: a database always, a server name
        /// in remote mode, and a user name with SQL authentication. Example: remote mode with SQL
        /// auth, server "SRV" and a database chosen, but tbUID empty, gives false. The password is
        /// never required.
        /// </summary>
        private void UpdateButtons()
        {
            bool b = false;

            // In local mode the server comes from localserver, so lbServers is not checked.
            if (rbLocalServer.Checked)
            {
                if (rbWA.Checked)
                    b = cbDB.Text != string.Empty;
                else
                    b = (cbDB.Text != string.Empty) && (tbUID.Text != string.Empty);
            }
            else
            {
                if (rbWA.Checked)
                    b = (lbServers.Text != string.Empty) && (cbDB.Text != string.Empty);
                else
                    b = (lbServers.Text != string.Empty) && (cbDB.Text != string.Empty) && (tbUID.Text != string.Empty);
            }

            // Only the third argument depends on the form state.
            wizard.UpdateWizardButtons(true, true, b);
        }//UpdateButtons

        #region IWizardPage Members

        /// <summary>
        /// Detection and list filling run only on the first show; every show, first or not, ends by
        /// refreshing the buttons.
        /// </summary>
        void IWizardPage.PageShow(bool firstShow)
        {
            if (firstShow)
            {
                try
                {
                    // The outer finally restores the cursor even if detection or list filling
                    // throws.
                    Cursor = Cursors.WaitCursor;

                    // Checked means masked (see chbPassShow_CheckedChanged), so the SQL password
                    // starts hidden.
                    chbPassShow.Checked = true;

                    //initialize
                    rbWA.Checked = true;
                    // Null means no supported local instance; the else branch then forces remote
                    // mode.
                    localserver = wizard.GetSupportedSQLServerInstanceOnLocalMachine();
                    if (localserver != null)
                    {

                        // Both radio buttons are wired to rbRemoteServer_CheckedChanged, so this
                        // also disables lbServers.
                        rbLocalServer.Checked = true;

                        // doporuèena databáze  
                        string DBNAME_REP = MAINDBNAME;
                        // The replacement file is looked up one folder above ApplicationRoot, in
                        // UpgradeDB.
                        Hashtable repTable = CommandExecutor.GetReplTable(Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, @"..\UpgradeDB\installdb.sql.rep"));
                        if (repTable.ContainsKey("<DBNAME>"))
                            DBNAME_REP = repTable["<DBNAME>"].ToString();

                        // pokusím se získat informace o instancích na serveru
                        try
                        {
                            // Set before calling the drop-down handler directly, so a failed login
                            // during detection shows no error box and offers no elevated restart.
                            // The finally clears it even when an exception is thrown.
                            actiondisabled = true;
                            // Lists the databases on the local server with Windows authentication,
                            // since rbWA was checked above.
                            cbDB_DropDown(this, EventArgs.Empty);

                            // FindString finds the first item that starts with the text, ignoring
                            // case. With "QuaretixInShop2" as the name, a database
                            // "QuaretixInShop2Test" listed earlier would be picked. Selecting it
                            // runs cbDB_SelectedIndexChanged while actiondisabled is still true,
                            // so a database that is not a store is rejected without a message box.
                            int dbindex = cbDB.FindString(DBNAME_REP);
                            // FindString returns -1 when no item matches; the description then
                            // says that no updatable store was detected.
                            if (dbindex > -1)
                            {
                                cbDB.SelectedIndex = dbindex;
                                rbWA.Checked = true;
                                // The format string receives the recommended database name as {0}.
                                lDescription.Text = String.Format(infrastructure.LanguageManager.GetString(2276), DBNAME_REP); //Byl detekován obchodní sklad {0}, který je možné automaticky aktualizovat. Pokud chcete aktualizovat jiný, zvolte jej pøíslušným ovládacím prvkem na této stránce.
                            }
                            else
                            {
                                lDescription.Text = infrastructure.LanguageManager.GetString(2277); //Pøi automatické detekci nebyl nalezen sklad, který by bylo možné automaticky aktualizovat. Pokud po aktualizaci zprovoznìní nevyžaduje, bude pauštìn instalátor v reimu pro instalci nového skladu.
                            }

                        }
                        finally
                        {
                            actiondisabled = false;
                        }
                    }
                    else
                    {
                        // With no supported local instance the local option cannot be chosen, and
                        // remote mode with Windows authentication is preset.
                        rbLocalServer.Enabled = false;
                        rbRemoteServer.Checked = true;
                        rbWA.Checked = true;
                        lDescription.Text = infrastructure.LanguageManager.GetString(2278); //Pøi automatické detekci nemùže být instalátor automaticky zaktualizován, protože není nikde nainstalován.Pokud hodláte instalaci provést na lokálním poèítaèi, nainstalujte si nejprve Microsoft SQL Server.
                    }


                    // naplním combobox serverù
                    lbServers.BeginUpdate();
                    try
                    {
                        // Only instances whose version passes IsSuportedSQLVersion are listed, and
                        // the first is preselected when any remain. Items are
                        // SQLServerInstanceInfo objects whose text comes from lbServers_Format.
                        lbServers.Items.Clear();
                        foreach (SQLServerInstanceInfo info in wizard.SqlServerInstances)
                            if (SQLInstaller.IsSuportedSQLVersion(info.Version))
                                lbServers.Items.Add(info);

                        if (lbServers.Items.Count > 0)
                            lbServers.SelectedIndex = 0;
                    }
                    finally
                    {
                        lbServers.EndUpdate();
                    }
                }
                finally { Cursor = Cursors.Default; }
            }

            UpdateButtons();
        }//PageShow

        /// <summary>
        /// Fills the captions with localized strings fetched by numeric id, which needs
        /// infrastructure to be set.
        /// </summary>
        void IWizardPage.UpdateGUI()
        {
            ulLogin.Text = infrastructure.LanguageManager.GetString(1681); //Pøihlašovací údaje
            ulServer.Text = infrastructure.LanguageManager.GetString(2291); //Umístìní datového skladu
            ulStore.Text = infrastructure.LanguageManager.GetString(2293); //Datový sklad

            rbLocalServer.Text = infrastructure.LanguageManager.GetString(2289); //Datový sklad je umístìn na lokálním poèítaèi
            rbRemoteServer.Text = infrastructure.LanguageManager.GetString(2290); // Datový sklad je umístìn na jiném poèítaèi ve firemní síti 
            lServer.Text = infrastructure.LanguageManager.GetString(2292); //Server
            lDB.Text = infrastructure.LanguageManager.GetString(2294); //Databáze
            rbSQL.Text = infrastructure.LanguageManager.GetString(2280); //SQLAutentizace
            rbWA.Text = infrastructure.LanguageManager.GetString(2279); //WindowsAutentizace

            tbUID.LabelText = infrastructure.LanguageManager.GetString(1682);
            tbPassword.LabelText = infrastructure.LanguageManager.GetString(1683);
            chbPassShow.Text = infrastructure.LanguageManager.GetString(2733);
        }//UpdateGUI

        /// <summary>
        /// Back returns page 1 and stores nothing. Next writes the return indices, server,
        /// credentials, database and personal-data key password into the wizard's internal
        /// parameters and returns page 6.
        /// </summary>
        int IWizardPage.GetNextPageIndex(bool nextBottonPressed)
        {
            if (!nextBottonPressed) return 1;

            wizard.AddToInternalParameters("OkayIndex", 10);
            wizard.AddToInternalParameters("ReturnIndex", 9);

            //store name
            if (rbLocalServer.Checked)
            {
                // Local mode uses the detected instance. Remote mode uses the selected item's
                // FullName, or the typed text when no item is selected.
                wizard.AddToInternalParameters("ServerName", localserver.FullName);
            }
            else
                wizard.AddToInternalParameters("ServerName", lbServers.SelectedItem != null ? (lbServers.SelectedItem as SQLServerInstanceInfo).FullName : lbServers.Text);

            // UID and PWD are stored even under Windows authentication; the WA flag tells which of
            // them applies.
            wizard.AddToInternalParameters("UID", tbUID.Text);
            wizard.AddToInternalParameters("PWD", tbPassword.Text);
            wizard.AddToInternalParameters("WA", rbWA.Checked);
            // StoreName and StoreDB both receive the database name.
            wizard.AddToInternalParameters("StoreName", cbDB.Text);
            wizard.AddToInternalParameters("StoreDB", cbDB.Text);

            string pdk = string.Empty;
            // The key password is passed, trimmed, only while its field is visible, which means
            // the selected store is version 4.7.9 or later. Otherwise an empty string is stored.
            if (tbPersonalDataKeyPassword.Visible) pdk = tbPersonalDataKeyPassword.Text.Trim();
            wizard.AddToInternalParameters("PersonalDataKeyPassword", pdk);

            return 6;
        }//GetNextPageIndex

        Quaretix.InShop.Designer.Modules.DesignerInfrastructure IWizardPage.Infrastructure
        {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }

        Wizard IWizardPage.Wizard
        {
            get { return this.wizard; }
            set { this.wizard = value; }
        }
        #endregion

        /// <summary>
        /// Wired to tbUID, since SQL authentication requires a user name before Next is enabled.
        /// </summary>
        private void avLabeledEdit2_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }//avLabeledEdit2_TextChanged

        private void avLabeledEdit1_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only rbWA is wired, but rbWA and rbSQL share panel1, so switching to rbSQL unchecks rbWA
        /// and still raises this handler. The credential fields are editable only with SQL
        /// authentication.
        /// </summary>
        private void rbWA_CheckedChanged(object sender, EventArgs e)
        {
            tbUID.Enabled = rbSQL.Checked;
            tbPassword.Enabled = rbSQL.Checked;
            chbPassShow.Enabled = rbSQL.Checked;

            UpdateButtons();
        }//rbWA_CheckedChanged

        /// <summary>
        /// Builds the display text for a server item. Example: FullName "srv\sql" with Version
        /// "15.0" shows as "SRV\SQL  (15.0)". A local "(local)" entry, matched case-insensitively,
        /// shows a localized name instead, and an empty version shows localized text inside the
        /// parentheses.
        /// </summary>
        private void lbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            SQLServerInstanceInfo ssii = (SQLServerInstanceInfo)e.ListItem;
            string nazev;
            if ((ssii.IsLocal) && (String.Compare(ssii.FullName, "(local)", true) == 0))
            {
                nazev = infrastructure.LanguageManager.GetString(1709);
            }
            else
                nazev = ssii.FullName.ToUpper();
            if (ssii.Version != string.Empty)
                nazev = nazev + "  (" + ssii.Version + ")";
            else
                nazev = nazev + "  (" + infrastructure.LanguageManager.GetString(1661) + ")";

            e.Value = nazev;

        }//lbServers_Format

        /// <summary>
        /// Only the buttons are refreshed; the database list is reread from the chosen server the
        /// next time cbDB drops down.
        /// </summary>
        private void cbServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }//cbServer_SelectedIndexChanged

        /// <summary>
        /// Makes the same server choice as GetNextPageIndex: in remote mode the selected instance's
        /// FullName or the typed text, otherwise the detected local instance.
        /// </summary>
        private string GetSelectedServerName()
        {
            string servername = string.Empty;


            if (rbRemoteServer.Checked)
                servername = lbServers.SelectedItem is SQLServerInstanceInfo ? (lbServers.SelectedItem as SQLServerInstanceInfo).FullName : lbServers.Text;
            else
                servername = localserver.FullName;

            return servername;
        }//GetSelectedServerName

        /// <summary>
        /// Rereads the database list from the current server and credentials every time the list
        /// opens, so changes to the server or login take effect on the next open.
        /// </summary>
        private void cbDB_DropDown(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                string servername = GetSelectedServerName();
                // ReadDB takes the password before the user name.
                string[] dbs = wizard.ReadDB(servername, rbWA.Checked, tbPassword.Text, tbUID.Text);
                cbDB.BeginUpdate();
                try
                {
                    // The list is cleared only after ReadDB returns, so after a failure the
                    // previous items stay.
                    cbDB.Items.Clear();
                    foreach (string db in dbs)
                        cbDB.Items.Add(db);
                }
                finally
                {
                    cbDB.EndUpdate();
                }
            }
            catch (SqlException sqlex)
            {
                if (!actiondisabled)
                {
                    // When running as administrator, or when elevation is disallowed, only the
                    // error is shown. Otherwise the user may choose to restart the program
                    // elevated.
                    if (OSSecurity.IsAdmin() || !OSSecurity.RightsElevationAllowed)    // pokud program bìží jako Admin anebo RE zakázáno, klasické zobrazení hlášky s chybou
                    {
                        MessageBox.Show(sqlex.Message, sqlex.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.OK, MessageBoxIcon.Error); // Chyba pøihlášení k SQL
                    }
                    else
                    {
                        DialogResult dr = MessageBox.Show(infrastructure.LanguageManager.GetString(3502) + "\n" + sqlex.Number + "\n" + sqlex.Message, infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                        if (dr == DialogResult.Yes)
                        {
                            // The application exits only when RestartElevated returns true.
                            if (OSSecurity.RestartElevated())
                            {
                                Application.Exit();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception is shown as a plain error unless detection is running.
                if (!actiondisabled)
                    MessageBox.Show(ex.Message, infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.OK, MessageBoxIcon.Error); // Chyba pøihlášení k SQL
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // Runs whether or not reading the list succeeded.
            UpdateButtons();

        }//cbDB_DropDown

        /// <summary>
        /// Wired to both radio buttons, so it runs on each toggle; the server list is editable only
        /// in remote mode.
        /// </summary>
        private void rbRemoteServer_CheckedChanged(object sender, EventArgs e)
        {
            lbServers.Enabled = rbRemoteServer.Checked;
            UpdateButtons();

        }//rbRemoteServer_CheckedChanged

        private void label4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Validates the chosen database and shows its version; a database that is not a store is
        /// deselected.
        /// </summary>
        private void cbDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((cbDB.SelectedItem != null))
            {
                Version version;
                // DBIsInshopStore reports the store version through the out parameter when the
                // check passes.
                if (!wizard.DBIsInshopStore(cbDB.SelectedItem.ToString(), GetSelectedServerName(), rbWA.Checked, tbPassword.Text, tbUID.Text, out version))
                {
                    // databaze není obchodní sklad
                    chbPassShow2.Visible = false;
                    tbPersonalDataKeyPassword.Visible = false;
                    lblVersion.Text = "—";
                    if (!actiondisabled)
                        MessageBox.Show(infrastructure.LanguageManager.GetString(2283), infrastructure.LanguageManager.GetString(2284), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Clearing the selection raises this handler again with no selected item. That
                    // run skips the check and only updates the buttons, leaving Next disabled
                    // because cbDB.Text is empty.
                    cbDB.SelectedItem = null;
                }
                else
                {
                    lblVersion.Text = version.ToString();
                    // Version compares component by component: 4.7.10 is at least 4.7.9 and shows
                    // the key password field, while 4.7.8 hides it.
                    bool show = (version >= new Version("4.7.9"));
                    chbPassShow2.Visible = show;
                    tbPersonalDataKeyPassword.Visible = show;
                }
            }


            UpdateButtons();
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void underlineLabel1_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checked masks the SQL password; unchecked shows it in plain text.
        /// </summary>
        private void chbPassShow_CheckedChanged(object sender, EventArgs e)
        {
            if (chbPassShow.Checked)
            {
                tbPassword.UseSystemPasswordChar = true;
            }
            else
            {
                tbPassword.UseSystemPasswordChar = false;
            }
        }

        /// <summary>
        /// Works the same way for the personal-data key password.
        /// </summary>
        private void chbPassShow2_CheckedChanged(object sender, EventArgs e)
        {
            if (chbPassShow2.Checked)
            {
                tbPersonalDataKeyPassword.UseSystemPasswordChar = true;
            }
            else
            {
                tbPersonalDataKeyPassword.UseSystemPasswordChar = false;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbLocalServer = new System.Windows.Forms.RadioButton();
            this.lDescription = new System.Windows.Forms.Label();
            this.rbRemoteServer = new System.Windows.Forms.RadioButton();
            this.lServer = new System.Windows.Forms.Label();
            this.lbServers = new System.Windows.Forms.ComboBox();
            this.rbWA = new System.Windows.Forms.RadioButton();
            this.rbSQL = new System.Windows.Forms.RadioButton();
            this.cbDB = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ulStore = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lDB = new System.Windows.Forms.Label();
            this.ulServer = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.chbPassShow = new System.Windows.Forms.CheckBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.tbPersonalDataKeyPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.chbPassShow2 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbLocalServer
            // 
            this.rbLocalServer.AutoSize = true;
            this.rbLocalServer.Location = new System.Drawing.Point(20, 83);
            this.rbLocalServer.Name = "rbLocalServer";
            this.rbLocalServer.Size = new System.Drawing.Size(239, 17);
            this.rbLocalServer.TabIndex = 0;
            this.rbLocalServer.TabStop = true;
            this.rbLocalServer.Text = "Datový sklad je umístěn na lokálním počítači";
            this.rbLocalServer.UseVisualStyleBackColor = true;
            this.rbLocalServer.CheckedChanged += new System.EventHandler(this.rbRemoteServer_CheckedChanged);
            // 
            // lDescription
            // 
            this.lDescription.AutoSize = true;
            this.lDescription.Location = new System.Drawing.Point(17, 0);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(35, 13);
            this.lDescription.TabIndex = 1;
            this.lDescription.Text = "label1";
            // 
            // rbRemoteServer
            // 
            this.rbRemoteServer.AutoSize = true;
            this.rbRemoteServer.Location = new System.Drawing.Point(20, 106);
            this.rbRemoteServer.Name = "rbRemoteServer";
            this.rbRemoteServer.Size = new System.Drawing.Size(290, 17);
            this.rbRemoteServer.TabIndex = 2;
            this.rbRemoteServer.TabStop = true;
            this.rbRemoteServer.Text = "Datový sklad je umístěn na jiném počítači ve firemní síti";
            this.rbRemoteServer.UseVisualStyleBackColor = true;
            this.rbRemoteServer.CheckedChanged += new System.EventHandler(this.rbRemoteServer_CheckedChanged);
            // 
            // lServer
            // 
            this.lServer.AutoSize = true;
            this.lServer.Location = new System.Drawing.Point(94, 136);
            this.lServer.Name = "lServer";
            this.lServer.Size = new System.Drawing.Size(38, 13);
            this.lServer.TabIndex = 3;
            this.lServer.Text = "Server";
            this.lServer.Click += new System.EventHandler(this.label2_Click);
            // 
            // lbServers
            // 
            this.lbServers.FormattingEnabled = true;
            this.lbServers.Location = new System.Drawing.Point(138, 133);
            this.lbServers.Name = "lbServers";
            this.lbServers.Size = new System.Drawing.Size(201, 21);
            this.lbServers.TabIndex = 4;
            this.lbServers.SelectedIndexChanged += new System.EventHandler(this.cbServer_SelectedIndexChanged);
            this.lbServers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbServers_Format);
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
            // 
            // cbDB
            // 
            this.cbDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDB.FormattingEnabled = true;
            this.cbDB.Location = new System.Drawing.Point(138, 304);
            this.cbDB.Name = "cbDB";
            this.cbDB.Size = new System.Drawing.Size(188, 21);
            this.cbDB.TabIndex = 13;
            this.cbDB.DropDown += new System.EventHandler(this.cbDB_DropDown);
            this.cbDB.SelectedIndexChanged += new System.EventHandler(this.cbDB_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbWA);
            this.panel1.Controls.Add(this.rbSQL);
            this.panel1.Location = new System.Drawing.Point(20, 180);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(345, 36);
            this.panel1.TabIndex = 14;
            // 
            // tbUID
            // 
            this.tbUID.AcceptsReturn = true;
            this.tbUID.AcceptsTab = true;
            this.tbUID.ClearButtonVisible = false;
            this.tbUID.ClearOnBack = false;
            this.tbUID.EmptyText = "";
            this.tbUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbUID.LabelSpacing = 8;
            this.tbUID.LabelText = "Přihlašovací jméno";
            this.tbUID.Location = new System.Drawing.Point(138, 222);
            this.tbUID.Name = "tbUID";
            this.tbUID.Size = new System.Drawing.Size(150, 20);
            this.tbUID.TabIndex = 11;
            this.tbUID.TextChanged += new System.EventHandler(this.avLabeledEdit2_TextChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.AcceptsReturn = true;
            this.tbPassword.AcceptsTab = true;
            this.tbPassword.ClearButtonVisible = false;
            this.tbPassword.ClearOnBack = false;
            this.tbPassword.EmptyText = "";
            this.tbPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbPassword.LabelSpacing = 8;
            this.tbPassword.LabelText = "Heslo";
            this.tbPassword.Location = new System.Drawing.Point(138, 248);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(150, 20);
            this.tbPassword.TabIndex = 12;
            this.tbPassword.TextChanged += new System.EventHandler(this.avLabeledEdit1_TextChanged);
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
            this.ulLogin.Location = new System.Drawing.Point(17, 162);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(312, 15);
            this.ulLogin.TabIndex = 17;
            this.ulLogin.Text = "Prihlasovaci udaje";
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
            this.ulStore.Location = new System.Drawing.Point(17, 276);
            this.ulStore.Name = "ulStore";
            this.ulStore.Size = new System.Drawing.Size(312, 15);
            this.ulStore.TabIndex = 18;
            this.ulStore.Text = "Datový sklad";
            this.ulStore.Click += new System.EventHandler(this.underlineLabel1_Click);
            // 
            // lDB
            // 
            this.lDB.AutoSize = true;
            this.lDB.Location = new System.Drawing.Point(79, 307);
            this.lDB.Name = "lDB";
            this.lDB.Size = new System.Drawing.Size(53, 13);
            this.lDB.TabIndex = 19;
            this.lDB.Text = "Databáze";
            this.lDB.Click += new System.EventHandler(this.label1_Click);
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
            this.ulServer.Location = new System.Drawing.Point(17, 65);
            this.ulServer.Name = "ulServer";
            this.ulServer.Size = new System.Drawing.Size(312, 15);
            this.ulServer.TabIndex = 20;
            this.ulServer.Text = "Umístění datového skladu";
            // 
            // chbPassShow
            // 
            this.chbPassShow.AutoSize = true;
            this.chbPassShow.Location = new System.Drawing.Point(295, 250);
            this.chbPassShow.Name = "chbPassShow";
            this.chbPassShow.Size = new System.Drawing.Size(56, 17);
            this.chbPassShow.TabIndex = 23;
            this.chbPassShow.Text = "Skryto";
            this.chbPassShow.UseVisualStyleBackColor = true;
            this.chbPassShow.CheckedChanged += new System.EventHandler(this.chbPassShow_CheckedChanged);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(332, 307);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(16, 13);
            this.lblVersion.TabIndex = 19;
            this.lblVersion.Text = "---";
            this.lblVersion.Click += new System.EventHandler(this.label1_Click);
            // 
            // tbPersonalDataKeyPassword
            // 
            this.tbPersonalDataKeyPassword.AcceptsReturn = true;
            this.tbPersonalDataKeyPassword.AcceptsTab = true;
            this.tbPersonalDataKeyPassword.ClearButtonVisible = false;
            this.tbPersonalDataKeyPassword.ClearOnBack = false;
            this.tbPersonalDataKeyPassword.EmptyText = "";
            this.tbPersonalDataKeyPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbPersonalDataKeyPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbPersonalDataKeyPassword.LabelSpacing = 8;
            this.tbPersonalDataKeyPassword.LabelText = "Heslo k osobním údajům";
            this.tbPersonalDataKeyPassword.Location = new System.Drawing.Point(138, 331);
            this.tbPersonalDataKeyPassword.Name = "tbPersonalDataKeyPassword";
            this.tbPersonalDataKeyPassword.Size = new System.Drawing.Size(184, 20);
            this.tbPersonalDataKeyPassword.TabIndex = 12;
            this.tbPersonalDataKeyPassword.TextChanged += new System.EventHandler(this.avLabeledEdit1_TextChanged);
            // 
            // chbPassShow2
            // 
            this.chbPassShow2.AutoSize = true;
            this.chbPassShow2.Location = new System.Drawing.Point(328, 333);
            this.chbPassShow2.Name = "chbPassShow2";
            this.chbPassShow2.Size = new System.Drawing.Size(56, 17);
            this.chbPassShow2.TabIndex = 23;
            this.chbPassShow2.Text = "Skryto";
            this.chbPassShow2.UseVisualStyleBackColor = true;
            this.chbPassShow2.CheckedChanged += new System.EventHandler(this.chbPassShow2_CheckedChanged);
            // 
            // WizzardPage8
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chbPassShow2);
            this.Controls.Add(this.chbPassShow);
            this.Controls.Add(this.ulServer);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lDB);
            this.Controls.Add(this.ulStore);
            this.Controls.Add(this.ulLogin);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbDB);
            this.Controls.Add(this.tbUID);
            this.Controls.Add(this.tbPersonalDataKeyPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lbServers);
            this.Controls.Add(this.lServer);
            this.Controls.Add(this.rbRemoteServer);
            this.Controls.Add(this.lDescription);
            this.Controls.Add(this.rbLocalServer);
            this.Name = "WizzardPage8";
            this.Size = new System.Drawing.Size(400, 369);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
