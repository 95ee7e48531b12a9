/*
 * Handles the settings form events for the Money S3 connector. Path text boxes are checked on each
 * change and tinted white when valid or light salmon when not, and most handlers end by calling
 * SaveEnable. The path checks adjust two counter fields, saveButtonEnablerData and
 * saveButtonEnablerDll. Flags on those checks keep a run of failures from being counted more than
 * once. Other members toggle password masking, open a Money S3 log folder derived from the
 * application path, toggle that folder's button on Ctrl+E, and dispose designer components.
 */
namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    using System;
    using System.Windows.Forms;
    using Quaretix.InShop.DataExchange.DataConnectors.Money;
    using Quaretix.InShop.DataExchange.DataConnectors.Money.MoneyPriceLists;
    using Quaretix.InShop.Designer.Languages;
    using BusinessConfig = Quaretix.InShop.DataExchange.DataConnectors.Money.BusinessConfig;
    using System.Linq;
    using System.Drawing;
    using System.IO;
    using System.ComponentModel;
    using Quaretix.InShop.DataExchange.DataSourceReader.DataLoggers;

    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// An empty or missing directory, or one failing CheckDataLocation, is tinted light salmon;
        /// CheckDataLocation runs before SaveEnable, so its counter change is already made when
        /// SaveEnable is called.
        /// </summary>
        private void tbxDataPath_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbxDataPath.Text) && Directory.Exists(tbxDataPath.Text))
            {
                if (CheckDataLocation(tbxDataPath.Text))
                    tbxDataPath.BackColor = Color.White;
                else
                    tbxDataPath.BackColor = Color.LightSalmon;
            }
            else
                tbxDataPath.BackColor = Color.LightSalmon;
            SaveEnable();
        }

        private void btnShowPassword_Click(object sender, EventArgs e)
        {
            // A PasswordChar of (char)0 means the text is shown, so this branch masks it and the
            // other unmasks it; the image and tooltip are swapped to offer the opposite action.
            if (txbPassword.PasswordChar == (char)0)
            {
                txbPassword.PasswordChar = '*';
                txbPassword.UseSystemPasswordChar = true;
                btnShowPassword.Image = Properties.Resources.show_password_16x16;
                mkToolTip1.SetToolTip(btnShowPassword, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ShowPassToolTip"));
            }
            else
            {
                txbPassword.PasswordChar = (char)0;
                txbPassword.UseSystemPasswordChar = false;
                btnShowPassword.Image = Properties.Resources.hide_password_16x16;
                mkToolTip1.SetToolTip(btnShowPassword, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "HidePassToolTip"));
            }
        }

        private void tbxMoneyS3AppPath_TextChanged(object sender, EventArgs e)
        {
            // Only an existing file counts as valid; a directory path fails File.Exists and is
            // tinted.
            if (!string.IsNullOrEmpty(tbxMoneyS3AppPath.Text) && File.Exists(tbxMoneyS3AppPath.Text))
                tbxMoneyS3AppPath.BackColor = Color.White;
            else
                tbxMoneyS3AppPath.BackColor = Color.LightSalmon;

            SaveEnable();
        }

        private void cbxEuOss_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbVarSymbolTransferAllowed_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
        }

        private bool CheckDataLocation(string strPath)
        {
            //zkontroluj jestli je v adresari nejaky adresar obsahujici Agenda.DAT
            if (Directory.Exists(strPath))
            {
                // Only immediate subdirectories are searched; one qualifies when its name contains
                // "agenda" in any letter case and it directly holds a file matching Agenda.DAT.
                string[] directories = Directory.GetDirectories(strPath);

                foreach (string dir in directories)
                {
                    DirectoryInfo di = new DirectoryInfo(dir);
                    if (di.Name.ToLower().Contains("agenda"))
                    {
                        if (di.GetFiles("Agenda.DAT").Count() > 0)
                        {
                            // A success lowers the counter but never below zero, and leaves
                            // bWrongDataPathCounted as it is.
                            if (saveButtonEnablerData > 0)
                                saveButtonEnablerData--;
                            return true;
                        }

                    }
                }
            }

            // The counter rises only while the flag is false, so a run of failing calls adds one,
            // not one per call.
            if (!bWrongDataPathCounted)
            {
                saveButtonEnablerData++;
                bWrongDataPathCounted = true;
            }

            return false;
        }

        private bool CheckDllLocation(string strPath)
        {
            if (Directory.Exists(strPath))
            {
                var di = new DirectoryInfo(strPath);
                // Searches the given directory itself, not its subdirectories; the counter
                // handling mirrors CheckDataLocation with its own counter and flag.
                FileInfo[] fi = di.GetFiles("MonS3Reader_32.dll");
                if (fi.Count() > 0)
                {
                    if (saveButtonEnablerDll > 0)
                        saveButtonEnablerDll--;
                    return true;
                }
            }

            if (!bWrongDllPathCounted)
            {
                saveButtonEnablerDll++;
                bWrongDllPathCounted = true;
            }

            return false;
        }

        private void OpenOpenMoneyS3LogFolder()
        {
            // Example: C:\Program Files\Money S3\MoneyS3.exe splits into four parts, and parts 1
            // and 2 give CommonApplicationData\Program Files\Money S3\logs; with fewer than three
            // parts nothing happens.
            string[] appPath = connectorManager.Settings.MoneyAppPath.Split('\\');
            int iPathPartsCount = appPath.Count();
            if (iPathPartsCount >= 3)
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), appPath[iPathPartsCount - 3], appPath[iPathPartsCount - 2], @"logs");
                if (Directory.Exists(path))
                {
                    System.Diagnostics.Process.Start("explorer.exe", path);
                }
                else
                {
                    MessageBox.Show(string.Format(@"Cesta {0} k logu Money S3 neexistuje!", path));
                }
            }
        }

        private void btnMoneyS3LogFolder_Click(object sender, EventArgs e)
        {
            OpenOpenMoneyS3LogFolder();
        }

        private void AnotherSettings_KeyPress(object sender, KeyEventArgs e)
        {
            // Ctrl+E flips the visibility of the log folder button, and the key is marked handled.
            if (e.Control && e.KeyCode == Keys.E)
            {
                this.btnMoneyS3LogFolder.Visible = !this.btnMoneyS3LogFolder.Visible;
                e.Handled = true;
            }
        }

        private void cbxImportProductInNotMapStoreroom_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbDefaultMoneyPriceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true, not on the finalizer path; base
            // disposal runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
