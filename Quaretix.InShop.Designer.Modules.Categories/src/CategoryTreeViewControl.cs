/*
 * Hosts a category tree inside a panel with a toolbar, a context menu and, at the bottom,
 * department and categorization combo boxes, and edits the catalogue levels that the tree shows.
 * The constructor localises all texts, builds the tree in code, and restores the last view mode
 * from SQL config. SetViewMode switches between full view, where the combos are hidden, and simple
 * view, where picking a department reloads its categorizations and picking a categorization
 * filters the tree. Selection changes decide which add, edit, delete and move commands are
 * offered. Add, edit, delete, reorder, bulk removal of empty levels and the auction export all act
 * on the level behind the selected node and then refresh the tree or notify other modules. The
 * loadingData flag is set only inside SetViewMode and is read only by the categorization combo
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.WaitForm;


namespace Quaretix.InShop.Designer.Modules
{
	public partial class CategoryTreeViewControl : UserControl
	{
		/// <summary>
		/// InitializeComponent must run first because CreateComponents writes texts onto its menu
		/// items and adds the tree to gpCategories. The tree itself only exists after
		/// CreateComponents, so the tree setup below must come after that call.
		/// </summary>
		public CategoryTreeViewControl()
		{
			InitializeComponent();
			CreateComponents();
			// With OwnerDrawText the tree still draws lines, icons and state images itself, and
			// only the label area is painted by categoryTreeView_DrawNode.
			categoryTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
			categoryTreeView.DrawNode += new DrawTreeNodeEventHandler(categoryTreeView_DrawNode);
			categoryTreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(categoryTreeView_BeforeLabelEdit);
			// Each row is 18 pixels high, so the 16 by 16 expander image that DrawNode paints at
			// the row's top Y fits inside the row.
			categoryTreeView.ItemHeight = 18;
			ThemeColorManager.ThemeForm(this);
			// Replaces the SystemColors.Highlight default with the theme's selected-item color. It
			// is read only after ThemeForm has run, and DrawNode uses it for the selected
			// background and for the unfocused outline.
			SelectedColor = ThemeColorManager.GetColorElementData(ColorElement.TreeView_SelectedItemBackground).FirstColor;
			// Attaches a help topic path to this control through the shared infrastructure.
			InstanceInfo.Infrastructure.SetHelpTopic(this, "katalog\\oddeleni.html");
		}

		/// <summary>
		/// DrawNode paints bold nodes wider than their Bounds, as its width adjustment below shows.
		/// Before a bold label goes into edit mode, the node's rectangle widened by 20 pixels is
		/// invalidated so that the wider painted area is redrawn as well.
		/// </summary>
		private void categoryTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (GetTreeNodeFont(e.Node).Bold)
			{
				Rectangle r = e.Node.Bounds;
				r.Width += 20;
				categoryTreeView.Invalidate(r);
			}
		}

		/// <summary>
		/// Paints the label area of every node. It draws its own expand arrow left of the text,
		/// pads bold labels, fills the background of selected or marked bold nodes, draws the text,
		/// and outlines the selection when the tree has no focus.
		/// </summary>
		private void categoryTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			// prekresleni cerneho tabacku na nesirsi item
			Image nodeImage = null;
			// Only nodes that have children get an arrow. Expanded nodes get the down image,
			// collapsed ones the right image, and leaf nodes get none, so nothing is painted over
			// their area.
			if (e.Node.IsExpanded && e.Node.Nodes.Count > 0)
				nodeImage = Quaretix.InShop.Designer.Modules.Properties.Resources.zobacek_down;
			else if (e.Node.Nodes.Count > 0)
				nodeImage = Quaretix.InShop.Designer.Modules.Properties.Resources.zobacek_right;
			if (nodeImage != null)
			{
        // The arrow sits 36 pixels (20 plus the 16 pixel image width) left of the label. For
        // example, a label at X 60 puts the arrow at X 24, covering 24 to 39 on the row's top Y.
        Point nodePoint = new Point(e.Bounds.Location.X - 20 - 16, e.Bounds.Location.Y);
        // The 16 by 16 square is first filled with the tree's back color so the image is drawn
        // onto a blank area rather than over what was there before.
        Rectangle rect = new Rectangle(nodePoint, new Size(16, 16));
				using (Brush brush = new SolidBrush(categoryTreeView.BackColor))
				{
					e.Graphics.FillRectangle(brush, rect);
				}
				e.Graphics.DrawImage(nodeImage, nodePoint);
			}
			
			// pokus o prepis textu kvuli podtrzitkum
			Font nodeFont = GetTreeNodeFont(e.Node);
			// The foreground depends on focus and selection; see GetTreeNodeForeColor.
			Color foreColor = GetTreeNodeForeColor(e.Node, e.State);
			int width = e.Bounds.Width;
			int x = e.Bounds.Location.X;
			// specialni spojek pro kategorie
			if (nodeFont.Bold)
			{
				// Bold text is shifted 3 pixels right and widened. It gains 2 pixels per
				// Math.Round(length / 4 + 0.5), plus 3, plus 8 more for labels longer than 28
				// characters. A 10 character label gives Round(3.0) = 3, so 6 + 3 = 9 extra
				// pixels. A 30 character label gives 16 + 3 + 8 = 27.
				x += 3;
				// Math.Round rounds halves to even, so an empty label gives Round(0.5) = 0, and
				// the check below then adds nothing for it.
				int charsWithSpace = (int)Math.Round(e.Node.Text.Length / 4f + 0.5f);
				if (charsWithSpace > 0)
					width += 2 * charsWithSpace;
        width += 3;
				if (e.Node.Text.Length > 28)
          width += 8;
			}

			Point p = new Point(x, e.Bounds.Location.Y);
			Size s = new Size(width, e.Bounds.Size.Height);
			Rectangle r2 = new Rectangle(p, s);

			// Selected and Marked are flag bits of e.State, so each one is tested by masking.
			bool isSelected = ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected);
			bool isMarked = ((e.State & TreeNodeStates.Marked) == TreeNodeStates.Marked);

			// vybarveni pozadi
			if ((isSelected || isMarked) && nodeFont.Bold)
			{
				// The background is filled only for selected or marked bold nodes. When the tree
				// has focus and no label is being edited, the fill uses SelectedColor. Otherwise
				// the same rectangle is wiped with the tree's back color, so no highlight shows
				// while editing or when focus is elsewhere.
				if (categoryTreeView.Focused && !categoryTreeView.IsEditing)
				{
					Color backColor = SelectedColor;
					using (Brush brush = new SolidBrush(backColor))
					{
						e.Graphics.FillRectangle(brush, r2);
					}
				}
				else
				{
					using (Brush brush = new SolidBrush(categoryTreeView.BackColor))
					{
						e.Graphics.FillRectangle(brush, r2);
					}
				}
			}

			// prerenderovani texu, aby sli znaky podtrzeni pouzit i na oddeleni (priprava do misto spojky)
			Rectangle r3 = new Rectangle(r2.Location.X, r2.Location.Y, r2.Width, r2.Height);
			// The text is drawn with TextRenderer into the possibly widened rectangle, centered
			// vertically. Non-bold nodes use their unchanged bounds.
			TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, r3, foreColor, TextFormatFlags.VerticalCenter);

			// A selected node in an unfocused tree gets only an outline in SelectedColor. The
			// rectangle is moved up 1 pixel and then shrunk by 1 pixel at top and bottom. For a
			// row at Y 40 with height 18, this gives a rectangle starting at Y 40 with height 16.
			if (isSelected && !categoryTreeView.Focused)
			{
				// obrazek se musi zvetsit, prekryje se text, ale vybarveni uz je hotove a vidi se to jako blink
        p = new Point(p.X, p.Y - 1);
        r2 = new Rectangle(p, s);
				r2.Inflate(0, -1);
				using (Pen pen = new Pen(SelectedColor))
				{
					e.Graphics.DrawRectangle(pen, r2);
				}
			}

		}

		/// <summary>
		/// Returns the node's own font, or the control's font when the node has none. Both DrawNode
		/// and BeforeLabelEdit use it to decide whether a node counts as bold.
		/// </summary>
		private Font GetTreeNodeFont(TreeNode node)
		{
			Font nodeFont = node.NodeFont;
			if (nodeFont == null)
			{
				nodeFont = this.Font;
			}
			return nodeFont;
		}

		/// <summary>
		/// A selected node in a focused tree uses HighlightText so that it reads on the
		/// SelectedColor fill. In every other case the node's ForeColor is used, falling back to
		/// the tree's ForeColor when the node's color is Color.Empty.
		/// </summary>
		private Color GetTreeNodeForeColor(TreeNode node, TreeNodeStates nodeState)
		{
			Color nodeColor = Color.Empty;
			if (categoryTreeView.Focused && ((nodeState & TreeNodeStates.Selected) == TreeNodeStates.Selected))
			{
				nodeColor = Color.FromKnownColor(KnownColor.HighlightText);
			}
			else
			{
				nodeColor = node.ForeColor;
				if (nodeColor == Color.Empty)
				{
					nodeColor = categoryTreeView.ForeColor;
				}
			}
			return nodeColor;
		}

        /// <summary>
        /// Vytvoreni komponent
        /// </summary>
        private void CreateComponents()
        {
            // All visible texts come from the language manager at runtime and replace the
            // placeholder texts set in InitializeComponent.
            tpCategorySlimHeader.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CATEGORY_INFOPANEL);
            tpDepartmentSelection.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_SELECT_DEPART_CATEGOR);
            lblDepartment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_SELECT_DEPARTMENT);
            lblCategorization.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_SELECT_CATEGORIZATION);
            tpCategoryHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CATEGORY_OVERVIEW);
            tsbRefresh.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_REFRESH);
            tsbAdd.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CODEBOOK_ADD_ITEM);
            tsbAdd.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CODEBOOK_ADD_ITEM);
            tsbiDepartment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTMENT);
            tsbiCategorization.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CATEGORIZATION);
            tsbiCategory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CATEGORY);
            tsbDelete.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CODEBOOK_REMOVE_ITEM);
            tsbiComplete.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPLETE);
            tsbiComplete.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPLETE);
            tsbiCompact.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPACT);
            tsbiCompact.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPACT);
            tsbUp.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_MOVE_MENU_UP);
            tsbDown.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_MOVE_MENU_DOWN);
            tsmiDeleteAllEmptySubCategories.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETE_ALL_EMPTY_SUB_CATEGORIES_TIP);
            tsmiDeleteAllEmptySubCategories.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETE_ALL_EMPTY_SUB_CATEGORIES);
            tsmiDeleteAllEmptySubCategories.Image = Properties.Resources.smazat_prazdne_kategorie;
            // The context menu items copy text and image from their toolbar twins. The toolbar
            // texts above must therefore be assigned before these lines, or the menu would copy
            // the placeholder texts.
            tsmiRefresh.Text = tsbRefresh.ToolTipText;
            tsmiRefresh.Image = tsbRefresh.Image;
            tsmiAdd.Text = tsbAdd.ToolTipText;
            tsmiAdd.Image = tsbAdd.Image;
            tsmiDelete.Text = tsbDelete.ToolTipText;
            tsmiDelete.Image = tsbDelete.Image;
            tsmiDepartment.Text = tsbiDepartment.Text;
            tsmiDepartment.Image = tsbiDepartment.Image;
            tsmiCategorization.Text = tsbiCategorization.Text;
            tsmiCategorization.Image = tsbiCategorization.Image;
            tsmiCategory.Text = tsbiCategory.Text;
            tsmiCategory.Image = tsbiCategory.Image;
            tsmiUp.Text = tsbUp.ToolTipText;
            tsmiUp.Image = tsbUp.Image;
            tsmiDown.Text = tsbDown.ToolTipText;
            tsmiDown.Image = tsbDown.Image;
            tsmiExpandAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_TREE_EXPANDALL);
            tsmiContractAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_TREE_CONTRACTALL);
            // The chained assignment gives the edit toolbar button's text and tooltip and the
            // context menu Edit item the same localized string.
            tsmiEdit.Text = btnEdit.ToolTipText = btnEdit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_EDIT);

            // vytvoreni a nastaveni tree view
            categoryTreeView = new AVCategoryTreeView();
            // The tree is created here rather than in InitializeComponent. Every member that
            // touches categoryTreeView assumes that CreateComponents has already run.
            categoryTreeView.KeyDown += new KeyEventHandler(categoryTreeView_KeyDown);
            categoryTreeView.DoubleClick += new EventHandler(categoryTreeView_DoubleClick);
            categoryTreeView.AfterSelect += new TreeViewEventHandler(categoryTreeView_AfterSelect);
            gpCategories.Controls.Add(categoryTreeView);
            categoryTreeView.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            categoryTreeView.Infrastructure = InstanceInfo.Infrastructure;
            // The tree sits below the stacked toolbar (25), header (24) and slim header (19),
            // which is 68 pixels from the top. With the panel's initial 342 by 442 size this gives
            // width 340 and height 442 - 68 - 1 = 373, and the anchors keep it sized with the
            // panel afterwards.
            categoryTreeView.SetBounds(1, (int)tsCategoryToolStrip.Height + (int)tpCategoryHeader.Height + (int)tpCategorySlimHeader.Height, gpCategories.Width - 2, gpCategories.Height - (int)tsCategoryToolStrip.Height
                 - (int)tpCategoryHeader.Height - (int)tpCategorySlimHeader.Height - 1);
            categoryTreeView.MouseDown += new MouseEventHandler(categoryTreeView_MouseDown);
            // Sharing the context menu here is what makes categoriesContextMenu_Opened and the
            // tsmi handlers act on the tree's selected node.
            categoryTreeView.ContextMenuStrip = categoriesContextMenu;

            // vytvoreni imagelistu
            imageList.Images.Add(Properties.Resources.category_root);
            // Together with the image added just above, these images are indexed 0 to 7 in
            // insertion order, so inserting or reordering one shifts the index of every image
            // after it.
            imageList.Images.Add(Properties.Resources.shadow_cube_red);
            imageList.Images.Add(Properties.Resources.shadow_cube_orange);
            imageList.Images.Add(Properties.Resources.folder);
            imageList.Images.Add(Properties.Resources.cube_bw);
            imageList.Images.Add(Properties.Resources.folder_bw);
            imageList.Images.Add(Properties.Resources.folder_red);
            imageList.Images.Add(Properties.Resources.folder_blue);

            // The two state images get indices 0 and 1 in the order they are added.
            stateImageList.Images.Add(Properties.Resources.flag_blue_2);
            stateImageList.Images.Add(Properties.Resources.flag_gray);
            categoryTreeView.ImageList = imageList;
            categoryTreeView.StateImageList = stateImageList;

            // nastaveni listu a komboboxu
            gpDepartments.Tag = false;

            // A missing config key leaves mode at 1 (simple view). A stored 0 selects full view,
            // and any other stored value also falls back to simple view.
            int mode = 1;
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), CONFIG_VIEWMODE_KEY_NAME))
                mode = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), CONFIG_VIEWMODE_KEY_NAME, mode);
            if (mode == 0)
                SetViewMode(CategoryTreeViewMode.FullView);
            else
                SetViewMode(CategoryTreeViewMode.SimpleView);
        }

        /// <summary>
        /// Switches the tree between full and simple view, loads it once, stores the choice in SQL
        /// config and updates the buttons. loadingData stays true for the whole switch so that
        /// combo events raised on the way do not reload the tree again.
        /// </summary>
        private void SetViewMode(CategoryTreeViewMode mode)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                loadingData = true;
                // If the tree is set to save node states, they are saved before ViewMode changes
                // and LoadTree rebuilds the nodes.
                if (categoryTreeView.SaveNodeStates)
                    categoryTreeView.DoSaveNodeStates();

                // Full view hides the department panel and offers the unassigned-categories
                // toggle. Simple view shows the combos and hides that toggle.
                if (mode == CategoryTreeViewMode.FullView)
                {
                    gpDepartments.Visible = false;
                    categoryTreeView.ViewMode = CategoryTreeViewMode.FullView;
                    tsbView.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPLETE_VIEW);
                    tsbView.ToolTipText = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CHANGE_DEPARTM_ZOBRAZENI), InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPLETE));
                    tsbiComplete.Checked = true;
                    tsbiCompact.Checked = false;
                    tsMenuShowUnassignedCategories.Visible = true;
                }
                else
                {
                    tsbView.Text = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPACT_VIEW);
                    tsbView.ToolTipText = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CHANGE_DEPARTM_ZOBRAZENI), InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DEPARTM_COMPACT));
                    tsbiComplete.Checked = false;
                    tsbiCompact.Checked = true;
                    categoryTreeView.ViewMode = CategoryTreeViewMode.SimpleView;
                    // Refilling the department combo raises its SelectedIndexChanged handler,
                    // which sets SelectedDepartmentID and reloads the categorizations. The
                    // categorization handler is skipped because loadingData is true.
                    LoadAvailableDepartments();
                    // gpDepartments.Tag starts as false in CreateComponents and is set true here
                    // once simple view has loaded its departments.
                    gpDepartments.Tag = true;
                    // Both IDs are pushed to the tree explicitly from the combos, using -1 when a
                    // combo has no selection, before the single LoadTree call below.
                    Level l = GetSelectedDepartment();
                    categoryTreeView.SelectedDepartmentID = l != null ? l.IDLevel : -1;
                    l = GetSelectedCategorization();
                    categoryTreeView.SelectedCategoryID = l != null ? l.IDLevel : -1;
                    gpDepartments.Visible = true;
                    tsMenuShowUnassignedCategories.Visible = false;
                }
                // This is the one tree load for the switch, made after ViewMode and both IDs are
                // in place.
                categoryTreeView.LoadTree();

                // The stored encoding (0 for full, 1 for simple) matches how CreateComponents
                // reads the value back.
                int modeAsInt = mode == CategoryTreeViewMode.FullView ? 0 : 1;
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), CONFIG_VIEWMODE_KEY_NAME, modeAsInt);
                // updateToolStripButtons brings the up, down and delete buttons in line with
                // whatever node is selected after the reload.
                updateToolStripButtons();
            }
            finally
            {
                // The flag and cursor are reset in finally so that an exception during the switch
                // does not leave categorization changes ignored for good.
                loadingData = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Vynuluje seznamy oddeleni a nacte dostupna oddeleni
        /// </summary>
        private void LoadAvailableDepartments()
        {
            // Refills the department combo from the tree's GetDepartments while keeping the
            // previous choice. The selected ID is read before Clear, because Clear drops the
            // selection.
            Cursor.Current = Cursors.WaitCursor;
            cbDepartment.BeginUpdate();
            // -1 stands for no previous selection.
            int departmentID = GetSelectedDepartment() == null ? -1 : GetSelectedDepartment().IDLevel;
            try
            {
                cbDepartment.Items.Clear();
                List<Level> departments = categoryTreeView.GetDepartments();
                foreach (Level department in departments)
                    cbDepartment.Items.Add(department);
            }
            finally
            {
                // The selection is restored in finally, so it runs even if GetDepartments throws.
                // A previous ID that is no longer in the list leaves the combo with no selection.
                // Only when nothing was selected before is the first item chosen.
                if (departmentID != -1)
                    SetSelectedDepartment(departmentID);
                else if (cbDepartment.Items.Count > 0)
                    cbDepartment.SelectedIndex = 0;
                // Setting SelectedIndex inside the BeginUpdate block still raises
                // SelectedIndexChanged, so the department handler and the categorization reload
                // run before EndUpdate.
                cbDepartment.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Refills the categorization combo for the selected department and always selects the
        /// first entry, not the one chosen before. If there is none, the tree is cleared and
        /// disabled.
        /// </summary>
        private void LoadAvailableCategorizations()
        {
            Cursor.Current = Cursors.WaitCursor;
            cbCategorization.BeginUpdate();
            Level d = GetSelectedDepartment();
            try
            {
                cbCategorization.Items.Clear();
                if (d != null)
                {
                    List<Level> categorizations = categoryTreeView.GetCategorizations(d);
                    foreach (Level categorization in categorizations)
                        cbCategorization.Items.Add(categorization);
                }
            }
            finally
            {
                // Selecting index 0 raises cbCategorization_SelectedIndexChanged, which (unless
                // loadingData is set) pushes that ID to the tree and refreshes it. The tree is
                // re-enabled because a categorization now exists.
                if (cbCategorization.Items.Count > 0)
                {
                    cbCategorization.SelectedIndex = 0;
                    categoryTreeView.Enabled = true;
                }
                else
                {
                    // With no department or no categorizations, the tree is refreshed with
                    // category ID -1 and then disabled, so no stale levels stay usable.
                    categoryTreeView.SelectedCategoryID = -1;
                    categoryTreeView.RefreshTree(false);
                    categoryTreeView.Enabled = false;
                }
                cbCategorization.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Ziska objekt vybraneho oddeleni
        /// </summary>
        /// <returns></returns>
        private Level GetSelectedDepartment()
        {
            // Combo items are Level objects added by the Load methods, so the cast matches what
            // was stored. null means no selection.
            if (cbDepartment.SelectedItem != null)
                return (Level)cbDepartment.SelectedItem;
            return null;
        }

        /// <summary>
        /// Sets the selected department.
        /// </summary>
        /// <param name="departmentID">The department ID.</param>
        private void SetSelectedDepartment(int departmentID)
        {
            // Linear search by IDLevel that selects the first match. When nothing matches, the
            // current selection is left unchanged.
            for (int i = 0; i <= cbDepartment.Items.Count - 1; i++)
            {
                if (((Level)cbDepartment.Items[i]).IDLevel == departmentID)
                {
                    cbDepartment.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Gets the selected categorization.
        /// </summary>
        /// <returns></returns>
        private Level GetSelectedCategorization()
        {
            if (cbCategorization.SelectedItem != null)
                return (Level)cbCategorization.SelectedItem;
            return null;
        }

        /// <summary>
        /// Sets the selected categorization.
        /// </summary>
        /// <param name="categorizationID">The categorization ID.</param>
        private void SetSelectedCategorization(int categorizationID)
        {
            // The same search as SetSelectedDepartment, applied to the categorization combo.
            for (int i = 0; i <= cbCategorization.Items.Count - 1; i++)
            {
                if (((Level)cbCategorization.Items[i]).IDLevel == categorizationID)
                {
                    cbCategorization.SelectedIndex = i;
                    break;
                }
            }
        }

        #region load & save settings

        /// <summary>
        /// Load settings from DB
        /// </summary>
        public void LoadSettings()
        {
            try
            {
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Save settings to DB
        /// </summary>
        public void SaveSettings()
        {
            // Delegates to the tree, which stores its own node states.
            categoryTreeView.DoSaveNodeStates();
        }

        #endregion

        /// <summary>
        /// Vyhleda vsechny zavisle prazdne kategorie
        /// </summary>
        /// <returns></returns>
        private void SearchAndDelete(ref int counter, WaitFormHelper wait)
        {
            // Deletes every empty level below the selected one. Each pass asks the tree for empty
            // levels, marks each one deleted and saves it, increments counter, refreshes the tree,
            // and asks again. The loop ends only when a pass right after a refresh finds nothing,
            // so levels reported empty only after earlier deletions are removed as well.
            try
            {
                Level l = categoryTreeView.GetSelectedLevel();
                // Progress moves by one for each step and for each deleted item against the
                // maximum of 100 set by the caller.
                wait.IncreaseProgressBarValue(1);

                List<Level> itemsForDelete = categoryTreeView.GetListOfEmptyLevels(l, ref wait);
                wait.IncreaseProgressBarValue(1);

                while (itemsForDelete.Count > 0)
                {
                    foreach (Level item in itemsForDelete)
                    {
                        wait.IncreaseProgressBarValue(1);
                        // SignedAsDeleted followed by Save is the deletion pattern used throughout
                        // this control. counter feeds the summary message shown by the caller.
                        item.SignedAsDeleted(false);
                        item.Save();
                        counter++;
                    }
                    itemsForDelete.Clear();

                    categoryTreeView.RefreshTree(false);
                    // The selected level is fetched again after each refresh, because the refresh
                    // rebuilds the nodes.
                    l = categoryTreeView.GetSelectedLevel();
                    itemsForDelete = categoryTreeView.GetListOfEmptyLevels(l, ref wait);
                    wait.IncreaseProgressBarValue(1);
                }

                // After the loop, the selected level itself is deleted only when it has Type 1
                // (the subcategory case in AfterSelect) and has neither child levels nor products.
                if (l.Type == 1 && (l.ChildLevels == null || l.ChildLevels.Count == 0) && (l.ProductsInLevel == null || l.ProductsInLevel.Count == 0))
                {
                    l.SignedAsDeleted(false);
                    l.Save();
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged here and not rethrown, so the caller carries on as if the
                // pass had finished.
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Returns true, after showing a warning, when the database engine reports an active
        /// transaction. Callers treat true as a reason to stop before changing data.
        /// </summary>
        private bool CheckTransaction()
        {
            if (InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.IsTransactionActive)
            {
                StandardHTMLDialog.Show(
                    InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_WARNING),
                    InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_OPERATION_IS_PERFORMED_BY_OTHER_USER),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question
                );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skryje tlacitka na toolstripu u stromu
        /// </summary>
        public void HideToolBarButtons()
        {
            try
            {
                // Hides items from index 2 to Count - 2. With the ten toolbar items this hides
                // tsbAdd through toolStripSeparator3 and leaves tsbRefresh, its separator and the
                // view drop-down visible.
                for (int i = 2; i <= tsCategoryToolStrip.Items.Count - 2; i++)
                    tsCategoryToolStrip.Items[i].Visible = false;
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        #region event handlery

        /// <summary>
        /// Keyboard shortcuts that work only while a node is selected. Return and F2 open the edit
        /// form the way the edit toolbar button does, Delete runs the normal delete with its
        /// confirmations, and Insert calls tsbAdd_Click. Handled stops the tree from also
        /// processing these keys.
        /// </summary>
        private void categoryTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (categoryTreeView.SelectedNode != null)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        btnEdit_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.F2)
                    {
                        btnEdit_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.Delete)
                    {
                        tsbDelete_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.Insert)
                    {
                        tsbAdd_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsbAdd_Click(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// A right click first selects the node under the pointer, so the context menu's Opened
        /// handler and its commands act on the clicked node rather than the previous selection.
        /// Other buttons are passed to this control's own OnMouseDown, with coordinates relative to
        /// the tree.
        /// </summary>
        private void categoryTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    TreeNode n = categoryTreeView.GetNodeAt(e.X, e.Y);
                    if (n != null && n.IsSelected == false)
                        categoryTreeView.SelectedNode = n;
                }
                else
                    base.OnMouseDown(e);
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Adjusts the commands for the newly selected node. A node without a Tag is treated as a
        /// department (case 4). Otherwise the level's Type chooses the case: 3 is categorization, 2
        /// is category, 1 is subcategory. Type values outside these leave visibility unchanged.
        /// </summary>
        private void categoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                Level l = null;
                l = categoryTreeView.GetSelectedLevel();
                // The Tag test comes first, so a tagless node goes to case 4 without reading
                // l.Type.
                switch (e.Node.Tag == null ? 4 : l.Type)
                {
                    case 4: // Department
                        // Departments cannot be deleted from here. In full view the add menus
                        // offer a new department, while in simple view a department node offers a
                        // new category instead.
                        if (categoryTreeView.ViewMode == CategoryTreeViewMode.FullView)
                        {
                            tsbDelete.Enabled = false;
                            tsbiDepartment.Visible = true;
                            tsbiCategorization.Visible = false;
                            tsbiCategory.Visible = false;

                            tsmiDepartment.Visible = true;
                            tsmiCategorization.Visible = false;
                            tsmiCategory.Visible = false;
                            tsmiEdit.Enabled = btnEdit.Enabled = true;
                        }
                        else
                        {
                            tsbDelete.Enabled = false;
                            tsbiDepartment.Visible = false;
                            tsbiCategorization.Visible = false;
                            tsbiCategory.Visible = true;

                            tsmiDepartment.Visible = false;
                            tsmiCategorization.Visible = false;
                            tsmiCategory.Visible = true;
                            tsmiEdit.Enabled = btnEdit.Enabled = true;
                        }
                        break;
                    case 3: // Categorization
                        // Categorizations, categories and subcategories can all be deleted and
                        // edited. Categorizations offer a new categorization, and both category
                        // types offer a new category.
                        tsbDelete.Enabled = tsmiEdit.Enabled = btnEdit.Enabled = true;

                        tsbiDepartment.Visible = false;
                        tsbiCategorization.Visible = true;
                        tsbiCategory.Visible = false;

                        tsmiDepartment.Visible = false;
                        tsmiCategorization.Visible = true;
                        tsmiCategory.Visible = false;
                        break;
                    case 2: // category
                        tsbDelete.Enabled = tsmiEdit.Enabled = btnEdit.Enabled = true;

                        tsbiDepartment.Visible = false;
                        tsbiCategorization.Visible = false;
                        tsbiCategory.Visible = true;

                        tsmiDepartment.Visible = false;
                        tsmiCategorization.Visible = false;
                        tsmiCategory.Visible = true;
                        break;
                    case 1: // subcategory
                        tsbDelete.Enabled = tsmiEdit.Enabled = btnEdit.Enabled = true;

                        tsbiDepartment.Visible = false;
                        tsbiCategorization.Visible = false;
                        tsbiCategory.Visible = true;

                        tsmiDepartment.Visible = false;
                        tsmiCategorization.Visible = false;
                        tsmiCategory.Visible = true;
                        break;
                }

                // Up and Down follow the sibling position, so the first child cannot move up and
                // the last cannot move down.
                if (l == null)
                {
                    tsbUp.Enabled = false;
                    tsbDown.Enabled = false;
                }
                else
                {
                    tsbUp.Enabled = e.Node.PrevNode != null;
                    tsbDown.Enabled = e.Node.NextNode != null;
                }

                // The context menu items mirror the toolbar state, so both stay consistent for
                // every selection.
                tsmiDelete.Enabled = tsbDelete.Enabled;
                tsmiUp.Enabled = tsbUp.Enabled;
                tsmiDown.Enabled = tsbDown.Enabled;
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// A lighter version of the AfterSelect logic, used after SetViewMode reloads the tree.
        /// With no level selected it disables up, down and delete. Otherwise it sets only up and
        /// down from the selected node's siblings and leaves delete as it was.
        /// </summary>
        private void updateToolStripButtons()
        {
            Level l = null;
            l = categoryTreeView.GetSelectedLevel();

            if (l == null)
            {
                tsbUp.Enabled = false;
                tsbDown.Enabled = false;
                tsbDelete.Enabled = false;
            }
            else
            {
                TreeNode selectedNode = categoryTreeView.SelectedNode;
                if (selectedNode != null)
                {
                    tsbUp.Enabled = selectedNode.PrevNode != null;
                    tsbDown.Enabled = selectedNode.NextNode != null;
                }
                else
                {
                    tsbUp.Enabled = false;
                    tsbDown.Enabled = false;
                }
            }

            tsmiDelete.Enabled = tsbDelete.Enabled;
            tsmiUp.Enabled = tsbUp.Enabled;
            tsmiDown.Enabled = tsbDown.Enabled;
        }

        /// <summary>
        /// Pushes the new department ID to the tree and reloads its categorizations. That reload
        /// selects the first categorization, which in turn refreshes the tree. Unlike the
        /// categorization handler, this one runs even while loadingData is set.
        /// </summary>
        private void cbDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                categoryTreeView.SelectedDepartmentID = GetSelectedDepartment().IDLevel;
                LoadAvailableCategorizations();
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Owner-draw routine shared by both combo boxes. It paints the background, a cube icon at
        /// X + 2 and the level's text starting at X + 23, using the theme's selected color and
        /// HighlightText for the selected item.
        /// </summary>
        private void cbDepartment_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                e.DrawBackground();
                // Index -1 is drawn when the box has no item to show, and only the background is
                // painted for it.
                if (e.Index == -1)
                    return;

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    Color c = ThemeColorManager.GetColorElementData(ColorElement.TreeView_SelectedItemBackground).FirstColor;
                    using (Brush brush = new SolidBrush(c))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                }

                e.Graphics.DrawImage(Properties.Resources.cube, e.Bounds.X + 2, e.Bounds.Y);
                Color textColor;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    textColor = SystemColors.HighlightText;
                else
                    textColor = SystemColors.ControlText;

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                RectangleF textRectangle = new RectangleF(e.Bounds.X + 23, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                String text = String.Empty;
                // The name is read from Name when the level has selected language attributes.
                // Otherwise it comes from the attributes for the infrastructure's default
                // language, and when those are missing a localized unnamed-position text is shown
                // instead.
                if (((Level)((ComboBox) sender).Items[e.Index]).SelectedLevelLangAttrs != null)
                {
                    text = ((Level) ((ComboBox) sender).Items[e.Index]).Name;
                }
                else
                {
                    LevelLangAttrs ll = ((Level) ((ComboBox) sender).Items[e.Index]).GetLevelLangAttrs(InstanceInfo.Infrastructure.DefaultLanguage.IDLanguage);
                    if (ll != null)
                    {
                        text = ll.Name;
                    }
                    else
                        text = InstanceInfo.Infrastructure.LanguageManager.GetString((int) LanguageManager.LanguageString.LS_ASSORTMENT_UNNAMED_POSITION);
                }
                e.Graphics.DrawString(text, this.Font, new SolidBrush(textColor), textRectangle, sf);

                // The focus rectangle is drawn last so that it sits on top of the fill and the
                // text.
                e.DrawFocusRectangle();
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsbiComplete_Click(object sender, EventArgs e)
        {
            try
            {
                // Both view handlers delegate to SetViewMode, which also stores the choice.
                SetViewMode(CategoryTreeViewMode.FullView);
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsbiCompact_Click(object sender, EventArgs e)
        {
            try
            {
                SetViewMode(CategoryTreeViewMode.SimpleView);
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Refreshes the tree without clearing caches, then asks another module, identified
                // by this GUID, to run its Refresh method through the inter-module invoker.
                categoryTreeView.RefreshTree(false);
                InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"), "Refresh");
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void cbCategorization_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // While SetViewMode runs, this handler is skipped because that method loads the
                // tree once at its end. Otherwise the chosen categorization becomes the tree's
                // filter and the tree is refreshed.
                if (loadingData == false)
                {
                    categoryTreeView.SelectedCategoryID = GetSelectedCategorization().IDLevel;
                    categoryTreeView.RefreshTree(false);
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Moves the selected node one place up among its siblings through the tree and then
        /// refreshes. The same handler is wired to the toolbar button and to the context menu item.
        /// </summary>
        private void tsbUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (categoryTreeView.SelectedNode == null)
                    return;
                categoryTreeView.MoveNodeInSameLevel(categoryTreeView.SelectedNode, categoryTreeView.SelectedNode.Index - 1);
                categoryTreeView.RefreshTree(false);
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsbDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (categoryTreeView.SelectedNode == null)
                    return;
                // Moves the selected node one place down among its siblings, the mirror of
                // tsbUp_Click.
                categoryTreeView.MoveNodeInSameLevel(categoryTreeView.SelectedNode, categoryTreeView.SelectedNode.Index + 1);
                categoryTreeView.RefreshTree(false);
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsmiExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Expand All and Collapse All act on the whole tree regardless of the selected
                // node.
                categoryTreeView.ExpandAll();
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        private void tsmiContractAll_Click(object sender, EventArgs e)
        {
            try
            {
                categoryTreeView.CollapseAll();
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

				/// <summary>
				/// Shared by the toolbar and context menu department items. It does nothing in
				/// read-only mode. Any exception from creating the node is shown as the
				/// operation-by-other-user warning and then logged.
				/// </summary>
				private void tsmiDepartment_Click(object sender, EventArgs e)
				{
					try
					{
						if (ReadOnly)
							return;
						categoryTreeView.DoCreateNewNode(EnumLevelType.Department);
					}
					catch (Exception exception)
					{
            StandardHTMLDialog.Show(
                InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_WARNING),
                InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_OPERATION_IS_PERFORMED_BY_OTHER_USER),
                MessageBoxButtons.OK);
            ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
          }
        }

				/// <summary>
				/// Same pattern as tsmiDepartment_Click, creating a categorization node.
				/// </summary>
				private void tsmiCategorization_Click(object sender, EventArgs e)
				{
					try
					{
            if (ReadOnly)
              return;
            categoryTreeView.DoCreateNewNode(EnumLevelType.Categorization);
          }
          catch (Exception exception)
          {
            StandardHTMLDialog.Show(
                InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_WARNING),
                InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_OPERATION_IS_PERFORMED_BY_OTHER_USER),
                MessageBoxButtons.OK);
            ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
          }
        }

				/// <summary>
				/// Same pattern, creating a category node. Afterwards another module, identified by
				/// its GUID, is asked to run RefreshCategory. That call is skipped if the creation
				/// throws.
				/// </summary>
				private void tsmiCategory_Click(object sender, EventArgs e)
				{
					try
					{
            if (ReadOnly)
              return;
            categoryTreeView.DoCreateNewNode(EnumLevelType.Category);
						InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), "RefreshCategory");
					}
					catch (Exception exception)
					{
						StandardHTMLDialog.Show(
								InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_WARNING),
								InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_OPERATION_IS_PERFORMED_BY_OTHER_USER),
								MessageBoxButtons.OK);
						ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
					}
				}

        /// <summary>
        /// Deletes all empty levels below the selected node inside one database transaction, after
        /// a confirmation, with a progress form. A summary of how many were deleted is shown at the
        /// end.
        /// </summary>
        private void tsmiDeleteAllEmptySubCategories_Click(object sender, EventArgs e)
        {
          if (ReadOnly)
            return;
					WaitFormHelper wait = new WaitFormHelper(InstanceInfo.Infrastructure, false);
					int counter = 0;
					try
					{
						// The first check avoids asking the question at all while another
						// transaction is active.
						if (CheckTransaction())
						{
							return;
						}
            if (StandardHTMLDialog.Show(
                InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETING),
                string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETE_ALL_EMPTY_SUB_CATEGORIES_MESSAGE), categoryTreeView.SelectedNode.Text),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
							// Checked again after the modal question, because another transaction
							// may have started while the dialog was open. A return here still
							// reaches the finally block, which refreshes the tree.
							if (CheckTransaction())
							{
								return;
							}
							// The transaction is opened only after both checks and the user's Yes,
							// and SearchAndDelete does all of its saves inside it.
							InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.BeginTransaction();
							wait.SetInfoLabel(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_VN_DELETE_CATEGORIES), categoryTreeView.SelectedNode.Text));
							// The bar's maximum is fixed at 100, and SearchAndDelete advances it
							// one step at a time.
							wait.SetProgressBarMaxValue(100);
							wait.SetProgressBarValue(0);
							wait.Show();
							SearchAndDelete(ref counter, wait);
							wait.Hide();
							InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.CommitTransaction();
							// Zero deletions produce the "nothing empty" information text, and any
							// other count produces the generic deleted-items text. Both are
							// formatted with counter.
							if (counter == 0)
							{
                StandardHTMLDialog.Show(
                  InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_WARNING),
                string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETE_ALL_EMPTY_SUB_CATEGORIES_INFO), counter.ToString()),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
							{
                StandardHTMLDialog.Show(
                  InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_WARNING),
									string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DNFV_DELETED_ITEMS), counter.ToString()),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
					catch (Exception exception)
					{
						// Any exception in the steps above, including the commit, rolls back the
						// transaction, closes the progress form and logs the error without
						// informing the user.
						InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
						wait.Hide();
						wait.Dispose();
						ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
					}
					finally
					{
						// The tree is refreshed on every exit path, including the early returns
						// and the error path.
						categoryTreeView.RefreshTree(false);
						if (wait != null) wait.Dispose();
					}

        }

        /// <summary>
        /// Deletes the selected level. The same handler serves the toolbar button, the context menu
        /// item and the Delete key. Read-only mode exits at once. A level with child levels needs a
        /// second confirmation, after which the level is marked deleted and saved.
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            try
            {
              if (ReadOnly)
                return;
              if (StandardHTMLDialog.Show(
                      InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETING),
                      string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_VN_DELETE_ITEM), categoryTreeView.SelectedNode.Text),
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
              {

                LevelCollection childLevels = categoryTreeView.GetSelectedLevel().ChildLevels;
                bool reallyDelete = true;
                // The second question appears only when the level has child levels, and answering
                // No cancels the whole delete.
                if (childLevels != null && childLevels.Count > 0)
                    reallyDelete = (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETING),
                       string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CONFIRM_DELETE_WITH_SUBITEMS), categoryTreeView.SelectedNode.Text),
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes);
                if (reallyDelete)
                {
                  Level tagItem = categoryTreeView.GetSelectedLevel() as Level;
                  tagItem.SignedAsDeleted(false);
                  try
                  {
                    tagItem.Save();
                  }
                  catch (ESQLError eSql)
                  {
                    // Known database refusals are recognised by an error token. The first three
                    // are looked for in the message and the immediate inner exception's message,
                    // the last two anywhere in the chain through ExceptionDeepSearch. The first
                    // token found picks the dialog, and any other ESQLError is rethrown to the
                    // outer catch, where it is only logged.
                    if (eSql.Message.Contains("EDELETELASTCATEGORIZATION") || (eSql.InnerException != null && eSql.InnerException.Message.Contains("EDELETELASTCATEGORIZATION")))
                    {
                      StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CANNOT_DELETE),
                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_LAST_CATEGORIZATION),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (eSql.Message.Contains("EDELETELASTDEPARTMENT") || (eSql.InnerException != null && eSql.InnerException.Message.Contains("EDELETELASTDEPARTMENT")))
                      StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CANNOT_DELETE),
                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_LAST_DEPARTMENT),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (eSql.Message.Contains("EDELETEPROFILELEVEL") || (eSql.InnerException != null && eSql.InnerException.Message.Contains("EDELETEPROFILELEVEL")))
                      StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CANNOT_DELETE),
                        InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CANNOT_DELETE_PROFILE_LEVEL),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (Quaretix.InShop.Misc.General.StaticFunctions.ExceptionDeepSearch(eSql, "EACTIVESAVERULEINCATEGORY"))
                      StandardHTMLDialog.Show(getText("captionErrorDeletingCategory"), getText("EACTIVESAVERULEINCATEGORY"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (Quaretix.InShop.Misc.General.StaticFunctions.ExceptionDeepSearch(eSql, "EACTIVESAVERULEINSUBCATEGORY"))
                      StandardHTMLDialog.Show(getText("captionErrorDeletingCategory"), getText("EACTIVESAVERULEINSUBCATEGORY"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                      throw eSql;
                  }
                  catch (EDeleteBuiltInObject builtInException)
                  {
                    // A built-in level cannot be deleted. The user sees the node's text in the
                    // message and the exception is also logged.
                    StandardHTMLDialog.Show(
                      InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CANNOT_DELETE),
                      string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_CANNOT_DELETE_BUILT_IN), categoryTreeView.SelectedNode.Text),
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ProtocolSender.Instance.LogException(builtInException, InstanceInfo.Infrastructure);
                  }
                  // Runs after a successful save and after any handled refusal. The tree is
                  // reloaded and selection moves to the first root node.
                  categoryTreeView.RefreshTree(false);
                  categoryTreeView.SelectedNode = categoryTreeView.Nodes[0];
                }
              }
            }
            catch (Exception exception)
            {
              ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// Looks up a text by key from the language manager for this control. When the
        /// infrastructure or its language manager is null, the key itself is returned and shown.
        /// </summary>
        private string getText(string key)
        {
          if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
            return InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
          else
            return key;
        }

        /// <summary>
        /// Opens the codebook edit form for the selected level and then broadcasts
        /// RefreshCategoryTree to the modules. The context menu Edit item and double click use this
        /// path, while the toolbar button and the keyboard use btnEdit_Click, which refreshes only
        /// the edited node.
        /// </summary>
        private void tsmiEdit_Click(object sender, EventArgs e)
        {
            try
            {
              if (ReadOnly)
                return;
              CodebookHelper.ShowEditFormForOneItem(categoryTreeView.GetSelectedLevel(), typeof(CategoriesCodebookEdit), typeof(CategoriesCodebookEdit).Name,
                                                    InstanceInfo.Infrastructure);
              InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "RefreshCategoryTree");
            }
            catch (Exception exception)
            {
              ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// A double click opens the same edit path as the context menu item, including its
        /// read-only check.
        /// </summary>
        private void categoryTreeView_DoubleClick(object sender, EventArgs e)
        {
          try
          {
            tsmiEdit_Click(sender, e);
          }
          catch (Exception exception)
          {
            ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
          }
        }

        /// <summary>
        /// The edit path used by the toolbar button and by Return or F2.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
          if (ReadOnly)
            return;
          try
          {
						// The node and level are captured before the modal form opens, so
						// RefreshLevel below updates that node with that level's primary key even
						// if the selection changes meanwhile.
						TreeNode node = categoryTreeView.SelectedNode;
						Level level = CategoryTreeView.GetSelectedLevel();
						CodebookHelper.ShowEditFormForOneItem(categoryTreeView.GetSelectedLevel(), typeof(CategoriesCodebookEdit), typeof(CategoriesCodebookEdit).Name,
																									InstanceInfo.Infrastructure);
						categoryTreeView.RefreshLevel(node, level.PrimaryKey);
					}
					catch (Exception exception)
					{
						ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
					}

				}

        /// <summary>
        /// Moves focus to the tree whenever the pointer enters the control. DrawNode and
        /// GetTreeNodeForeColor depend on focus, so this switches the selection from the unfocused
        /// outline to the filled highlight.
        /// </summary>
        private void CategoryTreeViewControl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (sender is UserControl)
                {
                    UserControl u = sender as UserControl;
                    categoryTreeView.Focus();
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Collects the products of the selected level and all its descendants into a manually
        /// filled collection and passes it to another module's CreateAuctions method. It runs only
        /// after a Yes to the confirmation and is skipped in read-only mode.
        /// </summary>
        private void tsmiAukroAddAuction_Click(object sender, EventArgs e)
        {

          if (ReadOnly)
            return;
          WaitFormHelper wait = new WaitFormHelper(InstanceInfo.Infrastructure, false);
          int counter = 0;
          try
          {
            ProductCollection allProductsInCategory = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "products");
            if (StandardHTMLDialog.Show(
                                            InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_DELETING),
                                            string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_AUKRO_ADD_ITEMS_FOR_CREATIN_AUCTION), categoryTreeView.SelectedNode.Text),
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
              wait.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString((int) LanguageManager.LanguageString.LS_PREPARING_DATA_ADD_AUCTIONS));
              wait.SetProgressBarMaxValue(100);
              wait.SetProgressBarValue(0);
              // The progress form is shown only while the product collection is built. The inner
              // finally hides it before the other module is called, even when building the
              // collection throws.
              wait.Show();
              try
              {
                allProductsInCategory = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "products");
                allProductsInCategory.ManuallyFilled = true;
                Level l = null;
                // A node's Tag can hold either a LevelTag or a TreeItem wrapping the level. Any
                // other Tag leaves the level null.
                if (categoryTreeView.SelectedNode.Tag is AVCategoryTreeView.LevelTag)
                  l = (categoryTreeView.SelectedNode.Tag as AVCategoryTreeView.LevelTag).Level;
                else if (categoryTreeView.SelectedNode.Tag is TreeItem)
                  l = (categoryTreeView.SelectedNode.Tag as TreeItem).Dataobject as Level;
                AddProductToCollectionForAuction(allProductsInCategory, l);
              }
              finally
              {
                wait.Hide();
              }
              InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}"), "CreateAuctions", allProductsInCategory);
            }
          }
          catch (Exception exception)
          {
            // On any failure the transaction is rolled back, the progress form is closed and
            // disposed, and the exception is logged. The finally block still refreshes the tree.
            InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
            wait.Hide();
            wait.Dispose();
            ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
          }
          finally
          {
            categoryTreeView.RefreshTree(false);
            if (wait != null) wait.Dispose();
          }

        }

        /// <summary>
        /// Depth-first walk that adds the level's own products before those of each child level, in
        /// collection order. For example, level A with products p1 and p2 and a child B holding p3
        /// adds p1, p2 and then p3.
        /// </summary>
        static void AddProductToCollectionForAuction(ProductCollection collection, Level level)
        {
          if (level != null)
          {
            Product p;
            for (int i = 0; i < level.ProductsInLevel.Count; i++)
            {
              p = level.ProductsInLevel[i] as Product;
              collection.Add(p);
            }
          }
          for (int i = 0; i < level.ChildLevels.Count; i++)
          {
            AddProductToCollectionForAuction(collection, level.ChildLevels[i] as Level);
          }
        }


        /// <summary>
        /// Runs each time the context menu opens. The auction item's text is rebuilt from a
        /// localized template using the name of the selected level, which comes from either kind of
        /// node Tag. Without a level, the text from the previous opening stays.
        /// </summary>
        private void categoriesContextMenu_Opened(object sender, EventArgs e)
        {
          if (categoryTreeView.SelectedNode != null && categoryTreeView.SelectedNode.Tag != null)
          {
            Level tagLevel = null;
            if (categoryTreeView.SelectedNode.Tag is AVCategoryTreeView.LevelTag)
              tagLevel = (categoryTreeView.SelectedNode.Tag as AVCategoryTreeView.LevelTag).Level;
            else if (categoryTreeView.SelectedNode.Tag is TreeItem)
            {
              tagLevel = (categoryTreeView.SelectedNode.Tag as TreeItem).Dataobject as Level;
            }
            if (tagLevel != null)
            {
              tsmiAukroAddAuction.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.LanguageString.LS_AUKRO_INSERT_ITEMS_FOR_AUCTIONS), tagLevel.Name);
            }
          }

        }

        #endregion

        /// <summary>
        /// Refreshes the tree. When clearCache is true, the cached level root is released first,
        /// the department combo is refilled with the previous choice restored by ID, and both combo
        /// IDs are pushed to the tree. The combo selection events raised during that refill can
        /// already refresh the tree before the final call.
        /// </summary>
        internal void RefreshTree(bool clearCache)
        {
          if (clearCache)
          {
            // the departments come from the level root, read again from the database
            InstanceInfo.Infrastructure.BusinessCore.ReleaseLevelRoot();
            LoadAvailableDepartments();
            Level l = GetSelectedDepartment();
            categoryTreeView.SelectedDepartmentID = l != null ? l.IDLevel : -1;
            l = GetSelectedCategorization();
            categoryTreeView.SelectedCategoryID = l != null ? l.IDLevel : -1;
          }
          // This final refresh always runs, with the same clearCache value that was passed in.
          CategoryTreeView.RefreshTree(clearCache);
        }
        /// <summary>
        /// Toggles whether levels without a parent are shown and reloads the tree. SetViewMode
        /// makes this item visible only in full view.
        /// </summary>
        private void tsMenuShowUnassignedCategories_Click(object sender, EventArgs e)
        {
          tsMenuShowUnassignedCategories.Checked = !tsMenuShowUnassignedCategories.Checked;
          CategoryTreeView.ShowLevelsWithoutParent = tsMenuShowUnassignedCategories.Checked;
          CategoryTreeView.RefreshTree(false);
        }
    }
}
