/*
 * Shows an exchange protocol in a dialog. The constructor builds the form, puts a
 * LogProtocolViewer inside panel1 and sets the captions through getText. Setting ProtocolPath
 * stores the path and has the viewer load that log folder. The close button is kept horizontally
 * centred whenever the form is resized.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class FormDCExchangeResult : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private LogProtocolViewer _control;
        private LanguageManager _languageManager;
        private string _ProtocolPath;
        private Button btnClose;
        private Panel panel1;

        public FormDCExchangeResult(LanguageManager langManager)
        {
            InitializeComponent();
            
            _languageManager = langManager;

            _control = new LogProtocolViewer();
            _control.LanguageManager = langManager;
            // The viewer is sized to the panel's client area before it is anchored on all four
            // sides, so it keeps zero margins and grows and shrinks with panel1.
            _control.Size = panel1.ClientSize;
            panel1.Controls.Add(_control);
            _control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
           
            // These replace the placeholder texts set in InitializeComponent. If there is no
            // translation, the built-in default text is used.
            this.Text=getText("MainCaption", "Výsledek výměny s ES");
            btnClose.Text = getText("btnClose", "Zavřít");
        }

        public string ProtocolPath
        {
            get { return _ProtocolPath; }
            // Each assignment reloads the viewer, even when the same path is assigned again.
            set
            {
                _ProtocolPath = value;
                _control.ShowSelectedLogFolder(_ProtocolPath);
            }
        }

        /// <summary>
        /// Looks up "FormDCExchangeResult." + key in the "ScheduledTasks" section, so "btnClose" is
        /// looked up as "FormDCExchangeResult.btnClose". A null manager, or a null or empty result,
        /// returns def.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_languageManager == null)
                return def;

            string tmp = _languageManager.GetString("ScheduledTasks", "FormDCExchangeResult." + key);
            
            if (string.IsNullOrEmpty(tmp))
                tmp = def;

            return tmp;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormDCExchangeResult_SizeChanged(object sender, EventArgs e)
        {
            // The button is anchored only to the bottom, so it must be centred here. With a client
            // width of 568 and a button width of 85, Left = 483 / 2 = 241 (integer division).
            btnClose.Left = (this.ClientSize.Width - btnClose.Width)/2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.Location = new System.Drawing.Point(242, 461);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(1, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(563, 446);
            this.panel1.TabIndex = 1;
            // 
            // FormDCExchangeResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 496);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Name = "FormDCExchangeResult";
            this.Text = "FormDCExchangeResult";
            this.SizeChanged += new System.EventHandler(this.FormDCExchangeResult_SizeChanged);
            this.ResumeLayout(false);

        }
    }
}
