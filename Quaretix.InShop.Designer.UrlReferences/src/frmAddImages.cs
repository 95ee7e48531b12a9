/*
 * Collects a list of image files for bulk adding and returns the chosen paths together with
 * thumbnail and link-position settings. Files arrive from the file dialog, from drag and drop onto
 * the list view, or from callers through AddFiles. Each file is keyed by its lower-cased path in
 * imageList and shown as a list view item. Every change in the item count raises
 * OnChangeItemsCount, which toggles the OK button. UpdateGui must run before the form is shown,
 * because it loads the saved settings and sets _Infrastructure, which the closing and
 * combo-formatting handlers use; the settings are written back on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.UrlReferences
{
    public partial class frmAddImages : Form
    {
        /// <summary>
        /// Událost vyvolaná při změně počtu položek v seznamu.
        /// </summary>
        public event EventHandler OnChangeItemsCount;

        /// <summary>
        /// Obsahuje mapování OriginalImageFileName -> ListViewItem, pro snadné SCHOVÁNÍ a ZOBRAZENÍ obrázků beze změny na disku.
        /// </summary>
        private Dictionary<string, ListViewItem> items = new Dictionary<string, ListViewItem>();

        /// <summary>
        /// Stays null until UpdateGui assigns it; FormClosing and cbPosition_Format both
        /// dereference it.
        /// </summary>
        Quaretix.InShop.Designer.Modules.DesignerInfrastructure _Infrastructure = null;
   
        public frmAddImages()
        {
            InitializeComponent();
            // The form subscribes to its own event, so every count change raised by AddFiles or
            // the key handler also refreshes the OK button.
            OnChangeItemsCount += new EventHandler(frmAddImages_OnChangeItemsCount);
        }

        void frmAddImages_OnChangeItemsCount(object sender, EventArgs e)
        {
            // OK is usable only while at least one image is listed; the designer starts it
            // disabled.
            btnOK.Enabled = listView.Items.Count > 0;
        }

        private void panel1_Paint (object sender, PaintEventArgs e)
        {}
     
        /// <summary>
        /// Aktualizuje GUI prvky (texty ve správném jazyce).
        /// </summary>
        /// <param name="infrastructure"></param>
        public void UpdateGui(Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure)
        {
            _Infrastructure = infrastructure;
            // Defaults of 64 px apply only when the stored "cewidth"/"ceheight" values below are
            // absent.
            ceWidth.Value = 64;
            ceHeight.Value = 64;
            label1.Text = infrastructure.LanguageManager.GetString(2428);
            this.Text = infrastructure.LanguageManager.GetString(4079);
            chbGenerateThumbnail.Text= infrastructure.LanguageManager.GetString(4081);
            btnAddImages.Text= infrastructure.LanguageManager.GetString(4080);
            rbWidth.Text = infrastructure.LanguageManager.GetString(4083);
            rbHeight.Text = infrastructure.LanguageManager.GetString(4082);
           
            // A missing key falls back to no thumbnail generation, which also leaves pRadios
            // disabled.
            if (_Infrastructure.SQLConfig.ValueExists("frmaddimages", "generateThumbnail"))
                chbGenerateThumbnail.Checked= _Infrastructure.SQLConfig.ReadBoolean("frmaddimages", "generateThumbnail");
            else
                chbGenerateThumbnail.Checked= false;

            // With no stored choice, fixed-height mode is selected instead of the designer's
            // default width mode.
            if (_Infrastructure.SQLConfig.ValueExists("frmaddimages", "solidwidth"))
                rbWidth.Checked = _Infrastructure.SQLConfig.ReadBoolean("frmaddimages", "solidwidth");
            else
                rbHeight.Checked = true;

            if (_Infrastructure.SQLConfig.ValueExists("frmaddimages", "cewidth"))
                ceWidth.Value = _Infrastructure.SQLConfig.ReadInteger("frmaddimages", "cewidth");

            if (_Infrastructure.SQLConfig.ValueExists("frmaddimages", "ceheight"))
                ceHeight.Value = _Infrastructure.SQLConfig.ReadInteger("frmaddimages", "ceheight");

            // Restores the folder persisted by FormClosing.
            if (_Infrastructure.SQLConfig.ValueExists("frmaddimages", "initialdirectory"))
                openFileDialog.InitialDirectory = _Infrastructure.SQLConfig.ReadString("frmaddimages", "initialdirectory");
            btnOK.Text = infrastructure.LanguageManager.GetString(10);
            btnCancel.Text = infrastructure.LanguageManager.GetString(13);

            // EndUpdate sits in finally so that combo repainting resumes even if filling the items
            // throws.
            cbPosition.BeginUpdate();
            try
            {
                cbPosition.Items.Clear();
                // Items are enum values, not strings; cbPosition_Format supplies their localized
                // display text.
                cbPosition.Items.Add(BusinessLayer.URLReference.EnumUrlWindowPosition.WINDOW);
                cbPosition.Items.Add(BusinessLayer.URLReference.EnumUrlWindowPosition.TAB);
                cbPosition.Items.Add(BusinessLayer.URLReference.EnumUrlWindowPosition.UNDER);
                // Selects the second item added, so the default is TAB.
                cbPosition.SelectedIndex = 1;/*TAB*/
            }
            finally
            {
                cbPosition.EndUpdate();
            }
        }

        public short Position
        {
            get
            {
                // Maps the selected item back through its enum name (parsed case-insensitively) to
                // its numeric value; if the name is not a defined member, 1 is returned.
                if (Enum.IsDefined(typeof(BusinessLayer.URLReference.EnumUrlWindowPosition), cbPosition.SelectedItem.ToString()))
                {
                    return (short)(BusinessLayer.URLReference.EnumUrlWindowPosition)Enum.Parse(typeof(BusinessLayer.URLReference.EnumUrlWindowPosition), cbPosition.SelectedItem.ToString(), true);
                }
                return 1;
            }
            set
            {
                // The short is cast to the enum so that it matches an item object held in
                // cbPosition.Items.
                cbPosition.SelectedItem =(BusinessLayer.URLReference.EnumUrlWindowPosition)value;
            }
        }
        
        /// <summary>
        /// Vrací cesty k jednotlivým souborům.
        /// </summary>
        public string[] FileNames
        {
            get
            {
                string[] ret = null;
                // Returns null unless the dialog closed with OK; otherwise the paths come from the
                // imageList keys, which are the lower-cased paths created in AddFiles.
                if (this.DialogResult == DialogResult.OK)
                {
                    ret = new string[imageList.Images.Keys.Count];
                    imageList.Images.Keys.CopyTo(ret, 0);
                    
                }
                return ret;
            }
        }

        public bool GenerateIcon
        {
            get
            {
                return chbGenerateThumbnail.Checked;
            }
        }

        public bool SolidThumbnailWidth
        {
            get
            {
                return rbWidth.Checked;
            }
        }

        /// <summary>
        /// When true, both the add button and the automatic dialog on Shown do nothing, so files
        /// must come through AddFiles or drag and drop.
        /// </summary>
        public bool HideOpenFileDialog
        {
            get;
            set;
        }
        
        public int ThumbnailWidth
        {
            get
            {
                return (int)ceWidth.Value;
            }
        }

        public int ThumbnailHeight
        {
            get
            {
                return (int)ceHeight.Value;
            }
        }

        private void btnAddImages_Click(object sender, EventArgs e)
        {
            //jen pokud není nastaven HIDE open file dialog
            if (!HideOpenFileDialog)
            {
                // Files are added only if the user confirms the dialog; Cancel adds nothing.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string[] fileNames = openFileDialog.FileNames;

                    AddFiles(fileNames);
                }
            }
        }

        public void AddFiles(string[] sFiles)
        {
            ListViewItem lvItem;
            for (int i = 0; i < sFiles.Length; i++)
            {

                // Lower-casing makes duplicate detection case-insensitive: "C:\A.JPG" and
                // "c:\a.jpg" map to one key, and FileNames returns the lower-case form.
                string fileName = sFiles[i].ToLower();
                // A path that is already listed is skipped, so repeated selections or drops never
                // duplicate an item.
                if (!imageList.Images.ContainsKey(fileName))
                {
                    Image img = null;
                  
                    try
                    {
                        // Any load failure, such as a non-image or a missing file, falls back to
                        // the Document resource icon; the file is still added.
                        img = Image.FromFile(fileName);
                    }
                    catch (Exception)
                    {
                        img = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.Document;
                    }

                    imageList.Images.Add(fileName,img);
                    
                    lvItem = new ListViewItem();
                    lvItem.Text = Path.GetFileNameWithoutExtension(fileName);
                    // ImageKey links the item to its thumbnail and is the key that the Delete
                    // handler later uses to remove it from imageList.
                    lvItem.ImageKey = fileName;
                    lvItem.ToolTipText = fileName;
                    listView.Items.Add(lvItem);
                }
            }

            // Raised once per call, even when every file was skipped.
            if (OnChangeItemsCount != null)
                OnChangeItemsCount(this,EventArgs.Empty);
        }
 
        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            //delete -  #region remove selected items from ilst
            if (e.KeyCode == Keys.Delete)
            {
                //nejprve si vytáhnu seznam položek, které chci odstranit, protože pokud bych to dělal v for each, tak se změní kolekce se kterou iteruji 
                List<ListViewItem> toDelete = new List<ListViewItem>();
                // Copies the selection first, because removing items while enumerating
                // SelectedItems would change that collection mid-loop.
                foreach (ListViewItem itm in listView.SelectedItems)
                {
                    toDelete.Add(itm);
                }

                foreach (ListViewItem itm in toDelete)
                {
                    listView.Items.Remove(itm);
                    // Removing by the same key keeps imageList, and therefore FileNames, in step
                    // with the visible list.
                    imageList.Images.RemoveByKey(itm.ImageKey);
                }
            }
            // Runs after any key press, not only Delete, so the OK state is recomputed each time.
            if (OnChangeItemsCount != null)
                OnChangeItemsCount(this,EventArgs.Empty);
         }

        /// <summary>
        /// Showing the form opens the file dialog at once, unless HideOpenFileDialog is set because
        /// files were supplied beforehand.
        /// </summary>
        private void frmAddImages_Shown(object sender, EventArgs e)
        {
            //pokud jsou počáteční soubory, nepoužije se open dialog, který se otevře automaticky při zobrazení okna dialogu
            btnAddImages_Click(this, EventArgs.Empty);
        }

        private void chbGenerateThumbnail_CheckedChanged(object sender, EventArgs e)
        {
            // The width and height options matter only when thumbnails are generated.
            pRadios.Enabled = chbGenerateThumbnail.Checked;
        }

        /// <summary>
        /// Only the edit box belonging to the checked radio button accepts input.
        /// </summary>
        private void rbWidth_CheckedChanged(object sender, EventArgs e)
        {
            ceWidth.Enabled = rbWidth.Checked;
        }

        private void rbHeight_CheckedChanged(object sender, EventArgs e)
        {
            ceHeight.Enabled = rbHeight.Checked;
        }

       

        private void frmAddImages_FormClosing(object sender, FormClosingEventArgs e)
        {//byl kliknut na OK
            if (this.DialogResult == DialogResult.OK)
            {
                // Only the active dimension is checked. For example, width mode with ceWidth at 0
                // shows the warning, while an invalid height is ignored in that mode.
                if (GenerateIcon && ((SolidThumbnailWidth && ceWidth.Value <= 0) || (!SolidThumbnailWidth && ceHeight.Value <= 0)))
                {
                    StandardHTMLDialog.Show(this.Text,
                    _Infrastructure.LanguageManager.GetString(4084),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Cancelling keeps the dialog open so the user can correct the value.
                    e.Cancel = true;
                }


            }
            
            //ulozeni konfigurace
            _Infrastructure.SQLConfig.WriteValue("frmaddimages", "generateThumbnail", chbGenerateThumbnail.Checked);
            _Infrastructure.SQLConfig.WriteValue("frmaddimages", "solidwidth", rbWidth.Checked);
            _Infrastructure.SQLConfig.WriteValue("frmaddimages", "cewidth", (int)ceWidth.Value);
            _Infrastructure.SQLConfig.WriteValue("frmaddimages", "ceheight", (int)ceHeight.Value);
            _Infrastructure.SQLConfig.WriteValue("frmaddimages", "initialdirectory", openFileDialog.InitialDirectory); 
            
            // Commits the writes above. These run on every close attempt, including Storno and a
            // close cancelled by validation.
            _Infrastructure.SQLConfig.ApplyChanges();
        }

        private static String[] imgExtensions = new String[] { ".jpg", ".jpeg", ".png", ".gif" };
       

        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            //https://www.codeproject.com/Articles/15516/Second-take-on-drag-and-drop-between-an-application
            // Drag & Drop from native Windows Explorer
            String[] filenames = (String[])e.Data.GetData(DataFormats.FileDrop);
            // Dropped files go through the same de-duplication and fallback icon as dialog
            // selections; the file type is not filtered.
            AddFiles(filenames);
            e.Effect = DragDropEffects.None;
        }

        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops from the shell are accepted, and they show the copy cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void listView_DragLeave(object sender, EventArgs e)
        {
        }

        private void cbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Replaces each enum item's display text with a localized string. Any exception, for
        /// example a null _Infrastructure or an item that is not this enum, is logged instead of
        /// propagating.
        /// </summary>
        private void cbPosition_Format(object sender, ListControlConvertEventArgs e)
        {
            try
            {
                // The switch has no default, so an unlisted value keeps its standard text.
                switch ((BusinessLayer.URLReference.EnumUrlWindowPosition)e.ListItem)
                {
                     case BusinessLayer.URLReference.EnumUrlWindowPosition.TAB:
                        e.Value = _Infrastructure.LanguageManager.GetString(2430);
                        break;
                    case BusinessLayer.URLReference.EnumUrlWindowPosition.WINDOW:
                        e.Value = _Infrastructure.LanguageManager.GetString(2429);
                        break;
                    case BusinessLayer.URLReference.EnumUrlWindowPosition.UNDER:
                        e.Value = _Infrastructure.LanguageManager.GetString(2431);
                        break;
                   
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, _Infrastructure);
            }

        }

     
    }
}
