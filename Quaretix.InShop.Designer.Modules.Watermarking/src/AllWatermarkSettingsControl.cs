/*
 * Edits three linked watermark settings held in one AllWatermarkingSettings object: large
 * pictures, thumbnails and small pictures, each shown in its own SingleSettingControl. The
 * constructor first hands the infrastructure to the controls and localizes them, then loads the
 * stored settings and a shared SQL file system. An edit on a higher level is copied down to the
 * lower levels wherever the lower level still holds the parent's old value. A counter-based lock
 * keeps the checkbox and width handlers from writing back into the settings while LoadData fills
 * the controls, and ApplyChanges commits pending file changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Modules.Watermarking;


namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    public partial class AllWatermarkSettingsControl : UserControl
    {

        /// <summary>
        /// Shared by all three setting controls. It is set only in LoadData when infrastructure
        /// exists, so ApplyChanges requires LoadData to have created it.
        /// </summary>
        private Quaretix.InShop.Designer.SQLFS.SQLFileSystem sqlFileSystem;

        private AllWatermarkingSettings allSettings = new AllWatermarkingSettings();
        /// <summary>
        /// Nesting counter: handlers skip their writes while it is above zero.
        /// </summary>
        private int eventsLock = 0;

        public AllWatermarkSettingsControl()
        {
            // UpdateGUI runs first so each setting control has its Infrastructure before LoadData
            // assigns it a setting.
            InitializeComponent();
            UpdateGUI();
            LoadData();
        }

        public AllWatermarkingSettings AllSettings
        {
            get { return allSettings; }
        }

        private bool eventsLocked
        {
            get { return eventsLock > 0; }
        }

        private void lockEvents()
        {
            eventsLock++;
        }

        private void unlockEvents()
        {
            // Clamped at zero so an extra unlock cannot make the counter negative.
            if (eventsLock > 0) eventsLock--;
        }

        private void LoadData()
        {
            if (InstanceInfo.Infrastructure != null)
            {
                sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.GroupLevel, 
                                                Misc.General.StringUtils.GetHashCodeInvariant("WATERMARKING"));

                settingControl1.SqlFileSystem = sqlFileSystem;
                settingControl2.SqlFileSystem = sqlFileSystem;
                settingControl3.SqlFileSystem = sqlFileSystem;

                allSettings.Load(InstanceInfo.Infrastructure.BusinessCore);

                lockEvents();
                try
                {
                    var defSetting = WatermarkSetting.getDefaults();
                    // With nothing stored, the defaults take the overall Enabled flag, so that
                    // flag is not listed as a change of the picture setting.
                    if (!allSettings.IsLoaded) defSetting.Enabled = allSettings.Enabled;

                    // Each level's changed fields are measured against its parent: pictures
                    // against the defaults, thumbnails against pictures, small against thumbnails.
                    settingControl1.OriginalChangedFields = allSettings.PictureSetting.getChangedAttributes(defSetting);
                    settingControl1.WatermarkSetting = allSettings.PictureSetting;

                    settingControl2.OriginalChangedFields = allSettings.ThumbSetting.getChangedAttributes(allSettings.PictureSetting);
                    settingControl2.ParentSetting = allSettings.PictureSetting;
                    settingControl2.WatermarkSetting = allSettings.ThumbSetting;

                    settingControl3.OriginalChangedFields = allSettings.SmallSetting.getChangedAttributes(allSettings.ThumbSetting);
                    settingControl3.ParentSetting = allSettings.ThumbSetting;
                    settingControl3.WatermarkSetting = allSettings.SmallSetting;

                    chkUseSmallSetting.Checked = allSettings.UseSmallSetting;
                    numSmallWidth.Value = allSettings.SmallPictureWidth;
                    // Set explicitly because CheckedChanged fires only when the value actually
                    // changes.
                    settingControl3.Visible = chkUseSmallSetting.Checked;
                }
                finally { unlockEvents(); }
            }
        }


        private void UpdateGUI()
        {
            if (InstanceInfo.Infrastructure != null)
            {
                settingControl1.Infrastructure = InstanceInfo.Infrastructure;
                settingControl2.Infrastructure = InstanceInfo.Infrastructure;
                settingControl3.Infrastructure = InstanceInfo.Infrastructure;

                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
                info1.Style = GUI.Components.WarningPanelStyle.Light;
                info2.Style = GUI.Components.WarningPanelStyle.Light;
                info3.Style = GUI.Components.WarningPanelStyle.Light;

                // Placed after localization, so the number box follows the checkbox at whatever
                // width it now has.
                numSmallWidth.Left = chkUseSmallSetting.Width + 16;
                lblSmallWidthPixel.Left = numSmallWidth.Right + 8;
            }
        }

        private void singleSettingControl3_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies a picture edit down only where the lower control has no own change and its value
        /// equals the old parent value. Example: TextSize 24→30 turns a thumbnail TextSize of 24
        /// into 30, while 20 stays 20. The lower control is reloaded only when the edit is final;
        /// otherwise only its parent is refreshed.
        /// </summary>
        private void singleSettingControl1_OnValueChange(object sender, SingleSettingControl.ValueChangeEventArgs e)
        {
            allSettings.PictureSetting = settingControl1.WatermarkSetting;

            if (!settingControl2.IsPropertyChanged(e.property))
            {
                if (updateLowerSetting(allSettings.ThumbSetting, e.property, e.oldValue, e.newValue))
                {
                    settingControl2.ParentSetting = allSettings.PictureSetting;                    
                    if (e.isFinal) settingControl2.WatermarkSetting = allSettings.ThumbSetting;                    
                }
            }

            if (!settingControl3.IsPropertyChanged(e.property))
            {
                if (updateLowerSetting(allSettings.SmallSetting, e.property, e.oldValue, e.newValue))
                {
                    settingControl3.ParentSetting = allSettings.ThumbSetting;
                    if (e.isFinal) settingControl3.WatermarkSetting = allSettings.SmallSetting;
                }
            }
        }

        /// <summary>
        /// Returns true only when the value was copied, which tells the caller to refresh that
        /// control.
        /// </summary>
        private bool updateLowerSetting(WatermarkSetting setting, string property, object oldParentValue, object newParentValue)
        {
            object lowerValue = setting.GetAttribute(property);
            if (equalsValue(lowerValue, oldParentValue))
            {
                setting.SetAttribute(property, newParentValue);
                return true;
            }
            else
                return false;
        }

        private bool equalsValue(object value1, object value2)
        {
            // Two nulls count as equal, and one null never equals a value.
            if (value1 == null && value2 == null) return true;
            else if (value1 == null || value2 == null) return false;
            else if (value1.Equals(value2)) return true;
            else return false;
                
        }

        private void singleSettingControl2_OnValueChange(object sender, SingleSettingControl.ValueChangeEventArgs e)
        {
            allSettings.ThumbSetting = settingControl2.WatermarkSetting;

            if (!settingControl3.IsPropertyChanged(e.property))
            {
                // Unlike the picture handler, the small control is reloaded at once, without
                // checking isFinal.
                if (updateLowerSetting(allSettings.SmallSetting, e.property, e.oldValue, e.newValue)) settingControl3.WatermarkSetting = allSettings.SmallSetting;
            }
        }

        private void chkUseSmallSetting_CheckedChanged(object sender, EventArgs e)
        {
            // Visibility follows the checkbox even while events are locked.
            settingControl3.Visible = chkUseSmallSetting.Checked;

            if (eventsLocked) return;
            allSettings.UseSmallSetting = chkUseSmallSetting.Checked;
        }

        private void numSmallWidth_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            // The control's Maximum of 500 bounds the value, so the int cast does not overflow.
            allSettings.SmallPictureWidth = (int)numSmallWidth.Value;
        }

       



        internal void ApplyChanges()
        {
            // Writes the pending watermark file changes kept by the shared file system.
            sqlFileSystem.ApplyChanges();
        }
    }
}
