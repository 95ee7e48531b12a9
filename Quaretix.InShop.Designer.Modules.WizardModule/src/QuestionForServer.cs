/*
 * Provides a wizard page that asks whether a server already exists. It is the only page shown here
 * whose next page depends on user input. NextPageKey reads the radio buttons: with
 * rbServerDoesntExist checked, which is the designer default, the wizard goes to BasicInformation;
 * otherwise it goes to ServerComunicationSettings. The page stores nothing, because the choice is
 * read live from the controls. On Load it fills in localized texts and docks itself into its
 * parent.
 */
using System;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public partial class QuestionForServer : System.Windows.Forms.UserControl, IWizardPage
    {
        private DefaultWizard _wizard;

        #region IWizardPage Members
        public static string Key { get { return "QuestionForServer"; } }

        public string PageKey
        {
            get { return QuestionForServer.Key; }
        }

        public string PageCaption
        {
            get { return string.Empty; }
        }

        public string NavigatorCaption
        {

            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4513); }

        }

        public string MainNextPageKey
        {
            get { return BasicInformation.Key; }
        }

        public string NextPageKey
        {
            get
            {
                // Any state other than rbServerDoesntExist being checked leads to
                // ServerComunicationSettings, including the case where neither button is checked.
                // Validate reports that case as an error.
                if (rbServerDoesntExist.Checked)
                {
                    return MainNextPageKey;
                }
                else
                {
                    return ServerComunicationSettings.Key;
                }
            }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public ValidationResult Validate()
        {
            ValidationResult vr = new ValidationResult();
            // rbServerDoesntExist starts checked, and clicking a radio button cannot uncheck both
            // of them, so this error comes up only if code clears both buttons.
            if (!rbServerExists.Checked && !rbServerDoesntExist.Checked)
            {
                vr.setError("Vyberte jednu možnost");
            }
            return vr;
        }

        public ValidationResult ValidAndSave()
        {
            // Saving adds nothing beyond validation, because the choice stays in the radio buttons
            // and NextPageKey reads it from there.
            ValidationResult vr = Validate();

            return vr;
        }

        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        public void Shown()
        {
        }

        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            _ = sender;
            _ = e;
        }
        #endregion

        public QuestionForServer()
            : base()
        {
            InitializeComponent();
        }

        #region EventHandlers
        private void QuestionForServer_Load(object sender, EventArgs e)
        {
            _ = sender;
            _ = e;
            // Fill docking makes the page take the whole area of the control that hosts it,
            // whatever the size set in the designer.
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbServerExists.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3622);
            this.rbServerDoesntExist.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3623);
            this.avGradientPanel3.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3624);
            this.lblServerExists.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3625);
            this.lblServerDoesntExist.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3626);
        }
        #endregion
    }
}
