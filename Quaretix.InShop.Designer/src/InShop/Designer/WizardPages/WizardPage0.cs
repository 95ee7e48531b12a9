using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules;
using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;
using Microsoft.SqlServer.Management.Smo   ;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Read64bitRegistryFrom32bitApp;
using Quaretix.InShop.Designer.WaitForm;

namespace Quaretix.InShop.Designer.WizardPages
{
	/// <summary>
	/// Summary description for WizardPage0.
	/// </summary>
	public class WizardPage0 : System.Windows.Forms.UserControl, IWizardPage
	{
		private DesignerInfrastructure infrastructure;
		private Wizard wizard;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblSearching;
	    private WaitFormHelper waitForm = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Comparator pro SQLServerInstanceInfo

		/// <summary>
		/// Comparator pro serazeni stringu v poli SQLServerInstanceInfo
		/// </summary>

		class SQLServerInstanceInfoComparer : System.Collections.Generic.IComparer<SQLServerInstanceInfo>
		{
			#region IComparer Members

			/// <summary>
			/// Case-insensitive order by FullName, used to sort the instance list.
			/// </summary>
			public int Compare(SQLServerInstanceInfo x, SQLServerInstanceInfo y)
			{
				return string.Compare(x.FullName, y.FullName, true);
			}
			#endregion
		}
		#endregion

		public WizardPage0()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

	    /// <summary>
	    /// Metoda zjisti, jestli je nastartovana utilita SQLBrowser. Je-li, tak ok jinak ji nastartuje. Pokud neni vubec nainstalovana, tak se ji program snazi nastartovat a prepne se do UserInputu
	    /// </summary>

	    private void CheckSQLBrowserService()
	    {
	      // The wait form is hidden and disposed in finally on every path, including the early
	      // return below.
	      try
	      {
	        // Show the form
	        waitForm = new WaitFormHelper(this.infrastructure, false);
	        waitForm.SetInfoLabel(infrastructure.LanguageManager.GetString(3724));
	        waitForm.progressBar = new ProgressBar();
	        waitForm.Show();


	        // Start operation
	        ManagementObject wmiService;
	        wmiService = new ManagementObject("Win32_Service.Name='SQLBrowser'");
	        try
	        {
	          // If SQLBrowser is not installed, Get throws and the check ends quietly; the
	          // instance search in PageShow still runs afterwards.
	          wmiService.Get();
	        }
	        catch (Exception)
	        {
	          return;
	        }


	        string startMode = wmiService["StartMode"].ToString();
	        switch (startMode)
	        {
	          // WMI reports Auto for automatic start; "Automatic" is accepted too. Both only need
	          // the service started.
	          case "Auto":
	            CheckAndStartService();
	            break;
	          case "Automatic":
	            CheckAndStartService();
	            break;
	          // Any non-automatic or unknown mode is first switched to auto start, then the
	          // service is started.
	          case "Disabled":
	            SetStartupType(wmiService);
	            CheckAndStartService();
	            break;
	          case "Manual":
	            SetStartupType(wmiService);
	            CheckAndStartService();
	            break;
	          default:
	            ProtocolSender.Instance.LogEvent("Neočekávaný stav wmiService[\"StartMode\"].ToString() je " + startMode);
	            SetStartupType(wmiService);
	            CheckAndStartService();

	            break;
	        }
	      }
	      catch (InvalidOperationException e)
	      {
	        // Start failures arrive as InvalidOperationException and are shown to the user;
	        // anything else is only logged.
	        StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(0), e.Message.Replace(" . ", " "), MessageBoxButtons.OK, MessageBoxIcon
	          .Warning);
	      }
	      catch (Exception ex)
	      {
	        ProtocolSender.Instance.LogException(ex, this.infrastructure, "Neni nainstalovan SQL Server nebo se nepodařilo nastartovat službu SQL Browser.");
	        
	      }
	      finally
	      {
	        if (waitForm != null)
	        {
	          waitForm.Hide();
	          waitForm.Dispose();
	        }
	      }
	    }

	    /// <summary>
	    /// Pokusi se nastavit automaticke spousteni SQL Browser sluzby. K tomu je nutne stisknout OK v dialogu
	    /// </summary>
	    /// <param name="wmiService"></param>

