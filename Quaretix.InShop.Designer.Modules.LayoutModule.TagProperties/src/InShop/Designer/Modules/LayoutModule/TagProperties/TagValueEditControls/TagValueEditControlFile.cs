/*
 * Provides a WinForms editor for a tag property whose value is a file path, kept per language when
 * the property is language dependent. The TagProperty setter clones the property's language
 * values, so edits stay local. Typing, the Browse dialog and the language toolbar update that
 * clone and record pending paths in _selectedPaths, keyed by language code. Accept is the only
 * step that writes back: it copies the clone onto the property and replaces the stored file in
 * SQLFileSystem for each recorded language. TagProperty must be set before any text change or
 * toolbar event, because those handlers read tagProperty and _langValues. The eventDisabled flag
 * lets code assign tbValue.Text without TextChanged recording a path or clearing _IsDefault.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.SQLFS;
using BussinesLayer = Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    public class TagValueEditControlFile: UserControl, ITagValueEditControl, ITagValueEditAccept
    {
        #region fields
        /// <summary>
        /// Set through TagProperty; most handlers dereference it without a null check.
        /// </summary>
        Quaretix.InShop.LayoutModule.TagProperties tagProperty;
        LangAttributesToolbar _langToolbar;
        BussinesLayer.Language _currentLanguage;


        private TextBox tbValue;
        private Button btnOpenDlg;
        bool eventDisabled = false;
        bool _IsDefault = false;
        private System.ComponentModel.IContainer components = null;

        private SQLFileSystem fs;

        /// <summary>
        /// Maps a language code to the full path chosen for it, or "*" when the property is
        /// language independent. An empty string means the stored file is to be deleted on Accept.
        /// </summary>
        Dictionary<string, string> _selectedPaths;

        private OpenFileDialog oFD;

        /// <summary>
        /// A clone of the property's language values, created only for language-dependent
        /// properties. Code that reads or writes it checks LangDependant first.
        /// </summary>
        TagPropertyLangValueCollection _langValues;

        #endregion
        private Button btnCreate;
        private Label lblLink;
        private CheckBox chkInLayout;

        public TagValueEditControlFile()
        {
            InitializeComponent();
    
            _langToolbar = new LangAttributesToolbar();
            _langToolbar.Infrastructure = InstanceInfo.Infrastructure;
            this.Controls.Add(_langToolbar);
            _langToolbar.OnLanguageChanged += new EventHandler(_langToolbar_OnLanguageChanged);
            _langToolbar.OnAddLanguageClicked += new EventHandler(tbLangAttrs_OnAddLanguageClicked);
            _langToolbar.OnDeleteLanguageClicked += new EventHandler(tbLangAttrs_OnDeleteLanguageClicked);

            // If the toolbar has no selection yet, the active language is used, so
            // _currentLanguage is never null after construction.
            _currentLanguage = _langToolbar.GetSelectedLanguage();
            if (_currentLanguage == null) _currentLanguage = InstanceInfo.Infrastructure.ActiveLanguage;

            fs = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
            _selectedPaths = new Dictionary<string, string>();
        }

        protected override void Dispose(bool disposing)
        {
            if (_langToolbar != null)
            {
                _langToolbar.OnLanguageChanged -= new EventHandler(_langToolbar_OnLanguageChanged);
                _langToolbar.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        private void _langToolbar_OnLanguageChanged(object sender, EventArgs e)
        {
            _currentLanguage = _langToolbar.GetSelectedLanguage();
            if (_currentLanguage == null) _currentLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
            // Loads the selected language's value into the textbox with events suppressed, so
            // switching languages neither records a path nor clears _IsDefault.
            object langDepVal = _langValues.GetValue(IDProfile, _currentLanguage.IDLanguage, tagProperty.Type);

            eventDisabled = true;
            tbValue.Text = langDepVal as string;
            eventDisabled = false;
        }

        private void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
        {
            List<BussinesLayer.BaseBusinessObject> langs =
                CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(),
                InstanceInfo.Infrastructure, InstanceInfo.Invoker,
                new CodebookParameter[] { });

            // An empty selection means the codebook dialog was cancelled.
            if (langs.Count == 0)
                return;

            BussinesLayer.Language lang = (BussinesLayer.Language)langs[0];
            // For a language that already has a value, the code only switches to it. Otherwise it
            // adds an empty value, rebuilds the toolbar, selects the new language and blanks the
            // textbox.
            if (_langToolbar.LanguageExists(lang.IDLanguage))
            {
                _langToolbar.SelectLanguage(lang.IDLanguage);
                _langToolbar_OnLanguageChanged(sender, e);
            }
            else
            {
                _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, lang.IDLanguage, this.IDProfile, string.Empty, tagProperty.Type);
                _langToolbar.RefreshLanguages(_langValues);
                _langToolbar.SelectLanguage(lang.IDLanguage);
                _currentLanguage = _langToolbar.GetSelectedLanguage();


                eventDisabled = true;
                tbValue.Text = string.Empty;
                eventDisabled = false;
            }

            if (tbValue.CanFocus)
                tbValue.Focus();
        }

        private void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
        {
            int idLanguage = _langToolbar.GetSelectedLanguageID();
            // A result of -1 means no language is selected, so there is nothing to delete.
            if (idLanguage == -1)
                return;

            BussinesLayer.Language lang = _langToolbar.GetSelectedLanguage();
            if (StandardHTMLDialog.Show(
                InstanceInfo.Infrastructure.LanguageManager.GetString(186),
                string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(188), lang.Name),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                InstanceInfo.Infrastructure.LanguageManager) == DialogResult.Yes)
            {
                // The value is removed from the local clone only; the property is untouched until
                // Accept. After removal, the first remaining language is selected, and the change
                // handler falls back to the active language if none is left.
                _langValues.RemoveValueForLanguage(idLanguage,
                 InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                _langToolbar.RefreshLanguages(_langValues);

                if (_langValues.Count > 0)
                    _langToolbar.SelectLanguage(_langValues[0].IDLanguage);

                _langToolbar_OnLanguageChanged(sender, e);

            }
        }

        internal int IDProfile
        {
            get
            {
                return InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey;
            }
        }

        #region ITagValueEditControl Members

        public object TagValue
        {
            get
            {
                if (this.TagProperty.LangDependant)
                {
                    // Reports the default language's value from the clone, not the one on screen,
                    // using language ID 1 when no default language is configured.
                    int defaultLanguageID = InstanceInfo.Infrastructure.BusinessCore.GetDefaultLanguageID();
                    if (defaultLanguageID == -1)
                        defaultLanguageID = 1;   //cestina

                    object tagPropLangValue = this._langValues.GetValue(this.IDProfile, defaultLanguageID, tagProperty.Type);
                    return tagPropLangValue;
                }
                else
                    return tbValue.Text;
            }
            set
            {
                // The cast means any non-string value throws. The assignment raises TextChanged,
                // so a caller that sets this without eventDisabled also records a pending path.
                tbValue.Text = (string)value;
            }
        }


        /// <summary>
        /// You should set the appropriate TagProperty instance first
        /// </summary>
        [Browsable(false)]
        public Quaretix.InShop.LayoutModule.TagProperties TagProperty
        {
            get
            {
                return tagProperty;
            }
            set
            {
                tagProperty = value;

                //Dame noveho tagu svoje hodnoty
                if (tagProperty.LangDependant)
                {
                    // The default language is ensured before cloning, so the toolbar and TagValue
                    // find an entry for it.
                    tagProperty.EnsureDefaultLanguage();

                    this._langValues = tagProperty.TagPropertyLangValues.Clone();
                    _langToolbar.RefreshLanguages(this._langValues);
                    this._currentLanguage = _langToolbar.GetSelectedLanguage();

                    if (this._currentLanguage == null)
                        this._currentLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
                }

                // Keeps the toolbar hidden for language-independent properties, so its add, delete
                // and change handlers, which use _langValues, cannot be triggered.
                _langToolbar.Visible = tagProperty.LangDependant;
            }
        }
        #endregion

        /// <summary>
        /// Builds the key that Accept hashes to locate stored files. For tag "Footer", property
        /// "Doc" and language "en" it returns "Footer.Doc-en" when language dependent, and
        /// "Footer.Doc" otherwise.
        /// </summary>
        private string getPictureID(string tagName, string propName, string langCode)
        {
            if (tagProperty.LangDependant)
                return tagName + "." + propName + "-" + langCode;
            else
                return tagName + "." + propName;
        }


        private void tbValue_Leave(object sender, EventArgs e)
        {
            // Trimming changes Text when there was whitespace, which raises TextChanged again.
            tbValue.Text = tbValue.Text.Trim();
        }

        #region ITagValueEditControl Members

        public bool IsDefault
        {
            get {
                return _IsDefault;
            }
        }

        public void SetDefault()
        {
            _IsDefault = true;
            eventDisabled = true;
            // Events are suppressed, so no path is recorded and _IsDefault stays true.
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;

            if (tagProperty.LangDependant)
            {
                //Nastavi se OBRAZOK vychozi; chceme znovuvlozeni hodnoty pro vsechny ostatni jazyky
                _langValues.Clear();
            }
        }

        #endregion


        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            if (!eventDisabled)
            {
                _IsDefault = false;

                string val = tbValue.Text.Trim();
                // The clone stores only the file name (for "C:\a\b.htm" it stores "b.htm"), while
                // AcceptFile records the full path from the textbox.
                val = Path.GetFileName(val);

                if (tagProperty.LangDependant)
                    _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, _currentLanguage.IDLanguage, this.IDProfile, val, tagProperty.Type);

                AcceptFile();
            }
        }

        private void AcceptFile()
        {
            //Dame si jiz dopredu poznamenam soubor, protoze cestu melo platnou by treba v tu chvili, kdy se vybira z prohlizece pro vyber cesty
            if (TagProperty == null) //Tohle by se nemelo nikdy stat
                throw new ArgumentNullException("TagProperty is null");
            if (_currentLanguage == null) //Tohle by se nemelo nikdy stat
                throw new ArgumentNullException("CurrentLanguage is null");

            // Throws if TagProperty or _currentLanguage is null.
            string pictureID = getPictureID(TagProperty.Tag.Name, TagProperty.Name, _currentLanguage.Code);
            string optValue = tbValue.Text;

            // Uses the "*" key for language-independent properties. getPictureID ignores the
            // language code in that case, so Accept still resolves the key to "Tag.Prop".
            string langCode = "*";  //pro lang independ
            if ((_currentLanguage != null) && (tagProperty.LangDependant))
                langCode = _currentLanguage.Code;

            if (!string.IsNullOrEmpty(optValue))
            {
                // A non-empty path is recorded only if the file exists at that moment, so partly
                // typed text leaves the last valid path in place. Empty text is always recorded
                // and means deletion.
                if (File.Exists(optValue))
                {
                    if (_selectedPaths.ContainsKey(langCode))
                        _selectedPaths[langCode] = optValue;
                    else
                        _selectedPaths.Add(langCode, optValue);
                }
            }
            else
            {
                if (_selectedPaths.ContainsKey(langCode))
                    _selectedPaths[langCode] = optValue;
                else
                    _selectedPaths.Add(langCode, optValue);
            }
        }

        //ITagValueEditAccept
        public void Accept()
        {
            if (tagProperty.LangDependant)
                tagProperty.TagPropertyLangValues.UpdateBy(_langValues);

            // Each language is handled on its own: every file stored under the hash of its picture
            // ID is loaded and deleted, then either the deletion is applied alone (empty path) or
            // a new file read from disk is added and applied.
            foreach (string langCode in _selectedPaths.Keys)
            {
                string pictureID = getPictureID(TagProperty.Tag.Name, TagProperty.Name, langCode);

                int pictureHashCode = StringUtils.GetHashCodeInvariant(pictureID);

                fs.LoadFilesFromLevel(SQLLevels.all, pictureHashCode);
                fs.DeleteFiles();
                if (string.IsNullOrEmpty(_selectedPaths[langCode]))
                {
                    fs.ApplyChanges();
                    continue;
                }

                //vlozeni
                SQLFile f = new SQLFile();
                f.IDOwner = this.TagProperty.Tag.IDTagGroups;
                f.Level = SQLLevels.all;
                f.SubLevelID = pictureHashCode;
                f.IDOwner = this.tagProperty.Tag.IDTagGroups;
                string originalFile = _selectedPaths[langCode];
                f.OriginalFileName = originalFile;
                f.OriginalFileName = Path.GetFileNameWithoutExtension(originalFile);
                f.OriginalExtension = Path.GetExtension(originalFile);
                f.OriginalPath = Path.GetDirectoryName(originalFile);
                // Reads the file's content from disk when Accept runs, so the file must still
                // exist then.
                f.AssignDataFromFile(originalFile);
                fs.Files.Add(f);
                fs.ApplyChanges();
            }
        }

        private void btnOpenDlg_Click(object sender, EventArgs e)
        {
            DialogResult result = oFD.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Assigning Text raises TextChanged, which stores the value and records the chosen
                // path.
                tbValue.Text = oFD.FileName;
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbValue = new System.Windows.Forms.TextBox();
            this.btnOpenDlg = new System.Windows.Forms.Button();
            this.oFD = new System.Windows.Forms.OpenFileDialog();
            this.btnCreate = new System.Windows.Forms.Button();
            this.lblLink = new System.Windows.Forms.Label();
            this.chkInLayout = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.Location = new System.Drawing.Point(3, 31);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(283, 21);
            this.tbValue.TabIndex = 0;
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            this.tbValue.Leave += new System.EventHandler(this.tbValue_Leave);
            // 
            // btnOpenDlg
            // 
            this.btnOpenDlg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenDlg.Location = new System.Drawing.Point(288, 31);
            this.btnOpenDlg.Name = "btnOpenDlg";
            this.btnOpenDlg.Size = new System.Drawing.Size(66, 23);
            this.btnOpenDlg.TabIndex = 7;
            this.btnOpenDlg.Text = "Vybrat...";
            this.btnOpenDlg.UseVisualStyleBackColor = true;
            this.btnOpenDlg.Click += new System.EventHandler(this.btnOpenDlg_Click);
            // 
            // oFD
            // 
            this.oFD.Filter = "WWW stránky|*.html;*.htm|Všechny soubory|*.*";
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Location = new System.Drawing.Point(355, 31);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(65, 23);
            this.btnCreate.TabIndex = 8;
            this.btnCreate.Text = "Vytvořit...";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // lblLink
            // 
            this.lblLink.AutoSize = true;
            this.lblLink.Location = new System.Drawing.Point(8, 83);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(13, 13);
            this.lblLink.TabIndex = 9;
            this.lblLink.Text = "–";
            // 
            // chkInLayout
            // 
            this.chkInLayout.AutoSize = true;
            this.chkInLayout.Location = new System.Drawing.Point(7, 61);
            this.chkInLayout.Name = "chkInLayout";
            this.chkInLayout.Size = new System.Drawing.Size(159, 17);
            this.chkInLayout.TabIndex = 10;
            this.chkInLayout.Text = "Zobrazit v layoutu prodejny";
            this.chkInLayout.UseVisualStyleBackColor = true;
            // 
            // TagValueEditControlFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkInLayout);
            this.Controls.Add(this.lblLink);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnOpenDlg);
            this.Controls.Add(this.tbValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlFile";
            this.Size = new System.Drawing.Size(423, 110);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
