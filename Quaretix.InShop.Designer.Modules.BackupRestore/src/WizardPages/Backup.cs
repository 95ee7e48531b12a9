/*
 * Runs a database backup on a BackgroundWorker and, if it succeeds, records its metadata: in
 * remote mode as a row inserted through a stored procedure, otherwise by moving the backup and its
 * filestream files to the target path and appending an XML info sector to the backup file.
 * RunBackupAsync attaches the caller's progress and completion handlers and passes the quiet-mode
 * settings as the worker argument. bw_DoWork copies those settings into _sqlBRQM and builds the
 * helper, whose progress events reach the caller through helper_Progress. Each error path either
 * calls the quiet-mode Log delegate or shows a dialog or sends a protocol, depending on Quiet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Quaretix.InShop.Codebooks;
using Quaretix.InShop.CacheManager;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages
{
    /// <summary>
    /// Holds the parameters of one backup run; the constructor only stores them and nothing runs
    /// until RunBackupAsync is called.
    /// </summary>
    public class Backup
    {
        /// <summary>
        /// Created anew by each RunBackupAsync call, so the handlers attached there belong to that
        /// run only; bw_DoWork and helper_Progress report through it.
        /// </summary>
        private BackgroundWorker _bw;
        private SqlBackupRestoreHelper _helper;
        private DesignerInfrastructure _infrastructure;
        /// <summary>
        /// Assigned at the start of bw_DoWork from the worker argument; every error path reads its
        /// Quiet flag to choose between the Log delegate and a dialog.
        /// </summary>
        private SqlBackupRestoreQuietMode _sqlBRQM;

        /// <summary>
        /// When true the backup is written straight to _fileName and recorded in the database; when
        /// false it is written to _initialBackup, moved, and given an appended info sector.
        /// </summary>
        private bool _remoteMode;
        private string _fileName;
        /// <summary>
        /// Local-mode path the backup is first written to; it is moved only when it differs from
        /// _fileName ignoring case.
        /// </summary>
        private string _initialBackup;
        /// <summary>
        /// Read only in remote mode, as the first argument of the insert stored procedure.
        /// </summary>
        private Int32 _backupLocationID;
        private string _description;
        /// <summary>
        /// In local mode, true saves the encrypted personal data key password beside the target as
        /// _fileName plus ".pwd".
        /// </summary>
        private bool _includingPersonalPassword;

        public Backup(
            DesignerInfrastructure infrastructure,
            bool remoteMode,
            string fileName,
            string initialBackup,
            Int32 backupLocationID,
            string description,
            bool includingPersonalPassword)
        {
            _infrastructure = infrastructure;
            _remoteMode = remoteMode;
            _fileName = fileName;
            _initialBackup = initialBackup;
            _backupLocationID = backupLocationID;
            _description = description;
            _includingPersonalPassword = includingPersonalPassword;
        }

        /// <summary>
        /// procedura pro spusteni zalohovaci asynchronni metody
        /// </summary>
        public void RunBackupAsync(
            RunWorkerCompletedEventHandler rwceh,
            ProgressChangedEventHandler pceh,
            SqlBackupRestoreQuietMode sqlbrqm)
        {
            // The worker must report progress, otherwise the ReportProgress calls in
            // helper_Progress and bw_DoWork would throw.
            _bw = new BackgroundWorker();
            _bw.WorkerReportsProgress = true;
            _bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
            _bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(rwceh);
            _bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(pceh);
            // The settings object becomes e.Argument in bw_DoWork, where a copy of it is made.
            _bw.RunWorkerAsync(sqlbrqm);
        }

        /// <summary>
        /// procedura pro azyncni reportovani statusu
        /// </summary>
        private void helper_Progress(object sender, int percentage)
        {
            try
            {
                // Progress arriving while the worker is not running is dropped instead of being
                // reported.
                if (_bw.IsBusy)
                    _bw.ReportProgress(percentage);
            }
            catch (Exception ex)
            {
                // A failure while reporting is only logged, so it never stops the backup itself.
                if (_sqlBRQM.Quiet)
                {
                    if (_sqlBRQM.Log != null)
                        _sqlBRQM.Log(null, ex);
                }
                else
                {
                    ProtocolSender.Instance.LogException(ex, _infrastructure);
                }
            }
        }

        /// <summary>
        /// procedura pro zalohu (canuto jako asynchronni metoda)
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Collects step markers without separators, for example "BW - (Start)BW -
            // BackupDatabase(Start)", so that the dialogs and the "BWStrLog" exception data show
            // how far the run got.
            string strLog = string.Empty;
            _infrastructure.DebugLogger.Write("BACKUP - Start");
            try
            {
                strLog += "BW - (Start)";
                // The argument is cast with "as", so an argument of another type reaches the copy
                // constructor as null.
                _sqlBRQM = new SqlBackupRestoreQuietMode(e.Argument as SqlBackupRestoreQuietMode);
                _helper = new SqlBackupRestoreHelper(_infrastructure, _sqlBRQM);
                // Helper percentages go through helper_Progress to ReportProgress and from there
                // to the caller's progress handler.
                _helper.Progress += new SqlBackupRestoreHelper.OnProgress(helper_Progress);

                // Builds "major.minor" from the APP_Version row with key 'DB', for example 5 and
                // 12 give "5.12"; it labels the backup after the identifier and is stored in the
                // metadata.
                string strDBVersion = Convert.ToString(_infrastructure.DbEngine.
                    ExecuteScalar(CommandType.Text, "SELECT CAST(intMajorVersion AS varchar(50)) + '.' + CAST(intMinorVersion AS varchar(50)) FROM APP_Version WHERE strKey = 'DB'"));
                // Each listed id has its own filestream file named with "_FS_" and the id; the
                // same list is stored in the metadata.
                List<int> filesDbs = _helper.GetFilesDBList();
                bool bOperationResult = false;

                if (_remoteMode)
                {
                    strLog += "BW - BackupDatabaseRem(Start)";
                    // In remote mode there is no move and no info sector; the helper writes
                    // directly to _fileName.
                    bOperationResult = _helper.BackupDatabase(_fileName, Wizard.BACKUP_FILE_IDENTIFIER + strDBVersion, filesDbs);
                    strLog += "BW - BackupDatabaseRem(End)";
                }
                else
                {
                    strLog += "BW - BackupDatabase(Start)";
                    bOperationResult = _helper.BackupDatabase(_initialBackup, Wizard.BACKUP_FILE_IDENTIFIER + strDBVersion, filesDbs);
                    string fileFolder = Path.GetDirectoryName(_fileName);
                    // The password file is written before the move and whether or not the backup
                    // succeeded.
                    if (_includingPersonalPassword)
                        SavePersonalPassword(_fileName + ".pwd");

                    strLog += "BW - BackupDatabase(End)";
                    // Comparing lower-cased paths means that a target differing only in letter
                    // case counts as the same file and is not moved.
                    if (bOperationResult && _initialBackup.ToLower() != _fileName.ToLower())
                    {
                        try
                        {
                            strLog += "BW - FileMove(Start)";
                            // File.Move fails when the destination exists, so an older file at the
                            // target is deleted first.
                            if (File.Exists(_fileName))
                                File.Delete(_fileName);
                            File.Move(_initialBackup, _fileName);

                            string fname = Path.GetFileNameWithoutExtension(_initialBackup);
                            string fext = Path.GetExtension(_initialBackup);
                            // Path.GetExtension returns the dot, so this only adds one when the
                            // extension is empty. Example: "C:\tmp\db.bak" with id 3 moves
                            // "C:\tmp\db_FS_3.bak" into the target folder under the same name.
                            if (!fext.StartsWith("."))
                                fext = "." + fext;

                            string currFilestreamFolder = Path.GetDirectoryName(_initialBackup);

                            foreach (Int32 idx in filesDbs)
                            {
                                string fileName = fname + "_FS_" + idx.ToString() + fext;
                                string currPath = Path.Combine(currFilestreamFolder, fileName);
                                string destPath = Path.Combine(fileFolder, fileName);

                                // The destination is deleted only when a source exists; a missing
                                // source makes File.Move throw FileNotFoundException, which the
                                // IOException handler below catches.
                                if (File.Exists(destPath) && File.Exists(currPath))
                                    File.Delete(destPath);

                                File.Move(currPath, destPath);
                            }
                            strLog += "BW - FileMove(End)";
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            // The backup stays at _initialBackup; the message names that path.
                            _infrastructure.DebugLogger.LogError("BACKUP - Unauthorized Access Exception", ex);
                            if (_sqlBRQM.Quiet)
                            {
                                if (_sqlBRQM.Log != null)
                                    _sqlBRQM.Log(
                                        string.Format(_infrastructure.LanguageManager.GetString(3517), _initialBackup),
                                        null);
                            }
                            else
                            {
                                DialogResult dr = MessageBox.Show(
                                    string.Format(
                                        _infrastructure.LanguageManager.GetString(3517),
                                        _initialBackup),
                                    _infrastructure.LanguageManager.GetString(1875),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Error);
                                // Answering Yes opens Explorer on the folder that holds the
                                // unmoved backup.
                                if (dr == System.Windows.Forms.DialogResult.Yes)
                                {
                                    string folder = Path.GetDirectoryName(_initialBackup);
                                    ProcessStartInfo info = new ProcessStartInfo("explorer");
                                    info.Arguments = folder;
                                    info.UseShellExecute = true;
                                    Process.Start(info);
                                }
                            }
                            // An access failure during the move marks the operation as failed.
                            bOperationResult = false;
                        }
                        catch (IOException ex)
                        {
                            _infrastructure.DebugLogger.LogError("BACKUP - IOException", ex);
                            if (_sqlBRQM.Quiet)
                            {
                                if (_sqlBRQM.Log != null)
                                    _sqlBRQM.Log(
                                        _infrastructure.LanguageManager.GetString(3766) + _initialBackup,
                                        ex);
                            }
                            else
                            {
                                StandardHTMLDialog.Show(_infrastructure.LanguageManager.GetString(0),
                                                        _infrastructure.LanguageManager.GetString(3766) + _initialBackup +
                                                        "<br><br>"+"Chybové hlášení: " + ex.Message,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                            }
                            bOperationResult = false;
                        }
                    }
                }

                // Metadata is written only for a successful backup; the 100 percent report carries
                // a message as its user state.
                if (bOperationResult)
                {
                    _bw.ReportProgress(100, _infrastructure.LanguageManager.GetString(1870));
                    if (_remoteMode)
                    {
                        // For example ids 1 and 3 give "<data><filesdbs>1;3</filesdbs></data>".
                        string strDBs = "<data><filesdbs>" + String.Join(";", filesDbs) + "</filesdbs></data>";
                        try
                        {
                            strLog += "BW - DSG_Backup_Backups_InsertREM(Start)";
                            // If this insert fails, the result turns false even though the backup
                            // file already exists.
                            _infrastructure.DbEngine.ExecuteSP("DSG_Backup_Backups_Insert", _backupLocationID, _fileName, _description, DateTime.Now, 0, strDBVersion, strDBs);
                            strLog += "BW - DSG_Backup_Backups_InsertREM(End)";
                        }
                        catch (Exception ex)
                        {
                            if (_sqlBRQM.Quiet)
                            {
                                if (_sqlBRQM.Log != null)
                                    _sqlBRQM.Log(_infrastructure.LanguageManager.GetString(1842), ex);
                            }
                            else
                            {
                                if (!ex.Data.Contains("BWStrLog"))
                                    ex.Data.Add("BWStrLog", strLog);
                                StandardHTMLDialog.Show(_infrastructure.LanguageManager.GetString(1842),
                                                        ex.Message + " BWStrLog: " + strLog,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error,
                                                        _infrastructure.LanguageManager);
                            }
                            bOperationResult = false;
                        }
                    }
                    else
                    {
                        try
                        {
                            strLog += "BW - XmlTextWriter(Start)";
                            // The appended sector is UTF-8 XML, then an 8-byte length, then the
                            // ASCII identifier at the very end of the file, so the sector can be
                            // found by reading backwards from the end. Example: 300 bytes of XML
                            // store the value 300, and the sector takes 308 bytes before the
                            // identifier.
                            using (MemoryStream ms = new MemoryStream())
                            {
                                XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);

                                writer.WriteStartDocument();
                                writer.WriteComment("Quaretix InShop Manager backup info sector");
                                writer.WriteStartElement("settings", "");
                                writer.WriteElementString("desc", _description);
                                // A fixed en-US culture keeps the date format independent of the
                                // machine's culture settings.
                                writer.WriteElementString("datetime", DateTime.Now.ToString(new System.Globalization.CultureInfo("en-US")));
                                writer.WriteElementString("dbversion", strDBVersion);
                                writer.WriteElementString("filesdbs", String.Join(";", filesDbs));
                                writer.WriteEndElement();
                                writer.WriteEndDocument();
                                writer.Flush();

                                BinaryWriter bw = new BinaryWriter(ms);
                                // ms.Length is a long, so eight bytes are written; the value is
                                // read before the write and so does not count those bytes.
                                bw.Write(ms.Length);
                                bw.Flush();

                                // The stream is rewound so the XML and the length are both copied
                                // out.
                                ms.Position = 0;
                                byte[] xmlSector = new byte[ms.Length];
                                ms.Read(xmlSector, 0, (int)ms.Length);

                                // Append adds the sector after the backup data at _fileName, where
                                // the backup now lies after the move or because the two paths were
                                // equal.
                                FileStream fs = new FileStream(_fileName, FileMode.Append, FileAccess.Write);
                                fs.Write(xmlSector, 0, xmlSector.Length);
                                byte[] ident = Encoding.ASCII.GetBytes(Wizard.BACKUP_FILE_IDENTIFIER);
                                fs.Write(ident, 0, ident.Length);
                                fs.Close();
                            }
                            strLog += "BW - XmlTextWriter(End)";
                        }
                        catch (Exception ex)
                        {
                            if (_sqlBRQM.Quiet)
                            {
                                if (_sqlBRQM.Log != null)
                                    _sqlBRQM.Log(_infrastructure.LanguageManager.GetString(1842), ex);
                            }
                            else
                            {
                                if (!ex.Data.Contains("BWStrLog"))
                                    ex.Data.Add("BWStrLog", strLog);
                                StandardHTMLDialog.Show(_infrastructure.LanguageManager.GetString(1842),
                                                        ex.Message + " BWStrLog: " + strLog,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error,
                                                        _infrastructure.LanguageManager);
                            }
                            bOperationResult = false;
                        }
                    }
                }
                // This is the only assignment of e.Result; when an outer catch runs, the
                // completion handler gets a null Result.
                e.Result = bOperationResult;
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access denied is only reported to an administrator; other users are offered an
                // elevated restart, and a successful restart is followed by
                // Application.ExitThread.
                if (OSSecurity.IsAdmin() == true)
                {
                    if (_sqlBRQM.Quiet)
                    {
                        if (_sqlBRQM.Log != null)
                            _sqlBRQM.Log(_infrastructure.LanguageManager.GetString(2282), ex);
                    }
                    else
                    {
                        MessageBox.Show(
                            ex.Message, ex.Source + "\n" +
                            _infrastructure.LanguageManager.GetString(2282),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (_sqlBRQM.Quiet)
                    {
                        if (_sqlBRQM.Log != null)
                            _sqlBRQM.Log(_infrastructure.LanguageManager.GetString(2282) + _infrastructure.LanguageManager.GetString(3502), ex);
                    }
                    else
                    {
                        DialogResult dr = MessageBox.Show(
                            _infrastructure.LanguageManager.GetString(3502) + "\n\n" + ex.Message,
                            _infrastructure.LanguageManager.GetString(2282),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Error);
                        if (dr == DialogResult.Yes)
                        {
                            if (OSSecurity.RestartElevated(""))
                            {
                                System.Windows.Forms.Application.ExitThread();
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Other errors give the Log delegate a null message in quiet mode; otherwise the
                // exception, tagged with the step log, is sent through ProtocolSender.
                if (_sqlBRQM.Quiet)
                {
                    if (_sqlBRQM.Log != null)
                        _sqlBRQM.Log(null, ex);
                }
                else
                {
                    if (!ex.Data.Contains("BWStrLog"))
                        ex.Data.Add("BWStrLog", strLog);
                    ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                }
            }
            // Reached on every path, because each exception inside the method is caught above.
            _infrastructure.DebugLogger.Write("BACKUP - End");
        }

        /// <summary>
        /// Writes a one-element XML document whose text is the encrypted password from
        /// ConfigManager.EncryptValue; XmlDocument.Save overwrites any file already at that path.
        /// </summary>
        private void SavePersonalPassword(string fileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode rootNode = xmlDoc.CreateElement("PERSONALDATAKEYPASSWORD");
            xmlDoc.AppendChild(rootNode);
            rootNode.InnerText = ConfigManager.EncryptValue(_infrastructure.BusinessCore.PersonalDataKeyPassword);

            xmlDoc.Save(fileName);
        }
    }
}
