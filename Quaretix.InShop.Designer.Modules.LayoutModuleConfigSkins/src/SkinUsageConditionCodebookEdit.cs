/*
 * Edits the level, manufacturer and language parts of one skin usage condition, inside a master
 * edit form that hosts this control. The host supplies Infrastructure, MasterEditForm, EditorMode
 * and ActualItem, then calls UpdateGUI and IndexChanged, which copies the item into checkbox and
 * text box pairs. Checkbox and picker handlers write each choice straight into the item and call
 * DataChanged, which sets a local flag and tells the master form. UpdateObject needs at least one
 * part checked, adds or edits the condition in the active Profile and saves the whole profile,
 * handling a version conflict by retry or reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Infrastructure.Api;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.LayoutConfig.Codebooks;
using Quaretix.InShop.Infrastructure.InterModule;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Infrastructure.InterModule.Components.LayoutModule;
using Quaretix.InShop.Infrastructure.EntityFrameworkCore.Model;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Exceptions.LayoutModule;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Edits one skin usage condition inside the master edit form. Each condition (category level,
    /// manufacturer, language) is on when its checkbox is checked and its value is set, and off
    /// when the value is null.
    /// </summary>
    public class SkinUsageConditionCodebookEdit : UserControl, IMasterEditControl
    {
        /// <summary>
        /// Supplies LanguageManager and BusinessCore. Almost every method reads it without a null
        /// check, so it must be set before UpdateGUI, any load or any picker.
        /// </summary>
        DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// Stored only for the Invoker property. The pickers pass
        /// infrastructure.InterModuleMethodInvoker instead.
        /// </summary>
        InterModuleMethodInvoker invoker = null;

        /// <summary>
        /// Starts as Add. UpdateGUI and CurrentWindowText both use it to choose between strings
        /// 1100 and 1104.
        /// </summary>
        private EditorModes editorMode = EditorModes.Add;

        /// <summary>
        /// Write-only from outside. It is used for the header, change notification, objCodebook in
        /// CreateNewItem and RefreshActualItem after a refused version retry.
        /// </summary>
        private IMasterEditForm masterEditForm;

        /// <summary>
        /// Null until the host assigns an item. IndexChanged and UpdateGUIData return early on
        /// null, but the checkbox and picker handlers do not.
        /// </summary>
        private BaseBusinessObject actualItem = null;

        private Button btnSelectLanguage;
        private TextBox tbLanguage;
        private CheckBox cbLanguage;
        private Button btnSelectManufacturer;
        private TextBox tbManufacturer;
        private CheckBox cbManufacturer;
        private Button btnSelectLevel;
        private TextBox tbLevel;
        private CheckBox cbLevel;

        /// <summary>
        /// Read through IsDataChanged and by UpdateObject to decide whether to ask before saving.
        /// It is cleared after a load and after a successful save.
        /// </summary>
        private bool dataChanged = false;

        /// <summary>
        /// True only while IndexChanged fills the controls, so changes made then are not reported
        /// to the master form.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// Released by Dispose when it is not null.
        /// </summary>
        private IContainer components = null;

        public SkinUsageConditionCodebookEdit()
        {
            // The checkbox texts built here are placeholders that UpdateGUI replaces with
            // localized strings.
            InitializeComponent();
        }

        #region IEditControl Members

        /// <summary>
        /// Needs Infrastructure and MasterEditForm to be set first. The header text depends on the
        /// editor mode.
        /// </summary>
        public void UpdateGUI()
        {
            if (editorMode == EditorModes.Add)
                masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(1100);
            else
                masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(1104);

            cbLevel.Text = infrastructure.LanguageManager.GetString(1107);
            cbManufacturer.Text = infrastructure.LanguageManager.GetString(1108);
            cbLanguage.Text = infrastructure.LanguageManager.GetString(1109);

            // All three boxes get string 73, the same text UpdateGUIData shows for a part that is
            // not set.
            tbLevel.Text = tbLanguage.Text = tbManufacturer.Text = infrastructure.LanguageManager.GetString(73);
        }

        /// <summary>
        /// The handlers below use this without a null check, so ActualItem must be a
        /// SkinUsageCondition before any checkbox or button fires.
        /// </summary>
        public SkinUsageCondition ActualItemObject { get { return (SkinUsageCondition)actualItem; } }

        /// <summary>
        /// Uses the same two strings as the header in UpdateGUI, so the window text and header
        /// always match for a given mode.
        /// </summary>
        public string CurrentWindowText 
        { 
            get 
            {
                if (editorMode == EditorModes.Add)
                    return infrastructure.LanguageManager.GetString(1100);
                else 
                    return infrastructure.LanguageManager.GetString(1104);
            }
        }

        /// <summary>
        /// Each checkbox or picker handler calls this after it writes a part of the condition.
        /// </summary>
        public void DataChanged()
        {
            dataChanged = true;

            // The local flag is always set. The master form is told only outside a data load.
            if (!disableEvents)
                masterEditForm.DataChanged();
        }

        public void MasterFormClosing()
        {
            
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
            
        }

        public DesignerInfrastructure Infrastructure
        {
            get
            { return infrastructure; }
            set
            { infrastructure = value; }
        }

        public InterModuleMethodInvoker Invoker
        {
            get
            { return invoker; }
            set
            { invoker = value; }
        }

        /// <summary>
        /// The host calls this after assigning ActualItem to show the new item.
        /// </summary>
        public void IndexChanged()
        {
            if (actualItem == null)
                return;

            // Filling the controls fires the CheckedChanged handlers, so master form notification
            // is held off meanwhile.
            disableEvents = true;
            UpdateGUIData();
            disableEvents = false;
            // This is cleared after the load so that anything flagged while filling the controls
            // does not count as a user edit.
            dataChanged = false;
        }

        public void ActiveLanguageChanged()
        {

        }

        public void DefaultCurrencyChanged()
        {

        }

        #endregion

        /// <summary>
        /// Setting Checked here raises CheckedChanged only when the value differs. The handler then
        /// finds the box and the part in agreement, so it neither clears the part nor opens a
        /// picker. For example, Level null sets cbLevel false, and both handler branches test
        /// false. This is why the handlers can call this method again.
        /// </summary>
        private void UpdateGUIData()
        {
            if (actualItem == null)
                return;

            // A missing level shows the placeholder text and leaves the box unchecked.
            if (ActualItemObject.Level == null)
            { 
                cbLevel.Checked = false;
                tbLevel.Text = infrastructure.LanguageManager.GetString(73);
            }
            else
            {
                cbLevel.Checked = true;
                // Shows the level's selected-language name when there is one, otherwise its
                // TextID.
                tbLevel.Text = (ActualItemObject.Level.SelectedLevelLangAttrs != null) ? ActualItemObject.Level.SelectedLevelLangAttrs.Name : ActualItemObject.Level.ISObject.TextID;
            }

            if (ActualItemObject.Manufacturer == null)
            { 
                cbManufacturer.Checked = false;
                tbManufacturer.Text = infrastructure.LanguageManager.GetString(73);
            }
            else
            {
                cbManufacturer.Checked = true;
                // Manufacturer and language show their Name directly, with no fallback like the
                // level has.
                tbManufacturer.Text = ActualItemObject.Manufacturer.Name;
            }

            if (ActualItemObject.Language == null)
            { 
                cbLanguage.Checked = false;
                tbLanguage.Text = infrastructure.LanguageManager.GetString(73);
            }
            else
            {
                cbLanguage.Checked = true;
                tbLanguage.Text = ActualItemObject.Language.Name;
            }

            // A text box and its picker button are usable only while their checkbox is checked.
            tbLanguage.Enabled = btnSelectLanguage.Enabled = cbLanguage.Checked;
            // This runs last, so the enabled states follow the checkbox values just set above.
            tbManufacturer.Enabled = btnSelectManufacturer.Enabled = cbManufacturer.Checked;
            tbLevel.Enabled = btnSelectLevel.Enabled = cbLevel.Checked;
        }

        #region IMasterEditControl Members

        /// <summary>
        /// The setter only stores the item. The controls change only when IndexChanged or a handler
        /// runs UpdateGUIData.
        /// </summary>
        public BaseBusinessObject ActualItem
        {
            get { return actualItem; }
            set { actualItem = value; }
        }

        /// <summary>
        /// Returns true when the caller may go on, and false when the editor should stay open.
        /// </summary>
        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // With showMessage false, or with nothing flagged as changed, no prompt is shown.
            // Validation and the save below still run even when dataChanged is false.
            if (showMessage && dataChanged)
            {
                if (StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(69), this.infrastructure.LanguageManager.GetString(68),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.infrastructure.LanguageManager) == DialogResult.No)
                {
                    // Declining the save still returns true, but nothing is stored and dataChanged
                    // stays set.
                    return true;
                }
            }

            // A condition with none of the three parts checked is refused and nothing is saved.
            if(!cbLanguage.Checked && !cbLevel.Checked && !cbManufacturer.Checked)
            {
                // This warning uses the plain Show overload, without the LanguageManager argument
                // passed to the confirmation above.
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1123), infrastructure.LanguageManager.GetString(1122),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;

            }

            // Only EObjectOldVersion is caught. Any other exception reaches the caller with
            // dataChanged still set.
            try
            {
                // A new item is added to the profile and an existing one is edited. Either way the
                // whole active profile is then saved.
                if (actualItem.GetTotalSaveState() == EnumSaveState.New)
                    (this.infrastructure.BusinessCore.ActiveProfile as Profile).AddNewSkinUsageCondition(actualItem as SkinUsageCondition);
                else
                    (this.infrastructure.BusinessCore.ActiveProfile as Profile).EditSkinUsageCondition(actualItem as SkinUsageCondition);

                (this.infrastructure.BusinessCore.ActiveProfile as Profile).Save(checkVersion);
                // This is cleared only after Save succeeds, so a failed save keeps the item marked
                // as changed.
                this.dataChanged = false;
                return true;
            }
            catch (EObjectOldVersion)
            {
                // Strings 204 and 205 ask whether to overwrite despite the stale version.
                if (StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(204),
                    this.infrastructure.LanguageManager.GetString(205),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Yes repeats the whole save without the version check. Because dataChanged
                    // is still set, the confirmation prompt can show again.
                    return this.UpdateObject(showMessage, false);
                }
                else
                {
                    // No reloads the item from the master form and reports failure.
                    masterEditForm.RefreshActualItem();
                    return false;
                }
            }
        }

        /// <summary>
        /// The master form can read this to see whether UpdateObject would have anything to
        /// confirm.
        /// </summary>
        public bool IsDataChanged
        {
            get { return this.dataChanged; }
        }

        public UserControl ClientUserControl
        {
            get { return this; }
        }

        public EditorModes EditorMode
        {
            get { return this.editorMode; }
            set { this.editorMode = value; }
        }

        /// <summary>
        /// There is no getter, so the host reference can only be replaced, not read, from outside.
        /// </summary>
        public IMasterEditForm MasterEditForm
        {
            set { this.masterEditForm = value; }
        }

        /// <summary>
        /// The host calls this to get a fresh item when adding. It reads objCodebook three times
        /// and casts it each time.
        /// </summary>
        public BaseBusinessObject CreateNewItem()
        {
            // These casts need objCodebook to be a SkinUsageConditionCodebook. The new condition
            // takes that codebook's profile and skin.
            SkinUsageCondition condition = ((SkinUsageConditionCodebook)masterEditForm.objCodebook).LayoutModule.CreateSkinUsageCondition();
            condition.Profile = ((SkinUsageConditionCodebook)masterEditForm.objCodebook).Profile;
            condition.Skin = ((SkinUsageConditionCodebook)masterEditForm.objCodebook).Skin;

            return condition;
        }

        /// <summary>
        /// No control takes focus by default.
        /// </summary>
        public void FocusDefaultControl()
        {

        }

        /// <summary>
        /// The item is returned unchanged, so the host's change of item goes ahead as requested.
        /// </summary>
        public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Unchecking drops the level. Checking with no level opens the picker right away. If that
        /// picker is cancelled, it unchecks the box, and this handler runs again with nothing left
        /// to do.
        /// </summary>
        private void cbLevel_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button follows the checkbox here. The text box is enabled or disabled when
            // UpdateGUIData runs.
            btnSelectLevel.Enabled = cbLevel.Checked;

            // Unchecking clears the part in the item at once, so the old value is lost even if the
            // save is later declined.
            if(!cbLevel.Checked && ActualItemObject.Level != null)
            { 
                ActualItemObject.Level = null;
                DataChanged();
                // This resets the text to the placeholder and disables the text box and button.
                UpdateGUIData();
            }
            else if(cbLevel.Checked && ActualItemObject.Level == null)
                btnSelectLevel_Click(sender, e);
        }

        /// <summary>
        /// Works like the level handler: unchecking drops the manufacturer, and checking with none
        /// set opens the manufacturer picker.
        /// </summary>
        private void cbManufacturer_CheckedChanged(object sender, EventArgs e)
        {
            btnSelectManufacturer.Enabled = cbManufacturer.Checked;

            if(!cbManufacturer.Checked && ActualItemObject.Manufacturer != null)
            { 
                ActualItemObject.Manufacturer = null;
                DataChanged();
                UpdateGUIData();
            }
            else if(cbManufacturer.Checked && ActualItemObject.Manufacturer == null)
                btnSelectManufacturer_Click(sender, e);
        }

        /// <summary>
        /// Works like the level handler, for the language part.
        /// </summary>
        private void cbLanguage_CheckedChanged(object sender, EventArgs e)
        {
            btnSelectLanguage.Enabled = cbLanguage.Checked;

            if(!cbLanguage.Checked && ActualItemObject.Language != null)
            { 
                ActualItemObject.Language = null;
                DataChanged();
                UpdateGUIData();
            }
            else if (cbLanguage.Checked && ActualItemObject.Language == null)
                btnSelectLanguage_Click(sender, e);
        }

        /// <summary>
        /// This runs both from the button and from checking an empty box. If a level is already set
        /// and the picker returns null, the old level stays and the box stays checked.
        /// </summary>
        private void btnSelectLevel_Click(object sender, EventArgs e)
        {
            Level level = CategorySelectorHelper.ShowDialog();

            if (level != null)
            {
                ActualItemObject.Level = level;
                DataChanged();
            }
            else if (ActualItemObject.Level == null)
                cbLevel.Checked = false;

            // This runs after every outcome, so the text and enabled states always match the item
            // when the handler ends.
            UpdateGUIData();
        }

        private void btnSelectManufacturer_Click(object sender, EventArgs e)
        {
            // The empty parameter array passes no extra codebook parameters to the selection
            // dialog.
            List<BaseBusinessObject> result = CodebookHelper.ShowCodebookForSelection(false, new ManufacturersCodebook(), infrastructure, infrastructure.InterModuleMethodInvoker, new CodebookParameter[0]);

            // Anything other than exactly one selected row leaves the current manufacturer
            // unchanged.
            if (result.Count == 1)
            {
                // The cast expects ManufacturersCodebook to return Manufacturer objects.
                ActualItemObject.Manufacturer = (Manufacturer)result[0];
                DataChanged();
            }
            else if (ActualItemObject.Manufacturer == null)
                cbManufacturer.Checked = false;

            // This shows the chosen name, or the placeholder if the box was unchecked above.
            UpdateGUIData();
        }

        private void btnSelectLanguage_Click(object sender, EventArgs e)
        {
            // This follows the same selection pattern as the manufacturer picker, using
            // LanguagesCodebook.
            List<BaseBusinessObject> result = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), infrastructure, infrastructure.InterModuleMethodInvoker, new CodebookParameter[0]);

            // Anything other than exactly one selected row leaves the current language unchanged.
            if (result.Count == 1)
            {
                // The cast expects LanguagesCodebook to return Language objects.
                ActualItemObject.Language = (Language)result[0];
                DataChanged();
            }
            else if (ActualItemObject.Language == null)
                cbLanguage.Checked = false;

            UpdateGUIData();
        }

        /// <summary>
        /// The components container is released only on an explicit dispose, and the base class
        /// then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out three rows from top to bottom: level at y 15, manufacturer at 42, language at
        /// 69. Each row has a checkbox, a read-only text box and a picker button at x 360. Because
        /// the text boxes are read-only, values change only through the pickers. Tab order runs 15
        /// to 23 in that same sequence.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSelectLanguage = new System.Windows.Forms.Button();
            this.tbLanguage = new System.Windows.Forms.TextBox();
            this.cbLanguage = new System.Windows.Forms.CheckBox();
            this.btnSelectManufacturer = new System.Windows.Forms.Button();
            this.tbManufacturer = new System.Windows.Forms.TextBox();
            this.cbManufacturer = new System.Windows.Forms.CheckBox();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.tbLevel = new System.Windows.Forms.TextBox();
            this.cbLevel = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnSelectLanguage
            // 
            this.btnSelectLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectLanguage.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectLanguage.Location = new System.Drawing.Point(360, 69);
            this.btnSelectLanguage.Name = "btnSelectLanguage";
            this.btnSelectLanguage.Size = new System.Drawing.Size(18, 21);
            this.btnSelectLanguage.TabIndex = 23;
            this.btnSelectLanguage.Text = "…";
            this.btnSelectLanguage.UseVisualStyleBackColor = false;
            this.btnSelectLanguage.Click += new System.EventHandler(this.btnSelectLanguage_Click);
            // 
            // tbLanguage
            // 
            this.tbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLanguage.Location = new System.Drawing.Point(195, 69);
            this.tbLanguage.Name = "tbLanguage";
            this.tbLanguage.ReadOnly = true;
            this.tbLanguage.Size = new System.Drawing.Size(162, 21);
            this.tbLanguage.TabIndex = 22;
            // 
            // cbLanguage
            // 
            this.cbLanguage.AutoSize = true;
            this.cbLanguage.BackColor = System.Drawing.Color.Transparent;
            this.cbLanguage.Location = new System.Drawing.Point(18, 72);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(158, 17);
            this.cbLanguage.TabIndex = 21;
            this.cbLanguage.Text = "Pokud je aktivní tento jazyk";
            this.cbLanguage.UseVisualStyleBackColor = false;
            this.cbLanguage.CheckedChanged += new System.EventHandler(this.cbLanguage_CheckedChanged);
            // 
            // btnSelectManufacturer
            // 
            this.btnSelectManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectManufacturer.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectManufacturer.Location = new System.Drawing.Point(360, 42);
            this.btnSelectManufacturer.Name = "btnSelectManufacturer";
            this.btnSelectManufacturer.Size = new System.Drawing.Size(18, 21);
            this.btnSelectManufacturer.TabIndex = 20;
            this.btnSelectManufacturer.Text = "…";
            this.btnSelectManufacturer.UseVisualStyleBackColor = false;
            this.btnSelectManufacturer.Click += new System.EventHandler(this.btnSelectManufacturer_Click);
            // 
            // tbManufacturer
            // 
            this.tbManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbManufacturer.Location = new System.Drawing.Point(195, 42);
            this.tbManufacturer.Name = "tbManufacturer";
            this.tbManufacturer.ReadOnly = true;
            this.tbManufacturer.Size = new System.Drawing.Size(162, 21);
            this.tbManufacturer.TabIndex = 19;
            // 
            // cbManufacturer
            // 
            this.cbManufacturer.AutoSize = true;
            this.cbManufacturer.BackColor = System.Drawing.Color.Transparent;
            this.cbManufacturer.Location = new System.Drawing.Point(18, 45);
            this.cbManufacturer.Name = "cbManufacturer";
            this.cbManufacturer.Size = new System.Drawing.Size(166, 17);
            this.cbManufacturer.TabIndex = 18;
            this.cbManufacturer.Text = "Pokud je výrobek od výrobce";
            this.cbManufacturer.UseVisualStyleBackColor = false;
            this.cbManufacturer.CheckedChanged += new System.EventHandler(this.cbManufacturer_CheckedChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectLevel.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectLevel.Location = new System.Drawing.Point(360, 15);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(18, 21);
            this.btnSelectLevel.TabIndex = 17;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.UseVisualStyleBackColor = false;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // tbLevel
            // 
            this.tbLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLevel.Location = new System.Drawing.Point(195, 15);
            this.tbLevel.Name = "tbLevel";
            this.tbLevel.ReadOnly = true;
            this.tbLevel.Size = new System.Drawing.Size(162, 21);
            this.tbLevel.TabIndex = 16;
            // 
            // cbLevel
            // 
            this.cbLevel.AutoSize = true;
            this.cbLevel.BackColor = System.Drawing.Color.Transparent;
            this.cbLevel.Location = new System.Drawing.Point(18, 18);
            this.cbLevel.Name = "cbLevel";
            this.cbLevel.Size = new System.Drawing.Size(167, 17);
            this.cbLevel.TabIndex = 15;
            this.cbLevel.Text = "Pokud je aktivní toto oddělení";
            this.cbLevel.UseVisualStyleBackColor = false;
            this.cbLevel.CheckedChanged += new System.EventHandler(this.cbLevel_CheckedChanged);
            // 
            // SkinUsageConditionCodebookEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnSelectLanguage);
            this.Controls.Add(this.tbLanguage);
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.btnSelectManufacturer);
            this.Controls.Add(this.tbManufacturer);
            this.Controls.Add(this.cbManufacturer);
            this.Controls.Add(this.btnSelectLevel);
            this.Controls.Add(this.tbLevel);
            this.Controls.Add(this.cbLevel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "SkinUsageConditionCodebookEdit";
            this.Size = new System.Drawing.Size(398, 113);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
