/*
 * Backs the keyword list, category images and per-account discount grids of the category edit
 * control with event handlers. Keyword handlers edit the lbKeyWords list in place, keeping entries
 * unique case-insensitively, and GetKeywords flattens the list to one comma-separated string.
 * Image handlers pick a file or URL, settle on a free sanitized name with GetImageFileName and
 * GetNewFileName, store the data as an SQLFile, and delete the previous file only after the new
 * one is recorded on ActualItemObject. Every handler that changes data sets dataChanged and
 * notifies masterEditForm unless disableEvents is set, and the discount handlers keep pending
 * deletions in separate lists so an account re-added before saving is taken off them.
 */
namespace Quaretix.InShop.Designer.Modules
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Utils;
    using BusinessLayer;
    using Interfaces;
    using GUI.Components;
    using System.Text;
    using System.IO;
    using Designer;

    using SUtils = SharedUtils;

    public partial class CategoriesCodebookEdit : System.Windows.Forms.UserControl, IMasterEditControl
    {
        /// <summary>
        /// Recomputes the enabled state of the three keyword buttons; it is called after every
        /// keyword edit and on selection change, so a new keyword handler should end by calling it
        /// too.
        /// </summary>
        private void UpdateKeywordButtons()
        {
            // Adding needs a selected language tab (GetSelectedLanguageID returns -1 when none is
            // selected); update and delete need a selected keyword; none of them are enabled in
            // read-only mode.
            btnAddKeyWord.Enabled = tbLangAttrs.GetSelectedLanguageID() != -1 && !_readOnly;
            btnUpdateKeyWord.Enabled = lbKeyWords.Items.Count > 0 && lbKeyWords.SelectedIndex >= 0 && !_readOnly;
            btnDeleteKeyWord.Enabled = lbKeyWords.Items.Count > 0 && lbKeyWords.SelectedIndex >= 0 && !_readOnly;
        }

        /// <summary>
        /// Asks for one or more comma-separated keywords and merges them into the list, selecting
        /// each one whether it was new or already present.
        /// </summary>
        private void btnAddKeyWord_Click(object sender, System.EventArgs e)
        {
            string txtToInsert = string.Empty;
            // Clearing the selection first means that after the dialog only the entered keywords
            // end up selected.
            lbKeyWords.SelectedItems.Clear();
            if (Designer.GUI.Dialogs.InputQuery.Show(infrastructure.LanguageManager.GetString(498), null,
                            string.Format(infrastructure.LanguageManager.GetString(499), InstanceInfo.GetLevelLabel4st(ActualItemObject)),
                            infrastructure.LanguageManager.GetString(500), string.Empty, infrastructure, out txtToInsert))
            {
                bool itemAlreadyInList = false;
                // Each piece is trimmed, so "red, Blue ,green" gives "red", "Blue" and "green";
                // empty pieces between adjacent commas are dropped by RemoveEmptyEntries.
                string[] keywords = txtToInsert.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                string keyWord;
                foreach (string k in keywords)
                {
                    keyWord = k.Trim();
                    itemAlreadyInList = false;
                    // The duplicate test ignores case: if "Red" is already listed, entering "red"
                    // selects the existing entry instead of adding a second one.
                    for (int i = 0; i <= lbKeyWords.Items.Count - 1; i++)
                    {
                        if (((string)lbKeyWords.Items[i]).ToLower().CompareTo(keyWord.ToLower()) == 0)
                        {
                            itemAlreadyInList = true;
                            lbKeyWords.SelectedIndex = i;
                            break;
                        }
                    }

                    // New keywords are appended at the end of the list, not sorted, and the
                    // selection moves to the item just added.
                    if (!itemAlreadyInList)
                    { //insert new item to list and select it
                        lbKeyWords.Items.Add(keyWord);
                        if (lbKeyWords.Items.IndexOf(keyWord) > -1)
                        {
                            lbKeyWords.ClearSelected();
                            lbKeyWords.SelectedIndex = lbKeyWords.Items.IndexOf(keyWord);
                        }
                    }
                }
                
                // The change flag and the notification are set only when the dialog was confirmed;
                // UpdateLanguageAttributeValues runs after the list has its final content.
                dataChanged = true;
                if (!disableEvents) masterEditForm.DataChanged();
                UpdateLanguageAttributeValues();
            }

            UpdateKeywordButtons();
        }

        /// <summary>
        /// Replaces the selected keyword with the edited text, which may itself hold several
        /// comma-separated keywords, keeping the new entries at the position of the old one.
        /// </summary>
        private void btnUpdateKeyWord_Click(object sender, System.EventArgs e)
        {
            string txtToInsert = (string)lbKeyWords.SelectedItem;

            if (Designer.GUI.Dialogs.InputQuery.Show(infrastructure.LanguageManager.GetString(501), null, infrastructure.LanguageManager.GetString(502), 
                infrastructure.LanguageManager.GetString(500), txtToInsert, infrastructure, out txtToInsert))
            {
                int selectedIndex = lbKeyWords.SelectedIndex;
                // The position is saved before removal so the replacement goes where the old
                // keyword was.
                lbKeyWords.Items.RemoveAt(lbKeyWords.SelectedIndex);
                //z puvodniho se vyskytu odstranim vsechny, ktere jsou stejne

                string[] keywords = txtToInsert.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                string keyWord;
                // Each new keyword first removes every case-insensitive match from the rest of the
                // list, so editing "a" into "b" removes any other "B" and leaves a single "b".
                foreach (string k in keywords)
                {
                    keyWord = k.Trim();
                    for (int i = lbKeyWords.Items.Count - 1; i >= 0; i--)
                    {//odstraneni duplicatnich keywords v puvodnich KW
                        if (((string)lbKeyWords.Items[i]).ToLower().CompareTo(keyWord.ToLower()) == 0)
                        {
                            lbKeyWords.Items.RemoveAt(i);
                        }
                    }
                    // Removing duplicates can shorten the list below the saved position; clamping
                    // to Count keeps Insert in range, which would otherwise throw.
                    if (selectedIndex > lbKeyWords.Items.Count) selectedIndex = lbKeyWords.Items.Count;
                    // Each keyword is inserted at the same index, so they end up in reverse order:
                    // editing the entry at index 2 into "x,y" leaves "y" at 2 and "x" at 3.
                    lbKeyWords.Items.Insert(selectedIndex, keyWord);
                }

                lbKeyWords.SelectedItems.Clear();
                // Math.Min keeps the selection in range; if the list ended up empty this gives -1,
                // which clears the selection.
                lbKeyWords.SelectedIndex = System.Math.Min(selectedIndex, lbKeyWords.Items.Count - 1);
                dataChanged = true;
                if(!disableEvents) masterEditForm.DataChanged();
                UpdateLanguageAttributeValues();
            }

            UpdateKeywordButtons();
        }

        private void lbKeyWords_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateKeywordButtons();
        }


        /// <summary>
        /// Deletes all selected keywords after a Yes/No confirmation that names them.
        /// </summary>
        private void btnDeleteKeyWord_Click(object sender, System.EventArgs e)
        {
            if (lbKeyWords.SelectedItems.Count > 0)
            {
                System.Text.StringBuilder keyWordsToDelete = new System.Text.StringBuilder();
                // Joins the selected keywords with ", " for the confirmation text, e.g. "red,
                // blue" for two selected items.
                for (int i = 0; i <= lbKeyWords.SelectedItems.Count - 1; i++)
                {
                    keyWordsToDelete.Append((string)lbKeyWords.SelectedItems[i]);
                    if (i < lbKeyWords.SelectedItems.Count - 1) keyWordsToDelete.Append(", ");
                }
                if (Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(504), string.Format(infrastructure.LanguageManager.GetString(503), keyWordsToDelete.ToString()), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Walks backwards so RemoveAt does not shift the indexes of items not yet
                    // visited; an item is removed if it is among the selected items.
                    for (int i = lbKeyWords.Items.Count - 1; i >= 0; i--)
                    {
                        if (lbKeyWords.SelectedItems.IndexOf(lbKeyWords.Items[i]) >= 0) lbKeyWords.Items.RemoveAt(i);
                    }
                    lbKeyWords.SelectedItems.Clear();
                    // After deletion the first remaining keyword is selected so the update and
                    // delete buttons stay usable.
                    if (lbKeyWords.Items.Count > 0) lbKeyWords.SelectedIndex = 0;
                }
                // These lines run even when the user answers No, because they are outside the
                // confirmation block.
                dataChanged = true;
                if (!disableEvents) masterEditForm.DataChanged();
                UpdateLanguageAttributeValues();
            }

            UpdateKeywordButtons();
        }

        /// <summary>
        /// Joins all list items with a plain comma and no spaces, e.g. ["red", "blue"] gives
        /// "red,blue" and an empty list gives an empty string.
        /// </summary>
        private string GetKeywords()
        {
            System.Text.StringBuilder keywords = new System.Text.StringBuilder();
            for (int i = 0; i <= lbKeyWords.Items.Count - 1; i++)
            {
                keywords.Append(lbKeyWords.Items[i]);
                if (i < lbKeyWords.Items.Count - 1) keywords.Append(",");
            }

            return keywords.ToString();
        }

        /// <summary>
        /// Returns a picture file name that does not yet exist on ActualItemObject for the given
        /// image type, asking the user for a new name when the plain name is taken; result is false
        /// only when the user cancels, and the caller must then stop.
        /// </summary>
        private string GetImageFileName(string fileName, short imageType, out bool result)
        {
            // Only the file name part is kept, so "C:\img\cat.png" is checked as "cat.png".
            fileName = System.IO.Path.GetFileName(fileName);
            result = true;
            if (ActualItemObject.PictureExists(fileName, imageType))
            {
                int i = 1;
                bool finded = false;
                string newFile = fileName;
                // Finds the first free numbered variant to offer: if "cat.png" is taken it tries
                // "cat1.png", "cat2.png" and so on until PictureExists returns false.
                while(!finded)
                {
                    newFile = System.IO.Path.GetFileNameWithoutExtension(fileName) + i + System.IO.Path.GetExtension(fileName);
                    finded = !ActualItemObject.PictureExists(newFile, imageType);
                    i++;
                }
                string defaultValue = newFile;

                // The dialog proposes the free name; the edit's Tag holds the same name so the
                // TextChanged and Leave handlers can fall back to it and take its extension.
                using (Designer.GUI.Dialogs.InputQueryForm iqf = new Designer.GUI.Dialogs.InputQueryForm())
                {
                    iqf.Text = infrastructure.LanguageManager.GetString(1721);
                    iqf.ThinPanel.Text = " " + infrastructure.LanguageManager.GetString(1722);

                    iqf.LabeledEdit.Text = defaultValue;
                    iqf.LabeledEdit.Tag = defaultValue;
                    iqf.LabeledEdit.LabelText = infrastructure.LanguageManager.GetString(1723);
                    // These handlers keep the label showing the sanitized name while typing and
                    // replace the text with the sanitized name when focus leaves the edit.
                    iqf.LabeledEdit.Leave += new System.EventHandler(LabeledEdit_Leave);
                    iqf.LabeledEdit.TextChanged += new System.EventHandler(LabeledEdit_TextChanged);

                    if (infrastructure != null)
                    {
                        iqf.ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
                        iqf.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
                    }

                    // The chosen name is sanitized and run through this method again, so a name
                    // that is also taken opens the dialog once more, with the numbered search
                    // restarting at 1.
                    if (iqf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Diacritics are removed before GetNewFileName so accented letters can
                        // survive as plain letters instead of turning into underscores.
                        string chosenName = GetNewFileName(defaultValue, Utils.DiacriticRemover.RemoveDiacritic(iqf.LabeledEdit.Text.Trim()));
                        return GetImageFileName(chosenName, imageType, out result);
                    }
                    else
                    {
                        // Cancelling gives an empty name and result false.
                        result = false;
                        return string.Empty;
                    }
                }
            }
            else return fileName;
        }

        /// <summary>
        /// Shows a preview of the final file name in the edit's label on every keystroke, built the
        /// same way as the name that GetImageFileName will use.
        /// </summary>
        private void LabeledEdit_TextChanged(object sender, System.EventArgs e)
        {
            Designer.GUI.Components.AVLabeledEdit labeledEdit = (Designer.GUI.Components.AVLabeledEdit)sender;
            labeledEdit.LabelText = string.Format(infrastructure.LanguageManager.GetString(1724), 
                GetNewFileName(((System.Windows.Forms.TextBox)sender).Tag.ToString(), Utils.DiacriticRemover.RemoveDiacritic(((System.Windows.Forms.TextBox)sender).Text.Trim())));
        }
        
        /// <summary>
        /// On leaving the edit the typed text is replaced by its sanitized form, so the dialog
        /// returns a name that GetNewFileName leaves as it is.
        /// </summary>
        private void LabeledEdit_Leave(object sender, System.EventArgs e)
        {
            ((System.Windows.Forms.TextBox)sender).Text = GetNewFileName(((System.Windows.Forms.TextBox)sender).Tag.ToString(), Utils.DiacriticRemover.RemoveDiacritic(((System.Windows.Forms.TextBox)sender).Text.Trim()));
        }

        /// <summary>
        /// Builds a file name from newFileName's base name, keeping only ASCII letters, digits and
        /// underscores, and always taking the extension from oldFileName.
        /// </summary>
        private string GetNewFileName(string oldFileName, string newFileName)
        {
            string origFileName = System.IO.Path.GetFileNameWithoutExtension(newFileName);
            // Any other character, including spaces, dots inside the name and punctuation, becomes
            // "_".
            string validCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_";
            System.Text.StringBuilder newFileNameWithoutExtension = new System.Text.StringBuilder();
            string createdFileNameWithoutExt;
            foreach (char letter in origFileName)
            {
                if (validCharacters.IndexOf(letter) >= 0) newFileNameWithoutExtension.Append(letter);
                else newFileNameWithoutExtension.Append("_");
            }

            // Runs of underscores shrink to one by removing one character at a time: with
            // oldFileName "cat1.png", "my photo (1)" becomes "my_photo__1_", then "my_photo_1_",
            // and the result is "my_photo_1_.png".
            createdFileNameWithoutExt = newFileNameWithoutExtension.ToString();
            while (createdFileNameWithoutExt.IndexOf("__") > -1) createdFileNameWithoutExt = createdFileNameWithoutExt.Remove(createdFileNameWithoutExt.IndexOf("__"), 1);
            
            // An empty base name, e.g. from an input of ".jpg" or only spaces, falls back to
            // oldFileName whole, extension included.
            if (createdFileNameWithoutExt == string.Empty) createdFileNameWithoutExt = oldFileName;
            else createdFileNameWithoutExt = createdFileNameWithoutExt + System.IO.Path.GetExtension(oldFileName);

            return createdFileNameWithoutExt;
        }

        /// <summary>
        /// Sets the category thumbnail from a chosen file or URL, then deletes the thumbnail file
        /// it replaces.
        /// </summary>
        private void btnAddThumbnail_Click(object sender, System.EventArgs e)
        {
            bool isURL;
            string fileName;
            Designer.ImageSelector.ImageSelectorReturnType returnType;

            if (Designer.ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isURL, out returnType, false))
            {
                string originalName = fileName;
                bool result;
                // Image type 1 is used for thumbnail names; a cancelled name dialog aborts before
                // any file is created.
                originalName = GetImageFileName(fileName, 1, out result);
                if (!result) return;

                // The old thumbnail is deleted only after a new one has been created.
                string oldIDThumbnail = ActualItemObject.IDThumbnail;

                // For a local file the SQLFile stores the full file data plus a generated
                // thumbnail, and the category's Thumbnail field gets the chosen name.
                if (returnType == Designer.ImageSelector.ImageSelectorReturnType.FileName)
                {

                    // The file record is created before thumbnail generation, so it exists even if
                    // CreateThumbnailFromFile returns false and no thumbnail stream is attached.
                    Designer.SQLFS.SQLFile sqlFile = sqlFileSystem.CreateFile(SQLFS.SQLLevels.Category, ActualItemObject.IDLevel, ActualItemObject.PrimaryKey);

                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        int width = 0, height = 0, size=0;
                        // Width and height stay 0 when thumbnail creation fails, and those zeros
                        // are then written to DataWidth and DataHeight.
                        if(Designer.ImageSelector.ImageProcessor.CreateThumbnailFromFile(fileName, memoryStream, infrastructure, out width, out height, out size))
                        {				
                            sqlFile.AssignThumbnailFromStream(memoryStream);
                        }
                    
                        // ActualItemObject is pointed at the new file before the old ID is
                        // compared below, which is what lets the old file be found and deleted.
                        ActualItemObject.IDThumbnail = sqlFile.ID.ToString();
                        ActualItemObject.Thumbnail = originalName;

                        // The stored original name comes from the chosen name, but the extension
                        // and path come from the selected file on disk.
                        sqlFile.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(originalName);
                        sqlFile.OriginalExtension = System.IO.Path.GetExtension(fileName);
                        sqlFile.OriginalPath = System.IO.Path.GetDirectoryName(fileName);
                        sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                        sqlFile.DataAssigned = true;
                        sqlFile.AssignDataFromFile(fileName);
                        sqlFile.DataWidth = width;
                        sqlFile.DataHeight = height;
                        sqlFile.ImageType = 0;
                    }
                }
                else
                {
                    // For anything other than a file name, a thumbnail is fetched only when the
                    // selection is a URL; otherwise a record with extension ".url" and no
                    // thumbnail is created directly.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        int width = 0, height = 0, size = 0;
                        int idLevel = ActualItemObject.IDLevel;
                        bool isUrlAdded=false;

                        // isUrlAdded decides whether the fallback record without thumbnail is
                        // created; it stays false on success, because that branch already created
                        // its record.
                        if (isURL)
                        {
                            int errorCode = Designer.ImageSelector.ImageProcessor.CreateThumbnailFromURL(fileName, memoryStream, infrastructure, out width, out height, out size);
                            // On success the record stores the image size from the download and
                            // the generated thumbnail, and ImageType 1 marks it as URL-based,
                            // unlike 0 for file data.
                            if (errorCode == (int)ImageSelector.ImageProcessor.ImageProcessorErrorCodes.NoError)
                            {
                                Designer.SQLFS.SQLFile sqlFile = sqlFileSystem.CreateFile(SQLFS.SQLLevels.Category, idLevel, idLevel);
                                
                                sqlFile.OriginalFileName = fileName;
                                sqlFile.OriginalExtension = ".url";
                                sqlFile.DataAssigned = true;
                                sqlFile.DataWidth = width;
                                sqlFile.DataHeight = height;
                                sqlFile.Size = size;
                                sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                sqlFile.ImageType = 1;
                                sqlFile.AssignThumbnailFromStream(memoryStream);

                                ActualItemObject.Thumbnail = sqlFile.OriginalFileName.ToString();
                                ActualItemObject.IDThumbnail = sqlFile.ID.ToString();
                            }
                            else
                            {
                                string message;
                                // A bad response asks whether to keep the URL anyway, and Yes
                                // creates a record without thumbnail; a bad URL only shows an
                                // error, so the category keeps its old thumbnail.
                                if (errorCode == (int)ImageSelector.ImageProcessor.ImageProcessorErrorCodes.BadUrlResponse)
                                {
                                    message = string.Format(infrastructure.LanguageManager.GetString(552), fileName);

                                    if (Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), message, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                                        isUrlAdded = true;
                                }
                                else if (errorCode == (int)ImageSelector.ImageProcessor.ImageProcessorErrorCodes.BadUrl)
                                {
                                    // Any other error code shows nothing and adds nothing.
                                    message = infrastructure.LanguageManager.GetString(554);
                                    Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                }
                            }
                        }
                        else isUrlAdded = true;

                        // Creates a URL record without dimensions or thumbnail data, used when the
                        // download failed but the user chose to keep the URL, or when the
                        // selection was not a URL.
                        if (isUrlAdded)
                        {
                            Designer.SQLFS.SQLFile sqlFile = sqlFileSystem.CreateFile(SQLFS.SQLLevels.Category, idLevel, idLevel);

                            sqlFile.OriginalFileName = fileName;
                            sqlFile.OriginalExtension = ".url";
                            sqlFile.DataAssigned = true;
                            sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                            sqlFile.ImageType = 1;
                            ActualItemObject.Thumbnail = sqlFile.OriginalFileName.ToString();
                            ActualItemObject.IDThumbnail = sqlFile.ID.ToString();
                        }
                    }
                }

                //pokud uz neco existovalo, smazat 
                if (oldIDThumbnail != string.Empty && oldIDThumbnail != ActualItemObject.IDThumbnail)
                {
                    // Runs only when an old ID existed and the thumbnail ID changed, so a failed
                    // URL leaves the old file in place; the file is deleted only if GetFileByID
                    // finds it.
                    Designer.SQLFS.SQLFile tmpFile = sqlFileSystem.GetFileByID(oldIDThumbnail);
                    if (tmpFile != null)
                        sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
                }

                // ShowImagesInListBox runs last so the list shows the final thumbnail state.
                dataChanged = true;
                if(!disableEvents) masterEditForm.DataChanged();
                ShowImagesInListBox();
            }
        }

        /// <summary>
        /// Same flow as the thumbnail handler, applied to the big picture fields (Picture,
        /// IDPicture) and with image type 0 for the name check.
        /// </summary>
        private void btnAddBigPicture_Click(object sender, System.EventArgs e)
        {
            bool isURL;
            string fileName;
            Designer.ImageSelector.ImageSelectorReturnType returnType;

            if (Designer.ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isURL, out returnType, false))
            {
                string originalName = fileName;
                bool result;
                // A cancelled name dialog returns before any file is created or the old picture is
                // touched.
                originalName = GetImageFileName(fileName, 0, out result);
                if (!result) return;
                
                // The old picture is deleted only after a new one has been created.
                string oldIDPicture = ActualItemObject.IDPicture;

                // For a local file the record keeps the full data plus a generated thumbnail,
                // created before thumbnail generation so it exists even if that fails.
                if (returnType == Designer.ImageSelector.ImageSelectorReturnType.FileName)
                {
                    Designer.SQLFS.SQLFile sqlFile = sqlFileSystem.CreateFile(SQLFS.SQLLevels.Category, ActualItemObject.IDLevel, ActualItemObject.PrimaryKey);

                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        int width = 0, height = 0, size = 0;
                        if(Designer.ImageSelector.ImageProcessor.CreateThumbnailFromFile(fileName, memoryStream, infrastructure, out width, out height, out size))
                        {				
                            sqlFile.AssignThumbnailFromStream(memoryStream);
                        }
                    
                        ActualItemObject.IDPicture = sqlFile.ID.ToString();
                        ActualItemObject.Picture = originalName;

                        sqlFile.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(originalName);
                        sqlFile.OriginalExtension = System.IO.Path.GetExtension(fileName);
                        sqlFile.OriginalPath = System.IO.Path.GetDirectoryName(fileName);
                        sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                        sqlFile.DataAssigned = true;
                        sqlFile.AssignDataFromFile(fileName);
                        sqlFile.DataWidth = width;
                        sqlFile.DataHeight = height;
                        sqlFile.ImageType = 0;
                    }
                }
                else
                {
                    // For non-file selections a thumbnail is fetched only for URLs; any other
                    // selection falls through to the record without thumbnail below.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        int width = 0, height = 0, size = 0;
                        bool isUrlAdded=false;
                        if (isURL)
                        {
                            int errorCode = Designer.ImageSelector.ImageProcessor.CreateThumbnailFromURL(fileName, memoryStream, infrastructure, out width, out height, out size);
                            if (errorCode == (int)ImageSelector.ImageProcessor.ImageProcessorErrorCodes.NoError)
                            {
                                Designer.SQLFS.SQLFile sqlFile = sqlFileSystem.CreateFile(SQLFS.SQLLevels.Category, ActualItemObject.IDLevel, ActualItemObject.PrimaryKey);
                                
                                sqlFile.OriginalFileName = fileName;
                                sqlFile.OriginalExtension = ".url";
                                sqlFile.DataAssigned = true;
                                sqlFile.DataWidth = width;
                                sqlFile.DataHeight = height;
                                sqlFile.Size = size;
                                sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                sqlFile.ImageType = 1;
                                sqlFile.AssignThumbnailFromStream(memoryStream);

                                ActualItemObject.Picture = sqlFile.OriginalFileName.ToString();
                                ActualItemObject.IDPicture = sqlFile.ID.ToString();
                            }
                            else
                            {
                                string message;
                                if (errorCode == (int)ImageSelector.ImageProcessor.ImageProcessorErrorCodes.BadUrlResponse)
                                {
                                    message = string.Format(infrastructure.LanguageManager.GetString(552), fileName);

                                    if (Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), message, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                                        isUrlAdded = true;
                                }
                                else if (errorCode == (int)ImageSelector.ImageProcessor.ImageProcessorErrorCodes.BadUrl)
                                {
                                    message = infrastructure.LanguageManager.GetString(554);
                                    Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                }
                            }
                        }
                        else isUrlAdded = true;

                        // Stores a URL-only record when the download failed but was kept, or when
                        // the selection was not a URL; no dimensions or thumbnail are set.
                        if (isUrlAdded)
                        {
                            Designer.SQLFS.SQLFile sqlFile = sqlFileSystem.CreateFile(SQLFS.SQLLevels.Category, ActualItemObject.IDLevel, ActualItemObject.PrimaryKey);

                            sqlFile.OriginalFileName = fileName;
                            sqlFile.OriginalExtension = ".url";
                            sqlFile.DataAssigned = true;
                            sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                            sqlFile.ImageType = 1;

                            ActualItemObject.Picture = sqlFile.OriginalFileName.ToString();
                            ActualItemObject.IDPicture = sqlFile.ID.ToString();
                        }
                    }
                }

                //pokud uz neco existovalo, smazat 
                if (oldIDPicture != string.Empty && oldIDPicture != ActualItemObject.IDPicture)
                {
                    // The previous picture is removed only after IDPicture has moved to a new
                    // file, so a failed or rejected URL keeps the old picture.
                    Designer.SQLFS.SQLFile tmpFile = sqlFileSystem.GetFileByID(oldIDPicture);
                    if (tmpFile != null)
                        sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
                }

                dataChanged = true;
                if(!disableEvents) masterEditForm.DataChanged();
            
                ShowImagesInListBox();
            }
        }
        
        /// <summary>
        /// After confirmation, deletes the thumbnail file and clears both thumbnail fields; if no
        /// file with the stored ID is found, nothing changes and no change is flagged.
        /// </summary>
        private void btnDeleteThumbnail_Click(object sender, System.EventArgs e)
        {
            if (Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512), infrastructure.LanguageManager.GetString(513), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Designer.SQLFS.SQLFile tmpFile = sqlFileSystem.GetFileByID(ActualItemObject.IDThumbnail);
                if (tmpFile != null)
                {
                    sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
                    ActualItemObject.Thumbnail = string.Empty;
                    ActualItemObject.IDThumbnail = string.Empty;
                    ShowImagesInListBox();
                    dataChanged = true;
                    if(!disableEvents) masterEditForm.DataChanged();
                }
            }
        }

        /// <summary>
        /// Same as the thumbnail deletion, for the big picture fields; the same confirmation title
        /// is used with a different message.
        /// </summary>
        private void btnDeleteBigPicture_Click(object sender, System.EventArgs e)
        {
            if (Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512), infrastructure.LanguageManager.GetString(514), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Designer.SQLFS.SQLFile tmpFile = sqlFileSystem.GetFileByID(ActualItemObject.IDPicture);
                if (tmpFile != null)
                {
                    sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
                    ActualItemObject.Picture = string.Empty;
                    ActualItemObject.IDPicture = string.Empty;
                    ShowImagesInListBox();
                    dataChanged = true;
                    if(!disableEvents) masterEditForm.DataChanged();
                }
            }
        }

        /// <summary>
        /// Opens the clicked image in an asynchronous viewer; no state of this control is changed.
        /// </summary>
        private void imageListBox_MouseImageClick(object sender, Designer.SQLFS.SQLFile sqlFile, short imgType)
        {
            Designer.ImageViewer.AsyncImageViewer imageViewer = new Designer.ImageViewer.AsyncImageViewer();
            imageViewer.ShowImage(sqlFile, infrastructure); 
        }

        /// <summary>
        /// A click on an empty image slot runs the matching add handler, type 1 for the thumbnail
        /// and type 2 for the big picture, and only while its button is enabled, so read-only mode
        /// is respected.
        /// </summary>
        private void imageListBox_MouseImageEmptyClick(object sender, int index, short imgType)
        {
            if(imgType == 1 && btnAddThumbnail.Enabled)
                btnAddThumbnail_Click(btnAddThumbnail, new System.EventArgs());
            else if(imgType == 2 && btnAddBigPicture.Enabled)
                btnAddBigPicture_Click(btnAddBigPicture, new System.EventArgs());
        }

        /// <summary>
        /// Creates the role's special discount for this category on the first value change, then
        /// stores the editor value clamped to 0–100.
        /// </summary>
        private void ceDiscount_OnValueChanged(object sender, System.EventArgs e)
        {
            if (customerRoleDiscount == null)
            {
                customerRoleDiscount = customerRole.RightsHolder.AddSpecialDiscountForLevel(ActualItemObject);
            }        
            // Clamping example: 120 is stored as 100 and -5 as 0.
            customerRoleDiscount.Value = System.Math.Max(0d, System.Math.Min(100d, ceDiscount.Value));

            DataChanged();
        }

        /// <summary>
        /// Creates the guest discount lazily on first change and clamps its value to 0–100 like the
        /// role discount.
        /// </summary>
        private void ceGuestDiscount_OnValueChanged(object sender, System.EventArgs e)
        {
            if (guestDiscount == null) guestDiscount = CreateGuestDiscount();
            guestDiscount.Value = System.Math.Max(0d, System.Math.Min(100d, ceGuestDiscount.Value));

            DataChanged();
        }

        /// <summary>
        /// Supplies cell values for the account discount grid: column 0 shows the name, other
        /// columns the discount as a percentage.
        /// </summary>
        private void dgAccountDiscount_CellValueNeeded(object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && accountDiscounts != null && accountDiscounts.Count > 0)
            {
                if (e.ColumnIndex == 0)
                {
                    // The formatted contact address, last name first, is shown only when both
                    // Subject and ContactAddress are set; otherwise the username is shown.
                    if (accountDiscounts[e.RowIndex].Subject != null)
                    {
                        if (accountDiscounts[e.RowIndex].Subject.ContactAddress != null) e.Value = accountDiscounts[e.RowIndex].Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.LastNameFirstName);
                        else e.Value = accountDiscounts[e.RowIndex].Username;
                    }
                    else e.Value = accountDiscounts[e.RowIndex].Username;
                }
                else
                {
                    // The looked-up discount is cached in the account's Tag; a null result is not
                    // cached and is looked up again on the next request, showing "0%".
                    if (accountDiscounts[e.RowIndex].Tag == null) accountDiscounts[e.RowIndex].Tag = accountDiscounts[e.RowIndex].RightsHolder.GetSpecialDiscountForLevel(ActualItemObject);

                    Discount tmpDiscount = (Discount)accountDiscounts[e.RowIndex].Tag;
                    if (tmpDiscount != null) e.Value = tmpDiscount.Value + "%";
                    else e.Value = "0%";
                }
            }
        }

        /// <summary>
        /// Adds an account with a discount for this category, or updates the discount if the
        /// account is already in the list, matching accounts by PrimaryKey.
        /// </summary>
        private void btnAccountDiscountAdd_Click(object sender, System.EventArgs e)
        {
            using (AccountDiscountAddForm form = new AccountDiscountAddForm())
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    bool inList = false;
                    int idForEdit = -1;
                    // A match stores its index so the existing list instance, not the one from the
                    // dialog, gets the new value.
                    for (int i = 0; i <= accountDiscounts.Count - 1; i++) if (accountDiscounts[i].PrimaryKey == form.Account.PrimaryKey)
                        {
                            inList = true;
                            idForEdit = i;
                            break;
                        }

                    if (!inList)
                    {
                        // Re-adding an account deleted earlier in this session takes it off the
                        // pending-deletion list, so only the new discount is kept.
                        for (int i = 0; i <= accountDiscountsDeleted.Count - 1; i++) if (accountDiscountsDeleted[i].PrimaryKey == form.Account.PrimaryKey)
                                {
                                    accountDiscountsDeleted.RemoveAt(i);
                                    break;
                                }
                    }

                    // PrepareForUpdate runs on the dialog's account even when the list instance is
                    // the one that gets edited.
                    form.Account.PrepareForUpdate();
                    if (!inList)
                    {
                        Discount tmpDiscount = form.Account.RightsHolder.AddSpecialDiscountForLevel(ActualItemObject);
                        tmpDiscount.Value = form.Discount;
                        accountDiscounts.Add(form.Account);
                    }
                    else
                    {
                        // For a listed account AddSpecialDiscountForLevel is called on the list
                        // instance and its value is overwritten with the entered discount.
                        Discount tmpDiscount = accountDiscounts[idForEdit].RightsHolder.AddSpecialDiscountForLevel(ActualItemObject);
                        tmpDiscount.Value = form.Discount;
                    }
                    RefreshDataInGridAccountDiscounts();
                    DataChanged();
                    warningPanel.AddWarning(infrastructure.LanguageManager.GetString("CategoriesCodebookEdit.PersonalDiscountWarning"));
                }
            }
        }

        /// <summary>
        /// Moves the first selected account from the discount list to the pending-deletion list and
        /// refreshes the grid.
        /// </summary>
        private void btnAccountDiscountDelete_Click(object sender, System.EventArgs e)
        {
            // Needs at least one selected row; the delete button is enabled only when a row is
            // selected and the list is not empty.
            Account accountToDelete = accountDiscounts[dgAccountDiscount.SelectedRows[0].Index];
            accountToDelete.PrepareForUpdate();
            accountDiscounts.Remove(accountToDelete);
            accountDiscountsDeleted.Add(accountToDelete);
            RefreshDataInGridAccountDiscounts();
            DataChanged();
        }

        /// <summary>
        /// Enables delete and edit only with a selected row in a non-empty list and outside
        /// read-only mode.
        /// </summary>
        private void dgAccountDiscount_SelectionChanged(object sender, System.EventArgs e)
        {
            btnAccountDiscountDelete.Enabled = btnAccountDiscountEdit.Enabled = accountDiscounts.Count > 0 && dgAccountDiscount.SelectedRows.Count > 0 && !_readOnly;
        }

        /// <summary>
        /// Supplies cell values for the group discount grid: column 0 shows the group's TextID,
        /// other columns the cached discount as a percentage, "0%" when none is found.
        /// </summary>
        private void dgAccountGroupDiscount_CellValueNeeded(object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && accountGroupDiscounts != null && accountGroupDiscounts.Count > 0)
            {
                if (e.ColumnIndex == 0)
                {
                    // The group's ISObject is read without a null check.
                    e.Value = accountGroupDiscounts[e.RowIndex].ISObject.TextID;
                }
                else
                {
                    if (accountGroupDiscounts[e.RowIndex].Tag == null) accountGroupDiscounts[e.RowIndex].Tag = accountGroupDiscounts[e.RowIndex].RightsHolder.GetSpecialDiscountForLevel(ActualItemObject);

                    Discount tmpDiscount = (Discount)accountGroupDiscounts[e.RowIndex].Tag;
                    if (tmpDiscount != null) e.Value = tmpDiscount.Value.ToString() + "%";
                    else e.Value = "0%";
                }
            }
        }

        private void dgAccountGroupDiscount_SelectionChanged(object sender, System.EventArgs e)
        {
            btnAccountGroupDiscountDelete.Enabled = btnAccountGroupDiscountEdit.Enabled = accountGroupDiscounts.Count > 0 && dgAccountGroupDiscount.SelectedRows.Count > 0 && !_readOnly;
        }

        /// <summary>
        /// Adds an account group with a discount or updates an existing one, matching groups by
        /// PrimaryKey, the same way as the account handler.
        /// </summary>
        private void btnAccountGroupDiscountAdd_Click(object sender, System.EventArgs e)
        {
            using (AccountGroupDiscountAddForm form = new AccountGroupDiscountAddForm())
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    bool inList = false;
                    int idForEdit = -1;
                    for (int i = 0; i <= accountGroupDiscounts.Count - 1; i++) if (accountGroupDiscounts[i].PrimaryKey == form.AccountGroup.PrimaryKey)
                        {
                            inList = true;
                            idForEdit = i;
                            break;
                        }

                    if (!inList)
                    {
                        // Taking a re-added group off the pending-deletion list keeps it from
                        // being deleted on save.
                        for (int i = 0; i <= accountGroupDiscountsDeleted.Count - 1; i++) if (accountGroupDiscountsDeleted[i].PrimaryKey == form.AccountGroup.PrimaryKey)
                                {
                                    accountGroupDiscountsDeleted.RemoveAt(i);
                                    break;
                                }
                    }

                    form.AccountGroup.PrepareForUpdate();
                    if (!inList)
                    {
                        Discount tmpDiscount = form.AccountGroup.RightsHolder.AddSpecialDiscountForLevel(ActualItemObject);
                        tmpDiscount.Value = form.Discount;
                        accountGroupDiscounts.Add(form.AccountGroup);
                    }
                    else
                    {
                        // An existing group gets its discount updated on the list instance; unlike
                        // the account handler, no warning is added to the warning panel.
                        Discount tmpDiscount = accountGroupDiscounts[idForEdit].RightsHolder.AddSpecialDiscountForLevel(ActualItemObject);
                        tmpDiscount.Value = form.Discount;
                    }
                    RefreshDataInGridAccountGroupDiscounts();
                    DataChanged();
                }
            }
        }
    }
}
