/*
 * Money S3 setup wizard form that holds the MoneyConnectorManagerSettings object its pages read
 * and write. On load it localizes itself, adds StartPage and then CommunicationPage, and starts
 * the wizard. CommunicationPage reaches the settings by casting its Wizard to this type, so the
 * settings object must be assigned before that page is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Quaretix.InShop.Designer.Infrastructure;
using Quaretix.InShop.DataExchange.Exchanging.GUI;
using Quaretix.InShop.DataExchange.DataConnectors.Interfaces;
using Quaretix.InShop.DataExchange.Exchanging.GUI.Models;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using static Quaretix.InShop.DataExchange.DataConnectors.DataConnectorManager;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Exchange.GUI.Controls;
using Quaretix.InShop.Exchange.GUI.Controls.Annotations;
using DMConnectors = Quaretix.InShop.DataExchange.DataConnectors;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.SetupWizards
{
    [LocalisationAttribute(ControlName = "MoneyS3SetupWizard", TableName = "ESTextTable")]
    public class SetupWizard : DefaultWizard
    {
        /// <summary>
        /// This class does not create it; callers must assign it before CommunicationPage runs,
        /// because that page dereferences it when shown, when the path changes and during
        /// validation.
        /// </summary>
        private MoneyConnectorManagerSettings connectorManagerSettings;

        public MoneyConnectorManagerSettings ConnectorManagerSettings
        {
            get { return connectorManagerSettings; }
            set { connectorManagerSettings = value; }
        }

        private void SetupWizard_Load(object sender, EventArgs e)
        {
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // Pages are added in display order and all of them before StartWizard is called, after
            // the form has been localized.
            AddWizardPage(new StartPage());
            AddWizardPage(new CommunicationPage());

            StartWizard();
        }

        public SetupWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on explicit disposal; the base class
            // then disposes its own resources.
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlWizardPages
            // 
            this.pnlWizardPages.Size = new System.Drawing.Size(562, 315);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(602, 8);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(419, 8);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(500, 8);
            // 
            // pbHeadLineIco
            // 
            this.pbHeadLineIco.Image = global::Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties.Resources.MoneyConnector;
            this.pbHeadLineIco.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(702, 56);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(761, 69);
            // 
            // SetupWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 439);
            this.Name = "SetupWizard";
            this.Text = "SetupWizard";
            this.Load += new System.EventHandler(this.SetupWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