	    private void SetStartupType(ManagementObject wmiService)
	    {
	      try
	      {
	        ProcessStartInfo info = new ProcessStartInfo();
	        // UseShellExecute must be true for the runas verb to take effect.
	        info.UseShellExecute = true;
	        info.RedirectStandardOutput = false;
	        info.WorkingDirectory = Environment.CurrentDirectory;
	        info.FileName = "sc";
	        info.Verb = "runas"; // request elevation
	        // Runs sc against this machine by name. The space after "start=" is part of sc's
	        // syntax.
	        info.Arguments = @"\\" + Environment.MachineName + " config SQLBrowser start= auto";

	        Process scProc = new Process();
	        scProc.StartInfo = info;
	        scProc = Process.Start(info);

	        // wait for the sc command to finish
	        scProc.WaitForExit();

	        // WaitForExit has waited for sc to exit, and a fresh ManagementObject reads the start
	        // mode as it is now.
	        wmiService = new ManagementObject("Win32_Service.Name='SQLBrowser'");
	        string startMode = wmiService["StartMode"].ToString();
	        // If the change did not take, the user is warned; the caller still tries to start the
	        // service.
	        if (startMode != "Auto")
	        {
	          DialogResult dRes = StandardHTMLDialog.Show(
	            this.infrastructure.LanguageManager.GetString(0),
	            this.infrastructure.LanguageManager.GetString(3618),
	            MessageBoxButtons.OK,
	            MessageBoxIcon.Warning
	            );
	        }
	      }
	      catch (Exception ex)
	      {
	        // Errors are logged and swallowed, so the start attempt in CheckSQLBrowserService
	        // still follows.
	        ProtocolSender.Instance.LogException(ex, infrastructure);
	      }
	    }

	    /// <summary>
	    /// Metoda zkontroluje, zda SQLBrowser bezi, je-li, tak aktivuje spousteni a na konci nastartuje
	    /// </summary>

	    private void CheckAndStartService()
	    {
	      ServiceController oServiceControl = new ServiceController("SQLBrowser");

	      if (oServiceControl.Status != ServiceControllerStatus.Running)
	      {
	        // Throws InvalidOperationException if the service cannot be started;
	        // CheckSQLBrowserService catches it.
	        oServiceControl.Start();
	        // Waits until Running, or returns if the service stops. The extra 5 s gives the Browser time before the
	        // network search that follows in PageShow.
	        oServiceControl.Refresh();
	        while (oServiceControl.Status != ServiceControllerStatus.Running)
	        {
	          if (oServiceControl.Status == ServiceControllerStatus.Stopped)
	            return;
	          System.Threading.Thread.Sleep(100);
	          oServiceControl.Refresh();
	        }
	        System.Threading.Thread.Sleep(5000);
	      }

		}

		#region IWizardPage Members

		public void PageShow(bool firstShow)
		{
			try
			{
				// The search runs once; revisiting the page does nothing.
				if (!firstShow) return;
				
				// Buttons are disabled while searching.
				wizard.UpdateWizardButtons(true,false,false);
				wizard.ReadWarehouses();

                // The Browser check comes before the search, because network enumeration of named
                // instances depends on the SQL Browser service.
                CheckSQLBrowserService();

			    try
			    {
			        // Runs synchronously on the UI thread, not through a BackgroundWorker. A
			        // FileNotFoundException, such as from a missing SMO assembly, is ignored so
			        // the wizard can continue.
			        this.worker_DoWork(new object(), new DoWorkEventArgs(""));
			    }
			    catch (FileNotFoundException)
			    {
			        //pokracuj dal
			    }
			    
				// Called directly to move on to WizardPage1; its arguments are not read.
				worker_RunWorkerCompleted(new object(), new RunWorkerCompletedEventArgs(new object(), new Exception(), true));
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			wizard.ShowPage((int)WizardPageIndexes.WizardPage1);
		}

		private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
            // vyhledani instanci pres windows API      
            List<SQLServerInstanceInfo> instances = new List<SQLServerInstanceInfo>();

            try
            {

                // false asks for network servers too, not only local ones. A failure here is
                // ignored so the registry search still runs.
                DataTable servers = Microsoft.SqlServer.Management.Smo.SmoApplication.EnumAvailableSqlServers(false);
                if (servers.Rows.Count > 0)
                {
                    foreach (DataRow row in servers.Rows)
                    {
                        SQLServerInstanceInfo info = new SQLServerInstanceInfo();
                        if (string.Compare(row["Server"].ToString(), Environment.MachineName, true) == 0)
                        {
                            info.IsLocal = true;
                        }
                        info.FullName = row["Name"].ToString();
                        info.ServerName = row["Server"].ToString();
                        info.InstanceName = row["Instance"].ToString();
                        info.IsLocal = string.Compare(row["IsLocal"].ToString(), "true", true) == 0;//"true" on az na vyjimky...
                        info.Version = row["Version"].ToString();
                        instances.Add(info);
                    }
                }
            }

            catch (Exception)
            {
            }

          //nalezeni SQL instanci reryse registru
          try
          {
              //Nalezeni SQL instanci v registrech
              string[] installed;

              // Instance names come from InstalledInstances; on a 64-bit system the 64-bit
              // registry view is read.
              if (CSCheckOSBitness.Is64BitOperatingSystem())
                  installed = GetInstances64();
              else
                  installed = GetInstances32();

              if (installed != null)
              {
                  foreach (string instance in installed)
                  {
                      RegistryKey instSetup = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(String.Format("Software\\Microsoft\\Microsoft SQL Server\\{0}\\MSSQLServer\\CurrentVersion", instance));
				            
                      if (instSetup != null)
                      {
                          // Instances without a CurrentVersion value are skipped.
                          string version = (string)instSetup.GetValue("CurrentVersion", null);

                          if (version != null)
                          {

                              // The merge key is MACHINE\INSTANCE, e.g. PC1\SQLEXPRESS. It is
                              // compared case-insensitively and only against local entries.
                              string fullName = Environment.MachineName + "\\" + instance;
                              bool inArray = false;

                              // kontrola, zda se nespojuju informace
                              for (int i = 0; i < instances.Count; i++)
                                  if (instances[i].IsLocal)
                                      if (string.Compare(instances[i].FullName, fullName, true) == 0)
                                      {
                                          //ano, stejne se spojuju informace
                                          inArray = true;
                                          // A registry hit never overwrites data from the network
                                          // search; it only fills an empty version.
                                          if (instances[i].Version == string.Empty) instances[i].Version = version;
                                          break;
                                      }

                              // ne, pridani nalezeneho prvku
                              if (!inArray)
                              {
                                  SQLServerInstanceInfo info = new SQLServerInstanceInfo();
                                  info.FullName = fullName;
                                  info.InstanceName = instance;
                                  info.ServerName = Environment.MachineName;
                                  info.Version = version;
                                  info.IsLocal = true;
                                  instances.Add(info);
                              }
                          }
                          // Close the key now that we are finished with it.
                          instSetup.Close();
                      }

                  }
              }

              // nove seradi nalezene instance
              instances.Sort(new SQLServerInstanceInfoComparer());
              // After sorting, the shared list is replaced as a whole under a lock on this page.
              lock (this)
              {
                  wizard.SqlServerInstances.Clear();
                  wizard.SqlServerInstances.AddRange(instances);
              }
          }
          catch (Exception ex)
          {
              ProtocolSender.Instance.LogException(ex);
          }
	}


