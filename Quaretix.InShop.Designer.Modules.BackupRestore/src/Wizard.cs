/*
 * Windows Forms dialog that backs up the shop database or, in BOTH mode, restores it from a .bak
 * file. The start button hands off to one of two paths. RunBackup starts WizardPages.Backup
 * asynchronously and finishes in its completion callback. RunRestore asks for confirmation and
 * calls SqlBackupRestoreHelper synchronously. Both paths get the server-side file name from
 * GetServerFileName, which for a remote server creates a temporary share and records it in
 * sharedFolder, so RemoveSharedFolder must follow each run. SetRunning(true) and SetRunning(false)
 * bracket every run and lock the controls in between.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.BackupRestore
{
    /// <summary>
    /// Pruvodce zalohou (a v rezimu BOTH i obnovou) databaze obchodu. Zalohu dela WizardPages.Backup na pozadi, obnovu
    /// SqlBackupRestoreHelper.RestoreDatabase. Neni-li SQL Server na tomto pocitaci, jde soubor zalohy pres sdilenou
    /// slozku "inshop$", do ktere SQL Server zapisuje a ze ktere cte.
    /// </summary>
    public class Wizard : Form
    {
        /// <summary>
        /// BACKUP hides both radio buttons and makes RestoreSelected always false, so only a backup
        /// can be started.
        /// </summary>
        public enum EnumMode
        {
            /// <summary>jen zaloha</summary>
            BACKUP,
            /// <summary>zaloha i obnova</summary>
            BOTH
        }

        /// <summary>
        /// Identifikator souboru zalohy: s verzi databaze tvori popis media zalohy a je poslednimi bajty souboru,
        /// za info sektorem (XML a jeho delka).
        /// </summary>
        public const string BACKUP_FILE_IDENTIFIER = "INSHOPBACKUP";

        private DesignerInfrastructure infrastructure;
        private EnumMode mode;
        /// <summary>sdilena slozka pro vzdaleny SQL Server, dokud zaloha nebo obnova bezi; jinak null</summary>
        private string sharedFolder;

        private RadioButton rbBackup;
        private RadioButton rbRestore;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Label lblDescription;
        private TextBox txtDescription;
        private CheckBox chbPersonalPassword;
        private ProgressBar progressBar;
        private Label lblResult;
        private Button btnStart;
        private Button btnClose;

        public Wizard(DesignerInfrastructure infrastructure, EnumMode mode)
        {
            this.infrastructure = infrastructure;
            this.mode = mode;
            InitializeComponent();

            Text = infrastructure.LanguageManager.GetString(1823);
            rbRestore.Visible = mode == EnumMode.BOTH;
            rbBackup.Visible = mode == EnumMode.BOTH;
            // Backup can be disabled for this instance; BACKUP mode still checks the backup
            // choice, while BOTH mode with backups disabled defaults to restore.
            rbBackup.Enabled = InstanceInfo.CreateBackupEnabled;
            rbBackup.Checked = InstanceInfo.CreateBackupEnabled || mode == EnumMode.BACKUP;
            rbRestore.Checked = !rbBackup.Checked;
            // The checkbox appears only when a personal-data password is set, and RunBackup reads
            // its value only while it is visible.
            chbPersonalPassword.Visible = !string.IsNullOrEmpty(infrastructure.BusinessCore.PersonalDataKeyPassword);
            UpdateControls();
        }

        /// <summary>
        /// Also requires BOTH mode, so in BACKUP mode a stale rbRestore state can never select a
        /// restore.
        /// </summary>
        private bool RestoreSelected
        {
            get { return mode == EnumMode.BOTH && rbRestore.Checked; }
        }

        private void UpdateControls()
        {
            lblDescription.Visible = txtDescription.Visible = !RestoreSelected;
            chbPersonalPassword.Enabled = !RestoreSelected;
            btnStart.Text = RestoreSelected ? "Obnovit" : "Zálohovat";
            // Clearing the result drops the previous run's message whenever the mode changes.
            lblResult.Text = string.Empty;
        }

        private void SetRunning(bool running)
        {
            btnStart.Enabled = btnBrowse.Enabled = btnClose.Enabled = rbBackup.Enabled = rbRestore.Enabled = !running;
            // Re-enabling every control would also enable the backup choice when backups are
            // disabled, so it is reset to the instance setting.
            if (!running)
                rbBackup.Enabled = InstanceInfo.CreateBackupEnabled;
            UseWaitCursor = running;
            progressBar.Value = 0;
        }

        /// <summary>
        /// Soubor, ktery cte nebo zapisuje SQL Server: soubor sam, je-li SQL Server na tomto pocitaci, jinak jeho jmeno
        /// ve sdilene slozce (ta se pritom zalozi).
        /// </summary>
        private string GetServerFileName(SqlBackupRestoreHelper helper, string fileName)
        {
            if (helper.IsSqlServerOnLocalMachine())
                return fileName;
            // Only the remote case sets sharedFolder; local runs leave it null, so
            // RemoveSharedFolder then does nothing.
            sharedFolder = Path.Combine(Path.GetTempPath(), "InShopBackup");
            helper.CreateSharedFolder(sharedFolder);
            return helper.GetShareFullFileName(Path.GetFileName(fileName));
        }

        private void RemoveSharedFolder(SqlBackupRestoreHelper helper)
        {
            if (sharedFolder != null)
                helper.DeleteSharedFolder(sharedFolder);
            sharedFolder = null;
        }

        private void RunBackup()
        {
            SqlBackupRestoreHelper helper = new SqlBackupRestoreHelper(infrastructure);
            // Called before SetRunning so the share exists before the backup starts; the backup
            // receives both the chosen path and the path SQL Server uses.
            string initialBackup = GetServerFileName(helper, txtFile.Text);
            SetRunning(true);
            WizardPages.Backup backup = new WizardPages.Backup(infrastructure, false, txtFile.Text, initialBackup, 0, txtDescription.Text, chbPersonalPassword.Visible && chbPersonalPassword.Checked);
            backup.RunBackupAsync(backup_RunWorkerCompleted, backup_ProgressChanged, new SqlBackupRestoreQuietMode(false));
        }

        private void backup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar rejects values outside its 0–100 range, so progress is clamped: 120
            // shows as 100, -5 as 0.
            progressBar.Value = Math.Min(Math.Max(e.ProgressPercentage, 0), 100);
            if (e.UserState is string)
                lblResult.Text = (string)e.UserState;
        }

        private void backup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on every completion, success or failure, so the temporary share is removed
            // whatever the outcome.
            RemoveSharedFolder(new SqlBackupRestoreHelper(infrastructure));
            SetRunning(false);
            // Success needs no error and a Result that is the boolean true; otherwise lblResult
            // keeps the last progress text.
            if (e.Error == null && e.Result is bool && (bool)e.Result)
                lblResult.Text = infrastructure.LanguageManager.GetString(1870);
        }

        private void RunRestore()
        {
            // Checked before any server work, so no share is created for a missing file.
            if (!File.Exists(txtFile.Text))
            {
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), "Soubor zálohy " + txtFile.Text + " neexistuje.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), "Databáze obchodu bude přepsána zálohou " + txtFile.Text + ". Pokračovat?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            SqlBackupRestoreHelper helper = new SqlBackupRestoreHelper(infrastructure);
            // Percentages from the restore are clamped the same way as backup progress.
            helper.Progress += delegate(object sender, int percentage) { progressBar.Value = Math.Min(Math.Max(percentage, 0), 100); };
            SetRunning(true);
            bool restored;
            try
            {
                string serverFileName = GetServerFileName(helper, txtFile.Text);
                // GetServerFileName returns the path unchanged only for a local server, so
                // equality selects the direct restore.
                if (serverFileName == txtFile.Text)
                    restored = helper.RestoreDatabase(txtFile.Text);
                else
                {
                    // Remote server: the file is copied into the share, overwriting an earlier
                    // copy, so the server can read it under its share name; the original directory
                    // is passed to the restore as well.
                    File.Copy(txtFile.Text, Path.Combine(sharedFolder, Path.GetFileName(txtFile.Text)), true);
                    restored = helper.RestoreDatabase(Path.GetDirectoryName(txtFile.Text), serverFileName);
                }
            }
            finally
            {
                // Removes the share and unlocks the form even when copying or restoring throws;
                // the exception then propagates and the success message is skipped.
                RemoveSharedFolder(helper);
                SetRunning(false);
            }
            if (restored)
                lblResult.Text = "Záloha byla obnovena.";
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only paths are ignored; a non-blank path is used untrimmed.
            if (txtFile.Text.Trim() == string.Empty)
                return;
            if (RestoreSelected)
                RunRestore();
            else
                RunBackup();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Restore needs an existing file, hence OpenFileDialog; backup picks a target name
            // with SaveFileDialog. The using block disposes whichever one was created.
            FileDialog dialog = RestoreSelected ? (FileDialog)new OpenFileDialog() : new SaveFileDialog();
            using (dialog)
            {
                dialog.Filter = "*.bak|*.bak|*.*|*.*";
                dialog.FileName = txtFile.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Only rbBackup is wired here; the two radio buttons share the form and uncheck each
        /// other, so rbBackup changes on every switch.
        /// </summary>
        private void rbMode_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// btnStart is the AcceptButton, so Enter starts the selected run.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbBackup = new System.Windows.Forms.RadioButton();
            this.rbRestore = new System.Windows.Forms.RadioButton();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.chbPersonalPassword = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbBackup
            // 
            this.rbBackup.Location = new System.Drawing.Point(12, 12);
            this.rbBackup.Name = "rbBackup";
            this.rbBackup.Size = new System.Drawing.Size(180, 20);
            this.rbBackup.Text = "Zálohovat databázi";
            this.rbBackup.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            // 
            // rbRestore
            // 
            this.rbRestore.Location = new System.Drawing.Point(200, 12);
            this.rbRestore.Name = "rbRestore";
            this.rbRestore.Size = new System.Drawing.Size(180, 20);
            this.rbRestore.Text = "Obnovit databázi ze zálohy";
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(12, 44);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(100, 20);
            this.lblFile.Text = "Soubor zálohy:";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(115, 42);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(260, 20);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(380, 41);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 22);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 74);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(100, 20);
            this.lblDescription.Text = "Popis:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(115, 72);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(295, 20);
            // 
            // chbPersonalPassword
            // 
            this.chbPersonalPassword.Location = new System.Drawing.Point(115, 100);
            this.chbPersonalPassword.Name = "chbPersonalPassword";
            this.chbPersonalPassword.Size = new System.Drawing.Size(295, 20);
            this.chbPersonalPassword.Text = "Uložit i heslo k osobním údajům";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 130);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(398, 20);
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(12, 156);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(398, 20);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(244, 186);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(80, 25);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(330, 186);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.Text = "Zavřít";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Wizard
            // 
            this.AcceptButton = this.btnStart;
            this.ClientSize = new System.Drawing.Size(422, 223);
            this.Controls.Add(this.rbBackup);
            this.Controls.Add(this.rbRestore);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.chbPersonalPassword);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
