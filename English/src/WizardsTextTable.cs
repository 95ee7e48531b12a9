/*
 * Provides the English texts of two wizards, one that protects customers' personal data and one
 * that sets up a new shop, as "[key]=value" lines. Keys have three parts (wizard, page and
 * control), for example DataProtectionWizard.BackupPage.btnCreateBackup. Because of this, equal
 * control names on different pages, such as btnCancel on the password hashing page and on the
 * reason assignment page, need a line each. WizardPageStart appears under both wizards with
 * different controls, and the full key keeps them apart. Lines are sorted alphabetically by key.
 */
namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// English texts of the "Wizards" table, the wizards of the wizard module. BaseLanguage finds the
    /// table by this class's name and reads its lines as "[key]=value"; keys are not case sensitive.
    /// </summary>
    public class WizardsTextTable
    {
        /// <summary>
        /// Some values belong together and should change together. lblSavePasswordTitle and
        /// lblSavePasswordDescription read as one sentence split over two labels, and the titles
        /// numbered 1. and 2. name the two steps that the backup page's main description asks for.
        /// Button texts ending in an ellipsis, such as "Back up..." and "Run...", are shown as
        /// written. The GDPR title holds an en dash surrounded by two spaces on each side, so the
        /// source file has to be saved in an encoding the compiler reads correctly.
        /// </summary>
        public static readonly string[] strings = new string[]
        {
            "[DataProtectionWizard.BackupPage.btnCreateBackup]=Back up...",
            "[DataProtectionWizard.BackupPage.btnSavePassword]=Save...",
            "[DataProtectionWizard.BackupPage.lblDoBackupDescription]=Before starting the encryption, we recommend backing up the data warehouse.",
            "[DataProtectionWizard.BackupPage.lblDoBackupTitle]=1. Back up the data warehouse",
            "[DataProtectionWizard.BackupPage.lblMainDescription]=Before encrypting the data, you need to back them up. You also need to write down and keep safe the password protecting the encryption key.",
            "[DataProtectionWizard.BackupPage.lblSavePasswordDescription]=protecting the encryption key. You may need it when restoring from a backup.",
            "[DataProtectionWizard.BackupPage.lblSavePasswordTitle]=2. Write down the password",
            "[DataProtectionWizard.BackupPage.lblTitle]=Data backup",
            "[DataProtectionWizard.EncryptionPage.btnCancelEncryption]=Interrupt",
            "[DataProtectionWizard.EncryptionPage.btnRunEncryption]=Start encryption",
            "[DataProtectionWizard.EncryptionPage.lblDescription]=Personal data in addresses and customer accounts will be encrypted.",
            "[DataProtectionWizard.EncryptionPage.lblEncryptionStatus]=Remaining to encrypt",
            "[DataProtectionWizard.EncryptionPage.lblStartEncryptionDescription]=Encryption may take several minutes.",
            "[DataProtectionWizard.EncryptionPage.lblStartEncryptionTitle]=Start the encryption",
            "[DataProtectionWizard.EncryptionPage.lblTitle]=Encryption of personal data",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.btnCancel]=Interrupt",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.btnErrorDetail]=More...",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.lblCompleted]=Temporary processing reasons have been assigned.",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.lblMainDescription]=Registrations and orders made before the records of personal data processing reasons were introduced will get processing reasons according to the GDPR settings.",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.lblRunAssignmentDescription]=The action may take tens of minutes.",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.lblRunAssignmentTitle]=Start the automatic assignment of a temporary processing reason",
            "[DataProtectionWizard.InitLegacyReasonAssignmentPage.lblTitle]=Initial assignment of processing reasons to customer accounts and orders",
            "[DataProtectionWizard.PasswordHashingPage.btnCancel]=Interrupt",
            "[DataProtectionWizard.PasswordHashingPage.btnDownloadHashes]=Start the data exchange...",
            "[DataProtectionWizard.PasswordHashingPage.btnRunRehash]=Run...",
            "[DataProtectionWizard.PasswordHashingPage.lblCompleted]=The password hashes have been downloaded.",
            "[DataProtectionWizard.PasswordHashingPage.lblDownloadHashesTitle]=Download the password hashes from the server",
            "[DataProtectionWizard.PasswordHashingPage.lblMainDescription]=Customer passwords stored in the old form will be downloaded from the shop server and converted to secure hashes. Customers keep logging in with their current password.",
            "[DataProtectionWizard.PasswordHashingPage.lblMassStatus]=Rehashing finished.",
            "[DataProtectionWizard.PasswordHashingPage.lblRunRehash]=Rehash the remaining hashes:",
            "[DataProtectionWizard.PasswordHashingPage.lblRunRehashDescription]=The action may take tens of minutes.",
            "[DataProtectionWizard.PasswordHashingPage.lblStatus]=Please wait until the data exchange finishes...",
            "[DataProtectionWizard.PasswordHashingPage.lblTitle]=Raising the security level of customer passwords",
            "[DataProtectionWizard.WizardPageStart.lblDescription2]=You can close the wizard before finishing it; in that case it will be started again at the next start of Quaretix Inshop Manager.",
            "[DataProtectionWizard.WizardPageStart.lblMainDescription]=The wizard secures the personal data of the shop's customers: first you back up the database and save the password of the personal data key, then the personal data are encrypted, customer passwords in the old form are converted to secure hashes and old registrations and orders get personal data processing reasons.",
            "[DataProtectionWizard.WizardPageStart.lblTitle]=Personal data protection  –  GDPR",
            "[FirstRunWizard.BasicInformation.lblTitle]=Creating a new Quaretix InShop shop:",
            "[FirstRunWizard.BasicSettings.lblDisplayName]=Display name:",
            "[FirstRunWizard.BasicSettings.lblEmail]=E-mail address:",
            "[FirstRunWizard.BasicSettings.lblOptional]=(optional)",
            "[FirstRunWizard.BasicSettings.lblSmtpAccount]=SMTP account:",
            "[FirstRunWizard.BasicSettings.lblTitleCommunication]=Communication settings",
            "[FirstRunWizard.BasicSettings.lblTitleDefaults]=Languages and currencies",
            "[FirstRunWizard.DemoDataPage.lbFillDemoData]=You can load demo data (categories, products, manufacturers) into the shop to try working with the shop. The demo data can be deleted later.",
            "[FirstRunWizard.DemoDataPage.lblTitle]=Demo data:",
            "[FirstRunWizard.WizardPageStart.cbDontShowAgain]=Do not show next time",
            "[FirstRunWizard.WizardPageStart.lblWelcome]=The wizard guides you through the basic settings of the shop: demo data, shop name, default language and currency, the merchant's e-mail addresses and the connection with the shop server.",
            "[FirstRunWizard.WizardPageStart.NavigatorCaption]=Welcome",
        };
    }
}
