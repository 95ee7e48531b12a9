/*
 * Builds a server-side navigation tree of shop levels on top of a third-party tree view control.
 * CreateChildControls runs the steps in a fixed order: it takes the friendly-URL manager, fills
 * every unset option from the "LevelsTree" configuration section in ReadConfig, and then has
 * populateTree ask the shop manager to process the "LevelTree" tag. PopulateNodes turns the
 * returned Tree into root nodes, and PopulateNodes2 recurses into child levels. The recursion
 * decides selection, expansion, visibility and shortening, and getLevelUrl and GetTreeNodeName
 * supply each node's link and caption. The recursion shares the selected level, its first-level ID
 * and the current branch's first-level ID through fields, and Render drops the shop manager and
 * URL manager references once output is written.
 */
namespace Quaretix.InShop.Modules {
    #region Using directives
    using System;
    using squishyWARE.WebComponents.squishyTREE;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.ShopManager;
    using Quaretix.InShop.Misc.Exceptions;
    using Quaretix.InShop.Misc.General;
    using System.Web;
    using System.Collections;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.Configuration;
    using System.Reflection;
    #endregion

    [ToolboxData("<{0}:LevelBasicTree runat=server></{0}:LevelBasicTree>")]
    public class LevelBasicTree : squishyWARE.WebComponents.squishyTREE.TreeView, IInShopAdvancedTag {

        //SM instance
        private ShopManager _SM = null;
        /// <summary>
        /// Set in CreateChildControls and cleared after Render; while it is null, getLevelUrl skips
        /// friendly URLs and builds the shop.aspx link.
        /// </summary>
        private IFriendlyURLManager _FriendlyURLManager = null;
        /// <summary>
        /// First-level ID of the selected level; it is set only when the selected level has Type 1
        /// and stays 0 otherwise.
        /// </summary>
        int _selectedFirstLevelID = 0;
        /// <summary>
        /// First-level ID of the branch being walked. It is compared with _selectedFirstLevelID so
        /// that only nodes outside any first level, or inside the selected one, get
        /// IsParentOfSelected.
        /// </summary>
        int _currentFirstLevelID = 0;

        private bool _Expanded = false;
        private string _Class = null;
        /// <summary>
        /// Starts as the name "UnDefined" so that ReadConfig can tell it was not set in markup and
        /// load it from configuration.
        /// </summary>
        private string _OrderingType = EnumOrderingType.UnDefined.ToString();
        private string _Restrictions = null;
        /// <summary>
        /// True when Action is anything other than DoChangeLevel; it turns off both the URL cache
        /// and friendly URLs in getLevelUrl.
        /// </summary>
        private bool _ActionChanged = false;
        private string _Action = "DoChangeLevel";
        private string _ParamsToUrl = string.Empty;
        /// <summary>
        /// ReadConfig treats "0" as unset and replaces it with the configured RootLevelType, which
        /// defaults to "1"; the value is only handled as a string here.
        /// </summary>
        private string _RootLevelType = "0"; //0 = custom, 1 = BasicTopLevel, 2 = LinkedBasicTopLevel, 3 = CurrentLevel, 4 = LinkedCurrentLevel, 5 = CurrentSelectedLevel, 6 = LinkedCurrentSelectedLevel 
        private int _IDRootLevel = 0;
        /// <summary>
        /// Zero counts as unset for ReadConfig, and after configuration a zero makes PopulateNodes
        /// expand the whole tree.
        /// </summary>
        private int _ExpandedLevelCount = 0;
        /// <summary>
        /// Nullable flags mean "not set in markup", so ReadConfig fills only the null ones from
        /// configuration.
        /// </summary>
        private bool? _ShowNodeIcons = null;
        private bool? _ShowEmptyLevels = null;

        /// <summary>
        /// Null until first read, when it is loaded from the application settings.
        /// </summary>
        private bool? _populateAllLevels = null;

        private bool? _ShowClasses = null;
        private bool? _BootstrapSupport = null;
        private string _bootstrapVersion = null;
        private bool? _ShowItemCount = null;
        private bool? _ShowItemsCountSubLevelsInclude = null;
        private bool? _ShowFilterTree = null;
        private bool? _ShowHidden = false;
        /// <summary>
        /// Only the member names are used, as strings compared in ReadConfig.
        /// </summary>
        private enum EnumOrderingType { UnDefined, ByClient, Alphabetical }
        /// <summary>
        /// Section label passed to SM.GetConfigValue for every configuration default.
        /// </summary>
        private const string CONFIG_LABEL = "LevelsTree";
        /// <summary>
        /// The tag exposes no advanced tag info.
        /// </summary>
        InShopAdvancedTagInfo IInShopAdvancedTag.GetAdvancedTagInfo() {
            return null;
        }
        /// <summary>
        /// SM instance
        /// </summary>
        public ShopManager SM {
            // Resolved lazily for this control; Render sets it back to null, so a later read
            // resolves it again.
            get {
                if (_SM == null) {
                    _SM = ShopManager.GetShopManagerForControl(this);
                }
                return _SM;
            }
        }
        
