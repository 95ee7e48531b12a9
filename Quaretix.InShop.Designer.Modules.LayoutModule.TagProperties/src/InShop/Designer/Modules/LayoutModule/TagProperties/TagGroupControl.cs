using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    using InShop = Quaretix.InShop.LayoutModule;
    using Profile = Quaretix.InShop.LayoutModule.Profile;

    /// <summary>
    /// Control used for displaying tags in group.
    /// </summary>
    public class TagGroupControl : UserControl
    {
        /// <summary>
        /// Layout module instance
        /// </summary>
        InShop.LayoutModule layoutModule = null;

        /// <summary>
        /// xml with hints and dependency definitions for tag properties (taken from file PropertyTagHints.xml)
        /// </summary>
        private XmlDocument hintXml; // used for dependency

        /// <summary>
        /// cache of additional info text about tag
        /// </summary>
        string _tagInfo;

        private Quaretix.InShop.Designer.GUI.Components.InfoPanel _infoPanel;
        private DesignerInfrastructure _Infrastructure;
        /// <summary>
        /// Current instance of infrastructure
        /// </summary>
        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            // Setting a non-null infrastructure refreshes captions and theme at once.
            set { _Infrastructure = value; if (value != null) UpdateGui(); }
        }


        /// <summary>
        /// Says if properties could be overridden or just displayed.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TagGroupControl()
        {
            InitializeComponent();

            // When no infrastructure exists yet, UpdateGui is left to the Infrastructure setter.
            _Infrastructure = InstanceInfo.Infrastructure;
            if (InstanceInfo.Infrastructure != null)
                UpdateGui();
        }

        #region Public Properties

        /// <summary>
        /// Optional InfoPanel for displaying help texts.
        /// If not defined, there would be no contextual help available. There is no need to define it in main control.
        /// </summary>
        public Quaretix.InShop.Designer.GUI.Components.InfoPanel InfoPanel
        {
            get { return _infoPanel; }
            set { _infoPanel = value; }
        }

        /// <summary>
        /// cache of additional info text about group. 
        /// This will be shown before all available treetags.
        /// </summary>
        public string FixedInfoText { get; set; }


        string _TagGroupID = null;
        /// <summary>
        /// ID of tag group that should be visible in control.
        /// </summary>
        public string TagGroupID
        {
            get { return _TagGroupID; }
            set { _TagGroupID = value; }
        }

        private InShop.TagGroups _TagGroups = null;
        /// <summary>
        /// Sets or gets tag group instance to be used for displaying properties
        /// </summary>
        public InShop.TagGroups TagGroups
        {
            get { return _TagGroups; }
            set { _TagGroups = value; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// AutoSave is on by default.
        /// </summary>
        private bool _autoSave = true;
        public bool AutoSave
        {
            get
            {
                return _autoSave;
            }
            set
            {
                _autoSave = value;
            }
        }

        /// <summary>
        /// Returns tag group that is used to display values for this control
        /// </summary>
        /// <returns></returns>
        private InShop.TagGroups FindTagGroup()
        {
            // special storing for tag groups which could have multiple instances, all having name 'tag'
            InShop.TagGroupsCollection tagGroups = layoutModule.GetTagGroups();
            // first try get by name
            for (int i = 0; i < tagGroups.Count; i++)
            {
                // A name match wins over a UniqueID match, and both ignore case. Returns null when
                // neither matches.
                if (tagGroups[i].Name.ToLower() == _TagGroupID.ToLower())
                    return tagGroups[i];
            }
            //then try by id
            for (int i = 0; i < tagGroups.Count; i++)
            {
                if (tagGroups[i].UniqueID.ToLower() == _TagGroupID.ToLower())
                    return tagGroups[i];
            }
            return null;
        }

        /// <summary>
        /// Loads available tags but doesn't change selected tag.
        /// </summary>
        public void LoadTags()
        {
            LoadTags(-1);
        }

        /// <summary>
        /// Hides panel with tags and leaves only properties visible.
        /// Useful for TagGroups with only one tag (like Laoyut group) so it
        /// doesn't matter that tags are not visible. Hiding them could make UI
        /// more consistent.
        /// </summary>
        public void HideTags()
        {
            // Collapsing only hides the tree; the tags and the selection stay unchanged.
            this.splitContainer1.Panel1Collapsed = true;
        }

        /// <summary>
        /// Selects tag with specified name.
        /// </summary>
        /// <param name="TagName">name of tag to be selected</param>
        public void SelectTag(string TagName)
        {
            for (int i=0; i < tvTags.Nodes.Count; i++)
            {
                if (tvTags.Nodes[i].Tag != null && tvTags.Nodes[i].Tag is InShop.Tag)
                {
                    // Names are compared ignoring case. An unknown name leaves the selection as it
                    // is.
                    if ((tvTags.Nodes[i].Tag as Tag).Name.ToLower() == TagName.ToLower())
                    {
                        tvTags.SelectedNode = tvTags.Nodes[i];

                        // Setting SelectedNode raises AfterSelect only when the selection changes.
                        // The explicit call rebuilds the grid even when this tag was already
                        // selected.
                        ShowTagProperties(tvTags.Nodes[i].Tag as Tag);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// should be executed whenever tag button has been clicked.
        /// </summary>
        /// <param name="sender">button click was invoced by</param>
        /// <param name="e">not used, could be null</param>
        public void btnTagSelect_Click(object sender, EventArgs e)
        {
            // Only ToolStripButtons whose Tag holds the tag name are handled.
            if (sender is ToolStripButton && (sender as ToolStripButton).Tag is string)
            {
                string tagName = (sender as ToolStripButton).Tag as string;
                SelectTag(tagName);
            }
        }

        /// <summary>
        /// Allows to show names of tags in some different control
        /// </summary>
        public ToolStrip TagSwitch
        {
            get
            {
                return tsSwitch;
            }
        }
        #endregion

        #region Public events
        /// <summary>
        /// Is raised whenever any change has been made to any property of any tag
        /// </summary>
        public event EventHandler OnValueChanged;
        #endregion

        
        /// <summary>
        /// Local method for loading tags.
        /// </summary>
        /// <param name="SelTag">ID of tag to be selected after loading</param>
        private void LoadTags(int SelTag) 
        {
            // The module is created once per control from the infrastructure services, so
            // Infrastructure must be set before the first load.
            if (layoutModule == null)
                layoutModule = new InShop.LayoutModule(Infrastructure.DbEngine, Infrastructure.LogObject, Infrastructure.CacheManager, Infrastructure.BusinessCore);
            // save LayoutModule for later use elsehere (beacuse of caching)
            InstanceInfo.LayoutModule = layoutModule;
            // if TagGroups instance was not loaded yet, try doing that now
            if (_TagGroups == null)
            {
                // The group is looked up only while no TagGroups instance is set. Changing
                // TagGroupID later has no effect unless TagGroups is reset to null.
                _TagGroups = FindTagGroup();
            }
            if (_TagGroups != null)
            {
                TreeNode selNode = null;
                tvTags.BeginUpdate();
                try
                {
                    tvTags.Nodes.Clear();
                    // Priority order is set before the tags are read, so the nodes follow
                    // priority.
                    _TagGroups.Tags.OrderByPriority = true;

                    if (_TagGroups.Tags.Count > 0)
                    {
                        for (int i = 0; i <= _TagGroups.Tags.Count - 1 ; i++)
                        {
                            TreeNode tag = new TreeNode();
                            tag.Tag = _TagGroups.Tags[i];
                            if (_TagGroups.Tags[i].PrimaryKey == SelTag)
                                selNode = tag;
                            tag.NodeFont = this.Font;
                            tag.Text = _TagGroups.Tags[i].Description;
                            tag.ImageIndex = 0; tag.SelectedImageIndex = 0;
                            tvTags.Nodes.Add(tag);
                        }
                    }
                    // When no tag has the requested key, the first tag is selected. Setting
                    // SelectedNode on the cleared tree raises AfterSelect, which fills the grid.
                    if (tvTags.Nodes.Count > 0)
                    {
                        if (selNode == null)
                            tvTags.SelectedNode = tvTags.Nodes[0];
                        else
                        {
                            tvTags.SelectedNode = selNode;
                            tvTags.TopNode = selNode.Parent;
                        }
                    }
                }
                finally
                {
                    // EndUpdate runs in finally so the tree repaints even if reading the tags
                    // throws.
                    tvTags.EndUpdate();
                }
            }
        }
        /// <summary>
        /// Updates multilanguage texts for gui elements.
        /// Is executed whenever language changes.
        /// </summary>
        public void UpdateGui()
        {
            // Expects three columns; the button column has no caption.
            dgProps.Columns[0].HeaderText = Infrastructure.LanguageManager.GetString(1144);
            dgProps.Columns[1].HeaderText = Infrastructure.LanguageManager.GetString(1145);
            dgProps.Columns[2].HeaderText = string.Empty;
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Returns existing tag nodes.
        /// </summary>
        public TreeNodeCollection TagNodes
        {
            get
            {
                return tvTags.Nodes;
            }
        }

        private void tvTags_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowTagProperties((InShop.Tag)tvTags.SelectedNode.Tag);

            dgProps.Visible = true;
        }

        /// <summary>
        /// Displayes properties for current group as child groups and properties for CurrentTag
        /// </summary>
        /// <param name="tag">tag to show properties for</param>
        private void ShowTagProperties(InShop.Tag tag)
        {
            // The wait cursor is restored in finally, even if loading the properties throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                InShop.TemplateSet ts = getCurrentTemplateSet();

                dgProps.Tag = tag;
                // Tag help is read once for each displayed tag and reused on every row change.
                // Ctrl+Alt+F5 reads it again.
                _tagInfo = getCurrentTagInfo();

                tag.TagProperties.OrderByPriority = true;
                // The grid first gets one row per property; rows of hidden properties are removed
                // afterwards.
                dgProps.RowCount = tag.TagProperties.Count;

                bool hideFollowingRowsInProperties = false;

                for (int i = 0; i <= tag.TagProperties.Count - 1; i++)
                {
                    InShop.TagProperties tp = tag.TagProperties[i];
                    dgProps.Rows[i].Tag = tp;

                    #region Control values
                    PropsDependency dependency = getDependsOnFromXml(tag, tp);
                    tp.DependsOn = dependency.DependsOn;
                    tp.IsRequired = dependency.IsRequired;
                    tp.HideWhenDisabled = dependency.HideWhenDisabled;

                    // Rows are reused across tags, so ReadOnly is reset before the dependency
                    // rules decide it again.
                    dgProps.Rows[i].ReadOnly = false;
                    #region Dependence from another property
                    if (!String.IsNullOrEmpty(tp.DependsOn))
                    {
                        // if dependent property (this one) is visibile (not [HideWhenDisabled]) it has to have EnabledForValues
                        tp.EnabledForValues = dependency.EnabledForValues;
                        // Without enabledforvalues the property is neither linked to its parent
                        // nor disabled by it. Later changes to the parent's value then never
                        // update this row.
                        if (tp.EnabledForValues != null)
                        {
                                // The parent's enabled state is read from its row's ReadOnly. That
                                // value is only set for this pass when the parent row comes before
                                // this one; rows further down may still carry the Tag and ReadOnly
                                // left from the previous display. Dependent properties therefore
                                // need a priority that places them after their parent.
                                int parentPropertyIndex = findPropertyRow(tp.DependsOn);
                                if (parentPropertyIndex != -1)
                                {
                                    InShop.TagProperties parentProp = getPropertyAtRow(parentPropertyIndex);
                                    bool parentPropertyEnabled = !dgProps.Rows[parentPropertyIndex].ReadOnly;
                                    // get parent property to determine enablednes of current prop
                                    if (parentProp != null)
                                    {
                                        // set depending property for invocation
                                        parentProp.AddDependent(tp);

                                        // show hide initial item
                                        object mainValue = GetTagPropertyValue(parentProp);
                                        // If the parent has neither a value nor a default, this
                                        // row stays editable unless the parent itself is disabled.
                                        if (mainValue != null)
                                        {
                                            bool isInRange = isEnabledByParentValue(tp.EnabledForValues, mainValue);

                                            if (isInRange)
                                                dgProps.Rows[i].ReadOnly = false;
                                            else
                                                dgProps.Rows[i].ReadOnly = true;
                                        }
                                    }

                                    // get style for current value
                                    // - if parent hierarchically disabled, disable also this property
                                    if (!parentPropertyEnabled)
                                        dgProps.Rows[i].ReadOnly = true;
                                }
                        }
                    }
                    #endregion
                    #endregion

                    #region Visual attribytes
                    dgProps.Rows[i].Cells[0].Value = tp.Description;
                    dgProps.Rows[i].Cells[1].Value = GetTagPropertyValueForDisplay(tp);
                    dgProps.Rows[i].Cells[2].Value = "…";

                    // default appearance, rewritten in setRowTextColors
                    dgProps.Rows[i].DefaultCellStyle.ForeColor = SystemColors.ControlText;

                    // calc hierarchy level
                    if (!string.IsNullOrEmpty(tp.DependsOn))
                    {
                        // Example: a property two links below a top-level one gets level 2 and 30
                        // px of left padding. Top, right and bottom padding come from the row
                        // default.
                        int dependencyLevel = getDependencyLevel(tag, tp);
                        // indent is: 15px * hierarchy level
                        dgProps.Rows[i].Cells[0].Style.Padding = new Padding(15 * dependencyLevel, dgProps.Rows[i].DefaultCellStyle.Padding.Top, dgProps.Rows[i].DefaultCellStyle.Padding.Right, dgProps.Rows[i].DefaultCellStyle.Padding.Bottom);
                    }
                    else
                        dgProps.Rows[i].Cells[0].Style.Padding = dgProps.DefaultCellStyle.Padding;
                    setRowTextColors(tp, i, ts);
                    #endregion

                    #region Filter those which should be hidden
                    // A hidden row is only marked here. Removal waits until every row is filled,
                    // so the indices used in this loop and by findPropertyRow stay valid.
                    bool oneHidden = (dgProps.Rows[i].ReadOnly && tp.HideWhenDisabled);
                    if (oneHidden)
                        hideFollowingRowsInProperties = true;
                    #endregion

                    // A bold description comes from the mark attribute in the hint xml, which must
                    // be "1" or "true" in any case.
                    bool marked = isPropertyMarked(tag, tp);
                    if (marked)
                        dgProps.Rows[i].Cells[0].Style.Font = new Font(dgProps.Font, FontStyle.Bold);
                    else
                        dgProps.Rows[i].Cells[0].Style.Font = new Font(dgProps.Font, FontStyle.Regular);

                    // color hightlighting of alternating rows
                    if (i % 2 != 0)
                    {
                        // Odd rows take the selected-toolbar shadow color and even rows the panel
                        // background, both from the current theme.
                        dgProps.Rows[i].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.ToolbarItemSelectedShadow).FirstColor;
                    }
                    else
                    {
                        dgProps.Rows[i].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.PanelBackground).FirstColor;
                    }
                    dgProps.Rows[i].Cells[2].Style.BackColor = SystemColors.Control;
                    dgProps.Rows[i].Cells[2].Style.SelectionBackColor = SystemColors.Control;



                }

                if (hideFollowingRowsInProperties)
                {
                    removeHiddenRows();
                }

                dgProps.Invalidate();

                // update info text;
                UpdateInfoPanelForCurrentProperty();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// removes all rows representing values which are currently disabled
        /// </summary>
        private void removeHiddenRows()
        {
            // presort the rows to delete in reverse order, otherwise DataGridView gets really confused
            UniqList<int> rowsToDelete = new UniqList<int>();
            // A row can be collected twice, once as hidden itself and once as a dependent of an
            // earlier hidden row. UniqList drops the second copy so the same position is not
            // removed twice, which would delete an unrelated row.
            for (int i = 0; i < dgProps.Rows.Count; i++)
            {
                InShop.TagProperties rowtp = getPropertyAtRow(i);
                if (rowtp.HideWhenDisabled && dgProps.Rows[i].ReadOnly)
                {
                    rowsToDelete.Add(i);

                    List<int> dependents = getDependentRowsFor(i);
                    rowsToDelete.AddRange(dependents);
                }
            }
            // Indices are removed from highest to lowest, because each RemoveAt shifts every later
            // row up by one. For marked rows {2, 3, 5} the order is 5, 3, 2; removing 2 first
            // would turn the old row 3 into row 2, and the wrong rows would go.
            rowsToDelete.Sort();
            rowsToDelete.Reverse();
            foreach (int index in rowsToDelete)
            {
                dgProps.Rows.RemoveAt(index);

            }
        }

        /// <summary>
        /// gets list of indexes of all rows whose dependencies lead to row indicated by parameter row
        /// </summary>
        /// <param name="row">row for which we search dependencies</param>
        /// <returns></returns>
        private List<int> getDependentRowsFor(int row)
        {
            List<int> rows = new List<int>();
            InShop.TagProperties tp = getPropertyAtRow(row);
            // search subsequent rows
            for (int i = row + 1; i < dgProps.Rows.Count; i++)
            {
                InShop.TagProperties rowTp = getPropertyAtRow(i);
                if (!string.IsNullOrEmpty(rowTp.DependsOn) && string.Compare(rowTp.DependsOn, tp.Name, true) == 0)
                {
                    rows.Add(i);

                    List<int> dependents = getDependentRowsFor(i);
                    rows.AddRange(dependents);
                }

            }
            return rows;
        }

        /// <summary>
        /// recursively handles changes in parent allowing or disallowing its children whether they match their respective EnabledForValues properties
        /// </summary>
        /// <param name="parentEnabled">indicates if parental element is now enabled </param>
        /// <param name="tagProperty">parent element to process child elements</param>
        /// <param name="templateSet">template set needed for rendering props</param>
        private void updateDependentRows(bool parentEnabled, InShop.TagProperties tagProperty, TemplateSet templateSet)
        {
            bool parentEnabledUpdated = false;
            int row = findPropertyRow(tagProperty.Name);
            if (row != -1)
            {
                // The parent counts as enabled only when its own row is editable and its ancestors
                // are enabled. If its row is not in the grid, for example after it was removed as
                // hidden, every dependent is disabled.
                parentEnabledUpdated = (!dgProps.Rows[row].ReadOnly) & parentEnabled;
            }

            object mainValue = GetTagPropertyValue(tagProperty);

            // Grandchildren are visited even when a child has no row, and this parent's state is
            // passed down. The child's own row state is combined with it in the nested call.
            foreach (InShop.TagProperties dependentProp in tagProperty.DependentProperties)
            {
                int dependentPropRow = findPropertyRow(dependentProp.Name);
                if (dependentPropRow != -1)
                {
                    // A dependent becomes read-only when the parent value is outside its
                    // EnabledForValues or when the parent is disabled.
                    bool readOnly = !isEnabledByParentValue(dependentProp.EnabledForValues, mainValue) || !parentEnabledUpdated;
                    // Colors are recomputed only for rows whose state actually changed.
                    if (dgProps.Rows[dependentPropRow].ReadOnly != readOnly)
                    {
                        dgProps.Rows[dependentPropRow].ReadOnly = readOnly;
                        setRowTextColors(dependentProp, dependentPropRow, templateSet);
                    }
                }

                // if this has children which are not hidden, we need to set their appearances accordingly as well
                if (dependentProp.DependentProperties != null)
                    updateDependentRows(parentEnabledUpdated, dependentProp, templateSet);
            }
        }

        /// <summary>
        /// checks whether given single value mainValue is enabled, based on EnabledForValues
        /// </summary>
        /// <param name="enabledForValues">an array of allowed values</param>
        /// <param name="mainValue">value to be checked against array of allowed values</param>
        /// <returns>true if value could be found in array; false otherwise</returns>
        private static bool isEnabledByParentValue(string[] enabledForValues, object mainValue)
        {
            // No list means no restriction, so the property is enabled for any parent value.
            if (enabledForValues == null)
                return true;

            // A "*" as the first entry enables the property for every value, whatever entries
            // follow.
            if (enabledForValues.Length > 0 && enabledForValues[0] == "*")
                return true;

            // A missing parent value is compared as the empty string.
            string key = string.Empty;
            if (mainValue != null)
                key = mainValue.ToString().ToLower();

            // check if value starts with char '!', meaning disable only when having specific value
            if (enabledForValues.Length == 1 && enabledForValues[0].StartsWith("!"))
            {
                // A single entry of the form "!x" inverts the test: the property is disabled only
                // when the value equals x, ignoring case. For {"!none"}, the value "None" disables
                // it and "full" enables it. With more than one entry this form is not used, so
                // "!a;!b" is looked up as plain values.
                bool disable = enabledForValues[0].ToLower() == "!" + key;

                return !disable;
            }

            // The value is lowercased before the lookup.
            int item = StaticFunctions.IndexInArray(enabledForValues, key);
            return (item != -1);
        }

        /// <summary>
        /// find row index with value of Name == propertyName
        /// </summary>
        /// <param name="propertyName">property name to find</param>
        /// <returns>row index or  -1 if not found</returns>
        private int findPropertyRow(string propertyName)
        {
            for (int row = 0; row < dgProps.Rows.Count; row++)
            {
                InShop.TagProperties tagProperty = getPropertyAtRow(row);
                if (tagProperty != null)
                {
                    if (tagProperty.Name.ToLower() == propertyName.ToLower())
                        return row;
                }
            }
            return -1;
        }


        /// <summary>
        /// gets marked attribute for given tag def from xml definition
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private bool isPropertyMarked(InShop.Tag tag, InShop.TagProperties property)
        {
            EnsureHintXmlLoaded(false);
            XmlNode tagNode = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/@mark");
            if (tagNode != null)
            {
                string val = tagNode.InnerText.Trim();
                if (val == "1" || val.ToLower() == "true")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// checks if prop has userdefined text
        /// </summary>
        /// <param name="tagProperty">the property</param>
        /// <returns>has prop user text?</returns>
        private static bool HasUserText(InShop.TagProperties tagProperty)
        {
            // No TextID means no user text. A UserText that cannot be created also counts as none.
            string usertextID = tagProperty.TextID;
            if (string.IsNullOrEmpty(usertextID))
                return false;

            UserText ut;
            try
            {
                ut = new UserText(InstanceInfo.Infrastructure.BusinessCore, usertextID);
            }
            catch (Exception)
            {
                ut = null;
            }

            if (ut != null && ut.UserLanguageText != null)
                return ut.UserLanguageText.UseUserText;

            return false;
        }


        /// <summary>
        /// gets hiearchy level of given dependency determinated by DependsOn attribute
        /// </summary>
        /// <param name="tag">tag</param>
        /// <param name="tagProperty">property</param>
        /// <returns>hierarchy level (0 if depends on nothing, 1 if depends on something, 2 if...)...)</returns>
        private int getDependencyLevel(InShop.Tag tag, InShop.TagProperties tagProperty)
        {
            if (string.IsNullOrEmpty(tagProperty.DependsOn))
                return 0;

            string propertyName = tagProperty.DependsOn;
            int level = 0;
            while (!string.IsNullOrEmpty(propertyName))
            {
                InShop.TagProperties property = tag.GetTagProperty(propertyName);
                if (property != null)
                {
                    // The loop stops after level 4 at most, which also ends a dependson chain that
                    // leads back to itself. A parent that the tag does not have ends the count
                    // where it stands. Example: C depends on B, B on A, and A on nothing gives
                    // level 2 for C.
                    level += 1;
                    propertyName = property.DependsOn;
                    // there is no property on which we depend and so can we stop here
                    if (level > 3 || string.IsNullOrEmpty(propertyName))
                        return level;

                }
                else
                    break;
            }
            return level;
        }

        /// <summary>
        /// checks if file with xml information is loaded and if not, tries loading it. 
        /// </summary>
        /// <param name="force">Determines whether to reload xml file although it has already been loaded.</param>
        private void EnsureHintXmlLoaded(bool force)
        {
            // load only when needed
            if (hintXml == null || force)
            {
                // A new document replaces the old one even when the file is missing. The document
                // is then empty, every lookup returns null, and properties get no hints,
                // dependencies or marks.
                hintXml = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched.
                hintXml.XmlResolver = null;
                // The file lies under the selected language, but the cached document is only
                // replaced when force is true. After a language switch the old hints stay until a
                // forced reload.
                string filename = getHintXmlFileName();
                if (File.Exists(filename))
                {
                    hintXml.Load(filename);
                }
            }
        }

        /// <summary>
        /// Gets additional info text as specified in hints xml or html according to selected tag property 
        /// If both are found, tag property text takes precedence.
        /// </summary>
        /// <param name="tag">tag</param>
        /// <param name="property">property in tag</param>
        /// <returns>text about selected tag property</returns>
        private string getInfoText(InShop.Tag tag, InShop.TagProperties property)
        {
            EnsureHintXmlLoaded(false);
            XmlNode tagNode;
            // Example: group G, tag T and property P look for G.T.P.html first, then for the Hint
            // element under PROPERTY[@name='P'] in the xml. Html is returned unchanged, xml text
            // is trimmed.
            string elementName = tag.TagGroups.Name + "." + tag.Name + "." + property.Name;
            // try read html first
            string htmlFileName = getHintFileName(elementName + ".html");
            // An html file wins even when the xml also has a hint.
            if (File.Exists(htmlFileName))
            {
                using (StreamReader sr = new StreamReader(htmlFileName))
                {
                    string html = sr.ReadToEnd();
                    return html;
                }
            }
            else
            {
                // read xml if html not found
                tagNode = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/Hint");
                if (tagNode != null)
                {
                    return tagNode.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets additional info text as specified in in xml or html according to selected tag. 
        /// Html file is loaded preferrably.
        /// </summary>
        /// <param name="tag">tag</param>
        /// <returns>text about selected tag</returns>
        private string getInfoText(InShop.Tag tag)
        {
            EnsureHintXmlLoaded(false);
            if (tag == null)
                return null;

            XmlNode tagNode;
            // The same lookup one level up: G.T.html, then the tag's Hint element.
            string elementName = tag.TagGroups.Name + "." + tag.Name;
            // try read html first
            string htmlFileName = getHintFileName(elementName + ".html");
            if (File.Exists(htmlFileName))
            {
                using (StreamReader sr = new StreamReader(htmlFileName))
                {
                    string html = sr.ReadToEnd();
                    return html;
                }
            }
            else
            {

                // read xml if html not found
                tagNode = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/Hint");
                if (tagNode != null)
                {
                    return tagNode.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets additional info text as specified in in xml or html according to selected tag group. 
        /// Html file is loaded preferrably.
        /// </summary>
        /// <param name="group">tag group</param>
        /// <returns>text about selected tag group</returns>
        private string getInfoText(InShop.TagGroups group)
        {
            EnsureHintXmlLoaded(false);
            if (group == null)
                return null;

            XmlNode tagNode;
            // Group level: G.html, then the group's Hint element.
            string elementName = group.Name;
            // try read html first
            string htmlFileName = getHintFileName(elementName + ".html");
            if (File.Exists(htmlFileName))
            {
                using (StreamReader sr = new StreamReader(htmlFileName))
                {
                    string html = sr.ReadToEnd();
                    return html;
                }
            }
            else
            {

                // read xml if html not found
                tagNode = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + group.Name + "']/Hint");
                if (tagNode != null)
                {
                    return tagNode.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }


        }

        /// <summary>
        /// Gets file in which additional info texts are stored.
		/// </summary>
        /// <returns>file name</returns>
        private static string getHintXmlFileName()
        {
            // The path is <Languages>/Templates/<language code>/PropertyTagHints.xml.
            string fileName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
            fileName = System.IO.Path.Combine(fileName, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            string propertiesFileName = System.IO.Path.Combine(fileName, "PropertyTagHints.xml");

            return propertiesFileName;
        }

        /// <summary>
        /// Gets file in which additional info texts are stored.
        /// </summary>
        /// <returns>file name</returns>
        private static string getHintFileName(string name)
        {
            // Html hints lie next to the xml in a PropertyTagHints folder, under the name the
            // caller passes, e.g. "G.T.P.html".
            string directoryName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
            directoryName = System.IO.Path.Combine(directoryName, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            directoryName = System.IO.Path.Combine(directoryName, "PropertyTagHints");

            string propertiesFileName = System.IO.Path.Combine(directoryName, name);
            return propertiesFileName;
        }
		
        private void dgProps_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        private InShop.Tag getCurrentTag()
        {
            if (tvTags.SelectedNode == null)
                return null;

            Tag tag = tvTags.SelectedNode.Tag as InShop.Tag;
            return tag;
        }

        private InShop.TagGroups getCurrentGroup()
        {
            Tag currentTag = getCurrentTag();
            if (currentTag != null)
                return currentTag.TagGroups;


            if (tvTags.SelectedNode == null)
                return null;

            return tvTags.SelectedNode.Tag as InShop.TagGroups;
        }
        /// <summary>
        /// Displays additional info text about selected element in TagGroup. This TagGroup info text is used as base
        /// and properyt info text as strong extension. If both are not found, fixed group info text is used.
        /// </summary>
        public void UpdateInfoPanelForCurrentProperty()
        {
            if (dgProps.CurrentRow != null)
                updateInfoPanelForProperty(dgProps.CurrentRow.Index);
        }
        private void updateInfoPanelForProperty(int RowIndex)
        {
            // Without an InfoPanel nothing is composed.
            if (_infoPanel == null)
                return;

            // take into account current tag info
            string tagInfo = _tagInfo;

            // update tag info
            string propertyInfo = string.Empty;
            string description = string.Empty;
            InShop.Tag tag = getCurrentTag();
            if (tag == null)
                return;

            // load additional info for given property
            string warning = string.Empty;

            // After hidden rows are removed, the grid can have fewer rows than the tag has
            // properties. The property is therefore taken from the row's Tag, not by its position
            // in TagProperties.
            if (RowIndex >= 0 && RowIndex < tag.TagProperties.Count)
            {
                InShop.TagProperties prop = getPropertyAtRow(RowIndex);
                if (prop != null)
                {
                    propertyInfo = getInfoText(tag, prop);
                    description = prop.Description;
                }
            }
                
            // Example: the description "Width" and the hint "In pixels" give "<b>Width: </b>In
            // pixels".
            if (!string.IsNullOrEmpty(propertyInfo) && !string.IsNullOrEmpty(description))
            {
                propertyInfo = "<b>" + description + ": </b>" + propertyInfo;
            }  
            
            if (!string.IsNullOrEmpty(warning) && (!string.IsNullOrEmpty(propertyInfo) || !String.IsNullOrEmpty(tagInfo)))
                warning = "<font color=\"darkred\">" + warning + "</font>";

            warning = FixedInfoText + " " + warning;

            // Example: tag text "About", property text "<b>W: </b>P" and FixedInfoText "F" give
            // "<p>About</p><p><b>W: </b>P<br>F </p>". Text that already starts with "<p" is not
            // wrapped again.
            if (!string.IsNullOrEmpty(tagInfo) && !string.IsNullOrEmpty(propertyInfo))
            {
                if (!tagInfo.StartsWith("<p"))
                    tagInfo = "<p>" + tagInfo + "</p>";

                if (!propertyInfo.StartsWith("<p"))
                    propertyInfo = "<p>" + propertyInfo + "<br>" + warning + "</p>";
                else
                    propertyInfo = propertyInfo + "<br>" + warning;

                tagInfo += propertyInfo;
            }
            else
            {
                // When tag text and property text do not both exist, whatever is present is used
                // alone, and the fixed text follows in a paragraph of its own.
                tagInfo += propertyInfo;
                if (!string.IsNullOrEmpty(warning))
                {
                    if (!string.IsNullOrEmpty(tagInfo) && !tagInfo.StartsWith("<p"))
                        tagInfo = "<p>" + tagInfo + "</p>";

                    tagInfo = tagInfo + "<p>" + warning + "</p>";
                }

            }
            _infoPanel.Text = tagInfo;
        }

        /// <summary>
        /// reads dependency bindings from the hints xml, used for base definition for dependencies
        /// </summary>
        /// <param name="tag">the tag which to read dependency from</param>
        /// <param name="tagProperties">tag property which to read dependency from</param>
        /// <returns></returns>
        private PropsDependency getDependsOnFromXml(InShop.Tag tag, InShop.TagProperties tagProperties)
        {
            string[] enabledForValues = null;
            bool required = false;
            bool hideWhenDisabled = false;
            EnsureHintXmlLoaded(false);
            enabledForValues = null;
            required = false;
            // A missing PROPERTY element gives no dependency, not required and not hidden.
            XmlNode xmlNodeForProperty = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + tagProperties.Name + "']");
            if (xmlNodeForProperty != null)
            {

                // read if required
                string strRequired = StaticFunctions.GetAttributeValue(xmlNodeForProperty, "required");
                // required and hidewhendisabled are read even when there is no dependson.
                if (!string.IsNullOrEmpty(strRequired))
                {
                    required = StaticFunctions.BoolFromString(strRequired);
                }


                // read if hide analogically to required
                string hide = StaticFunctions.GetAttributeValue(xmlNodeForProperty,"hidewhendisabled");
                if (!string.IsNullOrEmpty(hide))
                {
                    hideWhenDisabled = StaticFunctions.BoolFromString(hide);
                }


                // dependency definition
                string dependency = StaticFunctions.GetAttributeValue(xmlNodeForProperty,"dependson");
                // enabledforvalues is only read together with dependson. The values are split on
                // ';' without trimming, so "a;b; c" gives {"a","b"," c"}.
                if (!string.IsNullOrEmpty(dependency))
                {
                    // connect property from xml with specific required property 
                    string strDependency = dependency.Trim();

                    // see enabled/disabled
                    string enabledValues = StaticFunctions.GetAttributeValue(xmlNodeForProperty, "enabledforvalues");
                    if (!string.IsNullOrEmpty(enabledValues))
                        enabledForValues = enabledValues.Split(';');

                    return new PropsDependency(strDependency, enabledForValues, required, hideWhenDisabled);

                }



            }
            // Here DependsOn is null, and EnabledForValues is always null as well.
            return new PropsDependency(null, enabledForValues, required, hideWhenDisabled);

        }

        private void updateInfoPanelForCurrentProperty()
        {
            if (dgProps != null)
            if (dgProps.CurrentRow != null)
                updateInfoPanelForProperty(dgProps.CurrentRow.Index);
        }

        /// <summary>
        /// set style for line in given tag property based on template and group configuration
        /// </summary>
        /// <param name="tagProperty">tag to set cell colors for</param>
        /// <param name="rowIndex">row to set colors for</param>
        /// <param name="templateSet">template configuration</param>
        private void setRowTextColors(InShop.TagProperties tagProperty, int rowIndex, InShop.TemplateSet templateSet)
        {
            // set default appearance
            Color fgColor = SystemColors.ControlText;
            Color sfgColor = SystemColors.HighlightText;

            bool isReadOnly = dgProps.Rows[rowIndex].ReadOnly;
            // The button cell takes over the row's current BackColor unless a required value is
            // missing.
            Color bgColor = dgProps.Rows[rowIndex].DefaultCellStyle.BackColor;
            if (isReadOnly)
            {
                fgColor = SystemColors.GrayText;
                sfgColor = SystemColors.HighlightText;
            }
            else
            {
                // A required, editable property with no value or an empty string value gets a
                // salmon button cell.
                if (tagProperty.IsRequired)
                {
                    if (tagProperty.TagValue == null || string.IsNullOrEmpty(tagProperty.TagValue.strValue))
                    {
                        bgColor = Color.LightSalmon;
                    }
                }
            }


            dgProps.Rows[rowIndex].Cells[2].Style.BackColor = bgColor;
            Color color = fgColor;
            Color scolor = sfgColor;
            dgProps.Rows[rowIndex].DefaultCellStyle.SelectionForeColor = scolor;
            // set cell color in description column (first) according to state (enabled/disabled)
            if (dgProps.Rows[rowIndex].ReadOnly)
            {
                dgProps.Rows[rowIndex].Cells[0].Style.ForeColor = fgColor;
                dgProps.Rows[rowIndex].Cells[0].Style.SelectionForeColor = sfgColor;
            }
            else
            {
                dgProps.Rows[rowIndex].Cells[0].Style.ForeColor = dgProps.ForeColor;
                dgProps.Rows[rowIndex].Cells[0].Style.SelectionForeColor = scolor;
            }



            bool hasUserText = HasUserText(tagProperty);
            // is current prop set?
            if (tagProperty.TagValue != null && !tagProperty.IsDefault && !isReadOnly)
            {
                    color = Color.Blue;
                    dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(dgProps.Font, FontStyle.Bold);

                hasUserText = HasUserText(tagProperty);
            }
            else
            {
                color = fgColor;
                dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(dgProps.Font, FontStyle.Regular);
            }
            // Only properties with template-specific defaults are checked against the template. An
            // invalid value paints the description and button text red, also when the row is
            // selected.
            if (tagProperty.TagValue != null && tagProperty.DefaultValuesForTemplates.Count > 0) // používat default value?
            {
                if (tagProperty.IsInvalidValue(templateSet))
                {
                    color = Color.Red;
                    scolor = Color.Red;
                    dgProps.Rows[rowIndex].Cells[0].Style.ForeColor = color;
                    dgProps.Rows[rowIndex].Cells[0].Style.SelectionForeColor = scolor;
                }
                else
                {
                    // A value left at its default is still marked blue and bold when the template
                    // default is a different object from the property's own default.
                    if (tagProperty.IsDefault)
                    {
                        object defValue = tagProperty.GetDefaultValue(templateSet);
                        if (tagProperty.DefaultValue != defValue)
                        {
                            color = Color.Blue;
                            dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(dgProps.Font, FontStyle.Bold);
                        }
                    }
                }
            }
            dgProps.Rows[rowIndex].Cells[2].Style.ForeColor = color;
            dgProps.Rows[rowIndex].Cells[2].Style.SelectionForeColor = scolor;

           
            // The value column is blue and bold when a user-defined text is in use for the
            // property.
            color = fgColor;
            if (hasUserText)
            {
                color = Color.Blue;
                dgProps.Rows[rowIndex].Cells[1].Style.Font = new Font(dgProps.Font, FontStyle.Bold);
            }
            else
                dgProps.Rows[rowIndex].Cells[1].Style.Font = new Font(dgProps.Font, FontStyle.Regular);

            dgProps.Rows[rowIndex].Cells[1].Style.ForeColor = color;
            dgProps.Rows[rowIndex].Cells[1].Style.SelectionForeColor = scolor;

        }

        /// <summary>
        /// return property value in proper string format
        /// </summary>
        /// <param name="tagProperty">tag property to get string from</param>
        /// <returns>string representation of tagProperty Value</returns>
        private string GetTagPropertyValueForDisplay(InShop.TagProperties tagProperty)
        {
            TemplateSet ts = getCurrentTemplateSet();

            object defValue = tagProperty.GetDefaultValue(ts);

            object value;
            if (tagProperty.TagValue == null)
                value = defValue;
            else
            {
                // Language-dependent properties are read through the property's
                // GetTagPropertyValue instead of TagValue.Value.
                if (tagProperty.LangDependant)
                {
                    value = tagProperty.GetTagPropertyValue();
                }
                else
                    value = tagProperty.TagValue.Value;
            }

            bool usePossibleText = false;

            string result = string.Empty;

            // string[] values are always shown through their texts. Other types use a text only
            // when one of the possible values matched; otherwise bool shows the localized yes/no
            // text, enums go through GetTagValueEnum, and everything else uses ToString.
            if (tagProperty.Type != typeof(string[]))
            {
                result = GetPossibleText(tagProperty, ts, out usePossibleText);
            }
            else
            {
                result = GetPossibleTexts(tagProperty, ts, out usePossibleText);
                usePossibleText = true;
            }
            if (usePossibleText)
            {

            }
            else
            {
                if (tagProperty.Type == typeof(bool))
                    result = ((bool)value) ? InstanceInfo.Infrastructure.LanguageManager.GetString(1150) : InstanceInfo.Infrastructure.LanguageManager.GetString(1151) ;
                else if (tagProperty.Type.IsEnum)
                    result = GetTagValueEnum(value);
                else
                    result = value == null ? string.Empty : value.ToString();
            }
            // When there is no own value and template defaults exist, the text is put into a
            // localized format string to mark it as the template default.
            if (tagProperty.TagValue == null && tagProperty.DefaultValuesForTemplates.Count > 0)
            {
                string fdef = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.DefaultByTemplates");
                result = string.Format(fdef, result);
            }
            return result;
        }

        /// <summary>
        /// returns property value
        /// </summary>
        /// <param name="tagProperty">tag property to get value of</param>
        /// <returns>property value</returns>
        private object GetTagPropertyValue(InShop.TagProperties tagProperty)
        {
            TemplateSet ts = getCurrentTemplateSet();

            object defValue = tagProperty.GetDefaultValue(ts);

            object value = null;
            // Without an own value the template default is returned, which may be null.
            if (tagProperty.TagValue == null)
                value = defValue;
            else
                value = tagProperty.TagValue.Value;

            return value;
        }

        /// <summary>
        /// gets TemplateSet of the active skin, or of the default skin when none is active
        /// </summary>
        /// <returns>Template set instance</returns>
        private InShop.TemplateSet getCurrentTemplateSet()
        {
            // Without an active skin, the default skin of the active or default profile is used.
            // This goes through InstanceInfo.LayoutModule, which LoadTags sets, so LoadTags has to
            // run first. A skin without its own template set falls back to its default one.
            Skin skin = (Skin)InstanceInfo.Infrastructure.BusinessCore.ActiveSkin;
            if (skin == null)
            {
                Profile profile = (Profile)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile;
                if (profile == null)
                    profile = InstanceInfo.LayoutModule.GetDefaultProfile();

                skin = InstanceInfo.LayoutModule.GetDefaultSkin(profile);
            }
            TemplateSet ts = skin.TemplateSet;
            if (ts == null)
                ts = skin.DefaultTemplateSet;
            return ts;
        }
        /// <summary>
        /// should be executed if we need to edit tag property.
        /// </summary>
        /// <param name="tagProperty">property to be edited</param>
        /// <param name="rowIndex">index of row in grid control, which should be edited</param>
        private void DoEditItem(InShop.TagProperties tagProperty, int rowIndex)
        {
            // In read-only mode, edit requests from click, double click, Enter and the context
            // menu are ignored.
            if (ReadOnly)
                return ;


            TemplateSet ts = getCurrentTemplateSet();

            // Nothing changes unless the dialog ends with OK. The dialog is disposed when it
            // closes.
            using (TagValueEdit valueEditor = new TagValueEdit(tagProperty, ts))
            {
                if (valueEditor.ShowDialog() == DialogResult.OK)
                {
                    // quick save

                    TagGroups.PrepareForUpdate();
                    // A null TagValue means the property uses its default. The value object is
                    // created only on the first change.
                    if (tagProperty.TagValue == null)
                        tagProperty.CreateTagPropertiesValue();

                    TagGroups.PrepareForUpdate();
                    tagProperty.TagValue.Value = valueEditor.TagValue;

                    // Without AutoSave the change stays in the loaded TagGroups and the owner has
                    // to save it. OnValueChanged is raised either way.
                    if (_autoSave)
                        TagGroups.Save(false);

                    // notification for others
                    if (OnValueChanged != null)
                        OnValueChanged(this, EventArgs.Empty);


                    // visualization
                    dgProps.Rows[rowIndex].Cells[1].Value = GetTagPropertyValueForDisplay(tagProperty);
                    // Resets the value cell color before setRowTextColors applies the color for
                    // the row's state.
                    dgProps.Rows[rowIndex].Cells[1].Style.ForeColor = dgProps.Rows[rowIndex].Cells[1].Style.SelectionForeColor = SystemColors.ControlText;

                    setRowTextColors(tagProperty, rowIndex, ts);
                    // If any dependent has HideWhenDisabled, a change can hide or show rows, which
                    // needs a full rebuild of the grid. Otherwise only ReadOnly and colors of the
                    // existing rows are adjusted. Passing true is enough, because
                    // updateDependentRows also combines the edited row's own ReadOnly.
                    if (tagProperty.DependentProperties != null)
                    {
                        // ispect system when we change hierarchical element, but it brings hide dependent items. In this case we have to regenerate whole view
                        if (tagProperty.DependentProperties.Find(item => item.HideWhenDisabled) != null)
                            ShowTagProperties((InShop.Tag)tvTags.SelectedNode.Tag);
                        else
                            updateDependentRows(true, tagProperty, ts);
                    }
                }
            }
        }

        /// <summary>
        /// converts enumeration values for tag property to string based on static constants in designer resources
        /// </summary>
        /// <param name="value">value to get string from </param>
        /// <returns>the string those values should have</returns>
        public string GetTagValueEnum(object value)
        {
            // Only Position has localized names. Position values without a case of their own get
            // the default text, and other enums use ToString.
            if (value.GetType() == typeof(InShop.Position))
            {
                switch ((InShop.Position)value)
                {
                    default:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(1158);
                    case InShop.Position.ToRight:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(1159);
                    case InShop.Position.ToBottom:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(1160);
                    case InShop.Position.ToTop:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(1161);
                    case InShop.Position.Inherited:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(1162);
                }
            }

            return value.ToString();
        }

        /// <summary>
        /// searches list arr for string item
        /// </summary>
        /// <param name="arr">list to find item in</param>
        /// <param name="item">item to be found in list</param>
        /// <returns>-1 if not found, index otherwise</returns>
        private int indexInList(List<object> arr, string item)
        {
            // Entries are compared by ToString, ignoring case; null entries never match.
            for (int i = 0; i < arr.Count; i++)
            {
                object o = arr[i];

                // compare text representation without casesensitivity

                if (o != null && string.Compare(o.ToString(), item, true) == 0)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// gets possible values defined for tag and possibly for specified TemplateSet
        /// </summary>
        /// <param name="tagProperty">tag to get texts for</param>
        /// <param name="templateSet">templates configuration</param>
        /// <param name="isValue">determines whether the result is based on real values (instead of defaultvalues)</param>
        /// <returns>proper text interpretation for property based on template set</returns>
        private string GetPossibleTexts(InShop.TagProperties tagProperty, InShop.TemplateSet templateSet, out bool isValue)
        {
            isValue = false;
            List<string> pt = tagProperty.PossibleTexts;
            List<object> pv = tagProperty.PossibleValues;
            // try using possible texts valid only for template
            TagPropertiesDefValueForTemplate def = tagProperty.GetDefaultForTemplate(templateSet);
            // Template-specific texts and values replace the property's own lists only when they
            // are non-empty, each list on its own.
            if (def != null)
            {
                if (def.PossibleTexts != null && def.PossibleTexts.Count > 0)
                    pt = def.PossibleTexts;
                if (def.PossibleValues != null && def.PossibleValues.Count > 0)
                    pv = def.PossibleValues;
            }
            if (pt != null && pt.Count > 0)
            {
                // find proper value to select from texts
                object defByTemplate = tagProperty.GetDefaultValue(templateSet);
                if (tagProperty.Type == typeof(string[]))
                {
                    if (pv != null && pv.Count > 0)
                    {
                        string[] defVal = null;
                        if (defByTemplate != null)
                            defVal = defByTemplate as string[];
                        
                        string[] arr = (tagProperty.TagValue == null) ? defVal : (tagProperty.TagValue.Value as string[]);
                        string result = string.Empty;
                        // search existing value from template (or default value) and add it to total result
                        foreach (string val in arr)
                        {
                            // Example: values {"a","b"}, texts {"Alpha","Beta"} and the value
                            // {"b","x"} give "Beta, x". Matching ignores case, and unknown entries
                            // are kept as written. Each text is taken at the matched value's
                            // index, so both lists must be aligned.
                            int index = indexInList(pv, val);
                            if (!string.IsNullOrEmpty(result))
                                result += ", ";

                            if (index != -1)
                            {
                                // text for available choice
                                result += pt[index];
                            }
                            else
                            {
                                // custom user defined value
                                result += val;
                            }
                        }
                        // A single value shown unchanged is replaced by the first text when the
                        // first possible value is that value in brackets, e.g. the value {"none"}
                        // with the first possible value "[none]".
                        if (arr.Length == 1 && result == arr[0] && arr.Length == 1 && pv.Count > 0 && pv[0].ToString().StartsWith("["))
                        {
                            if (pv[0].ToString() == "[" + arr[0] + "]")
                                result = pt[0];
                        }
                        // now test if result is not empty, then it is set and we can return 
                        if (!string.IsNullOrEmpty(result))
                            return result;

                        // if result is empty, we don't have such value, so try template default value
                        if (def != null)
                        {
                            // if we have possible texts/values for tag template, return value text, if any
                            if (def.PossibleValues != null && def.PossibleTexts != null)
                            {
                                // get source array from template default value
                                arr = defByTemplate as string[];
                                // construct result from defined attributes
                                foreach (string val in arr)
                                {
                                    string valText = def.GetValueText(defByTemplate);
                                    if (!string.IsNullOrEmpty(valText))
                                    {
                                        if (!string.IsNullOrEmpty(result))
                                            result += ", ";
                                        result += valText;
                                        if (defByTemplate != null)
                                            isValue = valText != defByTemplate.ToString();
                                    }
                                }
                                return result;
                            }
                        }

                        // nothing has been found - list default values as is and exit
                        return string.Join(", ", defVal);
                    }
                }
                else if (tagProperty.Type == typeof(bool))
                {
                    // bool values have two texts describing them and no values
                    bool defVal = (bool)tagProperty.DefaultValue;
                    // For bool, a template default that is a bool overrides the property default.
                    // The first text stands for true and the second for false; fewer than two
                    // texts give an empty string.
                    if (defByTemplate != null && defByTemplate is bool)
                        defVal = (bool)defByTemplate;

                    bool val = (tagProperty.TagValue == null) ? defVal : (bool)tagProperty.TagValue.Value;
                    if (tagProperty.PossibleTexts.Count >= 2)
                        return (val) ? tagProperty.PossibleTexts[0] : tagProperty.PossibleTexts[1];
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// gets possible values defined for tag and possibly for specified TemplateSet
        /// </summary>
        /// <param name="tagProperty">tag to get texts for</param>
        /// <param name="templateSet">templates configuration</param>
        /// <param name="isValue">determines whether the result is based on real values (instead of defaultvalues)</param>
        /// <returns>proper text interpretation for property based on template set</returns>
        private string GetPossibleText(InShop.TagProperties tagProperty, InShop.TemplateSet templateSet, out bool isValue) 
        {
            isValue = false;
            List<string> pt = tagProperty.PossibleTexts;
            List<object> pv = tagProperty.PossibleValues;
            // try using possible texts valid only for template
            TagPropertiesDefValueForTemplate def = tagProperty.GetDefaultForTemplate(templateSet);
            if (def != null)
            {
                if (def.PossibleTexts != null && def.PossibleTexts.Count > 0)
                    pt = def.PossibleTexts;
                if (def.PossibleValues != null && def.PossibleValues.Count > 0)
                    pv = def.PossibleValues;
            }
            if (pt != null && pt.Count > 0)
            {
                object defByTemplate = tagProperty.GetDefaultValue(templateSet);
                if (tagProperty.Type == typeof(string))
                {
                    // find proper value to select from texts
                    if (pv != null && pv.Count > 0)
                    {
                        string defVal = string.Empty;
                        if (defByTemplate != null)
                            defVal = defByTemplate.ToString();

                        string val = (tagProperty.TagValue == null) ? defVal : tagProperty.TagValue.Value.ToString().Trim();
                        for (int i = 0; i <= pv.Count - 1; i++)
                        {
                            // Values beyond the number of texts are never matched.
                            if (i >= pt.Count)
                                break;
                            // Example: the value " Left" with values {"left","right"} and texts
                            // {"L","R"} gives "L". Both sides are trimmed and compared ignoring
                            // case.
                            if (string.Compare(val, pv[i].ToString().Trim(), true) == 0)
                            {
                                isValue = true;
                                return pt[i];
                            }
                        }
                        // if there is no such value, return original value
                        if (!string.IsNullOrEmpty(val))
                            return val;
                        // if no value is set for this property, try set value by from templates
                        if (def != null)
                        {
                            // if we have possible texts/values for tag template, return value text, if any
                            if (def.PossibleValues != null && def.PossibleTexts != null)
                            {
                                // A value that matches none of the possible values is returned as
                                // written with isValue false, so the caller shows its own string.
                                // With no value at all, the template's text for its default is
                                // used, and isValue is true only when that text differs from the
                                // default itself.
                                string valText = def.GetValueText(defByTemplate);
                                if (!string.IsNullOrEmpty(valText))
                                {
                                    defVal = valText;
                                    if (defByTemplate != null)
                                        isValue = valText != defByTemplate.ToString();
                                }
                            }
                        }
                        return defVal;
                    }
                }
                else if (tagProperty.Type == typeof(bool))
                {
                    // bool values have two texts describing them and no values
                    bool defVal = (bool)tagProperty.DefaultValue;
                    if (defByTemplate != null && defByTemplate is bool)
                        defVal = (bool)defByTemplate;

                    bool val = (tagProperty.TagValue == null) ? defVal : (bool)tagProperty.TagValue.Value;
                    if (tagProperty.PossibleTexts.Count >= 2)
                        return (val) ? tagProperty.PossibleTexts[0] : tagProperty.PossibleTexts[1];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// gets possible value defined for tag, ignoring templates
        /// </summary>
        /// <param name="tagProperty">tag to get texts for</param>
        /// <param name="isValue">determines whether the result is based on real values (instead of defaultvalues)</param>
        /// <returns></returns>
        private string GetPossibleText(InShop.TagProperties tagProperty, out bool isValue)
        {
            isValue = false;
            if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count > 0)
            {
                // find proper value to select from texts
                if (tagProperty.Type == typeof(string))
                {
                    if (tagProperty.PossibleValues != null && tagProperty.PossibleValues.Count > 0)
                    {
                        string val = (tagProperty.TagValue == null) ? tagProperty.DefaultValue.ToString().Trim() : tagProperty.TagValue.Value.ToString().Trim();
                        for (int i = 0; i <= tagProperty.PossibleValues.Count - 1; i++)
                            if (string.Compare(val, tagProperty.PossibleValues[i].ToString().Trim(), true) == 0)
                            {
                                isValue = true;
                                return tagProperty.PossibleTexts[i];
                            }

                    }
                }
                // bool values have two texts describing them and no values
                else if (tagProperty.Type == typeof(bool))
                {
                    bool val = (tagProperty.TagValue == null) ? (bool)tagProperty.DefaultValue : (bool)tagProperty.TagValue.Value;
                    if (tagProperty.PossibleTexts.Count >= 2)
                    {
                        if (val)
                            return tagProperty.PossibleTexts[0];
                        else
                            return tagProperty.PossibleTexts[1];
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// should be executed if user clicked on cell
        /// </summary>
        private void dgProps_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 2 is the "…" button column.
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                InShop.Tag tag = (InShop.Tag)tvTags.SelectedNode.Tag;
                DoEditItem(getPropertyAtRow(e.RowIndex), e.RowIndex);
            }
        }

        private InShop.TagProperties getPropertyAtRow(int RowIndex)
        {
            if (dgProps.Rows[RowIndex].Tag == null)
                return null;

            return dgProps.Rows[RowIndex].Tag as InShop.TagProperties;
        }

        /// <summary>
        /// should be executed whenever the cells should be painted.
        /// This event handler could be eventually optimized to only redraw cell contents.
        /// </summary>
        private void dgProps_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the value column of bool properties is drawn by hand. All other cells use
            // default painting.
            if (e.ColumnIndex == 1 && e.RowIndex >= 0)
            {
                // get TagProperty
                InShop.TagProperties prop = getPropertyAtRow(e.RowIndex);
                // get value 
                object value;
                // When there is no TagValue, the property's own default is used here. Template
                // defaults are not consulted.
                if (prop.TagValue == null)
                    value = prop.DefaultValue;
                else
                    value = prop.TagValue.Value;
                // edit only if property is bool
                if (prop.Type == typeof(bool))
                {
                    // draw background
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

                    // draw ok or no accordingly
                    bool val = (bool)value;
                    Graphics g = e.Graphics;
                    // Example: a 22 px cell with a 16 px icon gives diff 6, so the icon is drawn 3
                    // px below the cell top.
                    int diff = e.CellBounds.Height - Resources.ok.Height;
                    if (val)
                        g.DrawImage(Resources.ok, e.CellBounds.X, e.CellBounds.Y + diff / 2);
                    else
                        g.DrawImage(Resources.no, e.CellBounds.X, e.CellBounds.Y + diff / 2);
                    // count image area
                    int area = Resources.ok.Width + 3;
                    // draw text
                    Rectangle displayRectangle = new Rectangle(e.CellBounds.X + area, e.CellBounds.Y, e.CellBounds.Width - area, e.CellBounds.Height);
                    // The height of "H" stands for one line of text. It is used to center the text
                    // vertically in the space to the right of the icon, which is the icon width
                    // plus 3 px.
                    SizeF size = e.Graphics.MeasureString("H", e.CellStyle.Font);
                    e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);
                    // colorize displayed text
                    Color c = e.CellStyle.ForeColor;
                    if ((e.State & DataGridViewElementStates.Selected) != 0)
                        c = e.CellStyle.SelectionForeColor;
                    using (Brush br = new SolidBrush(c))
                    {
                        e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, br, displayRectangle.X, displayRectangle.Y + (displayRectangle.Height - size.Height) / 2);
                    }

                    // Handled stops the grid from painting the cell again over the icon and text.
                    e.Handled = true;
                }

            }
        }

        private void dgProps_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                InShop.TagProperties tagProperty = getPropertyAtRow(e.RowIndex);
                DoEditItem(tagProperty, e.RowIndex);
            }
        }

        private InShop.TagProperties getSelectedProperty()
        {
            return getPropertyAtRow(dgProps.CurrentRow.Index);
        }

        /// <summary>
        /// returns help text for current tag, is taken either from html file or hints xml file, otherwise from its tag group
        /// </summary>
        /// <returns></returns>
        private string getCurrentTagInfo()
        {
            // Tag help wins. The group help is used only when the tag has none.
            string tagInfo = getInfoText(getCurrentTag());
            if (string.IsNullOrEmpty(tagInfo))
            {
                InShop.TagGroups currentGroup = getCurrentGroup();
                tagInfo = getInfoText(currentGroup);
            }
            return tagInfo;
        }

        /// <summary>
        /// return from property via Escape
        /// </summary>
        private void dgProps_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the edit dialog for the current row.
            if (e.KeyCode == Keys.Return)
            {
                InShop.Tag tag = (InShop.Tag)tvTags.SelectedNode.Tag;
                DoEditItem(getSelectedProperty(), dgProps.CurrentRow.Index);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                // Back and Escape move the tree selection to the parent node.
                if (tvTags.SelectedNode != null && tvTags.SelectedNode.Parent != null)
                    tvTags.SelectedNode = tvTags.SelectedNode.Parent;
                e.Handled = true;
            }
            // Ctrl+Alt+F5 reads the hint xml and the tag help from disk again, so edited hint
            // files show without a restart.
            if (e.KeyCode == Keys.F5 && e.Alt && e.Control)
            {
                EnsureHintXmlLoaded(true);
                _tagInfo = getCurrentTagInfo();
                UpdateInfoPanelForCurrentProperty();
            }
        }

        /// <summary>
        /// changes info text according to current property
        /// </summary>
        private void dgProps_SelectionChanged(object sender, EventArgs e)
        {
            UpdateInfoPanelForCurrentProperty();
        }


        /// <summary>
        /// executed whenever submenu items should be created or removed
        /// </summary>
         private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            InShop.TagProperties prop = dgProps.CurrentRow == null ? null : getSelectedProperty();
            if (prop == null)
            {
                e.Cancel = true;
                return;
            }
            // The property is stored on the menu when it opens, so the click handlers change the
            // property that was current at that moment.
            contextMenuStrip1.Tag = prop;
            // remove previously added menu items when they are not needed any more (item was invalid or disabled
            removeOldListMenuItems();
            // initially hide all predefined items
            tsMenuItemChangeValue.Visible = false;
            tsMenuItemYes.Visible = false;
            tsMenuItemNo.Visible = false;
            // Bool properties show Yes and No, with the current value checked, or the default when
            // no value is set. String properties with possible values get one generated item per
            // value. Anything else only offers the edit dialog. In read-only mode none of these is
            // shown.
            if (prop.Type == typeof(bool))
            {
                if (!ReadOnly)
                {
                    tsMenuItemYes.Visible = true;
                    tsMenuItemNo.Visible = true;

                    bool val = (bool)prop.DefaultValue;
                    if (prop.TagValue != null)
                        val = (bool)prop.TagValue.Value;

                    tsMenuItemYes.Checked = val;
                    tsMenuItemNo.Checked = !val;
                }
            }
            else if (prop.Type == typeof(string) && prop.PossibleValues != null && prop.PossibleValues.Count > 0)
            {
                if (!ReadOnly)
                createListMenuItems(prop);
            }
            else 
            {
                tsMenuItemChangeValue.Visible = !ReadOnly;
                
            }
        }

        private void createListMenuItems(InShop.TagProperties tagProperty)
        {
            ToolStripMenuItem itm = null;
            try
            {
                if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count > 0)
                {
                    for (int i = 0; i < tagProperty.PossibleTexts.Count; i++)
                    {
                        // Texts and values are paired by index, so PossibleValues needs at least
                        // as many entries as PossibleTexts.
                        itm = new ToolStripMenuItem(tagProperty.PossibleTexts[i].ToString());
                        itm.Tag = tagProperty.PossibleValues[i];
                        itm.Click += new EventHandler(tsItem_Click);
                        // An item is checked when its value and the property's value are equal as
                        // strings.
                        if (tagProperty.TagValue != null)
                            itm.Checked = (string)tagProperty.TagValue.Value == (string)itm.Tag;
                        else
                            itm.Checked = (string)tagProperty.DefaultValue == (string)itm.Tag;
                        contextMenuStrip1.Items.Add(itm);
                    }
                }
                else
                {
                    for (int i = 0; i < tagProperty.PossibleValues.Count; i++)
                    {
                        itm = new ToolStripMenuItem(tagProperty.PossibleValues[i].ToString());
                        itm.Tag = tagProperty.PossibleValues[i];
                        itm.Click += new EventHandler(tsItem_Click);
                        if (tagProperty.TagValue != null)
                            itm.Checked = (object)tagProperty.TagValue.Value == itm.Tag;
                        else
                            itm.Checked = (object)tagProperty.DefaultValue == itm.Tag;
                        contextMenuStrip1.Items.Add(itm);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
		/// <summary>
		/// removes menu items that were added as additional possible values to choose from,
        /// keeping the predefined ones (yes, no, change value).
		/// </summary>
		private void removeOldListMenuItems()
        {
            // Items are removed from the end so RemoveAt does not shift the indices still to be
            // visited. Generated items are unhooked and disposed, since they are built again on
            // every opening.
            for (int i = contextMenuStrip1.Items.Count - 1; i >= 0; i--)
            {
                ToolStripMenuItem tsi = contextMenuStrip1.Items[i] as ToolStripMenuItem;
                if (tsi != tsMenuItemChangeValue && tsi != tsMenuItemNo && tsi != tsMenuItemYes)
                {
                    contextMenuStrip1.Items.RemoveAt(i);
                    tsi.Click -= new EventHandler(tsItem_Click);
                    tsi.Dispose();
                }
            }
        }

        private void tsItem_Click(object sender, EventArgs e)
        {
            InShop.TagProperties prop = contextMenuStrip1.Tag as InShop.TagProperties;

            if (prop != null)
            {
                object val = (sender as ToolStripMenuItem).Tag;
                updatePropertyValue(prop, val);
            }
        }

        private void tsMenuItemChangeValue_Click(object sender, EventArgs e)
        {
            InShop.TagProperties prop = contextMenuStrip1.Tag as InShop.TagProperties;

            if (prop != null)
                DoEditItem(prop, dgProps.CurrentRow.Index);
        }

        private void tsMenuItemYes_Click(object sender, EventArgs e)
        {
            InShop.TagProperties prop = contextMenuStrip1.Tag as InShop.TagProperties;

            if (prop != null)
            {
                updatePropertyValue(prop, true);
            }
        }

        /// <summary>
        /// does actual job of replacing property value with new one
        /// </summary>
        /// <param name="tagProperty">tag property to be updated</param>
        /// <param name="value">new value to be set</param>
        private void updatePropertyValue(InShop.TagProperties tagProperty, object value)
        {
                // Read-only mode ignores value changes from the context menu.
                if (ReadOnly)
                    return;


                try
                {
                    // read dependency bindings
                    TemplateSet ts = getCurrentTemplateSet();


                    // quick save
                    TagGroups tagGroups = TagGroups;

                    tagGroups.PrepareForUpdate();
                    if (tagProperty.TagValue == null)
                        tagProperty.CreateTagPropertiesValue();

                    tagProperty.TagValue.Value = value;

                    if (_autoSave)
                        tagGroups.Save();

                    // notification for others
                    if (OnValueChanged != null)
                        OnValueChanged(this, EventArgs.Empty);


                    // visualization
                    int row = dgProps.CurrentCell.RowIndex;

                    // The row is the current cell's row. A right-click makes that row current
                    // before the menu opens, see dgProps_CellMouseDown.
                    dgProps.Rows[row].Cells[1].Value = GetTagPropertyValueForDisplay(tagProperty);
                    setRowTextColors(tagProperty, row, ts);
                    // Same rule as for the dialog: a rebuild is needed when rows may appear or
                    // disappear, otherwise the existing rows are updated in place.
                    if (tagProperty.DependentProperties != null)
                    {
                        // ispect system when we change hierarchical element, but it brings hide dependent items. In this case we have to regenerate whole view
                        if (tagProperty.DependentProperties.Find(item => item.HideWhenDisabled) != null)
                        {
                            ShowTagProperties((InShop.Tag)tvTags.SelectedNode.Tag);
                        }
                        else
                            updateDependentRows(true, tagProperty, ts);
                    }
                    dgProps.Refresh();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
        }

        private void tsMenuItemNo_Click(object sender, EventArgs e)
        {
            InShop.TagProperties prop = contextMenuStrip1.Tag as InShop.TagProperties;

            if (prop != null)
            {
                updatePropertyValue(prop, false);
            }
        }

        private void dgProps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
         
        }

        private void dgProps_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click makes the clicked row current, so getSelectedProperty and the context
            // menu act on that row rather than the previously selected one. Clicks on the header
            // row (index -1) leave the current cell as it is.
            if (e.Button == MouseButtons.Right)
            {
                // set clicked row as current
                if (!(e.RowIndex < 0))
                    dgProps.CurrentCell = dgProps.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }

        #region disposer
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

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvTags;
        private System.Windows.Forms.DataGridView dgProps;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewButtonColumn Column3;
        private System.Windows.Forms.ToolStrip tsSwitch;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemChangeValue;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemYes;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemNo;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvTags = new System.Windows.Forms.TreeView();
            this.dgProps = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemChangeValue = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemYes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemNo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSwitch = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProps)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvTags);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgProps);
            this.splitContainer1.Size = new System.Drawing.Size(439, 392);
            this.splitContainer1.SplitterDistance = 146;
            this.splitContainer1.TabIndex = 1;
            // 
            // tvTags
            // 
            this.tvTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTags.Location = new System.Drawing.Point(0, 0);
            this.tvTags.Name = "tvTags";
            this.tvTags.Size = new System.Drawing.Size(146, 392);
            this.tvTags.TabIndex = 1;
            this.tvTags.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTags_AfterSelect);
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
            this.Column2,
            this.Column3});
            this.dgProps.ContextMenuStrip = this.contextMenuStrip1;
            this.dgProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgProps.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgProps.Location = new System.Drawing.Point(0, 0);
            this.dgProps.MultiSelect = false;
            this.dgProps.Name = "dgProps";
            this.dgProps.RowHeadersVisible = false;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgProps.RowsDefaultCellStyle = dataGridViewCellStyle;
            this.dgProps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgProps.Size = new System.Drawing.Size(289, 392);
            this.dgProps.TabIndex = 7;
            this.dgProps.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellClick);
            this.dgProps.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellDoubleClick);
            this.dgProps.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProps_CellMouseDown);
            this.dgProps.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgProps_CellPainting);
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
            this.Column1.FillWeight = 60F;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            this.Column2.FillWeight = 40F;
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
            this.tsMenuItemNo});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(171, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsMenuItemChangeValue
            // 
            this.tsMenuItemChangeValue.Name = "tsMenuItemChangeValue";
            this.tsMenuItemChangeValue.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemChangeValue.Text = "Změnit hodnotu...";
            this.tsMenuItemChangeValue.Click += new System.EventHandler(this.tsMenuItemChangeValue_Click);
            // 
            // tsMenuItemYes
            // 
            this.tsMenuItemYes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenuItemYes.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok;
            this.tsMenuItemYes.Name = "tsMenuItemYes";
            this.tsMenuItemYes.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemYes.Text = "Ano";
            this.tsMenuItemYes.Click += new System.EventHandler(this.tsMenuItemYes_Click);
            // 
            // tsMenuItemNo
            // 
            this.tsMenuItemNo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenuItemNo.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.no;
            this.tsMenuItemNo.Name = "tsMenuItemNo";
            this.tsMenuItemNo.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemNo.Text = "Ne";
            this.tsMenuItemNo.Click += new System.EventHandler(this.tsMenuItemNo_Click);
            // 
            // tsSwitch
            // 
            this.tsSwitch.Location = new System.Drawing.Point(0, 0);
            this.tsSwitch.Name = "tsSwitch";
            this.tsSwitch.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.tsSwitch.Size = new System.Drawing.Size(439, 25);
            this.tsSwitch.TabIndex = 2;
            this.tsSwitch.Text = "toolStrip1";
            this.tsSwitch.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(439, 392);
            this.panel1.TabIndex = 3;
            // 
            // TagGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsSwitch);
            this.Name = "TagGroupControl";
            this.Size = new System.Drawing.Size(439, 392);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgProps)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region inner classes and structures
        /// <summary>
        /// List with prevention of duplicity items. Is set and accessed same as list.
        /// </summary>
        /// <typeparam name="T">type of items in list</typeparam>
        private class UniqList<T>: List<T>
        {
            private Dictionary<T, bool> _uniqTable = new Dictionary<T, bool>();
            /// <summary>
            /// Only this Add and AddRange check the lookup table. They hide the List&lt;T&gt;
            /// members rather than override them, so calls through a List&lt;T&gt; reference,
            /// Insert or indexer assignment skip the check, and removing items leaves the table
            /// unchanged. Sort and Reverse keep the same items and do not disturb it.
            /// </summary>
            public new void Add(T item)
            {
                if (!_uniqTable.ContainsKey(item))
                {
                    _uniqTable.Add(item, true);
                    base.Add(item);
                }
            }

            public new void AddRange(IEnumerable<T> items)
            {
                foreach (T item in items)
                    Add(item);
            }
        }

        /// <summary>
        /// Attributes of one PROPERTY element in the hint xml. DependsOn is null when the property
        /// depends on nothing.
        /// </summary>
        private class PropsDependency
        {
            public string DependsOn;
            public string[] EnabledForValues;
            public bool IsRequired;
            public bool HideWhenDisabled;

            public PropsDependency(string dependsOn, string[] enabledForValues, bool required, bool hideWhenDisabled)
            {
                DependsOn = dependsOn;
                EnabledForValues = enabledForValues;
                IsRequired = required;
                HideWhenDisabled = hideWhenDisabled;
            }
        }
        #endregion
    }
}
