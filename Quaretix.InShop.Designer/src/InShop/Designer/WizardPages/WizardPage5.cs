/*
 * Runs a background connection test against the SQL Server named in the wizard's shared
 * parameters, then sends the wizard to one of two pages. PageShow shows the optional
 * StatusMessage, disables the buttons and starts a BackgroundWorker. worker_DoWork tries to start
 * the server's service, connects, reads the server properties and checks the version, retrying up
 * to the Attempts count. worker_RunWorkerCompleted reads the shared result field and shows the
 * page stored under OkayIndex or ReturnIndex. The version, edition and machine name it finds are
 * written back to the wizard parameters.
 */
namespace Quaretix.InShop.Designer.WizardPages
{
    using System;
    using System.Data.SqlClient;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaretix.Utils;
    using Quaretix.InShop.Designer.GUI.Dialogs;

    public class WizardPage5 : System.Windows.Forms.UserControl, IWizardPage
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblTesting;

        private System.ComponentModel.IContainer components = null;

        public WizardPage5()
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
        /// All three button flags are false because navigation happens only from
        /// worker_RunWorkerCompleted. A new worker is made on every show, so each visit runs the
        /// whole test again.
        /// </summary>
        public void PageShow(bool firstShow)
        {
            wizard.UpdateWizardButtons(false, false, false);
            if (wizard.InternalParameters.ContainsKey("StatusMessage") == true)
            {
                lblTesting.Text = wizard.GetInternalParameter("StatusMessage").ToString();
            }
            BackgroundWorker worker = new BackgroundWorker();
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.DoWork += worker_DoWork;
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// Attempts = n gives n connection tries. With the default of 2, the first pass leaves
        /// attempts at 1 and a failure sleeps 5 seconds. The second pass leaves 0, and a second
        /// failure shows the error dialog and returns. A reachable server with an unsupported
        /// version or no row also leaves result false, so the loop repeats until attempts falls
        /// below zero.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {

            int attempts = 2;
            if (wizard.InternalParameters.ContainsKey("Attempts") == true)
                attempts = (int)wizard.GetInternalParameter("Attempts");
            // The field outlives a single run, so it is cleared before the first try.
            result = false;
            while (attempts>=0 && result==false)
            {
                attempts--;
                // start sql service
                try
                {
                    // Any failure to query or start the service is swallowed, so the connection
                    // attempt below still runs.
                    SQLServerServiceManager sqlMan = new SQLServerServiceManager();
                    string MachineName = (string)wizard.GetInternalParameter("ServerName");
                    // The name MSSQLSERVER, in any letter case, is treated as an empty machine
                    // name.
                    if (string.Compare(MachineName, "MSSQLSERVER", true) == 0)
                    {
                        MachineName = string.Empty;
                    }

                    // For example, "PC01\SQLEXPRESS" gives MachineName "PC01" and InstanceName
                    // "SQLEXPRESS"; parts after a second backslash are ignored.
                    if (MachineName.IndexOf(@"\") > -1)
                    {
                        string[] machineinst = MachineName.Split('\\');
                        sqlMan.MachineName = machineinst[0];
                        sqlMan.InstanceName = machineinst[1];
                    }
                    else
                        sqlMan.MachineName = MachineName;

                    if (sqlMan.GetServiceStatus() != ServiceStatus.Running)
                        sqlMan.StartService();
                }
                catch
                {
                }


                SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
                // The connection uses the unmodified ServerName parameter, not the adjusted
                // MachineName above.
                connBuilder.DataSource = Convert.ToString(wizard.GetInternalParameter("ServerName"));
                // When WA is true, Windows authentication is used; otherwise the UID and PWD
                // parameters form a SQL login.
                if ((bool)wizard.GetInternalParameter("WA") == true)
                {
                    connBuilder.IntegratedSecurity = true;
                }
                else
                {
                    connBuilder.UserID = Convert.ToString(wizard.GetInternalParameter("UID"));
                    connBuilder.Password = Convert.ToString(wizard.GetInternalParameter("PWD"));
                }
                string conn = connBuilder.ConnectionString;

                try
                {
                    using (SqlConnection SqlConn = new SqlConnection(conn))
                    {
                        using (SqlCommand cmd = new SqlCommand("SELECT SERVERPROPERTY('ProductVersion') AS ProductVersion, SERVERPROPERTY('Edition') AS Edition, SERVERPROPERTY('MachineName') AS MachineName, SERVERPROPERTY('ServerName') AS ServerName", SqlConn))
                        {
                            cmd.Connection.Open();
                            using (SqlDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    string ProductVersion = reader["ProductVersion"].ToString();
                                    string Edition = reader["Edition"].ToString();
                                    string MachineName = reader["MachineName"].ToString();

                                    if (SQLInstaller.IsSuportedSQLVersion(ProductVersion) == true)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1695), string.Format(infrastructure.LanguageManager.GetString(1696), ProductVersion, Edition), MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);

                                    }

                                    // These values are stored whether or not the version passed
                                    // the check.
                                    wizard.AddToInternalParameters("ProductVersion", ProductVersion);
                                    wizard.AddToInternalParameters("Edition", Edition);
                                    wizard.AddToInternalParameters("MachineName", MachineName);
                                }
                                cmd.Connection.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On the last try the three values are emptied and the method returns with
                    // result false, so the wizard goes to ReturnIndex.
                    if (attempts<=0)
                    {
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1697), string.Format(infrastructure.LanguageManager.GetString(1698), ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand,infrastructure.LanguageManager);
                        wizard.AddToInternalParameters("ProductVersion", string.Empty);
                        wizard.AddToInternalParameters("Edition", string.Empty);
                        wizard.AddToInternalParameters("MachineName", string.Empty);
                        return;
                    }
                    else
                        System.Threading.Thread.Sleep(5000);
                }

                // Drops pooled connections so the next pass opens a new physical connection
                // instead of reusing a pooled one.
                SqlConnection.ClearAllPools();

            }
        }

        /// <summary>
        /// Written by worker_DoWork on the worker thread and read by worker_RunWorkerCompleted
        /// after the work ends.
        /// </summary>
        private bool result;
        /// <summary>
        /// OkayIndex and ReturnIndex must be set as int parameters before this page is shown,
        /// because both are unboxed directly.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (result == true)
                wizard.ShowPage((int)wizard.GetInternalParameter("OkayIndex"));//test login Or install sql success
            else
                wizard.ShowPage((int)wizard.GetInternalParameter("ReturnIndex"));//back
        }

        public void UpdateGUI()
        {
            lblTesting.Text = infrastructure.LanguageManager.GetString(1694);

        }

        /// <summary>
        /// Navigation is done through wizard.ShowPage in worker_RunWorkerCompleted, so this index
        /// is never used.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            return -1;//not used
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
        /// The label and the marquee bar are both docked to the top inside the 50/120/50/50
        /// padding. The label text set here is replaced by UpdateGUI, or by PageShow when
        /// StatusMessage exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblTesting = new System.Windows.Forms.Label();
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
            // lblTesting
            // 
            this.lblTesting.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTesting.Location = new System.Drawing.Point(50, 120);
            this.lblTesting.Name = "lblTesting";
            this.lblTesting.Size = new System.Drawing.Size(253, 20);
            this.lblTesting.TabIndex = 3;
            this.lblTesting.Text = "Vyhledavam SQL servery na siti. Cekejte prosim....";
            this.lblTesting.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPage5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblTesting);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage5";
            this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);

        }
    }
}
