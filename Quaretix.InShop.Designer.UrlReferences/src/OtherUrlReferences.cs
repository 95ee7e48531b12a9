/*
 * Shows the URL references of one business object in a virtual-mode grid and lets the user add,
 * edit, delete, reorder, open and bulk-add them. OnlyProtected decides whether the object's other
 * or protected references are used. Each grid row carries its URLReference in Tag, and
 * CellValueNeeded turns that Tag into cell text, so UpdateData only has to rebuild the rows from
 * the list `urls`, which is sorted by Ordering and then Description. Local references keep their
 * content as files in an SQLFileSystem: LoadAndParsePage stores a page and, for HTML, its linked
 * CSS, scripts and local files, and records their names in FileList; DoDeletePage removes them
 * again using keys from CreateItemIndentity. Icons are stored as separate files, and their ID is
 * kept in IconGuid. The infrastructure-taking constructor has to be used at runtime, and the
 * caller then calls UpdateData to fill the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.CSSParser;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Controls;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;


namespace Quaretix.InShop.Designer.UrlReferences
{
    public partial class OtherUrlReferences : UserControl
    {
        /// <summary>
        /// Supplies the language manager, database engine, active language and temp paths; it stays
        /// null when the parameterless constructor is used.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Object whose reference collections are shown; getUrlReferences picks the collection, and
        /// its ISObject creates new references.
        /// </summary>
        private ISObjectBase isObjectBase;
        /// <summary>
        /// Single file system shared by add, edit, delete, parsing, the cell lookups and
        /// thumbnails; each of them loads into or changes this same instance.
        /// </summary>
        private SQLFileSystem sqlFileSystem;
        private const string DEST_FOLDER = "";

        private bool disableEvents = false;
        /// <summary>
        /// Backing field of OnlyProtected: false works on OtherUrlReferences, true on
        /// ProtectedUrlReferences, both for reading and for creating new references.
        /// </summary>
        private bool _OnlyProtected = false;

        /// <summary>
        /// Designer-only constructor; it builds the controls but leaves infrastructure,
        /// isObjectBase and sqlFileSystem null.
        /// </summary>
        public OtherUrlReferences()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised after an add, after an edit confirmed with OK, after a delete and after each
        /// bulk-added image; moving rows up or down does not raise it.
        /// </summary>
        public event EventHandler DataChanged;

        bool _readOnly = false;
        /// <summary>
        /// Setting true hides the whole toolbar and makes the grid read-only; setting false
        /// afterwards only clears the flag and does not show the toolbar again. The add, edit,
        /// delete and move handlers, DoDeletePage and LoadAndParsePage return at once while it is
        /// true, and so do the keyboard and double-click shortcuts, because they call those
        /// handlers.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (_readOnly)
                {
                    toolStrip1.Visible = false;
                    dgReferences.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Runtime constructor; it creates the shared file system on the infrastructure's database
        /// engine and localizes the texts, but it loads no rows.
        /// </summary>
        public OtherUrlReferences(DesignerInfrastructure infrastructure, ISObjectBase isObjectBase)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            this.isObjectBase = isObjectBase;
            sqlFileSystem = new SQLFileSystem(infrastructure.DbEngine);
            this.UpdateGui();
        }

        /// <summary>
        /// Replaces the designer's texts with strings from the language manager, some looked up by
        /// numeric ID and some by control and key.
        /// </summary>
        private void UpdateGui()
        {
            disableEvents = true;

            this.tsAdd.Text = infrastructure.LanguageManager.GetString(2423);
            this.tsEdit.Text = infrastructure.LanguageManager.GetString(2424);
            this.tsDelete.Text = infrastructure.LanguageManager.GetString(2425);
            this.Description.HeaderText = infrastructure.LanguageManager.GetString(2434);
            this.Link.HeaderText = infrastructure.LanguageManager.GetString(2435);
            this.FileType.HeaderText = infrastructure.LanguageManager.GetString(2436);
            this.tsDown.Text = infrastructure.LanguageManager.GetString(2438);
            this.tsUp.Text = infrastructure.LanguageManager.GetString(2437);
            this.tsShowFile.Text = infrastructure.LanguageManager.GetString(4077);
            this.tsAddImages.Text = infrastructure.LanguageManager.GetString(this, "tsAddImages");
            this.colState.HeaderText = infrastructure.LanguageManager.GetString(this, "colState");
            this.colDataSize.HeaderText = infrastructure.LanguageManager.GetString(this, "colDataSize");

            // The grid's own cell tooltips stay off, because mkToolTip1 shows the text and
            // thumbnail instead, fed by the mouse-enter handler.
            dgReferences.ShowCellToolTips = false;
            this.mkToolTip1.AdjustSize = true;
        }

        /// <summary>
        /// Set this before calling UpdateData, since it changes which collection is read and where
        /// new references go.
        /// </summary>
        public bool OnlyProtected
        {
            get { return _OnlyProtected; }
            set
            {
                _OnlyProtected = value;
            }
        }

        /// <summary>
        /// Builds the key a stored file is filed under by hashing the reference Guid joined with
        /// the file name. A language-dependent reference also puts the active language's ExternalID
        /// between the two, so the same name gets a different key per language. Two references
        /// storing "a.css" get different keys because their Guids differ.
        /// </summary>
        private int CreateItemIndentity(URLReference reference, string item)
        {
            if (reference.LangInDependent)
                return (reference.Guid + item).GetHashCodeInvariant();
            else
                return (reference.Guid + this.infrastructure.ActiveLanguage.ISObject.ExternalID + item).GetHashCodeInvariant();
        }
        
        /// <summary>
        /// Fills the rows straight from the collection in its stored order and tags row i with
        /// reference i; unlike UpdateData, it neither sorts nor fills urls.
        /// </summary>
        private void LoadReferences()
        {
            URLReferenceCollection references = this.getUrlReferences();

            this.dgReferences.Rows.Clear();
            this.dgReferences.RowCount = references.Count;
            int newRow;
            for (int i = 0; i < references.Count; i++)
            {
                newRow = this.dgReferences.Rows.Add();                
                this.dgReferences.Rows[i].Tag = references[i];
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Besides repainting, it moves keyboard focus to the grid.
            dgReferences.Focus();
        }

        /// <summary>
        /// Both the display and the delete search go through here, so they always look at the
        /// collection that OnlyProtected selects.
        /// </summary>
        URLReferenceCollection getUrlReferences()
        {
            if (!_OnlyProtected)
                return isObjectBase.OtherUrlReferences;
            else
                return isObjectBase.ProtectedUrlReferences;
        }

        /// <summary>
        /// Sorted working copy of the references; after UpdateData, row i shows urls[i], which lets
        /// the move handlers reorder by row index and ReOrderRefs write the new order back.
        /// </summary>
        List<URLReference> urls = new List<URLReference>();

        /// <summary>
        /// Re-reads the current collection rather than trusting urls, sorts it and adds one row per
        /// reference with the reference as Tag. The cell text comes later on demand through
        /// CellValueNeeded. A reference added only to urls and not to the collection disappears
        /// here.
        /// </summary>
        public void UpdateData()
        {
            this.dgReferences.Rows.Clear();
            urls.Clear();
            int newRow;

            URLReferenceCollection references = this.getUrlReferences();
            for (int i = 0; i < references.Count; i++)
            {
                urls.Add(references[i]);
            }

            // Orders by Ordering first and Description second, so the rows come out in the stored
            // order.
            urls.Sort(new UrlComparer());

            for (int i = 0; i < urls.Count; i++)
            {
                newRow = this.dgReferences.Rows.Add();
                this.dgReferences.Rows[i].Tag = urls[i];
            }
        }
        
        /// <summary>
        /// Commits the file system's pending changes under the given owner IDs.
        /// </summary>
        public void Save(int IDOwner, int IDOwnerISObject)
        {
            sqlFileSystem.ApplyChanges(IDOwner, IDOwnerISObject);
        }

        /// <summary>
        /// Runs the stored-file lookup for every reference in urls, in row order, loading each one
        /// into the shared file system.
        /// </summary>
        public void ReadAllFiles()
        {
            for (int i = 0; i < urls.Count; i++)
            { 
                SQLFile file = this.getSQLFile(urls[i]);
            }
        }

        /// <summary>
        /// Sorts by Ordering ascending and breaks ties with String.CompareTo on Description, which
        /// compares culture-sensitively. For example, Ordering 0 comes before 100, and two entries
        /// at 100 named "b" and "a" give "a" first. The subtraction gives the correct sign as long
        /// as the difference fits an int, which holds for ReOrderRefs values of i*100.
        /// </summary>
        class UrlComparer : IComparer<URLReference>
        {
            public int Compare(URLReference x, URLReference y)
            {
                if (x.Ordering == y.Ordering)
                    return x.Description.CompareTo(y.Description);
                else
                    return x.Ordering - y.Ordering;
            }          
        }


        private void urlBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Add: shows the selection dialog and, on OK, creates a reference in the collection chosen
        /// by OnlyProtected. A local file is stored through LoadAndParsePage, while a web address
        /// is only recorded. An optional icon is stored as its own file in both cases. The new
        /// reference is then placed last in the order and selected.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            UrlReferenceSelect select = new UrlReferenceSelect();
            select.Infrastructure = this.infrastructure;
            select.UpdateGui();
            if(select.ShowDialog(this) == DialogResult.OK)
            {
                URLReference reference = null;
                if (!this._OnlyProtected)
                    reference = isObjectBase.ISObject.AddNewOtherUrlReference();
                else
                    reference = isObjectBase.ISObject.AddNewProtectedUrlReference();

                reference.WindowType = select.Position;
                // Set before LoadAndParsePage, so that the key from CreateItemIndentity leaves out
                // the language and the files go to the language-independent level.
                reference.LangInDependent = true;
                if (select.IsLocal)
                {
                    reference.ReferenceType = (short)URLReferenceTypes.LocalSolution;
                    // Only the bare file name is kept; the full path goes to LoadAndParsePage,
                    // which reads the content from disk into the database.
                    reference.URLAddress = Path.GetFileName(select.Url);
                    LoadAndParsePage(reference, select.Url);

                    // An empty IconFile means no icon was chosen, so no icon file is created.
                    if (select.IconFile != String.Empty)
                    {
                        // Icons are filed at the BusinessObject level under the hash of the
                        // reference Guid, separately from the page files that FileList lists.
                        SQLFile file = sqlFileSystem.CreateFile(SQLLevels.BusinessObject, reference.Guid.GetHashCodeInvariant(), reference.IDISobject, isObjectBase.ISObject.IDISObjectType);
                        file.AssignDataFromFile(select.IconFile);
                        file.OriginalPath = select.IconFile;
                        file.OriginalFileName = Path.GetFileNameWithoutExtension(select.IconFile);
                        file.OriginalExtension = Path.GetExtension(select.IconFile);
                        file.ImageType = (int)ImageTypes.FreeForm;
                        reference.Icon = Path.GetFileName(select.IconFile);
						// IconGuid is how edit, delete and getThumbnail find this icon file again
						// later.
						reference.IconGuid = file.ID.ToString();
                        // Commits the icon at once rather than leaving it for Save.
                        sqlFileSystem.ApplyChanges();
                    }

                }
                else
                {
                    reference.ReferenceType = (short)URLReferenceTypes.OuterWWW;
                    // Web references get the ".url" TextID on their ISObject; local references do
                    // not get one.
                    reference.ISObject.TextID = ".url";
                    reference.URLAddress = select.Url;
                    if (select.IconFile != String.Empty)
                    {
                        SQLFile file = sqlFileSystem.CreateFile(SQLLevels.BusinessObject, reference.Guid.GetHashCodeInvariant(), reference.IDISobject, isObjectBase.ISObject.IDISObjectType);
                        file.AssignDataFromFile(select.IconFile);
                        file.OriginalPath = select.IconFile;
                        file.OriginalFileName = Path.GetFileNameWithoutExtension(select.IconFile);
                        file.OriginalExtension = Path.GetExtension(select.IconFile);
                        file.ImageType = (int)ImageTypes.FreeForm;
                        reference.Icon = Path.GetFileName(select.IconFile);
						reference.IconGuid = file.ID.ToString();
                        sqlFileSystem.ApplyChanges();
                    }
                }
                reference.Description = select.Description;
                if (DataChanged != null) DataChanged(this, EventArgs.Empty);
               
                // Appending to urls and renumbering gives the new reference the highest Ordering:
                // with three existing entries it gets 300, after 0, 100 and 200.
                urls.Add(reference);

                this.ReOrderRefs();

                // Rebuilding re-sorts, so the new reference ends up in the last row, which is then
                // selected.
                this.UpdateData();

                this.dgReferences.Rows[this.dgReferences.Rows.Count-1].Selected = true;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Virtual mode asks for each cell here. ColumnIndex is the index from the designer's
        /// AddRange order (0 description, 1 address, 2 type, 3 state, 4 size) and stays the same
        /// when the user drags columns around. Rows without a Tag, and the header row at -1, get no
        /// value.
        /// </summary>
        private void dgReferences_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if(e.RowIndex > -1 && dgReferences.Rows[e.RowIndex].Tag != null)
            {
                URLReference reference = dgReferences.Rows[e.RowIndex].Tag as URLReference;
                switch (e.ColumnIndex)
                {
                    case 0:                        
                        e.Value = reference.Description;
                        break;

                    case 1:
                        e.Value = reference.URLAddress;
                        break;

                    case 2:
                        // Web references show a fixed localized text; local ones put the extension
                        // into a localized format, so "photo.jpg" passes ".jpg".
                        if (reference.ReferenceType == (short)URLReferenceTypes.OuterWWW)
                            e.Value = infrastructure.LanguageManager.GetString(2432);
                        else

                            e.Value = string.Format(infrastructure.LanguageManager.GetString(2433), Path.GetExtension(reference.URLAddress));
                        break;

                    case 3:
                        // Only local references have a state or size; for web references, columns
                        // 3 and 4 stay empty.
                        if (reference.ReferenceType == (short)URLReferenceTypes.LocalSolution)
                        {
                            // Each state or size request runs the full lookup against the database
                            // again, once for every cell that is drawn.
                            SQLFile file = getSQLFile(reference);
                            if (file != null)
                                e.Value = "Uložen v DB";
                            else
                                e.Value = "Chybí v DB";
                        }
                        break;

                    case 4:
                        if (reference.ReferenceType == (short)URLReferenceTypes.LocalSolution)
                        {
                            SQLFile file = getSQLFile(reference);
                            if (file != null)
                            {
                                e.Value = formatSize(file.Size);
                            }
                            else
                                e.Value = "?";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Formats a byte count for the size column. Below 4096 it shows plain bytes, e.g. 3000
        /// gives "3000 B". Below 10 kB it shows one decimal, e.g. 4096 gives "4.0 kB". Below 1 MB
        /// it shows whole kB, e.g. 20480 gives "20 kB". Then one decimal up to 10 MB, e.g. 1048576
        /// gives "1.0 MB", and whole MB above that. The decimal separator follows the current
        /// culture.
        /// </summary>
        private object formatSize(long size)
        {
            double dKB = (double)size / (double)1024;
            double dMB = dKB / (double)1024;

            if (size < (long)4 * (long)1024)
                return size.ToString() + " B";
            else
                if (dKB < 10)
                {                    
                    return dKB.ToString("#.0") + " kB";
                }
                else
                    if (dMB < 1)
                        return dKB.ToString("#") + " kB";
                    else
                        if (dMB < 10)
                            return dMB.ToString("#.0") + " MB";
                        else
                            return dMB.ToString("#") + " MB";
        }

        /// <summary>
        /// Finds the stored page file of a local reference, or returns null. It first loads by the
        /// exact URLAddress and, if nothing is found, loads again with the name in lower case. It
        /// then compares OriginalFileName plus OriginalExtension with the tested name, ignoring
        /// case once the lower-case load has run. For example, "Page.HTM" may be retried as
        /// "page.htm" and then match a file stored as "Page.htm".
        /// </summary>
        private SQLFile getSQLFile(URLReference rf)
        {
            bool testedLower = false;
            String testName = rf.URLAddress;
            int count = 0;
            // Uses the same key expression that LoadAndParsePage uses for a non-HTML file;
            // GetFileName of the combined path gives back the bare name.
            sqlFileSystem.LoadFilesFromLevel(SQLLevels.BusinessObjectDependent, UrlReferenceControl.CreateItemIndentityForLangInDep(rf, Path.GetFileName(Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf),testName))), ref count);
            if (count == 0)
            {
                testName = testName.ToLower();
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.BusinessObjectDependent, UrlReferenceControl.CreateItemIndentityForLangInDep(rf, Path.GetFileName(Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), testName))));
                testedLower = true;
            }
            // Second retry in lower case, taken when the shared file system holds no files at all
            // after the loads above.
            if (sqlFileSystem.Files.Count == 0)
            {
                testName = testName.ToLower();
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.BusinessObjectDependent, UrlReferenceControl.CreateItemIndentityForLangInDep(rf, Path.GetFileName(Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), testName))));
                testedLower = true;
            }
            foreach (SQLFile file in sqlFileSystem.Files)
            {
                String compFileName = file.OriginalFileName + file.OriginalExtension;
                if (compFileName == testName)
                    return file;
                if (testedLower)
                    if (compFileName.ToLower() == testName)
                        return file;
            }
            return null;
        }

        /// <summary>
        /// Edit: opens the dialog filled from the selected reference and, on OK, writes the
        /// settings back. A local reference is parsed again, and LoadAndParsePage deletes the
        /// previously stored files first. The icon is replaced when the dialog's value differs from
        /// the stored Icon name, and removed when the dialog returns no icon.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (this.dgReferences.SelectedRows.Count > 0)
            {
                int rowIndex = this.dgReferences.SelectedRows[0].Index;
                UrlReferenceSelect select = new UrlReferenceSelect();
                select.Infrastructure = this.infrastructure;
                select.EditMode = true;
                URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                select.UpdateGui();
                select.LoadUrlReference(reference, sqlFileSystem);
                
                if (select.ShowDialog(this) == DialogResult.OK)
                {
                    reference.WindowType = select.Position;
                    if (select.IsLocal)
                    {
                        reference.ReferenceType = (short)URLReferenceTypes.LocalSolution;
                        reference.URLAddress = Path.GetFileName(select.Url);
                        LoadAndParsePage(reference, select.Url);
                        
                        if (select.IconFile != String.Empty)
                        {
                            // Icon holds only a file name, and any difference between the two
                            // strings makes the icon be stored again and the old IconGuid file be
                            // deleted.
                            if (select.IconFile != reference.Icon)
                            {
                                if (reference.IconGuid != String.Empty)
                                {
                                    this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                }
                                SQLFile file = sqlFileSystem.CreateFile(SQLLevels.BusinessObject, 
																	    reference.Guid.GetHashCodeInvariant(),
																	    reference.IDISobject, 
																	    isObjectBase.ISObject.IDISObjectType);
                                file.AssignDataFromFile(select.IconFile);
                                file.OriginalPath = select.IconFile;
                                file.OriginalFileName = Path.GetFileNameWithoutExtension(select.IconFile);
                                file.OriginalExtension = Path.GetExtension(select.IconFile);
                                file.ImageType = (int)ImageTypes.FreeForm;
                                sqlFileSystem.ApplyChanges();
                                reference.Icon = Path.GetFileName(select.IconFile);
								reference.IconGuid = file.ID.ToString();
                            }
                        }
                        else
                        {
                            // An empty icon choice deletes the stored icon file and clears both
                            // icon fields.
                            if (reference.IconGuid != String.Empty)
                            {
                                this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                reference.IconGuid = String.Empty;                              
                                reference.Icon = String.Empty;
                                sqlFileSystem.ApplyChanges();
                            }
                        }
                        
                    }
                    else
                    {
                        reference.ReferenceType = (short)URLReferenceTypes.OuterWWW;
                        reference.URLAddress = select.Url;
                        
                        if (select.IconFile != String.Empty)
                        {
                            if (select.IconFile != reference.Icon)
                            {
                                if (reference.IconGuid != String.Empty)
                                {
                                    this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                }                               
                                SQLFile file = sqlFileSystem.CreateFile(SQLLevels.BusinessObject, 
																	    reference.Guid.GetHashCodeInvariant(), 
																	    reference.IDISobject, 
																	    isObjectBase.ISObject.IDISObjectType);
                                file.AssignDataFromFile(select.IconFile);
                                file.OriginalPath = select.IconFile;
                                file.OriginalFileName = Path.GetFileNameWithoutExtension(select.IconFile);
                                file.OriginalExtension = Path.GetExtension(select.IconFile);
                                file.ImageType = (int)ImageTypes.FreeForm;
                                sqlFileSystem.ApplyChanges();
                                reference.Icon = Path.GetFileName(select.IconFile);
								reference.IconGuid = file.ID.ToString();
                            }
                        }
                        else
                        {
                            if (reference.IconGuid != String.Empty)
                            {
                                this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                reference.IconGuid = String.Empty;                              
                                reference.Icon = String.Empty;
                                sqlFileSystem.ApplyChanges();
                            }
                        }
                    }

                    reference.WindowType = select.Position;
                    reference.Description = select.Description;
                    if (DataChanged != null) DataChanged(this, EventArgs.Empty);
                }
                // Runs even when the dialog was cancelled; Ordering is not changed here, so the
                // same row index still points to the edited reference and is selected again.
                this.UpdateData();

                this.dgReferences.Rows[rowIndex].Selected = true;
            }

        }

        /// <summary>
        /// Delete: asks for confirmation, using the description that CellValueNeeded gives for
        /// column 0, then removes the reference, its icon file and its stored page files.
        /// MultiSelect is off, so at most one row is selected and the loop runs once.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if(this.dgReferences.SelectedRows.Count > 0)
            {
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2440),
                                            string.Format(infrastructure.LanguageManager.GetString(2441), dgReferences[0, dgReferences.SelectedRows[0].Index].Value),
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Warning)
                            == DialogResult.Yes)
                {

                    for (int i = 0; i < this.dgReferences.SelectedRows.Count; i++)
                    {
                        URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                        int index = -1;
                        URLReferenceCollection urlReferences = this.getUrlReferences();
                        // Finds the reference's position in the collection with Compare, since the
                        // collection is removed from by index.
                        for (int j = 0; j < urlReferences.Count; j++)
                        {
                            if (reference.Compare(urlReferences[j]))
                            {
                                index = j;
                                break;                              
                            }
                        }

						if (reference.IconGuid != String.Empty)
						{
							this.sqlFileSystem.DeleteFile(reference.IconGuid);
							sqlFileSystem.ApplyChanges();
						}

                        urlReferences.Remove(index);
                        // Runs after the reference leaves the collection and deletes the files
                        // named in its FileList.
                        DoDeletePage(reference);
                    }

                    if (DataChanged != null) DataChanged(this, EventArgs.Empty);
                    this.UpdateData();               
                }
            }
        }

        /// <summary>
        /// Writes the current list order back as Ordering values spaced by 100, giving 0, 100, 200
        /// for three entries, so UpdateData's sort reproduces it.
        /// </summary>
        private void ReOrderRefs()
        {
            for (int i = 0; i < urls.Count; i++)
            {
                urls[i].Ordering = i * 100;
            }
        }

        /// <summary>
        /// Move up: with rows [A,B,C] and C selected, C is taken out and put back at index 1, which
        /// gives [A,C,B] with orders 0, 100 and 200, and row 1 is selected. The first row stays
        /// where it is and row 0 is selected.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (this.dgReferences.SelectedRows.Count > 0)
            {
                int indexToSelect = 0;
                if (this.dgReferences.SelectedRows[0].Index > 0)
                {
                    URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                    urls.RemoveAt(this.dgReferences.SelectedRows[0].Index);
                    // SelectedRows is read again after RemoveAt; the grid is not rebuilt until
                    // UpdateData, so it still gives the old position.
                    urls.Insert(dgReferences.SelectedRows[0].Index -1, reference );
                    indexToSelect = this.dgReferences.SelectedRows[0].Index - 1;
                }

                ReOrderRefs();
                UpdateData();

                // Every row is deselected first, so only the moved row ends up selected.
                for (int i = 0; i < this.dgReferences.Rows.Count; i++)
                {
                    this.dgReferences.Rows[i].Selected = false;
                }

                this.dgReferences.Rows[indexToSelect].Selected = true;
            }
        }

        /// <summary>
        /// Move down, the mirror of move up: [A,B,C] with A selected becomes [B,A,C] with row 1
        /// selected. The last row stays where it is and stays selected.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            if (ReadOnly)
                return;

            if (this.dgReferences.SelectedRows.Count > 0)
            {
                int indexToSelect = this.dgReferences.Rows.Count-1;
                if (this.dgReferences.SelectedRows[0].Index <  this.dgReferences.Rows.Count - 1)
                {
                    URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                    urls.RemoveAt(this.dgReferences.SelectedRows[0].Index);
                    urls.Insert(dgReferences.SelectedRows[0].Index + 1, reference);
                    indexToSelect = this.dgReferences.SelectedRows[0].Index + 1;
                }

                ReOrderRefs();
                UpdateData();

                for (int i = 0; i < this.dgReferences.Rows.Count; i++)
                {
                    this.dgReferences.Rows[i].Selected = false;
                }

                this.dgReferences.Rows[indexToSelect].Selected = true;
            }
        }

        /// <summary>
        /// Deletes at once every file named in the reference's FileList, split on ';' with empty
        /// parts dropped. Each key is rebuilt with CreateItemIndentity, and the level depends on
        /// LangInDependent, so it matches how LoadAndParsePage stored them. An empty FileList
        /// deletes nothing, and a null reference is ignored.
        /// </summary>
        void DoDeletePage(URLReference reference)
        {
            if (ReadOnly)
                return;

            if (reference == null)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The shared file system is cleared before and after the deletions; the wait
                // cursor is reset in finally even if a deletion throws.
                sqlFileSystem.Clear();
                string[] files = reference.FileList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i <= files.Length - 1; i++)
                {                    
                    int id = CreateItemIndentity(reference, files[i]);
                    if (i == 0)
                    {
                        sqlFileSystem.DeleteFileImmediately(reference.LangInDependent ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent, id);
                    }
                    else
                    {
                        sqlFileSystem.DeleteFileImmediately(reference.LangInDependent ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent, id);
                    }
                    
                }
                sqlFileSystem.Clear();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Stores a local file for a reference after deleting the files stored before, and returns
        /// without change when ReadOnly is set or the file does not exist. A non-HTML file is
        /// stored as is, and FileList becomes its name. An HTML page is parsed so that its CSS,
        /// scripts and local files are stored or turned into head markup. The rewritten page is
        /// stored last, and FileList lists the page and the stored files.
        /// </summary>
        private void LoadAndParsePage(URLReference rf, string filename)
        {
            if (ReadOnly)
                return;

            if (!File.Exists(filename))
                return;

            string dir = Path.GetDirectoryName(filename);
            string fileData = string.Empty;
            Cursor.Current = Cursors.WaitCursor;

            // Old files are removed first, so a re-parse does not leave behind files that the new
            // FileList no longer names.
            DoDeletePage(rf);
            
            // The extension check ignores case, so ".HTM" and ".Html" are parsed as HTML too.
            if (Path.GetExtension(filename).ToLower() != ".html" && Path.GetExtension(filename).ToLower() != ".htm")
            {
                byte[] data = System.IO.File.ReadAllBytes(filename);

                SQLFile file = this.sqlFileSystem.CreateFile(SQLLevels.BusinessObjectDependent, UrlReferenceControl.CreateItemIndentityForLangInDep(rf, Path.GetFileName(Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), filename))), rf.IDISobject, isObjectBase.ISObject.IDISObjectType);
                file.OriginalFileName = Path.GetFileNameWithoutExtension(filename);
                file.OriginalExtension = Path.GetExtension(filename);
                file.OriginalPath = filename;
                file.Size = 0;
                file.ImageType = (int)ImageTypes.Nothing;
                rf.FileList = Path.GetFileName(filename);
                // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix before the
                // stream is handed to the file.
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        bw.Write(data);
                        file.AssignDataFromStream(ms);
                    }
                }                
                sqlFileSystem.ApplyChanges();
            }
            else
            {
                try
                {
                    // The charset is detected from the file so the page text is decoded with the
                    // right encoding.
                    Encoding encoding = UrlReferenceControl.CheckHTMLFileCharset(filename);
                    using (StreamReader sr = new StreamReader(filename, encoding))
                    {
                        fileData = sr.ReadToEnd();
                    }
                    HTMLParser parser = new HTMLParser(fileData);
                    parser.Filename = filename;
                    parser.bKeepRawHTML = true;
                    parser.SetChunkHashMode(false);
                    StringBuilder parsedPage = new StringBuilder();
                    List<UrlReferenceControl.ElementInfo> files = new List<UrlReferenceControl.ElementInfo>();
                    // The check ignores case: addBody is true only when the text contains no
                    // "<body" at all, and it is passed on to DoParsePage.
                    bool addBody = fileData.ToLower().IndexOf("<body") == -1;
                    // Fills parsedPage with the page body and files with one entry per linked or
                    // inline CSS, script or file that it found.
                    UrlReferenceControl.DoParsePage(parser, parsedPage, files, addBody, this.isObjectBase, rf, this.infrastructure.ActiveLanguage.UniqueID);
                    StringBuilder headContent = new StringBuilder();
                    // Forced true, so langInDep is always true below and every CreateFile call in
                    // this branch uses BusinessObjectDependent.
                    rf.LangInDependent = true;
                    bool langInDep = rf.LangInDependent;

                    List<string> savedFileNames = new List<string>();

                    for (int i = 0; i <= files.Count - 1; i++)
                    {
                        UrlReferenceControl.ElementInfo ei = files[i];

                        if (ei.ElementInfoType == UrlReferenceControl.ElementInfoType.Css)
                        {
                            if (ei.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Link)
                            {
                                // A web stylesheet is not stored; only a shop:Head link to its
                                // original address is added, and it gets no FileList entry.
                                if (ei.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Web)
                                {
                                    string cssWeb = "<shop:Head runat=server><link ";
                                    if (ei.OriginalLocation != string.Empty)
                                        cssWeb += "href=\"" + ei.OriginalLocation + "\" ";
                                    if (ei.StyleRel != string.Empty)
                                        cssWeb += "rel=\"" + ei.StyleRel + "\" ";
                                    if (ei.StyleType != string.Empty)
                                        cssWeb += "type=\"" + ei.StyleType + "\"";
                                    cssWeb += "/></shop:Head>";
                                    headContent.Append(cssWeb);
                                }
                                else
                                {
                                    // A local stylesheet is read from its original location,
                                    // resolved against the page's folder, and stored under the
                                    // NewLocation name; the emitted link points to NewLocation.
                                    string destCssFile = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), ei.NewLocation);
                                    SQLFile file = this.sqlFileSystem.CreateFile(langInDep ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent , CreateItemIndentity(rf, Path.GetFileName(ei.NewLocation)), rf.IDISobject, isObjectBase.ISObject.IDISObjectType);
                                    file.AssignDataFromFile(GetAbsolutePath(dir, ei.OriginalLocation));
                                    file.OriginalFileName = Path.GetFileNameWithoutExtension(destCssFile);
                                    file.OriginalExtension = Path.GetExtension(destCssFile);
                                    file.Size = 0;
                                    file.ImageType = (int)ImageTypes.Nothing;
                                    string cssWeb = "<shop:Head runat=server><link ";
                                    if (ei.OriginalLocation != string.Empty)
                                        cssWeb += "href=\"" + ei.NewLocation + "\" ";
                                    if (ei.StyleRel != string.Empty)
                                        cssWeb += "rel=\"" + ei.StyleRel + "\" ";
                                    if (ei.StyleType != string.Empty)
                                        cssWeb += "type=\"" + ei.StyleType + "\"";
                                    cssWeb += "/></shop:Head>";
                                    headContent.Append(cssWeb);

                                    savedFileNames.Add(Path.GetFileName(ei.NewLocation));
                                }
                            }
                            else if (ei.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.InnerText)
                            {
                                // Inline CSS becomes a new file with a random 32-hex-digit name
                                // ending in ".css" (Guid format "N"). The link uses this combined
                                // path, while FileList and the storage key use only the file name.
                                string cssFile = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), Guid.NewGuid().ToString("N") + ".css");
                                savedFileNames.Add(Path.GetFileName(cssFile));
                                headContent.Append("<shop:Head runat=server><link href=\"" + cssFile + "\" rel=\"StyleSheet\" type=\"text/css\"/></shop:Head>");
                                SQLFile file = this.sqlFileSystem.CreateFile(langInDep ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent , CreateItemIndentity(rf, Path.GetFileName(cssFile)), rf.IDISobject, isObjectBase.ISObject.IDISObjectType);
                                file.OriginalFileName = Path.GetFileNameWithoutExtension(cssFile);
                                file.OriginalExtension = Path.GetExtension(cssFile);
                                file.Size = 0;
                                file.ImageType = (int)ImageTypes.Nothing;
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    using (BinaryWriter bw = new BinaryWriter(ms))
                                    {
                                        // The style text is stored as UTF-8 bytes with no length
                                        // prefix.
                                        bw.Write(Encoding.UTF8.GetBytes(ei.Value));
                                        file.AssignDataFromStream(ms);
                                    }
                                }
                            }                            
                        }
                        else if (ei.ElementInfoType == UrlReferenceControl.ElementInfoType.Script)
                        {
                            if (ei.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Link)
                            {
                                if (ei.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Web)
                                {
                                    // A web script gets a script tag pointing to NewLocation, and
                                    // its name goes into savedFileNames; no file is created for
                                    // it.
                                    String script = "<script src=\"" + ei.NewLocation + "\" ";
                                    if (ei.ScriptType != string.Empty)
                                        script += "type=\"" + ei.ScriptType + "\" ";
                                    if (ei.ScriptLanguage != string.Empty)
                                        script += "language=\"" + ei.ScriptLanguage + "\"";
                                    script += "></script>";
                                    headContent.Append(script);

                                    savedFileNames.Add(Path.GetFileName(ei.NewLocation));
                                }
                                else
                                {
                                    // A local script is stored like a local stylesheet, with its
                                    // content read from the resolved original path and filed under
                                    // the NewLocation name.
                                    string destScriptFile = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), ei.NewLocation);
                                    SQLFile file = this.sqlFileSystem.CreateFile(langInDep ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent, CreateItemIndentity(rf, Path.GetFileName(ei.NewLocation)), rf.IDISobject, isObjectBase.ISObject.IDISObjectType);
                                    file.AssignDataFromFile(GetAbsolutePath(dir, ei.OriginalLocation));
                                    file.OriginalFileName = Path.GetFileNameWithoutExtension(destScriptFile);
                                    file.OriginalExtension = Path.GetExtension(destScriptFile);
                                    file.Size = 0;
                                    file.ImageType = (int)ImageTypes.Nothing;
                                    String script = "<script src=\"" + ei.NewLocation + "\" ";
                                    if (ei.ScriptType != string.Empty)
                                        script += "type=\"" + ei.ScriptType + "\" ";
                                    if (ei.ScriptLanguage != string.Empty)
                                        script += "language=\"" + ei.ScriptLanguage + "\"";
                                    script += "></script>";
                                    headContent.Append(script);

                                    savedFileNames.Add(Path.GetFileName(ei.NewLocation));
                                }
                            }
                            else 
                            {
                                if (ei.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.InnerText)
                                {
                                    // Inline script stays inline in the head content; nothing is
                                    // stored for it.
                                    string script = "<script language=\"" + ei.ScriptLanguage + "\"";
                                    if (ei.ScriptType != string.Empty)
                                        script += "type=\"" + ei.ScriptType + "\" ";
                                    script += ">" + ei.Value + "</script>";
                                    headContent.Append(script);
                                }
                            }                     
                        }
                        else if(ei.ElementInfoType == UrlReferenceControl.ElementInfoType.File)
                        {
                            if (ei.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Link)
                            {
                                // Only locally linked files are stored, and no markup is added
                                // here; web-linked files are skipped.
                                if (ei.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Local)
                                {
                                    string destCssFile = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), ei.NewLocation);
                                    SQLFile file = this.sqlFileSystem.CreateFile(langInDep ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent, CreateItemIndentity(rf, Path.GetFileName(ei.NewLocation)), rf.IDISobject, isObjectBase.ISObject.IDISObjectType);
                                    file.OriginalFileName = Path.GetFileNameWithoutExtension(destCssFile);
                                    file.OriginalExtension = Path.GetExtension(destCssFile);
                                    file.Size = 0;
                                    file.ImageType = (int)ImageTypes.Nothing;
                                    file.AssignDataFromFile(GetAbsolutePath(dir, ei.OriginalLocation));
                                    savedFileNames.Add(Path.GetFileName(ei.NewLocation));
                                }
                            }                        
                        }                             
                    }
                    // The collected head markup goes in front of the page, and the page name is
                    // put first in savedFileNames, so FileList always starts with the page itself.
                    parsedPage.Insert(0, headContent.ToString());
                    savedFileNames.Insert(0, Path.GetFileName(filename));
                    // The page is filed under CreateItemIndentity with its bare name, the same key
                    // DoDeletePage and the show-file handler rebuild from FileList.
                    SQLFile filepg = this.sqlFileSystem.CreateFile(langInDep ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent, CreateItemIndentity(rf, Path.GetFileName(Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), filename))), rf.IDISobject, isObjectBase.ISObject.IDISObjectType);
                    filepg.OriginalFileName = Path.GetFileNameWithoutExtension(filename);
                    filepg.OriginalExtension = Path.GetExtension(filename);
                    filepg.OriginalPath = filename;
                    filepg.Size = 0;
                    filepg.ImageType = (int)ImageTypes.Nothing;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (BinaryWriter bw = new BinaryWriter(ms))
                        {
                            // BinaryWriter.Write(string) writes a 7-bit encoded length prefix and
                            // then the UTF-8 text, so the stored page data begins with that
                            // prefix, unlike the byte-array writes above.
                            bw.Write(parsedPage.ToString());
                            filepg.AssignDataFromStream(ms);
                        }
                    }

                    // vytvorime jendotlivy retezec x;y;z   
                    StringBuilder sb = new StringBuilder();
                    // Joins the names with ';' and no trailing separator, e.g.
                    // "index.html;style.css;app.js".
                    for (int i = 0; i <= savedFileNames.Count - 1; i++)
                    {
                        sb.Append(savedFileNames[i]);
                        if (i < savedFileNames.Count - 1)
                            sb.Append(';');
                    }

                    rf.FileList = sb.ToString();

                    // One commit stores every file created in this branch together.
                    this.sqlFileSystem.ApplyChanges();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// A double-click on the control's background opens the edit dialog for the selected row.
        /// </summary>
        private void OtherUrlReferences_DoubleClick(object sender, EventArgs e)
        {
            this.toolStripButton2_Click(sender, e);
        }

        /// <summary>
        /// The shortcuts work only while a row is selected: Insert adds, Delete deletes, and F2 or
        /// Enter edits, and each marks the key as handled. On an empty grid, Insert therefore does
        /// nothing.
        /// </summary>
        private void dgReferences_KeyDown(object sender, KeyEventArgs e)
        {
            if(this.dgReferences.SelectedRows.Count > 0)
            {
                if (e.KeyCode == Keys.Insert)
                {
                    this.toolStripButton1_Click(sender, e);
                    e.Handled = true;
                }
                else
                    if (e.KeyCode == Keys.Delete)
                    {
                        this.toolStripButton3_Click(sender, e);
                        e.Handled = true;
                    }
                    else
                        if (e.KeyCode == Keys.F2)
                        {
                            this.toolStripButton2_Click(sender, e);
                            e.Handled = true;
                        }
                        else
                            if (e.KeyCode == Keys.Enter)
                            {
                                this.toolStripButton2_Click(sender, e);
                                e.Handled = true;
                            }
            }

        }

        /// <summary>
        /// Returns a rooted path unchanged and joins a relative one to the directory, e.g. "site"
        /// and "css\a.css" give "site\css\a.css". If Path throws, for example on invalid
        /// characters, the file argument is returned as given.
        /// </summary>
        public static string GetAbsolutePath(string directory, string file)
        {
            try
            {
                if (Path.IsPathRooted(file))
                    return file;

                return Path.Combine(directory, file);
            }
            catch
            {
                return file;
            }
        }


        /// <summary>
        /// A click in the type or state column (indexes 2 and 3) shows the URL with the icon
        /// thumbnail at the top-left corner of the grid.
        /// </summary>
        private void dgReferences_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if(e.RowIndex >= 0)
                if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
                {
                    URLReference reference = dgReferences.Rows[e.RowIndex].Tag as URLReference;
                    if (reference == null)
                        return;

					mkToolTip1.OwnerDraw = true;
					mkToolTip1.Image = this.getThumbnail(reference);
					mkToolTip1.SetToolTip(this.dgReferences, reference.URLAddress);

					Rectangle rectangle = dgReferences.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

					Point location = rectangle.Location;
					location = dgReferences.PointToScreen(location);
					mkToolTip1.Show(reference.URLAddress, this.dgReferences, 0, 0);
                }                  
        }

        /// <summary>
        /// Double-clicking a cell edits the selected reference.
        /// </summary>
        private void dgReferences_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgReferences.SelectedRows.Count > 0)
            {
                this.toolStripButton2_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens the selected reference. A web address is passed to the shell. For a local
        /// reference, every file in FileList is extracted to an "otherfiles" temp folder, the page
        /// named by URLAddress is opened, and after the viewer exits the extracted files are
        /// deleted. Errors are shown in a dialog and, except for the web case, logged.
        /// </summary>
        private void tsShowFile_Click(object sender, EventArgs e)
        {
			string sTempFolder = Path.Combine(infrastructure.DesignerPaths.Temp, "otherfiles");
			try
			{
				if (this.dgReferences.SelectedRows.Count > 0)
				{
					string sTempFile;
					URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
					if (reference.ReferenceType == (short)URLReferenceTypes.OuterWWW)
					{
						ProcessStartInfo startInfo = new ProcessStartInfo(reference.URLAddress);
						try
						{
							using (Process.Start(startInfo))
							{
							}
						}
						catch (Exception x)
						{
							StandardHTMLDialog.Show(Application.ProductName,
													x.Message,
													MessageBoxButtons.OK,
													MessageBoxIcon.Error);
						}
					}
					else
					{
						// Expected path of the page itself; it is opened only if it is among the
						// files extracted below, compared case-insensitively.
						string sTempFile2 = Path.Combine(sTempFolder, reference.URLAddress);
						String[] sFiles = reference.FileList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						List<string> sTempFiles = new List<string>();
						for (int i = 0; i <= sFiles.Length - 1; i++)
						{
							// Uses the same key the files were stored with; a fresh file system
							// per file keeps the shared instance's loaded files untouched.
							int nIdentity = CreateItemIndentity(reference, sFiles[i]);

							var fs = new SQLFileSystem(this.infrastructure.DbEngine);
							fs.LoadFilesFromLevel(SQLLevels.BusinessObjectDependent, nIdentity);
							var file = fs.GetFileBySubLevel(nIdentity);
							if (file != null)
							{
								sTempFile = Path.Combine(sTempFolder, sFiles[i]);
								Directory.CreateDirectory(sTempFolder);
								// A copy left by an earlier run is read-only, so the flag is
								// cleared before it can be deleted.
								if (File.Exists(sTempFile))
								{
									FileInfo fi = new FileInfo(sTempFile);
									fi.IsReadOnly = false;
									File.Delete(sTempFile);
								}
								using (FileStream stream = new FileStream(sTempFile, FileMode.Create, FileAccess.Write))
								{
									file.WriteDataToStream(stream);
									sTempFiles.Add(sTempFile.ToLower());
								}
								FileInfo fi2 = new FileInfo(sTempFile);
								// Each extracted copy is marked read-only; the cleanup below and
								// the next extraction clear the flag before deleting.
								fi2.Attributes = fi2.Attributes | FileAttributes.ReadOnly;
							}
						}

						if (sTempFiles.Contains(sTempFile2.ToLower()))
						{
							ProcessStartInfo startInfo = new ProcessStartInfo(sTempFile2);
							startInfo.WorkingDirectory = sTempFolder;
							startInfo.CreateNoWindow = false;
							startInfo.UseShellExecute = true;
							try
							{
								using (Process exeProcess = Process.Start(startInfo))
								{
									bool bHasProcess = false;
									// With shell execute, Process.Start returns null when no new
									// process is started; then there is nothing to wait for, so it
									// sleeps 500 ms before cleaning up.
									if (exeProcess != null)
									{
										bHasProcess = true;
										exeProcess.WaitForExit();
									}
									else System.Threading.Thread.Sleep(500);
									foreach (string sFile in sTempFiles)
									{
										var fi = new FileInfo(sFile);
										fi.IsReadOnly = false;
										// Up to five delete attempts per file. An IOException
										// costs one attempt and waits 100 ms before the next, but
										// only when no process was waited for; any other exception
										// gives up on that file.
										int nTryCount = 5;
										while (fi.Exists && nTryCount > 0)
										{
											try
											{
												File.Delete(sFile);
												break;
											}
											catch (IOException)
											{
												--nTryCount;
												if (nTryCount > 0 && !bHasProcess) System.Threading.Thread.Sleep(100);
											}
											catch (Exception)
											{
												nTryCount = 0;
												break;
											}
										}
									}
								}
							}
							catch (Exception x)
							{
								StandardHTMLDialog.Show(Application.ProductName,
														x.Message,
														MessageBoxButtons.OK,
														MessageBoxIcon.Error);
								ProtocolSender.Instance.LogException(x, infrastructure);
							}
						}
						else
						{
							StandardHTMLDialog.Show(Application.ProductName,
													string.Format(infrastructure.LanguageManager.GetString(4076), reference.URLAddress),
													MessageBoxButtons.OK,
													MessageBoxIcon.Error);
						}
					}
				}
			}
			catch(Exception x)
			{
				StandardHTMLDialog.Show(Application.ProductName,
										x.Message,
										MessageBoxButtons.OK,
										MessageBoxIcon.Error);
				ProtocolSender.Instance.LogException(x, infrastructure);
			}
        }

        private void dgReferences_DragEnter(object sender, DragEventArgs e)
        {
			// Only file drops are accepted, as a copy.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
			else e.Effect = DragDropEffects.None;        
        }

        /// <summary>
        /// Fills the image dialog with the dropped files and hides its file picker. The dialog is
        /// shown from a timer tick, so it opens after this drop handler has returned; with the
        /// default interval, that is about 100 ms later.
        /// </summary>
        private void dgReferences_DragDrop(object sender, DragEventArgs e)
        {
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

			frmAddImages frm = new frmAddImages();
			frm.HideOpenFileDialog = true;
			frm.UpdateGui(infrastructure);
			frm.AddFiles(files);
			timer = new Timer();
			timer.Tag = frm;
			timer.Tick += new EventHandler(timer_Tick);
			timer.Start();
        }

		/// <summary>
		/// Holds the most recently created drop timer; its Tag carries the dialog to show.
		/// </summary>
		Timer timer = null;
		void timer_Tick(object sender, EventArgs e)
		{
			// Stopped first so the dialog is shown only once.
			timer.Stop();
			frmAddImages frm = timer.Tag as frmAddImages;
			if (frm.ShowDialog() == DialogResult.OK)
				this.SaveImages(frm);
			
		}

        /// <summary>
        /// Bulk add through the image dialog's own file selection; confirmed files go to
        /// SaveImages.
        /// </summary>
        private void tsAddImages_Click(object sender, EventArgs e)
        {
            frmAddImages frm = new frmAddImages();
            frm.UpdateGui(infrastructure);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.SaveImages(frm);
            }
        }

        /// <summary>
        /// Creates one local, language-independent reference per chosen file, stores the file
        /// through LoadAndParsePage and, if requested, stores a PNG thumbnail as its icon. The
        /// description is the file name without extension. Each reference is appended, renumbered
        /// and shown one by one, so they end up last, in FileNames order.
        /// </summary>
        void SaveImages(frmAddImages frm)
        {
            string[] files = frm.FileNames;
            foreach (var fileName in files)
            {
                
                URLReference reference = null;
                if (!this._OnlyProtected)
                    reference = isObjectBase.ISObject.AddNewOtherUrlReference();
                else
                    reference = isObjectBase.ISObject.AddNewProtectedUrlReference();

                reference.LangInDependent = true;
                reference.ReferenceType = (short)URLReferenceTypes.LocalSolution;
                reference.URLAddress = Path.GetFileName(fileName);
                reference.WindowType = frm.Position;
                LoadAndParsePage(reference, fileName);

                if (frm.GenerateIcon)
                {
                    try
                    {
                        System.Drawing.Image inputImage = System.Drawing.Image.FromFile(fileName);
                        int thumbnailWidth, thumbnailHeight;
                        // With a fixed height, the width keeps the aspect ratio: 800x600 at height
                        // 100 gives a scale of 0.1667 and a width of 133 after truncation. With a
                        // fixed width of 120, the scale is 0.15 and the height is 90.
                        if (!frm.SolidThumbnailWidth)
                        {
                            thumbnailHeight = frm.ThumbnailHeight;
                            float fiThumbScale = (float)frm.ThumbnailHeight / (float)inputImage.Height;
                            thumbnailWidth = (int)(inputImage.Width * fiThumbScale);
                        }
                        else
                        {
                            thumbnailWidth = frm.ThumbnailWidth;
                            decimal decScale = (decimal)thumbnailWidth / (decimal)inputImage.Width;
                            thumbnailHeight = (int)((decimal)inputImage.Height * decScale);
                        }
                        Image thumbnailImage = MKThumbnailTool.GenerateThumbnail(inputImage, thumbnailWidth, thumbnailHeight);
                        // Filed like the icon from the add dialog: BusinessObject level under the
                        // hash of the reference Guid.
                        SQLFile file = sqlFileSystem.CreateFile(SQLLevels.BusinessObject, reference.Guid.GetHashCodeInvariant(), reference.IDISobject, isObjectBase.ISObject.IDISObjectType);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            thumbnailImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            file.AssignDataFromStream(ms);
                        }

                        // The extension is stored without a dot, and a dot is added only for the
                        // name, so "photo.jpg" gives the icon name "photo-icon.png" with an
                        // original path next to the source file.
                        string ext = "png";
                        file.OriginalFileName = Path.GetFileNameWithoutExtension(fileName) + "-icon";
                        file.OriginalExtension = ext;
                        string originalExtension = file.OriginalExtension;
                        if (!string.IsNullOrEmpty(originalExtension) && !originalExtension.StartsWith( "."))
                            originalExtension = "." + originalExtension;
                        string filename = file.OriginalFileName + originalExtension;
                        string filePath = Path.Combine(Path.GetDirectoryName(fileName), filename);
                        file.OriginalPath = filePath;
                        file.ImageType = (int)ImageTypes.FreeForm;
                        reference.Icon = filename;
						reference.IconGuid = file.ID.ToString();
                        sqlFileSystem.ApplyChanges();
                    }
                    catch (Exception)
                    { }
                }
                // Set after the file work, like in the add dialog.
                reference.Description = Path.GetFileNameWithoutExtension(fileName);
                if (DataChanged != null) DataChanged(this, EventArgs.Empty);
                urls.Add(reference);
                this.ReOrderRefs();
                this.UpdateData(); 
            }
        }

		/// <summary>
		/// Returns the icon thumbnail of a local reference that has an IconGuid, and null for web
		/// references, for missing icons or when decoding fails. It loads from the BusinessObject
		/// level when Icon holds a name and from BusinessObjectDependent otherwise, then picks the
		/// file by IconGuid.
		/// </summary>
		private Image getThumbnail(URLReference reference)
		{
			string name = reference.URLAddress;
			if (reference.ReferenceType == (short)URLReferenceTypes.LocalSolution)
			{
				if (!String.IsNullOrEmpty(reference.IconGuid))
				{
					var level = SQLLevels.BusinessObject;
					if (String.IsNullOrEmpty(reference.Icon)) level = SQLLevels.BusinessObjectDependent;

					var nIdentity = UrlReferenceControl.CreateItemIndentityForLang(reference, this.infrastructure.BusinessCore.ActiveLanguage, name);
					this.sqlFileSystem.LoadFilesFromLevel(level, nIdentity);
					var file = this.sqlFileSystem.GetFileByID(reference.IconGuid);
					
					if (file != null && file.Thumbnail != null)
					{
						try
						{
							var result = file.GetThumbnailAsImage();
							return result;
						}
						catch
						{ }
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Refreshes the tooltip image and text for the row whose tooltip text changed.
		/// </summary>
		private void dgReferences_CellToolTipTextChanged(object sender, DataGridViewCellEventArgs e)
		{
			int i = e.RowIndex;
			URLReference reference = dgReferences.Rows[i].Tag as URLReference;

			mkToolTip1.Image = this.getThumbnail(reference);
			mkToolTip1.OwnerDraw = true;
			mkToolTip1.SetToolTip(this.dgReferences, reference.URLAddress);
		}

		/// <summary>
		/// The event arguments derive from DataGridViewCellEventArgs, so they can go to the shared
		/// helper.
		/// </summary>
		private void dgReferences_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			setCellToolTip(e);
		}

		/// <summary>
		/// Clears the tooltip and then sets it for the cell. Column 0 shows the description with no
		/// image, and any other column shows the URL with the icon thumbnail. The header row and
		/// rows without a reference are left empty.
		/// </summary>
		private void setCellToolTip(DataGridViewCellEventArgs e)
		{
			mkToolTip1.SetToolTip(this.dgReferences, null);
			int i = e.RowIndex;
			if (i > -1)
			{
				URLReference reference = dgReferences.Rows[i].Tag as URLReference;
				if (reference != null)
				{
					mkToolTip1.OwnerDraw = true;

					if (e.ColumnIndex > 0)
					{
						mkToolTip1.Image = this.getThumbnail(reference);
						mkToolTip1.SetToolTip(this.dgReferences, reference.URLAddress);
					}
					else
					{
						mkToolTip1.Image = null;
						mkToolTip1.SetToolTip(this.dgReferences, reference.Description);
					}
					return;
				}
			}
			mkToolTip1.Image = null;
			mkToolTip1.SetToolTip(this.dgReferences, null);
		}

		private void dgReferences_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			this.setCellToolTip(e);
		}

		private void dgReferences_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			// Leaving a cell clears both the image and the text, so no stale tooltip stays on the
			// grid.
			mkToolTip1.Image = null;
			mkToolTip1.SetToolTip(this.dgReferences, null);
		}
    }
}
