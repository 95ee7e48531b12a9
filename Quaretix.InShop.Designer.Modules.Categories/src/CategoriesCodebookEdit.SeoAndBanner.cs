/*
 * Handles the category editor's editing of per-level discounts, per-language SEO texts, banner
 * images, description images and external category paths. Discount grid actions only change the
 * in-memory lists (accountDiscounts, accountGroupDiscounts and the deleted lists) and the Discount
 * objects cached in each item's Tag; SaveDisounts later writes them inside one database
 * transaction. Each per-language text handler looks up the LevelLangAttrs record for the language
 * selected in tbLangAttrs, writes a field only when its value differs, and then calls DataChanged.
 * Banner handlers create, replace and delete SQLFS files and store the file ID on that same
 * language record. A popup tree fills one of the external-category text boxes, and each box's
 * TextChanged handler copies its value to the current item.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Newtonsoft.Json;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.BusinessConfig;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.ImageViewer;
using Quaretix.InShop.Designer.Infrastructure;
using Quaretix.InShop.Designer.Layouts;
using Quaretix.InShop.Designer.LayoutModule;
using Quaretix.InShop.Designer.Logging;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.UrlReferences;

#endregion

namespace Quaretix.InShop.Designer.Modules
{
	public partial class CategoriesCodebookEdit : UserControl, IMasterEditControl
	{

		#region    EVENT HANDLERS

		/// <summary>
		/// Moves the selected group from accountGroupDiscounts to accountGroupDiscountsDeleted. The
		/// database is untouched until SaveDisounts removes this level's special discount from each
		/// deleted group. The grid row index is used directly as the list index, so the grid must
		/// list groups in list order, and a row must be selected.
		/// </summary>
		private void btnAccountGroupDiscountDelete_Click(object sender, EventArgs e)
		{
			AccountGroup accountGroup = accountGroupDiscounts[dgAccountGroupDiscount.SelectedRows[0].Index];
			accountGroup.PrepareForUpdate();
			accountGroupDiscounts.Remove(accountGroup);
			accountGroupDiscountsDeleted.Add(accountGroup);
			RefreshDataInGridAccountGroupDiscounts();
		    DataChanged();
		}

		/// <summary>
		/// Writes all pending discount changes for the edited level in one DbEngine transaction, in
		/// this order: the customer role discount, the guest discount, removals for deleted
		/// accounts and groups, then the edited discounts of the remaining ones. Any exception
		/// rolls back the whole transaction and shows the exception text in a message box. The
		/// exception is not rethrown, so the caller carries on as after a normal return.
		/// </summary>
		private void SaveDisounts()
		{
			customerRole.PrepareForUpdate();

			infrastructure.DbEngine.BeginTransaction();

			try
			{
				if (customerRoleDiscount != null)
				{
					// The comparison with 0.0 is exact. At zero the discount is removed from the
					// role's rights holder, the Discount is marked deleted and saved, and the
					// field is set to null so later saves skip this block.
					if (customerRoleDiscount.Value == 0.0)
					{
						// pri 0% se discount vubec neuklada
						customerRole.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
						customerRole.Save();
						customerRoleDiscount.SignedAsDeleted(false);
						customerRoleDiscount.Save();
						customerRoleDiscount = null;
					}
					else
					{
						customerRoleDiscount.Save();
					}
					customerRole.Save();
				}
				// The guest discount follows the same rule: at exactly zero it is removed and
				// marked deleted, otherwise it is saved. guestAccount is saved in both branches.
				if (guestDiscount != null)
				{
					if (guestDiscount.Value == 0.0)
					{
                    	// pri 0% se discount vubec neuklada
                    	guestAccount.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                    	guestDiscount.SignedAsDeleted(false);
                    	guestDiscount.Save();
                    	guestDiscount = null;
                    }
                    else
                    {
                        guestDiscount.Save();
                    }
                  	guestAccount.Save();
                }

				// Deleted holders are handled before the remaining lists: this level's special
				// discount is removed from each one, and the holder is saved.
				foreach (Account account in accountDiscountsDeleted)
				{
                	account.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                	account.Save();
				}

				foreach (AccountGroup accountGroup in accountGroupDiscountsDeleted)
				{
                	accountGroup.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                	accountGroup.Save();
				}

                foreach (Account account in accountDiscounts)
                {
                    // Tag is set by btnAccountDiscountEdit_Click before its dialog opens. Accounts
                    // whose Tag is still null are not written here.
                    if (account.Tag != null)
                    {
                        // The discount is fetched again from the rights holder instead of read
                        // from Tag, and it is saved before the account that owns it.
                        Discount ccDiscount = account.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                        if (ccDiscount != null)
                        {
                            ccDiscount.Save();
                        }
						// then save account
						account.Save();
                    }
                }

				// Account groups are handled exactly like the accounts above: only those with a
				// non-null Tag are written, discount first and then the group.
				foreach (AccountGroup account in accountGroupDiscounts)
				{
					if (account.Tag != null)
					{
						Discount ccDiscount = account.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
						if (ccDiscount != null)
						{
							ccDiscount.Save();
						}
						// then save
						account.Save();
					}
				}

				// The commit is reached only if every save above returned without throwing.
				infrastructure.DbEngine.CommitTransaction();
			}
			catch (Exception e)
			{
				infrastructure.DbEngine.RollbackTransaction();
                System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// Edits the discount value of the selected account in a dialog whose account selector is
		/// disabled, so only the value can change. On the first edit the level's special discount
		/// is cached in Tag. The dialog is seeded from that Discount, and OK writes the new value
		/// back into the same object in memory. Example: 5 is shown, the user enters 10, Value
		/// becomes 10, the grid refreshes and DataChanged runs. The database is written only by
		/// SaveDisounts. Cancel leaves the value unchanged, but Tag stays set.
		/// </summary>
		private void btnAccountDiscountEdit_Click(object sender, EventArgs e)
		{
			using (AccountDiscountAddForm accountAddForm = new AccountDiscountAddForm())
			{
				Account account = accountDiscounts[dgAccountDiscount.SelectedRows[0].Index];
				accountAddForm.Account = account;
				accountAddForm.DisableAccountSelector();

				// Tag is always Discount
				if (account.Tag == null)
					account.Tag = account.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
				// The account must already hold a special discount for this level, because Value
				// is read from the cached object.
				accountAddForm.Discount = ((Discount) account.Tag).Value;

				if (accountAddForm.ShowDialog() == DialogResult.OK)
				{
					((Discount) account.Tag).Value = accountAddForm.Discount;
                    RefreshDataInGridAccountDiscounts();
                    DataChanged();
				}
			}
		}

		/// <summary>
		/// Same flow as btnAccountDiscountEdit_Click, applied to the selected account group and its
		/// Tag.
		/// </summary>
		private void btnAccountGroupDiscountEdit_Click(object sender, EventArgs e)
		{
			using (AccountGroupDiscountAddForm accountGroupAddForm = new AccountGroupDiscountAddForm())
			{
				AccountGroup accountGroup = accountGroupDiscounts[dgAccountGroupDiscount.SelectedRows[0].Index];
				accountGroupAddForm.AccountGroup = accountGroup;
				accountGroupAddForm.DisableAccountSelector();

				// Tag is always Discount
				if (accountGroup.Tag == null)
					accountGroup.Tag = accountGroup.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
				accountGroupAddForm.Discount = ((Discount) accountGroup.Tag).Value;

				if (accountGroupAddForm.ShowDialog() == DialogResult.OK)
				{
					((Discount) accountGroup.Tag).Value = accountGroupAddForm.Discount;
                    RefreshDataInGridAccountGroupDiscounts();
                    DataChanged();
				}
			}
		}

		/// <summary>
		/// A double-click opens the edit dialog only while the edit button is enabled, so the grid
		/// follows the button's state.
		/// </summary>
		private void dgAccountGroupDiscount_DoubleClick(object sender, EventArgs e)
		{
			if (btnAccountGroupDiscountEdit.Enabled)
				btnAccountGroupDiscountEdit_Click(sender, e);
		}

		/// <summary>
		/// Same rule as the group grid: the edit runs only while btnAccountDiscountEdit is enabled.
		/// </summary>
		private void dgAccountDiscount_DoubleClick(object sender, EventArgs e)
		{
			if (btnAccountDiscountEdit.Enabled)
				btnAccountDiscountEdit_Click(sender, e);
		}

		/// <summary>
		/// Checking enables the title box and pre-fills it with the category name. Unchecking
		/// empties it and calls tbTitle_Leave directly, so the empty title reaches the selected
		/// language record at once.
		/// </summary>
		private void chbTitle_CheckedChanged(object sender, System.EventArgs e)
		{
			tbTitle.Enabled = chbTitleEnabled.Checked;
			if (chbTitleEnabled.Checked)
			{
				// The pre-filled text reaches the language record only through tbTitle_Leave, when
				// focus leaves the box.
				tbTitle.Text = leCategoryName.Text;
				tbTitle.Focus();
			}
			else
			{
				tbTitle.Text = string.Empty;
				tbTitle_Leave(sender, e);
			}
		}

        private void chbFriendlyNameEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skips while disableEvents is set, so programmatic changes to the checkbox leave both
            // the text box and the language record as they are.
            if (disableEvents) return;
			tbFriendlyName.Enabled = chbFriendlyNameEnabled.Checked;
			if (chbFriendlyNameEnabled.Checked)
			{
				tbFriendlyName.Text = leCategoryName.Text;
				tbFriendlyName.Focus();
			}
			else
			{
                tbFriendlyName.Text = string.Empty;
				tbFriendlyName_Leave(sender, e);
			}
		}

		/// <summary>
		/// Trims the text and copies it to FriendlyName of the selected language's record.
		/// DataChanged fires only when the value really differs. When no record exists for that
		/// language, nothing is stored.
		/// </summary>
		private void tbFriendlyName_Leave(object sender, System.EventArgs e)
		{
			tbFriendlyName.Text = tbFriendlyName.Text.Trim();
			LevelLangAttrs ml = (LevelLangAttrs) tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
			if (ml != null)
			{
				if (ml.FriendlyName != tbFriendlyName.Text)
				{
					ml.FriendlyName = tbFriendlyName.Text;
					DataChanged();
				}
			}
		}

		/// <summary>
		/// Same trim, compare and store pattern as tbFriendlyName_Leave, applied to Title.
		/// </summary>
		private void tbTitle_Leave(object sender, System.EventArgs e)
		{
			tbTitle.Text = tbTitle.Text.Trim();
			LevelLangAttrs ml = (LevelLangAttrs) tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs,
				tbLangAttrs.GetSelectedLanguageID());
			if (ml != null)
			{
				if (ml.Title != tbTitle.Text)
				{
					ml.Title = tbTitle.Text;
					DataChanged();
				}
			}
        }

        /// <summary>
        /// Normalizes the old URL to a trimmed path with a leading slash before storing it.
        /// Example: "  cat/x " becomes "/cat/x". An empty entry stays empty rather than becoming
        /// "/".
        /// </summary>
        private void tbOldUrl_Leave(object sender, EventArgs e)
        {
            tbOldUrl.Text = tbOldUrl.Text.Trim();
            if (!string.IsNullOrEmpty(tbOldUrl.Text) && !tbOldUrl.Text.StartsWith("/"))
                tbOldUrl.Text = "/" + tbOldUrl.Text;

            LevelLangAttrs ml = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs,
                tbLangAttrs.GetSelectedLanguageID());
            if (ml != null) {
                if (ml.OldUrl != tbOldUrl.Text) {
                    ml.OldUrl = tbOldUrl.Text;
                    DataChanged();
                }
            }
        }

        /// <summary>
        /// Keeps OldUrl in step with typing. Trimming and the leading slash are applied later, in
        /// tbOldUrl_Leave.
        /// </summary>
        private void tbOldUrl_TextChanged(object sender, EventArgs e)
        {
            string oldText = tbOldUrl.Text.Trim();
			LevelLangAttrs ml = (LevelLangAttrs) tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs,
				tbLangAttrs.GetSelectedLanguageID());
			if (ml != null)
			{
				if (ml.OldUrl != oldText)
				{
					ml.OldUrl = tbOldUrl.Text;
					DataChanged();
				}
			}
        }

		/// <summary>
		/// Same trim, compare and store pattern as the other Leave handlers, applied to
		/// PageDescription.
		/// </summary>
		private void tbPageDescription_Leave(object sender, System.EventArgs e)
		{
			tbPageDescription.Text = tbPageDescription.Text.Trim();
			LevelLangAttrs ml = (LevelLangAttrs) tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs,
				tbLangAttrs.GetSelectedLanguageID());
			if (ml != null)
			{
				if (ml.PageDescription != tbPageDescription.Text)
				{
					ml.PageDescription = tbPageDescription.Text;
					DataChanged();
				}
			}
		}

		/// <summary>
		/// Adds a language record to the level, rebuilds the language tabs from the level's records
		/// and selects the new language. UpdateGUIData then refreshes the controls for that
		/// language, and focus goes to the name field.
		/// </summary>
		private void AddLangAttrs(Language lang)
		{
			((Level)actualItem).AddNewLanguageAttrs(lang);
			tbLangAttrs.RefreshLanguages(((Level)actualItem).LevelLangAttrs);
			tbLangAttrs.SelectLanguage(lang.IDLanguage);
			UpdateGUIData();
			leCategoryName.Focus();
		}

		/// <summary>
		/// Calls CopyLangTexts for the selected language. When that language already has texts, a
		/// Yes/No warning is shown first, and No cancels the copy. Nothing happens when no language
		/// is selected.
		/// </summary>
		private void tbLangAttrs_OnCopyDefaultLangAttrs(object sender, EventArgs e)
		{
			if (tbLangAttrs.GetSelectedLanguage() != null)
			{
				if (ActualItem.ExistLangTexts(tbLangAttrs.GetSelectedLanguage()))
					if (StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(0),
						Infrastructure.LanguageManager.GetString(2610),
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						return;
				ActualItem.CopyLangTexts(tbLangAttrs.GetSelectedLanguage());
				UpdateGUIData();
				DataChanged();
			}
		}

		private void ceDiscount_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Takes focus when the mouse enters. Any exception from Focus is logged and not
		/// propagated.
		/// </summary>
		private void CategoriesCodebookEdit_MouseEnter(object sender, EventArgs e)
		{
			try
			{
				Focus();
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Any code change in the description editor marks the data as changed.
		/// </summary>
		private void wysiwygEditorDescription_CodeChanged(object sender, EventArgs e)
		{
			DataChanged();
		}

		#endregion

		/// <summary>
		/// While the parameters tab is selected the form has no AcceptButton, so pressing Enter
		/// there does not trigger OK. Every other tab restores OKButton.
		/// </summary>
		private void tbFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((object)tbFiles.SelectedTab == tbParams)
			    masterEditForm.AcceptButton = null;
			else
			    masterEditForm.AcceptButton = masterEditForm.OKButton;
		}

		/// <summary>
		/// Replaces the selected language's banner with an image chosen in the image selector. A
		/// local image becomes a new SQLFS file holding a thumbnail and the image data. A URL is
		/// probed with CreateThumbnailFromURL, and the result code decides whether a file is
		/// created. A new file's ID and name are stored in IDBanner and Banner, the previous file
		/// is deleted only if the ID changed, and the editor is then marked changed and the preview
		/// redrawn.
		/// </summary>
		private void btnAddBanner_Click(object sender, EventArgs e)
		{
			// obrazek
			bool fromURL;
			string filename;
			ImageSelectorReturnType selectorReturnType;
			LevelLangAttrs llaObj = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
			// Without a language record there is nowhere to store the banner, so the handler
			// returns before the selector opens.
			if (llaObj == null)
				return;
			// imageselector
			if (ImageSelector.ImageSelector.SelectImage(infrastructure, out filename, out fromURL, out selectorReturnType, false))
			{
				string displayImageName = filename;

				bool meetsResizeCondition;
				// GetImageFileName supplies the display name. When its out flag is false, the
				// handler stops before any file is created or deleted.
				displayImageName = GetImageFileName(filename, 2, out meetsResizeCondition);
				if (!meetsResizeCondition)
					return;

				// The old banner file is deleted only after a new banner has been created. If
				// creating the new file fails, the language keeps its old banner.
				string oldIDBanner = llaObj.IDBanner;

				if (selectorReturnType == ImageSelectorReturnType.LocalImage)
				{
					SQLFile file = sqlFileSystem.CreateFile(SQLLevels.Level, ((Level)actualItem).IDLevel, actualItem.PrimaryKey);
					using (MemoryStream tempFileStream = new MemoryStream())
					{
						int width, height, size;
						// A thumbnail is attached only when CreateThumbnailFromFile succeeds. Its
						// width and height outputs are used for DataWidth and DataHeight, and the
						// image data are assigned from the file in either case.
						if (ImageProcessor.CreateThumbnailFromFile(filename, tempFileStream, infrastructure, out width, out height, out size))
						{
							file.AssignThumbnailFromStream(tempFileStream);
						}
						llaObj.IDBanner = file.ID.ToString();
						llaObj.Banner = displayImageName;
						// The name comes from the display name, while the extension and folder
						// come from the chosen path. Example: with C:\img\top.png and display name
						// top.png, OriginalFileName is top, OriginalExtension .png and
						// OriginalPath C:\img.
						file.OriginalFileName = Path.GetFileNameWithoutExtension(displayImageName);
						file.OriginalExtension = Path.GetExtension(filename);
						file.OriginalPath = Path.GetDirectoryName(filename);
						sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
						file.DataAssigned = true;
						file.AssignDataFromFile(filename);
						file.DataWidth = width;
						file.DataHeight = height;
						file.ImageType = 0;
					}
				}
				else
				{
					using (MemoryStream tempFileStream = new MemoryStream())
					{

						int width, height, size;
						bool dialogConfirmation = false;

						// When the selection is neither local nor fromURL, no file is created and
						// the banner keeps its old value.
						if (fromURL)
						{
							const float thumbnailSize = 2;
							int rsptResult = ImageProcessor.CreateThumbnailFromURL(filename, tempFileStream, infrastructure, thumbnailSize, out width, out height, out size);
							// Result 0 creates a URL file with size, dimensions and thumbnail.
							// Result 1 asks the user, and on Yes the block below creates a URL
							// file without size, dimensions or thumbnail. Result 2 shows an error.
							// Neither 2 nor any other value creates a file.
							if (rsptResult == 0)
							{
								// create url
								SQLFile file = sqlFileSystem.CreateFile(SQLLevels.Level, ((Level)actualItem).IDLevel, actualItem.PrimaryKey);
								file.OriginalFileName = filename;
								file.OriginalExtension = ".url";
								file.DataAssigned = true;
								file.DataWidth = width;
								file.DataHeight = height;
								file.Size = size;
								sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
								file.ImageType = 1;
								file.AssignThumbnailFromStream(tempFileStream);
								llaObj.Banner = file.OriginalFileName.ToString();
								llaObj.IDBanner = file.ID.ToString();
							}
							else if (rsptResult == 1)
							{
								if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553),
								    String.Format(infrastructure.LanguageManager.GetString(552), filename),
								    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
									dialogConfirmation = true;
							}
							else if (rsptResult == 2)
							{
								StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), infrastructure.LanguageManager.GetString(554),
								    MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}

						// The URL itself becomes both the file name and the Banner text, with
						// extension .url.
						if (dialogConfirmation)
						{
							// url not accessible
							SQLFile file = sqlFileSystem.CreateFile(SQLLevels.Level, ((Level)actualItem).IDLevel, actualItem.PrimaryKey);
							file.OriginalFileName = filename;
							file.OriginalExtension = ".url";
							file.DataAssigned = true;
							sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
							file.ImageType = 1;
							llaObj.Banner = file.OriginalFileName.ToString();
							llaObj.IDBanner = file.ID.ToString();
						}
					}
				}

				// The ID is compared with the one saved before any file was created. When no new
				// file was made the IDs match, so the old banner survives. If the old ID resolves
				// to no file, nothing is deleted.
				if (!string.IsNullOrEmpty(oldIDBanner) && oldIDBanner != llaObj.IDBanner)
				{
					// smazani puvodniho obrazku
					SQLFile id_libraryData = sqlFileSystem.GetFileByID(oldIDBanner);
					if (id_libraryData != null)
						sqlFileSystem.DeleteFile(id_libraryData.ID.ToString());
				}

				// Marks the editor changed. The master form is notified only while disableEvents
				// is off.
				dataChanged = true;
				if (!disableEvents)
					masterEditForm.DataChanged();
				ShowBanner();
			}
		}

		/// <summary>
		/// After a Yes/No confirmation, deletes the selected language's banner file from SQLFS and
		/// clears Banner and IDBanner. If IDBanner resolves to no file, no question is asked and
		/// the record keeps its values.
		/// </summary>
		private void btnDeleteBanner_Click(object sender, EventArgs e)
		{
			LevelLangAttrs edsObj = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
			if (edsObj != null)
			{
				SQLFile id_libraryData = sqlFileSystem.GetFileByID(edsObj.IDBanner);
				if (id_libraryData != null)
				{
					if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512),
						infrastructure.LanguageManager.GetString(514),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// smazani puvodniho obrazku
						if (id_libraryData != null)
						{
							sqlFileSystem.DeleteFile(id_libraryData.ID.ToString());
							edsObj.Banner = string.Empty;
							edsObj.IDBanner = string.Empty;
							ShowBanner();

							dataChanged = true;
							if (!disableEvents)
								masterEditForm.DataChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens the stored banner file in a new AsyncImageViewer. Nothing happens when the
		/// language has no record or its IDBanner resolves to no file.
		/// </summary>
		private void pbBanner_Click(object sender, EventArgs e)
		{
			LevelLangAttrs edsObj = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
			if (edsObj != null)
			{
				SQLFile id_libraryData = sqlFileSystem.GetFileByID(edsObj.IDBanner);
				if (id_libraryData != null)
				{
					AsyncImageViewer ImageViewer = new AsyncImageViewer();
					ImageViewer.ShowImage(id_libraryData, infrastructure);
				}
			}
		}

		/// <summary>
		/// The link opens the banner viewer through the same path as a click on the picture.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			pbBanner_Click(sender, EventArgs.Empty);
		}


		#region    POMOCNÉ METODY

		/// <summary>
		/// Creates list of uploaded images from html code of description and enhanced description which were uploaded,
		/// but not saved.
		/// </summary>
		private void EnsurePrevDescriptionImages()
		{
			// The overload repeats the null check, and checking here as well avoids building an
			// HtmlImageHelper once the lists are cached.
			if (_prevDescriptionImages == null)
			{
				HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage(), _fileLog);
				EnsurePrevDescriptionImages(imgHelper);
			}
		}

		/// <summary>
		/// Creates list of uploaded images from html code of description and enhanced description which were uploaded,
		/// but not saved.
		/// </summary>
		private void EnsurePrevDescriptionImages(HtmlImageHelper imgHelper)
		{
			// Both lists are loaded in the same step, across all languages in tbLangAttrs, and are
			// later passed by ref to RemoveUnusedDescriptionImages.
			if (_prevDescriptionImages == null)
			{
                debug("EnsurePrevDescriptionImages");
				// uncommited images let
				_prevDescriptionImages = imgHelper.getDescriptionFiles(BusinessLayer.URLReference.EnumUrlReferenceType.eshop_desc, tbLangAttrs.Languages);
				_prevEnhDescriptionImages = imgHelper.getDescriptionFiles(BusinessLayer.URLReference.EnumUrlReferenceType.eshop_enh_desc, tbLangAttrs.Languages);
                debug("EnsurePrevDescriptionImages end");
			}
		}

        /// <summary>
        /// Writes only when _fileLog exists, so logging is optional.
        /// </summary>
        private void debug(string msg)
        {
            if (_fileLog != null)
                _fileLog.Write(msg);
        }

		/// <summary>
		/// Gets html code of wysiwyg editor, not commited uploaded images are replaced
		/// with images that are uploaded to db.
		/// </summary>
		private string getXhtmlBody(WYSIWYGEditor editor)
		{
			// Chooses the reference type by editor identity: the enhanced description editor maps
			// to eshop_enh_desc, and every other editor maps to eshop_desc.
			BusinessLayer.URLReference.EnumUrlReferenceType refType = BusinessLayer.URLReference.EnumUrlReferenceType.eshop_desc;
			if (editor == wysiwygEditorEnhancedDescription)
				refType = BusinessLayer.URLReference.EnumUrlReferenceType.eshop_enh_desc;
			return getXhtmlBody(editor, refType);
		}

		/// <summary>
		/// Gets html code of wysiwyg editor, not commited uploaded images are replaced
		/// with images that are uploaded to db.
		/// </summary>
		private string getXhtmlBody(WYSIWYGEditor editor, BusinessLayer.URLReference.EnumUrlReferenceType refType)
		{
            debug("getXhtmlBody");
			string xhtmlBodyCode = editor.XhtmlBodyCode;
			// With image insertion off, the raw XHTML is returned unchanged. Otherwise
			// ParseAndSaveImages rewrites it and receives _insertedFiles by ref, the same list
			// whose GUIDs removeInsertedFiles deletes.
			if (editor.InsertImageEnabled)
			{
				HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage(), _fileLog);
                string result = imgHelper.ParseAndSaveImages(refType, xhtmlBodyCode, true, ref _insertedFiles, false);
                return result;
			}
			else
				return xhtmlBodyCode;
		}

		/// <summary>
		/// Removes resources from SQLFS from wysiwyg editors that are not
		/// used in html code in wysiwyg editors.
		/// </summary>
		private void removeUnusedDescriptionImages()
		{
			// remove resources from SQLFS
			HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage(), _fileLog);
			// Both cached lists are passed by ref, so the helper may replace or modify them.
			imgHelper.RemoveUnusedDescriptionImages(ref _prevDescriptionImages, ref _prevEnhDescriptionImages, tbLangAttrs.Languages);
		}

		/// <summary>
		/// Removes resources from SQLFS that were inserted in the wysiwyg editor. On commit,
		/// all of these inserted files are marked as commited.
		/// </summary>
		private void removeInsertedFiles()
		{
			// remove resources from SQLFS
			if (_insertedFiles != null)
			{
				// Each GUID is deleted immediately, and the list is then cleared so a second call
				// deletes nothing. A null list is skipped.
				foreach (Guid file in _insertedFiles)
				{
					sqlFileSystem.DeleteFileImmediately(file);
				}
				_insertedFiles.Clear();
			}
		}

		#endregion

		private void panel12_Paint(object sender, PaintEventArgs e)
		{
		}

		private void panel12_DoubleClick(object sender, EventArgs e)
		{
			if (Control.ModifierKeys == Keys.Control)
			{
			}
		}

        private void btnSelectExternal_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The tree's Tag holds the text box it was opened for, set in btnSelectExternal_Click_1.
        /// Setting that box's text raises its TextChanged handler, which copies the path to the
        /// item.
        /// </summary>
        private void tvExternal_OnSelected(object sender, EventArgs e)
        {
            ExternalCategorizationTreeView tree = sender as ExternalCategorizationTreeView;
            TextBox tb = tree.Tag as TextBox;
            tb.Text = tree.SelectedPath;
        }

        private void tvExternal_OnCloseClicked(object sender, EventArgs e)
        {
            if (_popup != null) _popup.Hide();
        }

        /// <summary>
        /// On a cancelled close, the text box gets back the text saved when the popup opened. In
        /// every case the popup reference and the backup text are then cleared.
        /// </summary>
        private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            PKPopup popup = sender as PKPopup;
            if (popup != null) {
                if (popup.Cancelled) {
                    ExternalCategorizationTreeView tree = popup.Content as ExternalCategorizationTreeView;
                    TextBox tb = tree.Tag as TextBox;
                    tb.Text = _backupExternalPath;
                }
            }
            _popup = null;
            _backupExternalPath = null;
        }

        /// <summary>
        /// Maps a select button to its text box. Any unlisted sender falls through to
        /// tbGoogleCategory.
        /// </summary>
        private TextBox getExternalCategoryTextBox(object button)
        {
            if (button == btnSelectZboziCZCategory) return tbZboziCZCategory;
            else if (button == btnSelectHeurekaCategory) return tbHeurekaCategory;
            else if (button == btnSelectHeurekaSKCategory) return tbHeurekaSKCategory;
            else if (button == btnSelectGoogleSKCategory) return tbGoogleSKCategory;
            else return tbGoogleCategory;
        }

        /// <summary>
        /// Opens a resizable popup tree under the text box that belongs to the pressed button. The
        /// tree is preselected with that box's current text and given a service name chosen from
        /// the same button. The current text is saved first, so a cancelled popup can restore it.
        /// The default service name pairs with the default text box in getExternalCategoryTextBox.
        /// </summary>
        private void btnSelectExternal_Click_1(object sender, EventArgs e)
        {
            ExternalCategorizationTreeView tv = new ExternalCategorizationTreeView();
            TextBox parentTextBox = getExternalCategoryTextBox(sender);
            tv.Tag = parentTextBox;
            string serviceName = "Googlecz";
            if (sender == btnSelectGoogleSKCategory) {
                serviceName = "Googlesk";
            }
            else if (sender == btnSelectHeurekaCategory) {
                serviceName = "Heurekacz";
            }
            else if (sender == btnSelectHeurekaSKCategory) {
                serviceName = "Heureka_sk";
            }
            else if (sender == btnSelectZboziCZCategory) {
                serviceName = "Zbozicz";
            }
            tv.ServiceName = serviceName;
            _backupExternalPath = parentTextBox.Text;
            tv.SelectedPath = parentTextBox.Text;
            tv.OnClose += tvExternal_OnCloseClicked;
            tv.Width = parentTextBox.Width;
            PKPopup popup = new PKPopup(tv);
            popup.Resizable = true;
            popup.Closed += popup_Closed;
            tv.OnSelected += tvExternal_OnSelected;
            popup.Show(parentTextBox);
            // Kept so that tvExternal_OnCloseClicked can hide the popup and popup_Closed can clear
            // it.
            _popup = popup;
        }

        /// <summary>
        /// Each external-category box writes straight to its own property of ActualItemObject on
        /// every change, then runs the shared TextBoxTextChanged handling.
        /// </summary>
        private void tbGoogleCategory_TextChanged(object sender, EventArgs e)
        {
            ActualItemObject.ExternalCategoryForGoogleCZ = tbGoogleCategory.Text;
            TextBoxTextChanged(sender, e);
        }

        private void tbGoogleSKCategory_TextChanged(object sender, EventArgs e)
        {
            ActualItemObject.ExternalCategoryForGoogleSK = tbGoogleSKCategory.Text;
            TextBoxTextChanged(sender, e);
        }

        private void tbHeurekaCategory_TextChanged(object sender, EventArgs e)
        {
            ActualItemObject.ExternalCategoryForHeurekaCZ = tbHeurekaCategory.Text;
            TextBoxTextChanged(sender, e);
        }

        private void tbHeurekaSKCategory_TextChanged(object sender, EventArgs e)
        {
            ActualItemObject.ExternalCategoryForHeurekaSK = tbHeurekaSKCategory.Text;
            TextBoxTextChanged(sender, e);
        }

        private void tbZboziCZCategory_TextChanged(object sender, EventArgs e)
        {
            ActualItemObject.ExternalCategoryForZboziCZ = tbZboziCZCategory.Text;
            TextBoxTextChanged(sender, e);
        }


        /// <summary>
        /// Replaces enum values with display names in the checked list. Values of any other type
        /// are shown unchanged.
        /// </summary>
        private void clPropertyKinds_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value is EnumPropertyKind) {
                e.Value = getPropertyKindName((EnumPropertyKind) e.Value);
            }
        }

        /// <summary>
        /// Looks up a localized name under the key "PropertiesCodebookEdit.PropertyKind." followed
        /// by the enum name; for a member named A, the key is
        /// "PropertiesCodebookEdit.PropertyKind.A". It falls back to the enum name when there is no
        /// LanguageManager or the lookup returns an empty string.
        /// </summary>
        private string getPropertyKindName(EnumPropertyKind kind)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null) {
                string name = InstanceInfo.Infrastructure.LanguageManager.GetString("Normal", "PropertiesCodebookEdit.PropertyKind." + kind.ToString());
                if (!string.IsNullOrEmpty(name)) return name;
            }
            return kind.ToString();
        }

        /// <summary>
        /// ItemCheck fires before the checked state changes, and this handler only marks the data
        /// changed. It is skipped while disableEvents is set.
        /// </summary>
        private void clPropertyKinds_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (disableEvents) return;
            DataChanged();
        }

        /// <summary>
        /// A selection change updates the enabled state of the up and down buttons.
        /// </summary>
        private void clPropertyKinds_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePropertyKindsUpDownButtons();
        }
    }
}
