using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    public partial class ErrorsControl
    {
        private CheckBox checkSendMail;
        private Button btnSetRecipient;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.checkSendMail = new System.Windows.Forms.CheckBox();
            this.btnSetRecipient = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkSendMail
            // 
            this.checkSendMail.AutoSize = true;
            this.checkSendMail.Location = new System.Drawing.Point(23, 22);
            this.checkSendMail.Name = "checkSendMail";
            this.checkSendMail.Size = new System.Drawing.Size(163, 17);
            this.checkSendMail.TabIndex = 0;
            this.checkSendMail.Text = "Poslat email v případě chyby";
            this.checkSendMail.UseVisualStyleBackColor = true;
            this.checkSendMail.CheckedChanged += new System.EventHandler(this.checkSendMail_CheckedChanged);
            // 
            // btnSetRecipient
            // 
            this.btnSetRecipient.Location = new System.Drawing.Point(85, 45);
            this.btnSetRecipient.Name = "btnSetRecipient";
            this.btnSetRecipient.Size = new System.Drawing.Size(101, 23);
            this.btnSetRecipient.TabIndex = 1;
            this.btnSetRecipient.Text = "Nastavení adres";
            this.btnSetRecipient.UseVisualStyleBackColor = true;
            this.btnSetRecipient.Click += new System.EventHandler(this.btnSetRecipient_Click);
            // 
            // ErrorsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSetRecipient);
            this.Controls.Add(this.checkSendMail);
            this.Name = "ErrorsControl";
            this.Size = new System.Drawing.Size(326, 155);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
