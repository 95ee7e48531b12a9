/*
 * Shows the last wizard page, a summary of the action that ran and its outcome. On the first show
 * it disables Cancel and Back and relabels Next. It then builds a bold tree node from the selected
 * action, with child nodes for the wizard's return number and error text. Finally it sets the
 * wizard to close with OK without asking for confirmation. Next closes the wizard. The tree
 * cancels every selection and resets the colors of any node that is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    public partial class WizardPageEnd : UserControl, IWizardPage
    {
        private WizardPageInfrastructure _infrastructure;
        private Wizard _wizard;
        private Settings _installerSettings;

        bool _eventsEnabled = true;
        /// <summary>
        /// Makes the summary tree get built only once. Later calls to PageShow change nothing.
        /// </summary>
        bool _firstShow = true;

        public WizardPageEnd()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        public string PageName
        {
            get { return "End"; }
        }

        public PageType[] PageTypes
        {
            get
            {
                // Kept only when the wizard is asked for End or All page types.
                return new[] { PageType.End };
            }
        }

        public WizardPageInfrastructure Infrastructure
        {
            get { return _infrastructure; }
            set { _infrastructure = value; }
        }

        public Wizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public Settings InstallerSettings
        {
            get { return _installerSettings; }
            set { _installerSettings = value; }
        }

        public void PageShow()
        {
            _eventsEnabled = false;
            
            if (_firstShow) //Plni se jen jednou; pri prvnim vstupu
            {
                _wizard.UpdateWizardButtons(false, false, true);
                _wizard.BtnNextStateText_End();

                Font tvFont = tvEnd.Font;
                Font nodeFont = new Font(tvFont.FontFamily, tvFont.Size, FontStyle.Bold);
                string title = string.Empty;

                // Later checks overwrite earlier ones, so when several action flags are set the
                // last one wins. For example, Install and Stop together give the Stop title. With
                // no flag set, the title is just ": ".
                if (_installerSettings.ActionInstall) title = _infrastructure.LanguageManager.GetString(4621);
                if (_installerSettings.ActionStart) title = _infrastructure.LanguageManager.GetString(4622);
                if (_installerSettings.ActionStop) title = _infrastructure.LanguageManager.GetString(4623);
                if (_installerSettings.ActionUnInstall) title = _infrastructure.LanguageManager.GetString(4624);

                title += ": ";

                TreeNode tnNumber = new TreeNode(_infrastructure.LanguageManager.GetString(4632) + RetNumToString(_wizard.ReturnNumber));

                TreeNode tnGroup;

                // The error node is added only when the wizard has non-empty error text. Otherwise
                // the group holds just the return number node.
                if (string.IsNullOrEmpty(_wizard.ReturnNumberErrText))
                {
                    tnGroup = new TreeNode(title, new[] { tnNumber });
                }
                else
                {
                    TreeNode tnErr = new TreeNode(_infrastructure.LanguageManager.GetString(4633) + _wizard.ReturnNumberErrText);
                    tnGroup = new TreeNode(title, new[] { tnNumber, tnErr } );
                }

                tnGroup.NodeFont = nodeFont;
                tvEnd.Nodes.Add(tnGroup);
                tnGroup.Text = tnGroup.Text; //Hack kvuli velikosti textu!!!
                tvEnd.ExpandAll();
                // After this, closing the form skips the confirmation prompt and the wizard
                // reports OK.
                _wizard.CloseConfirmation = false;
                _wizard.DialogResult = DialogResult.OK;
            }

            _firstShow = false;
            _eventsEnabled = true;
        }

        /// <summary>
        /// Needs Infrastructure to be set before it is called. The wizard constructor assigns it
        /// first.
        /// </summary>
        public void UpdateGUI()
        {
            ulLabel.Text = _infrastructure.LanguageManager.GetString(4630);
        }

        /// <summary>
        /// Closes the wizard, which already has its confirmation turned off, so it closes with OK.
        /// The empty name it returns is not a page key, so the wizard's ShowPage then takes its
        /// nonexistent-page branch.
        /// </summary>
        public string GetNextPageName()
        {
            _wizard.Close();
            return string.Empty;
        }

        #endregion

        #region Methods

        private string RetNumToString(ReturnNumber retNum)
        {
            // Only four return numbers have their own text. Any other value, including Unknown,
            // gets the default text.
            switch (retNum)
            {
                case ReturnNumber.Ok:
                    return _infrastructure.LanguageManager.GetString(4634);
                case ReturnNumber.Exception:
                    return _infrastructure.LanguageManager.GetString(4635);
                case ReturnNumber.Skipped_AllDone:
                    return _infrastructure.LanguageManager.GetString(4636);
                case ReturnNumber.Skipped_ServiceNotInstalled:
                    return _infrastructure.LanguageManager.GetString(4637);
                default:
                    return _infrastructure.LanguageManager.GetString(4638);
            }
        }

        #endregion

        #region Events
        private void tvEnd_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Cancelling every selection keeps the tree read-only in appearance, so no node is
            // ever highlighted as selected.
            e.Cancel = true;
        }
        private void tvEnd_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on empty space find no node and do nothing. A clicked node is drawn in black
            // on white.
            TreeNode tn = tvEnd.GetNodeAt(e.Location);
            if (tn == null) return;
            tn.BackColor = Color.White;
            tn.ForeColor = Color.Black;
        }
        #endregion
    }
}
