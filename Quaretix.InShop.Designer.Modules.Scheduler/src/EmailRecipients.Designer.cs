using System.Windows.Forms;
using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    public partial class EmailRecipients : Form
    {
        #region private members

        private TextBox tbRecipient;
        private Button btnCancel;
        private Button btnSave;
        private TextBox tbSender;
        private Label lbRecipient;
        private Label lbSender;
        private Label lbReportRecipient;
        private TextBox tbReportRecipient;

        #endregion

        #region GUI components (GUI components used)

        private Label lblLine;
        private Label lbError1;
        private Label lbError2;
        private Label lbError3;
        private Timer timer1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Init

        /// <summary>
        /// Reads message text from Language Resource.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="def"></param>
        /// <returns></returns>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string s = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", string.Format("EmailRecipientsForm.{0}", key));
                if (string.IsNullOrEmpty(s)) return def;
                else return s;
            }
            else return def;
        }

        #endregion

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
            this.components = new System.ComponentModel.Container();
            this.tbRecipient = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.lbRecipient = new System.Windows.Forms.Label();
            this.lbSender = new System.Windows.Forms.Label();
            this.lbReportRecipient = new System.Windows.Forms.Label();
            this.tbReportRecipient = new System.Windows.Forms.TextBox();
            this.lblLine = new System.Windows.Forms.Label();
            this.lbError1 = new System.Windows.Forms.Label();
            this.lbError2 = new System.Windows.Forms.Label();
            this.lbError3 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tbRecipient
            // 
            this.tbRecipient.Location = new System.Drawing.Point(30, 59);
            this.tbRecipient.Name = "tbRecipient";
            this.tbRecipient.Size = new System.Drawing.Size(344, 20);
            this.tbRecipient.TabIndex = 1;
            this.tbRecipient.Leave += new System.EventHandler(this.tbRecipient_Leave);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(228, 279);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(312, 279);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "OK";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tbSender
            // 
            this.tbSender.Location = new System.Drawing.Point(30, 126);
            this.tbSender.Name = "tbSender";
            this.tbSender.Size = new System.Drawing.Size(344, 20);
            this.tbSender.TabIndex = 3;
            this.tbSender.Leave += new System.EventHandler(this.tbRecipient_Leave);
            // 
            // lbRecipient
            // 
            this.lbRecipient.AutoSize = true;
            this.lbRecipient.Location = new System.Drawing.Point(30, 40);
            this.lbRecipient.Name = "lbRecipient";
            this.lbRecipient.Size = new System.Drawing.Size(134, 13);
            this.lbRecipient.TabIndex = 0;
            this.lbRecipient.Text = "&Příjemce chybových zpráv";
            // 
            // lbSender
            // 
            this.lbSender.AutoSize = true;
            this.lbSender.Location = new System.Drawing.Point(30, 107);
            this.lbSender.Name = "lbSender";
            this.lbSender.Size = new System.Drawing.Size(139, 13);
            this.lbSender.TabIndex = 2;
            this.lbSender.Text = "&Odesílatel chybových zpráv";
            // 
            // lbReportRecipient
            // 
            this.lbReportRecipient.AutoSize = true;
            this.lbReportRecipient.Location = new System.Drawing.Point(30, 182);
            this.lbReportRecipient.Name = "lbReportRecipient";
            this.lbReportRecipient.Size = new System.Drawing.Size(282, 13);
            this.lbReportRecipient.TabIndex = 4;
            this.lbReportRecipient.Text = "Příjemce &souhrnných zpráv (je-li odlišný od příjemce chyb)";
            // 
            // tbReportRecipient
            // 
            this.tbReportRecipient.Location = new System.Drawing.Point(30, 201);
            this.tbReportRecipient.Name = "tbReportRecipient";
            this.tbReportRecipient.Size = new System.Drawing.Size(341, 20);
            this.tbReportRecipient.TabIndex = 6;
            this.tbReportRecipient.Leave += new System.EventHandler(this.tbReportRecipient_Leave);
            // 
            // lblLine
            // 
            this.lblLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLine.Location = new System.Drawing.Point(33, 246);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(354, 2);
            this.lblLine.TabIndex = 9;
            this.lblLine.Text = " ";
            // 
            // lbError1
            // 
            this.lbError1.AutoSize = true;
            this.lbError1.ForeColor = System.Drawing.Color.Red;
            this.lbError1.Location = new System.Drawing.Point(30, 82);
            this.lbError1.Name = "lbError1";
            this.lbError1.Size = new System.Drawing.Size(19, 13);
            this.lbError1.TabIndex = 10;
            this.lbError1.Text = "err";
            this.lbError1.Visible = false;
            // 
            // lbError2
            // 
            this.lbError2.AutoSize = true;
            this.lbError2.ForeColor = System.Drawing.Color.Red;
            this.lbError2.Location = new System.Drawing.Point(30, 149);
            this.lbError2.Name = "lbError2";
            this.lbError2.Size = new System.Drawing.Size(19, 13);
            this.lbError2.TabIndex = 11;
            this.lbError2.Text = "err";
            this.lbError2.Visible = false;
            // 
            // lbError3
            // 
            this.lbError3.AutoSize = true;
            this.lbError3.ForeColor = System.Drawing.Color.Red;
            this.lbError3.Location = new System.Drawing.Point(30, 224);
            this.lbError3.Name = "lbError3";
            this.lbError3.Size = new System.Drawing.Size(19, 13);
            this.lbError3.TabIndex = 12;
            this.lbError3.Text = "err";
            this.lbError3.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // EmailRecipients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 314);
            this.Controls.Add(this.lbError3);
            this.Controls.Add(this.lbError2);
            this.Controls.Add(this.lbError1);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.lbReportRecipient);
            this.Controls.Add(this.tbReportRecipient);
            this.Controls.Add(this.lbSender);
            this.Controls.Add(this.lbRecipient);
            this.Controls.Add(this.tbSender);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbRecipient);
            this.Name = "EmailRecipients";
            this.Text = "Nastavení příjemce emailu";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.EmailRecepient_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
