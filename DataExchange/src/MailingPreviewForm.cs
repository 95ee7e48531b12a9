/*
 * Shows a mailing preview by pointing an embedded browser at the shop's preview page, built from
 * ShopUrl when the form is first shown. Continue and Cancel close the dialog with OK and Cancel,
 * through DialogResult values set in InitializeComponent. A hidden test path, revealed by a
 * Ctrl+Alt double-click, also closes with OK, so callers must read OnlyTest to tell a test send
 * from a real one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.DataExchange
{
    public class MailingPreviewForm : Form, IMailingPreviewForm
    {
        public MailingPreviewForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it overwrites the designer texts, such as the
            // Continue caption, and themes the controls.
            UpdateGUI();
            // Starts false so that a plain Continue result means a real send.
            OnlyTest = false;
        }

        private void UpdateGUI()
        {
            Text = "Náhled informační zprávy";

            tpHeader.Text = "Náhled informační zprávy";
            bContinue.Text = "Pokračovat v odesílání";
            bCancel.Text = "Zrušit";
            tpDesc.Text = "";

            ThemeColorManager.ThemeForm(this);
        }

        // programove
        private void ViewDocument()
        {
            // ShopUrl is joined as is, so a trailing slash on it gives a double slash before
            // "inshop".
            string url = _ShopUrl + "/inshop/scripts/shop.aspx?action=ShowMailingPreview";
            webBrowser1.Navigate(url);
        }

        private void MailingPreviewForm_Shown(object sender, EventArgs e)
        {
            ViewDocument();
        }

        private void bContinue_Click(object sender, EventArgs e)
        {
            // The OK result comes from the button's designer DialogResult.
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MailingPreviewForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Each flag is masked separately, so Shift may also be held.
            if (Keys.Alt == (ModifierKeys & Keys.Alt)
                && Keys.Control == (ModifierKeys & Keys.Control)       
            )
            {
                btnTest.Visible = true;
                tbTestEmail.Visible = true;
            }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            OnlyTest = true;
            // Copied unchecked and may be empty.
            TestRecipients = tbTestEmail.Text;
            
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Properties --------------------------------------------------------------
        public string ShopUrl
        {
            get { return _ShopUrl; }
            set { _ShopUrl = value; }
        }
        private string _ShopUrl = String.Empty;

        public bool OnlyTest { get; set; }
        public string TestRecipients { get; set; }
        #endregion

        /// <summary>
        /// Forwards to Form.ShowDialog so interface callers get the modal result.
        /// </summary>
        DialogResult IMailingPreviewForm.ShowDialog() => ShowDialog();

        #region Component Designer generated code
        
        private AVGradientPanel gpClientArea;
        private AVThickPanel tpHeader;
        private AVThinPanel tpDesc;
        private WebBrowser webBrowser1;
        private Button bContinue;
        private Button bCancel;
        private Button btnTest;
        private TextBox tbTestEmail;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.bContinue = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.tbTestEmail = new System.Windows.Forms.TextBox();
            this.gpClientArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackgroundImageEnabled = false;
            this.gpClientArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.webBrowser1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DoubleBufferedEnabled = true;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpClientArea.Location = new System.Drawing.Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(754, 483);
            this.gpClientArea.TabIndex = 3;
            this.gpClientArea.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpClientArea.ThemesEnabled = true;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 44);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(752, 437);
            this.webBrowser1.TabIndex = 2;
            // 
            // tpDesc
            // 
            this.tpDesc.BackColor = System.Drawing.SystemColors.Control;
            this.tpDesc.BackgroundImageEnabled = false;
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DoubleBufferedEnabled = true;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpDesc.Location = new System.Drawing.Point(0, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(752, 19);
            this.tpDesc.TabIndex = 1;
            this.tpDesc.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpDesc.ThemesEnabled = true;
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.BackgroundImageEnabled = false;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(752, 25);
            this.tpHeader.TabIndex = 0;
            this.tpHeader.Text = "Náhled informační zprávy";
            this.tpHeader.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.ThemesEnabled = true;
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // bContinue
            // 
            this.bContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bContinue.Location = new System.Drawing.Point(509, 496);
            this.bContinue.Name = "bContinue";
            this.bContinue.Size = new System.Drawing.Size(139, 23);
            this.bContinue.TabIndex = 4;
            this.bContinue.Text = "Pokračovat v odesilani";
            this.bContinue.UseVisualStyleBackColor = true;
            this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(654, 496);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(95, 23);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Zrušit";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(10, 496);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 23);
            this.btnTest.TabIndex = 7;
            this.btnTest.Text = "Zkusit poslat na";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // tbTestEmail
            // 
            this.tbTestEmail.Location = new System.Drawing.Point(116, 499);
            this.tbTestEmail.Name = "tbTestEmail";
            this.tbTestEmail.Size = new System.Drawing.Size(129, 20);
            this.tbTestEmail.TabIndex = 8;
            this.tbTestEmail.Visible = false;
            // 
            // MailingPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 530);
            this.Controls.Add(this.tbTestEmail);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bContinue);
            this.Controls.Add(this.gpClientArea);
            this.Name = "MailingPreviewForm";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 40);
            this.Text = "Náhled informační zprávy";
            this.Shown += new System.EventHandler(this.MailingPreviewForm_Shown);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MailingPreviewForm_MouseDoubleClick);
            this.gpClientArea.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
