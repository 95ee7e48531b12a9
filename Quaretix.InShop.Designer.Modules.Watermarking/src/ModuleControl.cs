using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    /// <summary>
    /// The module's view: the settings of the three picture sizes (AllWatermarkSettingsControl) under a tool strip
    /// whose save button stores the logos in the SQL file system and the settings in the section WATERMARKING.
    /// Without MANAGER.SETTING.CHANGE the settings are read-only and the save button is hidden.
    /// </summary>
    public class ModuleControl : UserControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripButton btnSaveChanges = new ToolStripButton();
        private readonly AllWatermarkSettingsControl settingsControl = new AllWatermarkSettingsControl();

        public ModuleControl()
        {
            ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
            btnSaveChanges.Name = "btnSaveChanges";
            btnSaveChanges.Text = text("Save", "Uložit změny");
            btnSaveChanges.Click += (sender, e) => SaveSettings();
            btnSaveChanges.Visible = !ReadOnly;
            toolStrip.Items.Add(btnSaveChanges);
            settingsControl.Dock = DockStyle.Fill;
            settingsControl.Enabled = !ReadOnly;
            Controls.Add(settingsControl);
            Controls.Add(toolStrip);
        }

        public bool ReadOnly { get; private set; }

        public AllWatermarkSettingsControl SettingsControl
        {
            get { return settingsControl; }
        }

        /// <summary>
        /// Commits the logo files and saves the settings (the overall switch follows the sizes); a failure is logged
        /// and shown, and false returned.
        /// </summary>
        public bool SaveSettings()
        {
            if (ReadOnly)
                return false;
            try
            {
                settingsControl.ApplyChanges();
                settingsControl.AllSettings.Save(InstanceInfo.Infrastructure.BusinessCore, true);
                return true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                StandardHTMLDialog.Show(text("SaveError.Caption", "Vodoznaky"), text("SaveError", "Nastavení vodoznaků se nepodařilo uložit.") + "<br/>" + ex.Message,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private static string text(string key, string defaultText)
        {
            string value = InstanceInfo.Infrastructure.LanguageManager.GetString("WatermarkingModuleControl." + key);
            return string.IsNullOrEmpty(value) ? defaultText : value;
        }
    }
}
