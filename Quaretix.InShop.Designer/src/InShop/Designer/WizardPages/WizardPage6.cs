/*
 * Checks whether the machine can take a local SQL Server Express installation, fetches the
 * matching setup package if it is not already on disk, runs it silently and reads its summary log
 * to choose the next wizard page. PageShow calls CheckMinimumRequirements on the UI thread and
 * returns to page 2 if that fails. Otherwise a BackgroundWorker runs the program chosen by
 * GetSetupFile with arguments from GetExecString and waits for it to exit.
 * CheckInstallationResultSQL then parses the log, stores the outcome in the wizard parameters and,
 * on exit code 0, sets the keys WizardPage5 reads and shows page 8. The package chosen for
 * download and the one later executed both depend on SystemInfo.SupportedSQLExpress and the OS
 * bitness, so the two selections must agree.
 */
namespace Quaretix.InShop.Designer.WizardPages
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Quaretix.Utils;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.WaitForm;

    public class WizardPage6 : System.Windows.Forms.UserControl, IWizardPage
    {
        private const string SETUP_VALLETRA_PAGE = "http://www.vendor.example/podpora/ke-stazeni";
        private const string EXEC_STRING = "cmd.exe /wait /c \"{0}\"";
        /// <summary>
        /// {0} receives InstanceName and {1} the sysadmin password, both passed through
        /// EscapeArgument so that a quote or a trailing backslash cannot end the quoted value
        /// early. /QS runs setup quietly with progress only, and SECURITYMODE=SQL enables mixed
        /// authentication.
        /// </summary>
        private const string SQL_INSTALL_STRING = " /ACTION=Install /QS /FEATURES=SQLEngine,Conn /InstanceName=\"{0}\"   /SECURITYMODE=SQL /SQLSVCACCOUNT=\"NT AUTHORITY\\SYSTEM\" /SAPWD=\"{1}\" /IACCEPTSQLSERVERLICENSETERMS /BROWSERSVCSTARTUPTYPE=Automatic /HIDECONSOLE";
        /// <summary>
        /// These folders are relative to ApplicationRoot and are combined with the x86 or x64 file
        /// name in both CheckMinimumRequirements and GetSetupFile.
        /// </summary>
        private const string SQL_SETUP_2014_PATH = "prereq\\sql\\2014";
        private const string SQL_SETUP_2017_PATH = "prereq\\sql\\2017";
        private const string SQL_SETUP_2019_PATH = "prereq\\sql\\2019";
        private const string SQL_SETUP_FILE_X86 = "SQLEXPR_x86_ENU.exe";
        private const string SQL_SETUP_FILE_X64 = "SQLEXPR_x64_ENU.exe";
        /// <summary>
        /// %ProgramW6432% expands to the 64-bit Program Files folder even inside a 32-bit process.
        /// {0} is the version folder chosen in CheckInstallationResultSQL.
        /// </summary>
        private const string SQL_RESULT_FILE_X64 = "%ProgramW6432%\\Microsoft SQL Server\\{0}\\Setup Bootstrap\\LOG\\Summary.txt";
        private const string SQL_RESULT_FILE_X32 = "%ProgramFiles%\\Microsoft SQL Server\\{0}\\Setup Bootstrap\\LOG\\Summary.txt";
        /// <summary>
        /// These phrases are matched with StartsWith against trimmed log lines, so the spacing
        /// inside each phrase must match the summary file exactly.
        /// </summary>
        private const string RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT = "Final result:";
        private const string RESULT_FILE_PARSE_PHRASE_LOGFILE_NAME = "Log File        :";
        private const string RESULT_FILE_PARSE_PHRASE_EXITCODE = "Exit code (Decimal):";
        private const string RESULT_FILE_PARSE_PHRASE_EXITMESSAGE = "Exit message:";
        private const string RESULT_FILE_PARSE_PHRASE_ERROR = "Error String    :";
        private const string RESULT_PRODUCT = "Product         : Microsoft SQL Server 2008 Express Edition";
        /// <summary>
        /// Result lines are examined only after the first line that starts with this heading.
        /// </summary>
        private const string RESULT_OVERALL = "Overall summary";

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblInstalling;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The size in bytes of each read from the download stream in DownloadFile.
        /// </summary>
        private static readonly int DEF_PACKET_LENGTH = 2048;

        public WizardPage6()
        {
            InitializeComponent();
        }

        private Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure;
        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        // --------------------------------
        // interface IWizardPage
        // --------------------------------
        private Wizard wizard;
        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        /// <summary>
        /// Returning false sends the wizard back to page 2. Every failure except an unsupported
        /// edition shows a message first. Reaching the end, including after a handled exception,
        /// returns true.
        /// </summary>
        private bool CheckMinimumRequirements()
        {
            try
            {

            
            //next row is workaround for bug no. 15117
            lblInstalling.Text = infrastructure.LanguageManager.GetString(1716);
            // Lets the label repaint before the checks below, which run on the UI thread and may
            // block.
            Application.DoEvents();
            
            // An unsupported edition ends the check without a message. The edition is reused below
            // to choose which package to download.
            SystemInfo.SQLExpressEdition SqlSupport = SystemInfo.SupportedSQLExpress();
                    if (SqlSupport == SystemInfo.SQLExpressEdition.UNSUPPORTED)
            {
                return false;
            }

            // PhysicalMemory is compared with 192000 in SystemInfo's own unit, and a value below
            // it is a hard stop.
            if (SystemInfo.PhysicalMemory < 192000)
            {
                MessageBox.Show(infrastructure.LanguageManager.GetString(1712), infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string SysCPU = SystemInfo.CPU;
            uint SysCPUSpeed = SystemInfo.CPUSpeed;

            // The CPU name is matched for "intel" in any letter case. Intel CPUs below 500 get a
            // Yes/No warning whose default is No, so only an explicit Yes continues. Any other CPU
            // below 1000 is a hard stop. For example, an Intel at 450 may continue, but another
            // CPU at 900 may not.
            if (SysCPU.ToLower().IndexOf("intel") > -1)
            {
                if (SysCPUSpeed < 500)
                {
                    DialogResult res = MessageBox.Show(infrastructure.LanguageManager.GetString(1713), infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
                    if (res == DialogResult.No) return false;
                }
            }
            else
            {
                if (SysCPUSpeed < 1000)
                {
                    MessageBox.Show(infrastructure.LanguageManager.GetString(1714), infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // The threshold is 1024 * 1024 * 600 = 629,145,600, measured on the first LocalUser
            // path.
            if (SystemInfo.FreeSpace(infrastructure.DesignerPaths.LocalUser[0]) < (1024 * 1024 * 600))
            {
                MessageBox.Show(infrastructure.LanguageManager.GetString(1715), infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Either answer returns false, so the check can pass only on a later visit once
            // msi.dll reports 4.5 or newer. The URL is used as the process file name so that the
            // shell opens it, and start errors are ignored.
            if ((IsWindowsInstaller45Installed() == false))
            {
                string url = GetInstallerFile();

                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1710), infrastructure.LanguageManager.GetString(4496), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Process WindowsInstaller = new Process();
                    try
                    {
                        WindowsInstaller.StartInfo.FileName = url;
                        WindowsInstaller.Start();
                    }
                    catch (Exception)
                    {
                    }
                }
                return false;
            }

            
            //download available SQL installation package
            string path2SQLInstallation = infrastructure.DesignerPaths.ApplicationRoot;
            string url2SQLInstallation  = "http://www.vendor.example/update/app4/sql/";
            // 32-bit systems always get the 2014 x86 package. 64-bit systems get the x64 package
            // for the detected edition, in the same way as GetSetupFile, so the file fetched here
            // is the one run later.
            if (!CSCheckOSBitness.Is64BitOperatingSystem())
            {
                path2SQLInstallation = System.IO.Path.Combine(System.IO.Path.Combine(path2SQLInstallation, SQL_SETUP_2014_PATH), SQL_SETUP_FILE_X86);
                url2SQLInstallation += "2014/SQLEXPR_x86_ENU.exe";
            }
            else
            {
                switch(SqlSupport)
                {
                    case SystemInfo.SQLExpressEdition.E2014:
                        path2SQLInstallation = System.IO.Path.Combine(System.IO.Path.Combine(path2SQLInstallation, SQL_SETUP_2014_PATH), SQL_SETUP_FILE_X64);
                        url2SQLInstallation += "2014/SQLEXPR_x64_ENU.exe";
                        break;
                    case SystemInfo.SQLExpressEdition.E2017:
                        path2SQLInstallation = System.IO.Path.Combine(System.IO.Path.Combine(path2SQLInstallation, SQL_SETUP_2017_PATH), SQL_SETUP_FILE_X64);
                        url2SQLInstallation += "2017/SQLEXPR_x64_ENU.exe";
                        break;
                    case SystemInfo.SQLExpressEdition.E2019:
                        path2SQLInstallation = System.IO.Path.Combine(System.IO.Path.Combine(path2SQLInstallation, SQL_SETUP_2019_PATH), SQL_SETUP_FILE_X64);
                        url2SQLInstallation += "2019/SQLEXPR_x64_ENU.exe";
                        break;
                }
            }

            // An existing file is used as it is. Otherwise the download result is returned, and
            // any error thrown by DownloadFile, such as from GetResponse, gives false.
            if (File.Exists(path2SQLInstallation) == false)
            {
                try
                {
                    return DownloadFile(url2SQLInstallation, path2SQLInstallation);
                }
                catch (Exception)
                {
                }
                return false;
            }
            }
            catch (UnauthorizedAccessException)
            {
                if (OSSecurity.IsAdmin() == false && OSSecurity.RightsElevationAllowed == true)
                {
                    DialogResult dres = MessageBox.Show(infrastructure.LanguageManager.GetString(3566), infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dres == DialogResult.Yes)
                    {
                        if (OSSecurity.RestartElevated() == true)
                        {
                            Application.ExitThread();
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                {
                    DialogResult dres = MessageBox.Show(infrastructure.LanguageManager.GetString(3567), infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dres == DialogResult.No)
                        return false;
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            return true;
        }

        public void PageShow(bool firstShow)
        {
            wizard.UpdateWizardButtons(false, false, false);

            //first check req.
            if (CheckMinimumRequirements() == false)
            {
                // Page 2 is the same page that CheckInstallationResultSQL returns to after a
                // failed install.
                wizard.ShowPage(2); // Back;
            }
            else
            {
                lblInstalling.Text = infrastructure.LanguageManager.GetString(1699);

                BackgroundWorker worker = new BackgroundWorker();
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.DoWork += worker_DoWork;
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Blocks only the worker thread until setup exits. The process exit code is not read; the
        /// outcome comes from the summary log instead.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = GetSetupFile();
            startInfo.Arguments = GetExecString();
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            Process process = Process.Start(startInfo);
            process.WaitForExit();
        }

        /// <summary>
        /// RunWorkerCompleted is raised on the thread that started the worker, so the log check can
        /// show dialogs and change pages.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.CheckInstallationResultSQL();
        }

        /// <summary>
        /// Missing log, missing lines or an unparsable exit code all leave exitcode at -1 and take
        /// the failure branch.
        /// </summary>
        private void CheckInstallationResultSQL()
        {
            //1) Check Log File
            string File = string.Empty;
            if (CSCheckOSBitness.Is64BitOperatingSystem())
                File = SQL_RESULT_FILE_X64;
            else
                File = SQL_RESULT_FILE_X32;

            string ver;
            // Maps the edition to its setup folder number, with 150 for anything unlisted. For
            // example, 64-bit with E2017 gives %ProgramW6432%\Microsoft SQL Server\140\Setup
            // Bootstrap\LOG\Summary.txt before expansion.
            switch (SystemInfo.SupportedSQLExpress())
            {
                case SystemInfo.SQLExpressEdition.E2014:
                    ver = "120";
                    break;
                case SystemInfo.SQLExpressEdition.E2016:
                    ver = "130";
                    break;
                case SystemInfo.SQLExpressEdition.E2017:
                    ver = "140";
                    break;
                case SystemInfo.SQLExpressEdition.E2019:
                    ver = "150";
                    break;
                default:
                    ver = "150";
                    break;
            }
            File = string.Format(File, ver);

            File = Environment.ExpandEnvironmentVariables(File);

            bool final_result_found = false;
            string final_result = string.Empty;

            bool exitcode_found = false;
            decimal exitcode = -1;

            bool exitmessage_found = false;
            string exitmessage = string.Empty;

            // Stays true until the overall summary heading is seen, so matching lines above that
            // heading are ignored.
            bool lOverall = true;

            if (System.IO.File.Exists(File))
            {
                using (StreamReader sr = new StreamReader(File))
                {
                    // Reading stops at end of file or as soon as the result, exit code and exit
                    // message have all been found.
                    while (sr.EndOfStream == false && (final_result_found == false || exitmessage_found == false || exitcode_found == false))
                    {
                        string line = sr.ReadLine().Trim();

                        if (line.StartsWith(RESULT_OVERALL))
                            lOverall = false;

                        if (lOverall == false)
                        {
                            if (line.StartsWith(RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT))
                            {
                                final_result = line.Substring(RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT.Length).Trim();
                                final_result_found = true;
                            }

                            if (line.StartsWith(RESULT_FILE_PARSE_PHRASE_EXITCODE))
                            {
                                string tmp = line.Substring(RESULT_FILE_PARSE_PHRASE_EXITCODE.Length).Trim();
                                // For example, "Exit code (Decimal):   0" leaves "0" and parses to
                                // 0. Text that does not parse resets the value to -1.
                                if (decimal.TryParse(tmp, out exitcode) == false)
                                    exitcode = -1;

                                exitcode_found = true;
                            }
                            if (line.StartsWith(RESULT_FILE_PARSE_PHRASE_EXITMESSAGE))
                            {
                                exitmessage = line.Substring(RESULT_FILE_PARSE_PHRASE_EXITMESSAGE.Length).Trim();
                                exitmessage_found = true;
                            }
                        }
                    }
                }
            }

            wizard.AddToInternalParameters("InstallResult", final_result);
            wizard.AddToInternalParameters("InstallMessage", exitmessage);

            if (exitcode == 0)//success
            {
                // Sets the keys WizardPage5 reads: page 8 on success, page 2 on failure, and 20
                // connection tries with 5-second waits between failures.
                wizard.AddToInternalParameters("OkayIndex", 8);
                wizard.AddToInternalParameters("ReturnIndex", 2);
                wizard.AddToInternalParameters("Attempts", 20);
                wizard.AddToInternalParameters("StatusMessage", infrastructure.LanguageManager.GetString(1708));
                wizard.ShowPage(8);//test connection
            }
            else
            {
                // When the log gives no exit message, the fallback text names the expanded summary
                // path so the user can find the log.
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1700), string.Format(infrastructure.LanguageManager.GetString(1701), (string.IsNullOrEmpty(exitmessage) ? 
                    string.Format("SQL Server Setup failed. For more information, review the Setup log file in {0}.", File)
                    :
                    exitmessage)), MessageBoxButtons.OK, MessageBoxIcon.Error,infrastructure.LanguageManager);

                wizard.ShowPage(2);//no success returnPage

            }
        }

        /// <summary>
        /// The check order matters because major version 6 and above is taken first. The second
        /// branch is therefore reached only for major 5 with minor 2 or more, and anything else,
        /// such as 5.1, gets the 32-bit-only package. Bitness picks x64 or x86 where both exist.
        /// </summary>
        public string GetInstallerFile()
        {
            string url = string.Empty;
            if (System.Environment.OSVersion.Version.Major >= 6)
                url = CSCheckOSBitness.Is64BitOperatingSystem() ? @"http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/Windows6.0-KB942288-v2-x64.msu" : @"http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/Windows6.0-KB942288-v2-x86.msu";
            else if (System.Environment.OSVersion.Version.Major >= 5 && System.Environment.OSVersion.Version.Minor >= 2)
                url = CSCheckOSBitness.Is64BitOperatingSystem() ? @"http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/WindowsServer2003-KB942288-v4-x64.exe" : @"http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/WindowsServer2003-KB942288-v4-x86.exe";
            else
                url = @"http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/WindowsXP-KB942288-v3-x86.exe";

            return url;
        }

        /// <summary>
        /// Reads the file version of msi.dll in the system directory. For example, 4.5 and 5.0 give
        /// true, while 4.0 gives false.
        /// </summary>
        public bool IsWindowsInstaller45Installed()
        {
            FileVersionInfo fileVersionInfo;
            string msiDll = Path.Combine(Environment.SystemDirectory, @"msi.dll");

            try
            {
                fileVersionInfo = FileVersionInfo.GetVersionInfo(msiDll);
            }
            catch (FileNotFoundException)
            {
                // Only a missing file counts as not installed. Other errors propagate to
                // CheckMinimumRequirements, whose general catch logs them.
                return false;
            }

            return (fileVersionInfo.FileMajorPart > 4) ||
                   ((fileVersionInfo.FileMajorPart == 4) && (fileVersionInfo.FileMinorPart >= 5));
        }

        public void UpdateGUI()
        {
            lblInstalling.Text = infrastructure.LanguageManager.GetString(1699);

        }

        /// <summary>
        /// Navigation is done with wizard.ShowPage, so this index is never used.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            return -1;//not used
        }

        /// <summary>
        /// Gets SQL setup executable path.
        /// </summary>
        private string GetSetupFile()
        {
            string File = infrastructure.DesignerPaths.ApplicationRoot;
            if (CSCheckOSBitness.Is64BitOperatingSystem())
            {
                switch (SystemInfo.SupportedSQLExpress())
                {
                    case SystemInfo.SQLExpressEdition.E2014:
                        File = System.IO.Path.Combine(System.IO.Path.Combine(File, SQL_SETUP_2014_PATH), SQL_SETUP_FILE_X64);
                        break;
                    case SystemInfo.SQLExpressEdition.E2017:
                        File = System.IO.Path.Combine(System.IO.Path.Combine(File, SQL_SETUP_2017_PATH), SQL_SETUP_FILE_X64);
                        break;
                    case SystemInfo.SQLExpressEdition.E2019:
                        File = System.IO.Path.Combine(System.IO.Path.Combine(File, SQL_SETUP_2019_PATH), SQL_SETUP_FILE_X64);
                        break;
                }
            }
            else
            {
                File = System.IO.Path.Combine(System.IO.Path.Combine(File, SQL_SETUP_2014_PATH), SQL_SETUP_FILE_X86);
            }
            return File;
        }

        /// <summary>
        /// Gets SQL setup command line arguments.
        /// </summary>
        private string GetExecString()
        {
            // InstanceName and PWD come from the wizard parameters; a null value becomes an empty
            // string in EscapeArgument.
            return string.Format(SQL_INSTALL_STRING, EscapeArgument(wizard.GetInternalParameter("InstanceName")), EscapeArgument(wizard.GetInternalParameter("PWD")));//sysadmin login
        }

        /// <summary>
        /// Escapes a value placed inside a quoted command line argument.
        /// </summary>
        private static string EscapeArgument(object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            // Doubles any backslashes that precede a quote and escapes the quote itself.
            text = Regex.Replace(text, @"(\\*)""", @"$1$1\""");
            // Doubles trailing backslashes so the closing quote in SQL_INSTALL_STRING is not read
            // as escaped.
            return Regex.Replace(text, @"(\\+)$", "$1$1");
        }

        /// <summary>
        /// Streams the URL into outFile while showing a wait form with progress. Errors before the
        /// try, such as from GetResponse or creating the file, reach the caller; errors inside it
        /// are swallowed and give false.
        /// </summary>
        private bool DownloadFile(string url, string outFile)
        {
            bool lSuccess = false;
            WaitFormHelper waitHelper = new WaitFormHelper(infrastructure, false);

            WebRequest webReq = WebRequest.Create(url);
            HttpWebResponse webResponse = (HttpWebResponse)webReq.GetResponse();
            Stream InputStream = webResponse.GetResponseStream();
            // The prereq folder may not exist yet, so it is created before the output file is
            // opened.
            if (!Directory.Exists(Path.GetDirectoryName(outFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outFile));
            }
            FileStream OutStream = new FileStream(outFile, FileMode.Create);

            try
            {
                waitHelper.SetProgressBarMaxValue((int)webResponse.ContentLength);
                waitHelper.SetInfoLabel(infrastructure.LanguageManager.GetString(1243));
                waitHelper.Show();

                byte[] InputBytes = new byte[WizardPage6.DEF_PACKET_LENGTH];
                int readCount;
                bool cancel = false;
                while ((readCount = InputStream.Read(InputBytes, 0, InputBytes.Length)) > 0 && !cancel)
                {
                    // The progress value is the number of bytes already written before the current
                    // chunk.
                    waitHelper.SetProgressBarValue((int)OutStream.Position);
                    if (cancel)
                    {
                        break;
                    }

                    OutStream.Write(InputBytes, 0, readCount);
                }

                // Success means the length is unknown (negative) or the bytes written equal the
                // header value. For example, a header of 5,000 with 5,000 bytes written is true,
                // but 4,096 written is false.
                lSuccess = webResponse.ContentLength < 0 || OutStream.Length == webResponse.ContentLength;
            }
            catch
            {
            }
            finally
            {
                waitHelper.Hide();
                waitHelper.Dispose();

                InputStream.Close();
                webResponse.Close();
                OutStream.Close();
                OutStream.Dispose();
                // A failed download deletes its partial file, because CheckMinimumRequirements
                // skips the download whenever the file already exists.
                if (!lSuccess && File.Exists(outFile))
                {
                    File.Delete(outFile);
                }
            }
            return lSuccess;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label and the marquee bar are docked to the top inside the 50/120/50/50 padding.
        /// PageShow and UpdateGUI replace the label text set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblInstalling = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar1.Location = new System.Drawing.Point(50, 140);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(253, 16);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 2;
            // 
            // lblInstalling
            // 
            this.lblInstalling.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstalling.Location = new System.Drawing.Point(50, 120);
            this.lblInstalling.Name = "lblInstalling";
            this.lblInstalling.Size = new System.Drawing.Size(253, 20);
            this.lblInstalling.TabIndex = 3;
            this.lblInstalling.Text = "Instaluje se sqlserver...";
            this.lblInstalling.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPage6
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblInstalling);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage6";
            this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);

        }
    }
}
