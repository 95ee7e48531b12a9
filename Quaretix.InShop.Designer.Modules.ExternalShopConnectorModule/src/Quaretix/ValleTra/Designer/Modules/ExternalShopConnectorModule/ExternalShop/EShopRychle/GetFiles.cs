/*
 * Lets the user pick which of three data sets (accounts, orders, products) to import and give a
 * file path or web address for each, checks that those files exist, and writes the choices into
 * the connector settings. Validate runs each enabled path through correctPath and registers it
 * with the wizard infrastructure's existence check. It then polls the shared _CheckedFiles cache,
 * which is filled either at once or later by fileCheckedHandler. Checkbox changes call DataChanged
 * right away, while text edits drop the cached answer and restart a timer, so DataChanged runs
 * after typing pauses; DataChanged only toggles the Next button. ValidAndSave validates with the
 * long timeout, then stores the settings and generates the config.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange.DataConnectors;
using System.Drawing;
using Quaretix.InShop.Framework.Interface.DataExchange;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.EShopRychle
{
    public partial class GetFiles : UserControl, IWizardPageExtend
    {
        /// <summary>
        /// Assigned through the Wizard property and dereferenced by Shown, Validate, ValidAndSave
        /// and every getText call, so it must be set before any of them run.
        /// </summary>
        private WizardExternalShop _wizard;
        private System.ComponentModel.IContainer components = null;

        public GetFiles()
        {
            InitializeComponent();
        }

        public string HelpKeyword { get { return string.Empty; } }
        /// <summary>
        /// Static, so the page key can be read without an instance; PageKey returns the same value.
        /// </summary>
        public static string Key { get { return WizardPageKeys.GetData.ToString(); } }
        public string PageKey { get { return Key; } }
        public string PageCaption { get { return getText("GetFiles.PageCaption"); } }
        public string NavigatorCaption { get { return string.Empty; } }
        /// <summary>
        /// The page that follows this one is ViewRunning, and NextPageKey simply returns this
        /// value.
        /// </summary>
        public string MainNextPageKey { get { return WizardPageKeys.ViewRunning.ToString(); } }
        public string NextPageKey { get { return MainNextPageKey; } }
        /// <summary>
        /// The setter uses an explicit cast, so assigning a DefaultWizard that is not a
        /// WizardExternalShop throws InvalidCastException, while null is stored as is.
        /// </summary>
        public Quaretix.InShop.Designer.Modules.WizardModule.DefaultWizard Wizard { get { return _wizard; } set { _wizard = (WizardExternalShop)value; } }

        public Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult Validate()
        {
            // 15000 ms is the default wait used by ValidAndSave, while DataChanged passes 300 for
            // the live check.
            return Validate(15000);
        }
        public Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult Validate(int timeout)
        {
            Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult r = new Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult();

            if (!cbImportAccounts.Checked && !cbImportOrders.Checked && !cbImportProducts.Checked)
            {
                r.Result = false;
                r.ResultMsg = getText("NoAgendaForImportSelected");
            }

            // Collects the normalized paths of the enabled data sets that have non-empty text;
            // registering a path here also starts its existence query.
            System.Collections.Generic.List<string> filesToCheck = new System.Collections.Generic.List<string>();


            // The checks do not return early and each failure overwrites ResultMsg, so if both the
            // customer and product paths are empty, the products message is the one reported.
            if (cbImportAccounts.Checked)
            {
                // correctPath trims the text and may prefix a scheme, so the path that is checked
                // can differ from the text shown in the box.
                string path = correctPath(txbCustomerPath.Text);
                if (string.IsNullOrEmpty(path))
                {
                    r.Result = false;
                    r.ResultMsg = getText("CustomersFileIsEmpty");
                }
                else
                    registerFilePathForCheck(filesToCheck, path);
            }

            if (cbImportOrders.Checked)
            {
                string path = correctPath(txbOrderPath.Text);
                if (string.IsNullOrEmpty(path))
                {
                    r.Result = false;
                    r.ResultMsg = getText("OrdersFileIsEmpty");
                }
                else
                    registerFilePathForCheck(filesToCheck, path);
            }
            if (cbImportProducts.Checked)
            {
                string path = correctPath(txbProductPath.Text);
                if (string.IsNullOrEmpty(path))
                {
                    r.Result = false;
                    r.ResultMsg = getText("ProductsFileIsEmpty");
                }
                else
                    registerFilePathForCheck(filesToCheck, path);
            }

            // Existence is checked only when no earlier step has set Result to false.
            if (r.Result && filesToCheck.Count > 0)
            {
                // Polls the answer cache until every path has been answered or the deadline
                // passes. Sleeping 100 ms and then calling DoEvents keeps the form responsive and
                // lets queued callbacks, such as fileCheckedHandler, update the cache while the
                // loop waits.
                DateTime dt = DateTime.Now.AddMilliseconds(timeout);
                // If the deadline passes while answers are still pending, the loop ends without
                // touching Result. With the 300 ms timeout this allows about three passes of 100
                // ms sleep each.
                while (DateTime.Now < dt)
                {
                    // A fresh snapshot is taken on each pass, because callbacks run during
                    // DoEvents may have added answers since the last pass.
                    CheckFilesStatus st = getCheckFilesStatus(filesToCheck);
                    // The wait cursor is shown only for long waits. The 300 ms live check from
                    // DataChanged keeps the arrow cursor, so the pointer does not flicker while
                    // typing.
                    if (st.AllChecked == false && timeout > 500)
                        this.Cursor = Cursors.WaitCursor;
                    else
                        this.Cursor = Cursors.Arrow;

                    // A cached false answer fails validation at once, even while other paths are
                    // still pending.
                    if (st.NotExisting.Count > 0)
                    {
                        r.Result = false;
                        // Only the first missing path is reported.
                        r.ResultMsg = string.Format(getText("FileNotFound"), st.NotExisting[0]);
                        this.Cursor = Cursors.Arrow;
                        break;
                    }

                    // AllExist needs every registered path answered true; pending paths keep the
                    // loop going.
                    if (st.AllExist)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
            // Resets the cursor on every exit: success, a missing file, a timeout, or when the
            // existence check was skipped.
            this.Cursor = Cursors.Arrow;

            return r;
        }

        private string correctPath(string path)
        {
            string p = path.Trim();
            if (string.IsNullOrEmpty(p))
                return p;
            else
            {
                if (rbWeb.Checked)
                {
                    // Queries the local file system on each call, which includes each validation
                    // pass in web mode.
                    if (System.IO.File.Exists(p))
                        return p;
                    if (p.ToLower().StartsWith("c:\\"))
                        return p;

                    if (!p.StartsWith("http:") && !p.StartsWith("https:") && !p.StartsWith("ftp:"))
                        p = "http://" + p;
                }
                else
                {
                    if (p.StartsWith("www."))
                        p = "http://" + p;
                }
                return p;
            }
        }

        /// <summary>
        /// Snapshot of the cached answers for one set of paths. Example: three paths, two answered
        /// true and one still pending gives AllChecked false, AllExist false and an empty
        /// NotExisting, so Validate keeps polling.
        /// </summary>
        private class CheckFilesStatus
        {
            public bool AllChecked = false;
            public bool AllExist = false;
            public System.Collections.Generic.List<string> NotExisting = new System.Collections.Generic.List<string>();
        }
        /// <summary>
        /// Counts the paths that have a cached answer and the answers that are true, looking each
        /// path up by its lowercased form. Example: paths A and B with A cached true and B absent
        /// give chk 1 and ok 1 against a count of 2, so both flags are false. A path listed twice
        /// is counted twice. An empty list would give both flags true, though Validate only calls
        /// this with at least one path.
        /// </summary>
        private CheckFilesStatus getCheckFilesStatus(System.Collections.Generic.List<string> paths)
        {
            CheckFilesStatus r = new CheckFilesStatus();
            int chk = 0, ok = 0;
            foreach (string path in paths)
            {
                if (_CheckedFiles.ContainsKey(path.ToLower()))
                {
                    chk++;
                    if (_CheckedFiles[path.ToLower()])
                        ok++;
                    else
                    {
                        r.NotExisting.Add(path);
                    }
                }
            }
            r.AllChecked = chk == paths.Count;
            r.AllExist = ok == paths.Count;

            return r;
        }


        /// <summary>
        /// Existence answers keyed by the lowercased path, so paths differing only in case share
        /// one entry; true means the file exists. Entries are written by registerFilePathForCheck
        /// and fileCheckedHandler and read by the polling loop.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<string, bool> _CheckedFiles = new System.Collections.Concurrent.ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Adds the path for polling and starts an existence query only when no answer for its
        /// lowercased form is cached yet.
        /// </summary>
        private void registerFilePathForCheck(System.Collections.Generic.List<string> paths, string filePath)
        {
            // The path is always added to the list, even when cached, so the polling loop counts
            // it.
            if (paths != null)
                paths.Add(filePath);
            string p = filePath.ToLower();
            // A cached answer is reused without a new query. Only the text-change handler removes
            // entries, which forces a fresh query for that path.
            if (_CheckedFiles.ContainsKey(p))
                return;

            // A value means the answer is known now and is cached at once. Null leaves the entry
            // absent until fileCheckedHandler supplies it.
            bool? task_status = _wizard.PInfrastructure.CheckFileExists(filePath, fileCheckedHandler);
            if (task_status.HasValue)
            {
                _CheckedFiles.TryAdd(p, task_status.Value);
            }
        }
        /// <summary>
        /// Callback passed to CheckFileExists; it stores the answer under the lowercased path so
        /// the polling loop in Validate can see it.
        /// </summary>
        private void fileCheckedHandler(object sender, WizardPageInfrastructure.FileCheckEventArgs args)
        {
            // Answers that arrive after the page has been disposed are dropped.
            if (this.IsDisposed || this.Disposing)
                return;

            string p = args.FilePath.ToLower();
            // A later answer for the same lowercased path overwrites an earlier one instead of
            // being ignored.
            if (_CheckedFiles.ContainsKey(p))
                _CheckedFiles[p] = args.FileExists;
            else
                _CheckedFiles.TryAdd(p, args.FileExists);
        }

        /// <summary>
        /// True until the first Shown finishes; while true, DataChanged and DataChangedLasy do
        /// nothing, so the setup in Shown triggers no validation.
        /// </summary>
        bool _firstShow = true;
        /// <summary>
        /// Validates again with the full 15 s timeout. Settings are written and the config
        /// generated only on success. Paths are stored through correctPath, so the saved value is
        /// the same one that was checked.
        /// </summary>
        public Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult ValidAndSave()
        {
            Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult v = Validate();
            if (v.Result)
            {
                _wizard.Accessories.ConnectorManager.Settings.ImportAccounts = cbImportAccounts.Checked;
                _wizard.Accessories.ConnectorManager.Settings.ImportOrders = cbImportOrders.Checked;
                _wizard.Accessories.ConnectorManager.Settings.ImportProducts = cbImportProducts.Checked;
                // All three paths are saved even when their checkbox is off; the import flags set
                // above say which of them are used.
                _wizard.Accessories.ConnectorManager.Settings.DatFileImportCustomer = correctPath(txbCustomerPath.Text);
                _wizard.Accessories.ConnectorManager.Settings.DatFileImportOrder = correctPath(txbOrderPath.Text);
                _wizard.Accessories.ConnectorManager.Settings.DatFileImportProduct = correctPath(txbProductPath.Text);

                ((DataConnectorManager)_wizard.Accessories.ConnectorManager).GenerateConfig();
            }
            return v;
        }

        bool _eventsEnabled = true;
        public void Shown()
        {
            // One-time setup. Because _firstShow is still true, the CheckedChanged handlers called
            // below sync the enabled state of the path controls without running validation.
            if (_firstShow)
            {
                _eventsEnabled = false;
                #region Agendy k importu

                // Setting Checked raises CheckedChanged only when the value actually changes, so
                // each handler is also called directly to sync the path controls when the saved
                // value equals the current one.
                cbImportAccounts.Checked = _wizard.Accessories.ConnectorManager.Settings.ImportAccounts;
                cbImportAccounts_CheckedChanged(null, null);

                cbImportOrders.Checked = _wizard.Accessories.ConnectorManager.Settings.ImportOrders;
                cbImportOrders_CheckedChanged(null, null);

                cbImportProducts.Checked = _wizard.Accessories.ConnectorManager.Settings.ImportProducts;
                cbImportProducts_CheckedChanged(null, null);

                #endregion

                _eventsEnabled = true;

                ulImp.Text = getText("title");
                // Texts from the infrastructure are looked up using the control's Name as the key;
                // lblInfo gets its text here but is hidden by the designer setup.
                lblInfo.Text = _wizard.PInfrastructure.getESText(CreateInstance.EshopSID(), lblInfo.Name);

                cbImportAccounts.Text = _wizard.PInfrastructure.getESText(CreateInstance.EshopSID(), cbImportAccounts.Name);
                cbImportOrders.Text = _wizard.PInfrastructure.getESText(CreateInstance.EshopSID(), cbImportOrders.Name);
                cbImportProducts.Text = _wizard.PInfrastructure.getESText(CreateInstance.EshopSID(), cbImportProducts.Name);
                // Chained assignment gives all three path labels the same caption; rbWeb_Checked
                // below may replace it.
                lblCustomerPath.Text = lblProductPath.Text = lblOrderPath.Text = getText("DatFile");
                rbWeb.Text = getText("rbWeb");
                rbLocal.Text = getText("rbLocal");

                // With neither radio button checked beforehand, this raises
                // rbLocal_CheckedChanged, which hides the browse buttons and replaces the path
                // label texts set above with the web-mode text.
                rbWeb.Checked = true;


                // The send-to-server option is both disabled and hidden, so the user never sees
                // it.
                cbAfterImportSendToServer.Enabled = false;
                cbAfterImportSendToServer.Visible = false;
                // Order import cannot be changed on this page. Only the checkbox value loaded from
                // the settings remains.
                cbImportOrders.Enabled = false;
                grbImportOrders.Enabled = false;

                _firstShow = false;
                Wizard.SetBtnNextText(InstanceInfo.Infrastructure.LanguageManager.GetString(2905));
                // Next starts disabled. DataChanged enables it after the user changes a choice or
                // a path and validation passes.
                Wizard.DisableMoveToNextStep();
            }
        }
        /// <summary>
        /// Every page text is looked up by key for the shop ID returned by CreateInstance.EshopSID.
        /// </summary>
        private string getText(string key)
        {
            return _wizard.PInfrastructure.getESText(CreateInstance.EshopSID(), key);
        }

        public bool CanClose { get { return true; } }
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        public bool CallSaveOnNextPage { get { return true; } }
        public bool NotCallSaveOnCloseWizard { get { return true; } }

        /// <summary>
        /// Enables the customer path controls to match the checkbox, then validates at once with
        /// the short timeout, without the typing delay used for text changes.
        /// </summary>
        private void cbImportAccounts_CheckedChanged(object sender, EventArgs e)
        {
            lblCustomerPath.Enabled = cbImportAccounts.Checked;
            txbCustomerPath.Enabled = cbImportAccounts.Checked;
            btnBrowseCustomerFile.Enabled = cbImportAccounts.Checked;
            DataChanged();
        }

        private void cbImportOrders_CheckedChanged(object sender, EventArgs e)
        {
            lblOrderPath.Enabled = cbImportOrders.Checked;
            txbOrderPath.Enabled = cbImportOrders.Checked;
            btnBrowseOrderFile.Enabled = cbImportOrders.Checked;
            DataChanged();
        }

        private void cbImportProducts_CheckedChanged(object sender, EventArgs e)
        {
            lblProductPath.Enabled = cbImportProducts.Checked;
            txbProductPath.Enabled = cbImportProducts.Checked;
            btnBrowseProductFile.Enabled = cbImportProducts.Checked;
            DataChanged();
        }

        /// <summary>
        /// Setting Text raises TextChanged, so a chosen file drops any cached answer and restarts
        /// the delayed validation, the same as typing.
        /// </summary>
        private void btnBrowseCustomerFile_Click(object sender, EventArgs e)
        {
            string path = FindXmlFile();
            if (!string.IsNullOrEmpty(path))
                txbCustomerPath.Text = path;
        }

        private void btnBrowseOrderFile_Click(object sender, EventArgs e)
        {
            string path = FindXmlFile();
            if (!string.IsNullOrEmpty(path))
                txbOrderPath.Text = path;
        }

        private void btnBrowseProductFile_Click(object sender, EventArgs e)
        {
            string path = FindXmlFile();
            if (!string.IsNullOrEmpty(path))
                txbProductPath.Text = path;
        }

        /// <summary>
        /// Shows an open-file dialog limited to .xml files and returns the chosen full path.
        /// </summary>
        private string FindXmlFile()
        {
            // find file dialog
            OpenFileDialog xmlOpenFileDlg = new OpenFileDialog();
            xmlOpenFileDlg.Filter = "XML Files|*.xml";
            xmlOpenFileDlg.Title = "XML File";

            // Cancelling returns an empty string, and the browse handlers then keep the existing
            // path text.
            if (xmlOpenFileDlg.ShowDialog() == DialogResult.OK)
            {
                return xmlOpenFileDlg.FileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Shared by all three path boxes, which is why the box is taken from sender. Dropping the
        /// cached answer forces a fresh existence query on the next validation.
        /// </summary>
        private void txbCustomerPath_TextChanged(object sender, EventArgs e)
        {
            // The sender is whichever path box raised the event; its trimmed, lowercased text is
            // the cache key that is removed.
            string path = (sender as TextBox).Text.Trim();
            if (_CheckedFiles.ContainsKey(path.ToLower()))
            {
                bool value;
                _CheckedFiles.TryRemove(path.ToLower(), out value);
            }
            DataChangedLasy();
        }

        /// <summary>
        /// Restarting the 1500 ms timer delays validation until typing pauses for 1.5 s. Before the
        /// first show has finished, nothing is scheduled.
        /// </summary>
        private void DataChangedLasy()
        {
            // Stop followed by Start resets the countdown, so each keystroke pushes validation
            // back by a full interval.
            if (_firstShow == false)
            {
                timer1.Stop();
                timer1.Start();
            }
        }

        /// <summary>
        /// Live check with a short 300 ms timeout that only enables or disables the Next button. It
        /// returns at once during the first-show setup.
        /// </summary>
        private void DataChanged()
        {
            if (_firstShow)
                return;
            // Because the timeout is at most 500 ms, Validate keeps the arrow cursor during this
            // check.
            Quaretix.InShop.Designer.Modules.WizardModule.ValidationResult v = Validate(300);
            if (v.Result)
            {
                Wizard.EnableMoveToNextStep();
            }
            else
            {
                Wizard.DisableMoveToNextStep();
            }
        }

        /// <summary>
        /// Stopping first makes the timer fire only once per burst of edits.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            DataChanged();
        }

        /// <summary>
        /// Wired to both radio buttons, so it runs for each button when the mode switches. It reads
        /// only rbLocal, so both runs give the same result. Despite its name, web is true in local
        /// mode, and the browse buttons are shown only then.
        /// </summary>
        private void rbLocal_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons use this handler, so it reads only rbLocal to decide the mode.
            bool web = rbLocal.Checked;
            btnBrowseCustomerFile.Visible = web;
            btnBrowseOrderFile.Visible = web;
            btnBrowseProductFile.Visible = web;
            if (web)
            {
                lblCustomerPath.Text = lblProductPath.Text = lblOrderPath.Text = getText("DatFileLocal");
            }
            else
            {
                lblCustomerPath.Text = lblProductPath.Text = lblOrderPath.Text = getText("DatFileWeb");
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components also owns timer1, which was created with it, so disposing the page
            // disposes the timer as well.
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
            components = new System.ComponentModel.Container();
            lblProductPath = new System.Windows.Forms.Label();
            txbOrderPath = new System.Windows.Forms.TextBox();
            txbProductPath = new System.Windows.Forms.TextBox();
            cbImportProducts = new System.Windows.Forms.CheckBox();
            btnBrowseProductFile = new System.Windows.Forms.Button();
            grbImportProducts = new System.Windows.Forms.GroupBox();
            lblOrderPath = new System.Windows.Forms.Label();
            grbImportAccounts = new System.Windows.Forms.GroupBox();
            lblCustomerPath = new System.Windows.Forms.Label();
            txbCustomerPath = new System.Windows.Forms.TextBox();
            btnBrowseCustomerFile = new System.Windows.Forms.Button();
            btnBrowseOrderFile = new System.Windows.Forms.Button();
            cbImportAccounts = new System.Windows.Forms.CheckBox();
            cbImportOrders = new System.Windows.Forms.CheckBox();
            cbAfterImportSendToServer = new System.Windows.Forms.CheckBox();
            grbImportOrders = new System.Windows.Forms.GroupBox();
            lblInfo = new System.Windows.Forms.Label();
            ulImp = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            timer1 = new System.Windows.Forms.Timer(components);
            rbWeb = new System.Windows.Forms.RadioButton();
            rbLocal = new System.Windows.Forms.RadioButton();
            grbImportProducts.SuspendLayout();
            grbImportAccounts.SuspendLayout();
            grbImportOrders.SuspendLayout();
            SuspendLayout();
            // 
            // lblProductPath
            // 
            lblProductPath.AutoSize = true;
            lblProductPath.Location = new System.Drawing.Point(26, 36);
            lblProductPath.Name = "lblProductPath";
            lblProductPath.Size = new System.Drawing.Size(79, 13);
            lblProductPath.TabIndex = 11;
            lblProductPath.Text = "Datový soubor:";
            // 
            // txbOrderPath
            // 
            txbOrderPath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            txbOrderPath.Location = new System.Drawing.Point(108, 34);
            txbOrderPath.Name = "txbOrderPath";
            txbOrderPath.Size = new System.Drawing.Size(377, 20);
            txbOrderPath.TabIndex = 8;
            txbOrderPath.TextChanged += new EventHandler(txbCustomerPath_TextChanged);
            // 
            // txbProductPath
            // 
            txbProductPath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            txbProductPath.Location = new System.Drawing.Point(108, 33);
            txbProductPath.Name = "txbProductPath";
            txbProductPath.Size = new System.Drawing.Size(377, 20);
            txbProductPath.TabIndex = 9;
            txbProductPath.TextChanged += new EventHandler(txbCustomerPath_TextChanged);
            // 
            // cbImportProducts
            // 
            cbImportProducts.AutoSize = true;
            cbImportProducts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cbImportProducts.Location = new System.Drawing.Point(33, 151);
            cbImportProducts.Name = "cbImportProducts";
            cbImportProducts.Size = new System.Drawing.Size(75, 17);
            cbImportProducts.TabIndex = 12;
            cbImportProducts.Text = "produkty";
            cbImportProducts.UseVisualStyleBackColor = true;
            cbImportProducts.CheckedChanged += new EventHandler(cbImportProducts_CheckedChanged);
            // 
            // btnBrowseProductFile
            // 
            btnBrowseProductFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnBrowseProductFile.Image = global::Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.Properties.Resources.folder_gray;
            btnBrowseProductFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnBrowseProductFile.Location = new System.Drawing.Point(530, 31);
            btnBrowseProductFile.Name = "btnBrowseProductFile";
            btnBrowseProductFile.Size = new System.Drawing.Size(42, 23);
            btnBrowseProductFile.TabIndex = 10;
            btnBrowseProductFile.Text = "...";
            btnBrowseProductFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnBrowseProductFile.UseVisualStyleBackColor = true;
            btnBrowseProductFile.Click += new System.EventHandler(btnBrowseProductFile_Click);
            // 
            // grbImportProducts
            // 
            grbImportProducts.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            grbImportProducts.Controls.Add(lblProductPath);
            grbImportProducts.Controls.Add(txbProductPath);
            grbImportProducts.Controls.Add(btnBrowseProductFile);
            grbImportProducts.Location = new System.Drawing.Point(24, 151);
            grbImportProducts.Name = "grbImportProducts";
            grbImportProducts.Size = new System.Drawing.Size(597, 60);
            grbImportProducts.TabIndex = 16;
            grbImportProducts.TabStop = false;
            grbImportProducts.Text = "groupBox3";
            // 
            // lblOrderPath
            // 
            lblOrderPath.AutoSize = true;
            lblOrderPath.Location = new System.Drawing.Point(26, 37);
            lblOrderPath.Name = "lblOrderPath";
            lblOrderPath.Size = new System.Drawing.Size(79, 13);
            lblOrderPath.TabIndex = 10;
            lblOrderPath.Text = "Datový soubor:";
            // 
            // grbImportAccounts
            // 
            grbImportAccounts.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            grbImportAccounts.Controls.Add(lblCustomerPath);
            grbImportAccounts.Controls.Add(txbCustomerPath);
            grbImportAccounts.Controls.Add(btnBrowseCustomerFile);
            grbImportAccounts.Location = new System.Drawing.Point(24, 83);
            grbImportAccounts.Name = "grbImportAccounts";
            grbImportAccounts.Size = new System.Drawing.Size(597, 62);
            grbImportAccounts.TabIndex = 14;
            grbImportAccounts.TabStop = false;
            grbImportAccounts.Text = "groupBox1";
            // 
            // lblCustomerPath
            // 
            lblCustomerPath.AutoSize = true;
            lblCustomerPath.Location = new System.Drawing.Point(26, 38);
            lblCustomerPath.Name = "lblCustomerPath";
            lblCustomerPath.Size = new System.Drawing.Size(79, 13);
            lblCustomerPath.TabIndex = 7;
            lblCustomerPath.Text = "Datový soubor:";
            // 
            // txbCustomerPath
            // 
            txbCustomerPath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            txbCustomerPath.Location = new System.Drawing.Point(108, 35);
            txbCustomerPath.Name = "txbCustomerPath";
            txbCustomerPath.Size = new System.Drawing.Size(377, 20);
            txbCustomerPath.TabIndex = 5;
            txbCustomerPath.TextChanged += new EventHandler(txbCustomerPath_TextChanged);
            // 
            // btnBrowseCustomerFile
            // 
            btnBrowseCustomerFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnBrowseCustomerFile.Image = global::Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.Properties.Resources.folder_gray;
            btnBrowseCustomerFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnBrowseCustomerFile.Location = new System.Drawing.Point(530, 33);
            btnBrowseCustomerFile.Name = "btnBrowseCustomerFile";
            btnBrowseCustomerFile.Size = new System.Drawing.Size(42, 23);
            btnBrowseCustomerFile.TabIndex = 6;
            btnBrowseCustomerFile.Text = "...";
            btnBrowseCustomerFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnBrowseCustomerFile.UseVisualStyleBackColor = true;
            btnBrowseCustomerFile.Click += new System.EventHandler(btnBrowseCustomerFile_Click);
            // 
            // btnBrowseOrderFile
            // 
            btnBrowseOrderFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnBrowseOrderFile.Image = global::Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.Properties.Resources.folder_gray;
            btnBrowseOrderFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnBrowseOrderFile.Location = new System.Drawing.Point(530, 32);
            btnBrowseOrderFile.Name = "btnBrowseOrderFile";
            btnBrowseOrderFile.Size = new System.Drawing.Size(42, 23);
            btnBrowseOrderFile.TabIndex = 9;
            btnBrowseOrderFile.Text = "...";
            btnBrowseOrderFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnBrowseOrderFile.UseVisualStyleBackColor = true;
            btnBrowseOrderFile.Click += new System.EventHandler(btnBrowseOrderFile_Click);
            // 
            // cbImportAccounts
            // 
            cbImportAccounts.AutoSize = true;
            cbImportAccounts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cbImportAccounts.Location = new System.Drawing.Point(33, 82);
            cbImportAccounts.Name = "cbImportAccounts";
            cbImportAccounts.Size = new System.Drawing.Size(82, 17);
            cbImportAccounts.TabIndex = 10;
            cbImportAccounts.Text = "zakazniky";
            cbImportAccounts.UseVisualStyleBackColor = true;
            cbImportAccounts.CheckedChanged += new EventHandler(cbImportAccounts_CheckedChanged);
            // 
            // cbImportOrders
            // 
            cbImportOrders.AutoSize = true;
            cbImportOrders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cbImportOrders.Location = new System.Drawing.Point(33, 215);
            cbImportOrders.Name = "cbImportOrders";
            cbImportOrders.Size = new System.Drawing.Size(91, 17);
            cbImportOrders.TabIndex = 11;
            cbImportOrders.Text = "objednavky";
            cbImportOrders.UseVisualStyleBackColor = true;
            cbImportOrders.CheckedChanged += new EventHandler(cbImportOrders_CheckedChanged);
            // 
            // cbAfterImportSendToServer
            // 
            cbAfterImportSendToServer.AutoSize = true;
            cbAfterImportSendToServer.Location = new System.Drawing.Point(31, 294);
            cbAfterImportSendToServer.Name = "cbAfterImportSendToServer";
            cbAfterImportSendToServer.Size = new System.Drawing.Size(225, 17);
            cbAfterImportSendToServer.TabIndex = 13;
            cbAfterImportSendToServer.Text = "Po importu do managera odeslat na server";
            cbAfterImportSendToServer.UseVisualStyleBackColor = true;
            // 
            // grbImportOrders
            // 
            grbImportOrders.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            grbImportOrders.Controls.Add(lblOrderPath);
            grbImportOrders.Controls.Add(txbOrderPath);
            grbImportOrders.Controls.Add(btnBrowseOrderFile);
            grbImportOrders.Location = new System.Drawing.Point(24, 217);
            grbImportOrders.Name = "grbImportOrders";
            grbImportOrders.Size = new System.Drawing.Size(597, 61);
            grbImportOrders.TabIndex = 15;
            grbImportOrders.TabStop = false;
            grbImportOrders.Text = "groupBox2";
            // 
            // lblInfo
            // 
            lblInfo.AutoSize = true;
            lblInfo.Location = new System.Drawing.Point(237, 69);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new System.Drawing.Size(359, 13);
            lblInfo.TabIndex = 27;
            lblInfo.Text = "(pole \"Datový soubor\" může obsahovat i webové umístění souboru s daty)";
            lblInfo.Visible = false;
            // 
            // ulImp
            // 
            ulImp.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            ulImp.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            ulImp.GradientEndColor = System.Drawing.Color.Transparent;
            ulImp.GradientHeight = 1;
            ulImp.GradientLength = 80;
            ulImp.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            ulImp.LineStartLeft = 0;
            ulImp.LineStartTop = 14;
            ulImp.Location = new System.Drawing.Point(30, 11);
            ulImp.Name = "ulImp";
            ulImp.Size = new System.Drawing.Size(600, 15);
            ulImp.TabIndex = 26;
            ulImp.Text = "Vyberte agendy k importu a zadejte jejich umístění";
            // 
            // timer1
            // 
            timer1.Interval = 1500;
            timer1.Tick += new EventHandler(timer1_Tick);
            // 
            // rbWeb
            // 
            rbWeb.AutoSize = true;
            rbWeb.Location = new System.Drawing.Point(33, 48);
            rbWeb.Name = "rbWeb";
            rbWeb.Size = new System.Drawing.Size(171, 17);
            rbWeb.TabIndex = 28;
            rbWeb.TabStop = true;
            rbWeb.Text = "Data se nacházejí na internetu";
            rbWeb.UseVisualStyleBackColor = true;
            rbWeb.CheckedChanged += new EventHandler(rbLocal_CheckedChanged);
            // 
            // rbLocal
            // 
            rbLocal.AutoSize = true;
            rbLocal.Location = new System.Drawing.Point(254, 48);
            rbLocal.Name = "rbLocal";
            rbLocal.Size = new System.Drawing.Size(181, 17);
            rbLocal.TabIndex = 29;
            rbLocal.TabStop = true;
            rbLocal.Text = "Data mám již stažena do souborů";
            rbLocal.UseVisualStyleBackColor = true;
            rbLocal.CheckedChanged += new EventHandler(rbLocal_CheckedChanged);
            // 
            // GetFiles
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(rbLocal);
            Controls.Add(rbWeb);
            Controls.Add(lblInfo);
            Controls.Add(cbImportAccounts);
            Controls.Add(ulImp);
            Controls.Add(cbImportProducts);
            Controls.Add(grbImportProducts);
            Controls.Add(grbImportAccounts);
            Controls.Add(cbImportOrders);
            Controls.Add(cbAfterImportSendToServer);
            Controls.Add(grbImportOrders);
            Name = "GetFiles";
            Size = new System.Drawing.Size(658, 397);
            grbImportProducts.ResumeLayout(false);
            grbImportProducts.PerformLayout();
            grbImportAccounts.ResumeLayout(false);
            grbImportAccounts.PerformLayout();
            grbImportOrders.ResumeLayout(false);
            grbImportOrders.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion - generated code
        private Label lblProductPath;
        private TextBox txbOrderPath;
        private TextBox txbProductPath;
        public CheckBox cbImportProducts;
        private Button btnBrowseProductFile;
        private GroupBox grbImportProducts;
        private Label lblOrderPath;
        private GroupBox grbImportAccounts;
        private Label lblCustomerPath;
        private TextBox txbCustomerPath;
        private Button btnBrowseCustomerFile;
        private Button btnBrowseOrderFile;
        public CheckBox cbImportAccounts;
        public CheckBox cbImportOrders;
        public CheckBox cbAfterImportSendToServer;
        private GroupBox grbImportOrders;
        private GUI.Components.UnderlineLabel ulImp;
        private Label lblInfo;
        /// <summary>
        /// Debounce timer with a 1500 ms interval, restarted by DataChangedLasy and stopped on its
        /// first tick.
        /// </summary>
        private Timer timer1;
        private RadioButton rbWeb;
        private RadioButton rbLocal;
    }
}
