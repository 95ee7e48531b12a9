/*
 * Hosts the first-run wizard as a form. On Load it sets the localized window title, DefaultCaption
 * and navigation button texts, then registers six pages and starts the wizard.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public partial class FirstRunWizard : DefaultWizard
    {
        public FirstRunWizard()
            : base()
        {
            this.InitializeComponent();
        }

        private void FirstRunWizard_Load(object sender, EventArgs e)
        {

            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3600) + " - " + InstanceInfo.Infrastructure.LanguageManager.GetString(0);
            this.btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1668);
            this.btnBack.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1667);
            this.btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);
            this.DefaultCaption = InstanceInfo.Infrastructure.LanguageManager.GetString(3600);
            // All six pages are added before StartWizard is called. The next-page keys they return
            // refer to pages registered here, such as DemoDataPage leading to BasicSettings and
            // QuestionForServer leading to BasicInformation or ServerComunicationSettings.
            this.AddWizardPage(new WizardPageStart());
            this.AddWizardPage(new DemoDataPage());
            this.AddWizardPage(new BasicSettings());
            this.AddWizardPage(new QuestionForServer());
            this.AddWizardPage(new BasicInformation());
            this.AddWizardPage(new ServerComunicationSettings());
            this.StartWizard();

            
        }
    }
}
