using System;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Klientska cast modulu: titulek a HTML stranka vybrane polozky stromu (statistiky obchodu, uvodni stranky nastaveni,
    /// marketingu a e-shopu). MethodInvoker nastavi Page a Title a zavola UpdateGui.
    /// </summary>
    public class ModuleControl : UserControl
    {
        private Label lblTitle;
        private WebBrowser wbPage;

        /// <summary>
        /// Adresa stranky (http...) nebo jmeno souboru stranky v adresari napovedy aktualniho jazyka.
        /// </summary>
        public string Page { get; set; }

        public string Title { get; set; }

        public ModuleControl()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Zobrazi Title a otevre Page.
        /// </summary>
        public void UpdateGui()
        {
            lblTitle.Text = Title;
            if (!string.IsNullOrEmpty(Page))
                wbPage.Navigate(PageUrl);
        }

        /// <summary>
        /// Page, je-li to adresa; jinak cesta k souboru help\&lt;kod jazyka&gt;\Page pod korenem aplikace.
        /// </summary>
        public string PageUrl
        {
            get
            {
                if (Page.Contains("://"))
                    return Page;
                string dir = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "help");
                if (InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage != null)
                    dir = Path.Combine(dir, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                return new Uri(Path.Combine(dir, Page)).AbsoluteUri;
            }
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.wbPage = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(600, 32);
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // wbPage
            // 
            this.wbPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbPage.Name = "wbPage";
            // 
            // ModuleControl
            // 
            this.Controls.Add(this.wbPage);
            this.Controls.Add(this.lblTitle);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
        }
    }
}
