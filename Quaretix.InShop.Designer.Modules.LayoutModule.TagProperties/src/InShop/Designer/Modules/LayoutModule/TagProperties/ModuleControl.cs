/*
 * Lets a user browse layout tag groups and their tags in a tree, view each tag's properties in a
 * grid and change their values, for the active profile. The constructor creates the layout module
 * and loads profiles, and LoadTags builds the tree. Selecting a tree node (tvTexts_AfterSelect)
 * either lists a group's tags in lvGroups or fills dgProps through ShowTagProperties. Edits go
 * through DoEditItem (dialog) or the context menu (updatePropertyValue); both save the tag group,
 * repaint the row and cascade read-only state to dependent rows. Shared caches decide what is
 * shown: _usedTemplates (template sets used by any profile's skins), templateOptionsProvider
 * (visibility rules from a config file), and hintXml/_newNodes (per-language hints, dependency
 * rules, warnings and "new" markers), each loaded lazily. When the selected group switches, an
 * asynchronous web-service check compares the server's last change time with the local one and
 * offers a download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.UI;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc;
using Quaretix.InShop.ApplicationDesigner;
using Quaretix.InShop.Designer.LinkCaller;
using Quaretix.InShop.LanguageManager;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using System.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI;
using System.Net;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
	using TagProperties = Quaretix.InShop.LayoutModule.TagProperties;
	using Profile = Quaretix.InShop.LayoutModule.Profile;

	/// <summary>
	/// Each filled grid row carries its TagProperties in Row.Tag, and each tree node carries a
	/// TagGroups (level 0) or a Tag (level 1) in TreeNode.Tag; most handlers depend on these
	/// pairings.
	/// </summary>
	public class ModuleControl : System.Windows.Forms.UserControl
	{
		#region variables
		/// <summary>
		/// Created in CreateComponentsEx and also published as InstanceInfo.LayoutModule; it is the
		/// source of profiles and tag groups for the tree and for generateTagListFile.
		/// </summary>
		private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
		/// <summary>
		/// Filled by LoadProfiles; getUsedTemplateSets reads its own fresh collection rather than
		/// this field.
		/// </summary>
		private Quaretix.InShop.LayoutModule.ProfileCollection profiles;
		/// <summary>
		/// Chosen from cbProfiles or taken as the only profile; LoadTags writes it to
		/// BusinessCore.ActiveProfile before reading tag groups, so values shown in the grid belong
		/// to this profile.
		/// </summary>
		private Profile SelectedProfile;

		#region informace z pomocného xml
		/// <summary>
		/// Stays null until EnsureHintXmlLoaded runs; after a failed or missing load it is an empty
		/// document, so XPath lookups on it return null instead of throwing.
		/// </summary>
		private XmlDocument hintXml = null;
		private Dictionary<string, DateTime> _newNodes;
		/// <summary>
		/// Null until EnsureTemplateOptionsXmlLoaded; when its Loaded flag is false, the visibility
		/// checks treat every group, tag and property as visible.
		/// </summary>
		private TemplateOptionsProvider templateOptionsProvider;
		/// <summary>
		/// Hint text of the selected tag, or of its group when the tag has none; empty while a
		/// group node is selected. updateInfoPanelForProperty uses it as the first part of the info
		/// panel text.
		/// </summary>
		private string _tagInfo;
		#endregion

		#endregion
		/// <summary>
		/// The order of steps matters: CreateComponentsEx must run before LoadProfiles, which uses
		/// layoutModule, and ReadOnly must be set before UpdateGUI, which makes the grid read-only
		/// and shows a warning.
		/// </summary>
		public ModuleControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			CreateComponentsEx();
			// Users without the "MANAGER.SETTING.CHANGE" permission get a read-only view: the
			// grid, the edit dialog and the context menu all check this flag.
			ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");

			// With one profile this loads the tree directly; with more, setting the combo's index
			// fires cbProfiles_SelectedIndexChanged, which loads it.
			LoadProfiles();

			UpdateGUI();

			// Inserted at index 0 so the data-exchange buttons come first on toolStrip1, ahead of
			// any designer-placed items.
			DataExchangeStrip strip = new DataExchangeStrip();
			this.toolStrip1.Items.Insert(0, strip);
			// Configures the strip for "WEBCONFIG" data: full download and full or changed upload
			// are offered, downloading only changes is not, and sync is off.
			DataExchangeStrip.SyncStructure structure = new DataExchangeStrip.SyncStructure();
			structure.DownloadAll = true;
			structure.SyncType = "WEBCONFIG";
			structure.UploadAll = true;
			structure.UploadChanges = true;
			structure.DownloadChanges = false;
			structure.SyncEnabled = false;
			
			strip.Infrastructure = InstanceInfo.Infrastructure;
			strip.LoadStrips(structure);

			_treeNodesTable = new Dictionary<string, TreeNode>();

			// Only InfoPanelVisible is restored by LoadSettings through FormPlacementManager;
			// further property names could be listed here separated by ';'.
			PropertiesToLoad = "InfoPanelVisible".Split(new char[] { ';' });
		}
		#region client
		/// <summary>
		/// Set once in the constructor from the permission check; when true, DoEditItem returns
		/// early and contextMenuStrip1_Opening cancels the menu.
		/// </summary>
		public bool ReadOnly { get; set; }
		#endregion

		/// <summary>
		/// property visibility of infopanel
		/// </summary>
		public bool InfoPanelVisible
		{
			// This is the user's preference only; the panel itself is shown only when there is
			// also info text (_isInfo).
			get { return this._infoPanelVisible; }
			set { setInfoPanelVisible(value); }
		}

		/// <summary>
		/// Rebuilds the grid for the remembered tag without hidden properties; does nothing while a
		/// group node is selected, since fillGroupsInView clears _selectedTag.
		/// </summary>
		public void RefreshCurrentTag()
		{
			if (_selectedTag != null)
				ShowTagProperties(_selectedTag, false);
		}

		/// <summary>
		/// Stores the preference and, only when there is info text, swaps the panel and the button
		/// that reopens it, so exactly one of them is visible. The preference is saved on every
		/// change, then the grid panel is moved to fit.
		/// </summary>
		private void setInfoPanelVisible(bool value)
		{
			_infoPanelVisible = value;
			if (_isInfo)
			{
				this.infoPanel.Visible = value;
				this.btnShowInfoPanel.Visible = !value;
			}

            SaveSettings();
			updatePanelPropsPosition();
		}

		/// <summary>
		/// Without info text both the panel and the reopen button are hidden regardless of the
		/// preference; with text, the preference decides which of the two shows.
		/// </summary>
		private void setIsInfo(bool value)
		{
			_isInfo = value;
			if (!_isInfo)
			{
				this.infoPanel.Visible = false;
				this.btnShowInfoPanel.Visible = false;
			}
			else
			{
			    this.btnShowInfoPanel.Visible = !this._infoPanelVisible;
				this.infoPanel.Visible = this._infoPanelVisible;
			}

			updatePanelPropsPosition();
		}

        /// <summary>
        /// Names of this control's properties that FormPlacementManager restores in LoadSettings.
        /// </summary>
        public string[] PropertiesToLoad { get; set; }

		
		/// <summary>
		/// Builds the layout module from the shared infrastructure services and publishes it, so
		/// code that reads InstanceInfo.LayoutModule (such as getCurrentTemplateSet) uses this same
		/// instance.
		/// </summary>
		private void CreateComponentsEx()
		{
			layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject,
				InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);

			InstanceInfo.LayoutModule = layoutModule;
		}

        /// <summary>
        /// Resolves the template set that defaults and value checks are evaluated against: active
        /// skin, else the default skin of the active profile (or of the default profile), then that
        /// skin's TemplateSet, falling back to its DefaultTemplateSet.
        /// </summary>
        private TemplateSet getCurrentTemplateSet()
        { 
            // The business core exposes the skin and profile through other types, so the cast goes
            // through object to reach the layout-module types.
            var activeSkin = (Skin)(object)InstanceInfo.Infrastructure.BusinessCore.ActiveSkin;
            //pokud není aktivní skin, berem výchozí z profilu
            if (activeSkin == null)
            { 
                var profile = (Profile)(object)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile;
                if (profile == null)
                    profile = InstanceInfo.LayoutModule.GetDefaultProfile();

                activeSkin = InstanceInfo.LayoutModule.GetDefaultSkin(profile);
            }

            var templates = activeSkin.TemplateSet;

            if (templates == null)
                templates = activeSkin.DefaultTemplateSet;

            return templates;
        }

		#region Configuration saving/restoring handling

		/// <summary>
		/// Restores saved properties, then reloads the tree only if the set of used template sets
		/// changed since the cached list was built, because those sets decide which groups, tags
		/// and properties are visible. Nothing is reloaded while the cache is still null.
		/// </summary>
		public void LoadSettings()
		{
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, null, this.PropertiesToLoad);

            bool usedTemplatesChanged = false;
            if (_usedTemplates != null)
            {
                var newTemplates = getUsedTemplateSets();
                usedTemplatesChanged = !equalsTemplateSets(_usedTemplates, newTemplates);
            }
            if (usedTemplatesChanged)
            {
                // Clearing the cache forces the visibility checks inside LoadTags to recompute it;
                // the current tag's IDTag is passed as the key to preselect again.
                _usedTemplates = null;
                if (_selectedTag != null)
                    LoadTags(_selectedTag.IDTag);
                else
                    LoadTags();
            }
            
		}

        /// <summary>
        /// Order-sensitive comparison by IDTemplateSet; a null list on either side counts as
        /// different. Example: sets with IDs [1, 2] against [2, 1] return false, and a reload
        /// follows.
        /// </summary>
        private bool equalsTemplateSets(List<TemplateSet> list1, List<TemplateSet> list2)
        {
            if (list1 == null || list2 == null)
                return false;
            
            if (list1.Count != list2.Count)
                return false;
            
            for (int i = 0; i < list1.Count; i++)
            {
                if (list1[i].IDTemplateSet != list2[i].IDTemplateSet)
                    return false;
            }
            return true;
        }

		/// <summary>
		/// Persists this control's placement properties, including InfoPanelVisible; called on
		/// every change of that preference.
		/// </summary>
		public void SaveSettings()
		{
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, null);
		}
		#endregion
		#region Work handling

		/// <summary>
		/// Places the property panel under the info panel with a 10-pixel gap, or at the fixed top
		/// of 79 when the info panel is hidden, and stretches it to 10 pixels above the parent's
		/// bottom. Example: info panel at Top 68 with Height 78 gives Top 156; with a parent client
		/// height of 473 the panel gets Height 307.
		/// </summary>
		private void updatePanelPropsPosition()
		{
			if (this.infoPanel.Visible)
			{
				pnlProps.Top = infoPanel.Top + infoPanel.Height + 10;
			}
			else
				pnlProps.Top = 79;
			pnlProps.Height = pnlProps.Parent.ClientSize.Height - pnlProps.Top - 10;
		}

		/// <summary>
		/// Localizes captions and grid headers. tpText.Tag keeps the bare caption so
		/// tvTexts_AfterSelect can rebuild "caption + node text" on each selection without the
		/// previous node's name piling up.
		/// </summary>
		private void UpdateGUI()
		{
			tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1146);
			tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1128);
			tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1148);
			tpText.Tag = InstanceInfo.Infrastructure.LanguageManager.GetString(1148);
			tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1149);//Upravit
			tpSlimText.Text = String.Empty;
			// Grid columns by index: 0 property description, 1 user-language text, 2 value, 3 the
			// "…" edit button whose header stays empty.
			dgProps.Columns[0].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(1144);
			dgProps.Columns[1].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(1242);
			dgProps.Columns[2].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(1145);
			dgProps.Columns[3].HeaderText = String.Empty;
		    toolTip1.SetToolTip(this.btnShowInfoPanel, InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.btnShowInfoPanel.ToolTip"));
			this.lblSelectSubgroup.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.lblSelectSubGroup");
			Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);

			infoPanel.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
			infoPanel.DefaultParagraphBottomMargin = 5;
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("Normal", this, "LayoutModuleConfigTagProperties");

			// In read-only mode the grid is locked and a strong warning is shown for 60 seconds.
			if (this.ReadOnly)
			{
				dgProps.ReadOnly = true;
				this.warningPanel1.AddTempStrongWarning(getText("warningReadOnlyAccess"), null, null, null, new TimeSpan(0,0,60));
			}
		}

		/// <summary>
		/// Looks up the key under the "LayoutModuleConfigTagProperties." prefix; without a language
		/// manager it returns the bare key so callers still get a non-null string.
		/// </summary>
		private string getText(string key)
		{
			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
				return InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties." + key);
			else
				return key;
		}

		/// <summary>
		/// Also fires when LoadProfiles sets SelectedIndex to 0, which is how the tree is first
		/// loaded when there are several profiles.
		/// </summary>
		private void cbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectedProfile = cbProfiles.SelectedItem as Profile;
			LoadTags();
		}

		/// <summary>
		/// With exactly one profile the profile picker is hidden and that profile is used;
		/// otherwise the picker is filled and its first entry selected. With zero profiles the
		/// empty picker is shown and no tree is loaded.
		/// </summary>
		private void LoadProfiles()
		{
			profiles = layoutModule.GetProfiles();

			if (profiles.Count == 1)
			{
				SelectedProfile = profiles[0] as Profile;
				this.tpSlimProfile.Visible = false;
				this.panel2.Visible = false;
				LoadTags();
			}
			else
			{
				//profily jsou 2 a vice
				this.tpSlimProfile.Visible = true;
				this.panel2.Visible = true;
				cbProfiles.Visible = true;
				// BeginUpdate/EndUpdate in try/finally keeps the combo from redrawing per added
				// item and re-enables drawing even if filling fails.
				cbProfiles.BeginUpdate();
				try
				{
					cbProfiles.Items.Clear();
					for (int i = 0; i <= profiles.Count - 1; i++)
						cbProfiles.Items.Add(profiles[i]);

					if (profiles.Count > 0)
					{
						cbProfiles.SelectedIndex = 0;
						SelectedProfile = cbProfiles.SelectedItem as Profile;
					}
				}
				finally
				{
					cbProfiles.EndUpdate();
				}
			}
		}

        /// <summary>
        /// Collects skins referenced by every profile's skin usage conditions, deduplicated by
        /// IDSkin, then their template sets deduplicated by IDTemplateSet. Skins without a
        /// TemplateSet contribute nothing. Example: conditions using skins 5, 7 and 5 again, where
        /// both skins use set 2, yield a one-element list.
        /// </summary>
        private List<TemplateSet> getUsedTemplateSets()
        { 
            var list = new List<TemplateSet>();
            var dict = new Dictionary<int, bool>();

            var allSkins = new Dictionary<int, Skin>();

            Quaretix.InShop.LayoutModule.ProfileCollection profiles = layoutModule.GetProfiles();
            foreach (Profile profile in profiles)
            { 
                foreach (SkinUsageCondition soc in profile.AllSkinUsageConditions)
                {
                    if (!allSkins.ContainsKey(soc.IDSkin))
                        allSkins.Add(soc.IDSkin, soc.Skin);
                }
            }
            
            foreach (var idSkin in allSkins.Keys)
            { 
                var skin = allSkins[idSkin];
                if (skin.TemplateSet != null)
                { 
                    if (!dict.ContainsKey(skin.TemplateSet.IDTemplateSet))
                    {
                        list.Add(skin.TemplateSet);
                        dict.Add(skin.TemplateSet.IDTemplateSet, true);
                    }
                }
            }
            return list;
        }

		/// <summary>
		/// Case-insensitive match of a template set name against the cached used sets, filling the
		/// cache on first use.
		/// </summary>
		private bool isUsedTemplate(string name)
		{
            if (_usedTemplates == null)
                _usedTemplates = getUsedTemplateSets();

            foreach (var templateSet in _usedTemplates)
            { 
                //nalezena odpovídající šablona
                if (templateSet.Name.ToLower() == name.ToLower())
                    return true;
            }

            return false;
		}

		/// <summary>
		/// Clears _allTagsLoaded so the overload below rebuilds the whole tree, then tries to
		/// reselect the remembered group and tag.
		/// </summary>
		public void LoadTags()
		{
            _allTagsLoaded = false;
            LoadTags(_selectedGroup, _selectedTag, null);
		}

        /// <summary>
        /// Fills the treeview according to the tag group, the tag and the property.
        /// </summary>
        /// <param name="selectedGroup"></param>
        /// <param name="selectedTag"></param>
        /// <param name="selectedProperty"></param>
        public void LoadTags(TagGroups selectedGroup, Tag selectedTag, TagProperties selectedProperty)
        {
            if (!_allTagsLoaded)
                LoadTags(-1);
            
            _usedTemplates = getUsedTemplateSets();
            //selectedGroup je pro ziskani identifikatoru
            //selectedTag je pro nalezeni a selectnuti TreeNode
            if (selectedGroup != null || selectedTag != null)
            {
                // The remembered group and tag are cleared before the node is selected, so
                // tvTexts_AfterSelect sets them again from the node that is actually selected;
                // _showProperty tells ShowTagProperties which row to make current.
                var selectedNode = findSelectedNode(tvTags.Nodes, selectedGroup, selectedTag);
                //pokud se selectedGroup a selectedTag liší od nového, pak by se mělo brát z nového node
                _selectedGroup = null;
                _selectedTag = null;
                _showProperty = selectedProperty;
                tvTags.SelectedNode = selectedNode;
            }

            // Falls back to the first root node, so after loading a non-empty tree something is
            // selected and the right-hand pane is filled.
            if (tvTags.SelectedNode == null)
            {
                if (tvTags.Nodes.Count > 0)
                    tvTags.SelectedNode = tvTags.Nodes[0];
            }
        }

        /// <summary>
        /// Fills the treeview according to the tag group, the tag and the property.
        /// </summary>
        /// <param name="selectedGroup"></param>
        /// <param name="selectedTag"></param>
        /// <param name="selectedProperty"></param>
        public void LoadTags(string selectedGroup, string selectedTag, TagProperties selectedProperty)
        {
            if (!_allTagsLoaded)
                LoadTags(-1);
            
            _usedTemplates = getUsedTemplateSets();
            //selectedGroup je pro ziskani identifikatoru
            //selectedTag je pro nalezeni a selectnuti TreeNode
            if (selectedGroup != null || selectedTag != null)
            {
                var selectedNode = findSelectedNode(tvTags.Nodes, selectedGroup, selectedTag);
                //pokud se selectedGroup a selectedTag liší od nového, pak by se mělo brát z nového node
                _selectedGroup = null;
                _selectedTag = null;
                _showProperty = selectedProperty;
                tvTags.SelectedNode = selectedNode;
            }

            if (tvTags.SelectedNode == null)
            {
                if (tvTags.Nodes.Count > 0)
                    tvTags.SelectedNode = tvTags.Nodes[0];
            }
        }

        

		/// <summary>
		/// Derives the group from the tag when only a tag is given, then scans this level: a
		/// matching group node is returned, or only its children are searched for the tag; tag
		/// nodes match by IDTag. If nothing matches here, every child collection is searched
		/// recursively. Returns null when neither is given or nothing matches.
		/// </summary>
		public TreeNode findSelectedNode(TreeNodeCollection nodes, TagGroups selectedGroup, Tag selectedTag)
		{
			//nothing is selected
			if (selectedGroup == null && selectedTag == null)
				return null;
			//jen tag je vybrán
			if (selectedGroup == null && selectedTag != null)
				selectedGroup = selectedTag.TagGroups;

			//group je vybrána
			foreach(TreeNode node in nodes)
			{
				if (node.Tag is TagGroups)
				{
					var group = (TagGroups)(node.Tag);
					//nalezeli jsme vybraný group
					if (group.IDTagGroups == selectedGroup.IDTagGroups)
					{
						//prohledání children - nalezení selectedTag
						if (selectedTag == null)
							return node;

						TreeNode result = findSelectedNode(node.Nodes, selectedGroup, selectedTag);
						return result;
					}
				}
				if (node.Tag is Tag && selectedTag != null)
				{
					var tag = (Tag)(node.Tag);
					if (tag.IDTag == selectedTag.IDTag)
						return node;
				}

			}
			//hledá se v children
			foreach (TreeNode node in nodes)
			{
				if (node.Nodes.Count > 0)
				{
					TreeNode result = findSelectedNode(node.Nodes, selectedGroup, selectedTag);
					if (result != null)
						return result;
				}
			}

			return null;

		}

        /// <summary>
        /// First tries the lowercase key cached during LoadTags, then walks the tree comparing
        /// names case-insensitively. Example: ("Header", "Logo") looks up "header/logo"; ("Header",
        /// null) looks up "header". An empty group name returns null.
        /// </summary>
        public TreeNode findSelectedNode(TreeNodeCollection nodes, string groupName, string tagName)
        {
            if (string.IsNullOrEmpty(groupName))
                return null;
            TreeNode result;
            string nodeKey = groupName.ToLower();

            if (!string.IsNullOrEmpty(tagName))
                nodeKey += "/" + tagName.ToLower();
            
            if (_treeNodesTable.ContainsKey(nodeKey))
                return _treeNodesTable[nodeKey];
            
            //group je vybrána
            foreach(TreeNode node in nodes)
            {
                if (node.Tag is TagGroups)
                {
                    var tagGroup = (TagGroups)(node.Tag);
                    //nalezeli jsme vybraný group
                    if (String.Compare(tagGroup.Name, groupName, true) == 0)
                    {
                        //prohledání children - nalezení selectedTag
                        if (string.IsNullOrEmpty(tagName))
                            return node;

                        result = findSelectedNode(node.Nodes, groupName, tagName);
                        return result;
                    }
                }
                if (node.Tag is Tag && !String.IsNullOrEmpty(tagName))
                {
                    var tag = (Tag)(node.Tag);
                    if (String.Compare(tag.Name, tagName, true) == 0)
                        return node;
                }

            }
            //hledá se v children
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    result = findSelectedNode(node.Nodes, groupName, tagName);
                    if (result != null)
                        return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Full, unfiltered rebuild that preselects the tag with this primary key; callers here
        /// pass -1 when nothing is to be preselected.
        /// </summary>
        private void LoadTags(int selectedTagPrimaryKey)
        {
			LoadTags(selectedTagPrimaryKey, null);
        }
	
        /// <summary>
        /// Rebuilds the whole tree. The pattern is trimmed, lowercased and stripped of diacritics;
        /// the special pattern "onlynew" filters to items marked new in the hint file instead of
        /// matching text. Groups that fail the template visibility check or end up with no tags are
        /// left out.
        /// </summary>
        private void LoadTags(int selectedTagPrimaryKey, string searchPattern)
        {
            _allTagsLoaded = false;
            if (_treeNodesTable != null)
                _treeNodesTable.Clear();
            else
                _treeNodesTable = new Dictionary<string, TreeNode>();

            // Example: "  Barva " becomes "barva", which then matches descriptions such as "Barva
            // pozadí" after those are normalized the same way in containsSearch.
            string pattern = string.IsNullOrEmpty(searchPattern) ? string.Empty : StringUtils.RemoveDiacriticsStr(searchPattern.Trim().ToLower());
            bool searchActive = !string.IsNullOrEmpty(pattern);
            var onlyNew = pattern == "onlynew";
            if (onlyNew)
                EnsureHintXmlLoaded(false);
            this._isSearch = searchActive;
            TreeNode selectedNode = null;
            tvTags.BeginUpdate();
            try
            {
                tvTags.Nodes.Clear();

                // Setting the active profile before reading groups makes tag values and defaults
                // come from the selected profile.
                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = SelectedProfile;

                //ziskatelni group
                TagGroupsCollection allGroups = layoutModule.GetTagGroups();
                //treba sortnout dle Priority
                allGroups.OrderByPriority = true;
                for (int ig = 0; ig <= allGroups.Count - 1; ig++)
                {
                    var tagGroup = allGroups[ig];
                    bool groupVisible = isTagGroupVisible(tagGroup);
                    if (!groupVisible)
                        continue;
                    TreeNode groupNode = new TreeNode();
                    // Dictionary.Add throws if two visible groups share the same lowercase name;
                    // the catch below would then end the build with only the groups added so far.
                    _treeNodesTable.Add(tagGroup.Name.ToLower(), groupNode);
                    groupNode.Tag = allGroups[ig];
                    //primarni obrazek
                    groupNode.ImageIndex = 1;
                    //sekundarni obrazek
                    groupNode.SelectedImageIndex = 1;
                    groupNode.Text = allGroups[ig].Description;

                    // Computed once per group; when the whole group is marked new, every one of
                    // its tags passes the "onlynew" filter.
                    bool groupMarked = isGroupMarkedAsNew(allGroups[ig]);
                    //seznam Tagu v aktualni skupine
                    TagCollection groupTags = allGroups[ig].Tags;
                    //sort by priority and name
                    groupTags.Priority = int.MinValue;
                    groupTags.Using = int.MinValue;
                    groupTags.OrderByPriority = true;
                    if (groupTags.Count > 0)
                    {
                        Tag tag;
                        for (int itag = 0; itag <= groupTags.Count - 1; itag++)
                        {
                            tag = groupTags[itag];

                            // In "onlynew" mode a tag is kept when its group, the tag itself or
                            // any of its properties carries a recent "added" date.
                            if (onlyNew)
                            {
                                //vybrat ty s priznakem "new" v infotextu
                                bool ok = groupMarked || isTagMarkedAsNew(tag) || hasTagPropertiesMarkedAsNew(tag);
                                if (!ok)
                                    continue;
                            }
                            else if (searchActive && !containsSearch(pattern, tag.Description))
                            {
                                //puvodni Tag nenalezen, prohledat seznam parametru
                                bool propFound = false;
                                foreach (TagProperties tagProp in tag.TagProperties)
                                {
                                    string possibleValues;
                                    var visible = isTagPropertyVisible(tag, tagProp, out possibleValues);
                                    if (visible)
                                    {
                                        if (containsSearch(pattern, tagProp.Description))
                                        { 
                                            propFound = true;
                                            break;
                                        }
                                    }
                                }
                                if (!propFound)
                                    continue;
                            }
                            TreeNode tagNode;
                            // ověření, zda se má tag a jeho parametry zobrazit podle aktivních šablon
                            var tagVisible = isTagVisible(tag);
                            if (!tagVisible)
                                continue;

                            tagNode = new TreeNode();
                            tagNode.Tag = tag;
                            // Same "group/tag" lowercase key format that findSelectedNode(string,
                            // string) and markNewTreeItems look up.
                            string treeNodeKey = tag.TagGroups.Name.ToLower() + "/" + tag.Name.ToLower();
                            _treeNodesTable.Add(treeNodeKey, tagNode);

                            if (tag.PrimaryKey == selectedTagPrimaryKey)
                                selectedNode = tagNode;
                            tagNode.NodeFont = this.Font;
                            tagNode.Text = tag.Description;
                            tagNode.ImageIndex = 0;
                            tagNode.SelectedImageIndex = 0;
						
                            groupNode.Nodes.Add(tagNode);
                        }
                        //a finalni pridani groupNode
                        if (groupNode.Nodes.Count > 0)
                        {
                            tvTags.Nodes.Add(groupNode);
                            groupNode.Expand();

                        }
                    }
                }
							
                if (tvTags.Nodes.Count > 0)
                {
                    // With no preselected tag and no remembered group, the first root node is
                    // selected; otherwise the found node (possibly null, leaving selection to the
                    // caller) is selected and its group scrolled to the top.
                    if (selectedNode == null && _selectedGroup == null)
                        this.tvTags.SelectedNode = tvTags.Nodes[0];
                    else
                    {
                        this.tvTags.SelectedNode = selectedNode;
                        if (selectedNode != null)
                            this.tvTags.TopNode = selectedNode.Parent;
                    }
                }
                // Only an unfiltered build counts as complete; after a search or the "onlynew"
                // filter, the next LoadTags(group, tag, property) call rebuilds the full tree
                // first.
                _allTagsLoaded = (!searchActive && !onlyNew);
            }
            catch (Exception)
            {
			}
            finally
            {
                this.tvTags.EndUpdate();
                markNewTreeItems();
            }
        }

        private void markNewTreeItems()
        {
            this.EnsureHintXmlLoaded(false);

            if (_newNodes != null)
            { 
                foreach (string nodeName in _newNodes.Keys)
                {
                    var parts = nodeName.Split(new []{'/'}, StringSplitOptions.RemoveEmptyEntries);
                    var groupName = parts[0];
                    var tagName = string.Empty;
                    if (parts.Length > 1)
                        tagName = parts[1];

                    // Nodes filtered out of the current tree are not found and are skipped.
                    var node = this.findSelectedNode(this.tvTags.Nodes, groupName, tagName);
                    if (node != null)
                    { 
                        //pokud je celá skupina označena jako nová zobrazuje se ve stromu image 3
                        int index = 2;//new image index
                        if (string.IsNullOrEmpty(tagName))
                            index = 3;
                        node.ImageIndex = index;
                        node.SelectedImageIndex = index;
                        if (node.Nodes.Count > 0)
                        { 
                            // zobrazujeme vsechny (tagy pod ni) jako nove
                            foreach (TreeNode child in node.Nodes)
                            {
                                child.ImageIndex = 2;
                                child.SelectedImageIndex = 2;
                            }
                        }
                    }

                }
            }
            
        }
	
		/// <summary>
		/// Shows each profile in the combo by its ISObject.TextID rather than the object's
		/// ToString.
		/// </summary>
		private void cbProfiles_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
		{
			e.Value = ((Profile)e.ListItem).ISObject.TextID;
		}

		/// <summary>
		/// The handler ignores the event's node and reads tvTags.SelectedNode, which is why
		/// ModuleControl_VisibleChanged and downloadGroupCompleted can call it with any node.
		/// </summary>
		private void tvTexts_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.tpText.Text = this.tpText.Tag.ToString() + " " + tvTags.SelectedNode.Text;
			// Level 0 is a group: the grid and info panel are hidden and the group's tags are
			// listed in lvGroups to pick from.
			if (tvTags.SelectedNode.Level == 0)
			{
				//skupina
				pnlProps.Visible = false;
				this.infoPanel.Visible = false;
				this.tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(
					"LayoutModuleConfigTagProperties.HintSelectSubGroup");
				fillGroupsInView(tvTags.SelectedNode);
				panelSubgroups.Visible = true;
				_tagInfo = string.Empty;
				setIsInfo(false);
				lazyFocus(this.lvGroups);
            }
            else
            {
                //jen Tag
                this.tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1149);
				// Tag path: the grid must be filled before the info panel is composed, because
				// updateInfoPanelForCurrentProperty reads the grid's current row. Layout is
				// suspended meanwhile to avoid repeated relayouts of the panel.
				pnlProps.Parent.SuspendLayout();
				ShowTagProperties((Tag)tvTags.SelectedNode.Tag, false);
				_tagInfo = getCurrentTagInfo();
				setIsInfo(!string.IsNullOrEmpty(_tagInfo));
				updateInfoPanelForCurrentProperty();

				panelSubgroups.Visible = false;
				pnlProps.Visible = true;
				pnlProps.Parent.ResumeLayout();
				lazyFocus(this.dgProps);
			}
		}

		/// <summary>
		/// Moves focus to the control after 800 ms; restarting the timer drops any earlier pending
		/// target. A mouse click in the tree cancels it (tvTags_MouseClick) and a key press in the
		/// tree lengthens the wait (tvTags_KeyDown).
		/// </summary>
		private void lazyFocus(Control control)
		{
			timer1.Enabled = false;
			timer1.Interval = 800;
			timer1.Tag = control;
			timer1.Enabled = true;
		}

		/// <summary>
		/// Each list item keeps its tree node in Tag, so lvGroups_Click and lvGroups_KeyDown can
		/// select the tag in the tree. Setting SelectedGroup may start the server change check.
		/// </summary>
		private void fillGroupsInView(TreeNode groupNode)
		{
			lvGroups.Items.Clear();
			_selectedTag = null;
			SelectedGroup = groupNode.Tag as TagGroups;
			bool groupMarked = isGroupMarkedAsNew(_selectedGroup);
			foreach (TreeNode node in groupNode.Nodes)
			{
				Tag tag = node.Tag as Tag;
				ListViewItem item = new ListViewItem(tag.Description);
				item.Tag = node;
				item.Name = tag.Name;
				int newImageIndex = 0;

				bool tagMarked = isTagMarkedAsNew(tag);
				// Image 2 is the starred tag image; a new group marks all its tags, as in
				// markNewTreeItems.
				if (groupMarked || tagMarked)
				{
					newImageIndex = 2;
				}
				item.ImageIndex = newImageIndex;
				lvGroups.Items.Add(item);
			}
		}

		/// <summary>
		/// if true, group is marked as new
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		private bool isGroupMarkedAsNew(TagGroups group)
		{
			bool markedAsNew = false;
			if (_newNodes != null && _newNodes.Count > 0)
			{
				string nodeKey = group.Name;
				markedAsNew = _newNodes.ContainsKey(nodeKey);
			}
			return markedAsNew;
		}

		/// <summary>
		/// if true, tag is marked as new
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		private bool isTagMarkedAsNew(Tag tag)
		{
			bool markedAsNew = false;
			if (_newNodes != null && _newNodes.Count > 0)
			{
				string nodeKey = tag.TagGroups.Name + "/" + tag.Name;
				markedAsNew = _newNodes.ContainsKey(nodeKey);
			}
			return markedAsNew;

		}

        private bool hasTagPropertiesMarkedAsNew(Tag tag)
        { 
            bool markedAsNew = false;
            if (_newNodes != null && _newNodes.Count > 0)
            {
                string nodeKey = tag.TagGroups.Name + "/" + tag.Name + "/*";
                markedAsNew = _newNodes.ContainsKey(nodeKey);
            }
            return markedAsNew;
        }

		/// <summary>
		/// if true, property is marked as new
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		private bool isPropertyMarkedAsNew(TagProperties property)
		{
            bool markedAsNew = false;
            if (_newNodes != null && _newNodes.Count > 0)
            {
                string nodeKey = property.Tag.TagGroups.Name + "/" + property.Tag.Name + "/" + property.Name;
                markedAsNew = _newNodes.ContainsKey(nodeKey);
            }
            return markedAsNew;
		}

		
        /// <summary>
        /// Controls whether the property has a user language text assigned.
        /// </summary>
        /// <param name="tagProperty"></param>
        /// <returns></returns>
        private static bool HasUserText(TagProperties tagProperty)
        {
            //This is Time-expensive. 
            string textID = tagProperty.TextID;
            if (string.IsNullOrEmpty(textID))
                return false;

            UserText userText;
            try
            {
                userText = new UserText(InstanceInfo.Infrastructure.BusinessCore, textID);
            }
            catch (Exception)
            {
                userText = null;
            }
            
            if (userText != null && userText.UserLanguageText != null)
                return userText.UserLanguageText.UseUserText;
            else 
                return false;
        }

        /// <summary>
        /// Counts how many ancestors the DependsOn chain has within the tag, for indenting.
        /// Example: C depends on B, which depends on A with no parent, gives 2. A missing parent
        /// ends the walk, and the count stops once it exceeds 3, so a cycle such as A→B→A returns
        /// 4.
        /// </summary>
        private int getDependencyLevel(Tag tag, TagProperties tagProperty)
        {
            if (string.IsNullOrEmpty(tagProperty.DependsOn))
                return 0;

            string parentPropName = tagProperty.DependsOn;
            int level = 0;
            while (!string.IsNullOrEmpty(parentPropName))
            {
                var parentProp = tag.GetTagProperty(parentPropName);
                if (parentProp != null)
                {
                    level++;
                    parentPropName = parentProp.DependsOn;
                    if (level > 3 || (string.IsNullOrEmpty(parentPropName)))
                        return level;
                }
                else
                    break;

            }

            return level;

        }

        /// <summary>
        /// Fills the grid for one tag. RowCount is set to the total property count first so
        /// Rows[rowIndex] exists, visible properties are written in priority order to consecutive
        /// rows, and the unused rows are trimmed at the end. showHidden (Ctrl+F5) also lists hidden
        /// properties, painted gray.
        /// </summary>
        private void ShowTagProperties(Tag tag, bool showHidden)
        {
            
            bool searchActive = false;
            bool searchInPropFound = false;
            // The search text is only trimmed and stripped of diacritics here; containsSearch
            // lowercases it.
            string pattern = StringUtils.RemoveDiacriticsStr(this.txbSearch.Text.Trim());
            searchActive = (pattern != string.Empty);
            _selectedTag = tag;
            SelectedGroup = tag.TagGroups;

            var templateSet = getCurrentTemplateSet();

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                dgProps.Tag = tag;
                tag.TagProperties.OrderByPriority = true;
                tag.TagProperties.Priority = int.MinValue;
                tag.TagProperties.Using = int.MinValue;
                dgProps.RowCount = tag.TagProperties.Count;
                int rowIndex = -1;
                int selRowIndex = -1;
                for (int ip = 0; ip <= tag.TagProperties.Count - 1; ip++)
                {
                    TagProperties tagProperty = tag.TagProperties[ip];
                    bool visible = true;
                    bool hasDefValByTemplate = (tagProperty.DefaultValuesForTemplates.Count > 0);
                    string possibleValues;
                    // possibleValues is the value list allowed by the template options; when it is
                    // not null it narrows AllowedValues, except in showHidden mode.
                    visible = isTagPropertyVisible(tag, tagProperty, out possibleValues);
                    if (!visible && !showHidden)
                        continue;
                    if (possibleValues != null && !showHidden)
                        tagProperty.AllowedValues = possibleValues;
                    rowIndex += 1;

                    // _showProperty, set by LoadTags, picks the row that becomes current after the
                    // loop.
                    if (this._showProperty != null)
                    {
                        if (_showProperty.IDTagProperties == tagProperty.IDTagProperties)
                            selRowIndex = rowIndex;
                    }
                    dgProps.Rows[rowIndex].Tag = tagProperty;

                    string[] enabledForValues;
                    bool rowVisible;
                    // Dependency data comes from the hint XML on every build and overwrites
                    // DependsOn; the "required" attribute ends up in IsRequired, which
                    // setRowTextColors uses to flag empty values.
                    tagProperty.DependsOn = getDependsOnFromXml(tag, tagProperty, out enabledForValues, out rowVisible);
                    tagProperty.IsRequired = rowVisible;

                    dgProps.Rows[rowIndex].ReadOnly = false;

					//jen parametry které jsou závislé na nějakém jiném
                    if (!String.IsNullOrEmpty(tagProperty.DependsOn))
                    {
                        tagProperty.EnabledForValues = enabledForValues;

                        if (tagProperty.EnabledForValues != null)
                        {
                            // The parent is found only among rows already filled, so a parent
                            // listed after its dependent is not found and the dependent row stays
                            // editable here.
                            int parentPropRowIndex = this.findPropertyRow(tagProperty.DependsOn);
                            if (parentPropRowIndex != -1)
                            {
                                var propParent = this.getPropertyAtRow(parentPropRowIndex);
                                // A parent that is itself read-only makes the dependent read-only
                                // even when the parent's value would enable it.
                                var oldEnabled = !dgProps.Rows[parentPropRowIndex].ReadOnly;
                                if (propParent != null)
                                {
                                    propParent.AddDependent(tagProperty);
                                    object parentValue = this.GetTagPropertyValue(propParent);
                                    if (parentValue != null)
                                    {
                                        //jestli se jedná o povolení zobrazení pro konkrétní hodnotu
                                        bool enabled = isEnabledByParentValue(enabledForValues, parentValue);
                                        if (enabled)
                                            dgProps.Rows[rowIndex].ReadOnly = false;
                                        else
                                            dgProps.Rows[rowIndex].ReadOnly = true;
                                    }
                                }
                                if (!oldEnabled)
                                    dgProps.Rows[rowIndex].ReadOnly = true;
                            }
                        }
                    }

                    dgProps.Rows[rowIndex].Cells[0].Value = tagProperty.Description;
                    dgProps.Rows[rowIndex].Cells[1].Value = GetTagPropertyUserLanguageText(tagProperty);
                    dgProps.Rows[rowIndex].Cells[2].Value = GetTagPropertyValueForDisplay(tagProperty);
                    // Column 3 shows "…" as the text of the edit button; clicking it opens
                    // DoEditItem through dgProps_CellClick.
                    dgProps.Rows[rowIndex].Cells[3].Value = "…";

                    dgProps.Rows[rowIndex].DefaultCellStyle.ForeColor = SystemColors.ControlText;

                    if (!visible)
                    {
                        dgProps.Rows[rowIndex].DefaultCellStyle.ForeColor = SystemColors.GrayText;
                    }

                    //zaindentovat parametry, ktere jsou závislé na jiném
                    if (!String.IsNullOrEmpty(tagProperty.DependsOn))
                    {
                        //odsazeni o 15 pixelů
                        int level = this.getDependencyLevel(tag, tagProperty);

                        dgProps.Rows[rowIndex].Cells[0].Style.Padding = new Padding(10 + (15 * level),
                            dgProps.Rows[rowIndex].DefaultCellStyle.Padding.Top,
                            dgProps.Rows[rowIndex].DefaultCellStyle.Padding.Right,
                            dgProps.Rows[rowIndex].DefaultCellStyle.Padding.Bottom);
                    }
                    else
                        dgProps.Rows[rowIndex].Cells[0].Style.Padding = new Padding(10,
                            dgProps.DefaultCellStyle.Padding.Top,
                            dgProps.DefaultCellStyle.Padding.Right,
                            dgProps.DefaultCellStyle.Padding.Bottom);

                    // Needs the row's ReadOnly state decided above, since colors depend on it.
                    this.setRowTextColors(tagProperty, rowIndex, templateSet);


                    // The "mark" attribute in the hint XML makes the description bold; this is
                    // separate from the asterisk that dgProps_CellPainting draws for recently
                    // added properties.
                    bool Marked = isPropertyMarked(tag, tagProperty);
                    //oznacit property jako novou
                    if (Marked)
                        dgProps.Rows[rowIndex].Cells[0].Style.Font = new Font(this.dgProps.Font, FontStyle.Bold);
                    else
                        dgProps.Rows[rowIndex].Cells[0].Style.Font = new Font(this.dgProps.Font, FontStyle.Regular);

                    //odlišit barevně sudé a liché záznamy
                    if (rowIndex % 2 != 0)
                    {
                        dgProps.Rows[rowIndex].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.LocalGrid).FirstColor;
                    }
                    else
                    {
                        dgProps.Rows[rowIndex].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.Grid).FirstColor;
                    }
                    dgProps.Rows[rowIndex].Cells[3].Style.BackColor = System.Drawing.SystemColors.Control;
                    dgProps.Rows[rowIndex].Cells[3].Style.SelectionBackColor = System.Drawing.SystemColors.Control;

                    // Only the first property whose description contains the search text becomes
                    // the current cell.
                    if (searchActive && !searchInPropFound)
                    {
                        if (containsSearch(pattern, tagProperty.Description))
                        {
                            // select first match
                            searchInPropFound = true;
                            this.dgProps.CurrentCell = this.dgProps.Rows[rowIndex].Cells[0];
                        }

                    }
                }
				// Example: 12 properties of which 3 are hidden leave rowIndex at 8, so RowCount is
				// cut to 9.
				var lastRowIndex = rowIndex + 1;
                if (this.dgProps.RowCount > lastRowIndex)
                    this.dgProps.RowCount = lastRowIndex;

                if (selRowIndex != -1)
                    this.dgProps.CurrentCell = this.dgProps.Rows[selRowIndex].Cells[0];
				// The requested property applies to this one build only.
				this._showProperty = null;
                dgProps.Invalidate();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Decides whether a dependent is editable for a parent value. Null list or a first entry
        /// of "*" means always editable; a single "!x" means editable unless the lowercased parent
        /// value equals x (e.g. "!none" with parent "None" gives false); otherwise the lowercased
        /// parent value must be found in the list by IndexInArray. Booleans compare as
        /// "true"/"false".
        /// </summary>
        private static bool isEnabledByParentValue(string[] enabledForValues, object mainValue)
        {
            if (enabledForValues == null)
                return true;
            if (enabledForValues.Length > 0 && enabledForValues[0] == "*")
                return true;

            string sParentValue = String.Empty;
            if (mainValue != null)
                sParentValue = mainValue.ToString().ToLower();

            if (enabledForValues.Length == 1 && enabledForValues[0].StartsWith("!"))
            {
                bool contains = (enabledForValues[0].ToLower() == "!" + sParentValue);
                return (!contains);
            }
            else
            {
                int i = Quaretix.InShop.Misc.General.StaticFunctions.IndexInArray(enabledForValues, sParentValue);
                return i != -1;//vraci pozici nebo -1
            }
        }

        /// <summary>
        /// The value is trimmed, lowercased and stripped of diacritics, but the search text is only
        /// lowercased, so callers must strip diacritics from it first; a null value never matches.
        /// </summary>
        private static bool containsSearch(string searchText , string value)
        {
            if (value == null)
                return false;
            return StringUtils.RemoveDiacriticsStr(value.Trim().ToLower()).Contains(searchText.ToLower());
        }

        /// <summary>
        /// Reads the PROPERTY element for this group, tag and property. "required" sets the out
        /// flag; "dependson" is returned trimmed, with "enabledforvalues" split on ';'. Returns
        /// null when the element or its dependson attribute is missing, so ShowTagProperties clears
        /// any earlier DependsOn.
        /// </summary>
        private string getDependsOnFromXml(Tag tag, TagProperties tagProperties, out string[] enabledForValues, out bool required)
        {
            this.EnsureHintXmlLoaded(false);

            enabledForValues = null;
            required = false;
            XmlNode node = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + tagProperties.Name + "']");
            if (node != null)
            {
                string sRequired = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(node, "required");
                if (!string.IsNullOrEmpty(sRequired))
                {
                    required = Quaretix.InShop.Misc.General.StaticFunctions.BoolFromString(sRequired);
                }

                string dependsOn = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(node, "dependson");
                if (!string.IsNullOrEmpty(dependsOn))
                {
                    string name = dependsOn.Trim();
                    string sEnabledForValues = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(node, "enabledforvalues");
                    if (!string.IsNullOrEmpty(sEnabledForValues))
                        enabledForValues = sEnabledForValues.Split(new char[] { ';' });
                    return name;
                }
            }
            return null;
        }

        /// <summary>
        /// ManagerHidden properties are hidden in every case; without loaded template options
        /// everything else is visible with no value restriction, otherwise the provider decides
        /// based on the used template sets.
        /// </summary>
        private bool isTagPropertyVisible(Tag tag, TagProperties tagProperties, out string possibleValues)
        {
            if (tagProperties.ManagerHidden)
            {
                possibleValues = null;
                return false;
            }

            this.EnsureTemplateOptionsXmlLoaded(false);
            
            if (this.templateOptionsProvider == null || !this.templateOptionsProvider.Loaded)
            {
                possibleValues = null;
                return true;
            }

            if (this._usedTemplates == null)
                _usedTemplates = getUsedTemplateSets();

            return this.templateOptionsProvider.getIsTagPropertyVisible(tag, tagProperties, this._usedTemplates, out possibleValues);
        }

        /// <summary>
        /// Detects whether the tag should be visible. 
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private bool isTagVisible(Tag tag)
        {
            this.EnsureTemplateOptionsXmlLoaded(false);

            if (this.templateOptionsProvider == null || !this.templateOptionsProvider.Loaded)
                return true;

            if (this._usedTemplates == null)
                _usedTemplates = getUsedTemplateSets();

            var visible = this.templateOptionsProvider.getIsTagVisible(tag, this._usedTemplates);
            if (visible)
            {
                //kontrola, zda existuji nejake viditelne parametry
                int count = tag.TagProperties.Count;
                for (int i = 0; i < tag.TagProperties.Count; i++)
                {
                    if (tag.TagProperties[i].ManagerHidden)
                        count--;
                }
				if (count <= 0)
					visible = false;
            }
            return visible;
        }

        /// <summary>
        /// Without loaded template options every group is visible; otherwise the provider decides
        /// from the used template sets.
        /// </summary>
        private bool isTagGroupVisible(TagGroups tagGroup)
        {
            this.EnsureTemplateOptionsXmlLoaded(false);

            if (this.templateOptionsProvider == null || !this.templateOptionsProvider.Loaded)
                return true;

            if (this._usedTemplates == null)
                _usedTemplates = getUsedTemplateSets();

            return this.templateOptionsProvider.getIsTagGroupVisible(tagGroup, this._usedTemplates);
        }

        /// <summary>
        /// It determines the color of the property name, the color of the property value and the background color of value cell.
        /// </summary>
        /// <param name="tagProperty"></param>
        /// <param name="rowIndex"></param>
        /// <param name="templateSet"></param>
		private void setRowTextColors(TagProperties tagProperty, int rowIndex, TemplateSet templateSet)
        {
            var captionForeColor = SystemColors.ControlText;
            var selectionForeColor = SystemColors.HighlightText;
            var isReadOnly = this.dgProps.Rows[rowIndex].ReadOnly;
            var backColor = this.dgProps.Rows[rowIndex].DefaultCellStyle.BackColor;

            if (isReadOnly)
            {
                captionForeColor = SystemColors.GrayText;
                selectionForeColor = SystemColors.HighlightText;
            }
            else
            {
                if (tagProperty.IsRequired)
				{
                    if (tagProperty.TagValue == null
                        || string.IsNullOrEmpty(tagProperty.TagValue.strValue))
                    {
                        backColor = Color.LightSalmon;
                    }
                }
            }
            this.dgProps.Rows[rowIndex].Cells[2].Style.BackColor = backColor;


            Color textForeColor = captionForeColor;
			this.dgProps.Rows[rowIndex].DefaultCellStyle.SelectionForeColor = selectionForeColor;
            if (dgProps.Rows[rowIndex].ReadOnly)
            {
                dgProps.Rows[rowIndex].Cells[0].Style.ForeColor = captionForeColor;
                dgProps.Rows[rowIndex].Cells[0].Style.SelectionForeColor = selectionForeColor;
            }
            else
            { 
                dgProps.Rows[rowIndex].Cells[0].Style.ForeColor = dgProps.ForeColor;
                dgProps.Rows[rowIndex].Cells[0].Style.SelectionForeColor = selectionForeColor;
            }
            
            bool hasUserText = HasUserText(tagProperty);
            if (tagProperty.TagValue != null && !tagProperty.IsDefault && !isReadOnly)
            {
                textForeColor = Color.Blue;
                this.dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(this.dgProps.Font, FontStyle.Bold);
                hasUserText = HasUserText(tagProperty);
            }
            else
            {
                textForeColor = captionForeColor;
                this.dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(this.dgProps.Font, FontStyle.Regular);
            }
            // The invalid-value check runs only for properties with template-specific defaults and
            // an own value, and it overrides the blue marking and recolors the caption too.
            if (tagProperty.TagValue != null && tagProperty.DefaultValuesForTemplates.Count > 0)
            {
                if (tagProperty.IsInvalidValue(templateSet))
                {
                    textForeColor = Color.Red;
                    selectionForeColor = Color.Red;
                    dgProps.Rows[rowIndex].Cells[0].Style.ForeColor = textForeColor;
                    dgProps.Rows[rowIndex].Cells[0].Style.SelectionForeColor = selectionForeColor;
                }
                else if(tagProperty.IsDefault)
                {
                    var v = tagProperty.GetDefaultValue(templateSet);
                    if (tagProperty.DefaultValue != v)
                    {
                        textForeColor = Color.Blue;
                        this.dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(this.dgProps.Font, FontStyle.Bold);
                    }
                }
            }
            this.dgProps.Rows[rowIndex].Cells[2].Style.ForeColor = textForeColor;
            this.dgProps.Rows[rowIndex].Cells[2].Style.SelectionForeColor = selectionForeColor;

            textForeColor = captionForeColor;
            if (hasUserText)
            {
                textForeColor = Color.Blue;
                this.dgProps.Rows[rowIndex].Cells[1].Style.Font = new Font(this.dgProps.Font, FontStyle.Bold);
            }
            else
                this.dgProps.Rows[rowIndex].Cells[1].Style.Font = new Font(this.dgProps.Font, FontStyle.Regular);
            this.dgProps.Rows[rowIndex].Cells[1].Style.ForeColor = textForeColor;
            this.dgProps.Rows[rowIndex].Cells[1].Style.SelectionForeColor = selectionForeColor;
        }

        /// <summary>
        /// Returns user language text assigned to the property.
        /// </summary>
        /// <param name="tagProperty"></param>
        /// <returns></returns>
        private string GetTagPropertyUserLanguageText(TagProperties tagProperty)
        {
			string value = string.Empty;
            string textID = tagProperty.TextID;
            if (string.IsNullOrEmpty(textID))
                return value;

            try
            {
				UserText userText = new UserText(InstanceInfo.Infrastructure.BusinessCore, textID);
                if (userText != null)
                {
                    foreach (UserLanguageText userLanguageText in userText.AllUserLanguageTexts)
                    {
                        if (userLanguageText.IDLanguage == InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
							value = userLanguageText.UseUserText ? userLanguageText.Text : userLanguageText.DefaultText;
                    }
                }
            }
            catch (Exception)
            {
				return String.Empty;
            }

            return value;
        }

        /// <summary>
        /// Returns the string representation of property value for display.
        /// </summary>
        /// <param name="tagProperty"></param>
        /// <returns></returns>
        private string GetTagPropertyValueForDisplay(TagProperties tagProperty)
        {
            var templateSet = getCurrentTemplateSet();
            var defVal = tagProperty.GetDefaultValue(templateSet);
            object value = null;
            
            if (tagProperty.TagValue == null)
                value = defVal;
            else
            {
                // Language-dependent properties read their value through GetTagPropertyValue on
                // the property instead of the raw TagValue.Value.
                if (tagProperty.LangDependant)
                {
                    value = tagProperty.GetTagPropertyValue();
                }
                else
                    value = tagProperty.TagValue.Value;
            }

            bool isPossibleText = false;

            string valueText = string.Empty;
            if (tagProperty.Type != typeof(string[]))
            {
                valueText = GetPossibleText(tagProperty, templateSet, ref isPossibleText);  
            }
            else
            {
                valueText = GetPossibleTexts(tagProperty, templateSet, ref isPossibleText);
                // For string arrays the joined text from GetPossibleTexts is always used, so the
                // fallback formatting below is skipped.
                isPossibleText = true;
            }

            if (isPossibleText)
            { 
            }
            else//nebyly nalezeny zadne predefinovane moznosti, tak se pro ZOBRAZENI pouziji defaultni moznosti
            {
                if (tagProperty.Type == typeof(bool))
                    valueText = (bool)value ? InstanceInfo.Infrastructure.LanguageManager.GetString(1150) : InstanceInfo.Infrastructure.LanguageManager.GetString(1151);
                else if (tagProperty.Type.IsEnum)
                    valueText = GetTagValueEnum(value);
                else
                    valueText = (value == null) ? string.Empty : value.ToString();
            }

            //pokud je vybrana defaultni hodnota
            if (tagProperty.TagValue == null && tagProperty.DefaultValuesForTemplates.Count > 0)
            { 
                string strFmt = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.DefaultByTemplates");

                valueText = string.Format(strFmt, valueText);
            }

            return valueText;
        }

        /// <summary>
        /// Returns the property value.
        /// </summary>
        /// <param name="tagProperty"></param>
        /// <returns></returns>
        private object GetTagPropertyValue(TagProperties tagProperty)
        {
            var templateSet = getCurrentTemplateSet();
            var defVal = tagProperty.GetDefaultValue(templateSet);
            object value = null;

            if (tagProperty.TagValue == null)
                value = defVal;
            else
                value = tagProperty.TagValue.Value;

            return value;
        }

        /// <summary>
        /// Template-specific lists replace the property's own lists when they are non-empty. For
        /// strings the current (or default) value is compared, trimmed and case-insensitively, with
        /// each possible value, stopping at the shorter list; a match returns its text and sets
        /// isValue. Example: values ["l","r"], texts ["Left","Right"] and value "R " give "Right".
        /// </summary>
        private string GetPossibleText(TagProperties tagProperty, TemplateSet templateSet, ref bool isValue)
        {
            isValue = false;
            var possibleTexts = tagProperty.PossibleTexts;
            var possibleValues = tagProperty.PossibleValues;
            
            var defTemp = tagProperty.GetDefaultForTemplate(templateSet);
            if (defTemp != null)
            {
                if (defTemp.PossibleTexts != null && defTemp.PossibleTexts.Count > 0)
                    possibleTexts = defTemp.PossibleTexts;
                if (defTemp.PossibleValues != null && defTemp.PossibleValues.Count > 0)
                    possibleValues = defTemp.PossibleValues;
            }

            if (possibleTexts != null && possibleTexts.Count > 0)
			{
                var defVal = tagProperty.GetDefaultValue(templateSet);

				if (tagProperty.Type == typeof(string))
				{
					if (possibleValues != null && possibleValues.Count > 0)
					{
                        string strDefValue = string.Empty;
                        if (defVal != null)
                            strDefValue = defVal.ToString();

						string value = tagProperty.TagValue != null ? tagProperty.TagValue.Value.ToString().Trim() : strDefValue;
						for (int k = 0; k <= possibleValues.Count - 1; k++)
                        {
                            if (k >= possibleTexts.Count)
                                break;

                            if (String.Compare(value, possibleValues[k].ToString().Trim(), true) == 0)
                            {
                                isValue = true;
                                return possibleTexts[k];
                            }
                        }

                        // An unmatched non-empty value is shown as is, with isValue left false so
                        // the caller does not apply its own formatting.
                        if (!string.IsNullOrEmpty(value))
                            return value;

                        //pokud byly nalezeny pouzivane sablony, pak se kouknout dale na hodnoty
                        if (defTemp != null)
                        {
                            if (defTemp.PossibleValues != null && defTemp.PossibleTexts != null)
                            {
                                string valuesTemplate = defTemp.GetValueText(defVal);
                                if (!string.IsNullOrEmpty(valuesTemplate))
                                {
                                    strDefValue = valuesTemplate;
                                    if (defVal != null)
                                        isValue = (valuesTemplate != (defVal.ToString()));
                                }
                            }
                        }

                        return strDefValue;

					}
				}
				else if (tagProperty.Type == typeof(bool))
				{
					// Booleans return the first possible text for true and the second for false,
					// read from the property's own list.
					bool def = (bool)tagProperty.DefaultValue;
                    if (defVal != null && defVal is bool)
                        def = (bool)defVal;
					
                    bool isTrue = (tagProperty.TagValue == null) ? def : (bool)tagProperty.TagValue.Value;
					if (tagProperty.PossibleTexts.Count >= 2)
					{
						string res = isTrue ? (string)tagProperty.PossibleTexts[0] : (string)tagProperty.PossibleTexts[1];
						return res;
					}
				}
			}
			return string.Empty;
        }

        /// <summary>
        /// Case-insensitive position of a string in an array, or -1 when absent.
        /// </summary>
        private int indexInArray(string[] arr, string item)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (string.Compare(arr[i], item, true) == 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Case-insensitive position by ToString of the entries, skipping nulls; -1 when absent.
        /// </summary>
        private int indexInList(List<object> arr, string item)
        {
            for (int i = 0; i < arr.Count; i++)
            {
                var o = arr[i];
                if (o == null)
                    continue;

                if (string.Compare(o.ToString(), item, true) == 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// For string-array values each element is replaced by its text when found in the possible
        /// values, otherwise kept, and the results are joined with ", ". Example: values ["a","b"],
        /// possible values ["a","c"], texts ["Alpha","Gamma"] give "Alpha, b".
        /// </summary>
        private string GetPossibleTexts(TagProperties tagProperty, TemplateSet templateSet, ref bool isValue)
        {
            isValue = false;

            var possibleTexts = tagProperty.PossibleTexts;
            var possibleValues = tagProperty.PossibleValues;

            var defTemp = tagProperty.GetDefaultForTemplate(templateSet);
            if (defTemp != null)
            {
                if (defTemp.PossibleTexts != null && defTemp.PossibleTexts.Count > 0)
                    possibleTexts = defTemp.PossibleTexts;
                if (defTemp.PossibleValues != null && defTemp.PossibleValues.Count > 0)
                    possibleValues = defTemp.PossibleValues;
            }

            if (possibleTexts != null && possibleTexts.Count > 0)
            {
                var defVal = tagProperty.GetDefaultValue(templateSet);

                if (tagProperty.Type == typeof(string[]))
                {
                    if (possibleValues != null && possibleValues.Count > 0)
                    {
                        string[] strDefValue = null;
                        if (defVal != null)
                            strDefValue = defVal as string[];

                        string[] values = tagProperty.TagValue != null ? tagProperty.TagValue.Value as string[] : strDefValue;

                        string value = string.Empty;
                        foreach (string val in values)
                        {
                            var index = indexInList(possibleValues, val);
                            if (!string.IsNullOrEmpty(value))
                                value += ", ";
                            if (index == -1)
                                value += val;
                            else
                                value += possibleTexts[index];
                        }

                        // A single unmatched value is shown as the first text when the first
                        // possible value is that value in brackets. Example: value "all" with
                        // possible value "[all]" and text "Everything" shows "Everything".
                        if (values.Length == 1 && value == values[0] && values.Length == 1 &&
                            possibleValues.Count > 0 && possibleValues[0].ToString().StartsWith("["))
                        {
                            if (possibleValues[0].ToString() == ("[" + values[0] + "]"))
                                value = possibleTexts[0];
                        }
                        
                        if (!string.IsNullOrEmpty(value))
                            return value;

                        //pokud byly nalezeny pouzivane sablony, pak se kouknout dale na hodnoty
                        if (defTemp != null)
                        {
                            if (defTemp.PossibleValues != null && defTemp.PossibleTexts != null)
                            {
                                values = defVal as string[];
                                foreach (var val in values)
                                { 
                                    string valuesTemplate = defTemp.GetValueText(defVal);
                                    if (!string.IsNullOrEmpty(valuesTemplate))
                                    {
                                        if (!string.IsNullOrEmpty(value))
                                            value += ", ";

                                        value += valuesTemplate;
                                        
                                        if (defVal != null)
                                            isValue = (valuesTemplate != (defVal.ToString()));
                                    }
                                }
                                return value;
                            }
                        }

                        return string.Join(", ", strDefValue);

                    }
                }
                else if (tagProperty.Type == typeof(bool))
                {
                    bool def = (bool)tagProperty.DefaultValue;
                    if (defVal != null && defVal is bool)
                        def = (bool)defVal;

                    bool isTrue = (tagProperty.TagValue == null) ? def : (bool)tagProperty.TagValue.Value;
                    if (tagProperty.PossibleTexts.Count >= 2)
                    {
                        string res = isTrue ? (string)tagProperty.PossibleTexts[0] : (string)tagProperty.PossibleTexts[1];
                        return res;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Column 3 is the button column; read-only rows ignore the click.
        /// </summary>
        private void dgProps_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 3 && e.RowIndex >= 0)
			{
				if (dgProps.Rows[e.RowIndex].ReadOnly)
					return;

				DoEditItem(getPropertyAtRow(e.RowIndex), e.RowIndex);
			}
		}

        /// <summary>
        /// Opens the value dialog and, on OK, writes the result for the active profile: choosing
        /// the default removes the profile's value; otherwise a warning from the hint XML may ask
        /// for confirmation, a value object is created if missing and assigned. The group is saved
        /// and the row, its colors and its dependents are refreshed.
        /// </summary>
        private void DoEditItem(TagProperties tagProperty, int rowIndex)
        {
            if (this.ReadOnly)
                return;

            if (tagProperty == null)
                return;
            // The group is taken from the parent of the selected tree node, so a tag node must be
            // selected when this runs.
            TagGroups tagGroups = (tvTags.SelectedNode.Parent).Tag as TagGroups;
            var templateSet = getCurrentTemplateSet();

            using (var f = new TagValueEdit(tagProperty, templateSet))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    tagGroups.PrepareForUpdate();
                    if (f.IsDefault)
                    {
                        tagProperty.RemoveValueForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                    }
                    else
                    {
                        var warningText = getWarningForTagPropertyValue(tagProperty, f.TagValue);

                        // Answering anything but Yes to the warning abandons the edit before
                        // anything is saved.
                        if (!string.IsNullOrEmpty(warningText))
                        {
                            var limitResult = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(getText("warningforvalue"), warningText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (limitResult != DialogResult.Yes)
                                return;
                        }
                        if (tagProperty.TagValue == null && f.TagValue != null)
                            tagProperty.CreateTagPropertiesValue();

                        tagGroups.PrepareForUpdate();
                        if (tagProperty.TagValue != null)
                            tagProperty.TagValue.Value = f.TagValue;
                    }
                    tagGroups.Save(false);

                    // The dialog's user text is stored only when the dialog produced one, and then
                    // column 1 is refreshed too.
                    if (f.UserText != null)
                    {
                        f.UpdateTextData();
                        dgProps.Rows[rowIndex].Cells[1].Value = GetTagPropertyUserLanguageText(tagProperty);
                    }
                    dgProps.Rows[rowIndex].Cells[2].Value = GetTagPropertyValueForDisplay(tagProperty);
                    setRowTextColors(tagProperty, rowIndex, templateSet);

                    //pokud se mění hodnota, změna se má promítnout i do závislých položek
                    if (tagProperty.DependentProperties != null)
                        updateDependentRows(true, tagProperty, templateSet);

                    dgProps.Refresh();
                }
            }
        }

        /// <summary>
        /// Only Position values get localized names; any Position value not listed falls into the
        /// default branch. Other enums use ToString.
        /// </summary>
        public string GetTagValueEnum(object value)
        {
            if (value.GetType() == typeof(Quaretix.InShop.LayoutModule.Position))
            {
                switch ((Quaretix.InShop.LayoutModule.Position)value)
                {
                case Quaretix.InShop.LayoutModule.Position.topright:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1159);// "Vpravo nahoře";
                case Quaretix.InShop.LayoutModule.Position.bottomleft:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1160);// "Vlevo dole";
                case Quaretix.InShop.LayoutModule.Position.bottomright:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1161);// "Vpravo dole";
                case Quaretix.InShop.LayoutModule.Position.none:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1162);// "není vybráno";
                default:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1158);// "Vlevo nahoře";
                }
            }
            return value.ToString();
		}

        /// <summary>
        /// recursivne se zavola i pro závislé položky v parametru tag property
        /// </summary>
        /// <param name="parentEnabled"></param>
        /// <param name="tagProperty"></param>
        /// <param name="templateSet"></param>
        private void updateDependentRows(bool parentEnabled, TagProperties tagProperty, TemplateSet templateSet)
        {
            bool enabled = false;
            //pokud je zakázán parent, pak budou zakázane závislé
            int rowIndex = this.findPropertyRow(tagProperty.Name);
            if (rowIndex != -1)
            {
                enabled = (!dgProps.Rows[rowIndex].ReadOnly) & parentEnabled;
            }

            //spolu s povolenim parenta je potreba kontrolovat, zda zmena hodnoty neblokuje editaci
            //(dopocita se z EnabledForValues - u potomka je definovana)
            object pValue = GetTagPropertyValue(tagProperty);
            
            //projdeme závislé položky
            foreach (TagProperties dtag in tagProperty.DependentProperties)
            {
                int drowIndex = this.findPropertyRow(dtag.Name);
                if (drowIndex != -1)
                {
                    bool isReadOnly = ((!isEnabledByParentValue(dtag.EnabledForValues, pValue)) || (!enabled));
                    //pokud došlo ke změně - tak se změní i barvičky
                    if (dgProps.Rows[drowIndex].ReadOnly != isReadOnly)
                    {
                        dgProps.Rows[drowIndex].ReadOnly = isReadOnly;
                        this.setRowTextColors(dtag, drowIndex, templateSet);
                    }
                }
                if (dtag.DependentProperties != null)
                    updateDependentRows(enabled, dtag, templateSet);
            }
        }

        private void cbProfiles_MouseDown(object sender, MouseEventArgs e)
		{

		}

		private void cbProfiles_EnabledChanged(object sender, EventArgs e)
		{

		}

		private void dgProps_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

		private void tvTags_MouseHover(object sender, EventArgs e)
		{
			if (sender is TreeView)
			{
				TreeView tv = sender as TreeView;
			}
		}

		/// <summary>
		/// On becoming visible the selection handler runs again so the grid shows current data; the
		/// dummy event node does not matter because the handler reads tvTags.SelectedNode.
		/// </summary>
		private void ModuleControl_VisibleChanged(object sender, EventArgs e)
		{
			try
			{
				if ((sender as ModuleControl).Visible)
				{
                    if (tvTags.SelectedNode != null)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        this.tvTexts_AfterSelect(sender, new System.Windows.Forms.TreeViewEventArgs(new TreeNode()));
                    }
				}
			}
			catch (Exception ex)
			{
				Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Debounce: timer2 fires 200 ms after the last keystroke, so the tree is rebuilt once per
		/// pause rather than per character.
		/// </summary>
		private void txbSearch_TextChanged(object sender, System.EventArgs e)
		{
            //restart the delay before the search starts
            this.timer2.Stop();
            this.timer2.Start();

        }


        /// <summary>
        /// Rebuilds the filtered tree and ensures something is selected. If the grid still shows
        /// properties of a different tag than the selected node, the first root node is selected so
        /// the view follows the new tree.
        /// </summary>
        private void startSearch()
        {
            LoadTags(-1, this.txbSearch.Text);
            if (tvTags.SelectedNode == null && tvTags.Nodes.Count > 0)
                tvTags.SelectedNode = tvTags.Nodes[0];
            if (tvTags.SelectedNode != null)
            {
                if (dgProps.Visible)
                {
                    //kontrola, zda zobrazene parametry patri k vybranemu tagu
                    var prop = getPropertyAtRow(0);
                    if ((prop == null) || ((tvTags.SelectedNode.Tag as Tag).IDTag != prop.IDTag))
                    {
                        tvTags.SelectedNode = tvTags.Nodes[0];
                    }
                }
            }
            

        }

		/// <summary>
		/// Clearing the text fires TextChanged, and the delayed search then rebuilds the full,
		/// unfiltered tree.
		/// </summary>
		private void txbSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				(sender as TextBox).Text = String.Empty;
			}
		}

        /// <summary>
        /// Double-clicking an editable row opens the value dialog.
        /// </summary>
        private void dgProps_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				Tag tag = (Tag)(tvTags.SelectedNode.Tag);
				if (dgProps.Rows[e.RowIndex].ReadOnly)
					return;

				TagProperties tagProperty = this.getPropertyAtRow(e.RowIndex);
				DoEditItem(tagProperty, e.RowIndex);
			}
		}

		/// <summary>
		/// Returns tag property object for the given row index
		/// </summary>
		/// <param name="RowIndex"></param>
		/// <returns></returns>
		private TagProperties getPropertyAtRow(int RowIndex)
        {
			if (dgProps.Rows[RowIndex].Tag == null)
				return null;

			return dgProps.Rows[RowIndex].Tag as TagProperties;
        }

		/// <summary>
		/// Returns row index for the given property name
		/// </summary>
		/// <param name="propertyName"></param>
		private int findPropertyRow(string propertyName)
		{
			for (int i = 0; i < this.dgProps.Rows.Count; i++)
			{
				TagProperties tagProperty = getPropertyAtRow(i);
				if (tagProperty != null && tagProperty.Name.ToLower() == propertyName.ToLower())
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Returns the object of propery from the selected row in the properties table.
		/// </summary>
		/// <returns></returns>
        private TagProperties getSelectedProperty()
        {
            return this.getPropertyAtRow(dgProps.CurrentRow.Index);
        }
		/// <summary>
		/// In-grid editing is always cancelled; values are changed only through the dialog, which
		/// is opened instead when the row is editable.
		/// </summary>
		private void dgProps_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			e.Cancel = true;
			if (e.RowIndex >= 0)
			{
				if (dgProps.Rows[e.RowIndex].ReadOnly)
					return;

                Tag tag = (Tag)(tvTags.SelectedNode.Tag);
				DoEditItem(getPropertyAtRow(e.RowIndex), e.RowIndex);
			}
		}

		/// <summary>
		/// Enter edits the current property; Backspace or Escape move the tree selection to the
		/// parent group; Ctrl+Alt+F10 rewrites the hint file; Ctrl+Alt+F5 reloads the hint XML and
		/// the info text; Ctrl+F5 without Alt redisplays the tag including hidden properties.
		/// </summary>
		private void dgProps_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.dgProps.CurrentRow.ReadOnly)
                    return;

                Tag tag = (Tag)(tvTags.SelectedNode.Tag);
                TagProperties tagProperty = getSelectedProperty();
                DoEditItem(tagProperty, dgProps.CurrentRow.Index);
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Back || e.KeyCode==Keys.Escape)
            {
                    tvTags.SelectedNode = tvTags.SelectedNode.Parent;
                    e.Handled = true;
            }

            if (e.KeyCode == Keys.F10 && e.Alt && e.Control)
            {
                this.generateTagListFile();
            }
			if (e.KeyCode == Keys.F5 && e.Alt && e.Control)
			{
				this.EnsureHintXmlLoaded(true);
				this._tagInfo = getCurrentTagInfo();
				updateInfoPanelForCurrentProperty();
			}
			else if( e.KeyCode == Keys.F5 && e.Control && _selectedTag != null)
            {
                this.ShowTagProperties(this._selectedTag, true);
            }
        }

		/// <summary>
		/// Falls back to the group's hint when the tag has none.
		/// </summary>
		private string getCurrentTagInfo()
		{
			string info = this.getInfoText(this.getCurrentTag());
			if (string.IsNullOrEmpty(info))
			{
				TagGroups group = this.getCurrentGroup();
				info = getInfoText(group);
			}

			return info;
		}

        /// <summary>
        /// True when the property's "mark" attribute is "1" or "true" in any letter case.
        /// </summary>
        private bool isPropertyMarked(Tag tag, TagProperties property)
        {
            this.EnsureHintXmlLoaded(false);
            XmlNode node = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/@mark");
            if (node != null)
            {
                var value = node.InnerText.Trim();
                if (value == "1" || value.ToLower() == "true")
                    return true;
            }
            return false;
        }

        private void lvGroups_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {

        }

        private void lvGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            

        }

        /// <summary>
        /// Selecting the node in the tree fires tvTexts_AfterSelect, which shows that tag's
        /// properties.
        /// </summary>
        private void lvGroups_Click(object sender, EventArgs e)
        {
            if (lvGroups.SelectedItems.Count > 0)
                tvTags.SelectedNode = lvGroups.SelectedItems[0].Tag as TreeNode;
        }

        private void lvGroups_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (lvGroups.SelectedItems.Count > 0)
                    tvTags.SelectedNode = lvGroups.SelectedItems[0].Tag as TreeNode;
            }

            // Backspace or Escape return focus to the tree without changing the selection.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                this.tvTags.Focus();
                e.Handled = true;
            }
        }

		/// <summary>
		/// Rewrites the hint file from the current tag groups: a leading comment is copied, and
		/// each group, tag and property gets its Description and a Hint copied from the old file.
		/// For properties the mark and dependson attributes are also carried over; other content of
		/// the old file is not written to the new one. The old file is kept as ".bak", replacing an
		/// earlier backup.
		/// </summary>
		private void generateTagListFile()
		{
			string sourceFile = getHintXmlFileName();
			XmlDocument sourceXml = null;
			XmlDocument targetXml = new XmlDocument();
			XmlNode targetGroups;
			if (System.IO.File.Exists(sourceFile))
			{
				sourceXml = new XmlDocument();
				sourceXml.Load(sourceFile);
				if (sourceXml.HasChildNodes)
				{
					XmlNode commentNode = sourceXml.ChildNodes[0];
					if (commentNode.NodeType == XmlNodeType.Comment)
					{
						XmlComment comm = targetXml.CreateComment(commentNode.Value);
						targetXml.AppendChild(comm);
					}
				}
			}
			targetGroups = targetXml.CreateElement("GROUPS");
			targetXml.AppendChild(targetGroups);
			TagGroupsCollection sourceGroups = layoutModule.GetTagGroups();

			for (int g = 0; g <= sourceGroups.Count - 1; g++)
			{
				TagGroups sourceGroup = sourceGroups[g];

				XmlNode targetTagGroup = targetXml.CreateElement("GROUP");
				// Groups without a description get neither a Description nor a Hint element.
				if (!string.IsNullOrEmpty(sourceGroup.Description))
				{
					XmlNode tempNode = targetXml.CreateElement("Description");
					tempNode.InnerText = sourceGroup.Description;
					targetTagGroup.AppendChild(tempNode);
					XmlNode hint = targetXml.CreateElement("Hint");
					targetTagGroup.AppendChild(hint);

					if (sourceXml != null)
					{
						XmlNode sourceHint = sourceXml.SelectSingleNode("/GROUPS/GROUP[@name='" + sourceGroup.Name + "']/Hint");
						if (sourceHint != null)
						{
							hint.InnerText = sourceHint.InnerText;
						}
					}
				}
				targetGroups.AppendChild(targetTagGroup);
				StaticFunctions.SetAttributeValue(targetTagGroup, "name", sourceGroup.Name);

				TagCollection tags = sourceGroups[g].Tags;
				for (int t = 0; t < tags.Count; t++)
				{
					Tag sourceTag = tags[t];
					XmlNode targetTag = targetXml.CreateElement("TAG");
					StaticFunctions.SetAttributeValue(targetTag, "name", sourceTag.Name);
					targetTagGroup.AppendChild(targetTag);
					if (!string.IsNullOrEmpty(sourceTag.Description))
					{
						XmlNode tempNode = targetXml.CreateElement("Description");
						tempNode.InnerText = sourceTag.Description;
						targetTag.AppendChild(tempNode);
					}
					
					XmlNode targetTagHint = targetXml.CreateElement("Hint");
					targetTag.AppendChild(targetTagHint);
					if (sourceXml != null)
					{
						XmlNode sourceTagHint = sourceXml.SelectSingleNode("/GROUPS/GROUP[@name='" + sourceGroup.Name + "']/TAG[@name='" + sourceTag.Name + "']/Hint");
						if (sourceTagHint != null)
						{
							targetTagHint.InnerText = sourceTagHint.InnerText;
						}
					}
					foreach(TagProperties sourceProp in sourceTag.TagProperties)
					{
						XmlNode targetTagProperty = targetXml.CreateElement("PROPERTY");
						StaticFunctions.SetAttributeValue(targetTagProperty, "name", sourceProp.Name);
						targetTag.AppendChild(targetTagProperty);
						if (!string.IsNullOrEmpty(sourceProp.Description))
						{
							XmlNode tempNode = targetXml.CreateElement("Description");
							tempNode.InnerText = sourceProp.Description;
							targetTagProperty.AppendChild(tempNode);
						}

						targetTagHint = targetXml.CreateElement("Hint");
						targetTagHint.InnerText = string.Empty;
						targetTagProperty.AppendChild(targetTagHint);
						if (sourceXml != null)
						{
							XmlNode sourceTagHint = sourceXml.SelectSingleNode("/GROUPS/GROUP[@name='" + sourceGroup.Name + "']/TAG[@name='" + sourceTag.Name + "']/PROPERTY[@name='" + sourceProp.Name + "']/Hint");
							if (sourceTagHint != null)
							{
								targetTagHint.InnerText = sourceTagHint.InnerText.Trim();
							}

							XmlNode markAttr = sourceXml.SelectSingleNode("/GROUPS/GROUP[@name='" + sourceGroup.Name + "']/TAG[@name='" + sourceTag.Name + "']/PROPERTY[@name='" + sourceProp.Name + "']/@mark");
							if (markAttr != null)
							{
								StaticFunctions.SetAttributeValue(targetTagProperty, "mark", markAttr.InnerText);
							}
							XmlNode dependsonAttr = sourceXml.SelectSingleNode("/GROUPS/GROUP[@name='" + sourceGroup.Name + "']/TAG[@name='" + sourceTag.Name + "']/PROPERTY[@name='" + sourceProp.Name + "']/@dependson");
							if (dependsonAttr != null)
							{
								StaticFunctions.SetAttributeValue(targetTagProperty, "dependson", dependsonAttr.InnerText);
							}
						}
					}
				}


			}


			// The old file is moved aside only when it existed; Save then creates the file at the
			// original path.
			if (sourceXml != null)
			{
				string bakFileName = sourceFile + ".bak";
				if (System.IO.File.Exists(bakFileName))
				{
					System.IO.File.Delete(bakFileName);
				}
				System.IO.File.Move(sourceFile, bakFileName);
			}

			targetXml.Save(sourceFile);
		}

		/// <summary>
		/// Path Languages/Templates/&lt;language code&gt;/PropertyTagHints.xml, so each UI language
		/// has its own hints.
		/// </summary>
		private static string getHintXmlFileName()
		{
			string folder = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
			folder = System.IO.Path.Combine(folder, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);

			string fileName = System.IO.Path.Combine(folder, "PropertyTagHints.xml");
			return fileName;
		}

		/// <summary>
		/// Path &lt;Bin&gt;/../config/TemplateOptions_cfg.xml, shared by all languages.
		/// </summary>
		private static string getTemplateOptionsXmlFileName()
		{
			string folder = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, System.IO.Path.Combine("..", "config"));
			string fileName = System.IO.Path.Combine(folder, "TemplateOptions_cfg.xml");
			return fileName;
		}

		/// <summary>
		/// Per-item HTML hint files, named like "Group.Tag.Property.html", in a PropertyTagHints
		/// folder next to the hint XML.
		/// </summary>
		private static string getHintFileName(string name)
		{ 
			string folder = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
			folder = System.IO.Path.Combine(folder, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
			folder = System.IO.Path.Combine(folder, "PropertyTagHints");
			string result = System.IO.Path.Combine(folder, name);
			return result;
		}

		/// <summary>
		/// Down arrow in the search box jumps into the tree.
		/// </summary>
		private void txbSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down)
			{
				this.tvTags.Focus();
				e.Handled = true;
			}
		}

		/// <summary>
		/// One-shot: the timer stops itself and focuses the stored control only if it can take
		/// focus and does not have it yet.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			timer1.Enabled = false;
			if ((timer1.Tag != null) && (timer1.Tag is Control))
			{
				Control c = (timer1.Tag as Control);
				if (c.CanFocus && !c.Focused)
					c.Focus();
			}
		}

		/// <summary>
		/// A mouse click in the tree cancels the pending focus move so the user stays in the tree.
		/// </summary>
		private void tvTags_MouseClick(object sender, MouseEventArgs e)
		{
			timer1.Enabled = false;
		}

		/// <summary>
		/// A key press in the tree sets the interval to 1500 ms; the next lazyFocus call sets it
		/// back to 800.
		/// </summary>
		private void tvTags_KeyDown(object sender, KeyEventArgs e)
		{
			timer1.Interval = 1500;
		}

		private void EnsureHintXmlLoaded(bool force)
		{
			if ((hintXml == null) || (force))
			{
				hintXml = new XmlDocument();
				_newNodes = new Dictionary<string, DateTime>(StringComparer.CurrentCultureIgnoreCase);
				string fileName = getHintXmlFileName();
				if (System.IO.File.Exists(fileName))
				{
					try
					{
						hintXml.Load(fileName);
						DateTime dtNewProp; 
						XmlNodeList grs = hintXml.SelectNodes("/GROUPS/GROUP");
						foreach (XmlNode grp in grs)
						{
                            this.appendNewNode("", grp, out dtNewProp);

                            var  grpName = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(grp, "name");
                            XmlNodeList children = grp.SelectNodes("TAG");
							string parentPath;
							foreach (XmlNode child in children)
							{
                                parentPath = grpName;
                                bool parentPathImplicit = appendNewNode(parentPath, child, out dtNewProp);

                                var pParent = parentPath;
                                var pName = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(child, "name");
                                parentPath = pParent + "/" + pName;

								XmlNodeList grandChildren = child.SelectNodes("PROPERTY");
                                foreach (XmlNode grandChild in grandChildren)
                                { 
									if (appendNewNode(parentPath, grandChild, out dtNewProp))
                                    {
                                        if (!parentPathImplicit)
                                        {
                                            var newNodeKey = parentPath + "/*";
                                            if (!_newNodes.ContainsKey(newNodeKey))
                                            {
                                                _newNodes.Add(newNodeKey, dtNewProp);
                                                parentPathImplicit = true;
                                            }
                                        }
                                    }
                                }
							}
						}
                        this.btnShowOnlyNew.Visible = _newNodes.Count > 0;
					}
					catch (Exception ex)
					{
						string msg = "Soubor " + fileName + " nemůže být načten.\n" + ex.Message;
						Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show("Chyba při načítání souboru", msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

        /// <summary>
        /// Builds the path "parent/name" (just "name" at group level) and records it when the
        /// "added" date is within the last three months. Example: a date 40 days ago is recorded,
        /// one 4 months ago is not, and an unparsable date becomes DateTime.MinValue and is
        /// ignored. A repeated path makes Add throw, which the loader's catch reports.
        /// </summary>
        private bool appendNewNode(string parentPath, XmlNode node, out DateTime date)
        {
            date = DateTime.MinValue;
            var nodeName = StaticFunctions.GetAttributeValue(node, "name");
            var nodePath = parentPath;
            if (!string.IsNullOrEmpty(nodePath))
                nodePath += "/";
            nodePath += nodeName; 
            var addedDate = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(node, "added");
            if (!string.IsNullOrEmpty(addedDate))
            {
                var addedDateTime = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToDateTime(addedDate, DateTime.MinValue);
                if (addedDateTime > DateTime.Now.AddMonths(-3))
                {
                    _newNodes.Add(nodePath, addedDateTime);
                    date = addedDateTime;
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// A provider is created even when the file is missing; its Loaded flag then stays false
		/// and the visibility checks let everything through.
		/// </summary>
		private void EnsureTemplateOptionsXmlLoaded(bool force)
		{
			if ((templateOptionsProvider == null) || (force))
			{
				templateOptionsProvider = new TemplateOptionsProvider();
				string fileName = getTemplateOptionsXmlFileName();
				if (System.IO.File.Exists(fileName))
				{
					templateOptionsProvider.Load(fileName);
				}
			}
		}

		/// <summary>
		/// An HTML file named "Group.Tag.Property.html" takes precedence over the Hint element in
		/// the XML; null when neither exists.
		/// </summary>
		private string getInfoText(Tag tag, TagProperties property)
		{
			this.EnsureHintXmlLoaded(false);
			string fileKey = tag.TagGroups.Name + "." + tag.Name + "." + property.Name;
            string hintFile = getHintFileName(fileKey + ".html");
            if (System.IO.File.Exists(hintFile))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(hintFile))
                {
                    var result = reader.ReadToEnd();
                    return result;
                }
            }
            else
            {
                XmlNode node = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/Hint");
                if (node != null)
                {
                    return node.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
		}

		/// <summary>
		/// Same lookup for a tag: "Group.Tag.html" first, then the tag's Hint element; null for a
		/// null tag.
		/// </summary>
		private string getInfoText(Tag tag)
		{
			this.EnsureHintXmlLoaded(false);
			if (tag == null)
				return null;
			string fileKey = tag.TagGroups.Name + "." + tag.Name;
			string hintFile = getHintFileName(fileKey + ".html");
            if (System.IO.File.Exists(hintFile))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(hintFile))
                {
                    var result = reader.ReadToEnd();
                    return result;
                }
            }
            else
            {
                XmlNode node = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/Hint");
                if (node != null)
                {
                    return node.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
		}

		/// <summary>
		/// Same lookup for a group: "Group.html" first, then the group's Hint element; null for a
		/// null group.
		/// </summary>
		private string getInfoText(TagGroups group)
		{
			this.EnsureHintXmlLoaded(false);
			if (group == null)
				return null;
			string fileKey = group.Name;
			string hintFile = getHintFileName(fileKey + ".html");
            if (System.IO.File.Exists(hintFile))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(hintFile))
                {
                    var result = reader.ReadToEnd();
                    return result;
                }
            }
            else
            {
                XmlNode node = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + group.Name + "']/Hint");
                if (node != null)
                {
                    return node.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
		}
        
		/// <summary>
		/// Entering a row shows that row's property hint.
		/// </summary>
		private void dgProps_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			updateInfoPanelForProperty(e.RowIndex);
		}

		private void updateInfoPanelForCurrentProperty()
		{
			if (dgProps != null && dgProps.CurrentRow != null)
				updateInfoPanelForProperty(dgProps.CurrentRow.Index);
		}

		/// <summary>
		/// Composes the info panel HTML from the tag hint, the hint of the property in this row
		/// prefixed with its bold name, and a dark-red suffix. Example: tag text "Logo settings",
		/// property "Width" with hint "In pixels", suffix S give "&lt;p&gt;Logo
		/// settings&lt;/p&gt;&lt;p&gt;&lt;b&gt;Width: &lt;/b&gt;In pixels&lt;br&gt;&lt;font
		/// color="darkred"&gt;S&lt;/font&gt;&lt;/p&gt;". With a non-empty suffix the text is never
		/// empty, so the panel counts as having info.
		/// </summary>
		private void updateInfoPanelForProperty(int RowIndex)
		{
			string text = _tagInfo;

			string propertyInfo = string.Empty;
			string propertyName = string.Empty;
			var tag = this.getCurrentTag();
			if (tag == null)
				return;

			string postfix = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.InfoTextSuffix");
			// The row index is checked against the tag's full property count, not the number of
			// rows shown.
			if ((RowIndex >= 0) && (RowIndex < tag.TagProperties.Count))
			{
				var row = this.getPropertyAtRow(RowIndex);
				if (row != null)
				{
					propertyInfo = this.getInfoText(tag, row);
					propertyName = row.Description;
				}
			}
			//pokud existuje text k property, pridat na konec
			if (!string.IsNullOrEmpty(propertyInfo) && !string.IsNullOrEmpty(propertyName))
			{
				propertyInfo = "<b>" + propertyName + ": </b>" + propertyInfo;
			}
			if (!string.IsNullOrEmpty(postfix) && (!string.IsNullOrEmpty(propertyInfo) || !string.IsNullOrEmpty(text)))
				postfix = "<font color=\"darkred\">" + postfix + "</font>";

            if (!String.IsNullOrEmpty(text) && !String.IsNullOrEmpty(propertyInfo))
            {
				if (!text.StartsWith("<p"))
					text = "<p>" + text + "</p>";
				if (!propertyInfo.StartsWith("<p"))
					propertyInfo = "<p>" + propertyInfo + "<br>" + postfix + "</p>";
				else
					propertyInfo = propertyInfo + "<br>" + postfix;
                text += propertyInfo;
            }
			else
			{
				text += propertyInfo;
				if (!string.IsNullOrEmpty(postfix))
				{
					if (!string.IsNullOrEmpty(text) && !text.StartsWith("<p"))
						text = "<p>" + text + "</p>";
					text = text + "<p>" + postfix + "</p>";
				}
			}

			setIsInfo(!string.IsNullOrEmpty(text));
			this.infoPanel.Text = text;
		}

		/// <summary>
		/// Null while nothing or a group node is selected.
		/// </summary>
		private Tag getCurrentTag()
		{
			if (tvTags.SelectedNode == null)
				return null;

			Tag tag = tvTags.SelectedNode.Tag as Tag;
			return tag;
		}

		/// <summary>
		/// For a tag node returns its group, otherwise the selected group node's own group.
		/// </summary>
		private TagGroups getCurrentGroup()
		{
			Tag tag = this.getCurrentTag();
			if (tag != null)
				return tag.TagGroups;

			if (tvTags.SelectedNode == null)
				return null;

			return tvTags.SelectedNode.Tag as TagGroups;
		}

		private void dgProps_SelectionChanged(object sender, EventArgs e)
		{
			updateInfoPanelForCurrentProperty();
		}

		/// <summary>
		/// Closing the panel hides it and shows the reopen button, and the choice is saved.
		/// </summary>
		private void infoPanel_CloseClicked(object sender, EventArgs e)
		{
			InfoPanelVisible = false;
		}

		private void btnShowInfoPanel_Click(object sender, EventArgs e)
		{
			InfoPanelVisible = true;
		}


        /// <summary>
        /// The Help key over the property panel reopens the info panel.
        /// </summary>
        private void pnlProps_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            InfoPanelVisible = true;
        }

        /// <summary>
        /// Custom painting: boolean values in column 2 get an ok/no image followed by the text;
        /// column 0 of properties listed in _newNodes gets an asterisk before the description.
        /// </summary>
        private void dgProps_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                TagProperties tagProperty = this.getPropertyAtRow(e.RowIndex);
                TemplateSet templateSet = getCurrentTemplateSet();
                var def = tagProperty.GetDefaultValue(templateSet);
                object value = (tagProperty.TagValue==null) ? def : tagProperty.TagValue.Value;
                if (tagProperty.Type == typeof(bool))
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.Background | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.SelectionBackground | DataGridViewPaintParts.Focus);
                    bool bol = (bool)value;
                    Graphics g = e.Graphics;
                    // Centers the image vertically. Example: a 22-pixel cell and a 16-pixel image
                    // give a 6-pixel difference, so the image starts 3 pixels below the cell top.
                    int difference = e.CellBounds.Height - Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok.Height;
                    if (bol)
                        g.DrawImage(Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok, e.CellBounds.X, e.CellBounds.Y + difference / 2);
                    else
                        g.DrawImage(Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.no, e.CellBounds.X, e.CellBounds.Y + difference / 2);

                    // The text starts 3 pixels right of the image and is centered vertically using
                    // the height of "H" in the cell font.
                    int padd = 3;
                    int right = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok.Width + padd; 
                    Rectangle textRec = new Rectangle(e.CellBounds.X + right, e.CellBounds.Y, e.CellBounds.Width - right , e.CellBounds.Height);
                    SizeF stringSize = e.Graphics.MeasureString("H", e.CellStyle.Font);

                    e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);
                    Color textColor = e.CellStyle.ForeColor;
                    if ((e.State & DataGridViewElementStates.Selected) != 0)
                        textColor = e.CellStyle.SelectionForeColor;

                    using (Brush gridBrush = new SolidBrush(textColor))
                    {
                        e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, gridBrush,
                        (float)textRec.X,
                        textRec.Y + (textRec.Height - stringSize.Height) / 2);
                    }
                    // Handled stops the grid from painting the cell again over the custom drawing.
                    e.Handled = true;
                }
            }
            else if (e.ColumnIndex == 0 && e.RowIndex >= 0 && _newNodes != null && _newNodes.Count > 0)
            {
                TagProperties tagProperty = this.getPropertyAtRow(e.RowIndex);
                var newNodeKey = tagProperty.Tag.TagGroups.Name + "/" + tagProperty.Tag.Name + "/" + tagProperty.Name;
                if (_newNodes.ContainsKey(newNodeKey))
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border);

                    e.PaintBackground(e.CellBounds, true);

                    if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                        e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);
                    else
                        e.Paint(e.CellBounds, DataGridViewPaintParts.ContentBackground);

                    Graphics graphics = e.Graphics;
                    graphics.DrawImage(Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.asteriks_violet, e.CellBounds.X, e.CellBounds.Y + 1);
                    e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground);
                    e.Handled = true;
                }
            }
        }

		/// <summary>
		/// Cancelled when there is no current cell or editing is not allowed. Otherwise the
		/// property is kept in the menu's Tag for the click handlers, earlier dynamic items are
		/// removed, and the items shown depend on the type: Yes/No (plus a template-default entry)
		/// for booleans, a list of choices for strings with possible values, else "Change value…".
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			if (this.dgProps.CurrentCell == null)
			{
				e.Cancel = true;
				return;
			}
			int rowIndex = this.dgProps.CurrentCell.RowIndex;
			if (this.ReadOnly || dgProps.Rows[rowIndex].ReadOnly)
			{
				e.Cancel = true;
			}
			else
			{
				TagProperties tagProperty = getSelectedProperty();
				this.contextMenuStrip1.Tag = tagProperty;
				removeOldListMenuItems();

				this.tsMenuItemChangeValue.Visible = false;
				this.tsMenuItemYes.Visible = false;
				this.tsMenuItemNo.Visible = false;
				this.tsDefBoolMenuItem.Visible = false;

				if (tagProperty.Type == typeof(bool))
				{
					this.tsMenuItemYes.Visible = true;
					this.tsMenuItemNo.Visible = true;
                    this.tsDefBoolMenuItem.Checked = false;
					bool def = (bool)tagProperty.DefaultValue;
                    bool defTemp = def;
					var templateSet = getCurrentTemplateSet();
					var tempDefVal = tagProperty.GetDefaultValue(templateSet);
					if (tempDefVal != null)
                        defTemp = (bool)tempDefVal;
                    
					// The check marks show the profile's own value; when template defaults exist
					// and no own value is set, only the template-default entry is checked.
					if (tagProperty.TagValue != null)
						def = (bool)(tagProperty.TagValue.Value);
					this.tsMenuItemYes.Checked = def;
					this.tsMenuItemNo.Checked = !def;
					if (tagProperty.DefaultValuesForTemplates.Count > 0)
					{
						tsDefBoolMenuItem.Visible = true;
						string strFmt = InstanceInfo.Infrastructure.LanguageManager.GetString("TagValueEditControl.DefaultByTemplates");
						string yes = InstanceInfo.Infrastructure.LanguageManager.GetString("Yes");
						string no = InstanceInfo.Infrastructure.LanguageManager.GetString("No");
						string val;

						if (defTemp)
                            val = yes;
						else
							val = no;
                        tsDefBoolMenuItem.Text = string.Format(strFmt, val);
						if (tagProperty.TagValue == null)
						{
							tsMenuItemYes.Checked = false;
							tsMenuItemNo.Checked = false;
							tsDefBoolMenuItem.Checked = true;
						}
					}
				}
				else if ((tagProperty.Type == typeof(string)) && (tagProperty.PossibleValues != null) && (tagProperty.PossibleValues.Count > 0))
				{
					createListMenuItems(tagProperty);
				}
				else
				{
					this.tsMenuItemChangeValue.Visible = true;
				}
			}
		}

		/// <summary>
		/// Adds menu items for a string property: first, when template defaults exist, an entry
		/// labelled with the default text whose Tag is null (choosing it restores the default);
		/// then one entry per allowed possible value, labelled with its text and carrying the value
		/// in Tag. Possible texts and values are read by the same index.
		/// </summary>
		private void createListMenuItems(TagProperties tagProperty)
		{
			ToolStripMenuItem tsItem = null;
			try
			{
				var possibleTexts = tagProperty.PossibleTexts;
                var possibleValues = tagProperty.PossibleValues;
                bool isDefaultExists = false;

                if (tagProperty.DefaultValuesForTemplates.Count > 0)
                {
                    string strFmt = InstanceInfo.Infrastructure.LanguageManager.GetString("TagValueEditControl.DefaultByTemplates");
                    string strEmpty = InstanceInfo.Infrastructure.LanguageManager.GetString("TagValueEditControl.EmptyValue");
                    
                    var templateSet = getCurrentTemplateSet();
                    object defVal = tagProperty.GetDefaultValue(templateSet);
                    string def = string.Empty;
                    if (defVal != null)
                        def = tagProperty.GetValueText(defVal);
                    else
                        def = strEmpty;

                    var defTemp = tagProperty.GetDefaultForTemplate(templateSet);
                    if (defTemp != null)
                    { 
                        if (defTemp.PossibleTexts != null && defTemp.PossibleTexts.Count > 0)
                        {
                            possibleTexts = defTemp.PossibleTexts;
                        }

                        if (defTemp.PossibleValues != null && defTemp.PossibleValues.Count > 0)
                            possibleValues = defTemp.PossibleValues;

                        if (defTemp.PossibleValues != null && defTemp.PossibleTexts != null)
                        {
                            string valueText = defTemp.GetValueText(defVal);
                            if (!string.IsNullOrEmpty(valueText))
                                def = valueText;
                        }
                    }

                    strFmt = string.Format(strFmt, def);
                    tsItem = new ToolStripMenuItem(strFmt);
                    tsItem.Tag = null;
                    tsItem.Click += new EventHandler(tsItem_Click);
                    tsItem.Checked = (tagProperty.TagValue == null || tagProperty.TagValue.Value == null);
                    this.contextMenuStrip1.Items.Add(tsItem);
                    isDefaultExists = true;
                }

				if (possibleTexts != null && possibleTexts.Count > 0)
				{
					for (int i = 0; i < possibleTexts.Count; i++)
					{
                        if (tagProperty.IsAllowedValue(possibleValues[i].ToString()))
                        {
                            tsItem = new ToolStripMenuItem(possibleTexts[i].ToString());
                            tsItem.Tag = possibleValues[i];
                            tsItem.Click += new EventHandler(tsItem_Click);
                            // The default entry from above already shows the no-value case, so the
                            // built-in default is checked only when that entry is absent.
                            if (tagProperty.TagValue != null)
                                tsItem.Checked = ((string)tagProperty.TagValue.Value == (string)tsItem.Tag);
                            else if (!isDefaultExists)
                                tsItem.Checked = ((string)tagProperty.DefaultValue == (string)tsItem.Tag);
                            this.contextMenuStrip1.Items.Add(tsItem);
                        }
					}
				}
				else
				{
					for (int i = 0; i < possibleValues.Count; i++)
					{
                        if (tagProperty.IsAllowedValue(possibleValues[i].ToString()))
                        {
                            tsItem = new ToolStripMenuItem(possibleValues[i].ToString());
                            tsItem.Tag = possibleValues[i];
                            tsItem.Click += new EventHandler(tsItem_Click);
                            if (tagProperty.TagValue != null)
                                tsItem.Checked = (tagProperty.TagValue.Value == tsItem.Tag);
                            else if (!isDefaultExists)
                                tsItem.Checked = (tagProperty.DefaultValue == tsItem.Tag);
                            this.contextMenuStrip1.Items.Add(tsItem);
                        }
					}

				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Removes every menu item except the change-value, Yes and No entries, walking backwards
		/// so RemoveAt does not shift items not yet visited; handlers are detached before
		/// disposing.
		/// </summary>
		private void removeOldListMenuItems()
		{
			for (int i = this.contextMenuStrip1.Items.Count - 1; i >= 0; i--)
			{
				var menu = this.contextMenuStrip1.Items[i] as ToolStripMenuItem;
				if (menu != null &&
					menu != this.tsMenuItemChangeValue &&
					menu != this.tsMenuItemNo &&
					menu != this.tsMenuItemYes)
				{
					this.contextMenuStrip1.Items.RemoveAt(i);
					menu.Click -= tsItem_Click;
					menu.Dispose();
					
				}
			}
		}


		/// <summary>
		/// The item's Tag holds the chosen value, null meaning "back to the template default".
		/// </summary>
		void tsItem_Click(object sender, EventArgs e)
		{
			TagProperties tagProperty = this.contextMenuStrip1.Tag as TagProperties;
			if (tagProperty != null)
			{
				object value = (sender as ToolStripMenuItem).Tag;
				updatePropertyValue(tagProperty, value);
			}
		}
		
		private void tsMenuItemChangeValue_Click(object sender, EventArgs e)
		{
			TagProperties tagProperty = this.contextMenuStrip1.Tag as TagProperties;
			if (tagProperty != null)
			{
				// The menu acts on the current row, which dgProps_CellMouseDown moves to the
				// right-clicked row.
				if (dgProps.CurrentRow.ReadOnly)
					return;
				DoEditItem(tagProperty, dgProps.CurrentRow.Index);
			}
		}

		private void tsMenuItemYes_Click(object sender, EventArgs e)
		{
			TagProperties tagProperty = this.contextMenuStrip1.Tag as TagProperties;
			if (tagProperty != null)
			{
				updatePropertyValue(tagProperty, true);
			}
		}

		/// <summary>
		/// Returns the first "message" under the property's "warnings" whose "forvalue" equals the
		/// value case-insensitively, or that has no "forvalue". Example: messages with forvalue "0"
		/// and none, for value 5, return the second; for 0 the first. Null when nothing applies.
		/// </summary>
		private string getWarningForTagPropertyValue(TagProperties property,  object value)
		{
			this.EnsureHintXmlLoaded(false);

			XmlNode node = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + property.Tag.TagGroups.Name + "']/TAG[@name='" + property.Tag.Name + "']/PROPERTY[@name='" + property.Name + "']/warnings");
			if (node != null)
			{
				XmlNodeList messages = node.SelectNodes("message");
				foreach(XmlNode message in messages)
				{
					string forValue = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(message, "forvalue");
					if (value != null && !string.IsNullOrEmpty(forValue) && value.ToString().ToLower() == forValue.ToLower())
						return message.InnerText;
					else if (string.IsNullOrEmpty(forValue))
						return message.InnerText;
				}
			}
			return null;
		}

		/// <summary>
		/// Saves a value chosen from the context menu for the current row. With template defaults a
		/// null value removes the profile's value; otherwise a value object is created if missing
		/// and assigned. Errors are logged and shown instead of propagating out of the menu click.
		/// </summary>
		private void updatePropertyValue(TagProperties tagProperty, object value)
		{
			try
			{
                int rowIndex = dgProps.CurrentCell.RowIndex;
                if (dgProps.Rows[rowIndex].ReadOnly)
                    return;

                string warningText = getWarningForTagPropertyValue(tagProperty, value);

                if (!string.IsNullOrEmpty(warningText))
                {
                    var limitResult = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(getText("warningforvalue"), warningText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (limitResult != DialogResult.Yes)
                        return;
                }

				var templateSet = getCurrentTemplateSet();
				TagGroups tagGroup = (tvTags.SelectedNode.Parent).Tag as TagGroups;
                tagGroup.PrepareForUpdate();
                if (value == null && tagProperty.DefaultValuesForTemplates.Count > 0)
                {
                    tagProperty.RemoveValueForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                }
                else
                { 
                    if (tagProperty.TagValue == null)
                        tagProperty.CreateTagPropertiesValue();
                    tagProperty.TagValue.Value = value;
                }
                // Save is called here without the argument DoEditItem passes.
                tagGroup.Save();
                dgProps.Rows[rowIndex].Cells[2].Value = GetTagPropertyValueForDisplay(tagProperty);
                setRowTextColors(tagProperty, rowIndex, templateSet);
                
                //pokud se mění hodnota, změna se má promítnout i do závislých položek
                if (tagProperty.DependentProperties != null)
                {
                    updateDependentRows(true, tagProperty, templateSet);
                }
                dgProps.Refresh();
            }
			catch (Exception ex)
			{
				Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
				Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show("Chyba při ukládání", ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void tsMenuItemNo_Click(object sender, EventArgs e)
		{
			TagProperties tagProperty = this.contextMenuStrip1.Tag as TagProperties;
			if (tagProperty != null)
			{
				updatePropertyValue(tagProperty, false);
			}
		}

		private void dgProps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{

		}
        

        /// <summary>
        /// A right-click makes the clicked cell current before the context menu opens, so the menu
        /// and its handlers work on that row.
        /// </summary>
        private void dgProps_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                this.dgProps.CurrentCell = this.dgProps.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }

        /// <summary>
        /// One-shot: the debounce timer stops before the search runs.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            this.timer2.Stop();
            this.startSearch();
        }

        private void infoPanel_LinkClicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Routes clicked links: "texts:" becomes "configtexts:"; http and https links open
        /// externally; "configtags:" has its 11-character prefix cut and becomes "select:…" unless
        /// it already starts with "select:" or "show:". Example: "configtags:/Header/Logo" becomes
        /// "select:Header/Logo", while "/Header" becomes "select:/Header". Anything else is passed
        /// to FollowLink.
        /// </summary>
        private void infoPanel_TextLinkClicked(object sender, LinkClickedEventArgs e)
        {
			string link = e.LinkText;
			string add = link;
			if (add.StartsWith("texts:"))
				add = "config" + add;

			if (add.StartsWith("http:") || add.StartsWith("https:"))
			{
				System.Diagnostics.Process.Start(add);
			}
			else if (add.StartsWith("configtags:"))
			{
				link = add.Substring(11);
				if (!link.StartsWith("select:") && !link.StartsWith("show:"))
				{
					if (link.StartsWith("/"))
						link = link.Substring(1);
					link = "select:" + link;
				}
				MethodInvoker mi = new MethodInvoker();
				mi.DoAction(link);
			}
			else if (add.StartsWith("/"))
			{
				link = add;
				
				link = "select:" + link;
				MethodInvoker mi = new MethodInvoker();
				mi.DoAction(link);
			}
			else
			{
				InstanceInfo.Infrastructure.InterModuleMethodInvoker.FollowLink(add);
			}
        }

        /// <summary>
        /// Toggles the "only new" view: without an active filter it loads the "onlynew" filter,
        /// which marks a filter as active; while one is active it reloads using the search box, and
        /// an empty box gives the full tree. Selection is then fixed up as in startSearch.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!_isSearch)
            {
                LoadTags(-1, "onlynew");
            }
            else
                LoadTags(-1, this.txbSearch.Text);
            
            if (tvTags.SelectedNode == null && tvTags.Nodes.Count > 0)
                tvTags.SelectedNode = tvTags.Nodes[0];
            if (tvTags.SelectedNode != null)
            {
                if (dgProps.Visible)
                {
                    //kontrola, zda zobrazene parametry patri k vybranemu tagu
                    var prop = getPropertyAtRow(0);
                    if ((prop == null) || ((tvTags.SelectedNode.Tag as Tag).IDTag != prop.IDTag))
                    {
                        tvTags.SelectedNode = tvTags.Nodes[0];
                    }
                }
            }
        }
        
        /// <summary>
        /// Starts the server change check only when switching from one group to another with a
        /// different IDTagGroups; a first selection after null does not count, and code writing
        /// _selectedGroup directly (as LoadTags does) skips the check.
        /// </summary>
        private TagGroups SelectedGroup 
        {
            get { return _selectedGroup; }
            set 
            {
                if (_selectedGroup != value)
                {
                    bool changed = false;
                    if(_selectedGroup != null && value != null)
                    {
                        changed = (_selectedGroup.IDTagGroups != value.IDTagGroups);
                    }
                    else if(_selectedGroup != null)
                        changed = true;

                    _selectedGroup = value;

                    if (changed)
                        InvokeCheckChangedGroup(_selectedGroup);
                }
            }
        }
        private int SelTag = -1;
        #region Variables
        /// <summary>
        /// True after a search or the "onlynew" filter built the tree; button1_Click uses it to
        /// toggle the filter.
        /// </summary>
        private bool _isSearch = false;
        /// <summary>
        /// True only after an unfiltered build; forces LoadTags(group, tag, property) to rebuild
        /// when false.
        /// </summary>
        private bool _allTagsLoaded = false;
        /// <summary>
        /// User preference restored by LoadSettings; defaults to showing the panel.
        /// </summary>
        private bool _infoPanelVisible = true;
        private bool _isInfo = false;
        /// <summary>
        /// Template sets used by any profile's skins; recomputed lazily by the visibility checks,
        /// and compared in LoadSettings.
        /// </summary>
        private List<TemplateSet> _usedTemplates;
        private Quaretix.InShop.LayoutModule.Tag _selectedTag;
        private TagGroups _selectedGroup;
        /// <summary>
        /// Property to make current at the next ShowTagProperties; cleared after that build.
        /// </summary>
        private TagProperties _showProperty;


        /// <summary>
        /// Lowercase "group" and "group/tag" keys to tree nodes; cleared and refilled on every
        /// LoadTags build.
        /// </summary>
        private Dictionary<string, TreeNode> _treeNodesTable;
        #endregion

        /// <summary>
        /// BeginInvoke runs the check after the current UI event finishes; null groups are ignored.
        /// </summary>
        private void InvokeCheckChangedGroup(TagGroups tagGroups)
        {
            if (tagGroups != null)
            {
                this.BeginInvoke(new Action<TagGroups>(CheckChangedGroup), new object[]{tagGroups});
            }
        }
        /// <summary>
        /// Logs in to the dashboard web service asynchronously with the exchange credentials,
        /// passing the group as user state for the completion handlers. Exceptions while starting
        /// the call are ignored, so a missing service only means no warning.
        /// </summary>
        private void CheckChangedGroup(TagGroups tagGroups)
        { 
            if(tagGroups!=null)
            {
                try
                {
                    var service = new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.DashBoardServices();
                    service.CookieContainer = new CookieContainer();
                    service.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("dashboardservices.asmx");
                    string user = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
                    string pass = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
                    service.SimpleLoginAsync(user, pass, InstanceInfo.Infrastructure.ShopInfo.NestID, tagGroups);
                    service.SimpleLoginCompleted += new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.SimpleLoginCompletedEventHandler(checkChangedGroup_LoginCompleted);
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// After a successful login the same service instance asks for the group's last change on
        /// the server, again passing the group as user state.
        /// </summary>
        void checkChangedGroup_LoginCompleted(object sender, Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.SimpleLoginCompletedEventArgs e)
        {
            if (e.Result != null && e.Result.Result)
            {
                var tagGroups = e.UserState as TagGroups;
                Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.DashBoardServices service = sender as Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.DashBoardServices;
                service.GetLastISObjectChangeCompleted += new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.GetLastISObjectChangeCompletedEventHandler(Service_GetLastISObjectChangeCompleted);
                service.GetLastISObjectChangeAsync(tagGroups.UniqueID, tagGroups.ISObject.IDISObjectType, InstanceInfo.Infrastructure.ShopInfo.NestID, tagGroups);
            }
        }

        /// <summary>
        /// A server change newer than the group's ServerUpdating time means the server holds a
        /// newer version, and the user is warned.
        /// </summary>
        void Service_GetLastISObjectChangeCompleted(object sender, Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.GetLastISObjectChangeCompletedEventArgs e)
        {
            if (e.Result != null && e.Result.Result)
            {
                var tagGroups = e.UserState as TagGroups;
                Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.dashboardservices.LastISObjectChangeResult changeResult = e.Result;
                if (changeResult.LastChange > tagGroups.ISObject.ServerUpdating)
                {
                    showChangeWarning(tagGroups);
                }
            }
        }

        /// <summary>
        /// The warning's button key "downloadgroup-" + UniqueID lets
        /// warningPanel1_OnActionButtonClick know which group to download; the "serverchange"
        /// category lets all such warnings be cleared at once.
        /// </summary>
        private void showChangeWarning(TagGroups tagGroups)
        {
            string warningText = getText("warningTagGroupChangedOnServer");
            warningText = string.Format(warningText, tagGroups.Description);
            var resultButton = getText("btnActionDownload");
            var key = "downloadgroup-" + tagGroups.UniqueID;
            this.warningPanel1.AddStrongWarning(warningText, resultButton, key, "serverchange");
        }

        /// <summary>
        /// Substring(14) removes the 14-character "downloadgroup-" prefix. The Exchange module
        /// downloads that one WEBCONFIG item and calls downloadGroupCompleted when done.
        /// </summary>
        private void warningPanel1_OnActionButtonClick(object sender, WarningButtonEventArgs e)
        {
            if (e.Key != null && e.Key.StartsWith("downloadgroup-"))
            {
                string id = e.Key.Substring(14);
                EventHandler<Quaretix.InShop.Designer.Modules.TransferEventArgs> downloadGroupCompletedDelegate = new EventHandler<TransferEventArgs>(downloadGroupCompleted);
                InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "DownloadSelectedData", new object[] { "WEBCONFIG", new string[] { id }, false, downloadGroupCompletedDelegate });
                this.warningPanel1.ClearAll("serverchange");
            }
        }

        /// <summary>
        /// On a finished transfer the selected group and its tags are reloaded, tree nodes are
        /// bound to the reloaded tag objects, and the selection handler rebuilds the right-hand
        /// pane.
        /// </summary>
        private void downloadGroupCompleted(object sender, TransferEventArgs e)
        {
            if (e.Status == Quaretix.InShop.Designer.Modules.TransferStatus.Finished)
            { 
                this._selectedGroup.Refresh();
                this._selectedGroup.Tags.Refresh();
                updateGroupTagsInTree(_selectedGroup);

                if (this.tvTags.SelectedNode != null)
                    tvTexts_AfterSelect(this, new TreeViewEventArgs(tvTags.SelectedNode));
            }
        }

        /// <summary>
        /// This method is called after refresh methods on selected group or selected tag
        /// </summary>
        /// <param name="group"></param>
        private void updateGroupTagsInTree(TagGroups group)
        {
            TreeNode groupNode = this.findSelectedNode(this.tvTags.Nodes, group.Name, null);
            if (groupNode != null)
            {
                for (int i = 0; i < group.Tags.Count; i++)
                {
                    var tag = group.Tags[i];
                    TreeNode tagNode = this.findSelectedNode(groupNode.Nodes, group.Name, tag.Name);
                    if (tagNode != null)
                        tagNode.Tag = tag;
                }
            }
        }
        #endregion

		#region Component Designer generated code

		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Image indices: tags use 0 and groups 1, starred (new) tags 2 and starred groups 3.
		/// </summary>
		private System.Windows.Forms.ImageList ilImages;
		private System.Windows.Forms.Panel pnlClientArea;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpStructure;
		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimProfile;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
		private System.Windows.Forms.Panel panel1;
		private Quaretix.InShop.Designer.GUI.Components.AVTreeView tvTags;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpText;
		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimTextEdit;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ComboBox cbProfiles;
		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimText;
		/// <summary>
		/// Four columns by index: description, user-language text, value, and the "…" edit button;
		/// each filled row's Tag holds its TagProperties.
		/// </summary>
		private System.Windows.Forms.DataGridView dgProps;
		private System.Windows.Forms.Panel pnlProps;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.TextBox txbSearch;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel;
		private System.Windows.Forms.ListView lvGroups;
		private System.Windows.Forms.Panel panelSubgroups;
		private System.Windows.Forms.Label lblSelectSubgroup;
		/// <summary>
		/// One-shot delayed focus timer driven by lazyFocus; the target control is kept in its Tag.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Button btnShowInfoPanel;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem tsMenuItemChangeValue;
		private System.Windows.Forms.ToolStripMenuItem tsMenuItemYes;
		private System.Windows.Forms.ToolStripMenuItem tsMenuItemNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmText;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewButtonColumn Column3;
		private System.Windows.Forms.ToolStripMenuItem tsDefBoolMenuItem;
		/// <summary>
		/// Search debounce timer with a 200 ms interval, restarted on every text change.
		/// </summary>
		private System.Windows.Forms.Timer timer2;
		/// <summary>
		/// Shown only when the hint file lists recently added items; toggles the "onlynew" tree
		/// filter.
		/// </summary>
		private System.Windows.Forms.Button btnShowOnlyNew;
		private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer-created components such as timers, the image list, the tooltip
			// and the context menu.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.ilImages = new System.Windows.Forms.ImageList(this.components);
			this.pnlClientArea = new System.Windows.Forms.Panel();
			this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.panelSubgroups = new System.Windows.Forms.Panel();
			this.lvGroups = new System.Windows.Forms.ListView();
			this.lblSelectSubgroup = new System.Windows.Forms.Label();
			this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
			this.infoPanel = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
			this.pnlProps = new System.Windows.Forms.Panel();
			this.dgProps = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmText = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsMenuItemChangeValue = new System.Windows.Forms.ToolStripMenuItem();
			this.tsMenuItemYes = new System.Windows.Forms.ToolStripMenuItem();
			this.tsMenuItemNo = new System.Windows.Forms.ToolStripMenuItem();
			this.tsDefBoolMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tpSlimTextEdit = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.btnShowInfoPanel = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tvTags = new Quaretix.InShop.Designer.GUI.Components.AVTreeView(this.components);
			this.tpSlimText = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.btnShowOnlyNew = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.txbSearch = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbProfiles = new System.Windows.Forms.ComboBox();
			this.tpSlimProfile = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.tpStructure = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.pnlClientArea.SuspendLayout();
			this.avGradientPanel2.SuspendLayout();
			this.panelSubgroups.SuspendLayout();
			this.pnlProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgProps)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.tpText.SuspendLayout();
			this.avGradientPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tpSlimText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(216, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 473);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// ilImages
			// 
			this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
			this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
			this.ilImages.Images.SetKeyName(0, "kostka_small.png");
			this.ilImages.Images.SetKeyName(1, "outlook_slozka.png");
			this.ilImages.Images.SetKeyName(2, "kostka_small_star.png");
			this.ilImages.Images.SetKeyName(3, "slozka_star.png");
			// 
			// pnlClientArea
			// 
			this.pnlClientArea.Controls.Add(this.avGradientPanel2);
			this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlClientArea.Location = new System.Drawing.Point(219, 0);
			this.pnlClientArea.Name = "pnlClientArea";
			this.pnlClientArea.Size = new System.Drawing.Size(554, 473);
			this.pnlClientArea.TabIndex = 6;
			// 
			// avGradientPanel2
			// 
			this.avGradientPanel2.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
			this.avGradientPanel2.BackgroundImageEnabled = false;
			this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.avGradientPanel2.Controls.Add(this.panelSubgroups);
			this.avGradientPanel2.Controls.Add(this.pnlProps);
			this.avGradientPanel2.Controls.Add(this.warningPanel1);
			this.avGradientPanel2.Controls.Add(this.infoPanel);
			this.avGradientPanel2.Controls.Add(this.toolStrip1);
			this.avGradientPanel2.Controls.Add(this.tpSlimTextEdit);
			this.avGradientPanel2.Controls.Add(this.tpText);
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
			this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
			this.avGradientPanel2.Name = "avGradientPanel2";
			this.avGradientPanel2.Resizable = false;
			this.avGradientPanel2.Size = new System.Drawing.Size(554, 473);
			this.avGradientPanel2.TabIndex = 0;
			this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.ThemesEnabled = true;
			this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// panelSubgroups
			// 
			this.panelSubgroups.Controls.Add(this.lvGroups);
			this.panelSubgroups.Controls.Add(this.lblSelectSubgroup);
			this.panelSubgroups.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSubgroups.Location = new System.Drawing.Point(0, 183);
			this.panelSubgroups.Name = "panelSubgroups";
			this.panelSubgroups.Size = new System.Drawing.Size(554, 167);
			this.panelSubgroups.TabIndex = 10;
			this.panelSubgroups.Visible = false;
			// 
			// lvGroups
			// 
			this.lvGroups.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvGroups.HideSelection = false;
			this.lvGroups.LabelWrap = false;
			this.lvGroups.Location = new System.Drawing.Point(10, 25);
			this.lvGroups.Name = "lvGroups";
			this.lvGroups.Size = new System.Drawing.Size(534, 128);
			this.lvGroups.SmallImageList = this.ilImages;
			this.lvGroups.TabIndex = 9;
			this.lvGroups.UseCompatibleStateImageBehavior = false;
			this.lvGroups.View = System.Windows.Forms.View.List;
			this.lvGroups.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvGroups_ItemSelectionChanged);
			this.lvGroups.SelectedIndexChanged += new System.EventHandler(this.lvGroups_SelectedIndexChanged);
			this.lvGroups.Click += new System.EventHandler(this.lvGroups_Click);
			this.lvGroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvGroups_KeyDown);
			// 
			// lblSelectSubgroup
			// 
			this.lblSelectSubgroup.AutoSize = true;
			this.lblSelectSubgroup.BackColor = System.Drawing.Color.Transparent;
			this.lblSelectSubgroup.Location = new System.Drawing.Point(10, 8);
			this.lblSelectSubgroup.Name = "lblSelectSubgroup";
			this.lblSelectSubgroup.Size = new System.Drawing.Size(141, 13);
			this.lblSelectSubgroup.TabIndex = 10;
			this.lblSelectSubgroup.Text = "Vyberte skupinu parametrů:";
			// 
			// warningPanel1
			// 
			this.warningPanel1.ArrowsLayout = default(Quaretix.InShop.Designer.GUI.Components.ArrowsLayout);
			this.warningPanel1.AutoChange = false;
			this.warningPanel1.AutoHide = true;
			this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.LightYellow;
			this.warningPanel1.BackgroundColorStart = System.Drawing.Color.White;
			this.warningPanel1.CanClose = true;
			this.warningPanel1.CloseLastEnabled = true;
			this.warningPanel1.CounterVisible = false;
			this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
			this.warningPanel1.H1Color = System.Drawing.Color.Black;
			this.warningPanel1.H1Size = 14F;
			this.warningPanel1.IconSize = default(Quaretix.InShop.Designer.GUI.Components.IconSize);
			this.warningPanel1.Location = new System.Drawing.Point(0, 146);
			this.warningPanel1.Name = "warningPanel1";
			this.warningPanel1.Owner = this.avGradientPanel2;
			this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
			this.warningPanel1.Period = 300;
			this.warningPanel1.SelectedIndex = -1;
			this.warningPanel1.Size = new System.Drawing.Size(554, 37);
			this.warningPanel1.SoundForAnnouncementEnabled = false;
			this.warningPanel1.SoundForInfoEnabled = false;
			this.warningPanel1.SoundForLightWarningEnabled = true;
			this.warningPanel1.SoundForOfferEnabled = false;
			this.warningPanel1.SoundsEnabled = true;
			this.warningPanel1.Style = default(Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle);
			this.warningPanel1.TabIndex = 7;
			this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
			this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
			this.warningPanel1.TopMargin = 7;
			this.warningPanel1.OnActionButtonClick += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs>(this.warningPanel1_OnActionButtonClick);
			// 
			// infoPanel
			// 
			this.infoPanel.AutoHide = false;
			this.infoPanel.BackgroundImageEnabled = false;
			this.infoPanel.DefaultParagraphBottomMargin = 10F;
			this.infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.infoPanel.HelpTopic = null;
			this.infoPanel.LanguageManager = null;
			this.infoPanel.Location = new System.Drawing.Point(0, 68);
			this.infoPanel.Name = "infoPanel";
			this.infoPanel.Owner = null;
			this.infoPanel.ResourceManager = null;
			this.infoPanel.ShowButtonContainer = null;
			this.infoPanel.Size = new System.Drawing.Size(554, 78);
			this.infoPanel.TabIndex = 0;
			this.infoPanel.CloseClicked += new System.EventHandler(this.infoPanel_CloseClicked);
			this.infoPanel.LinkClicked += new System.EventHandler(this.infoPanel_LinkClicked);
			this.infoPanel.TextLinkClicked += new System.EventHandler<System.Windows.Forms.LinkClickedEventArgs>(this.infoPanel_TextLinkClicked);
			// 
			// pnlProps
			// 
			this.pnlProps.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlProps.Controls.Add(this.dgProps);
			this.pnlProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlProps.Location = new System.Drawing.Point(0, 183);
			this.pnlProps.Name = "pnlProps";
			this.pnlProps.Padding = new System.Windows.Forms.Padding(1);
			this.pnlProps.Size = new System.Drawing.Size(554, 290);
			this.pnlProps.TabIndex = 7;
			this.pnlProps.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.pnlProps_HelpRequested);
			// 
			// dgProps
			// 
			this.dgProps.AllowUserToAddRows = false;
			this.dgProps.AllowUserToDeleteRows = false;
			this.dgProps.AllowUserToResizeColumns = false;
			this.dgProps.AllowUserToResizeRows = false;
			this.dgProps.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgProps.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgProps.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			this.dgProps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgProps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.clmText,
            this.Column2,
            this.Column3});
			this.dgProps.ContextMenuStrip = this.contextMenuStrip1;
			this.dgProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgProps.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgProps.Location = new System.Drawing.Point(1, 1);
			this.dgProps.MultiSelect = false;
			this.dgProps.Name = "dgProps";
			this.dgProps.RowHeadersVisible = false;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.dgProps.RowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dgProps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgProps.Size = new System.Drawing.Size(552, 288);
			this.dgProps.TabIndex = 6;
			this.dgProps.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgProps_CellBeginEdit);
			this.dgProps.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellClick);
			this.dgProps.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellContentClick);
			this.dgProps.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellDoubleClick);
			this.dgProps.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProps_CellMouseClick);
			this.dgProps.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProps_CellMouseDown);
			this.dgProps.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgProps_CellPainting);
			this.dgProps.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_RowEnter);
			this.dgProps.SelectionChanged += new System.EventHandler(this.dgProps_SelectionChanged);
			this.dgProps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgProps_KeyDown);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
			this.Column1.FillWeight = 64.46512F;
			this.Column1.HeaderText = "Column1";
			this.Column1.Name = "Column1";
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmText
			// 
			this.clmText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.clmText.FillWeight = 32.55814F;
			this.clmText.HeaderText = "Text";
			this.clmText.Name = "clmText";
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
			this.Column2.FillWeight = 42.97675F;
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column3
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
			this.Column3.HeaderText = "Column3";
			this.Column3.MinimumWidth = 25;
			this.Column3.Name = "Column3";
			this.Column3.Width = 25;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemChangeValue,
            this.tsMenuItemYes,
            this.tsMenuItemNo,
            this.tsDefBoolMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(187, 92);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// tsMenuItemChangeValue
			// 
			this.tsMenuItemChangeValue.Name = "tsMenuItemChangeValue";
			this.tsMenuItemChangeValue.Size = new System.Drawing.Size(186, 22);
			this.tsMenuItemChangeValue.Text = "Změnit hodnotu...";
			this.tsMenuItemChangeValue.Click += new System.EventHandler(this.tsMenuItemChangeValue_Click);
			// 
			// tsMenuItemYes
			// 
			this.tsMenuItemYes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsMenuItemYes.Image = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok;
			this.tsMenuItemYes.Name = "tsMenuItemYes";
			this.tsMenuItemYes.Size = new System.Drawing.Size(186, 22);
			this.tsMenuItemYes.Text = "Ano";
			this.tsMenuItemYes.Click += new System.EventHandler(this.tsMenuItemYes_Click);
			// 
			// tsMenuItemNo
			// 
			this.tsMenuItemNo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsMenuItemNo.Image = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.no;
			this.tsMenuItemNo.Name = "tsMenuItemNo";
			this.tsMenuItemNo.Size = new System.Drawing.Size(186, 22);
			this.tsMenuItemNo.Text = "Ne";
			this.tsMenuItemNo.Click += new System.EventHandler(this.tsMenuItemNo_Click);
			// 
			// tsDefBoolMenuItem
			// 
			this.tsDefBoolMenuItem.Name = "tsDefBoolMenuItem";
			this.tsDefBoolMenuItem.Size = new System.Drawing.Size(186, 22);
			this.tsDefBoolMenuItem.Text = "Výchozí podle šablon";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Location = new System.Drawing.Point(0, 43);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(554, 25);
			this.toolStrip1.TabIndex = 8;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tpSlimTextEdit
			// 
			this.tpSlimTextEdit.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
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
			this.tpSlimTextEdit.Size = new System.Drawing.Size(554, 19);
			this.tpSlimTextEdit.TabIndex = 5;
			this.tpSlimTextEdit.Text = "avThinPanel1";
			this.tpSlimTextEdit.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpSlimTextEdit.ThemesEnabled = true;
			this.tpSlimTextEdit.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// tpText
			// 
			this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tpText.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
			this.tpText.BackgroundImageEnabled = false;
			this.tpText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.tpText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.tpText.Controls.Add(this.btnShowInfoPanel);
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
			this.tpText.Size = new System.Drawing.Size(554, 24);
			this.tpText.TabIndex = 2;
			this.tpText.Text = "Struktura";
			this.tpText.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpText.ThemesEnabled = true;
			this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// btnShowInfoPanel
			// 
			this.btnShowInfoPanel.BackColor = System.Drawing.Color.Transparent;
			this.btnShowInfoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnShowInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnShowInfoPanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnShowInfoPanel.FlatAppearance.BorderSize = 0;
			this.btnShowInfoPanel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
			this.btnShowInfoPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnShowInfoPanel.Image = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.btnQuestionMark_ArrowDown_20x20;
			this.btnShowInfoPanel.Location = new System.Drawing.Point(529, 0);
			this.btnShowInfoPanel.Margin = new System.Windows.Forms.Padding(0);
			this.btnShowInfoPanel.Name = "btnShowInfoPanel";
			this.btnShowInfoPanel.Size = new System.Drawing.Size(25, 24);
			this.btnShowInfoPanel.TabIndex = 3;
			this.btnShowInfoPanel.UseVisualStyleBackColor = false;
			this.btnShowInfoPanel.Visible = false;
			this.btnShowInfoPanel.Click += new System.EventHandler(this.btnShowInfoPanel_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Interval = 200;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// avGradientPanel1
			// 
			this.avGradientPanel1.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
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
			this.avGradientPanel1.Size = new System.Drawing.Size(216, 473);
			this.avGradientPanel1.TabIndex = 4;
			this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel1.ThemesEnabled = true;
			this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.tvTags);
			this.panel1.Controls.Add(this.tpSlimText);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 75);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(1);
			this.panel1.Size = new System.Drawing.Size(216, 398);
			this.panel1.TabIndex = 5;
			// 
			// tvTags
			// 
			this.tvTags.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvTags.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvTags.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.tvTags.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tvTags.HideSelection = false;
			this.tvTags.ImageIndex = 0;
			this.tvTags.ImageList = this.ilImages;
			this.tvTags.Location = new System.Drawing.Point(1, 33);
			this.tvTags.Name = "tvTags";
			this.tvTags.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.tvTags.SelectedImageIndex = 0;
			this.tvTags.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.tvTags.ShowLines = false;
			this.tvTags.Size = new System.Drawing.Size(214, 364);
			this.tvTags.TabIndex = 1;
			this.tvTags.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTexts_AfterSelect);
			this.tvTags.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvTags_KeyDown);
			this.tvTags.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvTags_MouseClick);
			this.tvTags.MouseHover += new System.EventHandler(this.tvTags_MouseHover);
			// 
			// tpSlimText
			// 
			this.tpSlimText.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
			this.tpSlimText.BackgroundImageEnabled = false;
			this.tpSlimText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.tpSlimText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.tpSlimText.Controls.Add(this.btnShowOnlyNew);
			this.tpSlimText.Controls.Add(this.pictureBox1);
			this.tpSlimText.Controls.Add(this.txbSearch);
			this.tpSlimText.Dock = System.Windows.Forms.DockStyle.Top;
			this.tpSlimText.DoubleBufferedEnabled = true;
			this.tpSlimText.DrawBottomLine = true;
			this.tpSlimText.DrawGradient = true;
			this.tpSlimText.DrawLeftLine = false;
			this.tpSlimText.DrawRightLine = false;
			this.tpSlimText.DrawTopLine = true;
			this.tpSlimText.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpSlimText.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpSlimText.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpSlimText.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.tpSlimText.GradientAngle = 90F;
			this.tpSlimText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.tpSlimText.Image = null;
			this.tpSlimText.ImageXPos = 4;
			this.tpSlimText.ImageYPos = 3;
			this.tpSlimText.InnerMargin = new System.Windows.Forms.Padding(0);
			this.tpSlimText.Location = new System.Drawing.Point(1, 1);
			this.tpSlimText.Name = "tpSlimText";
			this.tpSlimText.Resizable = false;
			this.tpSlimText.Size = new System.Drawing.Size(214, 32);
			this.tpSlimText.TabIndex = 10;
			this.tpSlimText.Text = "avThinPanel1";
			this.tpSlimText.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpSlimText.ThemesEnabled = true;
			this.tpSlimText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// btnShowOnlyNew
			// 
			this.btnShowOnlyNew.Image = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.asteriks_violet;
			this.btnShowOnlyNew.Location = new System.Drawing.Point(190, 5);
			this.btnShowOnlyNew.Name = "btnShowOnlyNew";
			this.btnShowOnlyNew.Size = new System.Drawing.Size(21, 23);
			this.btnShowOnlyNew.TabIndex = 13;
			this.btnShowOnlyNew.UseVisualStyleBackColor = true;
			this.btnShowOnlyNew.Click += new System.EventHandler(this.button1_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.Search;
			this.pictureBox1.Location = new System.Drawing.Point(6, 5);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 21);
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			// 
			// txbSearch
			// 
			this.txbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txbSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txbSearch.Location = new System.Drawing.Point(34, 5);
			this.txbSearch.Name = "txbSearch";
			this.txbSearch.Size = new System.Drawing.Size(154, 21);
			this.txbSearch.TabIndex = 0;
			this.txbSearch.TextChanged += new System.EventHandler(this.txbSearch_TextChanged);
			this.txbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbSearch_KeyDown);
			this.txbSearch.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txbSearch_PreviewKeyDown);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Transparent;
			this.panel2.Controls.Add(this.cbProfiles);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 43);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(1);
			this.panel2.Size = new System.Drawing.Size(216, 32);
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
			this.cbProfiles.Size = new System.Drawing.Size(203, 21);
			this.cbProfiles.TabIndex = 5;
			this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
			this.cbProfiles.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProfiles_Format);
			this.cbProfiles.EnabledChanged += new System.EventHandler(this.cbProfiles_EnabledChanged);
			this.cbProfiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbProfiles_MouseDown);
			// 
			// tpSlimProfile
			// 
			this.tpSlimProfile.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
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
			this.tpSlimProfile.Size = new System.Drawing.Size(216, 19);
			this.tpSlimProfile.TabIndex = 4;
			this.tpSlimProfile.Text = "avThinPanel1";
			this.tpSlimProfile.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpSlimProfile.ThemesEnabled = true;
			this.tpSlimProfile.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// tpStructure
			// 
			this.tpStructure.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tpStructure.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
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
			this.tpStructure.Size = new System.Drawing.Size(216, 24);
			this.tpStructure.TabIndex = 1;
			this.tpStructure.Text = "Struktura";
			this.tpStructure.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpStructure.ThemesEnabled = true;
			this.tpStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// ModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlClientArea);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.avGradientPanel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ModuleControl";
			this.Size = new System.Drawing.Size(773, 473);
			this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
			this.pnlClientArea.ResumeLayout(false);
			this.avGradientPanel2.ResumeLayout(false);
			this.avGradientPanel2.PerformLayout();
			this.panelSubgroups.ResumeLayout(false);
			this.panelSubgroups.PerformLayout();
			this.pnlProps.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgProps)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.tpText.ResumeLayout(false);
			this.avGradientPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tpSlimText.ResumeLayout(false);
			this.tpSlimText.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
