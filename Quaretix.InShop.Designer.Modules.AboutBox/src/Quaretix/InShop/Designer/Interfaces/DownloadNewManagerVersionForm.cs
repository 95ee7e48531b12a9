/*
 * Asks a yes/no question with texts from the language manager. The buttons' DialogResult values
 * close the form, with Enter answering yes and Escape no, so the caller only checks the result of
 * ShowDialog.
 */
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.AboutBox;

namespace Quaretix.InShop.Designer.Interfaces
{
    /// <summary>
    /// Dotaz, zda stahnout nalezenou novejsi verzi Manageru: Ano vraci DialogResult.OK, Ne DialogResult.Cancel.
    /// </summary>
    public class DownloadNewManagerVersionForm : Form
    {
        private Label lblQuestion;
        private Button btnYes;
        private Button btnNo;

        public DownloadNewManagerVersionForm()
        {
            // The localized texts are set after InitializeComponent, so they replace the
            // designer's Czech defaults.
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            // Nalezena novejsi verze..., stahnout?
            lblQuestion.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2454);
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(0);
        }

        private void InitializeComponent()
        {
            this.lblQuestion = new System.Windows.Forms.Label();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Location = new System.Drawing.Point(12, 12);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(360, 60);
            this.lblQuestion.Text = "Byla nalezena novější verze. Chcete ji stáhnout?";
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnYes.Location = new System.Drawing.Point(216, 84);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 25);
            this.btnYes.Text = "Ano";
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNo.Location = new System.Drawing.Point(297, 84);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 25);
            this.btnNo.Text = "Ne";
            // 
            // DownloadNewManagerVersionForm
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(384, 121);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadNewManagerVersionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
