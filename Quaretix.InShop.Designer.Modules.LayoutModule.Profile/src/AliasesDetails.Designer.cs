using System.Windows.Forms;
namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    public partial class AliasesDetails : System.Windows.Forms.Form
    {
        AliasesControlDetail aliasesControlDetail1;
        public event System.EventHandler<System.EventArgs> OnSaveFinish;
        public bool SettingChanged
        {
            get { return aliasesControlDetail1.SettingChanged; }
        }
       
        private System.ComponentModel.IContainer components = null;
        public AliasesDetails()
        {
            InitializeComponent();
        }

        public AliasesDetails(string bareDomain, SettingDomain sd)
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
                        

            aliasesControlDetail1.SetValues(bareDomain, sd);
            // Localize the control
            if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.LanguageManager != null))
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        private void aliasesControlDetail1_SaveFinish(object sender, System.EventArgs e)
        {
            if (OnSaveFinish != null) { OnSaveFinish(this, e);}
        }

        private void AliasesDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (aliasesControlDetail1.IsSending)
            {
                e.Cancel = true;
            }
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
            this.aliasesControlDetail1 = new Quaretix.InShop.Designer.Modules.LayoutModule.Profile.AliasesControlDetail();
            this.SuspendLayout();
            // 
            // aliasesControlDetail1
            // 
            this.aliasesControlDetail1.BackColor = System.Drawing.Color.White;
            this.aliasesControlDetail1.Location = new System.Drawing.Point(0, 0);
            this.aliasesControlDetail1.Name = "aliasesControlDetail1";
            this.aliasesControlDetail1.SettingChanged = false;
            this.aliasesControlDetail1.Size = new System.Drawing.Size(446, 410);
            this.aliasesControlDetail1.TabIndex = 0;
            this.aliasesControlDetail1.OnSaveFinish += new System.EventHandler<System.EventArgs>(this.aliasesControlDetail1_SaveFinish);
            // 
            // AliasesDetails
            // 
            this.ClientSize = new System.Drawing.Size(444, 412);
            this.Controls.Add(this.aliasesControlDetail1);
            this.Name = "AliasesDetails";
            this.Text = "Detail aliasů";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AliasesDetails_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
