/*
 * Loads a category (a Level) into this control's widgets and writes edited values back before
 * saving. UpdateGUIData is the main load path. It fills the flags, the selected language's name,
 * descriptions, keywords, SEO fields, property kinds, images, banner and discounts, and it runs
 * again whenever the selected language changes or a language is added or deleted.
 * UpdateLanguageAttributeValues works the other way, for the selected language only, so it has to
 * run before the selection moves; that is why the language add and delete handlers call
 * LangAttrTextBoxLeave first. UpdateObject checks every language's name, copies the widgets onto
 * the Level, then saves the object, discounts, files and URL references in that order.
 */
namespace Quaretix.InShop.Designer.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Text;

    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.SQLFS;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.UrlReferences;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.Misc.Exceptions;
    

    /// <summary>
    /// Summary description for CategoriesCodebookEdit.
    /// </summary>
    public partial class CategoriesCodebookEdit : System.Windows.Forms.UserControl, IMasterEditControl
    {              
        #region Methods

        /// <summary>
        /// Returns with no item. The per-language block runs only when a language is selected; with
        /// none (-1) it calls AddLangAttrs for the active language instead. The file and discount
        /// block runs only when the level ID differs from lastLoadedImagesID, so switching language
        /// on the same level keeps the loaded files and discount objects. Images, banner, property
        /// kinds and discount values are redrawn on every call.
        /// </summary>
        private void UpdateGUIData()
        {
            if (actualItem == null) return;

            cbHidden.Checked = ActualItemObject.Hidden;
            cbSaleForbidden.Checked = ActualItemObject.SaleForbidden;

            // Refreshing the language tabs from the current collection comes before reading the
            // selected ID, so the check below sees the level's actual languages.
            if (ActualItemObject.LevelLangAttrs != null) tbLangAttrs.RefreshLanguages(ActualItemObject.LevelLangAttrs);

            if (tbLangAttrs.GetSelectedLanguageID() == -1)
            {
                AddLangAttrs(infrastructure.ActiveLanguage);
            }
            else
            {
                this.leCategoryName.Enabled = true;

                // This lookup can return null. Then the name, descriptions and keywords keep
                // whatever the controls held before, while SEO data, URL references and own fields
                // still load below.
                LevelLangAttrs ourLanguageAttributes = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());

                if (ourLanguageAttributes != null)
                {
                    leCategoryName.Text = ourLanguageAttributes.Name;

                    // set description
                    HtmlImageHelper imgHelper = new HtmlImageHelper(this.ActualItemObject, this.infrastructure, this.tbLangAttrs.GetSelectedLanguage(), this._fileLog);
                    // Description images are written to the temp directory, and both editors get
                    // their image list and image root before their XHTML body is assigned.
                    EnsurePrevDescriptionImages(imgHelper);
                    string tmpDir = infrastructure.DesignerPaths.Temp;
                    imgHelper.SaveImagesToDir(tmpDir);

                    this.wysiwygEditorDescription.LocalImages = imgHelper.GetDescriptionPictures();
                    this.wysiwygEditorDescription.LocalImagesRoot = tmpDir;

                    this.wysiwygEditorEnhancedDescription.LocalImages = imgHelper.GetEnhancedDescriptionPictures();
                    this.wysiwygEditorEnhancedDescription.LocalImagesRoot = tmpDir;

                    debug("reading Description: " + ourLanguageAttributes.Description);
                    debug("--------------------------------------");
                    this.wysiwygEditorDescription.XhtmlBodyCode = ourLanguageAttributes.Description;

                    debug("reading EnhancedDescription: " + ourLanguageAttributes.EnhancedDescription);
                    debug("--------------------------------------");
                    this.wysiwygEditorEnhancedDescription.XhtmlBodyCode = ourLanguageAttributes.EnhancedDescription;

                    this.wysiwygEditorDescription.Enabled = true;
                    this.wysiwygEditorEnhancedDescription.Enabled = true;

                    // keywords
					this.lbKeyWords.BeginUpdate();
					// BeginUpdate is paired with EndUpdate in finally, so the list box leaves
					// update mode even if the split or AddRange throws.
					try
					{
						this.lbKeyWords.Items.Clear();
						// Keywords are stored as one comma-separated string. RemoveEmptyEntries
						// drops blanks but nothing is trimmed: "a,,b," gives "a" and "b", while
						// "a, b" gives "a" and " b".
						this.lbKeyWords.Items.AddRange(ourLanguageAttributes.Keywords.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
					}
					finally
					{
						this.lbKeyWords.EndUpdate();
					}
					this.lbKeyWords.Enabled = true;
                    
                    this.ownfields.RefreshLangData(ourLanguageAttributes);
                    UpdateKeywordButtons();
                }
                
                this.ShowSEOData();
                LoadUrlReferenceControl();

                // Own fields load their level-wide data after their language data was refreshed
                // above.
                this.ownfields.LoadData(this.actualItem as ISObjectBase);
            }

            // Runs for a new level and is skipped while only the language changes on the same
            // level.
            if (lastLoadedImagesID != ActualItemObject.IDLevel)
            {
                // Loads the files attached to this category level; ShowImagesInListBox and
                // ShowBanner then look files up by ID in this set.
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Category, ActualItemObject.IDLevel);
                lastLoadedImagesID = ActualItemObject.IDLevel;

                // discount
                Role role = infrastructure.BusinessCore.GetRole(EnumRole.Customer);
                customerRole = role;
                guestAccount = infrastructure.BusinessCore.GetAnonymousAccount();
                // Both discount fields are reset before reloading. GetGuestDiscount returns the
                // cached guestDiscount when it is not null, so without this reset the previous
                // level's guest discount would be shown again.
                customerRoleDiscount = null;
                guestDiscount = null;

				// A level whose total save state is New is not queried, so its customer role
				// discount stays null and is shown as 0 below.
				if (ActualItemObject.GetTotalSaveState() != EnumSaveState.New)
                    customerRoleDiscount = role.RightsHolder.GetSpecialDiscountForLevel(ActualItemObject);

                guestDiscount = GetGuestDiscount();
                LoadDiscountsForAccounts();
                LoadDiscountsForAccountGroups();
            }

            this.ShowImagesInListBox();
            this.ShowBanner();

            
            // show property kinds
            this.ShowPropertyKinds();
            
            // A missing discount object is shown as 0 in the editor, for both the customer role
            // and the guest.
            if (customerRoleDiscount != null)
                this.ceDiscount.Value = customerRoleDiscount.Value;
            else
                this.ceDiscount.Value = 0;

            if (guestDiscount != null)
                this.ceGuestDiscount.Value = guestDiscount.Value;
            else
                this.ceGuestDiscount.Value = 0;


            // product save rules - load data
            if (this.IsProductSaveRulesEnabled == true)
            {                
                // The rules owner is set before the rules themselves, and only when the product
                // save rules feature is enabled.
                this.productSaveRulesControl1.RulesOwner = this.ActualItemObject;
                this.productSaveRulesControl1.Rules = this.ActualItemObject.ProductSaveRules;
            }
        }
        /// <summary>
        /// Unchecks every item and refills the list, then walks the level's kinds in stored order
        /// and moves each one to position i and checks it. The checked kinds therefore end up at
        /// the top in the object's order. Example: list [A,B,C] with actual kinds [C]; C is found
        /// at index 2 ≠ 0, removed, and inserted and checked at 0, giving [C,A,B]. A kind not
        /// defined in EnumPropertyKind is inserted as a raw short.
        /// </summary>
        private void ShowPropertyKinds()
        {
            clPropertyKinds.BeginUpdate();
            try
            {
                //uncheck all items
                for (int i = 0; i < this.clPropertyKinds.Items.Count; i++)
                {
                    this.clPropertyKinds.SetItemChecked(i, false);
                }

                //add deleted kinds
                this.fillPropertyKinds();

                short[] actualKinds = getActualPropertyKinds();

                if (actualKinds != null)
                {
                    for (int i = 0; i < actualKinds.Length; i++)
                    {
                        short kind = actualKinds[i];
                        int index = getKindIndex(kind);
                        // A kind already at its target position only needs its check mark.
                        if (index != i)
                        {
                            if (index != -1)
                            {
                                clPropertyKinds.Items.RemoveAt(index);
                                if (Enum.IsDefined(typeof(EnumPropertyKind), Convert.ToInt32(kind)))
                                    clPropertyKinds.Items.Insert(i, (EnumPropertyKind)kind);
                                else
                                    clPropertyKinds.Items.Insert(i, kind);
                                clPropertyKinds.SetItemChecked(i, true);
                            }
                            else
                            {
                                // A kind missing from the list is added only when it is positive;
                                // zero or negative kinds are skipped and stay unchecked.
                                if (kind > 0)
                                {
                                    if (Enum.IsDefined(typeof(EnumPropertyKind), Convert.ToInt32(kind)))
                                        clPropertyKinds.Items.Insert(i, (EnumPropertyKind)kind);
                                    else
                                        clPropertyKinds.Items.Insert(i, kind);
                                    clPropertyKinds.SetItemChecked(i, true);
                                }
                            }
                        }
                        else
                        {
                            clPropertyKinds.SetItemChecked(i, true);
                        }
                    }
                }
            }
            finally
            {
                clPropertyKinds.EndUpdate();
            }
        }

        /// <summary>
        /// Linear scan that compares only items boxed as EnumPropertyKind or short; items of other
        /// types are skipped. Returns -1 when no item matches.
        /// </summary>
        private int getKindIndex(short kind)
        {
            for (int i = 0; i < this.clPropertyKinds.Items.Count; i++)
            {
                if (clPropertyKinds.Items[i] is EnumPropertyKind || clPropertyKinds.Items[i] is short)
                {
                    short tmp = ToShort(clPropertyKinds.Items[i]);
                    if (tmp == kind) return i;
                }

            }
            return -1;
        }

        /// <summary>
        /// Accepts boxed int, short or any enum, and converts through Int32 so that enums convert
        /// too. Convert.ToInt16 throws OverflowException outside the short range (e.g. 40000), and
        /// any other type gets InvalidCastException.
        /// </summary>
        private short ToShort(object item)
        {
            if (item is Int32 || item is Int16 || item is Enum)
                return Convert.ToInt16(Convert.ToInt32(item));
            else
                throw new InvalidCastException();
        }
        /// <summary>
        /// Collects the checked items in display order, so the array follows the list's
        /// top-to-bottom order; it is empty when nothing is checked.
        /// </summary>
        private short[] acceptPropertyKinds()
        {
            List<short> retVal = new List<short>();
            for (int i = 0; i < this.clPropertyKinds.CheckedItems.Count; i++)
            {
                short kind = ToShort(clPropertyKinds.CheckedItems[i]);
                retVal.Add(kind);
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Returns null, not an empty array, when there is no item or it has no kinds;
        /// ShowPropertyKinds checks for this null.
        /// </summary>
        private short[] getActualPropertyKinds()
        {
            if (this.ActualItemObject != null && ActualItemObject.PropertyKinds.Count > 0)
            {
                short[] retVal = ActualItemObject.PropertyKinds.KindsToArray();

                return retVal;
            }
            return null;
        }

        /// <summary>
        /// The external category fields belong to the whole level, so they are filled whatever
        /// language is selected. With no language selected, the per-language SEO fields are cleared
        /// and mostly disabled. Otherwise they come from the selected language's attributes.
        /// </summary>
        private void ShowSEOData()
        {
            if (ActualItemObject.LevelLangAttrs != null) tbLangAttrs.RefreshLanguages(ActualItemObject.LevelLangAttrs);

            // SEO
            this.tbGoogleCategory.Text = ActualItemObject.ExternalCategoryForGoogleCZ;
            tbGoogleSKCategory.Text = ActualItemObject.ExternalCategoryForGoogleSK;
            tbHeurekaCategory.Text = ActualItemObject.ExternalCategoryForHeurekaCZ;
            tbHeurekaSKCategory.Text = ActualItemObject.ExternalCategoryForHeurekaSK;
            tbZboziCZCategory.Text = ActualItemObject.ExternalCategoryForZboziCZ;

            if (tbLangAttrs.GetSelectedLanguageID() == -1)
            {
                tbFriendlyName.Text = string.Empty;
                tbTitle.Text = string.Empty;
                tbOldUrl.Text = string.Empty;

                tbFriendlyName.Enabled = false;
                tbTitle.Enabled = false;
                tbOldUrl.Enabled = false;

                tbPageDescription.Text = string.Empty;
                
                chbFriendlyNameEnabled.Checked = false;
                this.chbTitleEnabled.Checked = false;
            }
            else
            {
                LevelLangAttrs ourLanguageAttributes = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());

                tbFriendlyName.Text = ourLanguageAttributes.FriendlyName;

                // The enable check box follows the stored value: an empty Title leaves it
                // unchecked and the title box disabled, though the text is still assigned.
                // FriendlyName below follows the same rule.
                this.chbTitleEnabled.Checked = ourLanguageAttributes.Title != string.Empty;
                tbTitle.Enabled = this.chbTitleEnabled.Checked;
                tbOldUrl.Enabled = true;

                tbTitle.Text = ourLanguageAttributes.Title;
                tbOldUrl.Text = ourLanguageAttributes.OldUrl;
            
                tbPageDescription.Text = ourLanguageAttributes.PageDescription;

                chbFriendlyNameEnabled.Checked = ourLanguageAttributes.FriendlyName != string.Empty;
                this.tbFriendlyName.Enabled = this.chbFriendlyNameEnabled.Checked;
            }
        }

        /// <summary>
        /// Reloads the accounts with a special discount on this level, leaving out the anonymous
        /// guest account because its discount is edited through ceGuestDiscount. Needs guestAccount
        /// to be set, which UpdateGUIData does first. Pending deletions are dropped, so deletes
        /// marked for an earlier level are not carried over.
        /// </summary>
        private void LoadDiscountsForAccounts()
        {
            AccountCollection accounts = ((Level)this.actualItem).GetAccountsWithSpecialDiscount();

            this.accountDiscounts.Clear();
            for (int i = 0; i <= accounts.Count - 1; i++)
            {
                if (accounts[i].PrimaryKey != guestAccount.PrimaryKey)
                    this.accountDiscounts.Add(accounts[i]);
            }

            this.accountDiscountsDeleted.Clear();
            RefreshDataInGridAccountDiscounts();
        }
        /// <summary>
        /// Refresh data in account discounts grid.
        /// </summary>
        private void RefreshDataInGridAccountDiscounts()
        {
            // Either branch repaints the grid: a changed RowCount resizes it, and an equal count
            // (e.g. 3 old rows, 3 new discounts) still gets Invalidate so the new values show.
            if (accountDiscounts.Count != dgAccountDiscount.RowCount)
            {
                dgAccountDiscount.RowCount = accountDiscounts.Count;
            }
            else dgAccountDiscount.Invalidate();
        }
        /// <summary>
        /// Same reload as for accounts, but no group is filtered out.
        /// </summary>
        private void LoadDiscountsForAccountGroups()
        {
            AccountGroupCollection accounts = ((Level)this.actualItem).GetAccountGroupsWithSpecialDiscount();

            this.accountGroupDiscounts.Clear();
            for (int i = 0; i <= accounts.Count - 1; i++)
            {
                this.accountGroupDiscounts.Add(accounts[i]);
            }
            this.accountGroupDiscountsDeleted.Clear();
            RefreshDataInGridAccountGroupDiscounts();
        }
        /// <summary>
        /// Refresh data in account group discounts data grid
        /// </summary>
        private void RefreshDataInGridAccountGroupDiscounts()
        {
            if (accountGroupDiscounts.Count != dgAccountGroupDiscount.RowCount)
            {
                dgAccountGroupDiscount.RowCount = accountGroupDiscounts.Count;
            }
            else dgAccountGroupDiscount.Invalidate();
        }

        /// <summary>
        /// Fetches the anonymous account on first use. Returns the cached discount when one is set,
        /// otherwise queries the guest's rights for this level, which may give null; UpdateGUIData
        /// then shows 0.
        /// </summary>
        private Discount GetGuestDiscount()
        {
            if (guestAccount == null)
                guestAccount = infrastructure.BusinessCore.GetAnonymousAccount();

            if (guestDiscount == null)
                return guestAccount.RightsHolder.GetSpecialDiscountForLevel(ActualItemObject);
            else
                return guestDiscount;
        }

        /// <summary>
        /// Adds a new special discount for this level to the guest's rights and returns it. Throws
        /// when no anonymous account can be obtained.
        /// </summary>
        private Discount CreateGuestDiscount()
        {
            if (guestAccount == null)
                guestAccount = infrastructure.BusinessCore.GetAnonymousAccount();

            if (guestAccount == null)
                throw new Exception("Guest account is null!");

            return guestAccount.RightsHolder.AddSpecialDiscountForLevel(ActualItemObject);
        }

        /// <summary>
        /// Clears the banner picture and, if the selected language names a banner file, looks it up
        /// among the loaded files. A file that is not found becomes an empty SQLFile with
        /// DataAssigned false, and the delete button is disabled. It tries the full image first and
        /// then the thumbnail, and sizes the picture box to whichever image it got.
        /// </summary>
        private void ShowBanner()
        {
            pbBanner.Image = null;
            LevelLangAttrs ourLanguageAttributes = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)this.actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());

            if (ourLanguageAttributes != null)
            {
                if (!string.IsNullOrEmpty(ourLanguageAttributes.IDBanner))
                {

                    SQLFile banner = null;

                    banner = sqlFileSystem.GetFileByID(ourLanguageAttributes.IDBanner);

                    btnDeleteBanner.Enabled = banner != null;

                    if (banner == null)
                    {
                        banner = new SQLFile();
                        banner.DataAssigned = false;
                    }

                    pbBanner.Image = banner.GetImageAsImage();
                    if (pbBanner.Image != null)
                    {
                        pbBanner.Height = pbBanner.Image.Height;
                        pbBanner.Width = pbBanner.Image.Width;
                    }
                    else
                    {
                        // When no full image could be built, the link label is shown only for SWF
                        // banners, with the banner text.
                        linkLabel1.Visible = (banner.ImageType == (short)EnumImageType.SWF);
                        linkLabel1.Text = ourLanguageAttributes.Banner;
                        pbBanner.Image = banner.GetThumbnailAsImage();
						if (pbBanner.Image != null)
						{
							pbBanner.Height = pbBanner.Image.Height;
							pbBanner.Width = pbBanner.Image.Width;
						}
                    }
                }
            }

            // With no image at all, the picture box is sized to the panel minus the toolbar's
            // dimensions.
            if (pbBanner.Image == null)
            {
                pbBanner.Height = pBanner.Height - tsBanner.Height;
                pbBanner.Width = pBanner.Width - tsBanner.Width;
            }
            // ShowImagesInListBox sets this same button earlier in UpdateGUIData using the old
            // banner state; this later assignment uses the banner just loaded, so it is the one
            // that counts.
            btnDeletePicture.Enabled = (ActualItemObject.Thumbnail != string.Empty || ActualItemObject.Picture != string.Empty) || pbBanner.Image != null;
        }

        /// <summary>
        /// Adds a single item that pairs the thumbnail and the big picture, and only when at least
        /// one ID is non-empty. A missing file is replaced by an empty placeholder, so the item
        /// always gets two SQLFile objects, while each delete button shows whether its file really
        /// exists. With both IDs empty, the list is empty and those two buttons keep their previous
        /// state.
        /// </summary>
        private void ShowImagesInListBox()
        {
            imageListBox.BeginUpdate();
            try
            {
                imageListBox.Items.Clear();

                if (((Level)this.actualItem).IDThumbnail != string.Empty || ((Level)this.actualItem).IDPicture != string.Empty)
                {
                    SQLFile thumbnail = null;
                    SQLFile bigImage = null;

                    if (((Level)this.actualItem).IDThumbnail != string.Empty)
                    {
                        thumbnail = sqlFileSystem.GetFileByID(((Level)this.actualItem).IDThumbnail);
                    }

                    if (((Level)this.actualItem).IDPicture != string.Empty)
                    {
                        bigImage = sqlFileSystem.GetFileByID(((Level)this.actualItem).IDPicture);
                    }

                    btnDeleteThumbnail.Enabled = thumbnail != null;
                    btnDeleteBigPicture.Enabled = bigImage != null;

                    if (thumbnail == null)
                    {
                        thumbnail = new SQLFile();
                        thumbnail.DataAssigned = false;
                    }

                    if (bigImage == null)
                    {
                        bigImage = new SQLFile();
                        bigImage.DataAssigned = false;
                    }

                    ImageListBoxItem retVVal = new ImageListBoxItem(thumbnail, bigImage);
                    imageListBox.Items.Add(retVVal);
                }

                btnDeletePicture.Enabled = (ActualItemObject.Thumbnail != string.Empty || ActualItemObject.Picture != string.Empty) || pbBanner.Image != null;
            }
            finally
            {
                imageListBox.EndUpdate();
            }
        }

        public bool IsURL(string dummy)
        {
            return dummy.ToLower().StartsWith("http:");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get/Set actual item for master edit form.
        /// </summary>
        public BaseBusinessObject ActualItem
        {
            get
            {
                return actualItem;
            }
            set
            {
                actualItem = value;
            }
        }

        /// <summary>
        /// Get or set actual object.
        /// </summary>
        public Level ActualItemObject
        {
            // The cast throws InvalidCastException if actualItem is set to some other business
            // object; null passes through as null.
            get { return (Level)actualItem; }
            set { actualItem = value; }
        }        

        /// <summary>
        /// Update object
        /// </summary>
        /// <param name="showMessage">Indicates if user should be notoified about saved state by message box. </param>
        /// <param name="checkVersion"></param>
        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // Read-only mode returns false without saving. Editor content is copied back into the
            // language attributes only when an editor reports changed code.
            if (this.ReadOnly) return false;
            debug("UpdateObject: start");

            // let's try to save also lang attrs            
            if (this.wysiwygEditorDescription.IsCodeChanged || this.wysiwygEditorEnhancedDescription.IsCodeChanged)
                this.UpdateLanguageAttributeValues();

            // When the user answers No, the method returns true without saving anything.
            if (showMessage && dataChanged == true)
            {
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(69), infrastructure.LanguageManager.GetString(68), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.No)
                    return true;
            }

            // Every language must have a non-blank name. The first offender is selected and the
            // name box focused, and false is returned before anything is copied onto the Level.
            for (int i = 0; i <= ((Level)this.actualItem).LevelLangAttrs.Count - 1; i++)
            {
                if (((Level)this.actualItem).LevelLangAttrs[i].Name.Trim() == string.Empty)
                {
                    StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(267), string.Format(infrastructure.LanguageManager.GetString(528), ((Level)this.actualItem).LevelLangAttrs[i].Language.Name), MessageBoxButtons.OK, MessageBoxIcon.Stop, infrastructure.LanguageManager);
                    this.tbLangAttrs.SelectLanguage(((Level)this.actualItem).LevelLangAttrs[i].Language.IDLanguage);

                    this.leCategoryName.Focus();
                    return false;
                }
            }

            ((Level)this.actualItem).Hidden = cbHidden.Checked;
            ((Level)this.actualItem).SaleForbidden = cbSaleForbidden.Checked;

            //update properties kind in categories
            short[] kinds = acceptPropertyKinds();
            // Replaces the level's property kinds with the checked items from the list.
            ActualItemObject.PropertyKinds.UpdateByArray(kinds);

            // update additional fields
            this.ownfields.UpdateObject(this.actualItem as ISObjectBase);

            try
            {
                // Order matters: the object is saved first, then discounts, then files. In insert
                // mode the files receive IDLevel only after Save, and ApplyChanges writes them
                // with that value.
                actualItem.Save(checkVersion);                
                this.SaveDisounts();
                                
                if (this.editorMode == EditorModes.InsertNew)
                {
                    // set also parent id to sqlfiles list
                    foreach (SQLFile file in this.sqlFileSystem.Files)
                        file.SubLevelID = this.ActualItemObject.IDLevel;
                }

                this.sqlFileSystem.ApplyChanges();
                                
                this.urlReferenceControl.SaveData();

                if (this._insertedFiles != null)
                    this._insertedFiles.Clear();

                this.removeUnusedDescriptionImages();

                // The changed flag is cleared only after every save step succeeded; any exception
                // other than EObjectOldVersion leaves it set and propagates.
                dataChanged = false;
                return true;
            }
            catch (EObjectOldVersion)
            {
                // On a version conflict, Yes retries the whole update with checkVersion false; No
                // reloads the item through the master form and returns false.
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(204), infrastructure.LanguageManager.GetString(205), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    return this.UpdateObject(showMessage, false);
                }
                else
                {
                    this.masterEditForm.RefreshActualItem();
                    return false;
                }
            }
        }

        /// <summary>
        /// Determine if data in form had changed.
        /// </summary>
        public bool IsDataChanged
        {
            get
            {
                return dataChanged;
            }
        }

        /// <summary>
        /// Get reference to instance.
        /// </summary>
        public UserControl ClientUserControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Indicates if new object or modify exitsing one
        /// </summary>
        public EditorModes EditorMode
        {
            get { return editorMode; }
            set { editorMode = value; }
        }

        /// <summary>
        /// Get/Set master edit form (adapter).
        /// </summary>
        public IMasterEditForm	MasterEditForm
        {
            // Write-only; UpdateObject and CreateNewItem use this reference.
            set { this.masterEditForm = value; }
        }

        /// <summary>
        /// Create new item which will be placed to collection of items.
        /// </summary>
        /// <returns>New created item or null if operation wasn't successful.</returns>
        public BaseBusinessObject CreateNewItem()
        {
            // In full view the selected level becomes the parent. In tree mode a selected root is
            // turned into a parent through GetLevel with SelectedCategoryID, and any other
            // selection uses the selected level. A null parent creates a root level, and the new
            // level starts with one language entry for the active language.
            Level parentLevel;

                if (((CategoriesCodebook)this.masterEditForm.objCodebook).CategoryTreeView.ViewMode == CategoryTreeViewMode.FullView)
                parentLevel = ((CategoriesCodebook)this.masterEditForm.objCodebook).CategoryTreeView.GetSelectedLevel();
            else
            {
                //in tree mode view, when root is selected, add new root level
                if (((CategoriesCodebook)this.masterEditForm.objCodebook).CategoryTreeView.IsRootSelected())
                    parentLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevel(((CategoriesCodebook)this.masterEditForm.objCodebook).CategoryTreeView.SelectedCategoryID, false);
                else
                parentLevel = ((CategoriesCodebook)this.masterEditForm.objCodebook).CategoryTreeView.GetSelectedLevel();
            }

            Level newLevel;
            if (parentLevel == null)
                newLevel = this.infrastructure.BusinessCore.CreateRootLevel();
            else
                newLevel = parentLevel.CreateSubLevel();

            // Set default language attributes                    
            newLevel.AddNewLanguageAttrs(this.infrastructure.ActiveLanguage);
            return newLevel;
        }

        /// <summary>
        /// Default focused control.
        /// </summary>
        public void FocusDefaultControl()
        {
            this.leCategoryName.Focus();
        }

        /// <summary>
        /// Refresh item in tab dialog or in top codebook list.
        /// </summary>
        /// <param name="index">Index of item in collection.</param>
        /// <param name="dataCollection">Reference to collection.</param>
        public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            // Returns true without refreshing when no tree view is attached. Otherwise it
            // refreshes the whole tree for a selected root, or only the selected node, and returns
            // false.
            if (this.categoryTreeView == null) return true;
            if (this.categoryTreeView.IsRootSelected())
                this.categoryTreeView.RefreshTree(false);
            else
                this.categoryTreeView.RefreshLevel(this.categoryTreeView.SelectedNode);
            
            return false;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Switching language reloads the widgets, which would set dataChanged; the saved value is
        /// restored afterwards, so a plain language switch never marks the form as changed.
        /// </summary>
        private void tbLangAttrs_OnLanguageChanged(object sender, EventArgs e)
        {
            if (this.ReadOnly) return;

            // optimize performance of designer, don't change dataChanged if it was false
            bool tmpDataChanged = dataChanged; 

            if (this.ownfields != null) this.ownfields.UpdateLangAttrs();

            UpdateGUIData();
            dataChanged = tmpDataChanged;
        }

        private void ownfields_datachanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// Marks the form changed and copies the current editor values into the selected language's
        /// attributes.
        /// </summary>
        private void ownfields_OnLangAttrsChanged(object sender, EventArgs e)
        {
            DataChanged();
            UpdateLanguageAttributeValues();
        }     
   
        /// <summary>
        /// Flushes the current language's edits before the selection dialog opens. Attributes for
        /// languages that no longer exist are removed even if the dialog is cancelled. A cancelled
        /// dialog returns before TextBoxTextChanged; an existing language is just selected, and a
        /// new one gets attributes, refreshed tabs and the selection.
        /// </summary>
        private void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
        {
            this.LangAttrTextBoxLeave(sender, e);
            List<BaseBusinessObject> newLanguage = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), this.infrastructure, this.invoker);
            
            this.DeleteDeletedLanguages();
            
            if (newLanguage.Count == 0) return;                       
            if (tbLangAttrs.LanguageExists(((Language)newLanguage[0]).IDLanguage) == true)
            {
                this.tbLangAttrs.SelectLanguage(((Language)newLanguage[0]).IDLanguage);
                UpdateGUIData();
                this.leCategoryName.Focus();
            }
            else
            {
                this.ActualItemObject.AddNewLanguageAttrs((Language)newLanguage[0]);
                this.tbLangAttrs.RefreshLanguages(this.ActualItemObject.LevelLangAttrs);
                this.tbLangAttrs.SelectLanguage(((Language)newLanguage[0]).IDLanguage);
                UpdateGUIData();
                this.leCategoryName.Focus();
            }
            TextBoxTextChanged(sender, e);
        }

        /// <summary>
        /// Trims the name box before copying it into the attributes, so surrounding spaces are not
        /// stored.
        /// </summary>
        private void LangAttrTextBoxLeave(object sender, EventArgs e)
        {
            this.leCategoryName.Text = this.leCategoryName.Text.Trim();
            
            this.UpdateLanguageAttributeValues();
        }

        /// <summary>
        /// Writes the name, both descriptions, keywords and own fields into the selected language's
        /// attributes. Does nothing with no item, or when the selection has no attributes.
        /// </summary>
        private void UpdateLanguageAttributeValues()
        {
            this.debug("UpdateLanguageAttributeValues");
            if (this.actualItem != null)
            {
                LevelLangAttrs ourLanguageAttributes = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute((this.ActualItemObject).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                
                if (ourLanguageAttributes != null)
                {
                    ourLanguageAttributes.Name = leCategoryName.Text;

                    this.debug("..updating Descripton by Wysiwyg editor");
                    string tmpDescription = this.getXhtmlBody(this.wysiwygEditorDescription);
                    ourLanguageAttributes.Description = tmpDescription;

                    this.debug("..updating EnhancedDescripton by Wysiwyg editor");
                    string tmpEnhDescription = this.getXhtmlBody(this.wysiwygEditorEnhancedDescription);
                    ourLanguageAttributes.EnhancedDescription = tmpEnhDescription;

                    ourLanguageAttributes.Keywords = GetKeywords();
                    this.ownfields.UpdateLanguageAttributeValues(ourLanguageAttributes);
                }
            }
        }

        /// <summary>
        /// Flushes edits first. With no language selected it returns before TextBoxTextChanged.
        /// After confirmation it deletes that language's description images, then removes the entry
        /// whose position equals the combo box's selected index, and selects the first remaining
        /// language. If none remain, UpdateGUIData sees -1 and calls AddLangAttrs.
        /// TextBoxTextChanged runs whether or not the user confirmed.
        /// </summary>
        private void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
        {
            this.LangAttrTextBoxLeave(sender, e);
            if (this.tbLangAttrs.GetSelectedLanguageID() == -1) return;

            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(186), string.Format(infrastructure.LanguageManager.GetString(188), ((LevelLangAttrs)this.tbLangAttrs.GetLanguageAttribute(((Level)this.actualItem).LanguageAttrs, tbLangAttrs.GetSelectedLanguageID())).Language.Name), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.Yes)
            {
                // delete descripton images
                HtmlImageHelper imgHelper = new HtmlImageHelper(this.ActualItemObject, this.infrastructure, this.tbLangAttrs.GetSelectedLanguage(), this._fileLog);
                EnsurePrevDescriptionImages(imgHelper);
                imgHelper.DeleteLangAttrs(this.tbLangAttrs.GetSelectedLanguageID());

                int index = tbLangAttrs.ComboBoxSelectedIndex;
                this.ActualItemObject.LevelLangAttrs.Remove(index);
                this.tbLangAttrs.RefreshLanguages(((Level)actualItem).LevelLangAttrs);
                if (((Level)actualItem).LevelLangAttrs.Count > 0)
                    this.tbLangAttrs.SelectLanguage(((Level)actualItem).LevelLangAttrs[0].IDLanguage);
                UpdateGUIData();
                this.leCategoryName.Focus();
            }                
            TextBoxTextChanged(sender, e);
        }

        /// <summary>
        /// Walks backwards so that Remove(i) shifts only entries already checked. Example: three
        /// entries where entry 1's language is gone; entry 2 is kept, 1 is removed, and 0 is
        /// checked next at an unchanged index.
        /// </summary>
        private void DeleteDeletedLanguages()
        {
            LanguageCollection languages = this.infrastructure.BusinessCore.GetLanguages();

            for (int i = ((Level)this.actualItem).LanguageAttrs.Count-1; i >= 0; i--)
            {
                bool found = false;
                for (int j = 0; j <= languages.Count - 1; j++)
                    if (languages[j].IDLanguage == ((Level)this.actualItem).LevelLangAttrs[i].Language.IDLanguage)
                {
                    found = true; break;
                }
                
                if (!found) ((Level)this.actualItem).LevelLangAttrs.Remove(i);
            }
        }

        #endregion
    }
}
