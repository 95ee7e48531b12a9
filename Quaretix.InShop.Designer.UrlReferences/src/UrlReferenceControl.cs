/*
 * Shows one object's Daily URL reference as radio buttons, a window-position list and a file list,
 * and edits that reference and its files in memory; nothing reaches the database until SaveData
 * saves the ISObject and then applies the pending file changes. LoadData fills the controls with
 * disableEvents set, so that assigning Checked or SelectedItem in code does not run the user
 * handlers. The handlers change the reference, store or delete files in sqlFileSystem, refresh the
 * list through GetData and raise DataChanged. Subclasses change the standard-page behaviour and
 * the visible parts through the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.CSSParser;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Controls;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.UrlReferences
{
    /// <summary>
    /// Uvodni stranka objektu (profil obchodu, kategorie): standardni stranka nebo vlastni stranka nahrana ze
    /// souboru, spolecna pro vsechny jazyky nebo pro kazdy jazyk zvlast. Stranku drzi odkaz objektu typu Daily
    /// (ISObject.UrlReferences), jeji soubory SQL souborovy system; oboji ulozi SaveData.
    /// Staticke metody sdileji ostatni editory odkazu: identity souboru odkazu a rozklad HTML stranky.
    /// </summary>
    public partial class UrlReferenceControl : UserControl
    {
        /// <summary>
        /// adresa odkazu standardni stranky kategorie (vypis katalogu)
        /// </summary>
        public const string CATALOGUE = "CATALOGUE";

        /// <summary>
        /// Stays null when the parameterless constructor is used, which is why cbPosition_Format
        /// checks it.
        /// </summary>
        protected DesignerInfrastructure infrastructure;
        private ISObjectBase _ISObjectBase = null;
        private Language _ActiveLanguage = null;
        private LayoutModule.LayoutModule _LayoutModule = null;
        /// <summary>
        /// Holds the files created and deleted by this control until SaveData applies them;
        /// LoadData clears it on every load.
        /// </summary>
        private SQLFileSystem sqlFileSystem = null;
        /// <summary>
        /// The Daily reference being edited, or null when the object has none and the standard page
        /// is shown.
        /// </summary>
        private URLReference _Reference = null;
        private bool _ReadOnly = false;
        private bool _OwnPageSettingVisible = false;
        private bool _PagePositionVisible = true;
        /// <summary>
        /// Shared guard: while true, the radio and combo handlers do not change any data.
        /// </summary>
        private bool disableEvents = false;

        public event EventHandler DataChanged;

        public UrlReferenceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: sqlFileSystem and the combo items set up by UpdateGui must exist
        /// before the ISObjectBase setter runs LoadData.
        /// </summary>
        public UrlReferenceControl(DesignerInfrastructure infrastructure, ISObjectBase isObjectBase)
            : this()
        {
            this.infrastructure = infrastructure;
            this.sqlFileSystem = new SQLFileSystem(infrastructure.DbEngine);
            this._ActiveLanguage = infrastructure.ActiveLanguage;
            UpdateGui();
            if (isObjectBase != null)
                ISObjectBase = isObjectBase;
        }

        #region Properties

        /// <summary>
        /// Objekt, jehoz uvodni stranka se edituje; nastaveni nacte jeho stranku.
        /// </summary>
        public ISObjectBase ISObjectBase
        {
            get { return _ISObjectBase; }
            set
            {
                // The setter always reloads, even for the same object; null gives standard mode
                // with an empty file list.
                _ISObjectBase = value;
                LoadData();
            }
        }

        /// <summary>
        /// Jazyk, jehoz stranka se zobrazuje a nahrava (u stranek pro kazdy jazyk zvlast).
        /// </summary>
        public Language ActiveLanguage
        {
            get { return _ActiveLanguage; }
            set
            {
                _ActiveLanguage = value;
                // A language change reloads only when an object is set, because LoadData reads the
                // object's references.
                if (_ISObjectBase != null)
                    LoadData();
            }
        }

        /// <summary>
        /// Modul layoutu obchodu, ve kterem je nastaveni slideru uvodni stranky.
        /// </summary>
        public LayoutModule.LayoutModule LayoutModule
        {
            get { return _LayoutModule; }
            set { _LayoutModule = value; }
        }

        public bool SliderButtonVisible
        {
            get { return btnSlider.Visible; }
            set { btnSlider.Visible = value; }
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                updateEnabled();
            }
        }

        /// <summary>
        /// Tlacitko nastaveni stranky (standardni stranka: ShowSettingWelcomePage, vlastni: OnOwnPageSettingClick).
        /// </summary>
        protected bool btnOwnPageSettingVisible
        {
            get { return _OwnPageSettingVisible; }
            set
            {
                _OwnPageSettingVisible = value;
                btnSettings.Visible = value;
            }
        }

        /// <summary>
        /// Volba, kde se vlastni stranka otevre (URLReference.WindowType).
        /// </summary>
        protected bool PagePositionVisible
        {
            get { return _PagePositionVisible; }
            set
            {
                _PagePositionVisible = value;
                lbPosition.Visible = value;
                cbPosition.Visible = value;
            }
        }

        #endregion

        #region GUI

        private void UpdateGui()
        {
            // The flag keeps SelectedIndex = 0 below from reaching
            // cbPosition_SelectedIndexChanged.
            disableEvents = true;
            try
            {
                gbPage.Text = getString(2841);
                rbStandardPage.Text = getString(2839);
                rbCustomPage.Text = getString(2840);
                btnSettings.Text = getString(2845);
                rbAllLanguages.Text = getString(2843);
                rbLanguage.Text = getString(2844);
                lbPosition.Text = getString(2842);
                gbCustomPage.Text = getString(2837);
                btnLoadFromFile.Text = getString(2848);
                btnDeletePage.Text = getString(2023);
                chName.Text = getString(2019);
                chSize.Text = getString(1494);
                openFileDialog.Title = getString(2006);
                openFileDialog.Filter = infrastructure.LanguageManager.GetString(2007);

                cbPosition.Items.Clear();
                // The items are the enum values themselves; cbPosition_Format supplies their
                // display text, and the handlers cast SelectedItem back to the enum.
                cbPosition.Items.Add(URLReference.EnumUrlWindowPosition.SingleTab);
                cbPosition.Items.Add(URLReference.EnumUrlWindowPosition.TabPage);
                cbPosition.Items.Add(URLReference.EnumUrlWindowPosition.NewWindow);
                cbPosition.SelectedIndex = 0;

                // UpdateVisibleComponents is virtual and runs during construction, so a subclass
                // override executes before the subclass constructor body has run.
                UpdateVisibleComponents();
            }
            finally
            {
                disableEvents = false;
            }
        }

        /// <summary>
        /// Text jazykoveho balicku; chybi-li, zustane text z navrhare.
        /// </summary>
        private string getString(int id)
        {
            return infrastructure.LanguageManager.GetString(id);
        }

        private void cbPosition_Format(object sender, ListControlConvertEventArgs e)
        {
            // Without infrastructure the item keeps its default text, the enum member name.
            if (infrastructure == null)
                return;
            // A value outside the three cases keeps its default text.
            switch ((URLReference.EnumUrlWindowPosition)e.ListItem)
            {
                case URLReference.EnumUrlWindowPosition.SingleTab: e.Value = getString(2429); break;
                case URLReference.EnumUrlWindowPosition.TabPage: e.Value = getString(2430); break;
                case URLReference.EnumUrlWindowPosition.NewWindow: e.Value = getString(2431); break;
            }
        }

        /// <summary>
        /// Zobrazi rezim stranky podle adresy odkazu: zadna adresa (null) nebo vypis katalogu je standardni
        /// stranka, kazda jina adresa (i prazdna, dokud stranka neni nahrana) vlastni stranka.
        /// </summary>
        protected void SetPageMode(string urlAddress)
        {
            // Worked cases: null or "CATALOGUE" select the standard page; "" or "index.html"
            // select the custom page.
            bool custom = urlAddress != null && urlAddress != CATALOGUE;
            // The previous flag is restored instead of cleared, because LoadData already holds it
            // set and clearing it here would enable the handlers part-way through a load.
            bool wasDisabled = disableEvents;
            disableEvents = true;
            try
            {
                rbCustomPage.Checked = custom;
                rbStandardPage.Checked = !custom;
            }
            finally
            {
                disableEvents = wasDisabled;
            }
            // Enabled states depend on rbCustomPage.Checked, so they are recomputed after the mode
            // changes.
            updateEnabled();
        }

        /// <summary>
        /// Zobrazi platnost stranky: pro vsechny jazyky nebo pro kazdy jazyk zvlast.
        /// </summary>
        protected void SetPageRange(bool allLanguages)
        {
            bool wasDisabled = disableEvents;
            disableEvents = true;
            try
            {
                rbAllLanguages.Checked = allLanguages;
                rbLanguage.Checked = !allLanguages;
            }
            finally
            {
                disableEvents = wasDisabled;
            }
        }

        /// <summary>
        /// Example: when not read-only, in custom mode, with an object but an empty list,
        /// everything is enabled except the delete button; read-only disables the whole page group.
        /// </summary>
        private void updateEnabled()
        {
            bool custom = rbCustomPage.Checked;
            gbPage.Enabled = !_ReadOnly;
            gbRange.Enabled = !_ReadOnly && custom;
            cbPosition.Enabled = !_ReadOnly && custom;
            btnLoadFromFile.Enabled = !_ReadOnly && custom && _ISObjectBase != null;
            btnDeletePage.Enabled = !_ReadOnly && custom && lvFiles.Items.Count > 0;
        }

        /// <summary>
        /// Nacte soubory seznamu (jmena oddelena strednikem) z SQL souboroveho systemu a zobrazi je; prvni je
        /// stranka. Identita souboru je hash identityRoot + jmeno, stranky pro jednotlive jazyky lezi na urovni
        /// BusinessObjectLangDependent, spolecne na BusinessObjectDependent.
        /// </summary>
        protected void GetData(string fileList, string identityRoot, bool langDependent)
        {
            lvFiles.BeginUpdate();
            try
            {
                lvFiles.Items.Clear();
                lbPageFile.Text = string.Empty;
                // A null list counts as empty, and empty entries are dropped, so "a.html;;b.css"
                // yields two names.
                string[] files = (fileList ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                SQLLevels level = langDependent ? SQLLevels.BusinessObjectLangDependent : SQLLevels.BusinessObjectDependent;
                foreach (string name in files)
                {
                    // Each file's identity is the hash of identityRoot followed by its name, so
                    // the same name under another root gets another identity.
                    int id = (identityRoot + name).GetHashCodeInvariant();
                    // A file already held by sqlFileSystem, such as one just stored by LoadPage,
                    // is used as is; only a miss triggers LoadFilesFromLevel.
                    SQLFile file = sqlFileSystem.GetFileBySubLevel(id);
                    if (file == null)
                    {
                        sqlFileSystem.LoadFilesFromLevel(level, id, false);
                        file = sqlFileSystem.GetFileBySubLevel(id);
                    }
                    ListViewItem item = lvFiles.Items.Add(name);
                    // "?" marks a listed name whose file was not found even after loading from the
                    // level.
                    item.SubItems.Add(file != null ? file.GetFileSizeString() : "?");
                }
                // StorePage always puts the page first, so the label shows the first entry.
                if (files.Length > 0)
                    lbPageFile.Text = files[0];
                else if (rbCustomPage.Checked && _Reference != null && !_Reference.LangInDependent)
                    lbPageFile.Text = getString(2018);
            }
            finally
            {
                lvFiles.EndUpdate();
            }
            // Runs after the list is filled, because the delete button depends on the item count.
            updateEnabled();
        }

        #endregion

        #region Overridable

        /// <summary>
        /// Standardni stranka profilu nema vlastni odkaz: obchod zobrazi svou uvodni stranku.
        /// </summary>
        protected virtual void SetStandardPageMode()
        {
            // The base mode is the same as having no reference: standard page, all languages and
            // an empty list.
            SetPageMode(null);
            SetPageRange(true);
            GetData(null, string.Empty, false);
        }

        /// <summary>
        /// Viditelnost casti ovladace; profil obchodu ma volbu umisteni stranky a nema tlacitko nastaveni.
        /// </summary>
        protected virtual void UpdateVisibleComponents()
        {
            btnOwnPageSettingVisible = false;
            PagePositionVisible = true;
        }

        /// <summary>
        /// Nastaveni vlastni stranky; ovladac profilu tlacitko nastaveni nezobrazuje.
        /// </summary>
        protected virtual void OnOwnPageSettingClick()
        {
        }

        /// <summary>
        /// Nastaveni standardni stranky; ovladac profilu tlacitko nastaveni nezobrazuje.
        /// </summary>
        protected virtual void ShowSettingWelcomePage()
        {
        }

        #endregion

        #region Data

        /// <summary>
        /// Odkaz uvodni stranky objektu: prvni jeho odkaz typu Daily.
        /// </summary>
        private URLReference findPageReference()
        {
            // Requires _ISObjectBase to be set; the object's other references are never touched.
            return _ISObjectBase.ISObject.UrlReferences.FindFirstUrlReference(URLReference.EnumUrlReferenceType.Daily);
        }

        private URLReferenceLangAttrs getLangAttrs(URLReference reference, bool create)
        {
            // Attributes are per active language; only LoadPage passes create = true, so reading
            // never adds entries.
            URLReferenceLangAttrs attrs = reference.URLReferenceLangAttrs.FindAttrsByLang(_ActiveLanguage);
            if (attrs == null && create)
                attrs = reference.AddURLReferenceLangAttrs(_ActiveLanguage);
            return attrs;
        }

        private string getFileList(URLReference reference)
        {
            // Language-independent references keep one list on the reference itself; otherwise a
            // language without attributes yields an empty list.
            if (reference.LangInDependent)
                return reference.FileList;
            URLReferenceLangAttrs attrs = getLangAttrs(reference, false);
            return attrs != null ? attrs.FileList : string.Empty;
        }

        private string getUrlAddress(URLReference reference)
        {
            // Null becomes "", so an existing reference always shows as a custom page unless its
            // address is CATALOGUE; only a missing reference reaches SetPageMode with null.
            if (reference.LangInDependent)
                return reference.URLAddress ?? string.Empty;
            URLReferenceLangAttrs attrs = getLangAttrs(reference, false);
            return attrs != null ? attrs.URLAddress ?? string.Empty : string.Empty;
        }

        private void LoadData()
        {
            disableEvents = true;
            try
            {
                sqlFileSystem.Clear();
                _Reference = _ISObjectBase != null ? findPageReference() : null;
                if (_Reference == null)
                {
                    SetPageMode(null);
                    SetPageRange(true);
                    GetData(null, string.Empty, false);
                }
                else
                {
                    SetPageMode(getUrlAddress(_Reference));
                    SetPageRange(_Reference.LangInDependent);
                    // WindowType is stored as a short and cast to the enum to match the boxed
                    // combo items.
                    cbPosition.SelectedItem = (URLReference.EnumUrlWindowPosition)_Reference.WindowType;
                    // The file-level flag is the inverse of LangInDependent, matching deleteFiles
                    // and StorePage.
                    GetData(getFileList(_Reference), CreateIndentityRoot(_Reference, _ActiveLanguage), !_Reference.LangInDependent);
                }
                // Called again after the data are known, in case an override's visibility depends
                // on the loaded object.
                UpdateVisibleComponents();
            }
            finally
            {
                disableEvents = false;
            }
            // Enabled states are computed once, after all controls reflect the loaded reference.
            updateEnabled();
        }

        private void raiseDataChanged()
        {
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Novy odkaz vlastni stranky objektu (typ Daily, zatim bez stranky).
        /// </summary>
        private URLReference createPageReference()
        {
            URLReference reference = _ISObjectBase.ISObject.AddNewUrlReference();
            reference.ReferenceType = (short)URLReference.EnumUrlReferenceType.Daily;
            // The new reference takes the range and window position currently shown, so choices
            // made before the first upload are kept.
            reference.LangInDependent = rbAllLanguages.Checked;
            reference.WindowType = (short)(URLReference.EnumUrlWindowPosition)cbPosition.SelectedItem;
            CreateIndentityRoot(reference);
            return reference;
        }

        /// <summary>
        /// Smaze ulozene soubory stranky odkazu v danem jazyce (seznam souboru); smazou se pri SaveData.
        /// </summary>
        private void deleteFiles(URLReference reference, Language language, string fileList)
        {
            // Null or empty lists delete nothing.
            if (string.IsNullOrEmpty(fileList))
                return;
            // The level is chosen by LangInDependent exactly as in StorePage, so deletion targets
            // the level the files were stored on.
            SQLLevels level = reference.LangInDependent ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent;
            foreach (string name in fileList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id = CreateItemIndentityForLang(reference, language, name);
                // Loads the file into sqlFileSystem first when it is not already held, the same
                // lookup GetData uses, before DeleteFiles marks it.
                if (sqlFileSystem.GetFileBySubLevel(id) == null)
                    sqlFileSystem.LoadFilesFromLevel(level, id, false);
                sqlFileSystem.DeleteFiles(level, id);
            }
        }

        /// <summary>
        /// Smaze stranky odkazu ve vsech jazycich a vyprazdni jejich seznamy souboru a adresy.
        /// </summary>
        private void deleteAllPages(URLReference reference)
        {
            // A language-independent reference has a single reference-level list, deleted once
            // using the active language's identity; per-language lists are deleted with each
            // entry's own language.
            if (reference.LangInDependent)
                deleteFiles(reference, _ActiveLanguage, reference.FileList);
            for (int i = 0; i < reference.URLReferenceLangAttrs.Count; i++)
            {
                URLReferenceLangAttrs attrs = reference.URLReferenceLangAttrs[i];
                if (!reference.LangInDependent)
                    deleteFiles(reference, attrs.Language, attrs.FileList);
            }
            // Afterwards the reference has no pages in either range, which rbRange_CheckedChanged
            // relies on before it flips LangInDependent.
            reference.URLReferenceLangAttrs.ClearItems();
            reference.FileList = string.Empty;
            reference.URLAddress = string.Empty;
        }

        private bool hasPages(URLReference reference)
        {
            // Both the reference-level list and every language's list are checked, whatever the
            // current range.
            if (!string.IsNullOrEmpty(reference.FileList))
                return true;
            for (int i = 0; i < reference.URLReferenceLangAttrs.Count; i++)
                if (!string.IsNullOrEmpty(reference.URLReferenceLangAttrs[i].FileList))
                    return true;
            return false;
        }

        /// <summary>
        /// Odebere odkaz uvodni stranky i s jeho soubory (z databaze pri SaveData).
        /// </summary>
        private void removePageReference()
        {
            // Without a reference there is nothing to remove.
            if (_Reference == null)
                return;
            deleteAllPages(_Reference);
            _ISObjectBase.ISObject.UrlReferences.Remove(_Reference);
            _Reference = null;
        }

        /// <summary>
        /// Nahraje vlastni stranku ze souboru pro aktivni jazyk (nebo pro vsechny jazyky) misto dosavadni.
        /// </summary>
        public void LoadPage(string fileName)
        {
            // Returns silently when read-only, when no object is set or when the file is missing;
            // the user gets no message.
            if (_ReadOnly || _ISObjectBase == null || !File.Exists(fileName))
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The reference is created on the first upload.
                if (_Reference == null)
                    _Reference = createPageReference();
                // Old files are deleted before storing, since a re-uploaded file with the same
                // name gets the same identity from CreateItemIndentityForLang.
                deleteFiles(_Reference, _ActiveLanguage, getFileList(_Reference));

                string fileList = StorePage(_Reference, _ActiveLanguage, fileName);
                if (_Reference.LangInDependent)
                {
                    _Reference.FileList = fileList;
                    // A non-empty bare file name as the address makes SetPageMode show the custom
                    // page.
                    _Reference.URLAddress = Path.GetFileName(fileName);
                }
                else
                {
                    URLReferenceLangAttrs attrs = getLangAttrs(_Reference, true);
                    attrs.FileList = fileList;
                    attrs.URLAddress = Path.GetFileName(fileName);
                }
                GetData(fileList, CreateIndentityRoot(_Reference, _ActiveLanguage), !_Reference.LangInDependent);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Raised only when no exception occurred; exceptions go to btnLoadFromFile_Click,
            // which reports them.
            raiseDataChanged();
        }

        /// <summary>
        /// Ulozi soubor stranky do SQL souboroveho systemu (zapise ho SaveData) a vrati seznam ulozenych souboru,
        /// stranka prvni. Stranka HTML se rozlozi (DoParsePage): jeji lokalni styly, skripty a soubory se ulozi
        /// vedle ni a odkazy na ne se predaji do bloku shop:Head na zacatku stranky; jiny soubor se ulozi cely.
        /// </summary>
        private string StorePage(URLReference reference, Language language, string fileName)
        {
            SQLLevels level = reference.LangInDependent ? SQLLevels.BusinessObjectDependent : SQLLevels.BusinessObjectLangDependent;
            string extension = Path.GetExtension(fileName).ToLower();
            // The lower-cased extension makes "Page.HTM" parsed and "logo.png" stored whole,
            // giving a list of just that name.
            if (extension != ".html" && extension != ".htm")
            {
                storeFile(reference, language, level, Path.GetFileName(fileName)).AssignDataFromFile(fileName);
                return Path.GetFileName(fileName);
            }

            string source;
            // The charset found by CheckHTMLFileCharset decides the decoding; the result is
            // written back as UTF-8 below.
            using (StreamReader reader = new StreamReader(fileName, CheckHTMLFileCharset(fileName)))
                source = reader.ReadToEnd();
            HTMLParser parser = new HTMLParser(source, Encoding.UTF8);
            parser.Filename = fileName;
            parser.bKeepRawHTML = true;
            parser.SetChunkHashMode(false);
            StringBuilder page = new StringBuilder();
            List<ElementInfo> elements = new List<ElementInfo>();
            string languageUniqueID = language != null ? language.UniqueID : string.Empty;
            // The flag is true when the lower-cased source has no "<body", meaning the file is a
            // fragment rather than a full document.
            DoParsePage(parser, page, elements, source.ToLower().IndexOf("<body") == -1, _ISObjectBase, reference, languageUniqueID);

            string dir = Path.GetDirectoryName(fileName);
            List<string> files = new List<string>();
            // The page name goes first, so GetData shows it as the page.
            files.Add(Path.GetFileName(fileName));
            StringBuilder head = new StringBuilder();
            foreach (ElementInfo info in elements)
            {
                // Inline blocks: CSS becomes its own file named by a GUID in "N" format (32 hex
                // digits without hyphens) and is linked from the head; inline scripts are copied
                // into the head as they are.
                if (info.ElementInfoLocation == ElementInfoLocation.InnerText)
                {
                    if (info.ElementInfoType == ElementInfoType.Css)
                    {
                        string cssName = Guid.NewGuid().ToString("N") + ".css";
                        storeFile(reference, language, level, cssName).AssignDataFromArray(Encoding.UTF8.GetBytes(info.Value));
                        head.Append("<link href=\"" + createDestDir(_ISObjectBase, reference, languageUniqueID) + "/" + cssName + "\" rel=\"StyleSheet\" type=\"text/css\"/>\r\n");
                        files.Add(cssName);
                    }
                    else if (info.ElementInfoType == ElementInfoType.Script)
                        head.Append("<script" + attr("type", info.ScriptType) + attr("language", info.ScriptLanguage) + ">" + info.Value + "</script>\r\n");
                    continue;
                }

                // A local link is copied from its original location, resolved against the page's
                // directory, and stored under the file name of its new location; a repeated name
                // is stored again but listed once.
                if (info.ElementInfoLinkType == ElementInfoLinkType.Local)
                {
                    string name = Path.GetFileName(info.NewLocation);
                    storeFile(reference, language, level, name).AssignDataFromFile(OtherUrlReferences.GetAbsolutePath(dir, info.OriginalLocation));
                    if (!files.Contains(name))
                        files.Add(name);
                }
                // Linked CSS and scripts, local or not, are re-emitted into the head with their
                // new locations.
                if (info.ElementInfoType == ElementInfoType.Css)
                    head.Append("<link href=\"" + info.NewLocation + "\"" + attr("rel", info.StyleRel) + attr("type", info.StyleType) + "/>\r\n");
                else if (info.ElementInfoType == ElementInfoType.Script)
                    head.Append("<script src=\"" + info.NewLocation + "\"" + attr("type", info.ScriptType) + attr("language", info.ScriptLanguage) + "></script>\r\n");
            }
            // The head block is added only when something was collected, and always at the very
            // start of the page.
            if (head.Length > 0)
                page.Insert(0, "<shop:Head runat=server>\r\n" + head.ToString() + "</shop:Head>\r\n");

            // The 3-byte UTF-8 preamble is placed before the text, so the stored page starts with
            // a byte order mark.
            byte[] preamble = Encoding.UTF8.GetPreamble();
            byte[] text = Encoding.UTF8.GetBytes(page.ToString());
            byte[] data = new byte[preamble.Length + text.Length];
            preamble.CopyTo(data, 0);
            text.CopyTo(data, preamble.Length);
            storeFile(reference, language, level, Path.GetFileName(fileName)).AssignDataFromArray(data);
            // Example result: "index.html;<guid>.css;logo.png".
            return string.Join(";", files.ToArray());
        }

        private static string attr(string name, string value)
        {
            // Null or empty values omit the attribute; attr("type", "text/css") gives `
            // type="text/css"`.
            return string.IsNullOrEmpty(value) ? string.Empty : " " + name + "=\"" + value + "\"";
        }

        private SQLFile storeFile(URLReference reference, Language language, SQLLevels level, string name)
        {
            // The owner stays null until the reference has a positive object ID.
            int? owner = reference.IDISobject > 0 ? reference.IDISobject : (int?)null;
            SQLFile file = sqlFileSystem.CreateFile(level, CreateItemIndentityForLang(reference, language, name), owner, _ISObjectBase.ISObject.IDISObjectType);
            file.OriginalFileName = Path.GetFileNameWithoutExtension(name);
            file.OriginalExtension = Path.GetExtension(name);
            file.OriginalPath = name;
            file.ImageType = (int)ImageTypes.Nothing;
            return file;
        }

        /// <summary>
        /// Ulozi odkaz uvodni stranky (s ISObjectem objektu) a zmeny jejich souboru. Objekt musi byt ulozen.
        /// </summary>
        public void SaveData()
        {
            if (_ISObjectBase == null || _ReadOnly)
                return;
            ISObject isObject = _ISObjectBase.ISObject;
            // The object is saved first, so the IDISObject passed to ApplyChanges is the saved
            // object's ID.
            isObject.Save();
            sqlFileSystem.ApplyChanges(isObject.IDISObject, isObject.IDISObject);
        }

        #endregion

        #region Event handlers

        private void rbPageMode_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios raise the event; only the newly checked one acts, and suppressed calls
            // still refresh the enabled states.
            if (disableEvents || !((RadioButton)sender).Checked || _ISObjectBase == null)
            {
                updateEnabled();
                return;
            }
            try
            {
                // Confirmation is asked only when some language or the reference itself has files;
                // declining restores the radios from the reference's address.
                if (_Reference != null && hasPages(_Reference) &&
                    StandardHTMLDialog.Show(getString(2023), getString(2024), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    SetPageMode(getUrlAddress(_Reference));
                    return;
                }
                // Any switch discards the current reference together with all its files.
                removePageReference();
                if (sender == rbStandardPage)
                {
                    // the standard page of a subclass may be a reference of its own (LevelUrlControl: the catalogue)
                    SetStandardPageMode();
                    _Reference = findPageReference();
                }
                else
                {
                    _Reference = createPageReference();
                    // An empty address shows the custom page with an empty list until a file is
                    // uploaded.
                    SetPageMode(string.Empty);
                    GetData(null, CreateIndentityRoot(_Reference, _ActiveLanguage), !_Reference.LangInDependent);
                }
                raiseDataChanged();
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message, and the enabled states are
                // still refreshed below.
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            updateEnabled();
        }

        private void rbRange_CheckedChanged(object sender, EventArgs e)
        {
            if (disableEvents || !((RadioButton)sender).Checked || _Reference == null)
                return;
            bool allLanguages = rbAllLanguages.Checked;
            if (hasPages(_Reference) &&
                StandardHTMLDialog.Show(getString(2841), getString(2657), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                // Declining restores the previous range without touching the data.
                SetPageRange(!allLanguages);
                return;
            }
            // Pages are deleted before the flag changes, because deleteAllPages and deleteFiles
            // pick the level from the current LangInDependent.
            deleteAllPages(_Reference);
            _Reference.LangInDependent = allLanguages;
            GetData(null, CreateIndentityRoot(_Reference, _ActiveLanguage), !allLanguages);
            raiseDataChanged();
        }

        private void cbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents || _Reference == null)
                return;
            // Nothing is stored until a reference exists; createPageReference later reads the
            // combo directly.
            _Reference.WindowType = (short)(URLReference.EnumUrlWindowPosition)cbPosition.SelectedItem;
            raiseDataChanged();
        }

        private void btnLoadFromFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    LoadPage(openFileDialog.FileName);
            }
            catch (Exception ex)
            {
                // Errors from the dialog or from LoadPage are shown to the user and logged.
                StandardHTMLDialog.Show(Application.ProductName, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnDeletePage_Click(object sender, EventArgs e)
        {
            if (_Reference == null || _ReadOnly)
                return;
            if (StandardHTMLDialog.Show(getString(2023), getString(2024), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Only the active language's page is removed; the reference stays, so the custom mode
            // remains.
            deleteFiles(_Reference, _ActiveLanguage, getFileList(_Reference));
            if (_Reference.LangInDependent)
            {
                _Reference.FileList = string.Empty;
                _Reference.URLAddress = string.Empty;
            }
            else
            {
                // In the per-language range the whole attribute entry for the active language is
                // removed, not just emptied.
                URLReferenceLangAttrs attrs = getLangAttrs(_Reference, false);
                if (attrs != null)
                    _Reference.URLReferenceLangAttrs.Remove(attrs);
            }
            GetData(null, CreateIndentityRoot(_Reference, _ActiveLanguage), !_Reference.LangInDependent);
            raiseDataChanged();
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // One button serves both modes: the custom page's settings or the standard page's
            // settings.
            if (rbCustomPage.Checked)
                OnOwnPageSettingClick();
            else
                ShowSettingWelcomePage();
        }

        private void btnSlider_Click(object sender, EventArgs e)
        {
            // The slider form is disposed when the modal dialog closes.
            using (SliderForm form = new SliderForm())
            {
                form.Infrastructure = infrastructure;
                form.Slider.LoadSettings(infrastructure, _LayoutModule);
                form.ShowDialog(this);
            }
        }

        #endregion
    }
}
