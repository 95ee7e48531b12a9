/*
 * WinForms tree that shows the business-layer level hierarchy and edits it: renaming, creating,
 * reordering, moving and copying levels, and dropping products onto levels. LoadTree builds nodes
 * from the root level, either the whole hierarchy (FullView) or only the children of one
 * department's categorization (SimpleView). Each node's Tag is a LevelTag that caches its child
 * levels, so deeper branches are filled when a node expands. Expanded node IDs are kept in
 * SQLConfig as an ID| string, written by DoSaveNodeStates before a rebuild and read back by
 * LoadTree and RefreshLevel. OnDragOver picks Move, Copy or Link from the keys and level types,
 * and OnDragDrop hands off to the move and copy methods, which renumber Ordering, save and reload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    using BL = Quaretix.InShop.BusinessLayer;
    using Codebooks;
    using Modules;
    using WF = System.Windows.Forms;

    /// <summary>
    /// TreeView subclass whose own state lives in the fields below: view mode, the chosen
    /// department and categorization IDs, the drag source and the saved styles of checked nodes.
    /// LoadTree resets or reuses that state.
    /// </summary>
    public class AVCategoryTreeView : TreeView
    {
        #region Constants
        /// <summary>
        /// Depth limits used by InsertNode and LevelTag.GetChildLevels. FullView and a Type 4 root
        /// use COMPLETE_TREE_DEEP, other cases COMPACT_TREE_DEEP. A node below the limit gets child
        /// nodes only when its ID is listed as expanded, or later when its parent expands.
        /// </summary>
        public const int COMPACT_TREE_DEEP = 2;
        public const int COMPLETE_TREE_DEEP = 4;
        #endregion

        #region Private fields
        /// <summary>
        /// Set through the Infrastructure property. LoadTree returns early while it is null, and
        /// most other members dereference it without a check, so it must be assigned before the
        /// tree is loaded or edited.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Top node created by LoadTree. It cannot be collapsed, renamed or dragged. In SimpleView
        /// it stands for the selected categorization, whose children are inserted directly under
        /// it.
        /// </summary>
        private TreeNode rootNode;
        /// <summary>
        /// Node being dragged inside this tree. OnItemDrag sets it, and OnDragOver and OnDragDrop
        /// read it. Product drags coming from other controls do not change it.
        /// </summary>
        private TreeNode draggedItem;
        /// <summary>
        /// One entry per checked node, holding the style the node had before OnAfterCheck
        /// highlighted it. LoadTree clears the list because it discards the old nodes.
        /// </summary>
        private List<NodeStyleContainer> nodeStyles;

        /// <summary>
        /// FullView shows the hierarchy from the root, while SimpleView shows one categorization.
        /// The mode also selects which SQLConfig section holds the expanded nodes.
        /// </summary>
        private CategoryTreeViewMode viewMode = CategoryTreeViewMode.FullView;
        /// <summary>
        /// -1 means none chosen. In SimpleView, LoadTree looks these IDs up among the root's and
        /// the department's children. When an ID is not found, it is replaced with the ID of the
        /// first child.
        /// </summary>
        private int selectedDepartmentID = -1;
        private int selectedCategoryID = -1;
        private bool saveNodeStates = true;
        private bool acceptDragDropOperations = true;
        
        /// <summary>
        /// Accumulator filled by the recursive GetListOfEmptyLevels, which returns this same list
        /// instance.
        /// </summary>
        private List<BL.Level> listOfEmptyLevels = new List<Quaretix.InShop.BusinessLayer.Level>();
        /// <summary>
        /// Node whose font the drop, drag-leave and mouse-leave handlers set back to regular; they
        /// skip it while it is null.
        /// </summary>
        private TreeNode lastOverNode = null;
        /// <summary>
        /// Backs CanSelectItem. While it is false, OnBeforeSelect cancels every selection change.
        /// </summary>
        bool canSelectItem = true;
        /// <summary>
        /// True when the displayed language is the active business language. UpdateNodeText then
        /// reads Level.Name instead of the attributes for SelectedLangObject.
        /// </summary>
        bool SelectedLang = false;
        /// <summary>
        /// Language passed to the last LoadTree call. UpdateNodeText uses it to read names when
        /// SelectedLang is false.
        /// </summary>
        BL.Language SelectedLangObject = null;
        /// <summary>
        /// One-shot switch. While it is set, OnAfterSelect swallows the next AfterSelect and clears
        /// the flag.
        /// </summary>
        bool _afterSelectDisabled = false;
        /// <summary>
        /// Read only by LoadTree in FullView, which then adds levels that have no parent as extra
        /// top-level nodes.
        /// </summary>
        bool _showLevelsWithoutParent = false;

        /// <summary>
        /// klice pro ukladani informaci o nastaveni stromu do konfiguracniho souboru
        /// </summary>
        private const string SQLCONFIG_SECTION_NAME = "Modules.GUI.CategoryTreeView.ViewMode:{0}.Department:{1}.Categorization:{2}";
        /// <summary>
        /// SimpleView sections also carry the department and categorization IDs. With department 5
        /// and categorization 8, the section is
        /// Modules.GUI.CategoryTreeView.ViewMode:SimpleView.Department:5.Categorization:8, so each
        /// categorization keeps its own expanded set. FullView uses one shared section.
        /// </summary>
        private const string SQLCONFIG_SECTION_NAME_FULLVIEW = "Modules.GUI.CategoryTreeView.ViewMode:{0}";        
        /// <summary>
        /// Key under which the expanded-node string is stored, for example 12|340| when two levels
        /// are open.
        /// </summary>
        private const string SQLCONFIG_KEY_NAME = "ExpandedNodes";
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public AVCategoryTreeView()
        {
            // Styles the control, allows drops and label editing, and hides lines and root lines.
            // InitializeComponent then wires the label-edit, expand, drag-feedback and mouse-leave
            // handlers.
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            this.AllowDrop = true;
            ShowRootLines = false;
            ShowLines = false;
            LabelEdit = true;
            nodeStyles = new List<NodeStyleContainer>();
            InitializeComponent();
        }

        /// <summary>
        /// Passes messages straight to the base control, as do the NotifyInvalidate and Refresh
        /// overrides below.
        /// </summary>
        protected override void WndProc(ref Message messg)
        {
            base.WndProc(ref messg);
        }

        protected override void NotifyInvalidate(System.Drawing.Rectangle invalidatedArea)
        {
            base.NotifyInvalidate(invalidatedArea);

        }

        public override void Refresh()
        {
            base.Refresh();
        }


        #region Properties

        /// <summary>
        /// Turning this off also turns off AllowDrop. The drag, drop and label-edit overrides check
        /// it, so the tree then accepts neither drops nor label edits.
        /// </summary>
        public bool AcceptDragDropOperations
        {
            get { return acceptDragDropOperations; }
            set
            {
                acceptDragDropOperations = value;
                this.AllowDrop = value;
            }
        }


        /// <summary>
        /// The node created by the last LoadTree; null before the first load.
        /// </summary>
        public TreeNode RootNode
        {
            get { return rootNode; }
        }

        #endregion

        /// <summary>
        /// Blocks label edits, dragging nodes out of the tree, moving and copying dropped tree
        /// nodes, and checking. The product branch of OnDragDrop checks only
        /// AcceptDragDropOperations.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Arms the one-shot suppression of OnAfterSelect. SelectLevel calls it just before
        /// assigning SelectedNode.
        /// </summary>
        protected void DisableAfterSelect()
        {
            _afterSelectDisabled = true;
        }

        protected void EnableAfterSelect()
        {
            _afterSelectDisabled = false;
        }

        /// <summary>
        /// Check if we can collapse given node
        /// </summary>
        /// <param name="e">TreeViewCancelEventArgs</param>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            // The root node stays expanded, because collapsing it would hide every other node.
            base.OnBeforeCollapse(e);

            if (e.Node == rootNode)
                e.Cancel = true;
        }

        /// <summary>
        /// v pripade, ze AfterSelect neni povoleno - vypinano pri ukladani stromu, protoze se tam vypina detail controls
        /// </summary>       
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // When suppression is armed, the base call that raises AfterSelect is skipped and the
            // flag is cleared, so exactly one selection change goes unreported.
            if(!_afterSelectDisabled)
                base.OnAfterSelect(e);
            else EnableAfterSelect();
        }
        
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            // Editing is refused when drops are off or ReadOnly is set. The root label can never
            // be edited. Accepted edits are saved in AVCategoryTreeView_AfterLabelEdit.
            if (!acceptDragDropOperations || ReadOnly)
                e.CancelEdit = true;
            else
            {
                base.OnBeforeLabelEdit(e);
                e.CancelEdit = (e.Node == rootNode);
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            // Restores the cursor that AVCategoryTreeView_GiveFeedback may have changed to the up
            // arrow for Link drops.
            Cursor = Cursors.Default;
            if (lastOverNode != null)
                lastOverNode.NodeFont = new Font(lastOverNode.NodeFont, System.Drawing.FontStyle.Regular);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Dragging is allowed only with the left mouse button, and never for the root node.
            if (!acceptDragDropOperations || ReadOnly)
                return;

            // Set the drag node and initiate the DragDrop
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                draggedItem = (TreeNode)e.Item;
                if (draggedItem != rootNode)
                {
                    //jinak mazal prvniho rodice. Je potreba ho kvuli deleteu nejdriv vybrat
                    SetSelectedLevel((draggedItem.Tag as AVCategoryTreeView.LevelTag).Level.IDLevel); 
                    // DoDragDrop does not return until the drop finishes. OnDragOver and
                    // OnDragDrop therefore run, and may rebuild the tree, before base.OnItemDrag
                    // is called.
                    DoDragDrop(draggedItem, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
            }
            base.OnItemDrag(e);
        }

        protected override void OnDragDrop(WF.DragEventArgs e)
        {
            // Handles two kinds of data: a BaseCodebook.DragData carrying products from another
            // control, and a TreeNode dragged inside this tree.
            if (!acceptDragDropOperations)
                return;

            Cursor = WF.Cursors.Default;
            base.OnDragDrop(e);

            // Drop coordinates arrive in screen space, so they are converted to client coordinates
            // before looking up the node under the pointer.
            System.Drawing.Point pt = PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode targetNode = this.GetNodeAt(pt.X, pt.Y);

            //pokud je dropovan produkt
            if (e.Data.GetDataPresent(typeof(BaseCodebook.DragData)))
            {
                if (targetNode != null)
                {
                    BaseCodebook.DragData dragObject = (BaseCodebook.DragData)e.Data.GetData(typeof(BaseCodebook.DragData));
                    // DragName is compared case-insensitively through ToUpper. Other DragData
                    // kinds are ignored.
                    if (dragObject.DragName.ToUpper() == "PRODUCT")
                    {
                        //cilova uroven
                        BL.Level destLevel = (targetNode.Tag as LevelTag).Level;
                        BL.Product prod = null;

                        // Each product is reassigned. With any effect other than Copy (OnDragOver
                        // sets Move when Shift is held), its current level assignments are cleared
                        // first. The target level is then added and the product saved. Afterwards
                        // the product list of the selected node is refreshed; OnDragOver made that
                        // node the target.
                        for (int i = 0; i < dragObject.Data.Length; ++i)
                        {
                            prod = dragObject.Data[i] as BL.Product;
                            
                            //pokud je Move, pak se zrusi zarazeni produktu
                            if (e.Effect != WF.DragDropEffects.Copy)
                                prod.Inlevels.ClearItems();
                            
                            //prida se do urovne
                            prod.AddNewLevel(destLevel);
                            prod.PrepareForUpdate();
                            prod.Save();
                            prod.Inlevels.Refresh();                            
                        }
                        
                        //refres uroven - bere se aktualne vybrana
                        ((SelectedNode.Tag as LevelTag).Level.SearchProducts as BL.BasicCollection).Refresh();
                    }
                }
            }
            else
            {
                //spousteni z kategorietreecontrolu
                if (targetNode != null && targetNode != draggedItem)
                {
                    // Tree-node drops. Move goes to another level; Link reorders among siblings,
                    // and OnDragOver sets it only over a sibling or the parent; anything else
                    // copies. For Link, dropping on the parent gives index 0. For Move and Copy
                    // the index is 0 unless the target is the dragged node's parent.
                    if (!ReadOnly)
                    {
                        //presun nebo kopirovani dropovaneho prvku 
                        if (e.Effect == WF.DragDropEffects.Move)
                            MoveNodeToAnotherLevel(this.draggedItem, targetNode, draggedItem.Parent != targetNode ? 0 : targetNode.Index);
                        else if (e.Effect == WF.DragDropEffects.Link)
                            MoveNodeInSameLevel(this.draggedItem, targetNode == draggedItem.Parent ? 0 : targetNode.Index);
                        else
                            CopyNodeToAnotherLevel(this.draggedItem, targetNode, draggedItem.Parent != targetNode ? 0 : targetNode.Index);
                    }
                }
            }            
            // Resets the hover font after every drop, whichever branch ran.
            if (lastOverNode != null)
                lastOverNode.NodeFont = new Font(lastOverNode.NodeFont, System.Drawing.FontStyle.Regular);
        }

        protected override void OnDragEnter(WF.DragEventArgs drgevent)
        {
            if (!acceptDragDropOperations)
                return;

            // Product drags start as Copy, or as Move with Shift (KeyState bit 4). Tree-node drags
            // start with no effect, and OnDragOver decides once the pointer moves.
            WF.DragDropEffects effect = WF.DragDropEffects.None;

            if (drgevent.Data.GetDataPresent(typeof(BaseCodebook.DragData)))
            {
                BaseCodebook.DragData dragObject = (BaseCodebook.DragData)drgevent.Data.GetData(typeof(BaseCodebook.DragData));
                if (dragObject.DragName.ToUpper() == "PRODUCT")
                {
                    effect = WF.DragDropEffects.Copy;
                    if ((drgevent.KeyState & 4) == 4)
                    {
                        effect = WF.DragDropEffects.Move;
                    }
                }
            }
                
            drgevent.Effect = effect;            
        }

        protected override void OnDragOver(WF.DragEventArgs e)
        {
            if (!acceptDragDropOperations)
                return;

            // Recomputed on every pointer move. None is the default, so any case not matched below
            // rejects the drop.
            WF.DragDropEffects dropEffect = WF.DragDropEffects.None;

            if (e.Data.GetDataPresent(typeof(BaseCodebook.DragData)))
            {
                BaseCodebook.DragData dragObject = (BaseCodebook.DragData)e.Data.GetData(typeof(BaseCodebook.DragData));
                if (dragObject.DragName.ToUpper() == "PRODUCT")
                {
                    dropEffect = WF.DragDropEffects.Copy;

                    System.Drawing.Point pt = PointToClient(new System.Drawing.Point(e.X, e.Y));
                    TreeNode targetNode = this.GetNodeAt(pt.X, pt.Y);
                    // Selecting the node under the pointer gives visual feedback. OnDragDrop later
                    // uses this selection to find which product list to refresh.
                    this.SelectedNode = targetNode;
                    
                    // Over empty space the effect stays Copy, but OnDragDrop ignores the drop
                    // because there is no target node.
                    if (targetNode != null)
                    {
                        //produkt nelze vlozit do urovne typu 2
                        int targetType = (targetNode.Tag as LevelTag).Level.Type;
                        if (targetType == 2)
                        {
                            dropEffect = DragDropEffects.None;
                        }
                        else
                        {
                            // With Shift held, the drop becomes Move, which makes OnDragDrop clear
                            // the product's existing levels before adding the target.
                            if ((e.KeyState & 4) == 4)
                            {
                                //takovej nejjednodussi reseni
                                dropEffect = WF.DragDropEffects.Move;
                            }
                        }
                    }
                }
            }
            else
            {
                // A tree-node drag; the dragged node itself is never a valid target.
                System.Drawing.Point pt = PointToClient(new System.Drawing.Point(e.X, e.Y));
                TreeNode targetNode = this.GetNodeAt(pt.X, pt.Y);
                this.SelectedNode = targetNode;


                if (targetNode != null && targetNode != draggedItem)
                {
                    //Move
                    if ((e.KeyState & 4) == 4)
                    {
                        // Shift means reordering. It is allowed only onto a sibling or onto the
                        // dragged node's parent, and is shown as Link.
                        if ((targetNode.Parent == draggedItem.Parent) || (targetNode == draggedItem.Parent))
                        {
                            dropEffect = WF.DragDropEffects.Link;
                        }
                        
                    }
                    else
                    {
                        //kontrola, jestli uz neni rekurzivne vlozeny
                        TreeNode t = targetNode;
                        bool isSameParent = false;

                        // In SimpleView the root stands for the categorization, so any node may be
                        // dropped on it. Ctrl (KeyState bit 8) copies; otherwise the node moves.
                        if (t == rootNode && viewMode == CategoryTreeViewMode.SimpleView)
                        {
                            if ((e.KeyState & 8) == 8)
                                dropEffect = WF.DragDropEffects.Copy;
                            else
                                dropEffect = WF.DragDropEffects.Move;
                        }
                        else
                        {
                            // Walks up from the target through consecutive Type 1 ancestors. It
                            // stops at the root, at the top, or at the first ancestor of another
                            // type. Meeting the dragged node means the target lies inside the
                            // dragged subtree, so the effect stays None.
                            while (t != null)
                            {
                                t = t.Parent;

                                if (t == null || t == rootNode)
                                    break;

                                if (((LevelTag)t.Tag).Level.Type == 1)
                                {
                                    if (t == draggedItem)
                                    {
                                        isSameParent = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }


                            if (!isSameParent)
                            {
                                // In FullView the root is not a valid target. Otherwise the
                                // dragged level's type decides which target types are allowed, and
                                // Ctrl chooses Copy over Move.
                                if (targetNode != rootNode)
                                {
                                    //nejde to do stejne urovne
                                    switch ((draggedItem.Tag as LevelTag).Level.Type)
                                    {
                                        //pokud to je beznej produkt tak musi vkladat do begin type = 1 a do comparisondata type = 2
                                        //pokud je to comparisondata tak uz zase jenom do begin type=1
                                        case 1:
                                            if ((targetNode.Tag as LevelTag).Level.Type == 2 || (targetNode.Tag as LevelTag).Level.Type == 1)
                                            {
                                                if ((e.KeyState & 8) == 8)
                                                    dropEffect = WF.DragDropEffects.Copy;
                                                else
                                                    dropEffect = WF.DragDropEffects.Move;
                                            }
                                            break;
                                        // A Type 2 level may go only under a Type 3 level.
                                        case 2:
                                            if ((targetNode.Tag as LevelTag).Level.Type == 3)
                                                if ((e.KeyState & 8) == 8)
                                                    dropEffect = WF.DragDropEffects.Copy;
                                                else
                                                    dropEffect = WF.DragDropEffects.Move;
                                            break;
                                        // Type 3 levels, and any type not listed, keep None.
                                        case 3:
                                            break;
                                        //pro familii ne a samozrejme ani pro root
                                    }
                                }
                            }
                        }
                    }
                }
            }
            e.Effect = dropEffect;
            
            base.OnDragOver(e);
        }

        /// <summary>
        /// nahraje data do stromu tak, jak byly neulozeny
        /// </summary>
        public void LoadTree()
        {
            // Reloads in the active language. The overload recomputes SelectedLang from the
            // language it receives.
            SelectedLang = true;
            LoadTree(InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
        }

        public void LoadTree(BL.Language Language)
        {
            // Stored before the infrastructure check. UpdateNodeText reads it whenever
            // SelectedLang is false.
            SelectedLangObject = Language;
            if (infrastructure == null)
                return;

            InstanceInfo.WriteDebug("Loadtree start");

            //Načtení úrovní
            SelectedLang = Language.IDLanguage == infrastructure.BusinessCore.ActiveLanguage.IDLanguage;

            //promazat pole predchozich ulozenych kontejneru
            nodeStyles.Clear();

            //ulož nastavení stromu
            int IDLevel = GetSelectedLevel() != null ? GetSelectedLevel().IDLevel : -1;
            int IDLevelDepartment = IDLevel;
            IDLevelDepartment = IDLevel;

            //natahne se korenovy level
            BL.Level MainRoot = infrastructure.BusinessCore.GetLevelRoot();

            // Expanded-node string such as 12|340|, read from the section for the current view. A
            // failed read or a missing value gives an empty string, and then only the depth limits
            // decide which nodes are built.
            string expandedNodes = string.Empty;
            if (saveNodeStates)
            {
                try
                {
                    if (viewMode == CategoryTreeViewMode.SimpleView)
                        expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME, viewMode.ToString(), selectedDepartmentID, selectedCategoryID), SQLCONFIG_KEY_NAME);
                    else
                        expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME_FULLVIEW, viewMode.ToString()), SQLCONFIG_KEY_NAME);
                }
                catch
                {
                    ;
                }

                if (expandedNodes == null)
                    expandedNodes = string.Empty;
            }
            else
                expandedNodes = string.Empty;

            //podminka
            if (MainRoot == null)
                return;

            // Reached only when a root level exists; without one, the method returned before
            // clearing any nodes. The root's children are filtered to the current language and
            // ordered by the configured LevelOrdering constraint.
            MainRoot.ChildLevels.ViewFilter.ForCurrentLang = true;
            MainRoot.ChildLevels.ViewFilter.Ordering.Add(new BL.DynSql.Ordering(infrastructure.BusinessCore.Config.GetConstraint("LevelOrdering")));
            MainRoot.ChildLevels.DynamicSql.ForCurrentLang = true;

            //naplneni stromu
            BeginUpdate();

            try
            {
                // BeginUpdate suspends painting while every node is cleared and rebuilt. The
                // finally block calls EndUpdate even if building throws.
                Nodes.Clear();
                rootNode = Nodes.Add(infrastructure.LanguageManager.GetString(440));
                rootNode.ImageIndex = 0;
                rootNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                rootNode.Text = rootNode.Text ?? "";
                rootNode.ForeColor = SystemColors.Highlight;

                // The root tag has Root=true and Deep 0, so GetChildLevels fetches its subtree
                // through a single GetTree call.
                LevelTag rootLevelTag = new LevelTag(MainRoot, 0, true);
                rootNode.Tag = rootLevelTag;

                if (viewMode == CategoryTreeViewMode.FullView)
                {
                    InsertNode(rootLevelTag, rootNode, expandedNodes);

                    //uroven bez rodice
                    if (_showLevelsWithoutParent)
                    {
                        // Each unassigned level becomes an extra top-level node beside rootNode,
                        // shown in red. Its children are inserted with no expanded IDs.
                        var list = new BL.UnassignedLevelCollection(infrastructure.BusinessCore, "UnassignedLevels");
                        list.DynamicSql.ForCurrentLang = true;
                        for (int i = 0; i < list.Count; ++i)
                        {
                            BL.Level l = list[i];
                            TreeNode childNode = Nodes.Add(l.Name + " - nezařazeno!");
                            childNode.ImageIndex = 3;
                            childNode.ForeColor = System.Drawing.Color.Red;

                            LevelTag childLevelTag = new LevelTag(l, 0, false);
                            childNode.Tag = childLevelTag;
                            InsertNode(childLevelTag, childNode, string.Empty);
                        }
                    }
                }
                else
                {
                    // SimpleView looks up the department among the root's children, and the
                    // categorization among the department's children. When an ID is not found, the
                    // first child is used and its ID written back, so the next DoSaveNodeStates
                    // writes to that section.
                    BL.Level department = rootLevelTag.Level.ChildLevels.FindByPrimaryKey(selectedDepartmentID) as BL.Level;

                    //kdyz nebylo nalezeno podle IDLevel z configu - vem prvni level
                    if (department == null && MainRoot.ChildLevels.Count > 0)
                    {
                        department = MainRoot.ChildLevels[0];
                        selectedDepartmentID = department.IDLevel;
                    }

                    if (department != null)
                    {
                        BL.Level categorization = department.ChildLevels.FindByPrimaryKey(selectedCategoryID) as BL.Level;

                        //kdyz nebylo nalezeno podle IDLevel z configu - vem prvni level
                        if (categorization == null && department.ChildLevels.Count > 0)
                        {
                            categorization = department.ChildLevels[0];
                            selectedCategoryID = categorization.IDLevel;
                        }

                        if (categorization != null)
                        {
                            // The categorization itself gets no node. Its tag is built as a root
                            // tag and its children go straight under rootNode. Because its type is
                            // not 4, GetChildLevels limits the fetched tree to COMPACT_TREE_DEEP.
                            LevelTag categorizationLevelTag = new LevelTag(categorization, 0, true);
                            InsertNode(categorizationLevelTag, rootNode, expandedNodes);
                        }
                    }
                }

                // Expanded after building; OnBeforeCollapse refuses to collapse it later.
                rootNode.Expand();
            }
            finally
            {
                InstanceInfo.WriteDebug("LoadTree finished");
                EndUpdate();

                // Reselects the level that was selected before the reload, by ID. When nothing was
                // selected, the first top-level node is selected instead.
                if (IDLevel != -1)
                    SetSelectedLevel(IDLevel); //vybere predchozi level
                else if(Nodes.Count > 0)
                    SelectedNode = this.Nodes[0]; //vybere root
            }
        }

        /// <summary>
        /// Update one node text and iconindex
        /// </summary>
        /// <param name="node">TreeNode</param>
        private void UpdateNodeText(TreeNode node)
        {
            // Recomputes text, colours, font and icons of an existing node from its level, for
            // example after a rename added new language attributes. The text comes from Level.Name
            // in the active language, otherwise from SelectedLangObject's attributes, otherwise
            // from the default attributes. If none of these has a name, a language-manager string
            // is used and fallbackDefault becomes 2, which selects the fallback styling.
            BL.Level l = ((LevelTag)node.Tag).Level;

            //fallback na defaultní text
            string nodeText = string.Empty;
            int fallbackDefault = 0;
            if (SelectedLang)
            {
                if (l.Name != null)
                {
                    nodeText = l.Name;
                    fallbackDefault = 0;
                }
                else
                {
                    nodeText = infrastructure.LanguageManager.GetString(505);
                    fallbackDefault = 2;
                }
            }
            else
            {
                BL.LevelLangAttrs attr = l.GetLevelLangAttrs(SelectedLangObject);

                if (attr != null)
                {
                    if (attr.Name != null)
                    {
                        fallbackDefault = 0;
                        nodeText = attr.Name;
                    }
                    else
                    {
                        nodeText = infrastructure.LanguageManager.GetString(505);
                        fallbackDefault = 2;
                    }
                }
                else
                {
                    if (l.DefaultLevelLangAttrs != null)
                    {
                        nodeText = l.DefaultLevelLangAttrs.Name;
                        fallbackDefault = 0;
                    }
                    else
                    {
                        nodeText = infrastructure.LanguageManager.GetString(505);
                        fallbackDefault = 2;
                    }
                }
            }

            node.Text = nodeText;
            // Styling by level type mirrors CreateChildTreeNode with one difference for Type 1:
            // here hidden and sale-forbidden levels also get a bold font and a suffix on their
            // text.
            if (l.Type == 3)
            {
                node.NodeFont = new Font(this.Font, FontStyle.Bold);
                node.Text = node.Text ?? "";
                switch (fallbackDefault)
                {
                    case 1:
                        node.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
                        node.ImageIndex = 4;
                        break;
                    case 2:
                        node.ForeColor = System.Drawing.Color.Maroon;
                        node.ImageIndex = 4;
                        break;
                    default:
                        node.ForeColor = System.Drawing.Color.Maroon;
                        node.ImageIndex = 1;
                        break;
                }
            }
            else if (l.Type == 2)
            {
                node.NodeFont = new Font(this.Font, FontStyle.Bold);
                node.Text = node.Text ?? "";
                switch (fallbackDefault)
                {
                    case 1:
                        node.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
                        node.ImageIndex = 4;
                        break;
                    case 2:
                        node.ForeColor = System.Drawing.Color.Maroon;
                        node.ImageIndex = 4;
                        break;
                    default:
                        node.ImageIndex = 2;
                        break;
                }
            }
            else
            {
                switch (fallbackDefault)
                {
                    case 1:
                        node.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
                        node.ImageIndex = 5;
                        break;
                    case 2:
                        node.ForeColor = System.Drawing.Color.Maroon;
                        node.ImageIndex = 5;
                        break;
                    default:
                        if (l.Hidden)
                        {
                            node.ImageIndex = 6;
                            node.ForeColor = System.Drawing.Color.Red;
                            node.NodeFont = new Font(this.Font, FontStyle.Bold);
                            node.Text += " (skrytý)";
                        }
                        else if (l.SaleForbidden)
                        {
                            node.ImageIndex = 7;
                            node.ForeColor = System.Drawing.Color.Blue;
                            node.NodeFont = new Font(this.Font, FontStyle.Bold);
                            node.Text += " (bez možnosti objednání)";
                        }
                        else
                        {
                            node.ImageIndex = 3;
                            node.ForeColor = SystemColors.ControlText;
                            node.NodeFont = this.Font;
                        }
                        break;
                }
            }
            // SelectedImageIndex follows ImageIndex, so the icon does not change when the node is
            // selected.
            node.SelectedImageIndex = node.ImageIndex;
        }

        private void InsertNode(LevelTag levelTag, TreeNode parentNode, string expandedNodes)
        {           
            // Creates nodes for the tag's child levels under parentNode. It recurses into a child
            // when that child's ID is in expandedNodes or its Deep is below the view's depth
            // limit. In FullView, starting from the root tag (Deep 0), children at Deep 1 to 3 are
            // recursed and Deep 4 nodes are created empty. AVCategoryTreeView_BeforeExpand fills
            // those nodes when their parent opens.
            List<LevelTag> childLevelTags = levelTag.GetChildLevels();
            for (int i = 0; i < childLevelTags.Count; ++i)
            {
                var childLevelTag = childLevelTags[i];
                TreeNode childNode = CreateChildTreeNode(parentNode, childLevelTag);

                int levelDepth = viewMode == CategoryTreeViewMode.FullView ? COMPLETE_TREE_DEEP : COMPACT_TREE_DEEP;

                if (expandedNodes.IndexOf(childLevelTag.Level.IDLevel.ToString() + "|") > -1 || childLevelTag.Deep < levelDepth)
                    InsertNode(childLevelTag, childNode, expandedNodes);

                // With saved states on, a child is expanded only when its ID followed by | occurs
                // in expandedNodes, for example 340| in 12|340|. Every other child is collapsed,
                // even if it was built.
                if (saveNodeStates)
                {
                    if (expandedNodes.IndexOf(childLevelTag.Level.IDLevel.ToString() + "|") > -1)
                        childNode.Expand();
                    else
                        childNode.Collapse();
                }
            }
        }

        /// <summary>
        /// Create child tree node
        /// </summary>
        /// <param name="parentNode">parent</param>
        /// <param name="subLevelTag">Level tag</param>
        /// <returns>new node</returns>
        private TreeNode CreateChildTreeNode(TreeNode parentNode, LevelTag subLevelTag)
        {
            // Builds and styles one node for a child level and appends it to parentNode. The text
            // is the level's Name, or a language-manager fallback when that name is missing (null
            // for the active language, null or empty otherwise). The fallback also selects the
            // fallback styling.
            int fallbackDefault = 0;
            string strNodeText = subLevelTag.Level.Name;

            if (subLevelTag.Level.IsActiveLang)
            {
                if (subLevelTag.Level.Name != null)
                {
                    strNodeText = subLevelTag.Level.Name;
                    fallbackDefault = 0;
                }
                else
                {
                    strNodeText = infrastructure.LanguageManager.GetString(505);
                    fallbackDefault = 2;
                }
            }
            else
            {
                strNodeText = subLevelTag.Level.Name;

                if (string.IsNullOrEmpty(strNodeText))
                {
                    strNodeText = strNodeText = infrastructure.LanguageManager.GetString(505);
                    fallbackDefault = 2;
                }
            }


            //v pripade View s checkboxama
            if (CheckBoxes)
            {
                // In checkbox mode the text is padded with spaces so the label still fits once
                // OnAfterCheck makes it bold. Example: bold width 110, regular width 100 and space
                // width 6 give (110-100)/(6-2) = 2.5, truncated to 2, so PadRight adds 3 spaces.
                if (!this.IsDisposed)
                {
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        int padding = (int)((g.MeasureString(strNodeText, new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold)).Width - g.MeasureString(strNodeText, this.Font).Width) / (g.MeasureString(" ", this.Font).Width - 2));
                        strNodeText = strNodeText.PadRight(strNodeText.Length + padding + 1, ' ');
                    }
                }
            }

            TreeNode childNode;
            childNode = parentNode.Nodes.Add(strNodeText);

            // Type 3 and Type 2 levels are bold. Type 3 is maroon with image 1, and Type 2 keeps
            // the default colour with image 2. Both switch to image 4 with maroon text when the
            // fallback text is used.
            if (subLevelTag.Level.Type == 3)
            {
                childNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                childNode.Text = childNode.Text ?? "";
                switch (fallbackDefault)
                {
                    case 1:
                        childNode.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
                        childNode.ImageIndex = 4;
                        break;
                    case 2:
                        childNode.ForeColor = System.Drawing.Color.Maroon;
                        childNode.ImageIndex = 4;
                        break;
                    default:
                        childNode.ForeColor = System.Drawing.Color.Maroon;
                        childNode.ImageIndex = 1;
                        break;
                }
            }
            else if (subLevelTag.Level.Type == 2)
            {
                childNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                childNode.Text = childNode.Text ?? "";
                switch (fallbackDefault)
                {
                    case 1:
                        childNode.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
                        childNode.ImageIndex = 4;
                        break;
                    case 2:
                        childNode.ForeColor = System.Drawing.Color.Maroon;
                        childNode.ImageIndex = 4;
                        break;
                    default:
                        childNode.ImageIndex = 2;
                        break;
                }
            }
            else
            {
                switch (fallbackDefault)
                {
                    case 1:
                        childNode.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
                        childNode.ImageIndex = 5;
                        break;
                    case 2:
                        childNode.ForeColor = System.Drawing.Color.Maroon;
                        childNode.ImageIndex = 5;
                        break;
                    default:
                        // Type 1 levels are red when hidden, blue when sale is forbidden, and
                        // otherwise in the normal text colour. Each case has its own image, and
                        // all use a regular font.
                        if (subLevelTag.Level.Hidden)
                        {
                            childNode.ImageIndex = 6;
                            childNode.ForeColor = System.Drawing.Color.Red;
                            childNode.NodeFont = new Font(this.Font, FontStyle.Regular);
                        }
                        else if (subLevelTag.Level.SaleForbidden)
                        {
                            childNode.ImageIndex = 7;
                            childNode.ForeColor = System.Drawing.Color.Blue;
                            childNode.NodeFont = new Font(this.Font, FontStyle.Regular);
                        }
                        else
                        {
                            childNode.ImageIndex = 3;
                            childNode.ForeColor = SystemColors.ControlText;
                            childNode.NodeFont = new Font(this.Font, FontStyle.Regular);
                        }
                        break;
                }
            }           
            // The LevelTag is attached last. The other members find a node's level through this
            // Tag.
            childNode.SelectedImageIndex = childNode.ImageIndex;
            childNode.Tag = subLevelTag;
            return childNode;
        }

        /// <summary>
        /// Vrati vsechny departmenty pod korenovou urovni
        /// </summary>
        public List<BL.Level> GetDepartments()
        {
            // Collects the root's direct children of Type 3; SimpleView picks its department from
            // these same children.
            List<BL.Level> retval = new List<Quaretix.InShop.BusinessLayer.Level>();
            BL.Level root = infrastructure.BusinessCore.GetLevelRoot();
            for (int i = 0; i <= root.ChildLevels.Count - 1; i++)
            {
                BL.Level child = root.ChildLevels[i] as BL.Level;
                if (child.Type == 3)
                    retval.Add(child);
            }
            return retval;
        }

        /// <summary>
        /// Vrati vsechny kategorizace daneho departmentu
        /// </summary>
        /// <param name="department"></param>
        public List<BL.Level> GetCategorizations(BL.Level department)
        {
            // Collects the department's direct children of Type 2.
            List<BL.Level> retval = new List<BL.Level>();

            for (int i = 0; i <= department.ChildLevels.Count - 1; i++)
                if (department.ChildLevels[i].Type == 2)
                    retval.Add(department.ChildLevels[i]);

            return retval;
        }

        /// <summary>
        /// vyhleda vsechny levely ktere jsou inlevels type = 1 a nemaji zadnou inlevelu ani produkt
        /// </summary>
        /// <param name="startLevel">level ze ktere se prohledava</param>
        /// <param name="wait">progressbar</param>
        /// <returns></returns>
        public List<BL.Level> GetListOfEmptyLevels(Quaretix.InShop.BusinessLayer.Level startLevel, ref Quaretix.InShop.Designer.WaitForm.WaitFormHelper wait)
        {
            // Recursive depth-first search in which each visited level advances the progress bar
            // by one. Levels with children are descended into, and a childless Type 1 level with
            // no Inlevels entries is added to listOfEmptyLevels. A level that has children is
            // never added itself.
            BL.LevelCollection childlevels = startLevel.ChildLevels;

            foreach (BL.Level l in childlevels)
            {
                wait.IncreaseProgressBarValue(1);

                if (l.ChildLevels.Count > 0)
                {
                    GetListOfEmptyLevels(l, ref wait);
                }
                else
                {
                    if (l.Inlevels == null || l.Inlevels.Count == 0)
                    {
                        if (l.Type == 1)
                            listOfEmptyLevels.Add(l);
                    }
                }
            }
            // Returns the listOfEmptyLevels field itself; this method does not clear it.
            return listOfEmptyLevels;
        }

        #region Public properties

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public CategoryTreeViewMode ViewMode
        {
            get { return viewMode; }
            set { viewMode = value; }
        }

        public int SelectedDepartmentID
        {
            get { return selectedDepartmentID; }
            set { selectedDepartmentID = value; }
        }

        public int SelectedCategoryID
        {
            get { return selectedCategoryID; }
            set { selectedCategoryID = value; }
        }        

        #endregion

        /// <summary>
        /// vrati vybrany level - pokud zadny nenajde tak vrati null
        /// </summary>
        /// <returns></returns>
        public BL.Level GetSelectedLevel()
        {
            // Null when nothing is selected or the selected node's Tag is not a LevelTag. LoadTree
            // and RefreshLevel use the returned ID to reselect after a rebuild.
            if (this.SelectedNode != null && this.SelectedNode.Tag != null)
            {
                if (this.SelectedNode.Tag is LevelTag)
                    return ((LevelTag)this.SelectedNode.Tag).Level;
                else
                    return null;
            }
            else
                return null;
        }


        /// <summary>
        /// vrati vybrany level - pokud zadny nenajde tak vrati null
        /// </summary>
        /// <returns></returns>
        public LevelTag GetSelectedLevelTag()
        {
            // Same checks as GetSelectedLevel, but returns the tag. DoCreateNewNode uses the tag's
            // Deep for the new node.
            if (this.SelectedNode != null && this.SelectedNode.Tag != null)
            {
                if (this.SelectedNode.Tag is LevelTag)
                    return this.SelectedNode.Tag as LevelTag;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Get Level from given Node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public BL.Level GetLevel(TreeNode node)
        {
            // Same checks for any node; OnBeforeCheck uses it to decide whether a node may be
            // checked.
            if (node != null && node.Tag != null)
            {
                if (node.Tag is LevelTag)
                    return ((LevelTag)node.Tag).Level;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Return true when the selected Node is root
        /// </summary>
        /// <returns></returns>
        public bool IsRootSelected()
        {
            // Compares by reference with the node created by the last LoadTree.
            return (this.SelectedNode == rootNode);
        }

        public bool IsEditing
        {
            // True while the selected node's label is being edited.
            get { return SelectedNode != null && SelectedNode.IsEditing; }
        }
        
        /// <summary>
        /// Gets or sets whether [save node states].
        /// </summary>
        /// <value><c>true</c> if [save node states]; otherwise, <c>false</c>.</value>
        public bool SaveNodeStates
        {
            get { return saveNodeStates; }
            set { saveNodeStates = value; }
        }
        
        #region CRUD
        /// <summary>
        /// Nastavi vybranou uroven na urovni IDLevel
        /// </summary>
        /// <param name="levelID"></param>
        public void SetSelectedLevel(int levelID)
        {
            // Searches from the top-level nodes and selects the first node whose level has the
            // given ID. Nothing changes when no node matches.
            CheckLevel(Nodes, levelID);
        }

        /// <summary>
        /// Prohleda vsechny nody a pokud najde uroven - nastavi ji jako selectnutou
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="levelID"></param>
        /// <returns></returns>
        private bool CheckLevel(TreeNodeCollection nodes, int levelID)
        {
            BL.Level l;
            bool retval = false;

            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null)
                {
                    // Accepts either tag kind and reads the level from it before comparing IDs.
                    if (node.Tag is BL.TreeItem)  //pro treeview levelu familie 
                        l = (BL.Level)((BL.TreeItem)node.Tag).Dataobject;
                    else
                        l = (node.Tag as LevelTag).Level;

                    if (l.IDLevel == levelID)
                    {
                        SelectedNode = node;
                        
                        // A failing EnsureVisible is swallowed, so the node still counts as found
                        // and stays selected.
                        try
                        {
                            node.EnsureVisible();
                        }
                        catch (Exception)
                        {                            
                            //chyba při editaci nodu - can not loat node info 
                        }
                            

                        retval = true;
                        break;
                    }
                }

                // Children are searched right after their parent (pre-order), unlike ScanLevel,
                // which checks all siblings first.
                if (node.Nodes.Count > 0)
                {
                    retval = CheckLevel(node.Nodes, levelID);
                    if (retval)
                    {
                        break;
                    }
                }
            }
            
            return retval;
        }

        #region work with state

        /// <summary>
        /// Makes SaveNodeState, in addition saves string to configuration
        /// </summary>
        public void DoSaveNodeStates()
        {
            // Does nothing while SaveNodeStates is off.
            if (!saveNodeStates)
                return;

            // Collects the IDs of all expanded nodes, each followed by |. The string is written
            // only when it is non-empty, so with nothing expanded the previously stored value
            // stays.
            StringBuilder sb = new StringBuilder();
            SaveNodeState(sb, this.Nodes);

            if (sb.Length > 0)
                if (viewMode == CategoryTreeViewMode.SimpleView)
                    infrastructure.SQLConfig.WriteValue(string.Format(SQLCONFIG_SECTION_NAME, viewMode.ToString(), selectedDepartmentID, selectedCategoryID), SQLCONFIG_KEY_NAME, sb.ToString());
                else
                    infrastructure.SQLConfig.WriteValue(string.Format(SQLCONFIG_SECTION_NAME_FULLVIEW, viewMode.ToString()), SQLCONFIG_KEY_NAME, sb.ToString());
        }

        /// <summary>
        /// Saves node state
        /// </summary>
        /// <param name="heap"></param>
        /// <param name="nodes"></param>
        private void SaveNodeState(StringBuilder heap, TreeNodeCollection nodes)
        {
            // Also recurses under collapsed nodes, so expanded descendants of a collapsed parent
            // are recorded and restored.
            try
            {
                if (!IsDisposed)
                {
                    foreach (TreeNode node in nodes)
                    {
                        if (node != null && node.Tag != null && node.IsExpanded)
                        {
                            if (node.Tag is LevelTag)
                            {
                                heap.Append(((LevelTag)node.Tag).Level.IDLevel);
                                heap.Append("|");
                            }
                        }
                        if (node.Nodes.Count > 0)
                            SaveNodeState(heap, node.Nodes);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged with the partial string and the node count instead of being
                // thrown, and DoSaveNodeStates then writes what was collected before it.
                ProtocolSender.Instance.LogException(ex, infrastructure, "\n heap: " + heap.ToString() + "\n nodes.count: " + nodes.Count.ToString() + "\n IsDisposed: " + IsDisposed.ToString());
            }
        }

        #endregion

        #region Move & Copy

        /// <summary>
        /// Move item
        /// </summary>
        /// <param name="node"></param>
        /// <param name="newParent"></param>
        /// <param name="newIndex"></param>
        public void MoveNodeToAnotherLevel(TreeNode node, TreeNode newParent, int newIndex)
        {
            // Makes the dragged level a child of newParent's level at newIndex and renumbers the
            // new sibling list. Example: target children A and B with newIndex 0 give [source, A,
            // B] with Ordering 10000, 20000 and 30000. An index past the end appends.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                //pokud se zmeni uroven, musi se zmenit vsem potomkum novej inlevel
                TreeNodeCollection tnc = newParent.Nodes;
                List<BL.Level> levelList = new List<Quaretix.InShop.BusinessLayer.Level>();

                for (int i = 0; i <= tnc.Count - 1; i++)
                    levelList.Add((tnc[i].Tag as LevelTag).Level);

                //zdrojovy level
                BL.Level sourceLevel = (node.Tag as LevelTag).Level;

                if (newIndex > levelList.Count - 1)
                    levelList.Add(sourceLevel);
                else
                    levelList.Insert(newIndex, sourceLevel);

                for (int i = 0; i <= levelList.Count - 1; i++)
                {
                    levelList[i].PrepareForUpdate();
                    levelList[i].Ordering = (i + 1) * 10000;
                    // Only the source level changes parent. Dropped on rootNode, it goes under the
                    // level with selectedCategoryID; otherwise it goes under newParent's level. A
                    // missing parent throws before this level is saved.
                    if (levelList[i] == sourceLevel)
                    {
                        //tohle je ten move
                        //jestlize ten level spadal do levelu Familie a premistuje se do level Category, budou mu prirazeny InLevels, 
                        //protoze se jedna jiz o uroven type = 1, ktera ma pripravene sablony pro InLevels.
                        //ale pouze v pripade, kdy nema jiz zadne inlevels

                        if (newParent == rootNode)
                            sourceLevel.ParentLevel = infrastructure.BusinessCore.GetLevel(selectedCategoryID, true);
                        else
                            sourceLevel.ParentLevel = (newParent.Tag as LevelTag).Level;

                        if (sourceLevel.ParentLevel == null)
                            throw new Exception("Není určena cílová úroveň");
                    }
                    // Every sibling is saved, because all of their Ordering values were
                    // reassigned.
                    levelList[i].Save();
                }
            }
            finally
            {                
                // Runs after success or failure. If the node already sat under a non-root
                // newParent, only that branch is reloaded; otherwise states are saved and the
                // whole tree reloaded. An exception still propagates after this block.
                if (node.Parent == newParent && newParent != rootNode)
                {
                    RefreshLevel(newParent);
                }
                else
                {
                    DoSaveNodeStates();
                    LoadTree();
                }
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Copy item
        /// </summary>
        /// <param name="node"></param>
        /// <param name="newParent"></param>
        /// <param name="newIndex"></param>
        public void CopyNodeToAnotherLevel(TreeNode node, TreeNode newParent, int newIndex)
        {
            // Works like MoveNodeToAnotherLevel, but inserts a clone made by CloneItem against the
            // target level, so the source level keeps its place.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                //pokud se zmeni uroven, musi se zmenit vsem potomkum novej inlevel
                TreeNodeCollection tnc = newParent.Nodes;
                List<BL.Level> levelList = new List<Quaretix.InShop.BusinessLayer.Level>();

                for (int i = 0; i <= tnc.Count - 1; i++)
                    levelList.Add((tnc[i].Tag as LevelTag).Level);

                //zdrojovy level
                BL.Level sourceLevel = (node.Tag as LevelTag).Level;

                //cilovy level
                BL.Level destLevel = (newParent.Tag as LevelTag).Level;

                //klonovaci pocitadlo
                BL.Level newLevel = sourceLevel.CloneItem(destLevel, true, true);


                // The clone takes its position exactly as the moved level does in
                // MoveNodeToAnotherLevel.
                if (newIndex > levelList.Count - 1)
                    levelList.Add(newLevel);
                else
                    levelList.Insert(newIndex, newLevel);

                for (int i = 0; i <= levelList.Count - 1; i++)
                {
                    levelList[i].PrepareForUpdate();
                    levelList[i].Ordering = (i + 1) * 10000;
                    // Only the clone gets a parent, by the same root-or-node rule as the move.
                    if (levelList[i] == newLevel)
                    {
                        //tohle je ten move
                        //jestlize ten level spadal do levelu familie a premistuje se do level category, budou mu prirazeny InLevels, 
                        //protoze se jedna jiz o uroven type = 1, ktera ma pripravene sablony pro InLevels.
                        if (newParent == rootNode)
                            newLevel.ParentLevel = infrastructure.BusinessCore.GetLevel(selectedCategoryID, true);
                        else
                            newLevel.ParentLevel = (newParent.Tag as LevelTag).Level;

                        if (newLevel.ParentLevel == null)
                            throw new Exception("Není určena cílová úroveň");
                    }
                    levelList[i].Save();
                }
            }
            finally
            {
                // Same reload rule as the move: reload the branch when the node was already under
                // a non-root newParent, otherwise reload the whole tree.
                if (node.Parent == newParent && newParent != rootNode)
                {
                    RefreshLevel(newParent);
                }
                else
                {
                    DoSaveNodeStates();
                    LoadTree();
                }
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Move item in same level
        /// </summary>
        /// <param name="node"></param>
        /// <param name="newIndex"></param>
        public void MoveNodeInSameLevel(TreeNode node, int newIndex)
        {
            // Reorders a node among its siblings without changing its parent. Example: in [A, B,
            // C, D], moving C (index 2) to newIndex 0 first gives [A, B, D], then [C, A, B, D],
            // saved with Ordering 10000 to 40000. An index past the end of the shortened list
            // appends.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                //pokud se zmeni uroven, musi se zmenit vsem potomkum novej inlevel
                TreeNodeCollection tnc = node.Parent.Nodes;
                List<BL.Level> levelList = new List<Quaretix.InShop.BusinessLayer.Level>();

                for (int i = 0; i <= tnc.Count - 1; i++)
                    levelList.Add((tnc[i].Tag as LevelTag).Level);

                //zdrojovy level
                BL.Level sourceLevel = (node.Tag as LevelTag).Level;

                //move
                levelList.RemoveAt(node.Index);

                if (newIndex > levelList.Count - 1)
                    levelList.Add(sourceLevel);
                else
                    levelList.Insert(newIndex, sourceLevel);

                for (int i = 0; i <= levelList.Count - 1; i++)
                {
                    levelList[i].PrepareForUpdate();
                    levelList[i].Ordering = (i + 1) * 10000;
                    levelList[i].Save();
                }
            }
            finally
            {
                // Siblings directly under the root cause a full reload; any other parent reloads
                // only its branch.
                if (node.Parent == rootNode)
                {
                    DoSaveNodeStates();
                    LoadTree();
                }
                else
                    RefreshLevel(node.Parent);

                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion
        #endregion

        #region Selected level functions

        public void RefreshLevel(TreeNode node, params int[] selectedLevel)
        {
            // Rebuilds one node's children from fresh data and then reselects a level. It uses the
            // first selectedLevel argument when one is given, and only that one; otherwise it
            // reselects the currently selected level. States are saved first so the rebuilt branch
            // reopens as before.
            int levelToSelect;

            if (selectedLevel.Length == 0)
                levelToSelect = GetSelectedLevel() != null ? GetSelectedLevel().IDLevel : -1;
            else
                levelToSelect = selectedLevel[0];

            try
            {
                DoSaveNodeStates();

                //smaz děti
                node.Nodes.Clear();

                //natahni děti znovu
                if (node.Tag is LevelTag)
                {
                    // The level and the tag's cached children are both refreshed before
                    // InsertNode; without RefreshChildren, GetChildLevels would return the old
                    // list.
                    LevelTag levelTag = node.Tag as LevelTag;
                    levelTag.Level.Refresh();

                    //reload children
                    levelTag.RefreshChildren();

                    // Reads the expanded IDs from the same section as LoadTree, but here the read
                    // is not wrapped in try/catch.
                    string expandedNodes;
                    if (saveNodeStates)
                    {
                        if (viewMode == CategoryTreeViewMode.SimpleView)
                            expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME, viewMode.ToString(), selectedDepartmentID, selectedCategoryID), SQLCONFIG_KEY_NAME);
                        else
                            expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME_FULLVIEW, viewMode.ToString()), SQLCONFIG_KEY_NAME);

                        if (expandedNodes == null)
                            expandedNodes = string.Empty;
                    }
                    else
                        expandedNodes = string.Empty;

                    // The tag keeps its Deep, so the depth limits apply as they did when the
                    // branch was first built.
                    InsertNode(levelTag, node, expandedNodes);
                }
            }
            finally
            {
                // Reselection runs even when rebuilding threw.
                if (levelToSelect != -1)
                    SetSelectedLevel(levelToSelect); //vybere predchozi level
                else if (Nodes.Count > 0)
                    SelectedNode = this.Nodes[0]; //vybere root
            }
        }

        public void RefreshTree(bool clearCache)
        {
            // Reloads the whole tree, optionally discarding cached level data first.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {                
                DoSaveNodeStates();

                if (clearCache)
                {
                    // The same five types are evicted in two forms: by type-name string from
                    // CacheManager, and by Type from cached BasicCollections. ReleaseLevelRoot is
                    // then called before LoadTree asks GetLevelRoot for the root.
                    Type[] types = new Type[] 
                    {
                        typeof(BL.Level),
                        typeof(BL.LevelLangAttrs),
                        typeof(BL.Inlevels),
                        typeof(BL.Discount),
                        typeof(BL.DiscountForRightsHolder)
                    };

                    string[] objectTypes = "Level;LevelLangAttrs;InLevels;Discount;DiscountForRightsHolder".Split(';');
                    infrastructure.CacheManager.RemoveAllByObjectTypes(objectTypes);
                    BL.BasicCollection.RemoveFromCacheBySubitemTypes(types, infrastructure.BusinessCore);
                    InstanceInfo.Infrastructure.BusinessCore.ReleaseLevelRoot();                    
                }

                LoadTree();
            }
            finally
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public void RefreshSelectedCategory()
        {
            // Updates only the selected node's text and style; its children are left untouched.
            TreeNode sn = SelectedNode;
            if (sn != null)
                UpdateNodeText(sn);
        }

        /// <summary>
        /// Navrati cestu k selektovanymu treenodu ve tvaru "SubRoot" + separator + ... + separator + this.SelectedNode.Text.
        /// Root node je preskakovan, protoze muze nabyvat libovolneho textu => je nahrazen textem SubRoot. Obdobne SubRoot.
        /// </summary>
        /// <param name="separator">sekvence, kterou budou od sebe oddelovany mezinody v navratovem retezci</param>
        /// <returns>Textova reprezentace cesty ke Zvolenemu nodu</returns>
        public string GetSelectedNodeFullPath(string separator)
        {
            // Joins node texts from the node below the root down to the selected node, leaving the
            // root out. Example: root > Shoes > Men > Boots with Boots selected and separator " /
            // " gives "Shoes / Men / Boots". With nothing or the root selected, the root's text is
            // returned.
            if ((SelectedNode == null) || (SelectedNode == rootNode))
                return rootNode.Text;

            StringBuilder result = new StringBuilder();
            for (TreeNode node = SelectedNode; node != null && node != rootNode; node = node.Parent)
            {
                if (result.Length == 0)
                    result.Append(node.Text);
                else
                    result.Insert(0, node.Text + separator);
            }

            return result.ToString();
        }

        /// <summary>
        /// vrati nazev vybraneho levelu 
        /// </summary>
        /// <returns>nazev vybraneho levelu</returns>
        public string GetSelectedLevelName()
        {
            // Returns the node text, which can include checkbox-mode padding or a suffix added by
            // UpdateNodeText.
            if ((SelectedNode == null) || (SelectedNode == rootNode))
                return rootNode.Text;
            else
                return SelectedNode.Text;
        }

        public void DoCreateNewNode(BL.EnumLevelType levelType)
        {
            // Creates a sub-level under the selected level and names it after its type. It then
            // saves the level, adds a node and starts label editing so the user can rename it at
            // once. AVCategoryTreeView_AfterLabelEdit saves that rename.
            BL.Level newLevel = null;

            if (viewMode == CategoryTreeViewMode.FullView)
                newLevel = GetSelectedLevel().CreateSubLevel();
            else
            {
                BL.Level businessSelLevel = null;

                // In SimpleView the root node stands for the categorization, so a level created
                // under it goes under the level with selectedCategoryID.
                if (SelectedNode == rootNode)
                    businessSelLevel = infrastructure.BusinessCore.GetLevel(selectedCategoryID, false);
                else
                    businessSelLevel = GetSelectedLevel();

                if (businessSelLevel != null)
                    newLevel = businessSelLevel.CreateSubLevel();
                else
                    throw new Exception("Není vybraná žádná rodičovská úroveň");
            }

            //prida novou uroven
            newLevel.PrepareForUpdate();

            BL.LevelLangAttrs attr = newLevel.AddNewLanguageAttrs(infrastructure.ActiveLanguage) as BL.LevelLangAttrs;
            attr.PrepareForUpdate();

            switch (newLevel.Type)
            {
                case 3:
                    attr.Name = infrastructure.LanguageManager.GetString(522); //nový departmen
                    break;
                case 2:
                    attr.Name = infrastructure.LanguageManager.GetString(523); //nova kategorizace
                    break;
                default:
                    attr.Name = infrastructure.LanguageManager.GetString(521);  //nova uroven
                    break;
            }

            newLevel.Save();

            // A new Type 3 level immediately gets one child sub-level, saved under a
            // language-manager name.
            bool initCategorize = false;

            //pokud je vytvořen Departement, tak se mu hned zalozi Kategorizace
            if (newLevel.Type == 3)
            {
                //vytvoř další úroveň Kategorizace
                BL.Level newCategorization = newLevel.CreateSubLevel();

                //prida novou uroven Kategorizace
                newCategorization.Name = infrastructure.LanguageManager.GetString(531); //nová kategorizace
                newCategorization.Save();
                initCategorize = true;
            }

            // The node is added under SelectedNode with the selected tag's Deep.
            LevelTag levelTag = new LevelTag(newLevel, GetSelectedLevelTag().Deep, false);
            TreeNode childNode = CreateChildTreeNode(SelectedNode, levelTag);


            // After a Type 3 level is created, the whole tree is reloaded, which replaces the node
            // just added. The new level's node is then found again by ID, loading the branches on
            // its path as needed.
            if (initCategorize)
            {
                //obnov tree
                this.RefreshTree(false);
                childNode = GetLevelNode(newLevel.IDLevel);
            }


            // BeginEdit starts the label edit. OnBeforeLabelEdit still cancels it when ReadOnly is
            // set or drops are off.
            if (childNode != null)
            {
                this.SelectedNode = childNode;
                childNode.BeginEdit();
            }
        }

        ///<summary>
        /// metoda prohleda nody a pokud nenajde potomka ktery chceme tak uvoleni a projde kompletne cestu
        /// k vytvorenemu nodu a uvoli ho. Vracici hodnota je launduvany node.
        /// </summary>
        ///<param name="levelID">ID potomka</param>
        public TreeNode GetLevelNode(int levelID)
        {
            // Finds the node for a level ID. When that node is not built yet, the level's parent
            // chain is followed down from the root, loading the children of each branch on the
            // way, and the search is repeated. Returns null if the level still has no node.
            TreeNode retval = ScanLevel(Nodes, levelID);

            if (retval == null)
            {
                BL.Level child = infrastructure.BusinessCore.GetLevel(levelID, false);
                BL.LevelParentCollection parents = child.ParentLevels;

                TreeNode parent = rootNode;

                int rootID = 0;
                LevelTag rootLevelTag = null;

                // Reads the root's level ID from either tag kind; LoadTree gives rootNode a
                // LevelTag.
                if (parent.Tag is LevelTag)
                {
                    rootID = (parent.Tag as LevelTag).Level.IDLevel;
                    rootLevelTag = parent.Tag as LevelTag;
                }
                else if (parent.Tag is BL.Level)
                {
                    rootID = (parent.Tag as BL.Level).IDLevel;
                    rootLevelTag = new LevelTag(parent.Tag as BL.Level, 2, true);
                }

                // All parent IDs are joined as ID| so that InsertNode expands every branch along
                // the path.
                bool bAppendnext = false;
                string expandedNodes = string.Empty;
                for (int i = 0; i < parents.Count; ++i)
                {
                    expandedNodes = expandedNodes + parents[i].IDLevel.ToString() + "|";
                }

                // Walks ParentLevels from the last entry to the first, skipping entries until the
                // root's ID appears, then moves down one node per entry. Example: for [Cat, Dept,
                // Root] it starts at Root, finds Dept under rootNode and loads its children, then
                // finds Cat under Dept and loads its children. If the root's ID never appears, no
                // branch is loaded.
                for (int i = parents.Count - 1; i >= 0; --i)
                {
                    BL.Level l = parents[i];

                    if (!bAppendnext)
                    {
                        if (l.IDLevel == rootID)
                        {
                            bAppendnext = true;
                        }
                    }
                    else
                    {
                        // ScanLevel also searches deeper than the current node's direct children.
                        // Children are loaded only for tags that have not loaded them yet.
                        TreeNode next = ScanLevel(parent.Nodes, l.IDLevel);
                        if (next != null && next.Tag is LevelTag)
                        {
                            LevelTag newRootLTAG = next.Tag as LevelTag;
                            if(!newRootLTAG.ChildLoaded)
                                InsertNode(newRootLTAG, next, expandedNodes);
                            parent = next;
                        }
                    }
                }

                retval = ScanLevel(Nodes, levelID);
            }

            return retval;
        }

        private TreeNode ScanLevel(TreeNodeCollection nodes, int levelID)
        {
            // Within each collection, every node is checked before any of their children, so a
            // match nearer the top wins. Returns null when nothing matches.
            TreeNode retval = null;
            BL.Level l;

            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null)
                {
                    if (node.Tag is BL.TreeItem) //pro treeview levelu familie
                        l = (BL.Level)((BL.TreeItem)node.Tag).Dataobject;
                    else
                        l = (node.Tag as LevelTag).Level;

                    if (l.IDLevel == levelID)
                    {
                        retval = node;
                        return retval;
                    }
                }
            }

            //hledani rekurzivne
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    retval = ScanLevel(node.Nodes, levelID);
                    if (retval != null)
                        return retval;
                }
            }

            return retval;
        }

        #endregion

        /// <summary>
        /// nelze oznacit uroven -> pokud neexistuje nebo pokud je typu pripony(2) - usporadavaci uroven typu 3 se naopak nemuze par ani nevlastni                
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            // ReadOnly blocks every check change. Otherwise, nodes without a level and Type 2
            // levels cannot be checked.
            if (ReadOnly)
            {
                e.Cancel = true;
            }
            else
            {
                base.OnBeforeCheck(e);
                if (!e.Cancel)
                {
                    BL.Level l = GetLevel(e.Node);
                    if (l == null)
                        e.Cancel = true;
                    else
                        e.Cancel = l.Type == 2;
                }
            }
        }

        /// <summary>
        /// zvyrazni checknuty node, pri odskrtnuti obnovi puvodni styl
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            // Checking saves the node's current colours and font in a NodeStyleContainer, then
            // highlights the node in Info colours and bold. Unchecking restores the saved style
            // and drops the container. A node unchecked without a container keeps its current
            // look.
            base.OnAfterCheck(e);

            NodeStyleContainer nsc = GetNodeStyle(e.Node);
            if (e.Node.Checked)
            {
                //pokud nebyl vytvoren kontejner, bude vytvoren
                if (nsc == null)
                {
                    // A container is created only when the node has none, so each node has at most
                    // one.
                    nsc = new NodeStyleContainer();
                    nodeStyles.Add(nsc);
                }

                //ulozi se puvodni styl
                nsc.BackColor = e.Node.BackColor;
                nsc.ForeColor = e.Node.ForeColor;
                nsc.Font = e.Node.NodeFont;
                nsc.Node = e.Node;

                e.Node.BackColor = System.Drawing.SystemColors.Info;
                e.Node.ForeColor = SystemColors.InfoText;
                if (e.Node.NodeFont != null)
                {
                    e.Node.NodeFont = new Font(e.Node.NodeFont, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    e.Node.NodeFont = new Font(this.Font, System.Drawing.FontStyle.Bold);
                }
            }
            else
            {
                if (nsc != null)
                {
                    //obnovi se puvodni styl
                    e.Node.BackColor = nsc.BackColor;
                    e.Node.ForeColor = nsc.ForeColor;
                    e.Node.NodeFont = nsc.Font;

                    nodeStyles.Remove(nsc);
                }
            }
        }

        /// <summary>
        /// vrati nodeTag ulozeny v nodeStyles pokud existuje
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private NodeStyleContainer GetNodeStyle(TreeNode node)
        {
            // Linear search by node reference; returns null when the node has no saved style.
            NodeStyleContainer nsc = null;

            foreach (NodeStyleContainer l in nodeStyles)
                if (l.Node == node)
                {
                    nsc = l;
                    break;
                }

            return nsc;
        }

        /// <summary>
        /// pokud jsou zobrazeny checkboxy, nelze kliknout na node...
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            // Selection changes are cancelled while CanSelectItem is false, and also in checkbox
            // mode, where clicks only toggle checks.
            if (!CanSelectItem)
                e.Cancel = true;
            else if (CheckBoxes)
            {
                e.Cancel = true;
            }
            else
                base.OnBeforeSelect(e);
        }

        /// <summary>
        /// Clears checked nodes
        /// </summary>
        public void ClearCheckBoxes()
        {
            // Unchecks every node recursively. Each assignment raises the check events, so saved
            // styles are restored, but OnBeforeCheck cancels the change while ReadOnly is set.
            ClearCheckBoxesInLevel(this.Nodes);
        }

        /// <summary>
        /// Recursion metod which clears all check state
        /// </summary>
        /// <param name="nodes"></param>
        private void ClearCheckBoxesInLevel(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                if (node.Nodes.Count > 0)
                    ClearCheckBoxesInLevel(node.Nodes);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// priznak jestli se bude kurzor pri veskeres zmene Item pohybovat (pokud ne, nezmenuje se na detailu informace)
        /// </summary>
        public bool CanSelectItem
        {
            get { return canSelectItem; }
            set { canSelectItem = value; }
        }

        public bool ShowLevelsWithoutParent
        {
            get
            {
                // Takes effect at the next LoadTree in FullView; setting it does not rebuild the
                // tree.
                return _showLevelsWithoutParent;
            }

            set
            {
                _showLevelsWithoutParent = value;
            }
        }

        /// <summary>
        /// Wires the handlers for label edit, expand, drag feedback and mouse leave; the
        /// constructor calls it once.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AVCategoryTreeView
            // 
            this.LineColor = System.Drawing.Color.Black;
            this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AVCategoryTreeView_AfterLabelEdit);
            this.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.AVCategoryTreeView_BeforeExpand);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.AVCategoryTreeView_GiveFeedback);
            this.MouseLeave += new System.EventHandler(this.AVCategoryTreeView_MouseLeave);
            this.ResumeLayout(false);

        }
        private void AVCategoryTreeView_MouseLeave(object sender, EventArgs e)
        {
            // Same reset of the hover font as after a drop.
            if (lastOverNode != null)
                lastOverNode.NodeFont = new Font(lastOverNode.NodeFont, System.Drawing.FontStyle.Regular);

        }

        private void AVCategoryTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Saves a rename as the name in the active language's attributes. The edit is
            // cancelled when ReadOnly is set, when Label is null, when the label is blank, or when
            // it equals the current text after trimming.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (ReadOnly || e.Label == null || e.Label.Trim() == string.Empty || e.Label.Trim() == e.Node.Text.Trim())
                    e.CancelEdit = true;

                if (!e.CancelEdit)
                {
                    BL.Level l = (e.Node.Tag as LevelTag).Level;
                    l.PrepareForUpdate();

                    BL.LevelLangAttrs attr = null;

                    // Looks for existing attributes of the active language and adds them when none
                    // exist. After saving a newly added set, the level is refreshed and the node
                    // restyled, so it stops showing the fallback text and style.
                    for (int i = 0; i <= l.LevelLangAttrs.Count - 1; i++)
                    {
                        if (l.LevelLangAttrs[i].IDLanguage == infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
                        {
                            attr = l.LevelLangAttrs[i];
                            break;
                        }
                    }

                    bool isNewItem = false;
                    if (attr == null)
                    {
                        attr = l.AddNewLanguageAttrs(infrastructure.ActiveLanguage) as BL.LevelLangAttrs;
                        isNewItem = true;
                    }

                    attr.Name = e.Label.Trim();
                    l.Save();
                    e.CancelEdit = false;
                    
                    if (isNewItem)
                    {
                        l.Refresh();
                        UpdateNodeText(e.Node);
                    }
                }
            }
            finally
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }

        private void AVCategoryTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Loads one level ahead. Before a node opens, each child whose tag has not loaded its
            // children gets its child nodes built, so those children show expand buttons. Only the
            // child's own ID is passed as the expanded list, so the new grandchildren normally
            // start collapsed when saved states are on.
            if (e.Node != null)
            {
                System.Windows.Forms.Cursor current = this.Cursor;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                try
                {
                    if (e.Node.Nodes.Count > 0)
                    {
                        for (int i = 0; i < e.Node.Nodes.Count; ++i)
                        {
                            LevelTag childLevelTag = e.Node.Nodes[i].Tag as LevelTag;
                            if (!childLevelTag.ChildLoaded)
                                InsertNode(childLevelTag, e.Node.Nodes[i], childLevelTag.Level.IDLevel.ToString() + "|");
                        }
                    }
                }
                finally
                {
                    this.Cursor = current;
                }
            }
        }

        private void AVCategoryTreeView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Link drops, which reorder siblings, show the up-arrow cursor. OnDragDrop and
            // OnDragLeave set the cursor back to the default.
            if (e.Effect == DragDropEffects.Link)
            {
                e.UseDefaultCursors = false;
                this.Cursor = Cursors.UpArrow;
            }
            else
                e.UseDefaultCursors = true;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // WinForms raises DrawNode only when DrawMode is an owner-draw mode. The overlay is
            // drawn 15 pixels left of the node bounds and 4 pixels below their top.
            base.OnDrawNode(e);

            Image img = GetOverlayImage(e.Node);
            if (img != null)
            {
                e.Graphics.DrawImage(img, e.Node.Bounds.X - 15, e.Node.Bounds.Y + 4);
                e.DrawDefault = true;
            }
        }

        private System.Drawing.Image GetOverlayImage(TreeNode node)
        {
            // Requires a LevelTag node with save rules and a non-empty StateImageList. Returns
            // image 0 when any rule is active or the list holds only one image, otherwise image 1.
            // In all other cases returns null.
            if (node.Tag != null && node.Tag is LevelTag
                && StateImageList != null && StateImageList.Images.Count > 0)
            {
                LevelTag ltag = node.Tag as LevelTag;

                if (ltag.Level != null && ltag.Level.ProductSaveRules.Count > 0)
                {
                    if (ltag.Level.ProductSaveRules.IsAnyActive()
                        || StateImageList.Images.Count == 1)
                        return StateImageList.Images[0];
                    return StateImageList.Images[1];
                }
            }

            return null;
        }

        public void SelectLevel(BL.Level level)
        {
            SelectLevel(level, true);
        }

        /// <summary>
        /// Selects the root for a Type 4 level, or searches below the root for a Type 1 level.
        /// Other types, and levels without a node, are ignored. AfterSelect is suppressed for this
        /// selection change.
        /// </summary>
        public void SelectLevel(BL.Level level, bool raiseEvent)
        {
            TreeNode selected = null;

            if (level == null)
                return;

            if (level.Type == 4)
                selected = rootNode;
            if (level.Type == 1)
            {
                selected = ScanLevel(rootNode.Nodes, level.IDLevel);
            }

            if (selected != null)
            {
                DisableAfterSelect();
                SelectedNode = selected;
            }
        }

        /// <summary>
        /// Level Tag
        /// </summary>
        public class LevelTag
        {
            /// <summary>
            /// Loads the child tags if needed and returns the first one with the given level ID, or
            /// null.
            /// </summary>
            public LevelTag FindChildByIDLevel(int IDLevel)
            {
                GetChildLevels();
                for (int i = 0; i < _ChildLevels.Count; ++i)
                {
                    if (_ChildLevels[i].Level.IDLevel == IDLevel)
                        return _ChildLevels[i];
                }
                return null;
            }

            /// <summary>
            /// Each node's tag wraps one level. Deep counts steps from the tag that started the
            /// load, and Root marks a tag whose children are fetched as a subtree. This list caches
            /// the child tags; null means they have not been loaded yet.
            /// </summary>
            private List<LevelTag> _ChildLevels = null;

            public bool ChildLoaded { get { return _ChildLevels != null; } }

            /// <summary>
            /// A tag built from a TreeItem keeps it, so GetChildLevels can use the item's preloaded
            /// sub-items instead of querying ChildLevels.
            /// </summary>
            public LevelTag(BL.TreeItem item, int deep, bool root)
            {
                Item = item;
                Deep = deep;
                Level = item.Dataobject as BL.Level;
                Root = root;
            }

            /// <summary>
            /// A tag built from a bare level has no Item, so GetChildLevels reads ChildLevels
            /// directly.
            /// </summary>
            public LevelTag(BL.Level level, int deep, bool root)
            {
                Level = level;
                Root = root;
                Deep = deep;
            }

            public bool Root { get; set; }
            public int Deep { get; set; }
            public BL.TreeItem Item { get; set; }
            public BL.Level Level { get; set; }


            /// <summary>
            /// Get child levels
            /// </summary>
            /// <returns>List of LevelTag</returns>
            public List<LevelTag> GetChildLevels()
            {
                // Returns the cached list when present. Otherwise it builds the list once, and the
                // list stays until RefreshChildren clears it.
                List<LevelTag> retval = null;

                if (_ChildLevels != null)
                    retval = _ChildLevels;
                else
                {
                    _ChildLevels = new List<LevelTag>();
                    // A root tag adds a LevelDepth less-or-equal filter to ChildLevels and fetches
                    // them as a tree limited to COMPLETE_TREE_DEEP for a Type 4 level, or
                    // COMPACT_TREE_DEEP otherwise. Each top item becomes a child tag at Deep + 1.
                    if (Root)
                    {
                        int levelDepth = (Level.Type == 4) ? COMPLETE_TREE_DEEP : COMPACT_TREE_DEEP;

                        BL.DynSql.WhereFilterValue fltrVal = Level.ChildLevels.ViewFilter.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("LevelDepth"));
                        fltrVal.Value = levelDepth;
                        fltrVal.CompareOperator = BL.DynSql.EnumCompareOperator.LessOrEqual;

                        BL.Tree childLevels = Level.ChildLevels.GetTree(levelDepth);

                        for (int i = 0; i < childLevels.Count; ++i)
                        {
                            BL.TreeItem child = childLevels.GetSubItem(i);
                            LevelTag childTag = new LevelTag(child, Deep + 1, false);
                            _ChildLevels.Add(childTag);
                        }
                    }
                    else
                    {
                        // A non-root tag uses its preloaded sub-items while Deep is within the
                        // item's loaded depth. Beyond that depth, or when it has no item, it reads
                        // ChildLevels in the current language. Example: with LevelsCount 4, a tag
                        // at Deep 3 uses its item, while one at Deep 4 queries.
                        if (Item == null || Deep > Item.Collection.DynamicSql.LevelsCount - 1)
                        {
                            Level.ChildLevels.DynamicSql.ForCurrentLang = true;
                            for (int j = 0; j < Level.ChildLevels.Count; ++j)
                            {
                                var childTag = new LevelTag(Level.ChildLevels[j], Deep + 1, false);
                                _ChildLevels.Add(childTag);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Item.Count; ++i)
                            {
                                BL.TreeItem child = Item.GetSubItem(i);
                                LevelTag childTag = new LevelTag(child, Deep + 1, false);
                                _ChildLevels.Add(childTag);
                            }
                        }
                    }
                    retval = _ChildLevels;
                }
                return retval;
            }

            public void RefreshChildren()
            {
                // Forces the next GetChildLevels call to rebuild the list; RefreshLevel calls this
                // right after refreshing the level.
                _ChildLevels = null;
            }
        }
    }
}
