using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Dialog of the mass assignment of processing reasons to legacy accounts or orders (GDPR settings): it hosts
    /// LegacyReasonAssignmentControl, which starts the assignment when the dialog is shown. The dialog ends with OK
    /// once every legacy holder has been processed, otherwise with Cancel; LastID keeps how far the run got.
    /// </summary>
    public class FormLegacyAssignReasons : Form
    {
        private LegacyReasonAssignmentControl assignmentControl;
        private Panel pnlButtons;
        private Button btnClose;

        public FormLegacyAssignReasons()
        {
            InitializeComponent();
            if (InstanceInfo.Infrastructure != null)
            {
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
                btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2832);
            }
            ThemeColorManager.ThemeForm(this);
        }

        private void InitializeComponent()
        {
            this.assignmentControl = new LegacyReasonAssignmentControl();
            this.pnlButtons = new Panel();
            this.btnClose = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // assignmentControl
            // 
            this.assignmentControl.Dock = DockStyle.Fill;
            this.assignmentControl.Name = "assignmentControl";
            this.assignmentControl.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(592, 40);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Location = new Point(497, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(85, 25);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FormLegacyAssignReasons
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(592, 360);
            this.Controls.Add(this.assignmentControl);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLegacyAssignReasons";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "GDPR";
            this.Shown += new EventHandler(this.FormLegacyAssignReasons_Shown);
            this.FormClosing += new FormClosingEventHandler(this.FormLegacyAssignReasons_FormClosing);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holders of this kind get the reasons; set before the dialog is shown.
        /// </summary>
        public EnumPersonalDataHolderType HolderType
        {
            get { return assignmentControl.HolderType; }
            set { assignmentControl.HolderType = value; }
        }

        /// <summary>
        /// The assignment runs for the first time (no earlier run was started).
        /// </summary>
        public bool IsFirstRun
        {
            get { return assignmentControl.IsFirstRun; }
            set { assignmentControl.IsFirstRun = value; }
        }

        /// <summary>
        /// Key of the last processed holder's account or order; a run continues after it.
        /// </summary>
        public int LastID
        {
            get { return assignmentControl.LastID; }
            set { assignmentControl.LastID = value; }
        }

        private void FormLegacyAssignReasons_Shown(object sender, EventArgs e)
        {
            assignmentControl.Shown();
        }

        private void FormLegacyAssignReasons_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running assignment is asked to stop first; the dialog result tells whether everything was assigned.
            assignmentControl.FormClosing(sender, e);
            DialogResult = assignmentControl.Finished ? DialogResult.OK : DialogResult.Cancel;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