        /// <summary>
        /// Class name for this tree
        /// </summary>
        public string Class {
            get { return _Class; }
            set { _Class = value; }
        }

        /// <summary>
        /// Property to specify if all levels of tree are to be expanded, or only the selected level.
        /// </summary>
        public bool Expanded {
            get { return _Expanded; }
            set { _Expanded = value; }
        }

        /// <summary>
        /// Restrictions for filtering - according to trunk's level
        /// </summary>
        [ParsingType(ParseType = ParseType.Full)]
        public string Restrictions {
            get { return _Restrictions; }
            set { _Restrictions = value; }
        }

        /// <summary>
        /// URL for items - DoChangeLevel by default, ProductList for Eshopy, GoodsList for SkladyOnline.
        /// </summary>
        public string Action {
            get { return _Action; }
            set {
                _Action = value;
                // The comparison ignores case, so "DoChangeLevel" and "dochangelevel" both keep
                // the cached and friendly URL path.
                _ActionChanged = (_Action.ToLower() != "dochangelevel");
            }
        }

        /// <summary>
        /// Adds additional params to the link as url.
        /// Define parameters in url format.
        /// Example: page=99&selected=0
        /// </summary>
        public string ParamsToUrl {
            get { return _ParamsToUrl; }
            set { _ParamsToUrl = value; }
        }

        /// <summary>
        /// [0]=custom, [1]=BasicTopLevel, [2]=LinkedBasicTopLevel, [3]=CurrentLevel, [4]=LinkedCurrentLevel, [5]=CurrentSelectedLevel, [6]=LinkedCurrentSelectedLevel
        /// </summary>
        [Bindable(true), ParsingType(ParseType.Int)]
        public string RootLevelType {
            get { return _RootLevelType; }
            set { _RootLevelType = value; }
        }

        /// <summary>
        /// ID root level.
        /// </summary>
        [Bindable(true)]
        public int IDRootLevel {
            get { return _IDRootLevel; }
            set { _IDRootLevel = value; }
        }

