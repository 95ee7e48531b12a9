/*
 * Provides the wizard module's start panel and the static data protection checks behind it. The
 * panel localizes its texts when it is built and opens the first-run or layout wizard as a modal
 * dialog owned by itself; failures are logged through ProtocolSender and do not reach the host.
 * IsDataProtectionFinished combines three business core flags with database queries for old
 * password hashes and for records lacking a personal data holder. When it finds old hashes it may
 * write a flag and a log row. ShowDataProtectionWizard opens the protection wizard limited to the
 * pages the caller selects.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

using GuiComponents = Quaretix.InShop.GUI.Components;

using LanguageManager = Quaretix.InShop.LanguageManager;
using Config = Quaretix.InShop.ConfigManager;

using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public class ModuleControl : UserControl
    {
        private Label lblHeadLine;
        private PictureBox pbImage;
        private Button btnFirstRunWizard;
        private Label lblFirstRunWizard;
        private ToolTip toolTip;
        private Label lblLayoutWizard;
        private Button btnLayoutWizard;
        private System.ComponentModel.IContainer components = null;
        
        public ModuleControl()
        {
            InitializeComponent();
            // UpgradeGUI must run after InitializeComponent, because it writes texts into the
            // controls created there.
            UpgradeGUI();
        }
        
        private void UpgradeGUI()
        {
            lblHeadLine.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3599);
            btnFirstRunWizard.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3600);
            lblFirstRunWizard.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3601);
            toolTip.SetToolTip(lblFirstRunWizard, InstanceInfo.Infrastructure.LanguageManager.GetString(3601));

            btnLayoutWizard.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3631);
            lblLayoutWizard.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3632);
        }
        
        internal void SaveSettings()
        {

        }

        // -----------------------------------------------------------------------------------------
        internal void ChangeLanguage()
        {
        }

        // -----------------------------------------------------------------------------------------        
        public void ShowFirstRunWizard()
        {
            try
            {
                FirstRunWizard wizard = new FirstRunWizard();
                // ShowDialog(this) blocks until the wizard closes and makes this control its
                // owner.
                wizard.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnFirstRunWizard_Click(object sender, EventArgs e)
        {
            // ShowFirstRunWizard already catches and logs its own exceptions; this outer handler
            // catches only what escapes that, so nothing from the click reaches the host's event
            // loop.
            try
            {
                ShowFirstRunWizard();
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnLayoutWizard_Click(object sender, EventArgs e)
        {
            try
            {
                // The layout wizard is one shared instance reused on every click rather than
                // created per click, and the button that opens it starts hidden.
                LayoutWizard.Instance.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Zjisteni, zda jsou data zasifrovana, sifrovani dokonceno a hashe hesel stazeny.
        /// Zaroven zjisti pocet zbyvajicich starych hashu a zaznamu bez osobnich udaju.
        /// </summary>
        /// <param name="remainingOldHashes">hodnota z dtb, pripadne 1 pokud v dtb existuji stare hashe</param>
        /// <param name="remainingInitLegacy">pocet zbyvajicich zaznamu bez osobnich udaju</param>
        /// <returns></returns>
        internal static bool IsDataProtectionFinished(out int remainingOldHashes, out int remainingInitLegacy)
        {
            // Both outputs start at -1 before the try, so an exception thrown before they are
            // assigned leaves -1 together with a false result.
            remainingOldHashes = -1;
            remainingInitLegacy = -1;

            try
            {
                // zda jsou data sifrovana
                bool startupResult_General_IsDataEncrypted = InstanceInfo.Infrastructure.BusinessCore.IsDataEncrypted;
                // sifrovani je dokonceno
                bool startupResult_General_IsDataEncryptionFinished = InstanceInfo.Infrastructure.BusinessCore.GetIsDataEncryptionFinished();
                // stahli se hashe pro sstarsi verze
                bool startupResult_Data_PasswordHashesDownloaded = InstanceInfo.Infrastructure.BusinessCore.GetPasswordHashesDownloaded();

                // zda stare hashe zustaly v dtb
                remainingOldHashes = 
                    Convert.ToInt32(
                        InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(
                            CommandType.Text,
                            "Select IsNull(intRemainingOldHashes,-1) from dbo.EncryptionStatus where intID=1")
                );
                // pokud nejsou oznaceny, overi se, zda v dtb stare hashe existuji
                if (remainingOldHashes <= 0)
                {
                    // A stored value of 0, or -1 from a NULL mapped by IsNull, is not trusted, so
                    // the accounts are scanned. When old hashes exist, the flag is written back so
                    // later calls can read it directly.
                    if (getExistOldHashes())
                        remainingOldHashes = 1;
                }

                // u objednavek bez PersonalDataHolder
                string sql = @"select top 1 1 from [Order] as O INNER JOIN ISObject ON O.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 where O.intIDPersonalDataHolder is null";
                // Each of these two queries selects at most one row holding 1. remainingInitLegacy
                // therefore ends between 0 and 2 and tells which kinds of records remain, not how
                // many. For example, one or more orders and no accounts gives 1.
                int countRemOrders = Convert.ToInt32(InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, sql));
                
                // u uctu uzivatelu, krome anonymniho uctu a vestavenych uctu
                sql = @"select top 1 1 from [Account] as A INNER JOIN ISObject ON A.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 where A.intIDPersonalDataHolder is null and A.intIDRole=1 and A.strUsername != 'GUEST' and ISObject.strExternalID != 'ACCOUNT_GUEST' and ISObject.bitBuiltIn=0 ";
                int countRemAccounts = Convert.ToInt32(InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, sql));
                remainingInitLegacy = countRemOrders + countRemAccounts;

                // Completion depends only on the three business core flags; the counts computed
                // above do not change the return value and are left for the caller.
                return (startupResult_General_IsDataEncrypted && startupResult_General_IsDataEncryptionFinished && startupResult_Data_PasswordHashesDownloaded);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                // A failure is reported as unfinished, so callers fall back to showing the wizard.
                return false;
            }
        }

        /// <summary>
        /// zobrazí okno pruvodce bezpecnosti dat
        /// </summary>
        internal static void ShowDataProtectionWizard(bool onlyHashingPage, bool onlyInitLegacyPage)
        {
            try
            {
                Quaretix.InShop.Designer.Modules.WizardModule.DataProtection.DataProtectionWizard wizard = new Quaretix.InShop.Designer.Modules.WizardModule.DataProtection.DataProtectionWizard();
                // Both flags may be false, which means the full wizard; StartupAgendaShown never
                // sets both to true.
                wizard.OnlyHashingPage = onlyHashingPage;
                wizard.OnlyInitLegacyPage = onlyInitLegacyPage;
                // Unlike ShowFirstRunWizard, this dialog opens without an owner, because the
                // method is static and has no control to pass.
                wizard.ShowDialog();
                return;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return;
            }
        }

        /// <summary>
        /// Zjisti, zda v dtb existuji uzivatele se starymi hashi hesel
        /// a pokud existuji, nastavi v dtb priznak zbyvajicich starych hashu a vrati true
        /// </summary>
        /// <returns></returns>
        private static bool getExistOldHashes()
        {
            // An account counts as holding an old hash when it is not deleted, has role 1, is not
            // the guest account and its password column is at most 30 characters long. The query
            // returns 1 or 0.
            string cmd = "if exists(Select * from Account INNER JOIN ISObject ON Account.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0 WHERE Account.intIDRole = 1 and strUsername != 'GUEST' and ISObject.strExternalID != 'ACCOUNT_GUEST' and Len(strPassword) <= 30) SELECT 1 ELSE SELECT 0";
            int i = Convert.ToInt32(InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, cmd));
            if (i > 0)
            {
                // Writing the flag here lets the next IsDataProtectionFinished call read a
                // positive stored count and skip this scan.
                writeExistsRemainingOldHashes();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Nastavi v dtb priznak zbyvajicich starych hashu a zapise zaznam do logu sifrovani
        /// </summary>
        private static void writeExistsRemainingOldHashes()
        {
            // Stores 1 as the remaining count, which IsDataProtectionFinished later reads back.
            InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(
                CommandType.Text,
                "Update dbo.EncryptionStatus Set intRemainingOldHashes=@intOldHashesCount",
                new SqlParameter[1] {
					new SqlParameter("@intOldHashesCount", 1)
				}
            );

            // A type 2 entry is appended to the encryption log each time the flag is set.
            string nonQuery = "INSERT INTO dbo.EncryptionLog (intType, strMessage) VALUES (2, @msg)";
            InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(
                CommandType.Text,
                nonQuery,
                new SqlParameter[1]{
					new SqlParameter("@msg", "Nastaveno, ze existuji zbyvajici stare hashe")
				}
            );
        }

        // -----------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the base UserControl disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel: a heading with an icon, then two rows of a button with a description
        /// label. The layout wizard row starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHeadLine = new System.Windows.Forms.Label();
            this.btnFirstRunWizard = new System.Windows.Forms.Button();
            this.lblFirstRunWizard = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.lblLayoutWizard = new System.Windows.Forms.Label();
            this.btnLayoutWizard = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeadLine
            // 
            this.lblHeadLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeadLine.BackColor = System.Drawing.Color.Transparent;
            this.lblHeadLine.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeadLine.Location = new System.Drawing.Point(54, 9);
            this.lblHeadLine.Name = "lblHeadLine";
            this.lblHeadLine.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblHeadLine.Size = new System.Drawing.Size(607, 32);
            this.lblHeadLine.TabIndex = 5;
            this.lblHeadLine.Text = "lblTabDesc";
            this.lblHeadLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFirstRunWizard
            // 
            this.btnFirstRunWizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnFirstRunWizard.Location = new System.Drawing.Point(14, 53);
            this.btnFirstRunWizard.Name = "btnFirstRunWizard";
            this.btnFirstRunWizard.Size = new System.Drawing.Size(246, 41);
            this.btnFirstRunWizard.TabIndex = 6;
            this.btnFirstRunWizard.Text = "Pruvodce prvnim spustenim";
            this.btnFirstRunWizard.UseVisualStyleBackColor = true;
            this.btnFirstRunWizard.Click += new System.EventHandler(this.btnFirstRunWizard_Click);
            // 
            // lblFirstRunWizard
            // 
            this.lblFirstRunWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFirstRunWizard.BackColor = System.Drawing.SystemColors.Info;
            this.lblFirstRunWizard.Location = new System.Drawing.Point(266, 53);
            this.lblFirstRunWizard.Name = "lblFirstRunWizard";
            this.lblFirstRunWizard.Size = new System.Drawing.Size(392, 41);
            this.lblFirstRunWizard.TabIndex = 7;
            this.lblFirstRunWizard.Text = "Popis pruvodce";
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Image = global::WizardModule.Properties.Resources.pruvodce32;
            this.pbImage.Location = new System.Drawing.Point(16, 9);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // lblLayoutWizard
            // 
            this.lblLayoutWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLayoutWizard.BackColor = System.Drawing.SystemColors.Info;
            this.lblLayoutWizard.Location = new System.Drawing.Point(266, 100);
            this.lblLayoutWizard.Name = "lblLayoutWizard";
            this.lblLayoutWizard.Size = new System.Drawing.Size(392, 41);
            this.lblLayoutWizard.TabIndex = 9;
            this.lblLayoutWizard.Text = "Popis pruvodce";
            this.lblLayoutWizard.Visible = false;
            // 
            // btnLayoutWizard
            // 
            this.btnLayoutWizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnLayoutWizard.Location = new System.Drawing.Point(14, 100);
            this.btnLayoutWizard.Name = "btnLayoutWizard";
            this.btnLayoutWizard.Size = new System.Drawing.Size(246, 41);
            this.btnLayoutWizard.TabIndex = 8;
            this.btnLayoutWizard.Text = "Pruvodce nastavenim vzhledu";
            this.btnLayoutWizard.UseVisualStyleBackColor = true;
            this.btnLayoutWizard.Visible = false;
            this.btnLayoutWizard.Click += new System.EventHandler(this.btnLayoutWizard_Click);
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblLayoutWizard);
            this.Controls.Add(this.btnLayoutWizard);
            this.Controls.Add(this.lblFirstRunWizard);
            this.Controls.Add(this.btnFirstRunWizard);
            this.Controls.Add(this.lblHeadLine);
            this.Controls.Add(this.pbImage);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(661, 453);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
