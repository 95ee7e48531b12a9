namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    public class TagGroupForm : System.Windows.Forms.Form
    {
        private Quaretix.InShop.Designer.Modules.DesignerInfrastructure _Infrastructure;

        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set { _Infrastructure = value; }
        }

        TagGroupControl tgc = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
        private System.Windows.Forms.Splitter splitter1;

        public TagGroupForm()
        {
            InitializeComponent();
        }
        public void UpdateGui(string tagGroup, string caption)
        {
            this.Text = _Infrastructure.LanguageManager.GetString(LayoutModuleConfigTagProperties.Strings.TagGroupFormForm);

            panel.Controls.Clear();
            tgc = new TagGroupControl();
            tgc.Infrastructure = Infrastructure;
            tgc.InfoPanel = infoPanel1;
            tgc.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Controls.Add(tgc);
            tgc.TagGroupID = tagGroup;
            tgc.LoadTags();
            button1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LayoutModuleConfigTagProperties.Strings.CancelCaption);
            if (!string.IsNullOrEmpty(caption)) this.Text = caption;

            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);

        }

        public TagGroupControl userControl
        {
            get
            {
                return tgc;
            }
        }

        public void UpdateGui(string tagGroup, string tag, string caption)
        {
            UpdateGui(tagGroup, caption);
            tgc.SelectTag(tag);
            tgc.HideTags();
        }
        #region Windows Form Designer generated code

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
            this.button1 = new System.Windows.Forms.Button();
            this.panel = new System.Windows.Forms.Panel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(496, 376);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Zavřít";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // panel
            // 
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(3, 79);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(591, 291);
            this.panel.TabIndex = 1;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 10f;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(3, 3);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = null;
            this.infoPanel1.Size = new System.Drawing.Size(591, 73);
            this.infoPanel1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(3, 76);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(591, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // TagGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 405);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.infoPanel1);
            this.Controls.Add(this.button1);
            this.Name = "TagGroupForm";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 3, 35);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TagGroupForm";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