        /// <summary>
        /// RootLevel
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Int), DisplayName("RootLevel")]
        public string RootLevel { get => _RootLevel; set => _RootLevel = value; }

        /// <summary>
        /// Count for expanded levels.
        /// </summary>
        [Bindable(true)]
        public int ExpandedLevelCount {
            get { return _ExpandedLevelCount; }
            set { _ExpandedLevelCount = value; }
        }

        /// <summary>
        /// Shows icons next node.
        /// </summary>
        [Bindable(true)]
        public bool ShowNodeIcons {
            // A null backing value reads as false; ReadConfig fills it with the configured value,
            // which defaults to true.
            get { return (this._ShowNodeIcons == null ? false : (bool)this._ShowNodeIcons); }
            set { this._ShowNodeIcons = value; }
        }

        /// <summary>
        /// Shows empty levels.
        /// </summary>
        [Bindable(true)]
        public bool ShowEmptyLevels {
            get { return (_ShowEmptyLevels == null ? false : (bool)_ShowEmptyLevels); }
            set { _ShowEmptyLevels = value; }
        }

        public bool PopulateAllLevels {
            get {
                // The application setting is read once and then cached in the field; with no
                // usable setting the default is true.
                if (_populateAllLevels.HasValue) return _populateAllLevels.Value;
                else {
                    _populateAllLevels = getCfgPopulateAllLevels(true);
                    return _populateAllLevels.Value;
                }
            }
            set { _populateAllLevels = value; }
        }
        /// <summary>
        /// Default value is from the application settings
        /// </summary>
        private bool getCfgPopulateAllLevels(bool defValue) {
            // Accepts "1" or "true" for true and "0" or "false" for false, with the words compared
            // case-insensitively; any other text, for example "yes", returns defValue.
            object configValue = WebConfigurationManager.AppSettings["LevelBasicTree.PopulateAllLevels"];
            if (configValue != null) {
                string configComparable = configValue.ToString();
                if (configComparable == "1" || configComparable.ToLower() == "true") return true;
                if (configComparable == "0" || configComparable.ToLower() == "false") return false;
            }
            return defValue;
        }

        /// <summary>
        /// Shows additional class for node.
        /// </summary>
        public bool ShowClasses {
            get { return (_ShowClasses == null ? false : (bool)_ShowClasses); }
            set { _ShowClasses = value;
                // The value also goes to the rendering agent, but only when that agent is a
                // StandardRenderingAgent; otherwise it is only stored.
                if (renderingAgent is StandardRenderingAgent) {
                    ((StandardRenderingAgent)renderingAgent).ShowClasses = value;
                }
            }
        }

        /// <summary>
        /// Use Bootstrap support
        /// </summary>
        public bool BootstrapSupport {
            get { return (this._BootstrapSupport == null ? false : (bool)this._BootstrapSupport); }
            set {
                this._BootstrapSupport = value;
                // As with ShowClasses, this forwards to a StandardRenderingAgent only.
                if (renderingAgent is StandardRenderingAgent) {
                    ((StandardRenderingAgent)renderingAgent).BootstrapSupport = value;
                }
            }
        }
        
        /// <summary>
        /// Bootstrap version
        /// </summary>
        public string BootstrapVersion {
            get {
                return _bootstrapVersion;
            }
            set {
                _bootstrapVersion = value;
                // Set here or by ReadConfig from the templateset when Bootstrap support is on and
                // no version was given.
                if (renderingAgent is StandardRenderingAgent) {
                    ((StandardRenderingAgent)renderingAgent).BootstrapVersion = value;
                }
            }
        }

        /// <summary>
        /// Shows count of items.
        /// </summary>
        [Bindable(true)]
        public bool ShowItemCount {
            get { return (_ShowItemCount == null ? false : (bool)_ShowItemCount); }
            set { _ShowItemCount = value; }
        }

        [Bindable(true)]
        public string ShowItemsCountSubLevelsInclude {
            get {
                // Returns the bool as text, "True" or "False"; when nothing is set the result is
                // "False".
                return _ShowItemsCountSubLevelsInclude == null ? ((false).ToString()) : _ShowItemsCountSubLevelsInclude.Value.ToString();
            }
            set {
                bool p;
                // Only text that bool.TryParse accepts changes the value, so " true " sets true,
                // while "1" leaves the previous state unchanged.
                if (bool.TryParse(value.Trim(), out p)) _ShowItemsCountSubLevelsInclude = p;
            }
        }

        [Bindable(true)]
        public bool ShowFilterTree {
            get { return (_ShowFilterTree == null ? false : (bool)_ShowFilterTree); }
            set { _ShowFilterTree = value; }
        }

        public bool ShowHidden {
            get { return (_ShowHidden == null ? false : (bool)_ShowHidden); }
            set { _ShowHidden = value; }
        }

        public string OrderingType {
            get { return _OrderingType; }
            set { _OrderingType = value; }
        }

        /// <summary>
        /// Shows name for all level and all sublevels.
        /// </summary>
        [Bindable(true), Category("Data"), NotParseable(true), DisplayName("ShowTopLevel")]
        public bool ShowTopLevel {
            get { return (_ShowTopLevel != null ? (bool)_ShowTopLevel : false); }
            set { _ShowTopLevel = value; }
        }

        public bool ShowOneCategorization {
            // Defaults to true. When false, PopulateNodes2 does not add a Type 2 child as its own
            // node if it is its parent's only child.
            get { return (_showOneCategorization != null ? (bool)_showOneCategorization : true); }
            set { _showOneCategorization = value; }
        }
        public bool ShowCategorizations {
            // Defaults to true; when false, PopulateNodes2 never adds Type 2 children as nodes and
            // attaches their children to the parent node instead.
            get { return (_showCategorizations != null ? (bool)_showCategorizations : true); }
            set { _showCategorizations = value; }
        }
        public string MaxCountInDeepestLevel {
            // Kept as text; getMaxCountInDeepestLevel parses it when the deepest level is
            // shortened.
            get { return _maxCountInDeepestLevel; }
            set { _maxCountInDeepestLevel = value; }
        }

        [Bindable(true)]
        public bool TopItemLinkDisable {
            // Applied only to the extra top node that ShowTopLevel adds.
            get { return (_TopItemLinkDisable != null ? (bool)_TopItemLinkDisable : false); }
            set { _TopItemLinkDisable = value; }
        }

        [Bindable(true)]
        public override string CollapsedImage {
            get {
                return base.CollapsedImage;
            }
            set {
                base.CollapsedImage = value;
            }
        }

        [Bindable(true)]
        public override string ExpandedImage {
            get {
                return base.ExpandedImage;
            }
            set {
                base.ExpandedImage = value;
            }
        }

        [Bindable(true)]
        public override string NonFolderImage {
            get {
                return base.NonFolderImage;
            }
            set {
                base.NonFolderImage = value;
            }
        }

        private bool? _showOneCategorization;
        private bool? _showCategorizations;
        private string _maxCountInDeepestLevel;
        private bool? _ShowTopLevel;
        private bool? _TopItemLinkDisable = null;

        void populateTree() {
            // The page is checked for the interface by its full name through reflection, and the
            // control refuses to build on any other page.
            if (Page.GetType().GetInterface("Quaretix.InShop.ShopManager.IInShopBasePage") == null)
                throw new Exception("Control must be placed on IInShopBasePage control!");

            InShopModuleParametersTable parameters = SM.GetTagParams(this);
            // BasicData is added to this control's own tag parameters before the "LevelTree" tag
            // is processed.
            parameters.Add("BasicData", true);

            object BusObj = SM.ProcessTag("LevelTree", parameters);
            // Only a Tree result builds nodes; any other result leaves the tree empty. Short data
            // is requested on its collection before nodes are read.
            if (BusObj is Tree) {
                ((TreeItem)((Tree)BusObj)).Collection.OnlyShortDataRequired = true;
                PopulateNodes((Tree)BusObj);
            }
        }


        /// <summary>
        /// Returns the configured value when its type matches exactly. A null or empty string gives
        /// DefaultValue, and anything else is converted with Convert.ChangeType, falling back to
        /// DefaultValue if that throws; for example "3" for int gives 3 and "abc" gives the
        /// default.
        /// </summary>
        object GetConfigValue(string Property, Type Type, object DefaultValue) {

            object value = SM.GetConfigValue(CONFIG_LABEL, Property);


            if (value != null && value.GetType() == Type)
                return value;
            else {
                if (value == null || (value is string && ((string)value) == string.Empty))
                    return DefaultValue;
                else {
                    try {
                        value = Convert.ChangeType(value, Type);
                    }
                    catch {
                        value = DefaultValue;
                    }
                    return value;
                }
            }
        }

        /// <summary>
        /// reads default setting from CONFIG module
        /// </summary>
        void ReadConfig() {

            // Every option that still holds its unset marker (0, null, "0", UnDefined or
            // Undefined) is filled from configuration. An explicit 0 in markup for LevelDepth,
            // ExpandedLevelCount or IDRootLevel therefore counts as unset.
            if (LevelDepth == 0) LevelDepth = (int)GetConfigValue("DepthLevel", typeof(int), 1);

            if (_ExpandedLevelCount == 0) _ExpandedLevelCount = (int)GetConfigValue("ExpandedLevelCount", typeof(int), 1);

            if (_ShowItemCount == null) ShowItemCount = (bool)GetConfigValue("ItemsCount", typeof(bool), false);

            if (_ShowFilterTree == null) _ShowFilterTree = (bool)GetConfigValue("ShowFilterTree", typeof(bool), false);

            if (_ShowItemsCountSubLevelsInclude == null) _ShowItemsCountSubLevelsInclude = (bool)GetConfigValue("ItemsCountSubLevelsInclude", typeof(bool), false);

            // The unset check ignores case, and the configured default is ByClient.
            if (_OrderingType.ToLower() == EnumOrderingType.UnDefined.ToString().ToLower())
                _OrderingType = (string)GetConfigValue("OrderingType", typeof(string), EnumOrderingType.ByClient.ToString());

            if (_RootLevelType == "0") _RootLevelType = (string)GetConfigValue("RootLevelType", typeof(string), "1");

            if (_ShowEmptyLevels == null) ShowEmptyLevels = (bool)GetConfigValue("ShowEmptyLevels", typeof(bool), false);

            if(_ShowNodeIcons == null) ShowNodeIcons = (bool)GetConfigValue("ShowNodeIcons", typeof(bool), true);

            if (_ShowTopLevel == null) ShowTopLevel = (bool)GetConfigValue("ShowTopLevel", typeof(bool), false);

            if (_TopItemLinkDisable == null) TopItemLinkDisable = (bool)GetConfigValue("TopItemLinkDisable", typeof(bool), false);

            if (TreeOutputStyle == TreeOutputStyle.Undefined) {
                // Enum.IsDefined matches the name exactly, so any other configured text falls back
                // to Hierarchical.
                string configOutputStyle = (string)GetConfigValue("TreeOutputStyle", typeof(string), TreeOutputStyle.Hierarchical.ToString());
                if (Enum.IsDefined(typeof(TreeOutputStyle), configOutputStyle))
                    TreeOutputStyle = (TreeOutputStyle)Enum.Parse(typeof(TreeOutputStyle), configOutputStyle, true);
                else
                    TreeOutputStyle = TreeOutputStyle.Hierarchical;
            }

            // Configuration is used only when the base control reports no value for this flag.
            if (!GetSelectedItemLinkDisabled().HasValue) SelectedItemLinkDisabled = (bool)GetConfigValue("SelectedItemLinkDisabled", typeof(bool), false);

            if (_IDRootLevel == 0) IDRootLevel = (int)GetConfigValue("IDRootLevel", typeof(int), 0);

            if (!GetShowChildLevelsCount().HasValue) ShowChildLevelsCount = (bool)GetConfigValue("ShowChildLevelsCount", typeof(bool), false);

            // Each image is looked up in the current schema first, and the fixed /layout/img path
            // is used when the schema returns an empty string.
            if (CollapsedImage == string.Empty) {
                CollapsedImage = SM.GetSchemaExistsFilePath("images/tp.gif");
                if (CollapsedImage == string.Empty) CollapsedImage = "/layout/img/tp.gif";
            }
            if (ExpandedImage == string.Empty) {
                ExpandedImage = SM.GetSchemaExistsFilePath("images/tm.gif");
                if (ExpandedImage == string.Empty) ExpandedImage = "/layout/img/tm.gif";
            }
            if (NonFolderImage == string.Empty) {
                NonFolderImage = SM.GetSchemaExistsFilePath("images/ctv.gif");
                if (NonFolderImage == string.Empty) NonFolderImage = "/layout/img/ctv.gif";
            }

            // Runs after the flags above so that a Bootstrap version is derived only when support
            // is on and no version was given.
            if (BootstrapSupport && string.IsNullOrEmpty(_bootstrapVersion)) {
                BootstrapVersion = getDefaultBootstrapVersion();
            }
        }

        /// <summary>
        /// Asks the shop manager for the current templateset directory. When it starts with
        /// "responsiveis5" in any case and a templateset version is also reported, the result is
        /// "4"; otherwise it is an empty string.
        /// </summary>
        string getDefaultBootstrapVersion() {
            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            parameters.Add("PropertyName", "CurrentTemplatesetDirectory");
            string templateset = SM.ProcessTag("GetValue", parameters) as string;
            if(templateset.ToLower() == "responsiveis5" || templateset.ToLower().StartsWith("responsiveis5")) {
                parameters["PropertyName"] = "CurrentTemplatesetVersion";
                string templatesetVersion = SM.ProcessTag("GetValue", parameters) as string;
                if (!string.IsNullOrEmpty(templatesetVersion)) return "4";
            }
            return string.Empty;
        }

        /// <summary>
        /// Hook for derived controls; a level that returns false is skipped together with its whole
        /// subtree, because recursion happens only for visible items.
        /// </summary>
        protected virtual bool getIsNodeVisible(Level level) {
            return true;
        }
        /// <summary>
        /// Level matching SM.ActualLevelID, set at the start of PopulateNodes and used by
        /// getIsInLevel to mark ancestors of the selection.
        /// </summary>
        protected Level SelectedLevel {
            get;
            set;
        }

        void PopulateNodes(Tree tree) {

            int ActualLevelID = SM.ActualLevelID;
            SelectedLevel = SM.BusinessCore.GetLevel(ActualLevelID, false);

            // For a Type 1 selection, the field first takes the level's own ID and then its first
            // level's ID, so the own ID remains if the FirstLevel lookup throws.
            if (SelectedLevel != null && ((Level)SelectedLevel).Type == 1) {
                try {
                    _selectedFirstLevelID = ((Level)SelectedLevel).IDLevel;
                    _selectedFirstLevelID = ((Level)SelectedLevel).FirstLevel.IDLevel;
                }
                catch (ESQLError ex) {
                    // On an SQL error found to involve a deadlock, the FirstLevel lookup is
                    // retried once and a second failure is only logged. Other SQL errors are
                    // swallowed, and other exception types propagate.
                    if (StaticFunctions.ExceptionDeepSearch(ex, "deadlock", true, true, false, false, false, true, 3)) {
                        try {
                            _selectedFirstLevelID = ((Level)SelectedLevel).FirstLevel.IDLevel;
                        }
                        catch (Exception exInternal) {
                            SM.LogError(exInternal, 10, "CatalogueModule", "PopulateNodes");
                        }
                    }
                }
            }

            TreeNode node;
            string nodeName;
            string strItemURL = string.Empty;
            
            // Adds one root node for the tree's own level and puts every first-level item beneath
            // it; otherwise each first-level item becomes a root node.
            if (ShowTopLevel) {
                //Add "all levels" node
                nodeName = GetTreeNodeName(tree);
                strItemURL = getLevelUrl(tree);
                node = AddNode(nodeName, strItemURL);

                node.LinkDisabled = TopItemLinkDisable;
                node.IDLevel = ((TreeItem)tree).Dataobject.PrimaryKey;

                Level topLevel = ((TreeItem)tree).Dataobject as Level;
                if (TreeOutputStyle == TreeOutputStyle.CategoryPath) {
                    // The child count is filled only for the CategoryPath output style, matching
                    // the other two places that set it.
                    node.ChildLevelsCount = topLevel.ChildLevels.Count;
                }
                if (ShowClasses) {
                    node.HasChildren = getSublevelsExist(tree);
                }
                PopulateNodes2(tree, node, ActualLevelID, 1);
                // Zero expands the whole tree; otherwise the root is expanded ExpandedLevelCount
                // levels deep.
                if (ExpandedLevelCount == 0) ExpandAll();
                else node.Expand(ExpandedLevelCount);
            }
            else {
                TreeItem treeItem;

                // Walks the direct sub items of the tree's own level; each visible one becomes a
                // root node.
                for (int i = 0; i < ((TreeItem)tree).Count; i++) {
                    treeItem = ((TreeItem)tree).GetSubItem(i);
                    nodeName = GetTreeNodeName(treeItem);
                    strItemURL = string.Empty;

                    // Tracks the current first level. Under a parent of Type above 1, a Type 1
                    // child sets it to that child's ID, for example 15, and any child of Type
                    // above 1 resets it to 0.
                    if (((Level)((TreeItem)tree).Dataobject).Type > 1 && ((Level)treeItem.Dataobject).Type == 1) {
                        _currentFirstLevelID = ((Level)treeItem.Dataobject).IDLevel;
                    }
                    if (((Level)treeItem.Dataobject).Type > 1) _currentFirstLevelID = 0;
                    bool visible = getIsNodeVisible((Level)treeItem.Dataobject);
                    if (visible) {
                        strItemURL = getLevelUrl(treeItem);
                        node = AddNode(nodeName, strItemURL);

                        node.IDLevel = treeItem.Dataobject.PrimaryKey;
                        // The parent ID comes from the item's own parent, which here is the tree's
                        // level.
                        node.IDParentLevel = treeItem.ParentItem.Dataobject.PrimaryKey;
                        if (TreeOutputStyle == TreeOutputStyle.CategoryPath) {
                            node.ChildLevelsCount = ((Level)treeItem.Dataobject).ChildLevels.Count;
                        }
                        if (ShowClasses) {
                            node.HasChildren = getSublevelsExist(treeItem);
                        }
                        //ohraniceni, pokud je dana uroven v mimo aktualni prvni uroven, tak je nedavat jako parent
                        if (_currentFirstLevelID == 0 || _selectedFirstLevelID == _currentFirstLevelID) {
                            // The selected level decides through getIsInLevel whether this item
                            // contains it, and only then is the node marked as its parent.
                            if (SelectedLevel != null) {
                                if (((Level)SelectedLevel).getIsInLevel((Level)treeItem.Dataobject)) {
                                    node.IsParentOfSelected = true;
                                }
                            }
                        }

                        PopulateNodes2(treeItem, node, ActualLevelID, 1);

                        // Passes one level fewer than the ShowTopLevel branch because these nodes
                        // are roots themselves; with ExpandedLevelCount 2, each first-level node
                        // gets Expand(1).
                        if (ExpandedLevelCount == 0) ExpandAll(); else node.Expand(ExpandedLevelCount - 1);
                        // Runs after the general expansion so that the selected level is always
                        // opened along with its parents.
                        SetNodeExpansion(treeItem, ActualLevelID, node);
                    }
                    
                }
            }
            // These image paths overwrite the ones set in ReadConfig; plus and minus images
            // replace the folder images only when ShowNodeIcons is on.
            WindowsLafImageBase = UrlPath.MakeVirtualPathAppAbsolute("~/layout/Img/");
            if (ShowNodeIcons) {
                CollapsedImage = UrlPath.MakeVirtualPathAppAbsolute("~/layout/Img/plus.gif");
                ExpandedImage = UrlPath.MakeVirtualPathAppAbsolute("~/layout/Img/minus.gif");
            }

            NavigateUrlMask = @"{0}";
        }

        /// <summary>
        /// When the item is the selected level, opens its node and asks the node to open its
        /// parents.
        /// </summary>
        private static void SetNodeExpansion(TreeItem TreeItem, int selectedID, TreeNode node) {
            if (TreeItem.Dataobject.PrimaryKey == selectedID) {
                node.IsExpanded = true;
                node.ExpandParent();
            }
        }

        /// <summary>
        /// Builds the caption from the level name plus optional product counts, which are left out
        /// while filters are applied and ShowFilterTree is on. The direct count is skipped for the
        /// tree's own item, and zero counts are left out. With counts 12 and 30 the caption is
        /// "Shoes (12/30)"; with only the sub-level count 30 it is "Shoes(30)", with no space.
        /// </summary>
        protected virtual string GetTreeNodeName(TreeItem treeItem) {
            string nodeName = string.Empty;

            nodeName = ((Level)treeItem.Dataobject).ReadName();
            if (ShowItemCount || (_ShowItemsCountSubLevelsInclude != null && (bool)_ShowItemsCountSubLevelsInclude)) {
                string strCountSub = string.Empty;

                if (!(treeItem is Tree)) {
                    if (ShowItemCount && (!SM.AppliedFilters.HasConstraints || !ShowFilterTree)) {
                        object oCount = treeItem.Dataobject.GetConstraintValue("ProductCountInLevels");
                        if (oCount != null && oCount is int) {
                            int iCount = (int)oCount;
                            if(iCount > 0) strCountSub = strCountSub + " (" + oCount.ToString();
                        }
                    }
                }
                if ((_ShowItemsCountSubLevelsInclude != null && (bool)_ShowItemsCountSubLevelsInclude) &&
                    (!SM.AppliedFilters.HasConstraints || !ShowFilterTree)) {
                    object oSubCount = treeItem.Dataobject.GetConstraintValue("ProductsAllICountInLevel");
                    if (oSubCount != null && oSubCount is int) {
                        int iSubCount = (int)oSubCount;
                        if(iSubCount > 0) {
                            strCountSub = strCountSub != string.Empty ? strCountSub + "/"
                                                                      : strCountSub + "(";
                            strCountSub += iSubCount;
                        }
                    }
                }
                if (strCountSub != string.Empty) {
		            // The closing bracket is added here for whichever of the two counts opened it.
		            nodeName = string.Format("{0}{1})",
		                    nodeName, strCountSub);
                }
            }
            
            
            return nodeName;
        }

        /// <summary>
        /// Adds the children of treeItem under treenode. Depth starts at 1 for first-level items
        /// and grows by one per added level.
        /// </summary>
        private void PopulateNodes2(TreeItem treeItem, TreeNode treenode, int SelectedID, int Depth) {
            if (SelectedID == treeItem.Dataobject.PrimaryKey) {
                // The selected node's link is disabled only when the flag is on and the current
                // page identifier is one of catalogIdentifiers.
                if (SelectedItemLinkDisabled) {
                    if (Array.IndexOf<string>(catalogIdentifiers, SM.ActualPageIdentifier) != -1)
                        treenode.LinkDisabled = true;
                }

                treenode.IsSelected = true;
                SelectedNode = treenode;
            }

            TreeNode node;
            TreeItem childItem;

            string _nodeName, _strItemURL;

            // Shortening applies only at the level where Depth equals LevelDepth minus 1. With
            // LevelDepth 3, Depth 2 and MaxCountInDeepestLevel "5", children 0 to 4 are added,
            // then one "..." node and the loop ends.
            bool shortened = (LevelDepth > 0 && Depth == LevelDepth - 1 && getMaxCountInDeepestLevel() > 0);
            for (int i = 0; i < treeItem.Count; i++) {
                if (shortened) {
                    if (!(i < getMaxCountInDeepestLevel())) {
                        // The "..." node reuses the parent's key and IDs and has the class
                        // "shorthand".
                        node = treenode.AddNode("...", treenode.Key);
                        node.IDLevel = treenode.IDLevel;
                        node.IDParentLevel = treenode.IDParentLevel;
                        node.Class = "shorthand";
                        return;
                    }
                }
                childItem = treeItem.GetSubItem(i);

                // Unlike PopulateNodes, this does not reset the tracked first level when the
                // child's Type is above 1.
                if (((Level)treeItem.Dataobject).Type > 1 && ((Level)childItem.Dataobject).Type == 1) {
                    _currentFirstLevelID = ((Level)childItem.Dataobject).IDLevel;
                }
                bool visible = getIsNodeVisible((Level)childItem.Dataobject);
                if (visible) {
                    _nodeName = GetTreeNodeName(childItem);
                    _strItemURL = getLevelUrl(childItem);
                    bool addItemToTree = true;

                    int nextDepth = Depth + 1;
                    // A Type 2 child is not added as its own node when categorizations are hidden,
                    // or when single ones are hidden and it is the only child. Its children then
                    // attach to the current node at the same depth.
                    if (((Level)(childItem.Dataobject)).Type == 2 && ((!ShowOneCategorization && treeItem.Count==1) || !ShowCategorizations)) {
                        addItemToTree = false;
                        nextDepth = Depth;
                    }
                    if (addItemToTree) {
			            node = treenode.AddNode(_nodeName, _strItemURL);
			            node.IDLevel = childItem.Dataobject.PrimaryKey;
			            node.IDParentLevel = childItem.ParentItem.Dataobject.PrimaryKey;
		            }
		            else {
		                // With no node of its own, the flags set below apply to the parent node.
		                node = treenode;
		            }
                    if (ShowClasses) {
                        node.HasChildren = getSublevelsExist(childItem);
                    }
                    if (TreeOutputStyle == TreeOutputStyle.CategoryPath) {
                        node.ChildLevelsCount = childItem.Count;
                    }
                    // Every visible child of the selected level gets the SelectedTreeItem class;
                    // only the other children are checked as ancestors of the selection.
                    if (SelectedID == treeItem.Dataobject.PrimaryKey) {
                        node.Class = "SelectedTreeItem";
                    }
                    //ohraniceni, pokud je dana uroven v mimo aktualni prvni uroven, tak je nedavat jako parent
                    else if (_currentFirstLevelID == 0 || _selectedFirstLevelID == _currentFirstLevelID) {
                        if (SelectedLevel != null && SelectedLevel.getIsInLevel((Level)childItem.Dataobject)) node.IsParentOfSelected = true;
                    }

                    // Runs before the recursion check so that a selected child counts as expanded
                    // there.
                    SetNodeExpansion(childItem, SelectedID, node);

                    // With PopulateAllLevels, which defaults to true, every visible child is
                    // recursed. Otherwise recursion follows only the selection path, expanded
                    // nodes and the CategoryPath style, or depths below ExpandedLevelCount; with
                    // ExpandedLevelCount 2, all children are loaded at Depth 1 but only the
                    // selection path at Depth 2.
                    if (PopulateAllLevels || Depth < 1
                        || ((SelectedID == childItem.Dataobject.PrimaryKey) || node.IsExpanded
                             || node.IsSelected || node.IsParentOfSelected
                             || TreeOutputStyle == TreeOutputStyle.CategoryPath || ExpandedLevelCount > Depth)) {
                        PopulateNodes2(childItem, node, SelectedID, nextDepth);
                    }
                }
            }
        }

        private int getMaxCountInDeepestLevel() {
            // Returns -1 when no value is set. int.TryParse leaves 0 for text it cannot parse, so
            // "abc" gives 0, which also turns shortening off.
            if (string.IsNullOrEmpty(_maxCountInDeepestLevel))
                return -1;
            else {
                int val = -1;
                int.TryParse(_maxCountInDeepestLevel, out val);

                return val;
            }
        }


        string getCurrentDomain()
        {
            // Outside a request there is no host, and an empty string goes into the cache key.
            if (HttpContext.Current != null)
                return System.Web.HttpContext.Current.Request.Url.Host;
            else
                return string.Empty;
        }
        string getCurrentProtocol()
        {
            // Returns the scheme with its colon, as it is put straight into the cache key.
            if (HttpContext.Current != null && System.Web.HttpContext.Current.Request.IsSecureConnection)
                return "https:";
            else
                return "http:";
        }

        /// <summary>
        /// The cache key joins the level ID, protocol and host, and its hash is stored per
        /// language. A cached or friendly URL is used only while Action is the default. Otherwise,
        /// or when no friendly URL can be made, a shop.aspx link is built; for example, Action
        /// "ProductList" and level 42 give
        /// "~/scripts/shop.aspx?action=ProductList&amp;amp;level=42", made application-absolute.
        /// </summary>
        private string getLevelUrl(TreeItem treeItem) {
            string resultUrl, mask = default;
            string uniqueLevelUrlKey = string.Concat("LevelFriendlyUrl$level=", treeItem.Dataobject.PrimaryKey.ToString(), "&0&", getCurrentProtocol(), getCurrentDomain());
            object oLevelUrl = SM.LoadDataFromCache(typeof(string), uniqueLevelUrlKey.GetHashCode(), 0, SM.ActualLanguageID);

            if (!_ActionChanged && oLevelUrl != null && oLevelUrl is string)
                resultUrl = (string)oLevelUrl;
            else {
                Hashtable specialParams = new Hashtable();
                specialParams.Add("level", treeItem.Dataobject.PrimaryKey);
                if (!_ActionChanged && _FriendlyURLManager != null && _FriendlyURLManager.CreateFriendlyURLForObject(treeItem.Dataobject as ISObjectBase, false, specialParams, SM.Infrastructure.BaseShopManager.ActualLanguageID, SM.Infrastructure, true, out mask)) {
                    resultUrl = mask;
                    // Only friendly URLs without a query string go into the cache, so cached
                    // entries never hold ParamsToUrl, which is appended afterwards.
                    if (resultUrl != null && (resultUrl.IndexOf('?') == -1))
                        SM.SaveDataToCache(uniqueLevelUrlKey.GetHashCode(), resultUrl, 0, SM.ActualLanguageID);
                }
                else
                    resultUrl = UrlPath.MakeVirtualPathAppAbsolute(string.Format(@"~/scripts/shop.aspx?action=" + _Action + @"&amp;level={0}", treeItem.Dataobject.PrimaryKey.ToString()));
            }

            // Extra parameters follow "&amp;" when the URL already has a query, otherwise "?";
            // "page=99" then gives "...&amp;level=42&amp;page=99".
            if (!string.IsNullOrEmpty(_ParamsToUrl)) {
                if (resultUrl.Contains("?"))
                    resultUrl += "&amp;";
                else
                    resultUrl += "?";
                resultUrl += _ParamsToUrl;
            }
            return resultUrl;
        }

        /// <summary>
        /// Reads the first constraint that is present, in the order SubLevelsExist,
        /// SubLevelsNotHiddenExist, SubLevelsNotHiddenEmptyExist. A bool is used as it is and an
        /// int counts only when it is 1; any other type or no value gives false.
        /// </summary>
        private bool getSublevelsExist(TreeItem treeItem) {
            object oSubLevelsExists = treeItem.Dataobject.GetConstraintValue("SubLevelsExist");
            if (oSubLevelsExists == null)
            {
                oSubLevelsExists = treeItem.Dataobject.GetConstraintValue("SubLevelsNotHiddenExist");
                if (oSubLevelsExists == null)
                    oSubLevelsExists = treeItem.Dataobject.GetConstraintValue("SubLevelsNotHiddenEmptyExist");
            }
            bool b = false;
            if (oSubLevelsExists != null)
            {
                if (oSubLevelsExists is bool)
                {
                    b = (bool)oSubLevelsExists;
                }
                else if (oSubLevelsExists is int)
                {
                    b = ((int)oSubLevelsExists) == 1;
                }
            }
            return b;
        }


        /// <summary>
        /// The order matters: getLevelUrl reads the friendly-URL manager, and PopulateNodes needs
        /// the depth, expansion and style options that ReadConfig fills. The result of the first
        /// GetTagParams call is discarded.
        /// </summary>
        protected override void CreateChildControls() {
            _FriendlyURLManager = FriendlyURLManagerAccessor.Current;

            SM.GetTagParams(this);

            ReadConfig();
            populateTree();

            NavigateUrlMask = @"{0}";


            base.CreateChildControls();
            
        }

        /// <summary>
        /// EnsureChildControls builds the tree if it was not built yet. The shop manager and URL
        /// manager references are dropped after output, so the SM getter resolves a new one on the
        /// next access.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) {
            EnsureChildControls();
            base.Render(writer);
            
            _SM = null;
            _FriendlyURLManager = null;
        }

        private string _RootLevel;
        
        
        /// <summary>
        /// Page identifiers on which SelectedItemLinkDisabled disables the selected node's link,
        /// compared against SM.ActualPageIdentifier.
        /// </summary>
        private static string[] catalogIdentifiers = new string[] { "productlist_pricelist", "productlist_catalogue", "productdetailpageable", "productdetailsimple" };
    }
}
