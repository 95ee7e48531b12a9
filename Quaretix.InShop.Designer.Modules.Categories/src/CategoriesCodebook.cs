/*
 * Lists the child levels of the catalogue in a grid next to a shared category tree view, with a
 * detail panel for the selected row, and lets the user add, edit, delete and alphabetically
 * reorder them. PrepareData picks the source list: the explicit SourceLevel, the root in full tree
 * view, or the tree's selected category. It then calls ShowCategoryDetail to fill the detail
 * panel. Editing goes through a MasterEditForm hosting a CategoriesCodebookEdit that receives the
 * same tree view. Deletion marks the chosen levels, saves the whole collection at once and turns
 * known database error codes into messages. The grid is virtual: CellValueNeeded supplies names
 * and records in langAttrState which name source it used, and PaintCellBitmap reads that field to
 * style the cell, so the two share state across calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Interfaces; 
using System.Data;
using System.Drawing;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules
{
    public class CategoriesCodebook : BaseCodebook
    {
        /// <summary>
        /// When set, PrepareData lists this level's children and ignores the tree view's mode and
        /// selection.
        /// </summary>
        private Quaretix.InShop.BusinessLayer.Level sourceLevel;

        /// <summary>
        /// Must be assigned before PrepareGUI and before PrepareData runs without a SourceLevel,
        /// since both dereference it without a null check.
        /// </summary>
        private AVCategoryTreeView categoryTreeView;
        public AVCategoryTreeView CategoryTreeView
        {
            get { return categoryTreeView; }
            set { categoryTreeView = value; }
        }

        public Quaretix.InShop.BusinessLayer.Level SourceLevel { get { return sourceLevel; } set { sourceLevel = value; } }

        /// <summary>
        /// Instantiated afresh for every edit form; GetMasterEditFormForEdit casts the instance to
        /// both UserControl and CategoriesCodebookEdit.
        /// </summary>
        private Type CLIENT_USER_CONTROL_TYPE = typeof(CategoriesCodebookEdit);

        /// <summary>
        /// Created lazily by the first ShowCategoryDetail call and reused for every later
        /// selection.
        /// </summary>
        private CategoryDetail categoryDetail;

        /// <summary>
        /// 0 means the name came from the selected language attributes, 1 from the default
        /// language, 2 from the placeholder text; written by CellValueNeeded and read by
        /// PaintCellBitmap.
        /// </summary>
        private int langAttrState = 0;

        public CategoriesCodebook()
        {
            ExportFileName = "LEVEL";
            ImportFileName = "LEVEL";
            InfoPanelPosition = InfoPanelPositionEnum.Bottom;
            InfoPanelVisible = true;
            this.HelpTopic = @"katalog\oddeleni.html";
        }

        /// <summary>
        /// Returns null when a Modify form for the same primary key is already open, after bringing
        /// that form forward; callers must check for null, as AddItem does.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            //Pokud je formulář již otevřen, aktivuje se a znovu nevzniká
            if (editorMode == EditorModes.Modify)
            {
                // The index addresses DataCollection, so it must be a valid position in the
                // current collection in Modify mode.
                MasterEditForm frm = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);

                if (frm != null)
                {
                    if (frm.WindowState == FormWindowState.Minimized) frm.WindowState = FormWindowState.Normal;
                    frm.Activate();
                    return null;
                }
            }

            MasterEditForm mef = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            mef.Codebook = this;
            mef.DataCollection = DataCollection;
          
            // In Add mode the index argument is never read, which is why AddItem can pass 0.
            if (editorMode != EditorModes.Add)
                mef.Index = index;

            mef.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

            ((CategoriesCodebookEdit)mef.ClientUserControl).CategoryTreeView = categoryTreeView;

            return mef;
        }

        public override void PrepareGUI()
        {
            // ReadOnly comes from the catalogue-change access right and later controls the sort
            // button's visibility and the tree view's read-only flag.
            ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");

            base.PrepareGUI();

            HeaderText = Infrastructure.LanguageManager.GetString(471); //Seznam oddělení aktuálního katalogu

            // PaintCellBitmap selects images by index 0 to 5; these match this order of addition
            // (shadow_cube_red, shadow_cube_orange, folder, folder_red, folder_blue, folder_bw)
            // only when the list is empty beforehand.
            base.ImageList.Images.Add(Properties.Resources.shadow_cube_red);
            base.ImageList.Images.Add(Properties.Resources.shadow_cube_orange);
            base.ImageList.Images.Add(Properties.Resources.folder);
            base.ImageList.Images.Add(Properties.Resources.folder_red);
            base.ImageList.Images.Add(Properties.Resources.folder_blue);
            base.ImageList.Images.Add(Properties.Resources.folder_bw);

            ToolStripButton tsBtnSort = new ToolStripButton("Seřadit podle abecedy");
            tsBtnSort.Click += new EventHandler(tsBtnSort_Click);
            tsBtnSort.Image = Properties.Resources.edit_sort_az.ToBitmap();
            tsBtnSort.ImageScaling = ToolStripItemImageScaling.None;
            ToolStrip.Items.Add(tsBtnSort);

            // Hiding the button is not the only guard; the click handler also returns early when
            // ReadOnly.
            tsBtnSort.Visible = !ReadOnly;

            this.categoryTreeView.ReadOnly = this.ReadOnly;
        }

        /// <summary>
        /// Sorts the basic collection's items by name ignoring case and saves each Level with
        /// Ordering set to its new position; for example "beta", "Alpha", "gamma" become Alpha 0,
        /// beta 1, gamma 2. Both this grid and the global tree are then refreshed.
        /// </summary>
        private void tsBtnSort_Click(object sender, EventArgs e)
        {
            if (ReadOnly) return;

            BaseBusinessObjectList bbos = base.DataCollection.BasicCollection.GetItems();
            bbos.Sort(new Comparison<BaseBusinessObject>(compareByName));

            for (int i = 0; i < bbos.Count; i++)
            {
                BaseBusinessObject bbo = bbos[i];
                if (bbo != null && bbo is Quaretix.InShop.BusinessLayer.Level)
                {
                    Quaretix.InShop.BusinessLayer.Level level = bbo as Quaretix.InShop.BusinessLayer.Level;
                    // Each level is prepared for update, changed and saved on its own, so one save
                    // runs per level rather than one for the collection.
                    level.PrepareForUpdate();
                    // Ordering uses the list position, which also counts non-Level items, so such
                    // items would leave gaps in the numbering.
                    level.Ordering = i;
                    level.Save();
                }
            }
            
            this.RefreshGrid();
            InstanceInfo.Instance.CategoryTreeViewControl.RefreshTree(true);
        }

        /// <summary>
        /// Items that are null or not a Level compare as equal to anything, leaving their relative
        /// position to the sort.
        /// </summary>
        private int compareByName(BaseBusinessObject item1, BaseBusinessObject item2)
        {
            if (item1 != null && item2 != null && item1 is Quaretix.InShop.BusinessLayer.Level && item2 is Quaretix.InShop.BusinessLayer.Level)
            {
                Quaretix.InShop.BusinessLayer.Level l1 = item1 as Quaretix.InShop.BusinessLayer.Level;
                Quaretix.InShop.BusinessLayer.Level l2 = item2 as Quaretix.InShop.BusinessLayer.Level;

                return string.Compare(l1.Name, l2.Name, true);
            }
            else
                return 0;
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Clears the cache first so edits made here are not hidden by cached data, then refreshes
        /// the tree, the base view and the grid, and finally rebuilds the data. Any exception is
        /// logged and swallowed, which can leave the refresh half done.
        /// </summary>
        public override void RefreshGrid()
        {
            try
            {
                //Vyprázdnění cache
                //Kvuli tomu, když se v codebookuCategories změní např. javascripty u produktu a vrátí se k DesignérFormu, aby se nepoužily javascripty z cache
                InstanceInfo.Infrastructure.CacheManager.ClearCache();	
            
				// InstanceInfo.Instance can be null here, so the tree refresh is skipped rather
				// than failing the grid refresh. With the cache the compact view's department list
				// is reloaded too (a department added meanwhile is offered).
				if (InstanceInfo.Instance != null) 
				{
				    InstanceInfo.Instance.CategoryTreeViewControl.RefreshTree(true);
				}
			
                base.Refresh();
                base.RefreshGrid();

                // Runs after the base refresh so the collection and detail panel are rebuilt last.
                this.PrepareData();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Chooses the list source: SourceLevel's children if set, the catalogue root's children in
        /// full view, otherwise the children of the tree's selected category.
        /// </summary>
        public override void PrepareData()
        {
            if (sourceLevel != null)
            {
                // The child list is refreshed before wrapping so the sorted collection reflects
                // current children.
                sourceLevel.ChildLevels.Refresh();
                DataCollection = new SortedCollection(sourceLevel.ChildLevels);
            }
            else
            {
                if (categoryTreeView.ViewMode == CategoryTreeViewMode.FullView)
                    DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetLevelRoot().ChildLevels);
                else
                {
                    Quaretix.InShop.BusinessLayer.Level level = Infrastructure.BusinessCore.GetLevel(categoryTreeView.SelectedCategoryID, true);
                    // Without a categorization (a department without one, a new shop) the root stands for
                    // the catalogue root, under which the editor adds a department (CreateNewItem).
                    DataCollection = new SortedCollection((level ?? Infrastructure.BusinessCore.GetLevelRoot()).ChildLevels);
                }
            }
            // Called on every data rebuild so the detail panel never shows an item from the
            // previous collection.
            ShowCategoryDetail();
        }

        /// <summary>
        /// Returns an empty caption while Infrastructure is null.
        /// </summary>
        public override string ModalWindowCaption
        {
            get {
                //Úroveň
                if (this.Infrastructure != null)
                    return Infrastructure.LanguageManager.GetString(470);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The finally block restores the default cursor even when loading the detail throws.
        /// </summary>
        public override void GridSelectionChanged()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.ShowCategoryDetail();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Only the first selected row is shown; with no selection the detail control receives
        /// null.
        /// </summary>
        private void ShowCategoryDetail()
        {
            if (categoryDetail == null)
            {
                categoryDetail = new CategoryDetail(Infrastructure);
                DetailClientArea.Controls.Add(categoryDetail);
                categoryDetail.Dock = DockStyle.Fill;
            }

            if (DataGrid.SelectedRows.Count > 0)
            {
                categoryDetail.ShowLevelDetails((Quaretix.InShop.BusinessLayer.Level)GetItemFromCollection(DataGrid.SelectedRows[0].Index), categoryTreeView);
            }
            else
                categoryDetail.ShowLevelDetails(null, categoryTreeView);
        }
        
        /// <summary>
        /// Asks once to confirm, then walks the selected rows, marks permitted levels as deleted
        /// and saves the collection in one call. Known database error codes become messages; the
        /// data is then reloaded either way.
        /// </summary>
        public override void DeleteItem(string message)
        {
            if (ReadOnly) return;

            //Potvrdit odstranění
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(70), message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) != DialogResult.Yes)
                return;

            Cursor.Current = Cursors.WaitCursor;

            WaitFormHelper progress = new WaitFormHelper(InstanceInfo.Infrastructure, false);

            try
            {
                try
                {
                    //Provadim odstraneni...
                    progress.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(526));
                    // The progress maximum is the number of selected rows, one step per row.
                    progress.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                    progress.Show();

                    DialogResult result;

                    // Rows whose level has children get a Yes/No/Cancel prompt. Cancel stops the
                    // loop, but rows already marked are still saved. No skips the row without
                    // advancing progress; for example, with three rows and No on the second,
                    // progress goes 1, then 3.
                    for (int i = 0; i <= DataGrid.SelectedRows.Count - 1; i++)
                    {
                        BaseBusinessObject item = (BaseBusinessObject)DataCollection[DataGrid.SelectedRows[i].Index];

                        //Zeptat se pokud jsou nejaci potomci na odstraneni vsech
                        result = DialogResult.Yes;
                        // Every item in the collection is assumed to be a Level; any other type
                        // would make this cast throw.
                        if (((Quaretix.InShop.BusinessLayer.Level)item).ChildLevels.Count > 0)
                        {
                            //Chcete odstranit úroveň ''{0}'' včetně podúrovní?
                            result = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(525), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2336), ((Quaretix.InShop.BusinessLayer.Level)item).Name), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        }

                        if (result == DialogResult.Cancel)
                        {
                            break;
                        }

                        if (result == DialogResult.Yes)
                        {
                            //pokud levl ma nekde napojeno nejake pravidlo pro ma, nesmi se to mazat
                            if (CanDeleteItem(item))
                            {
                                this.DeletingItem(item);
                                // Only marks the item; the database deletion happens in
                                // SaveCollection after the loop.
                                item.SignedAsDeleted(false);
                                // An edit form still open on the deleted item is force-closed so
                                // it cannot save it back.
                                MasterEditForm frm = GetOpenedMasterForm(item.PrimaryKey);

                                if (frm != null)
                                    frm.ForceClose();
                            }

                            progress.SetProgressBarValue(i + 1);
                        }
                    }
                    //pokud nenastala vyjimka je potreba provest mnozinovou operaci
                    DataCollection.SaveCollection(false);
                }
                catch (ESQLError ex)
                {
                    // The first three codes are searched in the message and one inner exception;
                    // the last two use ExceptionDeepSearch. Any other ESQLError is rethrown,
                    // passing through the finally block and skipping OnItemDeleted.
                    if(ex.Message.Contains("EDELETELASTCATEGORIZATION") || (ex.InnerException != null && ex.InnerException.Message.Contains("EDELETELASTCATEGORIZATION")))
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), InstanceInfo.Infrastructure.LanguageManager.GetString(2265), MessageBoxButtons.OK, MessageBoxIcon.Error); //Odstraňovaná úroveň je poslední úrovň ve struktuře
                    else if (ex.Message.Contains("EDELETELASTDEPARTMENT") || (ex.InnerException != null && ex.InnerException.Message.Contains("EDELETELASTDEPARTMENT")))
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), InstanceInfo.Infrastructure.LanguageManager.GetString(2266), MessageBoxButtons.OK, MessageBoxIcon.Error); //Odstraňovaná úroveň je poslední výběrová úroveň
                    else if (ex.Message.Contains("EDELETEPROFILELEVEL") || (ex.InnerException != null && ex.InnerException.Message.Contains("EDELETEPROFILELEVEL")))
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), InstanceInfo.Infrastructure.LanguageManager.GetString(2420), MessageBoxButtons.OK, MessageBoxIcon.Error); //Odstraňovaná úroveň je dimenze na některém z profilovacích pravidel
                    else if (Quaretix.InShop.Misc.General.StaticFunctions.ExceptionDeepSearch(ex, "EACTIVESAVERULEINCATEGORY", false, true, false, false, false, false, null))
                        StandardHTMLDialog.Show(getText("captionErrorDeletingCategory"), getText("EACTIVESAVERULEINCATEGORY"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (Quaretix.InShop.Misc.General.StaticFunctions.ExceptionDeepSearch(ex, "EACTIVESAVERULEINSUBCATEGORY", false, true, false, false, false, false, null))
                        StandardHTMLDialog.Show(getText("captionErrorDeletingCategory"), getText("EACTIVESAVERULEINSUBCATEGORY"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else throw ex;
                }
                catch (EDeleteBuiltInObject ex)
                {
                    // Raised when a built-in level is among those being deleted.
                    base.ShowMessageEDeleteBuiltIn();
                }
                // Reached after success or a handled error, so the grid is reloaded to show
                // whatever was actually saved.
                progress.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(527));

                this.DoPrepareData(false);
                DataGrid.Refresh();
                this.DoGridSelectionChanged();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                progress.Dispose();
            }

            // Runs only when no exception escaped the try block, and refreshes the tree to match.
            this.OnItemDeleted();
        }

        /// <summary>
        /// With the root selected the whole tree reloads; otherwise only the selected node's level
        /// is refreshed.
        /// </summary>
        public override void OnItemDeleted()
        {
            if (categoryTreeView.IsRootSelected())
                categoryTreeView.RefreshTree(false);
            else
                categoryTreeView.RefreshLevel(categoryTreeView.SelectedNode, new int[] { });
        }

        /// <summary>
        /// Opens a modeless Add form owned by the parent form. The ObjectAddedEvent subscription
        /// lets a newly added catalogue-type level get its first sub-level.
        /// </summary>
        public override void AddItem()
        {
            if (ReadOnly) return;

            MasterEditForm frm = this.GetMasterEditFormForEdit(EditorModes.Add, 0);
            if (frm == null)
                return;

            PrepareMasterEditForm(frm);

            frm.ObjectAddedEvent += new ObjectAddedDelegate(frm_ObjectAddedEvent);

            frm.Show(ParentForm);
        }

        /// <summary>
        /// Keeps the grid from taking focus while the tree view is editing, so an in-place edit
        /// there is not interrupted.
        /// </summary>
        protected override bool GridCanTakeFocus()
        {
            if (CategoryTreeView != null && CategoryTreeView.IsEditing)
            {
                return false;
            }
            else
                return base.GridCanTakeFocus();
        }

        //Dynamické obarvení gridu, specielni pripad nemuze byt v datasource
        protected override void PaintCellBitmap(Object sender, PaintCellBitmapEventArgs e)
        {
            // Errors are logged and not thrown, so one bad row cannot break grid painting.
            try
            {
                base.PaintCellBitmap(sender, e);

                Quaretix.InShop.BusinessLayer.Level l = (Quaretix.InShop.BusinessLayer.Level)this.GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex);

                if (l != null)
                {
                    // Icons are drawn only in the column displayed first. Type 3 gets image 0,
                    // type 2 image 1, and type 1 image 3, 4 or 2 depending on Hidden, then
                    // SaleForbidden; other types keep the base image.
                    if (base.DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0)
                    {
                        switch (l.Type)
                        {
                            case 3:
                                e.ImageIndex = 0;
                                e.ImageXPos = 6;
                                break;

                            case 2:
                                e.ImageIndex = 1;
                                e.ImageXPos = 6;
                                break;

                            case 1:
                                if (l.Hidden)
                                    e.ImageIndex = 3;
                                else if (l.SaleForbidden)
                                    e.ImageIndex = 4;
                                else
                                    e.ImageIndex = 2;
                                e.ImageXPos = 6;
                                break;
                        }

                    }
                    // A name not taken from the selected language greys the text and shows image 5
                    // in every column, overriding the Hidden and SaleForbidden styles; Hidden wins
                    // over SaleForbidden.
                    if (langAttrState != 0)
                    {
                        e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.FromArgb(90, 90, 90);
                        e.ImageIndex = 5;
                        e.ImageXPos = 6;
                    }
                    else if (l.Hidden)
                    {
                        e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(255, 240, 240);
                        e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Red;
                        e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
                    }
                    else if (l.SaleForbidden)
                    {
                        e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(248, 248, 248);
                        e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Navy;
                        e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// For the "name" column the value is the level's Name when selected language attributes
        /// exist, else the default-language name, else text 505. langAttrState is only updated
        /// here, so painting of other columns uses the state from the last name request.
        /// </summary>
        protected override void CellValueNeeded(Object sender, DataGridViewCellValueEventArgs e)
        {
            try
            { 
                // Nothing is supplied for an empty or null collection or a header row.
                if (e.RowIndex >= 0 && DataCollection != null && DataCollection.Count > 0)
                {
                    string val = string.Empty;

                    if (base.DataGrid.GridDefinition.Columns[e.ColumnIndex].Name.CompareTo("name") == 0)
                    { 
                        val = string.Empty;
                        Quaretix.InShop.BusinessLayer.Level level = (Quaretix.InShop.BusinessLayer.Level)this.GetItemFromCollection(e.RowIndex);
                        if (level.SelectedLevelLangAttrs != null)
                        {
                            val = level.Name;
                            langAttrState = 0;
                        }
                        else
                        {
                            Quaretix.InShop.BusinessLayer.LevelLangAttrs l = level.GetLevelLangAttrs(Infrastructure.DefaultLanguage.IDLanguage);
                            if (l != null)
                            {
                                val = l.Name;
                                langAttrState = 1;
                            }
                            else
                            {
                                val = Infrastructure.LanguageManager.GetString(505);
                                langAttrState = 2;
                            }
                        }
                        e.Value = val;
                    }
                    else
                        base.CellValueNeeded(sender, e);

                    // odsazeni na SirkaIkony násobku hloubky
                    if (DataGrid.Columns[e.ColumnIndex].DisplayIndex == 0)
                         e.Value = "        " + e.Value; 
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// The Add form is modeless, so AddItem returns before the user saves; the other module's
        /// RefreshCategory method is then called through the inter-module invoker.
        /// </summary>
        public override void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (ReadOnly) return;

                this.AddItem();
                
                InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), "RefreshCategory");
            }
            catch (EAccountHasNotRight ex)
            {
                // A missing right disables the Add button for the rest of the session before the
                // message is shown.
                btnAdd.Enabled = false;
                ShowMessageEAccountHasNotRight();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// When the added level has type 3, one sub-level named with text 531 is created and saved
        /// at once, and the tree view is refreshed. Errors are only logged.
        /// </summary>
        void frm_ObjectAddedEvent(BaseBusinessObject bbo)
        {
            try
            {
                if (bbo is Quaretix.InShop.BusinessLayer.Level)
                {
                    Quaretix.InShop.BusinessLayer.Level level = bbo as Quaretix.InShop.BusinessLayer.Level;
                    if (level.Type == 3) //katalog
                    {
                        Quaretix.InShop.BusinessLayer.Level newLevel = level.CreateSubLevel();
                        newLevel.Name = InstanceInfo.Infrastructure.LanguageManager.GetString(531); //Nová úroveň
                        newLevel.Save();
                        this.categoryTreeView.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, base.Infrastructure);
            }
        }
    }
}
