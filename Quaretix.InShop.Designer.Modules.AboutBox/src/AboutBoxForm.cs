/*
 * Shows an about dialog listing environment details, log and temp paths and the database size in a
 * read-only rich text box, with buttons to close it or copy the text to the clipboard. The
 * constructor builds the controls, applies the theme, then fills the box by reflecting over the
 * public properties of an AppEnvironmentInfo snapshot, labelling each through the language
 * manager. The size comes from a stored procedure run on the infrastructure's DbEngine, so opening
 * the dialog runs one database query.
 */
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.AboutBox.Properties;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    public class AboutBoxForm : Form
    {
        #region Private Members
        DesignerInfrastructure infrastructure;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.LinkLabel lblCopyright;
        private System.Windows.Forms.RichTextBox rtbInfo;
        private System.Windows.Forms.Button btnCopyToClipboar;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        
            public AboutBoxForm(DesignerInfrastructure infrastructure)
        {
            // Must run first, because rtbInfo and the buttons are null until it creates them.
            InitializeComponent();
                ThemeColorManager.ThemeForm(this);
            this.infrastructure = infrastructure;
                
                AppEnvironmentInfo appEnvInfo = AppEnvironmentInfo.Get(infrastructure);
            // Each public property becomes one line: a localized header chosen by its
            // PropertyInfo, a bold selection font, then " : ", the value and a line break.
            foreach (PropertyInfo propertyInfo in appEnvInfo.GetType().GetProperties())
            {
                    string header = infrastructure.LanguageManager.GetString(propertyInfo);
                    rtbInfo.SelectedText = header;
                    rtbInfo.SelectionFont = new Font(rtbInfo.Font, FontStyle.Bold);
                    rtbInfo.AppendText(string.Format(" : {0}\r\n", propertyInfo.GetValue(appEnvInfo, null)));
                }
                rtbInfo.AppendText("Log dir: " + infrastructure.DesignerPaths.Log + "\r\n");
                rtbInfo.AppendText("Temp dir: " + infrastructure.DesignerPaths.Temp + "\r\n");

                string dbSize = this.getDBSize();
                // A null or empty size result adds no size line.
                if (!string.IsNullOrEmpty(dbSize))
                    rtbInfo.AppendText("Velikost DB: " + dbSize + "\r\n");
            
            lblCopyright.Text = String.Format(infrastructure.LanguageManager.GetString(96), DateTime.Now.Year);
            btnOK.Text = infrastructure.LanguageManager.GetString(74);
            btnCopyToClipboar.Text = infrastructure.LanguageManager.GetString(98);
            // Because it runs after ThemeForm, this leaves the background white whatever color
            // theming set.
            this.BackColor = Color.White;
        }
        /// <summary>
        /// Database size
        /// </summary>
        /// <returns></returns>
        private string getDBSize()
        {
            // sp_spaceused is a SQL Server system procedure, and without arguments it reports on
            // the current database.
            string command = "sp_spaceused";

            using (DataSet result = this.infrastructure.DbEngine.ExecuteDataset(CommandType.StoredProcedure, command))
            {
                DataTable detailsTable = result.Tables[0];
                // Reads the second column of the first row of the first result set, which for
                // sp_spaceused is the database size text; it throws if no table or row comes back.
                object recordCount = detailsTable.Rows[0][1];
                return Convert.ToString(recordCount);
            }
        }

        #endregion

        #region Pritvate

        private void lblCopyright_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor-site.example");
        }
        private void btnCopyToClipboar_Click(object sender, System.EventArgs e)
        {
                // Only plain text is copied, so the bold formatting of the headers is lost.
                Clipboard.SetText(rtbInfo.Text);
        }
        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                this.btnOK = new System.Windows.Forms.Button();
                this.lblCopyright = new System.Windows.Forms.LinkLabel();
                this.rtbInfo = new System.Windows.Forms.RichTextBox();
                this.btnCopyToClipboar = new System.Windows.Forms.Button();
                this.SuspendLayout();
                // 
                // btnOK
                // 
                this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.btnOK.Location = new System.Drawing.Point(484, 289);
                this.btnOK.Name = "btnOK";
                this.btnOK.Size = new System.Drawing.Size(75, 27);
                this.btnOK.TabIndex = 0;
                this.btnOK.Text = "Zavrit";
                this.btnOK.UseVisualStyleBackColor = true;
                // 
                // lblCopyright
                // 
                this.lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.lblCopyright.AutoSize = true;
                this.lblCopyright.LinkArea = new System.Windows.Forms.LinkArea(11, 11);
                this.lblCopyright.Location = new System.Drawing.Point(12, 289);
                this.lblCopyright.Name = "lblCopyright";
                this.lblCopyright.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
                this.lblCopyright.Size = new System.Drawing.Size(140, 30);
                this.lblCopyright.TabIndex = 4;
                this.lblCopyright.TabStop = true;
                this.lblCopyright.Text = "©2006-2024 Quaretix a. s. \r\nVsechna prava vyhrazena";
                this.lblCopyright.UseCompatibleTextRendering = true;
                this.lblCopyright.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCopyright_LinkClicked);
                // 
                // rtbInfo
                // 
                this.rtbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                this.rtbInfo.BackColor = System.Drawing.Color.White;
                this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.rtbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.rtbInfo.Location = new System.Drawing.Point(12, 96);
                this.rtbInfo.Name = "rtbInfo";
                this.rtbInfo.ReadOnly = true;
                this.rtbInfo.Size = new System.Drawing.Size(547, 187);
                this.rtbInfo.TabIndex = 5;
                this.rtbInfo.Text = "";
                // 
                // btnCopyToClipboar
                // 
                this.btnCopyToClipboar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.btnCopyToClipboar.Location = new System.Drawing.Point(344, 289);
                this.btnCopyToClipboar.Name = "btnCopyToClipboar";
                this.btnCopyToClipboar.Size = new System.Drawing.Size(134, 27);
                this.btnCopyToClipboar.TabIndex = 6;
                this.btnCopyToClipboar.Text = "Zkopirovat do schranky";
                this.btnCopyToClipboar.UseVisualStyleBackColor = true;
                this.btnCopyToClipboar.Click += new System.EventHandler(this.btnCopyToClipboar_Click);
                // 
                // AboutBoxForm
                // 
                this.AcceptButton = this.btnOK;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.White;
                this.BackgroundImage = Resources.about_box;
  this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                this.CancelButton = this.btnOK;
                this.ClientSize = new System.Drawing.Size(571, 328);
                this.Controls.Add(this.btnCopyToClipboar);
                this.Controls.Add(this.rtbInfo);
                this.Controls.Add(this.btnOK);
                this.Controls.Add(this.lblCopyright);
                this.DoubleBuffered = true;
                this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "AboutBoxForm";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "Quaretix inShop Manager 5.0";
                this.ResumeLayout(false);
                this.PerformLayout();
        }
        #endregion
    }
}