        /// <summary>
        /// Metoda vrati pole jmen instanci sql serveru z registru 32bit operacniho systemu
        /// </summary>
        /// <returns></returns>
        private string[] GetInstances32()
        {
            string[] installed = null;
            RegistryKey instRoot = null;

            instRoot = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Microsoft SQL Server");


            try
            {
                if (instRoot != null)
                {
                  // Stays null when the key or value is missing; the caller checks for that.
                  installed = (string[])instRoot.GetValue("InstalledInstances", null);

                }
            }
            finally
            {
                if (instRoot != null)
                    instRoot.Close();
            }

            return installed;
        }


        /// <summary>
        /// Metoda vrati v SUBKEY metody tridy RegistryW6432  v podobe pole jmena instanci sql serveru v 64bit registry vždy, když je operacni system 64bit
        /// </summary>
        /// <returns></returns>
        private string[] GetInstances64()
        {
            //cteni z registru 64bit chrootu operacniho systemu
            string Zapis_pro_instance = RegistryWOW6432.GetRegKey64(RegHive.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Microsoft SQL Server", "InstalledInstances");

            //parsing ziskaneho formatu, kde je oddelovac pro jednotlive instance
            string[] SqlInstance = Zapis_pro_instance.Split(new string[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);

            // The value is one string of NUL-separated names, and empty entries from trailing
            // terminators are dropped: "A\0B\0\0" gives A and B.
            return SqlInstance;
        }
	#endregion

		#region IWizardPage Members


		public void UpdateGUI()
		{
			lblSearching.Text = this.infrastructure.LanguageManager.GetString(1673);
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set { infrastructure = value; }
		}

		public Wizard Wizard
		{
			get { return wizard; }
			set { wizard = value; }
		}

		public int GetNextPageIndex(bool nextBottonPressed)
		{
			// This page moves on by itself through ShowPage, so Next has no target.
			return (int)WizardPageIndexes.NoValue;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblSearching = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar1.Location = new System.Drawing.Point(50, 140);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(253, 16);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // lblSearching
            // 
            this.lblSearching.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSearching.Location = new System.Drawing.Point(50, 120);
            this.lblSearching.Name = "lblSearching";
            this.lblSearching.Size = new System.Drawing.Size(253, 20);
            this.lblSearching.TabIndex = 1;
            this.lblSearching.Text = "Vyhledavam SQL servery na siti. Cekejte prosim....";
            this.lblSearching.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPage0
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblSearching);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage0";
            this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
