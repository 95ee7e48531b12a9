/*
 * A wizard page for choosing a local supported SQL Server instance, a data store name and the
 * sign-in mode. On its first show, PageShow fills the combo with local instances whose version is
 * supported, selects the first one, fills in the default store name and selects Windows sign-in.
 * GetNextPageIndex asks the wizard whether the store already exists on the chosen server. If it
 * does, it returns page 3; if not, it records the connection settings in the wizard's internal
 * parameters and returns page 8. The handlers control how servers are displayed, when Next is
 * enabled, whether the login fields are enabled and how the login is trimmed.
 */
#region List of using dirrectives
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;


using Quaretix.InShop.Designer.Modules;
using static Quaretix.InShop.Designer.SQLInstaller;
using System.Data;
#endregion


namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage2 : UserControl, IWizardPage
    {
        private bool eventsEnabled = true;

        /// <summary>
        /// Localized string source; UpdateGUI and cbServers_Format dereference it.
        /// </summary>
        private DesignerInfrastructure infrastructure = null;

        /// <summary>
        /// Owning wizard, which provides the instance list, the default store name, the duplicate
        /// check and the parameter store.
        /// </summary>
        private Wizard wizard = null;

        
        public WizardPage2()
        {
            InitializeComponent();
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

        #region IWizardPage Members

        public void PageShow(bool firstShow)
        {        
            eventsEnabled = false;

            if (!firstShow)
            {
                // Next is enabled when a server is listed and a login is typed or Windows sign-in is chosen.
                wizard.UpdateWizardButtons(true, true, cbServers.Items.Count > 0 && (leLogin.Text != string.Empty || (rbWMA.Checked)));
                // Repeat shows keep the list and the user's entries, and only refresh the buttons.
                return;
            }

            // BeginUpdate batches the repaint, and the finally block ensures drawing resumes even
            // if enumerating instances throws.
            cbServers.BeginUpdate();
            try
            {
                cbServers.Items.Clear();
                // Remote instances and unsupported versions are left out, so the list can end up
                // empty.
                foreach (SQLServerInstanceInfo item in wizard.SqlServerInstances)
                    if (item.IsLocal && SQLInstaller.IsSuportedSQLVersion(item.Version))
                    {
                        cbServers.Items.Add(item);
                    }
                // When the list is empty, nothing is selected and Next stays disabled by the
                // button condition below.
                if (cbServers.Items.Count > 0)
                    cbServers.SelectedIndex = 0;
            }
            finally
            {
                cbServers.EndUpdate();
            }
            leWarehouse.Text = wizard.GetDefaultStoreName(); ;

            
            // With Windows sign-in checked, Next is enabled whenever at least one server is
            // listed.
            rbWMA.Checked = true;

            wizard.UpdateWizardButtons(true, true, cbServers.Items.Count > 0 && (leLogin.Text != string.Empty || (rbWMA.Checked)));
            
            // CheckedChanged fires only when the value actually changes, so this direct call makes
            // the login and password enabled state match the checked option.
            radioButton2_CheckedChanged(this, EventArgs.Empty);
            eventsEnabled = true;
        }

        public void UpdateGUI()
        {           
            ulLabel.Text = infrastructure.LanguageManager.GetString(1679);
            lblServers.Text = infrastructure.LanguageManager.GetString(1680);
            ulLogin.Text = infrastructure.LanguageManager.GetString(1681);
            leLogin.LabelText = infrastructure.LanguageManager.GetString(1682);
            lePassword.LabelText = infrastructure.LanguageManager.GetString(1683);
            rbWMA.Text = infrastructure.LanguageManager.GetString(2279) ;
            rbSQL.Text = infrastructure.LanguageManager.GetString(2280) ;
            leWarehouse.LabelText = infrastructure.LanguageManager.GetString(2288) ;
            chbEnableStore.Text = infrastructure.LanguageManager.GetString(2621) ;
            lblPasswordDescription.Text = infrastructure.LanguageManager.GetString(3782);
        }

        public int GetNextPageIndex(bool nextBottonPressed)
        {
            if (!nextBottonPressed)
                return 2;
            else
            {
               

               
                Wizard.EnumDuplicateWareHouseReason reason;
                // The cast relies on a selected server, which exists whenever Next could be
                // enabled. A true result sends the user to page 3 without recording anything.
                if (wizard.IsExistWareHouse(leWarehouse.Text, ((SQLServerInstanceInfo)cbServers.SelectedItem).FullName, string.Empty, true, out reason))
                    return 3;
                else
                {
                    // UID and PWD are stored even when Windows sign-in is chosen; the WA entry
                    // records which mode applies.
                    wizard.AddToInternalParameters("OkayIndex", 7);
                    wizard.AddToInternalParameters("ReturnIndex", 2);
                    wizard.AddToInternalParameters("EnableStore", chbEnableStore.Checked);

                    wizard.AddToInternalParameters("ServerName", ((SQLServerInstanceInfo)cbServers.SelectedItem).FullName);
                    wizard.AddToInternalParameters("UID", leLogin.Text);
                    wizard.AddToInternalParameters("PWD", lePassword.Text);
                    wizard.AddToInternalParameters("WA", rbWMA.Checked);
                    wizard.AddToInternalParameters("PWD", lePassword.Text);
                    wizard.AddToInternalParameters("StoreName", leWarehouse.Text); 
                    return 8;
                }

            }
        }

        #endregion

        private void cbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            // Items stay SQLServerInstanceInfo objects; only their displayed text changes.
            SQLServerInstanceInfo serInstance = (SQLServerInstanceInfo)e.ListItem;
            // A local instance named "(local)", matched case-insensitively, shows localized text
            // 1709. Any other name is upper-cased, so "pc\sqlexpress" shows as "PC\SQLEXPRESS".
            if ((serInstance.IsLocal) && (String.Compare(serInstance.FullName, "(local)", true) == 0))
            {
                e.Value = infrastructure.LanguageManager.GetString(1709);
            }
            else
                e.Value = serInstance.FullName.ToUpper();
        }

        private void leLogin_TextChanged(object sender, EventArgs e)
        {
              // Shared by both edits, so Next is re-evaluated on every keystroke in either the
              // login or the password box.
              wizard.UpdateWizardButtons(true, true, cbServers.Items.Count > 0 && (leLogin.Text != string.Empty || lePassword.Text != string.Empty));
        }  

        private void leLogin_Leave(object sender, EventArgs e)
        {
            // Trimming on leave keeps surrounding spaces out of the stored UID, and it raises
            // TextChanged again if the text changed.
            leLogin.Text = leLogin.Text.Trim();
        }

        private void WizardPage2_Load(object sender, EventArgs e)
        {

        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler; the login fields can be edited only under SQL
            // authentication.
            leLogin.Enabled = rbSQL.Checked;
            lePassword.Enabled = rbSQL.Checked;
        }
    }
}
