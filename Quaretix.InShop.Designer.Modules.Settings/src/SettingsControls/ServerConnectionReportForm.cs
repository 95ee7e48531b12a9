/*
 * Collects a pasted report in a resizable modal dialog and hands it back through ReportText; the
 * caller acts on it when the dialog returns OK. The texts stay in Czech until LanguageManager is
 * set, and the form is themed on construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Dialog into which the merchant pastes the communication report (the shop's connection data: addresses, FTP
    /// and exchange accounts) sent by the shop's operator; the page takes the data over when the dialog ends with OK.
    /// </summary>
    public class ServerConnectionReportForm : Form
    {
        private Label lblReport;
        private TextBox tbReport;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Stays null unless the caller assigns LanguageManager.
        /// </summary>
        private Quaretix.InShop.Designer.Languages.LanguageManager languageManager;

        public ServerConnectionReportForm()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
        }

        private void InitializeComponent()
        {
            this.lblReport = new Label();
            this.tbReport = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblReport
            // 
            this.lblReport.Location = new Point(9, 9);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new Size(466, 30);
            this.lblReport.TabIndex = 0;
            this.lblReport.Text = "Vložte protokol o komunikaci se serverem:";
            // 
            // tbReport
            // 
            this.tbReport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbReport.Location = new Point(12, 42);
            this.tbReport.Multiline = true;
            this.tbReport.Name = "tbReport";
            this.tbReport.ScrollBars = ScrollBars.Both;
            this.tbReport.Size = new Size(460, 230);
            this.tbReport.TabIndex = 1;
            this.tbReport.WordWrap = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(306, 282);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(392, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ServerConnectionReportForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 317);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbReport);
            this.Controls.Add(this.lblReport);
            this.MinimizeBox = false;
            this.Name = "ServerConnectionReportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Protokol o komunikaci se serverem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Translates the dialog when set.
        /// </summary>
        public Quaretix.InShop.Designer.Languages.LanguageManager LanguageManager
        {
            get { return languageManager; }
            set
            {
                languageManager = value;
                // Null keeps the current texts; a non-null manager translates the form and then
                // sets the button captions explicitly.
                if (languageManager != null)
                {
                    languageManager.LocalizeControl(this);
                    btnOK.Text = languageManager.GetString(1887);
                    btnCancel.Text = languageManager.GetString(2832);
                }
            }
        }

        /// <summary>
        /// The report text (prefilled from the clipboard when it holds a valid report).
        /// </summary>
        public string ReportText
        {
            // Returns the text exactly as typed or pasted, including line breaks.
            get { return tbReport.Text; }
            set { tbReport.Text = value; }
        }
    }
}
