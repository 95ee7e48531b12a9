/*
 * A WinForms user control for editing the user texts of text groups, shown as a two-level tree of
 * groups and texts, for one profile and the active language. Setting TextGroupID loads the tree
 * through LoadTextGroups, then the profiles, then the icons through UpdateTexts. Selecting a text
 * node runs ShowTextInfo, which fills the editor and takes a snapshot of the images the text
 * refers to. Edits enable the update button, and updateText validates the text, parses images into
 * the stored HTML, saves at once or leaves the change pending, and recomputes icons. The flags
 * disableEvents and _updating mute the change handlers while code writes to the editor.
 * BusinessCore.ActiveProfile is shared state: UpdateTexts writes it and the search reads it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Logging;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using static Quaretix.InShop.BusinessLayer.URLReference;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.UrlReferences;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Edits the user texts of one or more text groups: a tree of groups and texts on the left, and
	/// the default and custom wording of the selected text on the right. Changes go through
	/// updateText and are saved at once or deferred, per SaveImmediatelly.
	/// </summary>
	public class TextGroupControl : UserControl
	{
		/// <summary>
		/// Raised with the edited control as sender on user edits, and with this control after an
		/// update.
		/// </summary>
		public delegate void DataChangedEventHandler(object sender);
		/// <summary>
		/// Raised after each single text save.
		/// </summary>
		public delegate void SaveTextEventHandler(object sender);

		/// <summary>
		/// Created by CreateComponentsEx only outside design mode and only when
		/// InstanceInfo.Infrastructure exists. LoadProfiles, LoadTextGroups, AddNewText and both
		/// TextIdentifierExists overloads use it without a null check, so infrastructure must be
		/// present before TextGroupID is set.
		/// </summary>
		private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
		/// <summary>
		/// Result of the last GetProfiles call in LoadProfiles; the items of cbProfiles are copied
		/// from it.
		/// </summary>
		private Quaretix.InShop.LayoutModule.ProfileCollection profiles;
        /// <summary>
        /// Gathers the GUIDs that ParseAndSaveImages reports through its ref parameter.
        /// ShowTextInfo resets it to null for each newly shown text, and removeInsertedFiles
        /// deletes the listed files and empties it.
        /// </summary>
        private List<Guid> _insertedFiles;

        /// <summary>
        /// Obsah popisku před editací.
        /// </summary>
        private List<KeyValuePair<int, string>> _prevDescriptionImages;
        /// <summary>
        /// Second list passed by reference to RemoveUnusedDescriptionImages together with
        /// _prevDescriptionImages. It is reset to null each time a new snapshot is taken.
        /// </summary>
        private List<KeyValuePair<int, string>> _prevEnhDescriptionImages;
        /// <summary>
        /// Právě zobrazená skupina textů
        /// </summary>
        private TextGroup _group;
        /// <summary>
        /// Raised by tbText_TextChanged and cbUseText_CheckedChanged with the edited control as
        /// sender, and at the end of a successful updateText with this control.
        /// </summary>
        public event DataChangedEventHandler DataChangedEvent;
        /// <summary>
        /// Raised only by updateText after text.Save. Adding and deleting texts save without
        /// raising it.
        /// </summary>
        public event SaveTextEventHandler SaveTextEvent;
  	    /// <summary>
  	    /// Set to true at the start of ShowTextInfo and back to false once it has filled the editor
  	    /// for a selected node.
  	    /// </summary>
  	    private bool disableEvents = false;
		/// <summary>
		/// When true, tvTexts_BeforeSelect applies the current text before the selection moves.
		/// </summary>
		private bool _autoUpdate = false;
		/// <summary>
		/// Starts as true, so by default each applied change goes to the database at once.
		/// </summary>
		private bool _saveImmediatelly = true;
		/// <summary>
		/// Held for the duration of updateText. It blocks re-entry and mutes tbText_TextChanged.
		/// </summary>
		private bool _updating = false;
        /// <summary>
        /// Once set to true, it makes updateText return false at its first check and keeps the
        /// update button disabled in the change handlers.
        /// </summary>
        private bool _readOnly = false;
        /// <summary>
        /// Profile whose wording is shown. It starts as null, is set by LoadProfiles and by the
        /// profile combo, and UpdateTexts copies it into BusinessCore.ActiveProfile.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Profile SelectedProfile = null;

		/// <summary>Identifikátor textové skupiny pro tuto kartu. Lze nastavit více textových skupin oddělených čárkou</summary>
		string _TextGroupID;

		/// <summary>
		/// With this constructor TextGroupID stays null. The view index set in UpdateGUI triggers
		/// LoadTexts(null), which finds no ID and no group and leaves the tree empty.
		/// </summary>
		public TextGroupControl()
		{
			// Runs before the design-mode check, so the designer still gets every child control.
			InitializeComponent();
            if (DesignMode)
                return;
            // Builds layoutModule before UpdateGUI, whose view change reloads the tree.
            CreateComponentsEx();
            UpdateGUI();

            if (!this.DesignMode)
            {
                // Every SyncStructure flag is assigned before LoadStrips, which receives them
                // together in one structure.
                DataExchangeStrip des = new DataExchangeStrip();
                // Index 3 places the strip after the search label, box and button, before the
                // first separator.
                toolStrip2.Items.Insert(3, des);
                des.Infrastructure = InstanceInfo.Infrastructure;
                DataExchangeStrip.SyncStructure ss = new DataExchangeStrip.SyncStructure();
                ss.DownloadAll = true;
                ss.SyncType = "WEBCONFIG";
                ss.UploadAll = true;
                ss.UploadChanges = true;
                ss.DownloadChanges = false;
                ss.SyncEnabled = false;
                des.LoadStrips(ss);
            }
		}
		/// <summary>
		/// A null group means the tree is loaded from the database by TextGroupID.
		/// </summary>
		public TextGroupControl(string groupid) : this(groupid, null)
		{
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one does not return early in design mode.
		/// CreateComponentsEx and the TextGroupID setter each test DesignMode themselves.
		/// </summary>
		public TextGroupControl(string groupid, TextGroup myGroup)
		{
			InitializeComponent();
            CreateComponentsEx();
            // _group must be assigned before TextGroupID, because that setter loads the tree from
            // it. layoutModule from CreateComponentsEx must exist by then too, since LoadProfiles
            // and the database path use it.
            _group = myGroup;
			TextGroupID = groupid;
				// UpdateGUI runs after the first load, so that load sees tsSelView with no items
				// and index -1, and sets no priority.
				UpdateGUI();
            if (!this.DesignMode)
            {
                // Same data exchange strip and settings as the parameterless constructor, inserted
                // at the same index 3 of toolStrip2.
                DataExchangeStrip des = new DataExchangeStrip();
                toolStrip2.Items.Insert(3, des);
                des.Infrastructure = InstanceInfo.Infrastructure;
                DataExchangeStrip.SyncStructure ss = new DataExchangeStrip.SyncStructure();
                ss.DownloadAll = true;
                ss.SyncType = "WEBCONFIG";
                ss.UploadAll = true;
                ss.UploadChanges = true;
                ss.DownloadChanges = false;
                ss.SyncEnabled = false;
                des.LoadStrips(ss);
            }
        }

        /// <summary>
        /// Leaves layoutModule null in design mode or when InstanceInfo.Infrastructure is null.
        /// </summary>
        private void CreateComponentsEx()
        {
            if (!this.DesignMode)
            {
                if (InstanceInfo.Infrastructure != null)
                {
                    layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
                }
            }
        }

        /// <summary>
        /// True hides the update button, and tbText grows into the freed space. The flag also
        /// drives the save on node change in tvTexts_BeforeSelect.
        /// </summary>
        public bool AutoUpdate 
		{
			get 
			{
				return _autoUpdate;
			}
			set 
			{
				_autoUpdate = value;
				btnUpdateText.Visible = !value;
				if (value)
				{
					// With a client height of 330, tbText at 222 and a button 21 high, the box is
					// 100 high with auto update and 71 without. Anchoring handles later resizes.
					tbText.Height = gbText.ClientSize.Height - tbText.Top - 8;
				}
				else
				{
					tbText.Height = gbText.ClientSize.Height - tbText.Top - btnUpdateText.Height - 16;
				}
			}
		}

        /// <summary>
        /// When false, updateText writes the edit only into the objects, and the tree icon shows
        /// the unsaved state. The change reaches the database when updateText runs with forceSave,
        /// as from the update button, Ctrl+S or SaveSettings.
        /// </summary>
        public bool SaveImmediatelly
        {
            get
            {
                return _saveImmediatelly;
            }
            set
            {
                _saveImmediatelly = value;
                // Undo is offered only when saving is deferred, since OriginalText is captured
                // before the first unsaved change.
                textEditToolBar1.UndoVisible = !_saveImmediatelly;
            }
        }

		public void LoadSettings(){
		}

 		/// <summary>
 		/// Acts only on the text selected in the tree, through updateCurrentText with forceSave
 		/// set.
 		/// </summary>
 		public void SaveSettings()
		{
			// Forces a save of the selected text without messages, so a failed check is silent.
			updateCurrentText(false, true);
		}
        /// <summary>
        /// Set once after construction, since a later false does not restore the controls.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                // Setting false only clears the flag; nothing hidden or disabled below is
                // restored.
                if (_readOnly)
                {
                    btnDeleteText.Visible = false;
                    btnAddText.Visible = false;
                    // The field is set directly, bypassing the AutoUpdate setter, so the update
                    // button's visibility and the text box height stay as they were. BeforeSelect
                    // then no longer tries to save, so a ReadOnly false from updateText never
                    // blocks navigation.
                    _autoUpdate = false;
                    cbUseText.Enabled = false;
                    tbText.Enabled = false;
                    btnUpdateText.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Holds one group ID or a comma-separated list of them. The setter reloads everything: the
        /// tree, then the profiles, whose combo selection may already run UpdateTexts, then one
        /// more UpdateTexts for the chosen profile, then ExpandAll.
        /// </summary>
        public string TextGroupID
		{
			get
			{return _TextGroupID;}
			set
			{
				// The field is stored before loading, because LoadTextGroups reads TextGroupID to
				// build its filter.
				_TextGroupID = value;
                if (!this.DesignMode)
                {
                    LoadTexts(_group);
                    LoadProfiles();
                    UpdateTexts();
                    tvTexts.ExpandAll();
                }
			}
		}

        /// <summary>
        /// Appends the four view items rather than replacing them, so it is meant to run once per
        /// control, from a constructor.
        /// </summary>
        private void UpdateGUI()
        {
            // Without infrastructure or a language manager nothing is set up, tsSelView included.
            if (InstanceInfo.Infrastructure == null || InstanceInfo.Infrastructure.LanguageManager == null) return;
            textEditToolBar1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            textEditToolBar1.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;
            tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1127);
            tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1128);
            tpSlimText.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1129);
            gbText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1125);
            btnUpdateText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1126);
            tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1130);
            tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1131);
            lblDefText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1132);
            cbUseText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1133);
            // The same localized string serves as caption and tooltip.
            btnAddText.Text = btnAddText.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(1197);
            btnDeleteText.Text = btnDeleteText.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(1198);
            tsSearchLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2251);
            leTextID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1509);
            leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2236));
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2237));
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2238));
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2239));
            // Setting the index raises tsSelView's SelectedIndexChanged, which reloads the tree
            // through LoadTexts(null). When the group constructor gets here, TextGroupID is
            // already set, so the tree is rebuilt from the database filter rather than from the
            // passed group.
            tsSelView.SelectedIndex = 3;
            tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2590);
            // Runs after the four items are added and the index is set.
            AVLabeledEdit.SetWidthOfComboBox(tsSelView);

            // A missing key counts as "0", and so does any value other than "1".
            string addTexts = "0";
            if (InstanceInfo.Infrastructure.ConfigManager.ValueExists("Restrictions", "AddTexts"))
                addTexts = InstanceInfo.Infrastructure.ConfigManager.ReadValue("Restrictions", "AddTexts");
            // Adding and removing texts are shown only when Restrictions/AddTexts is exactly "1";
            // a missing key counts as "0".
            tsAddText.Visible = tsRemoveText.Visible = (addTexts == "1") ? true : false;
            avGradientPanel2.DoubleBufferedEnabled = false;
            ThemeColorManager.ThemeForm(this);
        }

		/// <summary>
		/// Re-reads the chosen profile and recomputes every text icon and the editor content for
		/// it.
		/// </summary>
		private void cbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // With no selected item, the cast gives null, and UpdateTexts then puts null into
            // ActiveProfile.
            SelectedProfile = cbProfiles.SelectedItem as Quaretix.InShop.LayoutModule.Profile;
            UpdateTexts();
		}

		/// <summary>
		/// Shared by both HTML boxes. It is muted while a text is being shown (disableEvents) or
		/// saved (_updating).
		/// </summary>
		private void tbText_TextChanged(object sender, System.EventArgs e)
		{
			// Exceptions from the listeners of DataChangedEvent are logged here instead of leaving
			// the event handler.
			try
			{
        if (!disableEvents && !_updating)
        {
          // In read-only mode the button stays disabled, but DataChangedEvent is still raised.
          btnUpdateText.Enabled = !ReadOnly;
          if (DataChangedEvent != null)
            DataChangedEvent(sender);
        }
      }
			catch(Exception x)
			{
				ProtocolSender.Instance.LogException(x, InstanceInfo.Infrastructure);
			}
		}
        /// <summary>
        /// Shared by tbText and tbOriginalText. When trimming changes the text, TextChanged fires
        /// and can enable the update button.
        /// </summary>
        private void tbText_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
        }
		/// <summary>
		/// Called from the TextGroupID setter after the tree is built, so the UpdateTexts that the
		/// combo selection triggers finds nodes to update.
		/// </summary>
		void LoadProfiles()
		{
			profiles = layoutModule.GetProfiles();
            // With a single profile, it is chosen silently and the picker is hidden. With none,
            // the picker stays visible and empty, and SelectedProfile keeps its value.
            if (profiles.Count == 1)
            {
                SelectedProfile = profiles[0] as Quaretix.InShop.LayoutModule.Profile;
                tpSlimProfile.Visible = false;
                panel2.Visible = false;
            }
            else
            {
                // With zero or several profiles, the profile header and panel are shown and the
                // combo is refilled.
                tpSlimProfile.Visible = true;
                panel2.Visible = true;
                cbProfiles.BeginUpdate();
                try
                {
                    cbProfiles.Items.Clear();
                    // Each profile is added as an object. cbProfiles_Format turns it into its
                    // TextID for display.
                    for (int i = 0; i <= profiles.Count - 1; i++) cbProfiles.Items.Add(profiles[i]);
                    if (profiles.Count > 0)
                    {
                        // Setting the index raises SelectedIndexChanged, which takes the
                        // selected profile and runs UpdateTexts.
                        cbProfiles.SelectedIndex = 0;
                        // The SelectedIndexChanged handler has already set this. The assignment
                        // repeats it in case that event did not fire.
                        SelectedProfile = cbProfiles.SelectedItem as Quaretix.InShop.LayoutModule.Profile;
                    }
                }
                finally
                {
                    cbProfiles.EndUpdate();
                }
            }
        }

		/// <summary>
		/// Public, so a host can refresh the icons and the editor, for example after a save done
		/// elsewhere. An empty tree returns at once and leaves ActiveProfile as it was.
		/// </summary>
		public void UpdateTexts()
		{
            if (tvTexts.Nodes.Count == 0)
                return;
            tvTexts.BeginUpdate();
            try
            {
                // The tree has two levels: each root node carries a TextGroup and its children
                // carry UserText items.
                for (TreeNode nd = tvTexts.Nodes[0]; nd != null; nd = nd.NextNode)
                {
                    TextGroup group = nd.Tag as TextGroup;
                    // ActiveProfile is shared BusinessCore state. It is set before the group's
                    // SelectedUserTexts are read, and getImageIndex reads them too. It stays set
                    // afterwards, and FindInTreeNode reads it.
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = SelectedProfile;
                    UserTextForGroupCollection items = group.SelectedUserTexts;

                    for (int i = 0; i <= nd.Nodes.Count - 1; i++)
                    {
                        // Each child node's Tag is cast to UserText without a check, relying on
                        // the two-level shape LoadTextGroups builds.
                        UserText txt = (UserText)nd.Nodes[i].Tag;
                            int img = getImageIndex(group, txt);
                            nd.Nodes[i].ImageIndex = img;
                            nd.Nodes[i].SelectedImageIndex = img;
                    }
                }
            }
            finally
            {
                tvTexts.EndUpdate();
            }

            // Shows the selected text again, so the editor reflects the newly chosen profile.
            if (tvTexts.SelectedNode != null)
                ShowTextInfo();
		}

        /// <summary>
        /// Worked cases: a text in SelectedUserTexts with save state Added gives 4. With another
        /// state and UseUserText true it gives 2. With UseUserText false or no language text it
        /// gives 1. A text not in SelectedUserTexts gives 0.
        /// </summary>
        private int getImageIndex(TextGroup group, UserText userText)
        {
            // Indices point into ilImages. Index 3 is the folder image LoadTextGroups gives group
            // nodes, so it is never returned here.
            const int IMAGEINDEX_DEFAULT = 0;
            const int IMAGEINDEX_CHANGED = 1;
            const int IMAGEINDEX_USER = 2;
            const int IMAGEINDEX_NEW = 4;
            // A text absent from the group's SelectedUserTexts shows index 0 whatever its save
            // state.
            bool useGroup = group.SelectedUserTexts.FindByPrimaryKey(userText.IDUserText) != null;
            if (useGroup)
            {
                // A text with no language text counts as not using its custom wording.
                bool userTextSelected = userText.UserLanguageText != null && userText.UserLanguageText.UseUserText;
                // The new state is tested first, so a new text shows index 4 even when its custom
                // wording is switched on.
                if (userText.GetTotalSaveState() == EnumSaveState.Added)
                    return IMAGEINDEX_NEW;        
                    else
                    if (!userTextSelected)
                {
                    return IMAGEINDEX_CHANGED;
                }
                else
                {
                    return IMAGEINDEX_USER;
                }

            }
            else
            {
                return IMAGEINDEX_DEFAULT;
            }
        }
		
		/// <summary>
		/// Always clears the tree first. Passing null makes LoadTextGroups query by TextGroupID.
		/// </summary>
		public void LoadTexts(TextGroup myGroup)
		{
			LoadTextGroups(myGroup, true);
		}
	
		/// <summary>
		/// With erase false, the new groups would be appended to the existing nodes. The callers
		/// shown here always pass true.
		/// </summary>
		private void LoadTextGroups(TextGroup myGroup, bool erase)
		{
            // BeginUpdate is paired with EndUpdate in the finally block, so an early return or an
            // exception still redraws the tree.
            tvTexts.BeginUpdate();
            try
            {
                Cursor = Cursors.WaitCursor;
                if (erase) 
                    tvTexts.Nodes.Clear();
                // The tree is already cleared here, so with no ID and no group it stays empty. The
                // finally block still restores the cursor.
                if (string.IsNullOrEmpty(TextGroupID) && myGroup == null) 
                    return;
                TextGroupCollection groups;
                // A passed group is used only when TextGroupID names at most one group. A comma
                // list always loads from the database, filtered on UniqueID.
                if (myGroup != null && (TextGroupID == null || !TextGroupID.Contains(",")))
                {
                    // The passed group is wrapped in a one-item collection built in memory, with
                    // ManuallyFilled set, instead of being queried.
                    groups = new TextGroupCollection(InstanceInfo.Infrastructure.BusinessCore, "textgroups");
                    groups.ManuallyFilled = true;
                    groups.Add(myGroup);
                }
                else
                {
                    // The UniqueID filters are added to this collection's DynamicSql before the
                    // foreach below reads from it.
                    groups = layoutModule.GetTextGroups();
                    // Empty entries are dropped, so "A,,B" yields two IDs. The count decides
                    // between one equality filter per ID under a shared operator node and a single
                    // filter on the whole TextGroupID.
                    string[] tgids = TextGroupID.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (tgids.Length > 1)
                    {
                        // For "A,B", one OR node holds two ISEQUAL filters on UniqueID, one with
                        // "A" and one with "B".
                        FilterBindOperator or = groups.DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
                        foreach (string tgid in tgids)
                        {
                            WhereFilterValue wfv = or.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UniqueID"));
                            wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                            wfv.Value = tgid;
                        }
                    }
                    else
                    {
                        // The single filter compares with TextGroupID as it stands. For "A," the
                        // split gives one ID, yet the value compared is still "A,".
                        WhereFilterValue wfv = groups.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UniqueID"));
                        wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                        wfv.Value = TextGroupID;
                    }
                    // Groups come back ordered by priority on the database path only.
                    groups.OrderByPriority = true;
                }
                foreach (TextGroup group in groups)
                {
                    // The first loaded group is kept so Reload can repeat the load.
                    if (_group == null)
                        _group = group;
                    // Group nodes use image 3 and show the group's TextID.
                    TreeNode node = new TreeNode();
                    node.Tag = group;
                    node.ImageIndex = 3;
                    node.SelectedImageIndex = 3;
                    node.Text = group.ISObject.TextID;
                    // Priority below is set on this collection before texts.Count is read, so the
                    // view choice decides which texts are counted and listed.
                    AllUserTextForGroupCollection texts = group.AllUserTexts;
                    // A passed group keeps the text order its collection already has.
                    if (myGroup == null)
                        texts.OrderByPriority = true;
                    // Views 0 to 2 map to priorities 1 to 3, and view 3 to int.MinValue. Index -1
                    // leaves Priority unset.
                    switch (tsSelView.SelectedIndex)
                    {
                        case 0:
                            texts.Priority = 1;
                            break;
                        case 1: 
                            texts.Priority = 2;
                            break;
                        case 2:
                            texts.Priority = 3;
                            break;
                        case 3:
                            texts.Priority = int.MinValue;
                            break;
                    }
                    // Groups without texts get no node.
                    if (texts.Count > 0)
                    {
                        tvTexts.Nodes.Add(node);
                        foreach (UserText txt in texts)
                        {
                            TreeNode newnode = new TreeNode();
                            newnode.Tag = txt;
                            // Text nodes take the control's regular Tahoma font, while group nodes
                            // keep the tree's bold font.
                            newnode.NodeFont = Font;
                            newnode.Text = txt.ISObject.TextID;
                            newnode.ImageIndex = getImageIndex(group,  txt);
                            newnode.SelectedImageIndex = newnode.ImageIndex;
                            node.Nodes.Add(newnode);
                        }
                    }
                }
                // An empty result leaves nothing selected, and the editor stays in its last state.
                if (tvTexts.Nodes.Count > 0)
                {
                    // Selecting the first group node raises AfterSelect, which hides the text
                    // editor because a group is selected.
                    tvTexts.SelectedNode = tvTexts.Nodes[0];
                    tvTexts.SelectedNode.Expand();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
                tvTexts.EndUpdate();
            }
		}

		/// <summary>
		/// Shows each profile by its TextID in the combo.
		/// </summary>
		private void cbProfiles_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
		{
			e.Value = ((Quaretix.InShop.LayoutModule.Profile)e.ListItem).ISObject.TextID;
		}

		/// <summary>
		/// Runs after every selection change, including the ones made in code by LoadTextGroups,
		/// SelectText and the search.
		/// </summary>
		private void tvTexts_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ShowTextInfo();

		}

		/// <summary>
		/// Called from AfterSelect, from UpdateTexts and after undo. It fills the editor from the
		/// selected node without marking anything as changed.
		/// </summary>
		private void ShowTextInfo()
		{
			// While set, the field assignments below fire TextChanged and CheckedChanged without
			// enabling the update button or raising DataChangedEvent. cbUseText still switches the
			// editor's enabled state.
			disableEvents = true;
			// With nothing selected, disableEvents is left set.
			if (tvTexts.SelectedNode == null)
			{
				tsAddText.Enabled = tsRemoveText.Enabled = false;
			}
			else
			{
				// Adding is possible from a group node as well as from a text node. AddNewText
				// picks the group from either.
				tsAddText.Enabled = true;

				if (tvTexts.SelectedNode.Level > 0)
				{
                    // The image snapshots belong to one text. Clearing them first makes
                    // EnsurePrevDescriptionImages take a fresh snapshot for this text instead of
                    // keeping the previous one.
                    _insertedFiles = null;
                    _prevDescriptionImages = null;
                    _prevEnhDescriptionImages = null;

                    UserText txt = (UserText)tvTexts.SelectedNode.Tag;

                    // The helper is built for the active language. The snapshot taken with it
                    // still covers every language.
                    HtmlImageHelper img = new HtmlImageHelper(txt, InstanceInfo.Infrastructure, GetSelectedLanguage());
                    EnsurePrevDescriptionImages(img);

                    // The temp path comes from DesignerPaths and is also handed to the toolbar as
                    // the root for local images.
                    string tempDir = InstanceInfo.Infrastructure.DesignerPaths.Temp;

                    // The text's images are copied to the temp folder so the editor toolbar can
                    // list and show them locally.
                    img.SaveImagesToDir(tempDir);
                    // The toolbar receives the image list and its root folder, so inserted images
                    // resolve against the copied files.
                    List<string> insimgfiles = img.GetDescriptionPictures();

                    textEditToolBar1.InsertImageEnabled = true;
                    textEditToolBar1.LocalImages = insimgfiles;
                    textEditToolBar1.LocalImagesRoot = tempDir;
                    // Built-in texts can never be removed, and their name, identifier and default
                    // wording stay read-only even when adding texts is allowed.
                    tsRemoveText.Enabled = !txt.ISObject.BuiltIn;
                    leTextID.ReadOnly = true;
                    leTextIdentifier.ReadOnly = true;
                    tbOriginalText.ReadOnly = true;

                    // pokud je tomu tak, pak zapiseme povolene textboxy...
                    if (tsRemoveText.Visible)
                    {
                        // tsRemoveText's visibility follows Restrictions/AddTexts as set in
                        // UpdateGUI. Only while it is visible do non-built-in texts get editable
                        // fields.
                        leTextID.ReadOnly = txt.ISObject.BuiltIn;
                        leTextIdentifier.ReadOnly = txt.ISObject.BuiltIn;
                        tbOriginalText.ReadOnly = txt.ISObject.BuiltIn;
                    }

					if (txt.UserLanguageText != null)
					{
						// DefaultText goes into the default box and Text into the custom box. The
						// order matches the controls' tab order.
						tbOriginalText.HtmlText = txt.UserLanguageText.DefaultText;
						cbUseText.Checked = txt.UserLanguageText.UseUserText;
						tbText.HtmlText = txt.UserLanguageText.Text;
                        leTextID.Text = txt.ISObject.TextID;
						leTextIdentifier.Text = txt.UserTextIdentifier;
                    }
					else 
					{
						// Without a language text, the default box shows a placeholder and the
						// custom wording starts empty and switched off.
						tbOriginalText.HtmlText = InstanceInfo.Infrastructure.LanguageManager.GetString(73);
						cbUseText.Checked = false;
						tbText.HtmlText = string.Empty;
                        leTextID.Text = txt.ISObject.TextID;
						leTextIdentifier.Text = txt.UserTextIdentifier;
                    }
					// Repeated here because cbUseText_CheckedChanged fires only when Checked
					// actually changes value.
					tbText.Enabled = cbUseText.Checked && !ReadOnly;
					tbOriginalText.Enabled = true;
					// Freshly loaded content counts as unchanged until an edit handler enables the
					// button again.
					btnUpdateText.Enabled = false;
					gbText.Visible = true;
				} 
				else 
				{
					// A group node hides the editor and disables adding and removing from the
					// toolbar strip.
					gbText.Visible = false;
					tsAddText.Enabled = tsRemoveText.Enabled = false;
				}
				disableEvents = false;
			}
		}

		/// <summary>
		/// Same path as Ctrl+S: messages on and a forced save, whatever SaveImmediatelly says.
		/// </summary>
		private void btnUpdateText_Click(object sender, System.EventArgs e)
		{
			updateCurrentText(true, true);
		}

        /// <summary>
        /// Callers differ only in their flags: the update button and Ctrl+S pass (true, true),
        /// SaveSettings passes (false, true), and BeforeSelect passes (true, false).
        /// </summary>
        private bool updateCurrentText(bool showMessages, bool forceSave)
        {
            // With no selection there is nothing to apply, and false is returned.
            if (tvTexts.SelectedNode == null)
            {
                return false;
            }
            else
            {
                // Only text nodes are saved; a group node returns false.
                if (tvTexts.SelectedNode.Tag is UserText)
                {
                    UserText txt = (UserText)tvTexts.SelectedNode.Tag;
                    TreeNode node = tvTexts.SelectedNode;
                    // The parent node's Tag is taken as the text's group.
                    TextGroup group = (TextGroup)tvTexts.SelectedNode.Parent.Tag;
                    return updateText(node, group, txt, showMessages, forceSave);
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// On success, the text object holds the edited wording, and it is saved when
        /// SaveImmediatelly or forceSave is set. The icons are then refreshed and DataChangedEvent
        /// is raised with this control as sender. Any failed check returns false without touching
        /// the object.
        /// </summary>
        private bool updateText(TreeNode node, TextGroup group, UserText text, bool showMessages, bool forceSave)
		{
      // Checks run in order and stop at the first failure: read-only, empty name, empty
      // identifier, identifier used by another text (the text's own key is passed so it is not its
      // own duplicate), and an empty default wording for texts created here. Focus moves to the
      // bad field even when showMessages is false.
      if (ReadOnly)
        return false;
      // TextID and the identifier already hold the field values here, because the Leave handlers
      // of leTextID and leTextIdentifier copy them into the object.
      if (text.ISObject.TextID == string.Empty)
			{
				if (showMessages)
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), InstanceInfo.Infrastructure.LanguageManager.GetString(1511), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				leTextID.Focus();
				return false;
			}
			else if (text.UserTextIdentifier == string.Empty)
			{
				if (showMessages)
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), InstanceInfo.Infrastructure.LanguageManager.GetString(1513), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				leTextIdentifier.Focus();
				return false;
			}
			else if (TextIdentifierExists(text.UserTextIdentifier, text.PrimaryKey))
			{
				if (showMessages)
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), text.UserTextIdentifier), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				leTextIdentifier.Focus();
				return false;
			}
			else if (!text.ISObject.BuiltIn && tbOriginalText.Text.Trim() == string.Empty)
			{
				if (showMessages)
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1204), InstanceInfo.Infrastructure.LanguageManager.GetString(1205), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Unlike the other checks, this one moves no focus. It tests the plain Text of the
				// default box, while the save below stores its HtmlText.
				return false;
			}
			else
			{

                // Re-entry returns false, which BeforeSelect treats as a failed save and so
                // cancels the selection. _updating also mutes tbText_TextChanged while the editor
                // is rewritten below.
                if (_updating)
                    return false;
				_updating = true;

        // Cursor.Current is set back to the default in the finally block, on success and on
        // failure alike.
        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				try
				{
                    // The snapshot of images referenced before the edit must exist before the new
                    // HTML is parsed and stored. removeUnusedDescriptionImages compares against it
                    // afterwards, and it is filled only while null.
                    EnsurePrevDescriptionImages();

                    string htmlCode = tbText.HtmlText;
					htmlCode = parseImagesInHtml(tbText.HtmlText);
					if (text.UserLanguageText != null)
          {
            // OriginalText is captured only while the text has no pending changes, so Undo returns
            // to the wording before the first unsaved edit, not the last one.
            if (text.GetTotalSaveState() == EnumSaveState.ReadyForSave)
                text.UserLanguageText.OriginalText = text.UserLanguageText.Text;
            // In both branches PrepareForUpdate is called before any property of the text is
            // written.
            text.PrepareForUpdate();
            text.UserLanguageText.UseUserText = cbUseText.Checked;
            text.UserLanguageText.Text = htmlCode;
            // Built-in texts never have their default wording overwritten.
            if (!text.ISObject.BuiltIn)
              text.UserLanguageText.DefaultText = tbOriginalText.HtmlText;
            if (SaveImmediatelly || forceSave)
            {
              text.Save(false);
              if (SaveTextEvent != null)
                SaveTextEvent(this);
            }
          }
					else
					{
            text.PrepareForUpdate();
					  // A text without a language text gets one here, so the assignments that
					  // follow have a target.
					  text.CreateUserLanguageText();
						text.UserLanguageText.UseUserText = cbUseText.Checked;
						text.UserLanguageText.Text = htmlCode;
            if (!text.ISObject.BuiltIn)
              text.UserLanguageText.DefaultText = tbOriginalText.HtmlText;
            if (SaveImmediatelly || forceSave)
            {
              text.Save(false);
              if (SaveTextEvent != null)
                SaveTextEvent(this);
            }
                      }
					_updating = true;
					// Parsing can rewrite image links. Writing the result back keeps the editor in
					// step with what was stored, and _updating keeps this from re-enabling the
					// update button or raising DataChangedEvent.
					if (tbText.HtmlText != htmlCode)
						tbText.HtmlText = htmlCode;
                    // Runs after the new HTML is stored on the text, so images no longer
                    // referenced by any language are compared against the snapshot taken before
                    // the edit.
                    removeUnusedDescriptionImages();

					if (SaveImmediatelly || forceSave)
          {
            // The group is saved after its text. SelectedUserTexts is then refreshed, so
            // getImageIndex sees the stored state.
            group.Save();
            group.SelectedUserTexts.Refresh();
          }
					// The tree label follows any name change made in leTextID.
					node.Text = text.ISObject.TextID;
					btnUpdateText.Enabled = false;
                    
                    // After a save, every icon in the tree is recomputed from the refreshed group.
                    // Without a save, only this node's icon changes, from the unsaved state.
                    if (SaveImmediatelly || forceSave)
                        UpdateTexts();
                    else
                    {
                        // No refresh happens on this path, so the icon is computed from the
                        // group's current in-memory selection.
                        int img = getImageIndex(group, text);
                        tvTexts.SelectedNode.ImageIndex = img;
                        tvTexts.SelectedNode.SelectedImageIndex = img;
                    }
                    if (DataChangedEvent != null)
                        DataChangedEvent(this);
					return true;
				}
				finally
				{
					// Runs even if a save throws, so the next change can be applied.
					_updating = false;
          System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
      }
		}

		/// <summary>
		/// The checkbox gates the custom editor, and its change counts as an edit when it comes
		/// from the user.
		/// </summary>
		private void cbUseText_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				tbText.Enabled = cbUseText.Checked && !ReadOnly;
				// The toolbar follows only the checkbox and does not check ReadOnly.
				textEditToolBar1.Enabled = cbUseText.Checked;
        if (!disableEvents)
        {
          btnUpdateText.Enabled = !ReadOnly;
          if (DataChangedEvent != null)
            DataChangedEvent(sender);
        }

      }
			catch(Exception){}		
		}

		private void btnAddText_Click(object sender, System.EventArgs e)
		{
          AddNewText();
					
		}

    /// <summary>
    /// Asks for a name until it is unique or the user gives up, creates the text in the group of
    /// the selection, then rebuilds the tree and selects the new text.
    /// </summary>
    private void AddNewText()
    {
      if (tvTexts.SelectedNode == null)
        return;
      // InputQuery returns the entered name through its out parameter into this same variable.
      string newText = string.Empty;
      // 0 asks again, 1 means the identifier is free, and 2 means the user gave up after a
      // duplicate.
      short tryNumber = 0;
      do
      {
         // The time parts are joined without padding, so 9:05:07 gives "957" and 10:15:30 gives
         // "101530". The user may replace the name.
         newText = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1202), DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString());
         // A cancelled input dialog ends the method before anything is created.
         if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1199), InstanceInfo.Infrastructure.LanguageManager.GetString(1200), " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1201), InstanceInfo.Infrastructure.LanguageManager.GetString(1200), newText, InstanceInfo.Infrastructure, out newText))
                    return;   
          // The check uses the same normalized identifier that is stored below. On a retry the
          // suggested name is generated anew, so the previous entry is lost.
          if (TextIdentifierExists(Utils.DiacriticRemover.NormalizeToStringIdentifier(newText)))
          {
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), newText), MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
              tryNumber = 0;
            else
              tryNumber = 2; // danger value
          }
          else
            tryNumber = 1;
      }
      while (tryNumber == 0);
      // The user cancelled after a duplicate, so nothing is created.
      if (tryNumber == 2)
        return;
      TextGroup parentGroup;
      // Adding from a group node puts the text in that group; adding from a text node puts it in
      // that text's parent group.
      if (tvTexts.SelectedNode.Level == 0)
      {
        parentGroup = (TextGroup)(tvTexts.SelectedNode.Tag);
      }
      else
      {
        parentGroup = (TextGroup)(tvTexts.SelectedNode.Parent.Tag);
      }

      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      try
      {
        // The name keeps the entered form, while the identifier is its normalized version, the
        // same value the duplicate check tested.
        UserText text = layoutModule.CreateUserText();
        text.PrepareForUpdate();
        text.ISObject.TextID = newText;
        text.UserTextIdentifier = Utils.DiacriticRemover.NormalizeToStringIdentifier(newText);

        text.CreateUserLanguageText();
        text.UserLanguageText.UseUserText = false;
        // A new text starts with a placeholder default wording and its custom wording switched
        // off.
        text.UserLanguageText.DefaultText =  InstanceInfo.Infrastructure.LanguageManager.GetString(1203);
        // The text is saved before the group that links it.
        if (SaveImmediatelly)
          text.Save(false);
        parentGroup.PrepareForUpdate();
        parentGroup.Add(text);
        if (SaveImmediatelly)
          parentGroup.Save();
        // The tree is rebuilt from the database, then SelectText picks the new node by IDUserText.
        // With no match, the first group stays selected.
        LoadTexts(null);
        UpdateTexts();
        SelectText(text.IDUserText);
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = Cursors.Default;
      }
    }

		/// <summary>
		/// Scans every group's children in order and selects the first text with a matching
		/// IDUserText.
		/// </summary>
		private void SelectText(int textID)
		{
			// Every child node is taken to carry a UserText.
			for (int i = 0;i<=tvTexts.Nodes.Count - 1;i++)
			{
				for (int j = 0;j<=tvTexts.Nodes[i].Nodes.Count - 1;j++)
					if (((UserText)tvTexts.Nodes[i].Nodes[j].Tag).IDUserText == textID)
					{
						tvTexts.SelectedNode = tvTexts.Nodes[i].Nodes[j];
						return;
					}
			}
		}

		/// <summary>
		/// ShowTextInfo keeps tsRemoveText disabled on group nodes and with no selection, so
		/// through that button the selected Tag here is a UserText.
		/// </summary>
		private void btnDeleteText_Click(object sender, System.EventArgs e)
		{
			if (tvTexts.SelectedNode == null) return;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The text is marked and saved at once, whatever SaveImmediatelly says.
                UserText text = (UserText)tvTexts.SelectedNode.Tag;
                text.PrepareForUpdate();
                // The text is marked as deleted and then saved. Its group is not saved here.
                text.SignedAsDeleted(false);
                text.Save(false);
                // The rebuilt tree selects its first group node, so the editor is hidden after a
                // delete.
                LoadTexts(null);
                UpdateTexts();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
		}

		/// <summary>
		/// Also handles leTextIdentifier.
		/// </summary>
		private void leTextID_TextChanged(object sender, System.EventArgs e)
		{
			// Any typing in the name or identifier field enables the update button, unless the
			// control is read-only.
			if (!disableEvents)	btnUpdateText.Enabled = !ReadOnly;
		}
		
		/// <summary>
		/// Assumes a selected node, since the editor is shown only while a text node is selected.
		/// </summary>
		private void leTextID_Leave(object sender, System.EventArgs e)
		{
			// The name is written into the object here but saved only by updateText.
			if (tvTexts.SelectedNode.Tag != null && tvTexts.SelectedNode.Tag is TextGroup)
				return;
			// Writing the trimmed value back raises TextChanged, which may enable the update
			// button.
			leTextID.Text = leTextID.Text.Trim();
			UserText txt = (UserText)tvTexts.SelectedNode.Tag;
			if (txt == null) return;
			txt.ISObject.TextID = leTextID.Text;
		}

		private void leTextIdentifier_Leave(object sender, System.EventArgs e)
		{
			if (tvTexts.SelectedNode.Tag != null && tvTexts.SelectedNode.Tag is TextGroup)
				return;
			// The identifier is normalized on leaving. The red label is advisory, since updateText
			// repeats the empty and duplicate checks before saving.
			leTextIdentifier.Text = Utils.DiacriticRemover.NormalizeToStringIdentifier(leTextIdentifier.Text.Trim());
			UserText txt = (UserText)tvTexts.SelectedNode.Tag;
			if (txt == null) return;
			// The normalized identifier is stored on the object before it is checked, whatever the
			// checks below find.
			txt.UserTextIdentifier = leTextIdentifier.Text;
			if (txt.UserTextIdentifier == string.Empty)
			{
				leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1516);
				leTextIdentifier.Label.ForeColor = Color.Red;
			}
			else if (TextIdentifierExists(txt.UserTextIdentifier, txt.PrimaryKey))
			{
				leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1515);
				leTextIdentifier.Label.ForeColor = Color.Red;
			}
			else
			{
				leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);
				leTextIdentifier.Label.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Checks the identifier against all texts. AddNewText uses it for a text that does not
		/// exist yet.
		/// </summary>
		private bool TextIdentifierExists(string id)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			bool ret = false;
			try
			{
				ret = layoutModule.IsUserTextInDB(id);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			return ret;
		}

		/// <summary>
		/// Passes the text's own key, so its current identifier does not count as a duplicate.
		/// </summary>
		private bool TextIdentifierExists(string id, int textID)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			bool ret;
			try
			{
				ret = layoutModule.IsUserTextInDB(id, textID);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			return ret;
		}

		private void tsSelView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tpSlimText_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Wired to tsSelView. Changing the view rebuilds the tree with the priority that
		/// LoadTextGroups derives from the new index.
		/// </summary>
		private void tsSelView_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
				// Reloads with no group, so the tree always comes from TextGroupID.
				LoadTexts(null);
		}

    private void tsSearchLabel_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The trimmed term is used both for the search and for the not-found message. An empty term
    /// does nothing.
    /// </summary>
    private void btnSearch_Click(object sender, EventArgs e)
    {
      if (tsSearch.Text.Trim() != string.Empty)
      {
        TreeNode fnd = FindText(tsSearch.Text.Trim(), tvTexts.SelectedNode);
        if (fnd != null)
        {
          tvTexts.SelectedNode = fnd;
          // Scrolling the match to the top keeps it in view.
          tvTexts.TopNode = fnd;
        }
        else
          StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2255), tsSearch.Text.Trim()), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    /// <summary>
    /// Adds each node before its children, recursively, so the list follows the order the tree
    /// shows when fully expanded.
    /// </summary>
    private void PrepareTreeCollection(ref List<TreeNode> nodes, TreeNode node)
    {
      nodes.Add(node);
      foreach (TreeNode nx in node.Nodes)
      {
        PrepareTreeCollection(ref nodes, nx);
      }
    }

    /// <summary>
    /// Matches on name, identifier and the default wording for the active profile and language,
    /// case-insensitively in the current culture. The custom wording counts only when switched on.
    /// Group nodes never match.
    /// </summary>
    private bool FindInTreeNode(string Text, TreeNode node)
    {
      // Tags other than UserText, such as groups, fall through to false.
      if (node.Tag != null && node.Tag is UserText)
      {
        UserText txt = node.Tag as UserText;
        if (txt.TextID.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
          return true;
        if (txt.UserTextIdentifier.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
          return true;
        // Uses the ActiveProfile that UpdateTexts last set, so matches on wording follow the
        // profile shown in the combo.
        UserLanguageText txt2 = txt.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
        if (txt2 != null)
        {
          if (txt2.DefaultText.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
            return true;
          if (txt2.UseUserText)
            if (txt2.Text.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
              return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Search runs in tree order after the selected node. In [G1, T1, T2, G2, T3] with T2 selected,
    /// it checks G2 and T3, then offers to restart from G1, which checks the selected node again.
    /// </summary>
    private TreeNode FindText(string Text, TreeNode SelectedNode)
    {
      if (tvTexts.Nodes.Count > 0)
      {
        // The whole tree is flattened on each search, so nodes added since the last search are
        // included.
        List<TreeNode> TreeCollection = new List<TreeNode>();
        for (int i = 0; i < tvTexts.Nodes.Count; i++)
          PrepareTreeCollection(ref TreeCollection, tvTexts.Nodes[i]);
        TreeNode SelectedElement = SelectedNode;
        int SelectedIndex = -1;
        // With no selection the index stays at -1, the first pass covers every node, and a restart
        // repeats the same scan.
        if (SelectedNode != null)
          SelectedIndex = TreeCollection.IndexOf(SelectedElement);
        try
        {
          // The finally block restores the cursor even when a match returns from inside the loop.
          this.Cursor = Cursors.WaitCursor;
          for (int findIndex = SelectedIndex + 1; findIndex < TreeCollection.Count; findIndex++)
          {
            if (FindInTreeNode(Text, TreeCollection[findIndex]))
              return TreeCollection[findIndex];
          }
        }
        finally
        {
          this.Cursor = Cursors.Default;
        }
        // If the user declines, or the restart finds nothing, null comes back and btnSearch_Click
        // also shows its not-found message.
        DialogResult dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2254), Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (dr == DialogResult.Yes)
        {
          try
          {
            this.Cursor = Cursors.WaitCursor;
            for (int findIndex = 0; findIndex < TreeCollection.Count; findIndex++)
            {
              if (FindInTreeNode(Text, TreeCollection[findIndex]))
                return TreeCollection[findIndex];
            }
          }
          finally
          {
            this.Cursor = Cursors.Default;
          }
        }
      }
      return null;
    }
    
    private void tsSearch_Enter(object sender, EventArgs e)
    {
    }

    private void ModuleControl_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        // Ctrl+S saves with messages and forceSave, like the update button. F3 finds the next
        // match from the selection. This handler is wired to each editing control because KeyDown
        // goes to the focused control.
        if (e.Control && e.KeyCode == Keys.S)
		{
			btnUpdateText_Click(sender, e);
		}
		if (e.KeyCode == Keys.F3)
		{
			btnSearch_Click(sender, e);
          e.SuppressKeyPress = true;
          e.Handled = true;
		}
      }
      catch (Exception x)
      {
        ProtocolSender.Instance.LogException(x, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Enter in the search box runs the same search as the button.
    /// </summary>
    private void tsSearch_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
        btnSearch_Click(sender, e);
    }

    /// <summary>
    /// Focusing the tree raises Leave on the focused edit box. For the name and identifier boxes,
    /// that writes their value into the current text.
    /// </summary>
    private void tvTexts_MouseHover(object sender, EventArgs e)
    {
      // The handler is wired only to tvTexts, so the sender is that tree.
      if (sender is TreeView)
      {
        TreeView view = sender as TreeView;
        view.Focus();
      }
    }

    /// <summary>
    /// Aktuálně vybraný text
    /// </summary>
    private UserText CurrentUserText
    {
        // Returns null when a group node or nothing is selected. The image helpers below are built
        // from this value.
        get
        {
            if (tvTexts.SelectedNode != null && tvTexts.SelectedNode.Tag is UserText)
            {
                UserText txt = (UserText)tvTexts.SelectedNode.Tag;
                return txt;
            }
            else
                return null;
        }
    }

    /// <summary>
    /// Vrací vybranou jazykovou mutaci, ve které se upravuje html popisek
    /// </summary>
    /// <returns></returns>
    private Language GetSelectedLanguage()
    {
        // The editor always works in the BusinessCore's active language.
        Language lang = InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage;
        return lang;
    }
    /// <summary>
    /// Vrací seznam všech jazykových mutací
    /// </summary>
    /// <returns></returns>
    private List<Language> getAllLanguages()
    {
        // Copies the languages into a List, which the image helper calls take.
        List<Language> langs = new List<Language>();
        foreach (Language lang in InstanceInfo.Infrastructure.BusinessCore.GetLanguages())
        {
            langs.Add(lang);
        }
        return langs;
    }


    /// <summary>
    /// Zavolá metodu getDescriptionFiles ve všech jazykových mutacích
    /// a výsledek uloží do _prevDescriptionImages
    /// </summary>
    private void EnsurePrevDescriptionImages()
    {
        // Fills the snapshot for the current text when ShowTextInfo has not.
        if (_prevDescriptionImages == null)
        {
            // Uses the selected text and the active language, like the helper in ShowTextInfo.
            HtmlImageHelper img = new HtmlImageHelper(CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
            EnsurePrevDescriptionImages(img);
        }
    }
    /// <summary>
    /// The snapshot covers every language, not only the selected one, and the enhanced list is
    /// reset with it.
    /// </summary>
    private void EnsurePrevDescriptionImages(HtmlImageHelper imgHelper)
    {
        if (_prevDescriptionImages == null)
        {
            // Every language of the BusinessCore is included in the snapshot.
            List<Language> allLangs = getAllLanguages();
            _prevDescriptionImages = imgHelper.getDescriptionFiles(EnumUrlReferenceType.UserText, allLangs);
            _prevEnhDescriptionImages = null;
        }
    }

    private string parseImagesInHtml(string htmlCode)
    {
        // Images are recorded as references of the UserText type.
        EnumUrlReferenceType referenceType = EnumUrlReferenceType.UserText;
        // YouTube content is accepted by the parser for these texts.
        bool isYouTubeAllowed = true;
        HtmlImageHelper imgHelper = new HtmlImageHelper(CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
        // _insertedFiles is passed by reference and gathers entries across saves of the same text;
        // ShowTextInfo clears it when another text is shown.
        string newLink = imgHelper.ParseAndSaveImages(referenceType, htmlCode, isYouTubeAllowed, ref _insertedFiles, false);
        return newLink;
    }

    private void removeUnusedDescriptionImages()
    {
        // Passes both snapshot lists by reference, so the helper can replace or update them.
        HtmlImageHelper imgHelper = new HtmlImageHelper(CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
        List<Language> allLang = getAllLanguages();
        imgHelper.RemoveUnusedDescriptionImages(ref _prevDescriptionImages, ref _prevEnhDescriptionImages, allLang);
    }
        
    /// <summary>
    /// Deletes each recorded file from the SQL file system at once, then empties the list. A null
    /// or empty list does nothing.
    /// </summary>
    private void removeInsertedFiles()
    {
        if (_insertedFiles != null && _insertedFiles.Count > 0)
        {
            Quaretix.InShop.Designer.SQLFS.SQLFileSystem fsys = new Designer.SQLFS.SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
            foreach (Guid g in _insertedFiles)
            {
                fsys.DeleteFileImmediately(g);
            }
            _insertedFiles.Clear();
        }
    }

    public void Reload()
    {
        // Does nothing until a group has been passed in or loaded.
        if (_group != null)
            LoadTexts(_group);
    }

    private void tvTexts_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
        // Only leaving a text node for a different node triggers the check. Reselecting the same
        // node, or leaving a group node, never does.
        if (e.Node != tvTexts.SelectedNode
            && tvTexts.SelectedNode != null && tvTexts.SelectedNode.Tag is UserText)
        {
            if (_autoUpdate)
            {
                // With auto update, the current text is validated and applied before leaving it.
                // forceSave is false, so it reaches the database only when SaveImmediatelly is
                // set. A false result cancels the move, so invalid input stays on screen.
                bool updated = updateCurrentText(true, false);
                if (!updated)
                    e.Cancel = true;
            }
        }
    }

    private void textEditToolBar1_OnUndoClicked(object sender, EventArgs e)
    {
        if (CurrentUserText != null)
        {
            if (CurrentUserText.UserLanguageText != null)
            {
                // Only the custom wording is restored; the switch and the default wording keep
                // their edited values.
                CurrentUserText.UserLanguageText.Text = CurrentUserText.UserLanguageText.OriginalText;
                ShowTextInfo();
            }
        }
    }

    /// <summary>
    /// The toolbar gets the shop domain for the current warehouse index when it loads.
    /// </summary>
    private void textEditToolBar1_Load(object sender, EventArgs e)
    {
        textEditToolBar1.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(InstanceInfo.Infrastructure.WarehouseIndex);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components holds ilImages, so disposing it releases the image list along with the
        // controls.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.Panel pnlClientArea;
    private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpStructure;
    private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimProfile;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// Two levels only: root nodes carry a TextGroup and child nodes carry a UserText. Several
    /// methods cast Tags on that assumption.
    /// </summary>
    private System.Windows.Forms.TreeView tvTexts;
    private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpText;
    private System.Windows.Forms.GroupBox gbText;
    /// <summary>
    /// Hidden while AutoUpdate is on. It is enabled by the edit handlers and disabled after each
    /// apply or display.
    /// </summary>
    private System.Windows.Forms.Button btnUpdateText;
    /// <summary>
    /// Custom wording for the selected text. It is enabled only while cbUseText is checked and the
    /// control is not read-only.
    /// </summary>
    private Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox tbText;
    private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimTextEdit;
    private System.Windows.Forms.Panel panel2;
    /// <summary>
    /// Default wording. It is read-only unless the text is not built-in and adding texts is
    /// allowed.
    /// </summary>
    private Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox tbOriginalText;
    /// <summary>
    /// Switches the custom wording on or off, and updateText stores its state as UseUserText.
    /// </summary>
    private System.Windows.Forms.CheckBox cbUseText;
    private System.Windows.Forms.Label lblDefText;
    private System.Windows.Forms.ToolStrip toolStrip1;
    /// <summary>
    /// Hidden and disabled by the designer, and hidden again by ReadOnly. It shares its click
    /// handler with tsAddText.
    /// </summary>
    private System.Windows.Forms.ToolStripButton btnAddText;
    /// <summary>
    /// Hidden and disabled by the designer, and hidden again by ReadOnly. It shares its click
    /// handler with tsRemoveText.
    /// </summary>
    private System.Windows.Forms.ToolStripButton btnDeleteText;
    private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTextIdentifier;
    private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTextID;
    private Quaretix.InShop.Designer.GUI.Components.TextEditToolBar textEditToolBar1;
    private System.Windows.Forms.Panel panel3;
    /// <summary>
    /// Holds the search controls, the view selector and the add and remove buttons. The
    /// constructors insert a data exchange strip at index 3.
    /// </summary>
    private System.Windows.Forms.ToolStrip toolStrip2;
    /// <summary>
    /// Four views, filled by UpdateGUI. The index maps to the texts' Priority in LoadTextGroups.
    /// </summary>
    private System.Windows.Forms.ToolStripComboBox tsSelView;
    private System.Windows.Forms.ToolStripLabel tsSearchLabel;
    private System.Windows.Forms.ToolStripTextBox tsSearch;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripLabel tpSlimText;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnSearch;
    /// <summary>
    /// Visible only when Restrictions/AddTexts is "1". ShowTextInfo enables it whenever a node is
    /// selected.
    /// </summary>
    private System.Windows.Forms.ToolStripButton tsAddText;
    private System.Windows.Forms.ToolStripButton tsRemoveText;
    /// <summary>
    /// Lists the profiles when there is more than one, and its selection drives SelectedProfile.
    /// </summary>
    private System.Windows.Forms.ComboBox cbProfiles;
    /// <summary>
    /// Holds five images. getImageIndex returns indices 0, 1, 2 and 4 for text states, and group
    /// nodes use index 3.
    /// </summary>
    private System.Windows.Forms.ImageList ilImages;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextGroupControl));
        this.splitter1 = new System.Windows.Forms.Splitter();
        this.pnlClientArea = new System.Windows.Forms.Panel();
        this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
        this.gbText = new System.Windows.Forms.GroupBox();
        this.textEditToolBar1 = new Quaretix.InShop.Designer.GUI.Components.TextEditToolBar();
        this.tbText = new Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox();
        this.leTextIdentifier = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
        this.leTextID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
        this.tbOriginalText = new Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox();
        this.btnUpdateText = new System.Windows.Forms.Button();
        this.cbUseText = new System.Windows.Forms.CheckBox();
        this.lblDefText = new System.Windows.Forms.Label();
        this.toolStrip2 = new System.Windows.Forms.ToolStrip();
        this.tsSearchLabel = new System.Windows.Forms.ToolStripLabel();
        this.tsSearch = new System.Windows.Forms.ToolStripTextBox();
        this.btnSearch = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.tpSlimText = new System.Windows.Forms.ToolStripLabel();
        this.tsSelView = new System.Windows.Forms.ToolStripComboBox();
        this.tsAddText = new System.Windows.Forms.ToolStripButton();
        this.tsRemoveText = new System.Windows.Forms.ToolStripButton();
        this.tpSlimTextEdit = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
        this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
        this.ilImages = new System.Windows.Forms.ImageList(this.components);
        this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel3 = new System.Windows.Forms.Panel();
        this.tvTexts = new System.Windows.Forms.TreeView();
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.btnAddText = new System.Windows.Forms.ToolStripButton();
        this.btnDeleteText = new System.Windows.Forms.ToolStripButton();
        this.panel2 = new System.Windows.Forms.Panel();
        this.cbProfiles = new System.Windows.Forms.ComboBox();
        this.tpSlimProfile = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
        this.tpStructure = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
        this.pnlClientArea.SuspendLayout();
        this.avGradientPanel2.SuspendLayout();
        this.gbText.SuspendLayout();
        this.toolStrip2.SuspendLayout();
        this.avGradientPanel1.SuspendLayout();
        this.panel1.SuspendLayout();
        this.panel3.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitter1
        // 
        this.splitter1.Location = new System.Drawing.Point(234, 0);
        this.splitter1.Name = "splitter1";
        this.splitter1.Size = new System.Drawing.Size(3, 404);
        this.splitter1.TabIndex = 5;
        this.splitter1.TabStop = false;
        // 
        // pnlClientArea
        // 
        this.pnlClientArea.Controls.Add(this.avGradientPanel2);
        this.pnlClientArea.Controls.Add(this.toolStrip2);
        this.pnlClientArea.Controls.Add(this.tpSlimTextEdit);
        this.pnlClientArea.Controls.Add(this.tpText);
        this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlClientArea.Location = new System.Drawing.Point(237, 0);
        this.pnlClientArea.Name = "pnlClientArea";
        this.pnlClientArea.Size = new System.Drawing.Size(352, 404);
        this.pnlClientArea.TabIndex = 6;
        // 
        // avGradientPanel2
        // 
        this.avGradientPanel2.AutoScroll = true;
        this.avGradientPanel2.AutoScrollMinSize = new System.Drawing.Size(300, 300);
        this.avGradientPanel2.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.avGradientPanel2.BackgroundImageEnabled = false;
        this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.avGradientPanel2.Controls.Add(this.gbText);
        this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.avGradientPanel2.DoubleBufferedEnabled = true;
        this.avGradientPanel2.DrawBottomLine = true;
        this.avGradientPanel2.DrawGradient = true;
        this.avGradientPanel2.DrawLeftLine = true;
        this.avGradientPanel2.DrawRightLine = true;
        this.avGradientPanel2.DrawTopLine = true;
        this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
        this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
        this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
        this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
        this.avGradientPanel2.GradientAngle = 90F;
        this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
        this.avGradientPanel2.Image = null;
        this.avGradientPanel2.ImageXPos = 4;
        this.avGradientPanel2.ImageYPos = 3;
        this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
        this.avGradientPanel2.Location = new System.Drawing.Point(0, 43);
        this.avGradientPanel2.Name = "avGradientPanel2";
        this.avGradientPanel2.Resizable = false;
        this.avGradientPanel2.Size = new System.Drawing.Size(352, 361);
        this.avGradientPanel2.TabIndex = 0;
        this.avGradientPanel2.Text = " ";
        this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
        this.avGradientPanel2.ThemesEnabled = true;
        this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // gbText
        // 
        this.gbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.gbText.BackColor = System.Drawing.Color.Transparent;
        this.gbText.Controls.Add(this.textEditToolBar1);
        this.gbText.Controls.Add(this.leTextIdentifier);
        this.gbText.Controls.Add(this.leTextID);
        this.gbText.Controls.Add(this.tbOriginalText);
        this.gbText.Controls.Add(this.btnUpdateText);
        this.gbText.Controls.Add(this.tbText);
        this.gbText.Controls.Add(this.cbUseText);
        this.gbText.Controls.Add(this.lblDefText);
        this.gbText.Location = new System.Drawing.Point(16, 18);
        this.gbText.MinimumSize = new System.Drawing.Size(255, 282);
        this.gbText.Name = "gbText";
        this.gbText.Size = new System.Drawing.Size(322, 330);
        this.gbText.TabIndex = 6;
        this.gbText.TabStop = false;
        this.gbText.Text = "Hodnota textu pro zvolenou jazykovou mutaci a profil";
        this.gbText.Visible = false;
        // 
        // textEditToolBar1
        // 
        this.textEditToolBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.textEditToolBar1.BackColor = System.Drawing.Color.Transparent;
        this.textEditToolBar1.Domain = null;
        this.textEditToolBar1.Enabled = false;
        this.textEditToolBar1.FormPlacementManager = null;
        this.textEditToolBar1.InsertImageEnabled = false;
        this.textEditToolBar1.LanguageManager = null;
        this.textEditToolBar1.LocalImages = null;
        this.textEditToolBar1.LocalImagesRoot = null;
        this.textEditToolBar1.Location = new System.Drawing.Point(222, 194);
        this.textEditToolBar1.Name = "textEditToolBar1";
        this.textEditToolBar1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.textEditToolBar1.Size = new System.Drawing.Size(85, 27);
        this.textEditToolBar1.TabIndex = 11;
        this.textEditToolBar1.TextBox = this.tbText;
        this.textEditToolBar1.UndoVisible = false;
        this.textEditToolBar1.OnUndoClicked += new System.EventHandler(this.textEditToolBar1_OnUndoClicked);
        this.textEditToolBar1.Load += new System.EventHandler(this.textEditToolBar1_Load);
        // 
        // tbText
        // 
        this.tbText.AcceptsReturn = true;
        this.tbText.AcceptsTab = true;
        this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tbText.ClearButtonVisible = false;
        this.tbText.ClearOnBack = false;
        this.tbText.EmptyText = "";
        this.tbText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.tbText.HtmlText = "";
        this.tbText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.tbText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
        this.tbText.LabelSpacing = 3;
        this.tbText.LabelText = "";
        this.tbText.Location = new System.Drawing.Point(12, 222);
        this.tbText.MinimumSize = new System.Drawing.Size(150, 10);
        this.tbText.Multiline = true;
        this.tbText.Name = "tbText";
        this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.tbText.Size = new System.Drawing.Size(295, 72);
        this.tbText.TabIndex = 0;
        this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
        this.tbText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        this.tbText.Leave += new System.EventHandler(this.tbText_Leave);
        // 
        // leTextIdentifier
        // 
        this.leTextIdentifier.AcceptsReturn = true;
        this.leTextIdentifier.AcceptsTab = true;
        this.leTextIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.leTextIdentifier.ClearButtonVisible = false;
        this.leTextIdentifier.ClearOnBack = false;
        this.leTextIdentifier.EmptyText = "";
        this.leTextIdentifier.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.leTextIdentifier.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
        this.leTextIdentifier.LabelSpacing = 0;
        this.leTextIdentifier.LabelText = "Idetifikator textu";
        this.leTextIdentifier.Location = new System.Drawing.Point(12, 78);
        this.leTextIdentifier.Name = "leTextIdentifier";
        this.leTextIdentifier.ReadOnly = true;
        this.leTextIdentifier.Size = new System.Drawing.Size(295, 21);
        this.leTextIdentifier.TabIndex = 8;
        this.leTextIdentifier.TextChanged += new System.EventHandler(this.leTextID_TextChanged);
        this.leTextIdentifier.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        this.leTextIdentifier.Leave += new System.EventHandler(this.leTextIdentifier_Leave);
        // 
        // leTextID
        // 
        this.leTextID.AcceptsReturn = true;
        this.leTextID.AcceptsTab = true;
        this.leTextID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.leTextID.ClearButtonVisible = false;
        this.leTextID.ClearOnBack = false;
        this.leTextID.EmptyText = "";
        this.leTextID.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.leTextID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
        this.leTextID.LabelSpacing = 0;
        this.leTextID.LabelText = "Nazev textu ve stromu";
        this.leTextID.Location = new System.Drawing.Point(12, 36);
        this.leTextID.Name = "leTextID";
        this.leTextID.ReadOnly = true;
        this.leTextID.Size = new System.Drawing.Size(295, 21);
        this.leTextID.TabIndex = 5;
        this.leTextID.TextChanged += new System.EventHandler(this.leTextID_TextChanged);
        this.leTextID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        this.leTextID.Leave += new System.EventHandler(this.leTextID_Leave);
        // 
        // tbOriginalText
        // 
        this.tbOriginalText.AcceptsReturn = true;
        this.tbOriginalText.AcceptsTab = true;
        this.tbOriginalText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tbOriginalText.ClearButtonVisible = false;
        this.tbOriginalText.ClearOnBack = false;
        this.tbOriginalText.EmptyText = "";
        this.tbOriginalText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.tbOriginalText.HtmlText = "";
        this.tbOriginalText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.tbOriginalText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
        this.tbOriginalText.LabelSpacing = 3;
        this.tbOriginalText.LabelText = "";
        this.tbOriginalText.Location = new System.Drawing.Point(12, 122);
        this.tbOriginalText.Multiline = true;
        this.tbOriginalText.Name = "tbOriginalText";
        this.tbOriginalText.ReadOnly = true;
        this.tbOriginalText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.tbOriginalText.Size = new System.Drawing.Size(295, 69);
        this.tbOriginalText.TabIndex = 2;
        this.tbOriginalText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
        this.tbOriginalText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        this.tbOriginalText.Leave += new System.EventHandler(this.tbText_Leave);
        // 
        // btnUpdateText
        // 
        this.btnUpdateText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnUpdateText.BackColor = System.Drawing.SystemColors.ButtonFace;
        this.btnUpdateText.Location = new System.Drawing.Point(12, 300);
        this.btnUpdateText.Name = "btnUpdateText";
        this.btnUpdateText.Size = new System.Drawing.Size(117, 21);
        this.btnUpdateText.TabIndex = 1;
        this.btnUpdateText.Text = "Upravit text";
        this.btnUpdateText.UseVisualStyleBackColor = false;
        this.btnUpdateText.Click += new System.EventHandler(this.btnUpdateText_Click);
        this.btnUpdateText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        // 
        // cbUseText
        // 
        this.cbUseText.AutoSize = true;
        this.cbUseText.Location = new System.Drawing.Point(12, 204);
        this.cbUseText.Name = "cbUseText";
        this.cbUseText.Size = new System.Drawing.Size(112, 17);
        this.cbUseText.TabIndex = 4;
        this.cbUseText.Text = "Pouzit vlastni text";
        this.cbUseText.UseVisualStyleBackColor = true;
        this.cbUseText.CheckedChanged += new System.EventHandler(this.cbUseText_CheckedChanged);
        this.cbUseText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        // 
        // lblDefText
        // 
        this.lblDefText.AutoSize = true;
        this.lblDefText.Location = new System.Drawing.Point(12, 107);
        this.lblDefText.Name = "lblDefText";
        this.lblDefText.Size = new System.Drawing.Size(10, 13);
        this.lblDefText.TabIndex = 3;
        this.lblDefText.Text = " ";
        this.lblDefText.Visible = false;
        // 
        // toolStrip2
        // 
        this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsSearchLabel,
        this.tsSearch,
        this.btnSearch,
        this.toolStripSeparator2,
        this.toolStripSeparator1,
        this.tpSlimText,
        this.tsSelView,
        this.tsAddText,
        this.tsRemoveText});
        this.toolStrip2.Location = new System.Drawing.Point(0, 43);
        this.toolStrip2.Name = "toolStrip2";
        this.toolStrip2.Size = new System.Drawing.Size(345, 27);
        this.toolStrip2.TabIndex = 7;
        this.toolStrip2.Text = "toolStrip2";
        this.toolStrip2.Visible = false;
        this.toolStrip2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        // 
        // tsSearchLabel
        // 
        this.tsSearchLabel.Name = "tsSearchLabel";
        this.tsSearchLabel.Size = new System.Drawing.Size(86, 24);
        this.tsSearchLabel.Text = "toolStripLabel1";
        this.tsSearchLabel.Click += new System.EventHandler(this.tsSearchLabel_Click);
        // 
        // tsSearch
        // 
        this.tsSearch.Name = "tsSearch";
        this.tsSearch.Size = new System.Drawing.Size(150, 27);
        this.tsSearch.Enter += new System.EventHandler(this.tsSearch_Enter);
        this.tsSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsSearch_KeyDown);
        // 
        // btnSearch
        // 
        this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Size = new System.Drawing.Size(46, 24);
        this.btnSearch.Text = "Hledat";
        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
        // 
        // tpSlimText
        // 
        this.tpSlimText.Name = "tpSlimText";
        this.tpSlimText.Size = new System.Drawing.Size(86, 15);
        this.tpSlimText.Text = "toolStripLabel1";
        // 
        // tsSelView
        // 
        this.tsSelView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tsSelView.Name = "tsSelView";
        this.tsSelView.Size = new System.Drawing.Size(121, 23);
        this.tsSelView.SelectedIndexChanged += new System.EventHandler(this.tsSelView_SelectedIndexChanged_1);
        // 
        // tsAddText
        // 
        this.tsAddText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.tsAddText.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsAddText.Name = "tsAddText";
        this.tsAddText.Size = new System.Drawing.Size(65, 19);
        this.tsAddText.Text = "Přidat text";
        this.tsAddText.Visible = false;
        this.tsAddText.Click += new System.EventHandler(this.btnAddText_Click);
        // 
        // tsRemoveText
        // 
        this.tsRemoveText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.tsRemoveText.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsRemoveText.Name = "tsRemoveText";
        this.tsRemoveText.Size = new System.Drawing.Size(83, 19);
        this.tsRemoveText.Text = "Odstranit text";
        this.tsRemoveText.Visible = false;
        this.tsRemoveText.Click += new System.EventHandler(this.btnDeleteText_Click);
        // 
        // tpSlimTextEdit
        // 
        this.tpSlimTextEdit.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.tpSlimTextEdit.BackgroundImageEnabled = false;
        this.tpSlimTextEdit.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.tpSlimTextEdit.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.tpSlimTextEdit.Dock = System.Windows.Forms.DockStyle.Top;
        this.tpSlimTextEdit.DoubleBufferedEnabled = true;
        this.tpSlimTextEdit.DrawBottomLine = true;
        this.tpSlimTextEdit.DrawGradient = true;
        this.tpSlimTextEdit.DrawLeftLine = true;
        this.tpSlimTextEdit.DrawRightLine = true;
        this.tpSlimTextEdit.DrawTopLine = true;
        this.tpSlimTextEdit.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
        this.tpSlimTextEdit.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
        this.tpSlimTextEdit.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
        this.tpSlimTextEdit.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
        this.tpSlimTextEdit.GradientAngle = 90F;
        this.tpSlimTextEdit.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
        this.tpSlimTextEdit.Image = null;
        this.tpSlimTextEdit.ImageXPos = 4;
        this.tpSlimTextEdit.ImageYPos = 3;
        this.tpSlimTextEdit.InnerMargin = new System.Windows.Forms.Padding(0);
        this.tpSlimTextEdit.Location = new System.Drawing.Point(0, 24);
        this.tpSlimTextEdit.Name = "tpSlimTextEdit";
        this.tpSlimTextEdit.Resizable = false;
        this.tpSlimTextEdit.Size = new System.Drawing.Size(352, 19);
        this.tpSlimTextEdit.TabIndex = 5;
        this.tpSlimTextEdit.Text = "avThinPanel1";
        this.tpSlimTextEdit.TextMargin = new System.Windows.Forms.Padding(0);
        this.tpSlimTextEdit.ThemesEnabled = true;
        this.tpSlimTextEdit.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // tpText
        // 
        this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
        this.tpText.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.tpText.BackgroundImageEnabled = false;
        this.tpText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.tpText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.tpText.Dock = System.Windows.Forms.DockStyle.Top;
        this.tpText.DoubleBufferedEnabled = true;
        this.tpText.DrawBottomLine = false;
        this.tpText.DrawGradient = false;
        this.tpText.DrawLeftLine = true;
        this.tpText.DrawRightLine = true;
        this.tpText.DrawTopLine = true;
        this.tpText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
        this.tpText.ForeColor = System.Drawing.Color.White;
        this.tpText.FrameBottomColor = System.Drawing.Color.Gray;
        this.tpText.FrameLeftColor = System.Drawing.Color.Gray;
        this.tpText.FrameRightColor = System.Drawing.Color.Gray;
        this.tpText.FrameTopColor = System.Drawing.Color.Gray;
        this.tpText.GradientAngle = 90F;
        this.tpText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
        this.tpText.Image = null;
        this.tpText.ImageXPos = 4;
        this.tpText.ImageYPos = 3;
        this.tpText.InnerMargin = new System.Windows.Forms.Padding(0);
        this.tpText.Location = new System.Drawing.Point(0, 0);
        this.tpText.Name = "tpText";
        this.tpText.Resizable = false;
        this.tpText.Size = new System.Drawing.Size(352, 24);
        this.tpText.TabIndex = 2;
        this.tpText.Text = "Struktura";
        this.tpText.TextMargin = new System.Windows.Forms.Padding(0);
        this.tpText.ThemesEnabled = true;
        this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // ilImages
        // 
        this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
        this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
        this.ilImages.Images.SetKeyName(0, "kostka_small_bw.png");
        this.ilImages.Images.SetKeyName(1, "kostka_small.png");
        this.ilImages.Images.SetKeyName(2, "kostka_small_orange.png");
        this.ilImages.Images.SetKeyName(3, "outlook_slozka.png");
        this.ilImages.Images.SetKeyName(4, "kostka_red.png");
        // 
        // avGradientPanel1
        // 
        this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.avGradientPanel1.BackgroundImageEnabled = false;
        this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.avGradientPanel1.Controls.Add(this.panel1);
        this.avGradientPanel1.Controls.Add(this.panel2);
        this.avGradientPanel1.Controls.Add(this.tpSlimProfile);
        this.avGradientPanel1.Controls.Add(this.tpStructure);
        this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Left;
        this.avGradientPanel1.DoubleBufferedEnabled = true;
        this.avGradientPanel1.DrawBottomLine = true;
        this.avGradientPanel1.DrawGradient = true;
        this.avGradientPanel1.DrawLeftLine = true;
        this.avGradientPanel1.DrawRightLine = true;
        this.avGradientPanel1.DrawTopLine = true;
        this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
        this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
        this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
        this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
        this.avGradientPanel1.GradientAngle = 90F;
        this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
        this.avGradientPanel1.Image = null;
        this.avGradientPanel1.ImageXPos = 4;
        this.avGradientPanel1.ImageYPos = 3;
        this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
        this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
        this.avGradientPanel1.Name = "avGradientPanel1";
        this.avGradientPanel1.Resizable = false;
        this.avGradientPanel1.Size = new System.Drawing.Size(234, 404);
        this.avGradientPanel1.TabIndex = 4;
        this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
        this.avGradientPanel1.ThemesEnabled = true;
        this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.Transparent;
        this.panel1.Controls.Add(this.panel3);
        this.panel1.Controls.Add(this.toolStrip1);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 75);
        this.panel1.Name = "panel1";
        this.panel1.Padding = new System.Windows.Forms.Padding(1);
        this.panel1.Size = new System.Drawing.Size(234, 329);
        this.panel1.TabIndex = 5;
        // 
        // panel3
        // 
        this.panel3.Controls.Add(this.tvTexts);
        this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel3.Location = new System.Drawing.Point(1, 1);
        this.panel3.Name = "panel3";
        this.panel3.Size = new System.Drawing.Size(232, 327);
        this.panel3.TabIndex = 13;
        // 
        // tvTexts
        // 
        this.tvTexts.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tvTexts.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvTexts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.tvTexts.HideSelection = false;
        this.tvTexts.ImageIndex = 0;
        this.tvTexts.ImageList = this.ilImages;
        this.tvTexts.Location = new System.Drawing.Point(0, 0);
        this.tvTexts.Name = "tvTexts";
        this.tvTexts.SelectedImageIndex = 0;
        this.tvTexts.ShowLines = false;
        this.tvTexts.Size = new System.Drawing.Size(232, 327);
        this.tvTexts.TabIndex = 0;
        this.tvTexts.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvTexts_BeforeSelect);
        this.tvTexts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTexts_AfterSelect);
        this.tvTexts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        this.tvTexts.MouseHover += new System.EventHandler(this.tvTexts_MouseHover);
        // 
        // toolStrip1
        // 
        this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.btnAddText,
        this.btnDeleteText});
        this.toolStrip1.Location = new System.Drawing.Point(1, 20);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new System.Drawing.Size(214, 25);
        this.toolStrip1.TabIndex = 11;
        this.toolStrip1.Text = "toolStrip1";
        this.toolStrip1.Visible = false;
        // 
        // btnAddText
        // 
        this.btnAddText.Enabled = false;
        this.btnAddText.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnAddText.Name = "btnAddText";
        this.btnAddText.Size = new System.Drawing.Size(65, 22);
        this.btnAddText.Text = "Pridat text";
        this.btnAddText.Visible = false;
        this.btnAddText.Click += new System.EventHandler(this.btnAddText_Click);
        // 
        // btnDeleteText
        // 
        this.btnDeleteText.Enabled = false;
        this.btnDeleteText.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnDeleteText.Name = "btnDeleteText";
        this.btnDeleteText.Size = new System.Drawing.Size(83, 22);
        this.btnDeleteText.Text = "Odstranit text";
        this.btnDeleteText.Visible = false;
        this.btnDeleteText.Click += new System.EventHandler(this.btnDeleteText_Click);
        // 
        // panel2
        // 
        this.panel2.BackColor = System.Drawing.Color.Transparent;
        this.panel2.Controls.Add(this.cbProfiles);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel2.Location = new System.Drawing.Point(0, 43);
        this.panel2.Name = "panel2";
        this.panel2.Padding = new System.Windows.Forms.Padding(1);
        this.panel2.Size = new System.Drawing.Size(234, 32);
        this.panel2.TabIndex = 8;
        // 
        // cbProfiles
        // 
        this.cbProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbProfiles.FormattingEnabled = true;
        this.cbProfiles.Location = new System.Drawing.Point(7, 7);
        this.cbProfiles.Name = "cbProfiles";
        this.cbProfiles.Size = new System.Drawing.Size(221, 21);
        this.cbProfiles.TabIndex = 5;
        this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
        this.cbProfiles.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProfiles_Format);
        // 
        // tpSlimProfile
        // 
        this.tpSlimProfile.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.tpSlimProfile.BackgroundImageEnabled = false;
        this.tpSlimProfile.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.tpSlimProfile.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.tpSlimProfile.Dock = System.Windows.Forms.DockStyle.Top;
        this.tpSlimProfile.DoubleBufferedEnabled = true;
        this.tpSlimProfile.DrawBottomLine = true;
        this.tpSlimProfile.DrawGradient = true;
        this.tpSlimProfile.DrawLeftLine = true;
        this.tpSlimProfile.DrawRightLine = true;
        this.tpSlimProfile.DrawTopLine = true;
        this.tpSlimProfile.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
        this.tpSlimProfile.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
        this.tpSlimProfile.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
        this.tpSlimProfile.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
        this.tpSlimProfile.GradientAngle = 90F;
        this.tpSlimProfile.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
        this.tpSlimProfile.Image = null;
        this.tpSlimProfile.ImageXPos = 4;
        this.tpSlimProfile.ImageYPos = 3;
        this.tpSlimProfile.InnerMargin = new System.Windows.Forms.Padding(0);
        this.tpSlimProfile.Location = new System.Drawing.Point(0, 24);
        this.tpSlimProfile.Name = "tpSlimProfile";
        this.tpSlimProfile.Resizable = false;
        this.tpSlimProfile.Size = new System.Drawing.Size(234, 19);
        this.tpSlimProfile.TabIndex = 4;
        this.tpSlimProfile.Text = "avThinPanel1";
        this.tpSlimProfile.TextMargin = new System.Windows.Forms.Padding(0);
        this.tpSlimProfile.ThemesEnabled = true;
        this.tpSlimProfile.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // tpStructure
        // 
        this.tpStructure.BackColor = System.Drawing.SystemColors.ControlDark;
        this.tpStructure.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
        this.tpStructure.BackgroundImageEnabled = false;
        this.tpStructure.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
        this.tpStructure.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
        this.tpStructure.Dock = System.Windows.Forms.DockStyle.Top;
        this.tpStructure.DoubleBufferedEnabled = true;
        this.tpStructure.DrawBottomLine = false;
        this.tpStructure.DrawGradient = false;
        this.tpStructure.DrawLeftLine = true;
        this.tpStructure.DrawRightLine = true;
        this.tpStructure.DrawTopLine = true;
        this.tpStructure.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
        this.tpStructure.ForeColor = System.Drawing.Color.White;
        this.tpStructure.FrameBottomColor = System.Drawing.Color.Gray;
        this.tpStructure.FrameLeftColor = System.Drawing.Color.Gray;
        this.tpStructure.FrameRightColor = System.Drawing.Color.Gray;
        this.tpStructure.FrameTopColor = System.Drawing.Color.Gray;
        this.tpStructure.GradientAngle = 90F;
        this.tpStructure.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
        this.tpStructure.Image = null;
        this.tpStructure.ImageXPos = 4;
        this.tpStructure.ImageYPos = 3;
        this.tpStructure.InnerMargin = new System.Windows.Forms.Padding(0);
        this.tpStructure.Location = new System.Drawing.Point(0, 0);
        this.tpStructure.Name = "tpStructure";
        this.tpStructure.Resizable = false;
        this.tpStructure.Size = new System.Drawing.Size(234, 24);
        this.tpStructure.TabIndex = 1;
        this.tpStructure.Text = "Struktura";
        this.tpStructure.TextMargin = new System.Windows.Forms.Padding(0);
        this.tpStructure.ThemesEnabled = true;
        this.tpStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
        // 
        // TextGroupControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.pnlClientArea);
        this.Controls.Add(this.splitter1);
        this.Controls.Add(this.avGradientPanel1);
        this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.Name = "TextGroupControl";
        this.Size = new System.Drawing.Size(589, 404);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
        this.pnlClientArea.ResumeLayout(false);
        this.pnlClientArea.PerformLayout();
        this.avGradientPanel2.ResumeLayout(false);
        this.gbText.ResumeLayout(false);
        this.gbText.PerformLayout();
        this.toolStrip2.ResumeLayout(false);
        this.toolStrip2.PerformLayout();
        this.avGradientPanel1.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panel3.ResumeLayout(false);
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion

  }
}
