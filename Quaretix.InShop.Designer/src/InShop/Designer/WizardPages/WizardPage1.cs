/*
 * A wizard page where the user picks how to get a SQL Server: reuse a supported local instance,
 * install a new Express instance, or choose one from the network. UpdateGUI loads the localized
 * texts and disables the install option when no installer label fits the OS bitness and detected
 * Express edition. On the first show, PageShow preselects an option depending on whether the
 * wizard finds a supported local instance. It reads rbInstall.Enabled, so UpdateGUI must run
 * before it for that choice to take install availability into account. GetNextPageIndex maps the
 * checked option to a page index and keeps the shared "Connect" flag in the wizard's
 * InternalParameters.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Quaretix.Utils;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage1 : UserControl, IWizardPage
    {
        /// <summary>
        /// Source of the localized strings; it must be set before UpdateGUI or PageShow runs,
        /// because both dereference it.
        /// </summary>
        private DesignerInfrastructure infrastructure = null;

        /// <summary>
        /// Owning wizard, which supplies button state, the local instance lookup and the
        /// InternalParameters dictionary shared with other pages.
        /// </summary>
        private Wizard wizard = null; 

        public WizardPage1()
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
            // Runs on every show, before the first-show check, so a return visit also refreshes
            // the buttons.
            wizard.UpdateWizardButtons(true, true, true);
            // The selection is set up only on the first show, so later visits keep whatever the
            // user chose.
            if (!firstShow)
                return;

            // A supported local instance makes reuse the default. Without one, reuse is disabled
            // and install is preselected instead when it is available.
            if (wizard.GetSupportedSQLServerInstanceOnLocalMachine() != null)
            {
                lblSelectType.Text = infrastructure.LanguageManager.GetString(1664); 
                rbServerExists.Enabled = true;
                rbServerExists.Checked = true;
            }
            else
            {
                lblSelectType.Text = infrastructure.LanguageManager.GetString(1675); 
                // rbInstall is disabled by UpdateGUI when no installer label was found, so the
                // fallback is the network option.
                if (rbInstall.Enabled) rbInstall.Checked = true;
                else rbNotInstall.Checked = true;
                // Reuse is disabled only after the checked option has moved away from it.
                rbServerExists.Enabled = false;
            }
        }

        public void UpdateGUI()
        {
          

            lblSqlServerDescription.Text = infrastructure.LanguageManager.GetString(3781); 
            // This resets the heading to text 1664, so calling UpdateGUI after a first show that
            // chose text 1675 replaces that choice.
            lblSelectType.Text = infrastructure.LanguageManager.GetString(1664); 

            //Update instalace formaty
            string SqlInstalationParam = string.Empty;
         
            // A 32-bit OS always gets the 2014 32-bit label, whatever Express edition is detected.
            if (!CSCheckOSBitness.Is64BitOperatingSystem())
            {
                SqlInstalationParam = @"2014 32bit";
            }
            else   //64bit
            {
                // On 64-bit, the label comes from the detected edition, for example E2017 gives
                // "2017 64bit". Any other value leaves the label empty.
                switch (SystemInfo.SupportedSQLExpress())
                {
                    case SystemInfo.SQLExpressEdition.E2014:
                        SqlInstalationParam = @"2014 64bit";
                        break;
                    case SystemInfo.SQLExpressEdition.E2017:
                        SqlInstalationParam = @"2017 64bit";
                        break;
                    case SystemInfo.SQLExpressEdition.E2019:
                        SqlInstalationParam = @"2019 64bit";
                        break;
                    default:
                        //Not supported
                        break;
                }
            }

            // An empty label disables install, and nothing in this class sets it back to enabled.
            if (string.IsNullOrEmpty(SqlInstalationParam))
            {
                rbInstall.Enabled = false; //Nemame dostupnou instalaci
            }
          

            // The label fills the format placeholder in text 1665; when it is empty, that
            // placeholder is filled with an empty string.
            rbInstall.Text = string.Format(infrastructure.LanguageManager.GetString(1665), SqlInstalationParam);
            rbNotInstall.Text = infrastructure.LanguageManager.GetString(1666);
            rbServerExists.Text = infrastructure.LanguageManager.GetString(1674); 
        }

        public int GetNextPageIndex(bool nextBottonPressed)
        {
            // The flag is cleared first, but only if it exists, so Back or any checked option
            // leaves it false.
            if (wizard.InternalParameters.ContainsKey("Connect")) wizard.InternalParameters["Connect"] = false;

            if (nextBottonPressed)
            {

                
                // Reuse leads to page 3, install to 4 and network selection to 5.
                if (rbServerExists.Checked)
                    return 3;
                else if (rbInstall.Checked)
                    return 4;
                else if (rbNotInstall.Checked)
                    return 5;
                else
                {
                    // Reached only when none of the three options is checked; the flag is set to
                    // true, or added if it is missing, and page 6 follows.
                    if (wizard.InternalParameters.ContainsKey("Connect")) wizard.InternalParameters["Connect"] = true;
                    else wizard.InternalParameters.Add("Connect", true);
                    return 6;
                }
            }
            else
                return 1;
        }

        #endregion

        #region Controls events

        private void lblWelcomeInfo_Click(object sender, EventArgs e)
        {

        }

        #endregion

    }
}
