/*
 * A user control that pairs a drop-down of SMTP profiles with add and edit buttons, and tracks
 * which profile each sender address is mapped to. Setting Infrastructure loads the profiles from
 * the "SMTPSETTINGS" global settings section into a list, into the combo, and into a
 * case-insensitive dictionary. That dictionary is keyed by profile name, by "ID:" plus the profile
 * ID, and by extra keys read from the "ASSIGNMENTS" subsection. Setting Sender then selects the
 * profile mapped to that address. AcceptAssignment and key presses change the mapping only in
 * memory, so SaveAssignments must be called to write it back, while profile edits and new profiles
 * are saved to the section at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZICore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls
{
    public class SMTPCombo : UserControl
    {
        /// <summary>
        /// Holds three kinds of keys side by side: a profile's own name, "ID:" plus its ID, and
        /// assigned sender keys. The comparer ignores case, so the lower-cased keys added in
        /// addNewProfile match mixed-case senders.
        /// </summary>
        private Dictionary<string, SMTPSetting> _smtpAssignments = new Dictionary<string, SMTPSetting>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Kept in the same order as cbSMTP.Items, because selectSMTP turns a setting into a combo
        /// index with IndexOf on this list.
        /// </summary>
        private List<SMTPSetting> _smtpList = new List<SMTPSetting>();
        private string _sender;
        /// <summary>
        /// Stays null when the business core has no "SMTPSETTINGS" section, and SaveAssignments and
        /// loadSmtpAssignments then do nothing.
        /// </summary>
        private GlobalSettSection _section;

        /// <summary>
        /// A counter that suppresses SelectionChanged while it is above zero, and unlockEvents
        /// never lets it go below zero.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// Set by every in-memory mapping change and cleared only by SaveAssignments.
        /// </summary>
        private bool _assignmentChanged = false;

        private PKHoverButton btnAddSMTP;
        private PKComboBox cbSMTP;
        private PKHoverButton btnEdit;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public SMTPCombo():base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occures when user selects row in combo
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Currently selected SMTP setting in combo
        /// </summary>
        public SMTPSetting SelectedSMTPSetting
        {
            get
            {
                if (cbSMTP.SelectedItem is SMTPSetting)
                    return (SMTPSetting)cbSMTP.SelectedItem;
                // Also reached when nothing is selected, because a null SelectedItem fails the
                // type test.
                return null;
            }
        }


        private string splitAddressName(string emailAddress, out string displayName)
        {
            displayName = null;
            if (emailAddress == null)
                return null;
            emailAddress = emailAddress.Trim();
            if (emailAddress.Contains("<"))
            {
                int p = emailAddress.IndexOf('<');
                if (p >= 0)
                {
                    int p2 = emailAddress.IndexOf('>', p + 1);
                    displayName = emailAddress.Substring(0, p).Trim();
                    // With no closing '>', p2 is -1, so l is negative and everything after '<' is
                    // used; "Shop <a@b" gives "a@b".
                    int l = p2 - p - 1;
                    string res = string.Empty;
                    if (l > 0)
                        res = emailAddress.Substring(p + 1, l).Trim();
                    else
                        res = emailAddress.Substring(p + 1).Trim();
                    return res;
                }
                else
                    return emailAddress;
            }
            else
                return emailAddress;
        }

        /// <summary>
        /// Provides access to designer infrastructure
        /// </summary>
        private DesignerInfrastructure _Infrastructure;
        /// <summary>
        /// Sets or gets designer infrastructure
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set
            {
                _Infrastructure = value;
                // Assigning null keeps the lists that were already loaded.
                if (value != null)
                    loadSmtpList();
            }
        }

        /// <summary>
        /// Gets or sets sender to assign SMTP server
        /// </summary>
        public string Sender
        {
            get { return _sender;}
            set
            {
                this.Height = cbSMTP.Height;
                string displayName;
                // Only the address part is kept, and the display name is discarded.
                _sender = splitAddressName(value, out displayName);
                btnAddSMTP.Visible = true;
                btnAddSMTP.Enabled = !String.IsNullOrEmpty(_sender);
                if (btnAddSMTP.Enabled)
                {
                    // The add button is hidden when the sender already has a profile named after
                    // itself, because the profile-name key then resolves to that same name.
                    if (_smtpAssignments.ContainsKey(_sender))
                    {
                        SMTPSetting ss = _smtpAssignments[_sender];
                        if (String.Compare(ss.ProfileName, _sender, true) == 0)
                        {
                            btnAddSMTP.Visible = false;
                        }
                    }
                }
                selectSMTP();
                // Without a sender, the combo cannot be used to pick an assignment.
                cbSMTP.Enabled = !String.IsNullOrEmpty(_sender);
            }
        }

        /// <summary>
        /// Saves assigned SMTP servers (must be invoked manualy)
        /// </summary>
        public void SaveAssignments()
        {
            if (_section == null)
                return;
            GlobalSettSubSection ss = _section.FindSubSection("ASSIGNMENTS");
            if (ss==null)
            {
                ss = _section.AddNewSubSection();
                ss.SubSectionCode = "ASSIGNMENTS";
                ss.PrefillValues();
            }
            ss.Values.ClearItems();
            // Writes only sender-to-profile mappings, as sender key to profile ID. Profile-name
            // keys, which map to themselves, and "ID:" keys are skipped because loadSmtpList
            // rebuilds them from the profiles.
            foreach (string key in _smtpAssignments.Keys)
            {
                SMTPSetting setting = _smtpAssignments[key];
                if (String.Compare(key, setting.ProfileName, true)!=0)
                {
                    if (!key.StartsWith("ID:"))
                        ss.SettGlobalValue(key, setting.ID, true);
                }
            }
            _section.Save();
            _assignmentChanged = false;
        }

        public List<SMTPSetting> SMTPSettings
        {
            get { return _smtpList; }
        }

        /// <summary>
        /// Opens SMTP profile editor to add new profile
        /// </summary>
        public void Add()
        {
            addNewProfile();
        }

        private void lockEvents()
        {
            _eventsLock++;
        }
        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }
        private bool isEventsLocked()
        {
            return _eventsLock > 0;
        }

        /// <summary>
        /// Only subsections whose code starts with "PROFILE." become profiles. Profile names must
        /// be unique ignoring case, since Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void loadSmtpList()
        {
            _smtpList.Clear();
            _smtpAssignments.Clear();
            cbSMTP.Items.Clear();
            _section = _Infrastructure.BusinessCore.GetGlobalSettSection("SMTPSETTINGS");
            if (_section!=null)
            {
                for (int i = 0; i < _section.GlobalSettSubSectionCollection.Count; i++)
                {
                    GlobalSettSubSection subSection = _section.GlobalSettSubSectionCollection[i];
                    if (subSection.SubSectionCode.StartsWith("PROFILE."))
                    {
                        //SMTP settings for profile
                        SMTPSetting setting = new SMTPSetting();
                        setting.Load(subSection);
                        _smtpList.Add(setting);
                        cbSMTP.Items.Add(setting);
                        _smtpAssignments.Add(setting.ProfileName, setting);
                        _smtpAssignments.Add("ID:" + setting.ID, setting);
                    }
                }
                // Must run after the profiles are loaded, because assignments resolve their stored
                // IDs through the "ID:" keys.
                loadSmtpAssignments();
            }
        }

        private void loadSmtpAssignments()
        {
            if (_section == null)
                return;

            GlobalSettSubSection assignments = _section.FindSubSection("ASSIGNMENTS");
            if (assignments!=null)
            {
                
                for (int i=0; i < assignments.Values.Count; i++)
                {
                    GlobalSettValue value = assignments.Values[i];
                    string key = value.KeyName;
                    string smtpID = value.Value;

                    // Entries whose profile ID no longer exists are dropped. An existing key is
                    // never overwritten, so a sender that matches a profile name keeps that
                    // profile.
                    if (_smtpAssignments.ContainsKey("ID:" + smtpID) && !_smtpAssignments.ContainsKey(key))
                    {
                        SMTPSetting setting = _smtpAssignments["ID:" + smtpID];
                        _smtpAssignments.Add(key, setting);
                    }
                }
            }
        }

        /// <summary>
        /// Called internaly to select proper SMTP Server
        /// </summary>
        private void selectSMTP()
        {
            // Locking keeps this programmatic selection from raising SelectionChanged. The edit
            // button's visibility is still updated, because the handler sets it before checking
            // the lock.
            lockEvents();
            try
            {
                if (!String.IsNullOrEmpty(_sender) && _smtpAssignments.ContainsKey(_sender))
                {
                    SMTPSetting setting = _smtpAssignments[_sender];
                    // If the setting is not in the list, IndexOf gives -1 and the selection is
                    // cleared.
                    int p = _smtpList.IndexOf(setting);
                    cbSMTP.SelectedIndex = p;
                }
                else
                    cbSMTP.SelectedIndex = -1;
            }
            finally
            {
                unlockEvents();
            }
        }

        private void cbSMTP_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is SMTPSetting)
            {
                SMTPSetting s = e.ListItem as SMTPSetting;
                // Items are SMTPSetting objects, and this makes the combo show their profile name.
                e.Value = s.ProfileName;
            }
        }

        private void cbSMTP_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            editSelectedProfile();
        }

        private void btnAddSMTP_Click(object sender, EventArgs e)
        {
            addNewProfile();
        }

        private void editSelectedProfile()
        {
            SMTPSetting setting = cbSMTP.SelectedItem as SMTPSetting;
            if (setting != null)
            {
                FormEditSMTPSetting frm = new FormEditSMTPSetting();
                frm.Infrastructure = _Infrastructure;
                frm.Mode = EditorModes.Edit;
                frm.Setting = setting;
                if (frm.ShowDialog()== DialogResult.OK)
                {
                    // The edited setting is written back into the subsection named "PROFILE." plus
                    // its ID, and the whole section is saved at once.
                    GlobalSettSubSection ss = _section.FindSubSection("PROFILE." + setting.ID);
                    frm.Setting.Save(ss);
                    _section.Save();
                }
            }
        }

        private void addNewProfile()
        {
            SMTPSetting preSetting;
            // Returns without opening the editor when the sender already has its own profile. This
            // relies on Sender having been set first.
            if (_smtpAssignments.ContainsKey(_sender))
            {
                preSetting = _smtpAssignments[_sender];
                if (String.Compare(preSetting.ProfileName,_sender,true)==0)
                    return;
            }


            if (_section == null)
            {
                throw new EConfigMissing("GlobalSettSection SMTPSETTINGS not found");
            }
            SMTPSetting setting = new SMTPSetting();
            // The new profile starts with the sender address as its name, and the user may rename
            // it in the editor.
            setting.ProfileName = _sender;
            FormEditSMTPSetting frm = new FormEditSMTPSetting();
            frm.Infrastructure = _Infrastructure;
            frm.AllSMTPSettings = _smtpList;
            frm.Mode = EditorModes.Insert;
            frm.Setting = setting;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string key = setting.ProfileName.ToLower();
                // Rejects any name that is already a key, whether a profile name or an assigned
                // sender, and shows a message instead of saving anything.
                if (_smtpAssignments.ContainsKey(key))
                {
                    string caption = getText("captionProfileAlreadyExists");
                    string message = String.Format(getText("msgProfileAlreadyExists"), key);
                    StandardHTMLDialog.Show(caption, message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Unlike assignments, the new profile is saved to the section immediately.
                    GlobalSettSubSection ss = _section.AddNewSubSection();
                    ss.SubSectionCode = "PROFILE." + setting.ID;
                    setting.Save(ss);
                    _section.Save();
                    _smtpList.Add(setting);

                    _smtpAssignments.Add(setting.ProfileName.ToLower(), setting);
                    _smtpAssignments.Add("ID:" + setting.ID, setting);

                    if (String.Compare(_sender, setting.ProfileName, true)!=0)
                    {
                        _smtpAssignments[_sender.ToLower()] = setting;
                        _assignmentChanged = true;
                    }

                    // Items.Add returns the new index. This selection is not locked, so
                    // SelectionChanged fires.
                    int p = cbSMTP.Items.Add(setting);
                    cbSMTP.SelectedIndex = p;
                }
            }
        }

        private void cbSMTP_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Visible = cbSMTP.SelectedIndex == -1 ? false : true;


            if (isEventsLocked())
                return;

            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Called when form requires acceptation of assigned SMTP data
        /// </summary>
        public void AcceptAssignment()
        {
            // Copies the combo selection into the mapping for the current sender. Nothing happens
            // when nothing is selected or the selected profile is named after the sender, since
            // its profile-name key already covers that sender.
            if (SelectedSMTPSetting!=null)
            {
                if (String.Compare(SelectedSMTPSetting.ProfileName, _sender, true)!=0)
                {
                    if (_smtpAssignments.ContainsKey(_sender))
                    {
                        // This comparison is case-sensitive, so a different casing of the same
                        // name also sets the flag.
                        if (_smtpAssignments[_sender].ProfileName != SelectedSMTPSetting.ProfileName)
                            _assignmentChanged = true;

                        _smtpAssignments[_sender] = SelectedSMTPSetting;
                    }
                    else
                    {
                        _assignmentChanged = true;
                        _smtpAssignments.Add(_sender, SelectedSMTPSetting);
                    }
                }
            }
        }

        private void cbSMTP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace or '.' clears the sender's mapping unless the selected profile is the
            // sender's own. With DropDownList style, typing cannot edit the text.
            if (((e.KeyChar == (char)Keys.Back) || (e.KeyChar == '.')) && (SelectedSMTPSetting != null))
            {
                if (String.Compare(_sender, SelectedSMTPSetting.ProfileName, true) != 0)
                    RemoveAssignment();
            }
        }

        /// <summary>
        /// Removes assignment
        /// </summary>
        private void RemoveAssignment()
        {

            if (_smtpAssignments.ContainsKey(_sender))
            {
                SMTPSetting preSetting = _smtpAssignments[_sender];
                // A sender's own profile-name key is never removed here, only a mapping to a
                // differently named profile.
                if (String.Compare(preSetting.ProfileName, _sender, true) != 0)
                {
                    _smtpAssignments.Remove(_sender);
                    // This change is not locked, so listeners receive SelectionChanged.
                    cbSMTP.SelectedIndex = -1;
                    _assignmentChanged = true;
                }
            }


        }

        public bool AssignmentChanged
        {
            get { return _assignmentChanged; }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            editSelectedProfile();
        }

        /// <summary>
        /// Looks up a localized string under the "LayoutModuleProfileModuleControl.smtpcombo."
        /// prefix, and falls back to the bare key when no language manager is available.
        /// </summary>
        private string getText(string key)
        {
            if ((Infrastructure != null) && (Infrastructure.LanguageManager != null))
                return Infrastructure.LanguageManager.GetString("LayoutModuleProfileModuleControl.smtpcombo." + key);
            return key;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTPCombo));
            this.cbSMTP = new PKComboBox();
            this.btnAddSMTP = new PKHoverButton();
            this.btnEdit = new PKHoverButton();
            this.SuspendLayout();
            // 
            // cbSMTP
            // 
            this.cbSMTP.Dock = DockStyle.Fill;
            this.cbSMTP.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSMTP.FormattingEnabled = true;
            this.cbSMTP.Location = new Point(0, 0);
            this.cbSMTP.Margin = new Padding(0);
            this.cbSMTP.Name = "cbSMTP";
            this.cbSMTP.Size = new Size(295, 21);
            this.cbSMTP.TabIndex = 12;
            this.cbSMTP.SelectedIndexChanged += new EventHandler(this.cbSMTP_SelectedIndexChanged);
            this.cbSMTP.Format += new ListControlConvertEventHandler(this.cbSMTP_Format);
            this.cbSMTP.KeyPress += new KeyPressEventHandler(this.cbSMTP_KeyPress);
            this.cbSMTP.MouseDoubleClick += new MouseEventHandler(this.cbSMTP_MouseDoubleClick);
            // 
            // btnAddSMTP
            // 
            this.btnAddSMTP.BackgroundImage = ((Image)(resources.GetObject("btnAddSMTP.BackgroundImage")));
            this.btnAddSMTP.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnAddSMTP.Dock = DockStyle.Right;
            this.btnAddSMTP.Location = new Point(320, 0);
            this.btnAddSMTP.Margin = new Padding(0);
            this.btnAddSMTP.Name = "btnAddSMTP";
            this.btnAddSMTP.Size = new Size(25, 22);
            this.btnAddSMTP.TabIndex = 13;
            this.btnAddSMTP.UseVisualStyleBackColor = true;
            this.btnAddSMTP.Click += new EventHandler(this.btnAddSMTP_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.BackgroundImageLayout = ImageLayout.None;
            this.btnEdit.Dock = DockStyle.Right;
            this.btnEdit.Location = new Point(295, 0);
            this.btnEdit.Margin = new Padding(0);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(25, 22);
            this.btnEdit.TabIndex = 14;
            this.btnEdit.Text = "...";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Visible = false;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // SMTPCombo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbSMTP);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAddSMTP);
            this.Name = "SMTPCombo";
            this.Size = new Size(345, 22);
            this.ResumeLayout(false);
        }
    }
}
