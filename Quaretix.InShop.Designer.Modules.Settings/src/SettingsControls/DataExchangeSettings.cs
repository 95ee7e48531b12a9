/*
 * Loads and saves the data-synchronisation settings page: LoadSettings reads each value from the
 * module's SQLConfig section (or a default when the key is missing) into the controls,
 * SaveSettings writes them back, and the control handlers between them mark the page dirty and
 * raise DataChangedEvent. The flags enableEvents and _Initialization are shared by all handlers so
 * that values set while loading neither mark the page dirty nor raise events. The six-item agenda
 * list is stored as one integer bit mask. The auto-start option is kept per user and machine, and
 * is mirrored into the current user's Windows Run registry key.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DataTransfer;
using System.Drawing;
using Quaretix.InShop.Designer.Codebooks;
using DynSql;
using System.Resources;
using System.IO;
using Microsoft.Win32;

//SettingsModule:TabID(900110)

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    [TabIDAttribute(900110)]
    public partial class DataExchangeSettings : UserControl, ISettingsInterface, IReportsChanges
    {
        /// <summary>
        /// Formatted with the current user name and machine name, so each user on each computer has
        /// its own key in the shared section, e.g. user "user1" on "PC1" gives
        /// "AutoStartManager_user1_PC1".
        /// </summary>
        private const string AUTO_START_MANAGER_USER_PC = "AutoStartManager_{0}_{1}";

        public string SyncType
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// True while there are edits not yet saved; SaveSettings resets it to false.
        /// </summary>
        private bool _DataChanged = false;
        /// <summary>
        /// True only for the duration of LoadSettings; chbSynchEnabled_CheckedChanged reads it
        /// instead of enableEvents.
        /// </summary>
        private bool _Initialization = false;
        /// <summary>
        /// While false, handlers neither set _DataChanged nor raise DataChangedEvent, so values set
        /// in code are not mistaken for user edits; cbAutoStartManager_CheckedChanged uses the
        /// false state to write the registry directly.
        /// </summary>
        private bool enableEvents = false;


        public DataExchangeSettings()
            : base()
        {
            // Kept false while the designer layout is built and the texts are replaced, and set to
            // true only once construction is finished.
            enableEvents = false;

            InitializeComponent();

            // The designer texts are overwritten by localized strings fetched from LanguageManager
            // by numeric ID.
            this.chbSynchEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2873);
            this.lblSynchAgends.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2874);
            this.chbSyncFiles.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2875);
            this.chbSynCatCountStore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2876);
            this.lblImport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2877);
            this.lblTimer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2878);
            this.chbSyncMultiSiteEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2879);
            this.lblImportFromServer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2880);
            this.lblExport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2881);
            cbAutoStartManager.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3577);
            enableEvents = true;
        }



        public string Description
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1532); }
        }

        public bool DataChanged
        {
            get { return _DataChanged; }
        }

        public Image Image
        {
            get { return Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.nastaveni_datove_vymeny_nadpis; }
        }

        public bool ReadOnly { get; set; }


        /// <summary>
        /// Writes every control's value to the section, updates the Run registry entry and notifies
        /// another module. It returns true whenever it finishes; an exception from SQLConfig or the
        /// registry propagates to the caller, and _DataChanged then stays true.
        /// </summary>
        public bool SaveSettings()
        {
            string SectionName = InstanceInfo.GetSQLConfigModuleSectionName();

            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "AutomaticSynchEnabled", chbSynchEnabled.Checked);

            // Item indexes do not map to bits in order: 0→1, 1→2, 2→16, 3→8, 4→4, 5→64. For
            // example, items 0 and 2 checked give 1 + 16 = 17. LoadSettings decodes with the same
            // mapping, so both must be changed together.
            int Agends = 0;

            if (cblSynchAgends.GetItemChecked(0)) Agends = Agends + 1;
            if (cblSynchAgends.GetItemChecked(1)) Agends = Agends + 2;
            if (cblSynchAgends.GetItemChecked(2)) Agends = Agends + 16;
            if (cblSynchAgends.GetItemChecked(3)) Agends = Agends + 8;
            if (cblSynchAgends.GetItemChecked(4)) Agends = Agends + 4;
            if (cblSynchAgends.GetItemChecked(5)) Agends = Agends + 64;

            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchAgends", Agends);

            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchCountOnStoreEnabled", chbSynCatCountStore.Checked);
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchFilesEnabled", chbSyncFiles.Checked);
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchMultiSiteEnabled", chbSyncMultiSiteEnabled.Checked);
            // Stored as the control's decimal Value. Minimum and Maximum are not set by the
            // designer, so the NumericUpDown defaults of 0 to 100 limit what can be saved and
            // loaded back.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchInterval", nudSyncInterval.Value);
            // SelectedIndex is stored as the raw integer position in the combo's item list, so
            // reordering the designer items changes the meaning of already stored values.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchCheckCustomers", cbSyncCheckCusts.SelectedIndex);
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchMultiSiteExport", cbSyncCheckExport.SelectedIndex);
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, "SynchMultiSiteImport", cbSyncCheckImport.SelectedIndex);
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SectionName, string.Format(AUTO_START_MANAGER_USER_PC, Environment.UserName, Environment.MachineName), cbAutoStartManager.Checked);
            // The registry is brought in line with the value just saved, for the current user
            // only.
            SetAsStartup(cbAutoStartManager.Checked);
            

            // Calls "OnSettingsChanged" on the module identified by this GUID, so that it runs
            // after all new values are written.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "OnSettingsChanged");
            _DataChanged = false;
            return true;
        }

        private void SetAsStartup(bool runOnStartup)
        {
            // Opened writable under HKEY_CURRENT_USER, so only the current user's startup entries
            // are affected.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            // The running application's product name is used as the value name both when adding
            // and when removing the entry, so the two branches refer to the same entry.
            var productName = Application.ProductName;
            if (runOnStartup)
            {
                // The path is built from the executable's folder, not from the current working
                // directory.
                var path = Path.Combine(Application.StartupPath, "Manager.exe");
                rk.DeleteSubKey(productName, false);
                rk.SetValue(productName, path);
            }
            else
            {
                // With throwOnMissingValue false, removing an entry that does not exist is not an
                // error.
                rk.DeleteValue(productName, false);
            }
        }

        /// <summary>
        /// Applies the stored values to the controls with events suppressed, and always returns
        /// true. Defaults for missing keys: sync off, agendas 7, stock update off, files on,
        /// multi-site off, interval 30, every combo at index 0, auto-start off.
        /// </summary>
        public bool LoadSettings()
        {
            enableEvents = false;
            _Initialization = true;
            string SectionName = InstanceInfo.GetSQLConfigModuleSectionName();

            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "AutomaticSynchEnabled")) chbSynchEnabled.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SectionName, "AutomaticSynchEnabled");
            else chbSynchEnabled.Checked = false;

            // The default 7 = 1 + 2 + 4 checks items 0, 1 and 4. Because cblSynchAgends_ItemCheck
            // still runs during loading, those checks also check item 3 and force the files box
            // on.
            int Agends = InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchAgends") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SectionName, "SynchAgends") : 7;

            if ((Agends & 1) == 1) cblSynchAgends.SetItemChecked(0, true);
            if ((Agends & 2) == 2) cblSynchAgends.SetItemChecked(1, true);
            if ((Agends & 16) == 16) cblSynchAgends.SetItemChecked(2, true);
            if ((Agends & 8) == 8) cblSynchAgends.SetItemChecked(3, true);
            if ((Agends & 4) == 4) cblSynchAgends.SetItemChecked(4, true);
            if ((Agends & 64) == 64) cblSynchAgends.SetItemChecked(5, true);


            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchCountOnStoreEnabled")) chbSynCatCountStore.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SectionName, "SynchCountOnStoreEnabled");
            else chbSynCatCountStore.Checked = false;

            // Set after the agenda list, so the stored value overrides the forced check made by
            // the item-4 rule, although the box may stay disabled.
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchFilesEnabled")) chbSyncFiles.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SectionName, "SynchFilesEnabled");
            else chbSyncFiles.Checked = true;
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchMultiSiteEnabled")) chbSyncMultiSiteEnabled.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SectionName, "SynchMultiSiteEnabled");
            else chbSyncMultiSiteEnabled.Checked = false;

            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchInterval")) nudSyncInterval.Value = Convert.ToDecimal(InstanceInfo.Infrastructure.SQLConfig.ReadValue(SectionName, "SynchInterval"));
            else nudSyncInterval.Value = 30;

            // The stored index must lie within the combo's items (0 to 2 here), otherwise ComboBox
            // rejects it with ArgumentOutOfRangeException.
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchCheckCustomers")) cbSyncCheckCusts.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SectionName, "SynchCheckCustomers");
            else cbSyncCheckCusts.SelectedIndex = 0;

            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchMultiSiteExport")) cbSyncCheckExport.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SectionName, "SynchMultiSiteExport");
            else cbSyncCheckExport.SelectedIndex = 0;

            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, "SynchMultiSiteImport")) cbSyncCheckImport.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SectionName, "SynchMultiSiteImport");
            else cbSyncCheckImport.SelectedIndex = 0;

            var autoStartManagerKey = string.Format(AUTO_START_MANAGER_USER_PC, Environment.UserName, Environment.MachineName);
            if(InstanceInfo.Infrastructure.SQLConfig.ValueExists(SectionName, autoStartManagerKey))
            {
                cbAutoStartManager.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SectionName, autoStartManagerKey);
            }
            else cbAutoStartManager.Checked = false;
            // Called explicitly because setting Checked to the value it already has raises no
            // CheckedChanged, and the panels' Enabled state must still match the loaded values;
            // _Initialization is still true, so this call does not mark the page dirty.
            chbSynchEnabled_CheckedChanged(chbSynchEnabled, EventArgs.Empty);
            _Initialization = false;
            enableEvents = true;
            return true;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void nudSyncInterval_ValueChanged(object sender, EventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        /// <summary>
        /// paSync follows the sync checkbox. The multi-site panel is updated only while paSync is
        /// enabled; while paSync is disabled its children are disabled with it anyway.
        /// </summary>
        private void chbSynchEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Initialization) _DataChanged = true;
            paSync.Enabled = chbSynchEnabled.Checked;
            if (paSync.Enabled) paSyncMultiSite.Enabled = chbSyncMultiSiteEnabled.Checked;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        private void cbSyncCheckCusts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        private void cbSyncCheckImport_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        private void cbSyncCheckExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        /// <summary>
        /// Not gated by enableEvents, so a value set by LoadSettings enables or disables the
        /// multi-site panel immediately.
        /// </summary>
        private void chbSyncMultiSiteEnabled_CheckedChanged(object sender, EventArgs e)
        {
            paSyncMultiSite.Enabled = chbSyncMultiSiteEnabled.Checked;
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so GetItemChecked returns the other
        /// items' current states and assigning e.NewValue vetoes the change. The dirty flag and
        /// event are raised before any veto, e.g. unchecking item 1 while item 2 is checked leaves
        /// it checked but still marks the page dirty.
        /// </summary>
        private void cblSynchAgends_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
            switch (e.Index)
            {
                //katalog
                case 0:
                    // Checking item 0, 1, 2 or 4 also checks item 3, and item 3 cannot be
                    // unchecked while any of those remain checked.
                    if (e.NewValue == CheckState.Checked) cblSynchAgends.SetItemChecked(3, true);
                    break;
                //zakaznici
                case 1:
                    if (e.NewValue == CheckState.Checked) cblSynchAgends.SetItemChecked(3, true);
                    if (e.NewValue == CheckState.Unchecked && cblSynchAgends.GetItemChecked(2)) { e.NewValue = CheckState.Checked; }
                    break;
                //objednavky
                case 2:
                    if (e.NewValue == CheckState.Checked)
                    {
                        cblSynchAgends.SetItemChecked(3, true);
                        // Item 2 also requires item 1, which case 1 enforces by refusing to
                        // uncheck item 1 while item 2 is checked.
                        cblSynchAgends.SetItemChecked(1, true);
                    }
                    break;
                //nastaveni
                case 3:
                    if (e.NewValue == CheckState.Unchecked && cblSynchAgends.GetItemChecked(0)) { e.NewValue = CheckState.Checked; }
                    if (e.NewValue == CheckState.Unchecked && cblSynchAgends.GetItemChecked(1)) { e.NewValue = CheckState.Checked; }
                    if (e.NewValue == CheckState.Unchecked && cblSynchAgends.GetItemChecked(2)) { e.NewValue = CheckState.Checked; }
                    if (e.NewValue == CheckState.Unchecked && cblSynchAgends.GetItemChecked(4)) { e.NewValue = CheckState.Checked; }
                    break;
                //portal
                case 4:
                    if (e.NewValue == CheckState.Checked) cblSynchAgends.SetItemChecked(3, true);
                    // Runs on both checking and unchecking item 4; the files box is forced on and
                    // locked while the item is checked, and unlocked but left checked when it is
                    // unchecked.
                    chbSyncFiles.Checked = true;
                    chbSyncFiles.Enabled = !(e.NewValue == CheckState.Checked);
                    break;
            }
        }

        private void chbSyncFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        #region SaveTextEvent

        /// <summary>
        /// Raised after a Ctrl+S save finishes, with the focused control as sender.
        /// </summary>
        public delegate void SaveTextEventHandler(object sender);
        public event SaveTextEventHandler SaveTextEvent;

        #endregion


        /// <summary>
        /// Raised with the control whose value changed, only while enableEvents is true.
        /// </summary>
        public event DataChangedEventHandler DataChangedEvent;

        private void chbSynCatCountStore_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents) _DataChanged = true;
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        private void lblSynchAgends_Click(object sender, EventArgs e)
        {
            // Raises the event without marking the page dirty.
            if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
        }

        private void DataExSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+S in any control wired to this handler saves immediately. An exception from
                // saving is logged and SaveTextEvent is then not raised.
                if (e.Control && e.KeyCode == Keys.S)
                {
                    SaveSettings();

                    if (SaveTextEvent != null) SaveTextEvent(sender);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbAutoStartManager_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (enableEvents) _DataChanged = true;
                if (enableEvents && DataChangedEvent != null) DataChangedEvent(sender);
                // Outside loading, a change only marks the page dirty and the registry is written
                // on save; while loading (enableEvents false), the loaded value is applied to the
                // Run key at once.
                if (!enableEvents)
                {
                    SetAsStartup(cbAutoStartManager.Checked);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnSetupCatalogUploadScheme_Click(object sender, EventArgs e)
        {
            // Delegates by module and method name to "Exchange"; no setting on this page is
            // written and _DataChanged is left unchanged.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "SetupCatalogueUploadScheme");
        }
    }
}
