/*
 * Prepares and shows a local preview of the shop inside a WinForms user control. The constructor
 * runs five setup steps one after another, each on its own background thread that the UI thread
 * polls with a timeout prompt. In order, the steps start or install the local Cassini web server,
 * copy the preview file tree and config files into the user's local application data, write a
 * filled-in config.xml, download layout pages, and register server modules and templates. Then, on
 * the UI thread, the preview scripts folder is registered with the web server under a fixed
 * application GUID, and the embedded browser reloads until an .aspx page loads. Each step catches
 * and logs its own exceptions, so a failed step does not stop the later ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Codebooks.Enums;
using Quaretix.InShop.Designer.Codebooks.Messaging;
using Quaretix.InShop.Designer.ConfigManager;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Infrastructure.Interfaces;
using Quaretix.InShop.Designer.LanguageManager;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Designer.WaitForm;
using System.Resources;
using System.Xml;
using System.Diagnostics;
using System.ServiceProcess;

namespace PreviewModule
{
    /// <summary>
    /// Holds the header, browser and status strip. All setup runs from the constructor, so creating
    /// an instance already does the install, copy and registration work and returns only after it
    /// ends.
    /// </summary>
    public class ModuleControl : UserControl
    {
        /// <summary>
        /// Key read from the warehouse's "Shop.Connection.&lt;index&gt;" section in SaveConfigXML;
        /// its value becomes the ShopName of the preview config.
        /// </summary>
        private const string WWW_ADDRESS = "WWWAddress";
        /// <summary>
        /// Fixed application id passed to the web server's /register call and to
        /// GoToApplication.aspx as AppID; both uses must carry the same value for the browser to
        /// reach the registered application.
        /// </summary>
        private const string APPLICATION_GUID = "ce760cb0-df34-11de-8a39-0800200c9a66";
        private const string LOCALHOST = "localhost:";

        /// <summary>
        /// Collects the registration tool's standard output. It is recreated for each
        /// RegisterWebAplication run, filled by the output event handler on another thread, and
        /// read after the process exits.
        /// </summary>
        private StringBuilder processOutput;
        /// <summary>
        /// Copied from the program's config folder into the profile's inshop\bin\config on every
        /// start.
        /// </summary>
        private readonly string[] CONFIG_FILES = new string[] {
			"businesscollections_cfg.xml",
			"businessobject_cfg.xml",
			"constraint_cfg.xml",
			"sqlquery_cfg.xml"
		};

        /// <summary>
        /// Assigned by the constructor's using block. HideWaitForm and ShowWaitForm check it for
        /// null because it is only set during construction.
        /// </summary>
        Quaretix.InShop.Designer.WaitForm.WaitFormHelper waitForm = null;

        public ModuleControl()
        {
            try
            {
                // The controls must exist before UpdateGui sets the header text and image.
                InitializeComponent();
                UpdateGui();

                // The progress bar runs out of 100. It starts at 10 and each finished step adds
                // 10, so after the five worker steps it stands at 60 before it is hidden.
                using (waitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false))
                {
                    waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Waiting));
                    // The close handler is empty, so closing the wait form does not cancel the
                    // remaining steps.
                    waitForm.Close_Event += new WaitFormHelper.Close_Delegate(waitForm_Close_Event);
                    waitForm.SetProgressBarMaxValue(100);
                    waitForm.Show();
                    waitForm.SetProgressBarValue(10);

                    // Each step gets its own thread, but the next one starts only after
                    // WaitWhileIsAlive returns for the previous one. The steps therefore never
                    // overlap and run in this order: server, file copy, config.xml, pages,
                    // modules. As a result, the config.xml written in step three replaces any copy
                    // brought in by the tree copy in step two, and the pages land in the layout
                    // folder that was just copied.
                    Thread t1 = new Thread(InstallAndStartCassini);
                    Thread t2 = new Thread(CopyFilesForPreview);
                    Thread t3 = new Thread(SaveConfigXML);
                    Thread t4 = new Thread(DownloadPagesFromServer);
                    Thread t5 = new Thread(InstallServerModulesAndTemplates);

                    // Background threads do not keep the process alive if the application exits
                    // while a step is still running.
                    t1.IsBackground = true;
                    t1.Start();
                    WaitWhileIsAlive(t1);
                    waitForm.IncreaseProgressBarValue(10);

                    t2.IsBackground = true;
                    t2.Start();
                    WaitWhileIsAlive(t2);
                    waitForm.IncreaseProgressBarValue(10);

                    t3.IsBackground = true;
                    t3.Start();
                    WaitWhileIsAlive(t3);
                    waitForm.IncreaseProgressBarValue(10);

                    t4.IsBackground = true;
                    t4.Start();
                    WaitWhileIsAlive(t4);
                    waitForm.IncreaseProgressBarValue(10);

                    t5.IsBackground = true;
                    t5.Start();
                    WaitWhileIsAlive(t5);
                    waitForm.IncreaseProgressBarValue(10);

                    // Runs on the UI thread after all workers. It needs shop.aspx, which only
                    // exists in the profile after the copy step.
                    RegisterAndStartShop();

                    waitForm.Hide();
                    waitForm.Dispose();
                }
            }
            catch (Exception ex)
            {
                // A failure outside the steps, for example while creating the wait form, skips
                // everything after it, including the web server registration. The control is still
                // constructed.
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Polls every 100 ms and asks the user after 200 polls, about 20 seconds. A Yes answer
        /// resets the counter for another 20 seconds of waiting. No, or a dialog that failed,
        /// aborts the thread, and the loop then keeps polling until the thread is no longer alive.
        /// </summary>
        private void WaitWhileIsAlive(Thread thread)
        {
            try
            {
                int count = 0;
                while (thread.IsAlive)
                {
                    Thread.Sleep(100);
                    count++;
                    if (count >= 200)
                    {
                        if (AskToKill(thread))
                            count = 0;
                        else
                        {
                            thread.Abort();
                            count = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Shows the localized question with Yes and No buttons. Only Yes returns true, which
        /// WaitWhileIsAlive treats as "keep waiting". Any exception is logged and counts as No.
        /// </summary>
        private bool AskToKill(Thread thread)
        {
            try
            {
                DialogResult dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Warning),
                                                                    InstanceInfo.Infrastructure.LanguageManager.GetString(3642),
                                                                    MessageBoxButtons.YesNo,
                                                                    MessageBoxIcon.Question);
                return (dr == DialogResult.Yes);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return false;
            }
        }

        /// <summary>
        /// Registered for the wait form's close event. The body is empty, so closing the form
        /// changes nothing in the setup sequence.
        /// </summary>
        private void waitForm_Close_Event()
        {
            try
            {

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks for the web server executable in three places: first the fixed install path under
        /// Program Files, then a recursive search of Program Files, then, if the user agrees, a
        /// file dialog. Declining or cancelling returns without registering and without any
        /// message. If an executable and the copied shop.aspx are both present, it registers the
        /// preview folder. It opens the preview in the browser only if the registration output
        /// shows no error.
        /// </summary>
        private void RegisterAndStartShop()
        {
            // Declared outside the try so the catch can log which executable was in use.
            string cassiniServer = String.Empty;
            try
            {
                if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), Path.Combine("UltiDev", Path.Combine("Cassini Web Server for ASP.NET 2.0", "UltiDevCassinWebServer2.exe")))))
                {
                    cassiniServer = TryToFindCassini();
                    if (string.IsNullOrEmpty(cassiniServer))
                    {
                        DialogResult dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Warning),
                                                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Question_Find_Cassini),
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Question);
                        // Only Yes leads to the file dialog; an empty pick from it also ends the
                        // method here.
                        if (dr == DialogResult.Yes)
                        {
                            cassiniServer = UresTryToFindCassini();
                            if (string.IsNullOrEmpty(cassiniServer))
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // The default install path exists, so no search is needed.
                    cassiniServer = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), Path.Combine("UltiDev", Path.Combine("Cassini Web Server for ASP.NET 2.0", "UltiDevCassinWebServer2.exe")));
                }

                StringBuilder sb;
                // Points to the scripts folder of the copy that CopyFilesForPreview makes under
                // the user's local application data.
                string registratorPath = Path.Combine(Application.LocalUserAppDataPath, Path.Combine("LocalPreview", Path.Combine("inshop", "scripts")));

                // Registration needs shop.aspx in the profile's scripts folder, which the copy
                // step provides.
                if (File.Exists(Path.Combine(registratorPath, "shop.aspx"))
                    && !string.IsNullOrEmpty(cassiniServer)
                    && File.Exists(cassiniServer))
                {
                    sb = new StringBuilder();
                    // Gives e.g. ` /register "<profile>\LocalPreview\inshop\scripts" ce760cb0-...
                    // shop.aspx`. The GUID here must match the AppID used in OpenWebInCassini.
                    sb.Append(" /register");
                    sb.Append(" \"" + registratorPath + "\" ");
                    sb.Append(APPLICATION_GUID);
                    sb.Append(" " + "shop.aspx");

                    // A false result means a warning has already been shown to the user, so the
                    // browser is not started.
                    if (RegisterWebAplication(cassiniServer, sb))
                    {
                        OpenWebInCassini();
                    }
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, " cassiniServer: " + cassiniServer);
            }
        }

        /// <summary>
        /// Lets the user pick the server executable, starting at c:\ with a filter for its file
        /// name. "All files" is also offered, so any file can be returned. Cancel or an empty name
        /// gives string.Empty, which RegisterAndStartShop treats as giving up. The chosen path is
        /// checked with File.Exists before use.
        /// </summary>
        private string UresTryToFindCassini()
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.InitialDirectory = "c:\\";
                openFileDialog1.Filter = "Cassini Server (UltiDevCassinWebServer2.exet)|UltiDevCassinWebServer2.exe|All files (*.*)|*.*";
                openFileDialog1.FilterIndex = 1;
                openFileDialog1.RestoreDirectory = true;
                openFileDialog1.Multiselect = false;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(openFileDialog1.FileName))
                    {
                        return openFileDialog1.FileName;
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return string.Empty;
            }
        }

        /// <summary>
        /// Searches Program Files and all its subfolders and returns the first match, or
        /// string.Empty. An exception during the walk, such as from an access-denied subfolder, is
        /// logged and also gives string.Empty, which leads the caller to ask the user.
        /// </summary>
        private String TryToFindCassini()
        {
            try
            {
                string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "UltiDevCassinWebServer2.exe", SearchOption.AllDirectories);
                if (files != null && files.Length > 0)
                {
                    return files[0];
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts the load loop. The handler is attached here and the first request goes to
        /// GoToApplication.aspx with the shared AppID. The status label and the wait cursor stay
        /// until webBrowser_DocumentCompleted sees an .aspx address.
        /// </summary>
        private void OpenWebInCassini()
        {
            try
            {                
                webBrowser.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
                webBrowser.Url = new Uri("http://" + LOCALHOST + "7756" + "/GoToApplication.aspx?AppID="+APPLICATION_GUID);
                lblStatus.Text = "Čekejte prosím, než naběhne server...";
                Cursor.Current = Cursors.WaitCursor;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Repeats the request until the loaded address ends in "aspx". The request address itself
        /// ends in the GUID, so a page that stays on it adds a dot to the status, sleeps one second
        /// on the UI thread and requests the same address again. A redirect to an address such as
        /// ".../shop.aspx" ends the loop, restores the cursor and refreshes. The loop has no count;
        /// it goes on as long as no .aspx address is reached.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (sender is System.Windows.Forms.WebBrowser)
                {
                    if (webBrowser.Url!=null && !webBrowser.Url.AbsoluteUri.EndsWith("aspx"))
                    {
                        lblStatus.Text=lblStatus.Text+ ".";
                        // Repaints so the growing row of dots is visible before the sleep holds
                        // the UI thread.
                        this.Refresh();
                        System.Threading.Thread.Sleep(1000);
                        webBrowser.Url = new Uri("http://" + LOCALHOST + "7756" + "/GoToApplication.aspx?AppID=" + APPLICATION_GUID);
                    }
                    else
                    {
                        lblStatus.Text ="Náhled zobrazen.";
                        Cursor.Current = Cursors.Default;
                        this.Refresh();
                        webBrowser.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Runs the server executable with the given arguments and waits for it to exit. After
        /// exit, the collected output is checked for "VerifyFolder", then "VerifyDefaultDoc", then
        /// "Exception". The first match shows localized text 3641, logs the whole output and
        /// returns false. Empty output, or output with none of these markers, returns true; the
        /// exit code is not read. For example, output containing "System.ArgumentException" returns
        /// false.
        /// </summary>
        private bool RegisterWebAplication(string cassiniServer, StringBuilder registrationArguments)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                // Reset before Start so the handler never appends to output from an earlier run.
                processOutput = new StringBuilder();
                p.StartInfo.FileName = cassiniServer;
                p.StartInfo.Arguments = registrationArguments.ToString();
                p.OutputDataReceived += new DataReceivedEventHandler(proces_OutputDataReceived);
                p.Start();

                // Asynchronous reading can only begin after Start. With redirected output, the
                // parameterless WaitForExit also waits until the asynchronous output events have
                // been delivered, so processOutput is complete when it is checked.
                p.BeginOutputReadLine();
                p.WaitForExit();

                if (processOutput != null)
                {
                    string str = processOutput.ToString();

                    if (!string.IsNullOrEmpty(str))
                    {
                        // The three checks run in this order and the first match returns; all
                        // three show the same text.
                        if (str.Contains("VerifyFolder"))
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Warning),
                                                                        InstanceInfo.Infrastructure.LanguageManager.GetString(3641),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Asterisk);
                            Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogEvent(str, InstanceInfo.Infrastructure);
                            return false;
                        }
                        if (str.Contains("VerifyDefaultDoc"))
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Warning),
                                                                        InstanceInfo.Infrastructure.LanguageManager.GetString(3641),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Asterisk);
                            Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogEvent(str, InstanceInfo.Infrastructure);
                            return false;
                        }

                        if (str.Contains("Exception"))
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Warning),
                                                                        InstanceInfo.Infrastructure.LanguageManager.GetString(3641),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Asterisk);
                            Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogEvent(str, InstanceInfo.Infrastructure);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return false;
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread for each output line. A null Data marks the end of the
        /// stream, and blank lines are skipped. Every kept line is prefixed with a newline, so the
        /// collected text starts with one.
        /// </summary>
        void proces_OutputDataReceived(object sender, DataReceivedEventArgs outLine)
        {
            try
            {
                if (!string.IsNullOrEmpty(outLine.Data))
                {
                    processOutput.Append(Environment.NewLine + outLine.Data);
                }                
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
       
        /// <summary>
        /// Downloads the shop's layout pages for the preview. The exchanger gets the Designer's
        /// config.xml path, the warehouse index as text, the current session id and the Preview
        /// method.
        /// </summary>
        private void DownloadPagesFromServer()
        {
            string curDir = string.Empty;
            string configDir = string.Empty;
            string path = string.Empty;
            try
            {
                curDir = Directory.GetCurrentDirectory();
                // The Designer's own config.xml (its shops' database and shop connection), in the
                // Config folder of the application root where frmMain loads it from.
                configDir = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Config, "Config");
                string configPath = Path.Combine(configDir, "config.xml");

                // Ends with a separator, for example "<local app
                // data>\LocalPreview\inshop\layout\pages\".
                path = Path.Combine(Application.LocalUserAppDataPath, Path.Combine("LocalPreview", Path.Combine("inshop", Path.Combine("layout", "pages")))) + Path.DirectorySeparatorChar;

                MainExchanger main = new MainExchanger(configPath,
                    InstanceInfo.Infrastructure.WarehouseIndex.ToString(),
                    InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession,
                    EnumExchangeMethod.Preview);

                // Created just before the download so that a fresh profile still has a target
                // folder.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                main.DownloadPages(path);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "curDir: " + curDir + " \nconfigDir: " + configDir + " \npath: " + path);
                // After logging, the thread ends itself through Abort. WaitWhileIsAlive then sees
                // it as finished, and the constructor goes on with the next step.
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Registers server modules and installs templates from the application's own folders, not
        /// from the profile copy. Both paths are cut from the current directory at its last "bin":
        /// "C:\App\bin\Debug" gives configDir "C:\App\config" and moduleDir
        /// "C:\App\LocalPreview\inshop\bin". If the current directory contains no "bin", Remove
        /// receives -1 and throws, and the exception is logged. Nothing is installed unless both
        /// folders exist.
        /// </summary>
        private void InstallServerModulesAndTemplates()
        {
            string curDir = string.Empty;
            string configDir = string.Empty;
            string moduleDir = string.Empty;
            string sectionName = string.Empty;
            string configPath = string.Empty;
            try
            {
                string path = string.Empty;
               
                curDir = Directory.GetCurrentDirectory();
                configDir = curDir.Remove(curDir.LastIndexOf("bin")) + "config";
                moduleDir = curDir.Remove(curDir.LastIndexOf("bin")) + Path.Combine("LocalPreview", Path.Combine("inshop", "bin"));
                // Used only in the log text of the catch.
                sectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();

                if (Directory.Exists(moduleDir) && Directory.Exists(configDir))
                {
                    InshopInstaller main = new InshopInstaller(InstanceInfo.Infrastructure.BusinessCore,configDir);

                    // Resolves to the UpgradeDB folder beside the current directory, for example
                    // "C:\App\bin\..\UpgradeDB".
                    string upgradeDBDir = Path.Combine(Directory.GetCurrentDirectory(), Path.Combine("..", "UpgradeDB"));

                    // Modules are registered before templates are installed, and both calls use
                    // the same UpgradeDB folder.
                    main.RegisterModules(moduleDir, upgradeDBDir);
                    main.InstallTemplates(configDir, upgradeDBDir);
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "curDir: " + curDir + " \nconfigDir: " + configDir + " \nmoduleDir: " + moduleDir + " \nsectionName: " + sectionName );
            }
        }

        /// <summary>
        /// Fills the embedded config template with values from the running instance and writes it
        /// into the profile's inshop\bin\config. Three keys are set: the SQL connection string, the
        /// cache directory, and the shop name, which is taken from WWWAddress in section
        /// "Shop.Connection.&lt;warehouse index&gt;".
        /// </summary>
        private void SaveConfigXML()
        {
            try
            {
                XmlDocument configXML = new XmlDocument();
                // The template is read from the assembly's resources, so every run starts from the
                // same unfilled document.
                configXML.InnerXml = PreviewModul.Properties.Resources.config;
                
                // Only direct children of the root element are checked; a Section nested deeper is
                // not patched.
                XmlNodeList configChildNodes = configXML.DocumentElement.ChildNodes;

                if (configChildNodes != null)
                {
                    // Every "Section" element needs a "Name" attribute, and so does every "Value"
                    // inside the three patched sections a "Key" attribute (the shop's config
                    // format, ConfigManager); a matched value gets its text. Without the attributes
                    // the cast gives null, the exception is reported, and config.xml is not written.
                    foreach (XmlNode nodeSection in configChildNodes)
                    {
                        //set db connection
                        if (nodeSection.Name == "Section" && ((XmlAttribute)nodeSection.Attributes.GetNamedItem("Name")).Value == "Shop.DatabaseLayer")
                        {
                            foreach (XmlNode innerNode in nodeSection.ChildNodes)
                            {
                                if (innerNode.Name == "Value" && ((XmlAttribute)innerNode.Attributes.GetNamedItem("Key")).Value == "SqlConnectionString")
                                {
                                    innerNode.InnerText = InstanceInfo.Infrastructure.DbEngine.ConnectionString;
                                }
                            }
                        }
                        //set cache directory
                        string cacheDir = Path.Combine(Application.LocalUserAppDataPath, "Cache") + Path.DirectorySeparatorChar;
                        if (nodeSection.Name == "Section" && ((XmlAttribute)nodeSection.Attributes.GetNamedItem("Name")).Value == "Shop.Cache")
                        {
                            foreach (XmlNode innerNode in nodeSection.ChildNodes)
                            {
                                if (innerNode.Name == "Value" && ((XmlAttribute)innerNode.Attributes.GetNamedItem("Key")).Value == "CacheDirectory")
                                {
                                    innerNode.InnerText = cacheDir;
                                }
                            }
                        }
                        //set www address
                        string sectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                        // Read again on every pass of the loop, with the same result each time; it
                        // is used only when the Shop.Info section comes up. With warehouse index
                        // 3, the section read is "Shop.Connection.3".
                        string wwwAddress = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, WWW_ADDRESS);
                        if (nodeSection.Name == "Section" && ((XmlAttribute)nodeSection.Attributes.GetNamedItem("Name")).Value == "Shop.Info")
                        {
                            foreach (XmlNode innerNode in nodeSection.ChildNodes)
                            {
                                if (innerNode.Name == "Value" && ((XmlAttribute)innerNode.Attributes.GetNamedItem("Key")).Value == "ShopName")
                                {
                                    innerNode.InnerText = wwwAddress;
                                }
                            } 
                        }
                    }
                }

                // The file goes into the profile copy, next to the files that CopyFilesForPreview
                // placed in inshop\bin\config.
                string localConfigDir = Path.Combine(Application.LocalUserAppDataPath, "LocalPreview");
                string localConfigXmlPath = Path.Combine(localConfigDir, Path.Combine("inshop", Path.Combine("bin", "config"))) + Path.DirectorySeparatorChar;
                if (File.Exists(localConfigXmlPath + "config.xml"))
                    File.Delete(localConfigXmlPath + "config.xml");
                if (!Directory.Exists(localConfigXmlPath)) Directory.CreateDirectory(localConfigXmlPath);

                configXML.Save(localConfigXmlPath + "config.xml");
            }
            catch (Exception ex)
            {
                // Unlike most steps, a failure here is shown to the user with its stack trace as
                // well as being logged.
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Mirrors the application's LocalPreview folder into the user's local application data. It
        /// then copies the four CONFIG_FILES from the application root's Config folder into the
        /// copy's inshop\bin\config. Existing files are overwritten, and files that exist only in
        /// the target stay. A missing source config file throws and stops the remaining copies; the
        /// exception is logged.
        /// </summary>
        private void CopyFilesForPreview()
        {
            try
            {
                // Taken as the application's bin folder; the source LocalPreview and Config
                // folders are its siblings.
                string directory = Directory.GetCurrentDirectory();
                // Cuts at the last path separator instead: "C:\App\bin" gives "C:\App\LocalPreview".
                string sourceDir = Path.Combine(directory.Remove(directory.LastIndexOf(Path.DirectorySeparatorChar)), "LocalPreview");

                string targetDirUserApplicationData = Path.Combine(Application.LocalUserAppDataPath, "LocalPreview");
                // CopyDirectory returns without copying anything when the source folder is
                // missing.
                CopyDirectory(sourceDir, targetDirUserApplicationData);

                // The application root's Config folder (with the Designer's config.xml; "config" names it where names
                // ignore case).
                string configPath = Path.Combine(directory.Remove(directory.LastIndexOf(Path.DirectorySeparatorChar)), "Config") + Path.DirectorySeparatorChar;
               
                string localConfigPath = Path.Combine(targetDirUserApplicationData, Path.Combine("inshop", Path.Combine("bin", "config"))) + Path.DirectorySeparatorChar;
                if (!Directory.Exists(localConfigPath)) Directory.CreateDirectory(localConfigPath);

                foreach (string name in CONFIG_FILES)
                {
                    // File.Copy without the overwrite flag throws when the target exists, so the
                    // old file is deleted first.
                    if (File.Exists(localConfigPath + name))
                    {
                        File.Delete(localConfigPath + name);
                    }
                    File.Copy(configPath + name, localConfigPath + name);
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Recursively copies every file, overwriting existing ones, and every subfolder except
        /// those whose name contains ".svn", which also excludes names such as "x.svn.bak". A
        /// missing source returns without error. Other I/O errors are not caught here and reach the
        /// caller's catch.
        /// </summary>
        private void CopyDirectory(string SourceDirectory, string TargetDirectory)
        {
            var source = new DirectoryInfo(SourceDirectory);
            var target = new DirectoryInfo(TargetDirectory);

            if (!source.Exists) return;

            if (!target.Exists)
                target.Create();

            FileInfo[] files = source.GetFiles();
            for (int i = 0; i < files.Length; i++) File.Copy(files[i].FullName, Path.Combine(target.FullName, files[i].Name), true);

            var subDirectories = source.GetDirectories();
            for (int subDirectoryCounter = 0; subDirectoryCounter < subDirectories.Length; subDirectoryCounter++)
            {
                if (subDirectories[subDirectoryCounter].Name.Contains(".svn")) continue;
                else
                    CopyDirectory(subDirectories[subDirectoryCounter].FullName, Path.Combine(target.FullName, subDirectories[subDirectoryCounter].Name));
            }
        }

        /// <summary>
        /// Starts the Cassini service if it is installed. Otherwise it installs the explorer and
        /// the server from embedded installers. Without admin rights it first offers a restart with
        /// elevation. Unless an elevated copy starts, the install is still attempted.
        /// </summary>
        private void InstallAndStartCassini()
        {
            try
            {
                // If the service is running, or can be started, no install is needed and only the
                // placeholder page is written.
                if (CheckServices())
                {
                    ShowWaitingPreview();
                }
                else
                {
                    if (!OSSecurity.IsAdmin())
                    {
                        // Without admin rights, Yes tries an elevated restart. If that restart
                        // starts, the whole process exits at once and the remaining steps never
                        // run. No, or a failed restart, falls through to the install anyway.
                        DialogResult dr = new DialogResult();
                        dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Warning),
                                                         InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.AdmministratorModul),
                                                         MessageBoxButtons.YesNo,
                                                         MessageBoxIcon.Warning);
                        if (dr == DialogResult.Yes)
                        {
                            if( OSSecurity.RestartElevated(string.Empty) == true)
                            {
                                Environment.Exit(0);
                            }
                        } 
                    }

                    // The explorer package is installed before the server package, and each call
                    // waits for its msiexec run to end.
                    InstallExplorer();
                    InstallServer();

                    ShowWaitingPreview();
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void HideWaitForm()
        {
            try
            {
                if (waitForm != null)
                {
                    waitForm.Hide();
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void ShowWaitForm()
        {
            try
            {
                if (waitForm != null)
                {
                    waitForm.Show();
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Does nothing when the browser is missing or the file name is empty; otherwise it
        /// navigates to the given file.
        /// </summary>
        private void NavigateWebBrowser(String file)
        {
            try
            {
                if (webBrowser != null && !string.IsNullOrEmpty(file))
                {
                    webBrowser.Navigate(file);
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private delegate void NavigeteWebBrowserDelegate(String file);

        private delegate void WaitFormDelegate();
        
        /// <summary>
        /// Writes the embedded indexmht resource to indexmht.mht in a settings folder under the
        /// roaming application data, replacing any earlier copy. It does not navigate the browser.
        /// </summary>
        private void ShowWaitingPreview()
        {
            try
            {               
                String settingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quaretix InShop Manager") + Path.DirectorySeparatorChar;
                string path = settingsDir + "indexmht.mht";

                Directory.CreateDirectory(settingsDir);
                if (Directory.Exists(settingsDir))
                {
                    // OpenWrite does not truncate an existing file, so the old file is deleted
                    // first. Otherwise a shorter resource would leave the old file's tail behind.
                    if (File.Exists(path)) File.Delete(path);
                    FileInfo fi = new FileInfo(path);
                    FileStream fs = fi.OpenWrite();
                    fs.Write(PreviewModul.Properties.Resources.indexmht, 0, PreviewModul.Properties.Resources.indexmht.Length);
                    fs.Close();
                }               
  
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Sets the localized header text and the header image; called from the constructor after
        /// the controls exist.
        /// </summary>
        private void UpdateGui()
        {
            lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Pomoc);
            pbImage.Image = PreviewModul.Properties.Resources.nahled_obchodu_nadpis;
        }

        /// <summary>
        /// There is nothing to save, so this always reports success.
        /// </summary>
        public bool SaveSettings()
        {
            return true;
        }

        /// <summary>
        /// Change language on module 
        /// </summary>
        internal void ChangeLanguage()
        {
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when the service ends up Running. If it is not running, it is started
        /// and the call waits, with no timeout, until it runs. For a service that is not installed,
        /// reading Status throws, which returns false and so leads InstallAndStartCassini to the
        /// install path.
        /// </summary>
        private bool CheckServices()
        {
            try
            {
                ServiceController cassini = new ServiceController("UltiDev Cassini Web Server for ASP.NET 2.0");
                if (cassini.Status != ServiceControllerStatus.Running)
                {
                    cassini.Start();
                    cassini.WaitForStatus(ServiceControllerStatus.Running);
                }
                if (cassini.Status == ServiceControllerStatus.Running) return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the embedded explorer installer to the settings folder, then runs "msiexec
        /// /passive /i" on it and waits for it to end. Passive mode shows progress without prompts.
        /// Errors are shown in a message box with the stack trace and are also logged.
        /// </summary>
        private void InstallExplorer()
        {
            try
            {
                String settingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quaretix InShop Manager") + Path.DirectorySeparatorChar;
                string exeCassiniExplorerPath = settingsDir + "CassiniExplorerSetup.msi";

                Directory.CreateDirectory(settingsDir);
                if (Directory.Exists(settingsDir))
                {
                    // Deleted first for the same reason as in ShowWaitingPreview: OpenWrite writes
                    // in place without truncating.
                    if (File.Exists(exeCassiniExplorerPath)) File.Delete(exeCassiniExplorerPath);
                    FileInfo fi = new FileInfo(exeCassiniExplorerPath);
                    FileStream fs = fi.OpenWrite();
                    fs.Write(PreviewModul.Properties.Resources.CassiniExplorerSetup, 0, PreviewModul.Properties.Resources.CassiniExplorerSetup.Length);
                    fs.Close();
                }

                Process explorer = new Process();
                explorer.StartInfo.UseShellExecute = true;
                explorer.StartInfo.FileName = @"msiexec.exe";
                explorer.StartInfo.Arguments = @"/passive /i " + "\"" + exeCassiniExplorerPath + "\"";

                explorer.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
                explorer.Start();
                explorer.WaitForExit();                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Follows the same steps as InstallExplorer with the server package: the msi is written,
        /// run through "msiexec /passive /i" and awaited. Errors are shown and logged.
        /// </summary>
        private void InstallServer()
        {
            try
            {
                String settingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Quaretix InShop Manager") + Path.DirectorySeparatorChar;
                string exeCassiniServerPath = settingsDir + "CassiniServer2Setup.msi";

                Directory.CreateDirectory(settingsDir);
                if (Directory.Exists(settingsDir))
                {
                    if (File.Exists(exeCassiniServerPath)) File.Delete(exeCassiniServerPath);
                    FileInfo fi = new FileInfo(exeCassiniServerPath);
                    FileStream fs = fi.OpenWrite();
                    fs.Write(PreviewModul.Properties.Resources.CassiniServer2Setup, 0, PreviewModul.Properties.Resources.CassiniServer2Setup.Length);
                    fs.Close();
                }

                Process server = new Process();
                server.StartInfo.UseShellExecute = true;
                server.StartInfo.FileName = "msiexec.exe";                
                // The quotes keep a settings path that contains spaces as one argument.
                server.StartInfo.Arguments = @"/passive /i " + "\"" + exeCassiniServerPath + "\"";

                server.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
                server.Start();
                server.WaitForExit();               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Holds the designer-created components; they are released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelHeadLine;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;

        /// <summary>
        /// Releases the designer components, then calls the base control's Dispose, which also
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 32-pixel header panel with the icon on the left and the title filling the
        /// rest, the browser that fills the body, and the status strip holding lblStatus.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelHeadLine = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelHeadLine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeadLine
            // 
            this.panelHeadLine.Controls.Add(this.lblTabDesc);
            this.panelHeadLine.Controls.Add(this.pbImage);
            this.panelHeadLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeadLine.Location = new System.Drawing.Point(0, 0);
            this.panelHeadLine.Name = "panelHeadLine";
            this.panelHeadLine.Size = new System.Drawing.Size(697, 32);
            this.panelHeadLine.TabIndex = 0;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(32, 0);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(665, 32);
            this.lblTabDesc.TabIndex = 5;
            this.lblTabDesc.Text = "Nahled";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 32);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(697, 555);
            this.webBrowser.TabIndex = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 565);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(697, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(34, 17);
            this.lblStatus.Text = "         ";
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panelHeadLine);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(697, 587);
            this.panelHeadLine.ResumeLayout(false);
            this.panelHeadLine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
