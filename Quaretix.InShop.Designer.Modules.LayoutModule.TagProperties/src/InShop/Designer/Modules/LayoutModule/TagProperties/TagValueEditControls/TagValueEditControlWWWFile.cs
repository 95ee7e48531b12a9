/*
 * Edits one tag property whose value is a link. The link is either one of the shop's built-in
 * template actions picked from the combo box, or a custom page: a web address, a file picked from
 * disk, or a page written in the WYSIWYG editor. Custom values are kept per language in a cloned
 * collection of language values, and each language's pending page is held as a PageInfo in
 * _selectedPages, keyed by the language's UniqueID. A page's files live in a SQL-backed file
 * system tied to a URL reference: PrepareSQLFiles loads them, the editor works on copies exported
 * to temp directories, and Accept parses each page back and rewrites its stored files before
 * saving the tag groups. Programmatic changes to the text box and combo box run between lockEvents
 * and unlockEvents, so their change handlers do not reclassify the value, and Closed deletes the
 * temp directories that were created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;
using Quaretix.InShop.CSSParser;
using System.Text;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
  public partial class TagValueEditControlWWWFile : UserControl, ITagValueEditControlLangs, ITagValueEditControl, ITagValueEditAccept, ITagValueEditClose
  {
    /// <summary>
    /// Thrown by getHtmlSourceFromSQLFile when the page file named in a reference's file list has
    /// no loaded data. Callers catch it and show FileName in the warning label instead of failing.
    /// </summary>
    public class EFileDataMissing : System.Exception
    {
      public string FileName;
      public EFileDataMissing(string fileName)
      {
        FileName = fileName;
      }
    }

    /// <summary>
    /// One extra meta tag kept from a page head. nameAttr is the attribute that names it (name,
    /// property or http-equiv, as parseHeadProperties fills it), and valueAttr is the attribute
    /// that holds its value, which parseHeadProperties always sets to content.
    /// </summary>
    [Serializable]
    public class MetaTagInfo
    {
      public string nameAttr;
      public string name;
      public string valueAttr;
      public string value;

      public MetaTagInfo() { }
      public MetaTagInfo(string nameAttr, string name, string valueAttr, string value)
      {
        this.nameAttr = nameAttr;
        this.name = name;
        this.valueAttr = valueAttr;
        this.value = value;
      }
      /// <summary>
      /// Copy constructor used by PageProperties.Assign, so the copied list holds its own objects
      /// and later edits to one page's tags do not show in the other.
      /// </summary>
      public MetaTagInfo(MetaTagInfo source)
      {
        nameAttr = source.nameAttr;
        name = source.name;
        valueAttr = source.valueAttr;
        value = source.value;
      }

      /// <summary>
      /// Writes a self-closing tag of the form &lt;meta nameAttr="name" valueAttr="value" /&gt;.
      /// Both values pass through PageProperties.encodeAttr, while the two attribute names are
      /// written as they are.
      /// </summary>
      internal string ToHtml(HTMLParser htmlParser)
      {
        string HTML = string.Empty;
        HTML += "<meta " + nameAttr + "=\"" + PageProperties.encodeAttr(name, htmlParser) + "\" " + valueAttr + "=\"" + PageProperties.encodeAttr(value, htmlParser) + "\" />";
        return HTML;
      }
    }

    /// <summary>
    /// Whether a page is stored as a plain link (url) or as uploaded page files (file).
    /// createResultingUrl, updateButtons and AcceptPage branch on it.
    /// </summary>
    internal enum EnumPageType
    {
      url = 0,
      file = 1
    }
    /// <summary>
    /// Where the current page came from: the stored reference (DB), a file on disk (File), the
    /// WYSIWYG editor (Editor) or a typed address (Web). tbValue_TextChanged uses it to decide
    /// whether a bare name typed over a page is a rename.
    /// </summary>
    internal enum EnumPageOrigin
    {
      Unknown = 0,
      DB = 1,
      File = 2,
      Editor = 3,
      Web = 4
    }
    /// <summary>
    /// Lifecycle of a page in this control. Empty means no page, Unchanged matches what is stored,
    /// Selected is a newly picked file or URL, Renamed means only the file name changed, HeadEdited
    /// means only the head properties changed, and Edited means the body was changed in the editor.
    /// AcceptPage writes nothing for Unchanged and deletes the stored page for Empty.
    /// </summary>
    internal enum EnumPageInfoState
    {
      Empty = 0,
      Unchanged,
      Selected,
      Renamed,
      HeadEdited,
      Edited
    }
    /// <summary>
    /// Head data of a page: the title, four standard meta values and any other meta tags.
    /// ProposedTitle holds the text of the first h1–h3 heading, offered as a title when none is
    /// set. IsEmpty does not count it and ToHtml does not write it.
    /// </summary>
    [Serializable]
    public class PageProperties
    {
      public string Title;
      public string Keywords;
      public string Description;
      public string Author;
      public string Copyright;

      public string ProposedTitle;

      private List<MetaTagInfo> _metaTags = new List<MetaTagInfo>();
      /// <summary>
      /// Assigning null stores an empty list, so MetaTags is never null and callers can read Count
      /// without a check.
      /// </summary>
      public List<MetaTagInfo> MetaTags
      {
        get { return _metaTags; }
        set
        {
          _metaTags = value;
          if (_metaTags == null) _metaTags = new List<MetaTagInfo>();
        }
      }

      public bool IsEmpty
      {
        get { return getIsEmpty(); }
      }

      /// <summary>
      /// True only when all five text fields are null or empty and there are no extra meta tags.
      /// </summary>
      private bool getIsEmpty()
      {
        return ((string.IsNullOrEmpty(Title))
          && (string.IsNullOrEmpty(Keywords))
          && (string.IsNullOrEmpty(Description))
          && (string.IsNullOrEmpty(Author))
          && (string.IsNullOrEmpty(Copyright)))
          && MetaTags.Count == 0;
      }

      /// <summary>
      /// Merges source into this object. Each non-empty field of source overwrites the current
      /// value, and empty ones leave it as it is. Meta tags are merged by updateMetaTags when this
      /// object already has some; otherwise this object takes the source's list object itself, so
      /// both then share one list.
      /// </summary>
      internal void UpdateWith(PageProperties source)
      {
        if (!string.IsNullOrEmpty(source.Title)) Title = source.Title;
        if (!string.IsNullOrEmpty(source.Keywords)) Keywords = source.Keywords;
        if (!string.IsNullOrEmpty(source.Description)) Description = source.Description;
        if (!string.IsNullOrEmpty(source.Author)) Author = source.Author;
        if (!string.IsNullOrEmpty(source.Copyright)) Copyright = source.Copyright;
        if (!string.IsNullOrEmpty(source.ProposedTitle)) ProposedTitle = source.ProposedTitle;
        if (source.MetaTags.Count > 0)
        {
          if (MetaTags.Count > 0)
            updateMetaTags(source.MetaTags);
          else _metaTags = source._metaTags;
        }
      }

      /// <summary>
      /// Copies every scalar field, including null and empty ones, so unlike UpdateWith it can
      /// clear values.
      /// </summary>
      public void Assign(PageProperties source)
      {
        this.Title = source.Title;
        this.ProposedTitle = source.ProposedTitle;
        this.Keywords = source.Keywords;
        this.Description = source.Description;
        this.Author = source.Author;
        this.Copyright = source.Copyright;
        // Meta tags are deep-copied only when source has any. With an empty source list, this
        // object's existing tags stay as they were.
        if (source.MetaTags.Count > 0)
        {
          MetaTags = new List<MetaTagInfo>();
          foreach (MetaTagInfo metaTag in source._metaTags)
            MetaTags.Add(new MetaTagInfo(metaTag));
        }
      }

      /// <summary>
      /// For each source tag, finds an existing tag with the same nameAttr and name and overwrites
      /// its valueAttr and value. Unmatched tags are appended as the same objects, not as copies.
      /// </summary>
      private void updateMetaTags(List<MetaTagInfo> source)
      {
        foreach (MetaTagInfo tagInfo in source)
        {
          MetaTagInfo tag2 = findMetaTag(tagInfo.nameAttr, tagInfo.name);
          if (tag2 != null)
          {
            tag2.valueAttr = tagInfo.valueAttr;
            tag2.value = tagInfo.value;
          }
          else
            _metaTags.Add(tagInfo);
        }
      }

      /// <summary>
      /// Linear search that returns the first tag whose name and nameAttr both match exactly
      /// (case-sensitive string equality), or null.
      /// </summary>
      private MetaTagInfo findMetaTag(string nameAttr, string name)
      {
        foreach (MetaTagInfo metaTag in MetaTags)
        {
          if ((metaTag.name == name) && (metaTag.nameAttr == nameAttr))
          {
            return metaTag;
          }
        }
        return null;
      }

      internal string ToHtml(bool withMetaTags, HTMLParser htmlParser)
      {
        string HTML = string.Empty;
        if (!string.IsNullOrEmpty(Title))
          HTML += "<title>" + encodeHtmlText(Title, htmlParser) + "</title>\r\n";
        if (!string.IsNullOrEmpty(Description))
          HTML += "<meta name=\"description\" content=\"" + encodeAttr(Description, htmlParser) + "\" />\r\n";
        if (!string.IsNullOrEmpty(Keywords))
          HTML += "<meta name=\"keywords\" content=\"" + encodeAttr(Keywords, htmlParser) + "\" />\r\n";
        if (!string.IsNullOrEmpty(Author))
          HTML += "<meta name=\"author\" content=\"" + encodeAttr(Author, htmlParser) + "\" />\r\n";
        if (!string.IsNullOrEmpty(Copyright))
          HTML += "<meta name=\"copyright\" content=\"" + encodeAttr(Copyright, htmlParser) + "\" />\r\n";

        if (withMetaTags)
        {
          foreach (MetaTagInfo tagInfo in MetaTags)
          {
            HTML += tagInfo.ToHtml(htmlParser) + "\r\n";
          }
        }
        return HTML;
      }

      /// <summary>
      /// Entity-encodes the value with the parser and then replaces any remaining double quote with
      /// &amp;quot;, so the text can sit inside a double-quoted attribute. Null or empty input
      /// gives an empty string.
      /// </summary>
      internal static string encodeAttr(string value, HTMLParser htmlParser)
      {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        string txt = htmlParser.ChangeToEntities(value, false).Replace("\"", "&quot;");
        return txt;
      }

      /// <summary>
      /// Same as encodeAttr but without the quote replacement; used for element text such as the
      /// title.
      /// </summary>
      internal static string encodeHtmlText(string value, HTMLParser htmlParser)
      {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        string txt = htmlParser.ChangeToEntities(value, false);
        return txt;
      }
    }

    /// <summary>
    /// Working state of one language's page between user actions and Accept. FileName holds a full
    /// path for picked files, a bare name for stored or renamed pages, or the address itself for
    /// URL pages. Dir and TempDir are the folders that page resources are read from when parsing.
    /// FileList is the stored semicolon list, whose first entry is the page file.
    /// </summary>
    internal class PageInfo
    {
      public string FileName;
      public string OrigFileName;
      public string Dir;
      public string TempDir;
      public EnumPageType PageType;
      public string FileList;
      public string HtmlSource;
      public string IconFile;
      public PageProperties Properties;
      public string Action;
      /// <summary>
      /// True for an empty action or for custom, compared case-insensitively. Only such pages write
      /// their link into the per-language values.
      /// </summary>
      public bool LangDependant
      {
        get
        {
          return String.IsNullOrEmpty(Action) || (Action.ToLower() == "custom");
        }
      }

      public bool IsDefault = false;
      public EnumPageOrigin Origin = EnumPageOrigin.Unknown;
      public bool FilesExported = false;
      /// <summary>
      /// FilesExported is set once the stored resources have been written to a temp directory, so
      /// AcceptPage does not export them a second time.
      /// </summary>
      public EnumPageInfoState State = EnumPageInfoState.Empty;
    }

    /// <summary>
    /// Reference type codes written to URLReference.ReferenceType: RefTypeHttpUnicode for pages
    /// stored as files and RefTypeUri for plain links. getCurrentPageInfo reads the code back to
    /// choose the page type.
    /// </summary>
    const short RefTypeHttpUnicode = 11;
    const short RefTypeUri = 8;
    /// <summary>
    /// Object type and image type values passed to the SQL files created here.
    /// </summary>
    const int ISObjectTypeUrl = 5021;
    const int ImageTypeNotRaster = 0;
    const int ImageTypeRasterIcon = 1;

    /// <summary>
    /// The property being edited. It is set through TagProperty, which has to happen before most
    /// other members run, because they read its Name, Type, Tag and language values.
    /// </summary>
    Quaretix.InShop.LayoutModule.TagProperties tagProperty;

    GUI.Components.LangAttributesToolbar _langToolbar;
    Language _currentLanguage = null;
    SQLFileSystem fs;

    /// <summary>
    /// Pending page per language, keyed by Language.UniqueID. setSelectedPage adds or replaces an
    /// entry. Accept saves every entry, or only the current page when the dictionary is empty.
    /// </summary>
    Dictionary<string, PageInfo> _selectedPages = new Dictionary<string, PageInfo>();

    /// <summary>
    /// Working copy of the property's language values, cloned in prepareLanguages and copied back
    /// by Accept with UpdateBy. It stays null until languages are prepared.
    /// </summary>
    Quaretix.InShop.LayoutModule.TagPropertyLangValueCollection _langValues;
    URLReference _urlRef; // reference for current language
    PageInfo _currentPageInfo = null;

    /// <summary>
    /// Folder the editor uses as the root for local images; form_FormClosed stores it in the page's
    /// TempDir.
    /// </summary>
    string _currentTempDir = null;
    /// <summary>
    /// Every temp directory created for exports or editing; Closed deletes them.
    /// </summary>
    List<string> _tempDirs = null;

    /// <summary>
    /// Creates and adds the language toolbar in code. The toolbar's selected language becomes the
    /// initial current language before any property is assigned.
    /// </summary>
    public TagValueEditControlWWWFile()
    {
      InitializeComponent();

      _langToolbar = new GUI.Components.LangAttributesToolbar();
      _langToolbar.Infrastructure = InstanceInfo.Infrastructure;
      this.Controls.Add(_langToolbar);
      _langToolbar.OnLanguageChanged += new EventHandler(_langToolbar_OnLanguageChanged);
      _langToolbar.OnAddLanguageClicked += new EventHandler(tbLangAttrs_OnAddLanguageClicked);
      _langToolbar.OnDeleteLanguageClicked += new EventHandler(tbLangAttrs_OnDeleteLanguageClicked);

      _currentLanguage = _langToolbar.GetSelectedLanguage();
      fs = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
      _selectedPages = new Dictionary<string, PageInfo>();
      _currentPageInfo = new PageInfo();
      InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
      // Sends a native message to the text box's window, with the clear button's width shifted
      // into the high 16 bits of the last argument. In the designer layout the clear button sits
      // at the right end inside the text box's bounds.
      SendMessage(tbValue.Handle, 0xd3, (IntPtr)0x2, (IntPtr)(btnClearPage.Width << 16));
    }

    /// <summary>
    /// True when the current language's value is backed by a stored URL reference or a named page.
    /// btnCreate_Click then opens the existing page instead of a blank one.
    /// </summary>
    bool _editing = false;

    /// <summary>
    /// Nesting counter: each lockEvents must be paired with an unlockEvents, usually in a finally
    /// block. While it is above zero, tbValue_TextChanged skips reclassifying the text and
    /// cbAction_SelectedIndexChanged skips resetting the value.
    /// </summary>
    int _eventsLock = 0;
    private void lockEvents()
    {
      _eventsLock++;
    }

    /// <summary>
    /// Stops at zero, so an unmatched unlock has no effect.
    /// </summary>
    private void unlockEvents()
    {
      if (_eventsLock > 0) _eventsLock--;
    }

    private bool eventsLocked()
    {
      return (_eventsLock > 0);
    }

    /// <summary>
    /// Primary key of the active business profile. Every language value read or written here is
    /// stored per profile and language.
    /// </summary>
    internal int IDProfile
    {
      get { return InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey; }
    }

    #region ITagValueEditControl Members
    public object TagValue
    {
      get
      {
        if (TagProperty.LangDependant)
        {
          // For a language-dependent property, the reported value is the default language's entry.
          // When no default language ID is available (-1), the lookup uses ID 1 instead.
          int idDefLang = InstanceInfo.Infrastructure.BusinessCore.GetDefaultLanguageID();
          if (idDefLang == -1) idDefLang = 1;
          object value = _langValues.GetValue(IDProfile, idDefLang, tagProperty.Type);
          return value;
        }
        else if (_currentPageInfo != null)
        {
          // Otherwise the link is rebuilt from the current page, so a file page reports its
          // shop.aspx ViewTemplate address rather than the path shown in the text box.
          string link = createResultingUrl(_currentPageInfo);
          return link;
        }
        return tbValue.Text;
      }
      // Assigning the value also drives the UI. Setting tbValue.Text and cbAction.SelectedIndex
      // fires their change handlers unless events are locked, and cbAction_SelectedIndexChanged
      // can assign TagValue again. That is why SetDefault wraps the assignment in lockEvents.
      set
      {
        string txt = value as string;
        lblLink.Text = txt;
        hideWarning();
        // An empty value resets the current language to an empty page, removes its URL reference
        // from the collection and records the empty page. AcceptPage later turns that page into a
        // deletion of the stored files.
        if (string.IsNullOrEmpty(txt))
        {
          _currentPageInfo = new PageInfo();
          _editing = false;
          clearUrlReference();
          tbValue.Text = string.Empty;
          setSelectedPage(_currentPageInfo);
        }
        // While a URL reference is attached, the text box keeps the page's file name instead of
        // showing the link.
        if (_urlRef == null)
        {
          tbValue.Text = txt;
        }

        // Maps the value to a combo index. Example:
        // "scripts/shop.aspx?action=ViewTemplate&amp;Path=contact" is lower-cased and gives 1, the
        // contact item. An empty value or any other link gives 6, the custom item, because the
        // combo lists the six standard actions in array order followed by custom.
        int ai = getActionIndex(txt);
        cbAction.SelectedIndex = ai;
        bool action_OK = ai == _standardActions.Length;
        _currentPageInfo.Action = getSelectedAction();
        // A custom value on a property that is not yet language-dependent makes it
        // language-dependent. Languages are prepared, and the value is written for the default
        // language and, if that differs, for the current language too.
        if (action_OK)
        {
          if (!tagProperty.LangDependant)
          {
            tagProperty.LangDependant = true;
            prepareLanguages();
            Language idLang = InstanceInfo.Infrastructure.BusinessCore.GetDefaultLanguage();
            _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, idLang.IDLanguage, IDProfile, txt, tagProperty.Type);
            if (idLang.IDLanguage != _currentLanguage.IDLanguage)
              _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, _currentLanguage.IDLanguage, IDProfile, txt, tagProperty.Type); 
          }
        }
      }
    }

    /// <summary>
    /// Loads a property into the control with events locked. The text and combo changes below then
    /// only update the display and do not write back into the property or its language values.
    /// </summary>
    public Quaretix.InShop.LayoutModule.TagProperties TagProperty
    {
      get { return tagProperty; }
      set
      {
        lockEvents();
        try
        {
          tagProperty = value;
          if (tagProperty.LangDependant)
          {
            prepareLanguages();
          }
          else
            _currentLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
          
          // The toolbar starts hidden. cbAction_SelectedIndexChanged runs when the index
          // assignment below changes the selection, and it shows the toolbar again for custom.
          _langToolbar.Visible = false;
          _urlRef = getCurrentUrlReference();
          _editing = (_urlRef != null);
          // With a stored reference the page comes from the database: its files are loaded into fs
          // before getCurrentPageInfo reads the page source from them.
          if (_editing)
          {
            PrepareSQLFiles(_urlRef, _currentLanguage);
            _currentPageInfo = getCurrentPageInfo();
            if (string.IsNullOrEmpty(_currentPageInfo.Action))
              _currentPageInfo.Action = getSelectedAction();
            tbValue.Text = _currentPageInfo.FileName;
            prepareLanguages();
          }
          else if (tagProperty.TagValue != null && tagProperty.TagValue.Value != null)
          {
            tbValue.Text = tagProperty.TagValue.Value.ToString();
            _currentPageInfo.PageType = EnumPageType.url;
            _currentPageInfo.FileName = tagProperty.TagValue.Value.ToString();
            if (!string.IsNullOrEmpty(_currentPageInfo.FileName))
              _currentPageInfo.State = EnumPageInfoState.Unchanged;
            else
              _currentPageInfo.State = EnumPageInfoState.Empty;
          }
          else if (tagProperty.TagValue == null && tagProperty.DefaultValue != null)
          {
            tbValue.Text = tagProperty.DefaultValue.ToString();
            _currentPageInfo.PageType = EnumPageType.url;
            _currentPageInfo.FileName = tagProperty.DefaultValue.ToString();
            if (!string.IsNullOrEmpty(_currentPageInfo.FileName))
              _currentPageInfo.State = EnumPageInfoState.Unchanged;
            else
              _currentPageInfo.State = EnumPageInfoState.Empty;
          }
          else
          {
            tbValue.Text = string.Empty;
            _currentPageInfo.State = EnumPageInfoState.Empty;
          }
          // The buttons follow the page's state and type, and the link label shows the address
          // that will be saved. For a stored file page, that is the ViewTemplate link built from
          // its file name.
          updateButtons();
          string link = createResultingUrl(_currentPageInfo);
          lblLink.Text = link;

          int ai = getActionIndex(link);
          cbAction.SelectedIndex = ai;
          bool action_OK = ai == _standardActions.Length;
        }
        finally
        {
          unlockEvents();
        }
      }
    }
    #endregion

    #region ITagValueEditControlLangs Members
    public event EventHandler OnLanguageChanged;

    public int IDLanguage 
    {
      get { return _currentLanguage.IDLanguage; }
    }

    /// <summary>
    /// Without language values, the current page's flag is reported. With them, the property counts
    /// as default only when every language value is marked default.
    /// </summary>
    public bool IsDefault
    {
      get
      {
        if (_langValues == null || _langValues.Count == 0)
          return _currentPageInfo.IsDefault;
        else
        {
          for (int i = 0; i < _langValues.Count; i++)
          {
            if (!_langValues[i].IsDefault)
              return false;
          }
          return true;
        }
      }
    }

    /// <summary>
    /// Resets the value with events locked, then marks the current language's value as default and
    /// removes its URL reference. The rebuilt page info is flagged IsDefault and recorded, so
    /// Accept processes this language like any other selected page.
    /// </summary>
    public void SetDefault()
    {
      lockEvents();
      try
      {
        TagValue = tagProperty.DefaultValue;
      }
      finally
      {
        unlockEvents();
      }
      if (tagProperty.LangDependant)
      {
        Quaretix.InShop.LayoutModule.TagPropertyLangValue value = getLangValue(_currentLanguage);
        if (value != null)
        {
          value.Value = tagProperty.DefaultValue;
          value.IsDefault = true;
        }
      }
      _urlRef = getCurrentUrlReference();
      clearUrlReference();
      _currentPageInfo = getCurrentPageInfo();
      _currentPageInfo.IsDefault = true;
      setSelectedPage(_currentPageInfo);
    }
    #endregion

    /// <summary>
    /// Writes all pending page edits and then saves the tag groups. Each entry of _selectedPages
    /// goes to AcceptPage with its language key; if nothing was ever selected, the current page is
    /// accepted under the current language. The wait cursor is restored in the finally block even
    /// when saving throws.
    /// </summary>
    public void Accept()
    {
      Cursor csr = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        bool bTagGroupSend = false;
        if (_selectedPages.Count > 0)
        {
          foreach (string uniqueID in _selectedPages.Keys)
          {
            PageInfo pageInfo = _selectedPages[uniqueID];
            AcceptPage(pageInfo, uniqueID);
            bTagGroupSend = true;
          }
        }
        else
        {
          AcceptPage(_currentPageInfo, _currentLanguage.UniqueID);
          bTagGroupSend = true;
        }
        // Language dependence is decided by the current page's action. For a custom or empty
        // action, the working language values are copied into the property, and those still marked
        // default are removed for this profile.
        tagProperty.LangDependant = String.IsNullOrEmpty(_currentPageInfo.Action) || (_currentPageInfo.Action == "custom");
        if (tagProperty.LangDependant)
        {
          tagProperty.TagPropertyLangValues.UpdateBy(_langValues);
          foreach (Quaretix.InShop.LayoutModule.TagPropertyLangValue value in _langValues)
          {
            if (value.IsDefault)
            {
              tagProperty.TagPropertyLangValues.RemoveProfileAndLanguage(IDProfile, value.IDLanguage);
            }
          }
        }
        if (bTagGroupSend)
          tagProperty.Tag.TagGroups.MarkAsSend();
        tagProperty.Tag.TagGroups.Save();
      }
      finally
      {
        Cursor.Current = csr;
      }
    }

    /// <summary>
    /// Recursively deletes every recorded temp directory that still exists. The try block wraps the
    /// whole loop, so an IOException stops the cleanup at that directory and is swallowed.
    /// </summary>
    public void Closed()
    {
      if (_tempDirs != null)
      {
        try
        {
          foreach (string tempDir in _tempDirs)
          {
            if (System.IO.Directory.Exists(tempDir))
            {
              System.IO.Directory.Delete(tempDir, true);
            }
          }
        }
        catch (IOException)
        {
        }
      }
    }

    /// <summary>
    /// Switches the control to the newly selected language. It loads that language's stored files,
    /// then reuses the page already pending for it in _selectedPages, or builds one from the stored
    /// reference or value. The text box is updated with events locked, so the change is not taken
    /// as new user input, and OnLanguageChanged is raised last.
    /// </summary>
    void _langToolbar_OnLanguageChanged(object sender, EventArgs e)
    {
      _currentLanguage = _langToolbar.GetSelectedLanguage();
      if (_currentLanguage == null) _currentLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
      object value = _langValues.GetValue(IDProfile, _currentLanguage.IDLanguage, tagProperty.Type);
      _urlRef = getCurrentUrlReference();
      if (_urlRef != null)
      {
        PrepareSQLFiles(_urlRef, _currentLanguage);
      }
      if (_selectedPages.ContainsKey(_currentLanguage.UniqueID))
        _currentPageInfo = _selectedPages[_currentLanguage.UniqueID];
      else
        _currentPageInfo = getCurrentPageInfo();
      _editing = !string.IsNullOrEmpty(_currentPageInfo.FileName);
      lockEvents();
      try
      {
        tbValue.Text = _currentPageInfo.FileName;
      }
      finally
      {
        unlockEvents();
      }
      updateButtons();
      if (OnLanguageChanged != null) OnLanguageChanged(this, null);
    }

    #region Toolbar language events...
    /// <summary>
    /// Lets the user pick a language from the codebook. A language that is already present is
    /// simply selected. A new one gets an empty value for this profile, becomes current and starts
    /// with a blank page under the selected action.
    /// </summary>
    void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
    {
      List<BaseBusinessObject> selected = CodebookHelper.ShowCodebookForSelection(false,
        new LanguagesCodebook(),
        InstanceInfo.Infrastructure,
        InstanceInfo.Invoker
        );
      if (selected.Count == 0) return;

      Language lang = (Language)selected[0];
      if (_langToolbar.LanguageExists(lang.IDLanguage))
      {
        _langToolbar.SelectLanguage(lang.IDLanguage);
        _langToolbar_OnLanguageChanged(sender, e);
      }
      else
      {
        // The empty value is added before RefreshLanguages, so the toolbar lists the new language
        // and SelectLanguage can find it.
        _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, lang.IDLanguage, IDProfile, string.Empty, tagProperty.Type);
        _langToolbar.RefreshLanguages(_langValues);
        _langToolbar.SelectLanguage(lang.IDLanguage);
        _currentLanguage = _langToolbar.GetSelectedLanguage();
        _currentPageInfo = new PageInfo();
        _currentPageInfo.Action = getSelectedAction();
        lockEvents();
        try
        {
          tbValue.Text = string.Empty;
        }
        finally
        {
          unlockEvents();
        }
      }
      if (tbValue.CanFocus)
        tbValue.Focus();
    }

    /// <summary>
    /// After confirmation, removes the selected language's value for the active profile, selects
    /// the first remaining language if there is one, and runs the language-change handler to load
    /// it. Nothing happens when no language is selected (ID -1).
    /// </summary>
    void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
    {
      int idLang = _langToolbar.GetSelectedLanguageID();
      if (idLang == -1) return;

      Language lang = _langToolbar.GetSelectedLanguage();
      if (StandardHTMLDialog.Show(
        InstanceInfo.Infrastructure.LanguageManager.GetString(186),
        string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(188), lang.Name),
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Question,
        InstanceInfo.Infrastructure.LanguageManager) == DialogResult.Yes
        )
      {
        _langValues.RemoveValueForLanguage(idLang, InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
        _langToolbar.RefreshLanguages(_langValues);
        if (_langValues.Count > 0)
          _langToolbar.SelectLanguage(_langValues[0].IDLanguage);
        _langToolbar_OnLanguageChanged(sender, e);
      }
    }
    #endregion

    #region Control events...
    /// <summary>
    /// Classifies what the user typed and rebuilds the current page from it; this is skipped while
    /// events are locked. The last two lines run in every case, so the default flag is dropped and
    /// the clear button follows the text even after programmatic changes.
    /// </summary>
    private void tbValue_TextChanged(object sender, EventArgs e)
    {
      if (!eventsLocked())
      {
        string txt = tbValue.Text.Trim();
        bool bRefreshLink = false;
        // Empty text means no page: the URL reference is removed and an empty file page is
        // recorded.
        if (string.IsNullOrEmpty(txt))
        {
          clearUrlReference();
          setCurrentPage(string.Empty, null, null, null, EnumPageType.file, EnumPageInfoState.Empty);
          _currentPageInfo.Origin = EnumPageOrigin.Unknown;
          bRefreshLink = true;
          _editing = false;
        }
        else if (!string.IsNullOrEmpty(Path.GetDirectoryName(txt)) && System.IO.File.Exists(txt))
        {
          // Text with a directory part that names an existing file becomes a picked file, for
          // example C:\pages\about.html. Only the file name ends up in the link.
          setCurrentPage(txt, null, null, null, EnumPageType.file, EnumPageInfoState.Selected);
          _currentPageInfo.Origin = EnumPageOrigin.File;
          bRefreshLink = true;
        }
        else
        {
          Uri url;
          if ((isAbsUrl(txt)) || Uri.TryCreate(txt, UriKind.Absolute, out url) || (txt.Contains("shop.aspx")))
          {
            clearUrlReference();
            setCurrentPage(txt, null, null, null, EnumPageType.url, EnumPageInfoState.Selected);
            _currentPageInfo.Origin = EnumPageOrigin.Web;
            bRefreshLink = true;
          }
          else if (_currentPageInfo != null &&
            _currentPageInfo.Action == "custom" &&
            (
              _currentPageInfo.Origin == EnumPageOrigin.Editor 
              || _currentPageInfo.Origin == EnumPageOrigin.Unknown 
              || _currentPageInfo.Origin == EnumPageOrigin.DB
            ) &&
            Path.GetFileName(txt) == txt &&
            (!string.IsNullOrEmpty(_currentPageInfo.FileName) &&
            _currentPageInfo.State != EnumPageInfoState.Empty
            ))
          {
            // A bare name typed over a named custom page that came from the editor, the database
            // or an unknown origin counts as a rename. The page data is kept and only FileName
            // changes; Unchanged or Selected becomes Renamed. Example: renaming a stored
            // about.html to info.html keeps its source and files.
            _currentPageInfo.FileName = txt;
            if (_currentPageInfo.State == EnumPageInfoState.Unchanged || _currentPageInfo.State == EnumPageInfoState.Selected)
              _currentPageInfo.State = EnumPageInfoState.Renamed;
            bRefreshLink = true;
          }
          else
          {
            // Any other text, such as a bare name when there is no named page, is treated as a
            // link.
            clearUrlReference();
            setCurrentPage(txt, null, null, null, EnumPageType.url, EnumPageInfoState.Selected);
            _currentPageInfo.Origin = EnumPageOrigin.Web;
            _currentPageInfo.State = EnumPageInfoState.Selected;
            bRefreshLink = true;
          }
        }
        // For a language-dependent property, the new link and the current URL reference are stored
        // for the current language, and that language value stops being default.
        if (bRefreshLink)
        {
          string sLink = createResultingUrl(_currentPageInfo);
          if (tagProperty.LangDependant)
          {
            _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, _currentLanguage.IDLanguage, IDProfile, sLink, tagProperty.Type);
            _langValues.SetTagPropertyLangValueUrlRef(_currentLanguage.IDLanguage, IDProfile, _urlRef);
            Quaretix.InShop.LayoutModule.TagPropertyLangValue tpv = getLangValue(_currentLanguage);
            if (tpv != null) tpv.IsDefault = false;
          }
          lblLink.Text = sLink;
        }
      }
      _currentPageInfo.IsDefault = false;
      btnClearPage.Visible = !string.IsNullOrEmpty(tbValue.Text);
    }

    /// <summary>
    /// Trimming changes Text when there were surrounding spaces, which fires tbValue_TextChanged
    /// again.
    /// </summary>
    private void tbValue_Leave(object sender, EventArgs e)
    {
      tbValue.Text = tbValue.Text.Trim();
    }

    /// <summary>
    /// Picks a page through the URL reference dialog. A reference is created first when the
    /// language has none, so the chosen page has a place to be stored on Accept. A local pick
    /// becomes a file page whose Dir is the file's folder and whose text box shows only the file
    /// name. A remote pick becomes a link page and keeps any icon file the dialog returned.
    /// </summary>
    private void btnOpenDlg_Click(object sender, EventArgs e)
    {
      UrlReferenceSelect dlgSel = new UrlReferenceSelect();
      dlgSel.Infrastructure = InstanceInfo.Infrastructure;
      dlgSel.UpdateGui();
      if (dlgSel.ShowDialog(this) == DialogResult.OK)
      {
        _urlRef = getCurrentUrlReference();
        if (_urlRef == null)
        {
          _urlRef = createNewUrlReference();
        }
        string text = dlgSel.Url;
        if (dlgSel.IsLocal)
        {
          string fileName = Path.GetFileName(dlgSel.Url);
          string dir = Path.GetDirectoryName(dlgSel.Url);
          text = fileName;
          setCurrentPage(dlgSel.Url, dir, null, null, EnumPageType.file, EnumPageInfoState.Selected);
          _currentPageInfo.Origin = EnumPageOrigin.File;
        }
        else
        {
          setCurrentPage(dlgSel.Url, null, null, null, EnumPageType.url, EnumPageInfoState.Selected);
          _currentPageInfo.Origin = EnumPageOrigin.Web;
          if (dlgSel.IconFile != string.Empty)
          {
            _currentPageInfo.IconFile = dlgSel.IconFile;
          }
          text = dlgSel.Url;
        }
        string link = createResultingUrl(_currentPageInfo);
        if (_currentPageInfo.LangDependant)
        {
          _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, _currentLanguage.IDLanguage, IDProfile, link, tagProperty.Type);
          _langValues.SetTagPropertyLangValueUrlRef(_currentLanguage.IDLanguage, IDProfile, _urlRef);
        }
        // Set with events locked; otherwise tbValue_TextChanged would see the bare file name and
        // reclassify the page as a link or a rename.
        lockEvents();
        try
        {
          tbValue.Text = text;
          lblLink.Text = link;
        }
        finally
        {
          unlockEvents();
        }
      }
    }

    /// <summary>
    /// Opens the WYSIWYG editor on the current page, or blank for a new one. For an existing page
    /// it gathers the HTML source and a folder holding its images so the editor can show them, then
    /// hands over only the body. form_FormClosed handles the result.
    /// </summary>
    private void btnCreate_Click(object sender, EventArgs e)
    {
      WYSIWYGEditorForm form = new WYSIWYGEditorForm(InstanceInfo.Infrastructure.LanguageManager, InstanceInfo.Infrastructure.FormPlacementManager);
      form.Editor.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(InstanceInfo.Infrastructure.WarehouseIndex);
      // By operator precedence this is _editing || (State is neither Unchanged nor Empty).
      // Example: a page loaded from the database while editing counts as existing, while a fresh
      // empty page without a reference opens a blank editor.
      bool bExisting = ((_editing) || ((_currentPageInfo.State != EnumPageInfoState.Unchanged)) && ((_currentPageInfo.State != EnumPageInfoState.Empty)));

      form.InsertImageEnabled = true;
      // A reference is ensured up front, so form_FormClosed can store the language's link with a
      // reference attached.
      _urlRef = getCurrentUrlReference();
      if (_urlRef == null)
      {
        _urlRef = createNewUrlReference();
      }

      if (bExisting)
      {
        string htmlSource = string.Empty;

        if (_tempDirs == null) _tempDirs = new List<string>();

        // A stored, untouched page: its resource files are exported from the SQL file system into
        // a fresh per-language temp directory, and its source is read from the database. Missing
        // files or missing page data only show a warning.
        if (_currentPageInfo.State == EnumPageInfoState.Unchanged)
        {
          //Extracting from DB - CurrentLanguage
          string tempDir = getTempDir();
          _currentTempDir = tempDir;
          if (Directory.Exists(tempDir))
            Directory.Delete(tempDir, true);
          _tempDirs.Add(tempDir);

          List<string> missingFiles;
          form.Editor.LocalImages = prepareLocalImages(_urlRef, tempDir, out missingFiles);
          if (missingFiles != null && missingFiles.Count > 0)
            showWarning(missingFiles);

          _currentPageInfo.FilesExported = true;

          try
          {
            htmlSource = getHtmlSourceFromSQLFile(_urlRef, _currentLanguage);
          }
          catch (EFileDataMissing ex)
          {
            showWarning(ex);
          }
        }
        else if (_currentPageInfo.State != EnumPageInfoState.Empty)
        {
          // A page already changed in this session reuses its temp directory. A page picked from
          // disk without one uses the file's own folder, with all relative images allowed.
          // Anything else gets a new temp directory.
          _currentTempDir = _currentPageInfo.TempDir;
          if (_currentPageInfo.Origin == EnumPageOrigin.File && string.IsNullOrEmpty(_currentTempDir))
          {
            _currentTempDir = _currentPageInfo.Dir;
            form.Editor.AllowAllRelativeImages = true;
          }
          if (string.IsNullOrEmpty(_currentTempDir))
          {
            _currentTempDir = getTempDir();
            _tempDirs.Add(_currentTempDir);
          }
          htmlSource = _currentPageInfo.HtmlSource;
          // Only an edited page passes its file list as local images; that list skips the first
          // entry, which is the page itself.
          if (_currentPageInfo.State == EnumPageInfoState.Edited)
          {
            form.Editor.LocalImages = getLocalImagesList(_currentPageInfo);
          }

          // A picked file whose source is not yet in memory is read from disk. On an IO error,
          // getHtmlSource shows a warning and returns an empty string.
          if (string.IsNullOrEmpty(htmlSource))
          {
            if ((_currentPageInfo.PageType == EnumPageType.file) && (!string.IsNullOrEmpty(_currentPageInfo.FileName)))
              htmlSource = getHtmlSource(_currentPageInfo.FileName);
          }
        }
        // Properties are read before trimming because trimShopHead removes the shop:Head block
        // that holds the title and meta tags. They are read only while still null, so properties
        // already edited are not overwritten.
        if (_currentPageInfo.Properties == null)
          _currentPageInfo.Properties = readPageProperties(htmlSource);
        string trimmed = trimShopHead(htmlSource);
        _currentPageInfo.HtmlSource = trimmed;
        form.XhtmlBodyCode = trimmed;
        form.Editor.LocalImagesRoot = _currentTempDir;
      }
      else
      {
      }
      // The handler is attached before the modal ShowDialog, so the result is processed as the
      // dialog closes.
      form.FormClosed += new FormClosedEventHandler(form_FormClosed);
      form.ShowDialog();
    }

    /// <summary>
    /// Stores the editor's result as an Edited file page. A page without a file name first asks for
    /// the name and head properties, with the title prefilled from the first h1–h3 heading;
    /// cancelling there discards the edit. A named page keeps its earlier properties when it has
    /// any, otherwise those read from the editor text, with the proposed title refreshed.
    /// </summary>
    void form_FormClosed(object sender, FormClosedEventArgs e)
    {
      WYSIWYGEditorForm form = sender as WYSIWYGEditorForm;
      if (form.DialogResult == DialogResult.OK)
      {
        string fileName = string.Empty;
        if (_currentPageInfo != null)
          fileName = _currentPageInfo.FileName;

        // The properties collected before editing. The text read back from the editor is used here
        // mainly for its proposed title.
        PageProperties externalProps = _currentPageInfo.Properties;
        string txt = form.Editor.XhtmlBodyCode;
        PageProperties props = readPageProperties(txt);
        string proposedTitle = props.ProposedTitle;
        if (string.IsNullOrEmpty(fileName))
        {
          string queryFilename = getText("QueryFileName");
          string titleQueryFilename = getText("QueryFileName");
          string queryCaption = getText("InsertFileName");
          WWWPagePropertiesForm queryPageProps = new WWWPagePropertiesForm();
          queryPageProps.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
          queryPageProps.FileName = _currentPageInfo.FileName;

          props = new PageProperties();
          if (externalProps != null)
            props.Assign(externalProps);
          props.Title = proposedTitle;
          queryPageProps.PageProperties = props;
          DialogResult res = queryPageProps.ShowDialog();
          if (res != DialogResult.OK) return;

          props = new PageProperties();
          props.Assign(queryPageProps.PageProperties);
          fileName = queryPageProps.FileName;
        }
        else
        {
          fileName = _currentPageInfo.FileName;
          if (externalProps != null)
            props = externalProps;
          props.ProposedTitle = proposedTitle;
        }

        string fileDir = Path.GetDirectoryName(fileName);

        // Computed before setCurrentPage, which replaces _currentPageInfo with a fresh object and
        // so loses the old state and origin.
        bool bOrigin2Editor = true;
        if (_currentPageInfo != null)
          bOrigin2Editor = (_currentPageInfo.State == EnumPageInfoState.Empty) ||
                           (_currentPageInfo.Origin == EnumPageOrigin.Unknown);

        // The editor body becomes the page source. TempDir ties the page to the folder its images
        // were exported to, and ParseHTMLAndSaveToSQL uses that folder as the root when the page
        // is accepted.
        setCurrentPage(fileName, fileDir, txt, props, EnumPageType.file, EnumPageInfoState.Edited);
        _currentPageInfo.TempDir = _currentTempDir;
        _currentPageInfo.FilesExported = true;
        if (bOrigin2Editor)
          _currentPageInfo.Origin = EnumPageOrigin.Editor; 
        string link = createResultingUrl(_currentPageInfo);

        if (_currentPageInfo.LangDependant)
        {
          _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, _currentLanguage.IDLanguage, IDProfile, link, tagProperty.Type);
          _langValues.SetTagPropertyLangValueUrlRef(_currentLanguage.IDLanguage, IDProfile, _urlRef);
        }
        lblLink.Text = link;
        // Events are locked so tbValue_TextChanged does not reclassify the new name in the text
        // box.
        lockEvents();
        try
        {
          tbValue.Text = fileName;
        }
        finally
        {
          unlockEvents();
        }
      }
    }

    /// <summary>
    /// Opens the head properties dialog, reading properties lazily. A page picked from disk has its
    /// source loaded first; then the properties are parsed and only afterwards is the shop:Head
    /// block trimmed off, for the same reason as in btnCreate_Click.
    /// </summary>
    private void btnProps_Click(object sender, EventArgs e)
    {
      if (_currentPageInfo.Properties == null)
      {
        if (string.IsNullOrEmpty(_currentPageInfo.HtmlSource) && (_currentPageInfo.PageType == EnumPageType.file) && (!string.IsNullOrEmpty(_currentPageInfo.FileName))
          && (_currentPageInfo.Origin == EnumPageOrigin.File))
          _currentPageInfo.HtmlSource = getHtmlSource(_currentPageInfo.FileName);
        if (_currentPageInfo.HtmlSource != null)
        {
          _currentPageInfo.Properties = readPageProperties(_currentPageInfo.HtmlSource);
          _currentPageInfo.HtmlSource = trimShopHead(_currentPageInfo.HtmlSource);
        }
      }
      setSelectedPage(_currentPageInfo);
      editPageProperties(_currentPageInfo);
    }

    /// <summary>
    /// Clears the value through TagValue, which resets the page, removes its reference and selects
    /// the custom action.
    /// </summary>
    private void btnClearPage_Click(object sender, EventArgs e)
    {
      TagValue = string.Empty;
    }
    #endregion

    /// <summary>
    /// Standard link values, in the same order as the first six combo items. getActionIndex
    /// compares lower-cased links against them, which is why they are written in lower case.
    /// </summary>
    static string[] _standardActions = { "scripts/shop.aspx?action=showquickorder",
                                           "scripts/shop.aspx?action=viewtemplate&amp;path=contact",
                                           "scripts/shop.aspx?action=viewtemplate&amp;path=tradeterms",
                                           "scripts/shop.aspx?action=viewtemplate&amp;path=guaranty",
                                           "scripts/shop.aspx?action=viewtemplate&amp;path=manual",
                                           "scripts/shop.aspx?action=viewtemplate&amp;path=privacypolicy"
                                                  };
    #region Actions..

    /// <summary>
    /// Displays each combo item as the localized text under the key "ActionName.&lt;item&gt;".
    /// </summary>
    private void cbAction_Format(object sender, ListControlConvertEventArgs e)
    {
      string prop = e.Value as string;
      string act = getText("ActionName." + prop);
      e.Value = act;
    }

    /// <summary>
    /// Switches between standard actions and a custom page. The panels and toolbar always follow
    /// the selection. When events are not locked, a standard action replaces the value with its
    /// shop.aspx link, and switching to custom from another action clears the value before
    /// reloading the language's stored page.
    /// </summary>
    private void cbAction_SelectedIndexChanged(object sender, EventArgs e)
    {
      hideWarning();
      string act = cbAction.SelectedItem as string;
      string oldAct = string.Empty;
      if (_currentPageInfo != null)
        oldAct = _currentPageInfo.Action;
      bool custom = (act == "custom");
      pnlCustom.Visible = custom;
      pnlViewTemplate.Visible = !custom;

      if (!eventsLocked())
      {
        if (act != "custom")
        {
          _urlRef = null;
          _currentPageInfo = new PageInfo();
          // Example: selecting contact assigns
          // "scripts/shop.aspx?action=ViewTemplate&amp;Path=contact", which getActionIndex maps
          // back to the same item.
          TagValue = createResultingUrl(act);
        }
        else
        {
          if (act != oldAct)
            TagValue = string.Empty;
          _urlRef = getCurrentUrlReference();
          _currentPageInfo = getCurrentPageInfo();
        }
      }

      // Set after the branch because both branches replace _currentPageInfo.
      _currentPageInfo.Action = act;

      _langToolbar.Visible = custom;
      if (custom)
        prepareLanguages();
    }

    /// <summary>
    /// Opens the text group of the selected standard action in the layout texts module through the
    /// inter-module invoker. Custom has no group, so nothing opens.
    /// </summary>
    private void btnSetupTexts_Click(object sender, EventArgs e)
    {
      string action = cbAction.SelectedItem as string;
      string group = getActionTextGroup(action);
      
      if (!String.IsNullOrEmpty(group))
        InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("LayoutModuleConfigTexts", "EditGroup", new object[] { group });
    }
    #endregion

    /// <summary>
    /// Returns the array index of a standard action link, or the array length for empty or unknown
    /// values; that length is the index of the custom combo item.
    /// </summary>
    private int getActionIndex(string url)
    {
      if (string.IsNullOrEmpty(url))
        return _standardActions.Length;
      // Links built by createResultingUrl use "ViewTemplate&amp;Path=". They still match here
      // because the URL is lower-cased before the lookup.
      int idx = Array.IndexOf(_standardActions, url.ToLower());
      if (idx == -1)
        idx = _standardActions.Length;
      return idx;
    }

    private void hideWarning()
    {
      lblWarning.Visible = false;
      pbWarning.Visible = false;
    }
    /// <summary>
    /// A missing-data exception puts its file name into the localized message. Any other exception,
    /// or an empty localized text, falls back to the generic load error.
    /// </summary>
    private void showWarning(Exception ex)
    {
      string txt = string.Empty;
      if (ex is EFileDataMissing)
      {
        txt = string.Format(getText("errFileDataMissing"), (ex as EFileDataMissing).FileName);
      }
      if (string.IsNullOrEmpty(txt))
        txt = getText("errLoadingHtmlSource");
      lblWarning.Text = txt;
      lblWarning.Visible = true;
      pbWarning.Visible = true;
    }
    /// <summary>
    /// Lists the missing resource files separated by commas, for example "a.css, logo.png".
    /// </summary>
    private void showWarning(List<string> missingFiles)
    {
      string txt = string.Empty;
      txt = string.Format(getText("errLinkedFilesDataMissing"), string.Join(", ", missingFiles.ToArray()));
      lblWarning.Text = txt;
      lblWarning.Visible = true;
      pbWarning.Visible = true;
    }

    /// <summary>
    /// For an Empty page, create offers a new page, properties are disabled and the clear button is
    /// hidden. Otherwise, properties work only for file pages, the create button edits file pages
    /// and is disabled for links, and the language toolbar is shown only for custom or empty
    /// actions.
    /// </summary>
    private void updateButtons()
    {
      EnumPageType pt = _currentPageInfo.PageType;
      EnumPageInfoState st = _currentPageInfo.State;
      if (st == EnumPageInfoState.Empty)
      {
        btnCreate.Enabled = true;
        mkToolTip1.SetToolTip(btnCreate, getText("btnCreate.New"));
        btnCreate.Image = Properties.Resources.page_new;
        btnProps.Image = Properties.Resources.btnProperties_gray;
        btnProps.Enabled = false;
        btnClearPage.Visible = false;
      }
      else
      {
        btnClearPage.Visible = true;
        btnProps.Enabled = _currentPageInfo.PageType != EnumPageType.url;
        btnProps.Image = Properties.Resources.btnProperties;
        if (pt == EnumPageType.file)
        {
          btnCreate.Enabled = true;
          mkToolTip1.SetToolTip(btnCreate, getText("btnCreate.Edit"));
          btnCreate.Image = Properties.Resources.page_edit;
        }
        else
        {
          {
            mkToolTip1.SetToolTip(btnCreate, getText("btnCreate.New"));
            btnCreate.Image = Properties.Resources.page_new;
            btnCreate.Enabled = false;
          }
        }
        _langToolbar.Visible = string.IsNullOrEmpty(_currentPageInfo.Action) || (_currentPageInfo.Action == "custom");
      }
    }

    /// <summary>
    /// Looks up a localized string for this control; without a language manager the key itself is
    /// returned.
    /// </summary>
    private string getText(string key)
    {
      if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
      {
        string res = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
        return res;
      }
      return key;
    }

    /// <summary>
    /// Edits head properties and the file name in the dialog and writes the result into
    /// pageInfo.Properties, which must already exist. The state becomes HeadEdited unless the body
    /// was already edited, so AcceptPage rewrites the page. A changed name updates the text box
    /// (with events locked), the link and the current language's value.
    /// </summary>
    private void editPageProperties(PageInfo pageInfo)
    {
      WWWPagePropertiesForm frm = new WWWPagePropertiesForm();
      frm.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
      frm.PageProperties = pageInfo.Properties;
      frm.FileName = pageInfo.FileName;
      if (frm.ShowDialog() == DialogResult.OK)
      {
        pageInfo.Properties.Assign(frm.PageProperties);
        bool bFilenameChanged = false;
        if (pageInfo.FileName != frm.FileName)
        {
          pageInfo.FileName = frm.FileName;
          bFilenameChanged = true;
        }
        if (!(pageInfo.State == EnumPageInfoState.Edited))
          pageInfo.State = EnumPageInfoState.HeadEdited;
        if (bFilenameChanged)
        {
          lockEvents();
          try
          {
            tbValue.Text = pageInfo.FileName;
            string link = createResultingUrl(pageInfo);
            lblLink.Text = link;
            if (tagProperty.LangDependant)
              _langValues.SetTagPropertyLangValue(tagProperty.IDTagProperties, _currentLanguage.IDLanguage, IDProfile, link, tagProperty.Type);
          }
          finally
          {
            unlockEvents();
          }
        }
      }
    }

    private string getUrlRefGuid()
    {
      return getUrlRefGuid(_currentLanguage);
    }

    /// <summary>
    /// Returns the URL reference GUID stored in the language value for the given language, or an
    /// empty string when there is no such value or languages are not prepared.
    /// </summary>
    private string getUrlRefGuid(Language language)
    {
      if (_langValues != null)
      {
        for (int i = 0; i < _langValues.Count; i++)
        {
          if (_langValues[i].IDLanguage == language.IDLanguage)
            return _langValues[i].UrlRef;
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Removes the reference from its owning collection, so it is not saved with the tag groups,
    /// and then forgets it.
    /// </summary>
    private void clearUrlReference()
    {
      if (_urlRef != null && _urlRef.ParentCollection != null)
        _urlRef.ParentCollection.Remove(_urlRef);
      _urlRef = null;
    }

    private string getSelectedAction()
    {
      return cbAction.SelectedItem as string;
    }

    /// <summary>
    /// Per-property, per-language folder under the designer temp path: Temp\&lt;property
    /// name&gt;\&lt;language UniqueID&gt;. The exporting callers delete it first, so each export
    /// starts empty.
    /// </summary>
    private string getTempDir()
    {
      return Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, tagProperty.Name, _currentLanguage.UniqueID);
    }

    private object createResultingUrl(string action)
    {
      string res = "scripts/shop.aspx?action=";
      if (action.ToLower() == "showquickorder")
        return res + action;
      else
      {
        // The parameters are written with "&amp;" as in the markup. Only showquickorder takes no
        // path.
        return res + "ViewTemplate&amp;Path=" + action;
      }
    }

    private string createResultingUrl(PageInfo pageInfo)
    {
      // An empty page yields an empty link, which the TagValue setter treats as a reset.
      if (pageInfo.State == EnumPageInfoState.Empty)
        return string.Empty;
      string fileName = Path.GetFileName(pageInfo.FileName);
      // A file page links through the shop's ViewTemplate action by bare file name. For example,
      // "C:\x\page.html" becomes "scripts/shop.aspx?action=ViewTemplate&amp;path=page.html". A URL
      // page is returned as it is.
      if (pageInfo.PageType == EnumPageType.url)
        return pageInfo.FileName;
      else
        return "scripts/shop.aspx?action=ViewTemplate&amp;path=" + fileName;
    }

    /// <summary>
    /// Maps a standard action to the identifier of its text group for btnSetupTexts_Click. Custom
    /// and unknown actions map to an empty string.
    /// </summary>
    private string getActionTextGroup(string action)
    {
      switch (action.ToLower())
      {
        case "showquickorder": return "0BF57EBF-556B-4ACB-BA01-F37CD2FAD887";
        case "contact": return "CONTACTPAGE";
        case "tradeterms": return "6969809C-916F-43E9-9D07-81707A5CF058";
        case "guaranty": return "8225E716-5F95-4EFE-94C9-61A74392000D";
        case "manual": return "2C977952-1A5B-4A22-A65C-94A2E36A62DE";
        case "privacypolicy": return "PRIVACYPOLICYPAGE";
        default: return string.Empty;
      }
    }

    /// <summary>
    /// Adds a new reference to the tag groups' object, typed as a stored file page and marked
    /// language-independent. AcceptPage switches the type to RefTypeUri for link pages.
    /// </summary>
    private URLReference createNewUrlReference()
    {
      URLReference newUrlRef = tagProperty.Tag.TagGroups.ISObject.AddNewOtherUrlReference();
      newUrlRef.ReferenceType = RefTypeHttpUnicode;
      newUrlRef.LangInDependent = true;
      return newUrlRef;
    }

    /// <summary>
    /// Runs only while no language values are loaded, so repeated calls keep the working copy and
    /// the user's pending changes. EnsureDefaultLanguage, and EnsureLanguage when the active
    /// language is not the default, run on the property before it is cloned. Edits stay in the
    /// clone until Accept.
    /// </summary>
    private void prepareLanguages()
    {
      
      if (this._langValues == null || _langValues.Count == 0)
      {
        tagProperty.EnsureDefaultLanguage();
        if(InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage != InstanceInfo.Infrastructure.BusinessCore.GetDefaultLanguageID())
        {
          tagProperty.EnsureLanguage(InstanceInfo.Infrastructure.ActiveLanguage);
        }
        _langValues = tagProperty.TagPropertyLangValues.Clone();
        _langToolbar.RefreshLanguages(_langValues);

        // Keeps the current language selected in the toolbar. When none is set yet, it takes the
        // toolbar's selection, or the active language if the toolbar has none.
        if (_currentLanguage != null)
          _langToolbar.SelectLanguage(_currentLanguage.IDLanguage);
        else
        {
          if (_langToolbar.SelectedLanguage != null)
            _currentLanguage = _langToolbar.SelectedLanguage;
          else _currentLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
        }
      }
    }

    /// <summary>
    /// Finds the current language's value and resolves its stored GUID among the tag groups'
    /// references. Returns null when languages are not prepared, the value is missing or it has no
    /// GUID. _currentLanguage must be set.
    /// </summary>
    private URLReference getCurrentUrlReference()
    {
      Quaretix.InShop.LayoutModule.TagPropertyLangValue value = null;
      if (_langValues != null)
      {
        for (int i = 0; i < _langValues.Count; i++)
        {
          if (_langValues[i].IDLanguage == _currentLanguage.IDLanguage)
          {
            value = _langValues[i];
            break;
          }
        }
      }
      if (value != null && !string.IsNullOrEmpty(value.UrlRef))
      {
        string ggg = value.UrlRef;
        return tagProperty.Tag.TagGroups.OtherUrlReferences.FindByGuid(ggg);
      }
      return null;
    }

    /// <summary>
    /// Linear search by language ID; returns null when the language has no value. _langValues must
    /// be loaded.
    /// </summary>
    private Quaretix.InShop.LayoutModule.TagPropertyLangValue getLangValue(Language lang)
    {
      Quaretix.InShop.LayoutModule.TagPropertyLangValue result = null;
      for (int i = 0; i < _langValues.Count; i++)
      {
        if (_langValues[i].IDLanguage == lang.IDLanguage)
        {
          result = _langValues[i];
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Resolves the given language's reference by the GUID in its language value. AcceptPage uses
    /// it for languages other than the current one.
    /// </summary>
    private URLReference getUrlReference(Language language)
    {
      string uid = getUrlRefGuid(language);
      return tagProperty.Tag.TagGroups.OtherUrlReferences.FindByGuid(uid);
    }

    /// <summary>
    /// Builds a page for the current language from stored data, and as a side effect sets _urlRef
    /// to that language's reference. With a reference, the page source comes from the loaded SQL
    /// files, so PrepareSQLFiles must have run for this language; Properties stay null to be parsed
    /// later.
    /// </summary>
    private PageInfo getCurrentPageInfo()
    {
      PageInfo pageInfo = new PageInfo();

      _urlRef = getCurrentUrlReference();
      if (_urlRef != null)
      {
        string txtSrc = string.Empty;

        try
        {
          txtSrc = getHtmlSourceFromSQLFile(_urlRef, _currentLanguage);
        }
        catch (EFileDataMissing ex)
        {
          txtSrc = string.Empty;
          showWarning(ex);
        }

        pageInfo.HtmlSource = txtSrc;
        pageInfo.Origin = EnumPageOrigin.DB;
        pageInfo.Properties = null;
        pageInfo.FileName = _urlRef.URLAddress;
        pageInfo.OrigFileName = pageInfo.FileName;
        pageInfo.FileList = _urlRef.FileList;
        // A reference typed RefTypeHttpUnicode is a stored page; any other type is a link.
        if (_urlRef.ReferenceType == RefTypeHttpUnicode)
          pageInfo.PageType = EnumPageType.file;
        else
          pageInfo.PageType = EnumPageType.url;
        pageInfo.State = EnumPageInfoState.Unchanged;
        pageInfo.Action = "custom";
        
      }
      else
      {
        // Without a reference the page is a link whose address is the language value, or the
        // property's tag value when the language has none. Without a language value, State stays
        // at its Empty default; with one it becomes Unchanged, unless the address is empty.
        pageInfo.PageType = EnumPageType.url;
        pageInfo.Origin = EnumPageOrigin.Unknown;
        Quaretix.InShop.LayoutModule.TagPropertyLangValue val = null;
        if (_langValues != null)
        {

          val = getLangValue(_currentLanguage);
          if (val != null)
          {
            pageInfo.State = EnumPageInfoState.Unchanged;
          }
        }
        if(val!= null)
          pageInfo.FileName = val.strValue;
        else if(tagProperty.TagValue != null)
          pageInfo.FileName = tagProperty.TagValue.strValue;
        else pageInfo.FileName = string.Empty;

        if (string.IsNullOrEmpty(pageInfo.FileName))          
          pageInfo.State = EnumPageInfoState.Empty;
      }
      return pageInfo;
    }

    /// <summary>
    /// Returns the first entry of the semicolon-separated file list, which ParseHTMLAndSaveToSQL
    /// writes as the page file. Example: "page.html;style.css;logo.png" gives page.html.
    /// </summary>
    private string getPageFileName(URLReference reference)
    {
      if ((reference != null) && (!string.IsNullOrEmpty(reference.FileList)))
      {
        string[] files = reference.FileList.Split(new Char[] { ';' });
        if (files.Length > 0)
          return files[0];
      }
      return string.Empty;
    }

    /// <summary>
    /// Saves one language's page; lang is a Language.UniqueID key from _selectedPages. That
    /// language's stored files are loaded into fs (or fs is cleared when there is no reference)
    /// before DoDeletePageInSQL calls fs.DeleteFiles. Empty pages with a reference lose their files
    /// and reference, Unchanged pages write nothing, and every other state rewrites the files and
    /// the reference.
    /// </summary>
    private void AcceptPage(PageInfo pageInfo, string lang)
    {
      Language language = InstanceInfo.Infrastructure.BusinessCore.GetLanguageByExtID(lang);
      _urlRef = getUrlReference(language);

      if (_urlRef != null)
        PrepareSQLFiles(_urlRef, language);
      else fs.Clear();

      if ((pageInfo.State == EnumPageInfoState.Empty) || ((pageInfo.State == EnumPageInfoState.Unchanged)))
      {
        if (_urlRef != null)
        {
          if (pageInfo.State == EnumPageInfoState.Empty)
          {
            DoDeletePageInSQL(_urlRef, language);
            fs.ApplyChanges();
            tagProperty.Tag.TagGroups.OtherUrlReferences.Remove(_urlRef);
          }
        }
      }
      else
      {
        // Before the stored files are deleted, a page whose resources exist only in the database
        // is exported to a fresh temp directory, so parsing can read them back from there. A
        // HeadEdited page whose file still exists on disk is parsed from its own folder instead
        // and is not exported.
        if (!pageInfo.FilesExported)
        {
          bool bExportFiles = (pageInfo.State == EnumPageInfoState.HeadEdited) || (pageInfo.State == EnumPageInfoState.Edited)
            || (pageInfo.State == EnumPageInfoState.Renamed);
          string dir = Path.GetDirectoryName(pageInfo.FileName);
          if ((pageInfo.State == EnumPageInfoState.HeadEdited))
          {
            if ((!string.IsNullOrEmpty(dir)) && System.IO.File.Exists(pageInfo.FileName))
            {
              bExportFiles = false;
            }
          }
          if (bExportFiles && (_urlRef != null))
          {
            string tempDir = getTempDir();
            _currentTempDir = tempDir;
            if (Directory.Exists(tempDir))
              Directory.Delete(tempDir, true);

            if (_tempDirs == null) _tempDirs = new List<string>();
            _tempDirs.Add(tempDir);
            pageInfo.TempDir = tempDir;
            List<string> missingFiles;
            prepareLocalImages(_urlRef, tempDir, out missingFiles);
            if (missingFiles != null && missingFiles.Count > 0)
              showWarning(missingFiles);
            pageInfo.FilesExported = true;
          }
        }
        // The old files are deleted before new ones are written. A missing reference is then
        // created and linked to the language value, so the new files have an owner.
        DoDeletePageInSQL(_urlRef, language);
        if ((_urlRef == null) && (pageInfo.State != EnumPageInfoState.Empty))
        {
          _urlRef = createNewUrlReference();
          if (_langValues != null)
            _langValues.SetTagPropertyLangValueUrlRef(language.IDLanguage, IDProfile, _urlRef);
        }
        if (pageInfo.PageType == EnumPageType.file)
        {
          _urlRef.ReferenceType = RefTypeHttpUnicode;
          // A freshly picked file is loaded from disk and parsed. Edited, head-edited or renamed
          // pages are parsed from the source held in memory, and nothing is written when that
          // source is empty.
          if (pageInfo.State == EnumPageInfoState.Selected)
          {
            LoadAndParsePageAndSaveToSQL(_urlRef, pageInfo, language);
          }
          else if ((pageInfo.State == EnumPageInfoState.Edited) || (pageInfo.State == EnumPageInfoState.HeadEdited)
            || (pageInfo.State == EnumPageInfoState.Renamed))
          {
            if (!string.IsNullOrEmpty(pageInfo.HtmlSource))
              ParseHTMLAndSaveToSQL(_urlRef, pageInfo.FileName, pageInfo.TempDir, pageInfo.HtmlSource, language, pageInfo.Properties);
          }
        }
        else if (pageInfo.PageType == EnumPageType.url)
        {
          // A link page has no page files; the reference holds the address, with ".url" as the
          // text ID.
          _urlRef.ReferenceType = RefTypeUri;
          _urlRef.ISObject.TextID = ".url";
          _urlRef.URLAddress = pageInfo.FileName;
        }
        fs.ApplyChanges();
      }
    }


    /// <summary>
    /// Stores an icon file at the icon level of the SQL file system, keyed by the hash of the
    /// reference GUID. It then records the file name and the new file's ID on the reference and
    /// applies the change at once.
    /// </summary>
    private void createIconSQLFile(string iconFile)
    {
      SQLFile file = fs.CreateFile(SQLLevels.URLReferenceIcon, _urlRef.Guid.GetHashCodeInvariant(), _urlRef.IDISobject, ISObjectTypeUrl);
      file.AssignDataFromFile(iconFile);
      file.OriginalPath = iconFile;
      file.OriginalFileName = Path.GetFileNameWithoutExtension(iconFile);
      file.OriginalExtension = Path.GetExtension(iconFile);
      file.ImageType = ImageTypeRasterIcon;
      _urlRef.Icon = Path.GetFileName(iconFile);
      _urlRef.IconGuid = file.ID.ToString();
      fs.ApplyChanges();
    }

    /// <summary>
    /// Rewrites a page for storage. UrlReferenceControl.DoParsePage fills sb with the page markup
    /// and elementInfoList with the stylesheets, scripts and images it found. Local resources are
    /// copied into SQL files under the reference, the head is rebuilt as a shop:Head block, and the
    /// page file and the semicolon file list are written to the reference.
    /// </summary>
    private void ParseHTMLAndSaveToSQL(URLReference rf, string filename, string rootDirectory, string htmlSource, Language language, PageProperties externalProperties)
    {
      Encoding srcEncoding = UrlReferenceControl.CheckHTMLSourceCharset(htmlSource, Encoding.UTF8);
      HTMLParser parser = new HTMLParser(htmlSource, srcEncoding);
      parser.Filename = filename;
      parser.bKeepRawHTML = true;
      parser.SetChunkHashMode(false);
      // Relative resources are resolved against rootDirectory, which falls back to the page file's
      // own folder.
      if (string.IsNullOrEmpty(rootDirectory) && (!string.IsNullOrEmpty(Path.GetDirectoryName(filename))))
        rootDirectory = Path.GetDirectoryName(filename);

      StringBuilder sb = new StringBuilder();
      List<UrlReferenceControl.ElementInfo> elementInfoList = new List<UrlReferenceControl.ElementInfo>();
      // Source without a body tag, such as the editor's body-only markup, is parsed with
      // bCreateHead set.
      bool bCreateHead = htmlSource.ToLower().IndexOf("<body") == -1;
      UrlReferenceControl.DoParsePage(parser, sb, elementInfoList, bCreateHead, tagProperty.Tag.TagGroups, rf, language.UniqueID);
      StringBuilder jsFiles = new StringBuilder();
      StringBuilder cssFiles = new StringBuilder();

      PageProperties pageProps = new PageProperties();

      // Setting LangInDependent to true makes onlyOnes true, so baseLevel is always
      // URLReferenceItemUnicode here.
      rf.LangInDependent = true;
      bool onlyOnes = rf.LangInDependent;
      Random rnd = new Random(DateTime.Now.Millisecond);

      List<string> files = new List<string>();

      SQLLevels baseLevel = onlyOnes ? SQLLevels.URLReferenceItemUnicode : SQLLevels.URLReferenceLanguageSubItemOnly;

      // Each element writes a head line into cssFiles or jsFiles and, when it is stored or
      // referenced as a file, adds its file name to files. Referenced stylesheets keep their
      // original href, while copied ones link to their new location.
      for (int i = 0; i <= elementInfoList.Count - 1; i++)
      {
        UrlReferenceControl.ElementInfo info = (UrlReferenceControl.ElementInfo)elementInfoList[i];
        if (info.ElementInfoType == UrlReferenceControl.ElementInfoType.Style)
        {
          if (info.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.External)
          {
            if (info.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Reference)
            {
              string assembledLink = "<link ";
              if (info.OriginalLocation != string.Empty)
                assembledLink = assembledLink + "href=\"" + info.OriginalLocation + "\" ";
              if (info.StyleRel != string.Empty)
                assembledLink = assembledLink + "rel=\"" + info.StyleRel + "\" ";
              if (info.StyleType != string.Empty)
                assembledLink = assembledLink + "type=\"" + info.StyleType + "\"";
              assembledLink = assembledLink + "/>" + "\r\n";
              cssFiles.Append(assembledLink);
            }
            else
            {
              // Local external resource: its data is loaded from the original location resolved
              // against rootDirectory, and the written link points to the new location.
              string destPath = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), info.NewLocation);

              int idsc = UrlReferenceControl.CreateItemIndentityForLang(rf, language, Path.GetFileName(info.NewLocation));
              SQLFile f2 = fs.CreateFile(baseLevel, idsc, rf.IDISobject, ISObjectTypeUrl);
              f2.AssignDataFromFile(OtherUrlReferences.GetAbsolutePath(rootDirectory, info.OriginalLocation));
              f2.OriginalFileName = Path.GetFileNameWithoutExtension(destPath);
              f2.OriginalExtension = Path.GetExtension(destPath);

              f2.Size = 0;
              f2.ImageType = ImageTypeNotRaster;
              string assembledLink = "<link ";
              if (info.OriginalLocation != string.Empty)
                assembledLink = assembledLink + "href=\"" + info.NewLocation + "\" ";
              if (info.StyleRel != string.Empty)
                assembledLink = assembledLink + "rel=\"" + info.StyleRel + "\" ";
              if (info.StyleType != string.Empty)
                assembledLink = assembledLink + "type=\"" + info.StyleType + "\"";
              assembledLink = assembledLink + "/>" + "\r\n";
              cssFiles.Append(assembledLink);
              files.Add(Path.GetFileName(info.NewLocation));
            }
          }
          else if (info.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Embedded)
          {
            // An inline style block is saved as a separate .css file named by a new GUID in
            // 32-hex-digit form, and a link to that file goes into the head.
            string destPath = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), Guid.NewGuid().ToString("N") + ".css");
            files.Add(Path.GetFileName(destPath));

            cssFiles.Append("<link href=\"" + destPath + "\" rel=\"StyleSheet\" type=\"text/css\"/>" + "\r\n");
            int idsc = UrlReferenceControl.CreateItemIndentityForLang(rf, language, Path.GetFileName(destPath));
            SQLFile f2 = fs.CreateFile(baseLevel, idsc, rf.IDISobject, ISObjectTypeUrl);
            f2.OriginalFileName = Path.GetFileNameWithoutExtension(destPath);
            f2.OriginalExtension = Path.GetExtension(destPath);

            f2.Size = 0;
            f2.ImageType = ImageTypeNotRaster;
            using (MemoryStream buffer = new MemoryStream())
            {
              using (BinaryWriter writer = new BinaryWriter(buffer))
              {
                // The stylesheet is written through a BinaryWriter as plain UTF-8 bytes.
                writer.Write(sourceToBytes(info.Value, false));
                f2.AssignDataFromStream(buffer);
              }
            }
          }
        }
        else if (info.ElementInfoType == UrlReferenceControl.ElementInfoType.JavaScript)
        {
          if (info.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.External)
          {
            if (info.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Reference)
            {
              string assembledLink = "<script src=\"" + info.NewLocation + "\" ";
              if (info.ScriptType != string.Empty)
                assembledLink = assembledLink + "type=\"" + info.ScriptType + "\" ";
              if (info.ScriptLanguage != string.Empty)
                assembledLink = assembledLink + "language=\"" + info.ScriptLanguage + "\"";
              assembledLink = assembledLink + "></script>" + "\r\n";
              jsFiles.Append(assembledLink);
              files.Add(Path.GetFileName(info.NewLocation));
            }
            else
            {
              string destPath = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), info.NewLocation);

              int idsc = UrlReferenceControl.CreateItemIndentityForLang(rf, language, Path.GetFileName(info.NewLocation));
              SQLFile f2 = fs.CreateFile(baseLevel, idsc, rf.IDISobject, ISObjectTypeUrl);
              f2.AssignDataFromFile(OtherUrlReferences.GetAbsolutePath(rootDirectory, info.OriginalLocation));
              f2.OriginalFileName = Path.GetFileNameWithoutExtension(destPath);
              f2.OriginalExtension = Path.GetExtension(destPath);
              f2.Size = 0;
              f2.ImageType = ImageTypeNotRaster;
              string assembledLink = "<script src=\"" + info.NewLocation + "\" ";
              if (info.ScriptType != string.Empty)
                assembledLink = assembledLink + "type=\"" + info.ScriptType + "\" ";
              if (info.ScriptLanguage != string.Empty)
                assembledLink = assembledLink + "language=\"" + info.ScriptLanguage + "\"";
              assembledLink = assembledLink + "></script>" + "\r\n";
              jsFiles.Append(assembledLink);
              files.Add(Path.GetFileName(info.NewLocation));
            }
          }
          else
          {
            // Inline scripts stay inline in the rebuilt head, with their contents written back
            // unchanged.
            if (info.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Embedded)
            {
              string assembledLink = "<script language=\"" + info.ScriptLanguage + "\"";
              if (info.ScriptType != string.Empty)
                assembledLink = assembledLink + "type=\"" + info.ScriptType + "\" ";
              assembledLink = assembledLink + ">" + info.Value + "</script>" + "\r\n";
              jsFiles.Append(assembledLink);
            }
          }
        }
        else if (info.ElementInfoType == UrlReferenceControl.ElementInfoType.Image)
        {
          // Only external images with a local link are copied into storage.
          if ((info.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.External) && (info.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Local))
          {
            string destPath = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), info.NewLocation);

            int idsc = UrlReferenceControl.CreateItemIndentityForLang(rf, language, info.NewLocation);
            SQLFile f2 = fs.CreateFile(baseLevel, idsc, rf.IDISobject, ISObjectTypeUrl);
            f2.OriginalFileName = Path.GetFileNameWithoutExtension(destPath);
            f2.OriginalExtension = Path.GetExtension(destPath);
            f2.Size = 0;
            f2.ImageType = ImageTypeNotRaster;

            f2.AssignDataFromFile(OtherUrlReferences.GetAbsolutePath(rootDirectory, info.OriginalLocation));
            files.Add(info.NewLocation);
          }
        }
      }

      if (!pageProps.IsEmpty)
      {
        if (externalProperties != null)
          externalProperties.UpdateWith(pageProps);
        else externalProperties = pageProps;
      }
      // Head properties become the first lines of the head block, ahead of the stylesheet links.
      if (externalProperties != null && !externalProperties.IsEmpty)
      {
        string headTags = externalProperties.ToHtml(true, parser);
        cssFiles.Insert(0, headTags);
      }

      // Resulting layout: "<shop:Head runat=server><title>…</title>\r\n<link
      // …/>\r\n</shop:Head>\r\n", then the script tags, then the body markup. Without stylesheets
      // or properties no head block is made, and the scripts come first.
      if (cssFiles.Length > 0)
      {
        string head = "<shop:Head runat=server>" + cssFiles.ToString() + "</shop:Head>\r\n";
        sb.Insert(0, head);
        sb.Insert(head.Length, jsFiles.ToString());
      }
      else sb.Insert(0, jsFiles.ToString());

      // The stored address and the file list use the bare file name. It goes in at index 0, so
      // getPageFileName and the loops that start at 1 treat it as the page file.
      string fn = Path.GetFileName(filename);
      rf.URLAddress = fn;
      files.Insert(0, fn);
      int ids3 = UrlReferenceControl.CreateItemIndentityForLang(rf, language, Path.GetFileName(filename));
      SQLFile f = fs.CreateFile(baseLevel, ids3, rf.IDISobject, ISObjectTypeUrl);
      f.OriginalFileName = Path.GetFileNameWithoutExtension(filename);
      f.OriginalExtension = Path.GetExtension(filename);
      f.Size = 0;
      f.ImageType = ImageTypeNotRaster;
      // The page is stored with a UTF-8 byte order mark, which getHtmlSourceFromSQLFile strips
      // again when reading.
      using (MemoryStream buffer = new MemoryStream())
      {
        using (BinaryWriter writer = new BinaryWriter(buffer))
        {
          byte[] data = sourceToBytes(sb.ToString(), true);
          writer.Write(data);
          f.AssignDataFromStream(buffer);
        }
      }

      // Example: page.html with style.css and logo.png gives "page.html;style.css;logo.png".
      StringBuilder fl = new StringBuilder();
      for (int i = 0; i <= files.Count - 1; i++)
      {
        fl.Append(files[i]);
        if (i < files.Count - 1) fl.Append(';');
      }

      rf.FileList = fl.ToString();
    }

    /// <summary>
    /// Stores a file picked from disk; nothing is stored if the path no longer exists. Files other
    /// than .html or .htm are stored as a single item, with the file list and address set to the
    /// file name. HTML files are parsed by ParseHTMLAndSaveToSQL with their own folder as root,
    /// reading head properties first when they are missing.
    /// </summary>
    private void LoadAndParsePageAndSaveToSQL(URLReference rf, PageInfo pageInfo, Language language)
    {
      string filename = pageInfo.FileName;
      if (!System.IO.File.Exists(filename)) return;

      string dir = Path.GetDirectoryName(filename);
      DoDeletePageInSQL(rf, language);

      if (Path.GetExtension(filename).ToLower() != ".html" && Path.GetExtension(filename).ToLower() != ".htm")
      {
        byte[] data = null;
        // Files picked from disk are stored as their raw bytes. Otherwise text already loaded in
        // memory takes precedence over the file on disk, and is stored with a byte order mark.
        if ((pageInfo.HtmlSource == null) || (pageInfo.Origin == EnumPageOrigin.File))
          data = File.ReadAllBytes(pageInfo.FileName);
        else
          data = sourceToBytes(pageInfo.HtmlSource, true);
        SQLFile sqlFile = fs.CreateFile(SQLLevels.URLReferenceItemUnicode,
          UrlReferenceControl.CreateItemIndentityForLangInDep(rf, Path.GetFileName(Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), filename))), rf.IDISobject, ISObjectTypeUrl);
        sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(filename);
        sqlFile.OriginalExtension = Path.GetExtension(filename);
        sqlFile.Size = 0;
        sqlFile.ImageType = ImageTypeNotRaster;

        rf.FileList = Path.GetFileName(filename);
        rf.URLAddress = rf.FileList;
        using (MemoryStream buffer = new MemoryStream())
        {
          using (BinaryWriter writer = new BinaryWriter(buffer))
          {
            writer.Write(data);
            sqlFile.AssignDataFromStream(buffer);
          }
        }
      }
      else
      {

        try
        {
          string src = pageInfo.HtmlSource;
          if (src == null)
            src = getHtmlFileSource(filename);
          if (pageInfo.Properties == null)
          {
            pageInfo.Properties = readPageProperties(src);
          }
          PageProperties pageProps = pageInfo.Properties;
          ParseHTMLAndSaveToSQL(rf, filename, dir, src, language, pageProps);

        }
        finally { }
      }
    }

    /// <summary>
    /// Deletes the files currently loaded in fs and clears the reference's file list and address; a
    /// null reference is ignored.
    /// </summary>
    private void DoDeletePageInSQL(URLReference reference, Language language)
    {
      if (reference == null) return;
      try
      {
        fs.DeleteFiles();
        reference.FileList = string.Empty;
        reference.URLAddress = string.Empty;
      }
      finally
      {
      }
    }

    /// <summary>
    /// Loads a reference's stored files for a language into fs, replacing whatever was loaded. The
    /// page file is loaded first, then every further file-list entry by its item identity, at a
    /// level chosen by whether the reference is language-independent. Without a file list, fs is
    /// created if missing or otherwise cleared.
    /// </summary>
    protected void PrepareSQLFiles(URLReference reference, Language language)
    {
      if ((reference != null) && (reference.FileList != null))
      {
        string idroot = UrlReferenceControl.CreateIndentityRoot(reference, language);
        bool langDep = !reference.LangInDependent;

        fs.Clear();
        string[] arr = reference.FileList.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        string pageFileName = getPageFileName(reference);
        int id = UrlReferenceControl.CreateItemIndentityForLang(reference, language, pageFileName);
        SQLLevels level = langDep ? SQLLevels.URLReferenceLanguageSubItemOnly : SQLLevels.URLReferenceItemUnicode;
        fs.LoadFilesFromLevel(level, id, false);
        // Index 0 is the page file, already loaded above.
        for (int i = 1; i < arr.Length; i++)
        {
          string filename = (string)arr[i];
          id = UrlReferenceControl.CreateItemIndentityForLang(reference, language, filename);
          fs.LoadFilesFromLevel(level, id, false);
        }
      }
      else if (fs == null)
        fs = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
      else
        fs.Clear();
    }

    /// <summary>
    /// Exports the reference's resource files (every file-list entry after the page) from fs into
    /// tempDir, and returns their relative local paths for the editor. Entries without a loaded
    /// file go into errFiles but are still listed. fs must already hold the files, as loaded by
    /// PrepareSQLFiles.
    /// </summary>
    private List<string> prepareLocalImages(URLReference reference, string tempDir, out List<string> errFiles)
    {
      if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);

      string fileList = reference.FileList;
      string[] arr = fileList.Split(new Char[] { ';' });
      errFiles = new List<string>();
      List<string> localImages = new List<string>();

      string idroot = UrlReferenceControl.CreateIndentityRoot(reference, _currentLanguage);
      for (int i = 1; i < arr.Length; i++)
      {
        string filename = (string)arr[i];
        string url = "layout/pages/" + filename;
        string localPath = urlToLocalPath(url);
        localImages.Add(localPath);

        int id = UrlReferenceControl.CreateItemIndentityForLang(reference, _currentLanguage, filename);
        SQLFile file = fs.GetFileBySubLevel(id);

        if (file != null)
        {
          // Example: entry img/logo.png goes into tempDir\layout\pages\img, and the returned path
          // is layout\pages\img\logo.png on Windows.
          string targetDir = Path.Combine(tempDir, Path.Combine("layout\\pages", Path.GetDirectoryName(filename)));
          saveSQLFileToDisk(file, targetDir);
        }
        else
        {
          errFiles.Add(filename);
        }
      }
      return localImages;
    }

    /// <summary>
    /// Writes a stored file as &lt;OriginalFileName&gt;&lt;OriginalExtension&gt; in targetDir,
    /// creating the folder and replacing any existing file. Without assigned data, the old file is
    /// still deleted and nothing new is written.
    /// </summary>
    private void saveSQLFileToDisk(SQLFile sqlFile, string targetDir)
    {
      if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);

      string filename = Path.Combine(targetDir, (string)sqlFile.OriginalFileName) + sqlFile.OriginalExtension;
      if (System.IO.File.Exists(filename)) System.IO.File.Delete(filename);
      if (sqlFile.IsDataAssigned())
      {
        using (FileStream stream = new FileStream(filename, FileMode.CreateNew))
        {
          sqlFile.WriteDataToStream(stream);
        }
      }
    }

    /// <summary>
    /// Reads a reference's page file from the loaded fs as UTF-8 text, dropping a leading byte
    /// order mark (EF BB BF) when the data is longer than three bytes. Throws EFileDataMissing with
    /// the file name when the file is not loaded or has no data.
    /// </summary>
    private string getHtmlSourceFromSQLFile(URLReference reference, Language language)
    {
      string fileName = getPageFileName(reference);
      int id = UrlReferenceControl.CreateItemIndentityForLang(reference, language, fileName);
      SQLFile file = fs.GetFileBySubLevel(id);
      if ((file != null) && (file.IsDataAssigned()))
      {
        byte[] data = file.Data;
        string src;

        if (data.Length > 3)
        {
          if ((data[0] == 0xef) && (data[1] == 0xbb) && (data[2] == 0xbf))
          {
            byte[] data2 = new byte[data.Length - 3];
            System.Array.Copy(data, 3, data2, 0, data2.Length);
            data = data2;
          }
        }

        src = Encoding.UTF8.GetString(data);
        return src;
      }
      else
        throw new EFileDataMissing(fileName);
    }

    /// <summary>
    /// Extracts head properties from HTML. Source with neither a body tag nor a shop:Head block
    /// only gets a proposed title from its first h1–h3 heading. Otherwise chunks are walked until a
    /// head or shop:Head block yields a title, or until the body opens, where the proposed title is
    /// taken from the body's first heading if no title was found.
    /// </summary>
    private PageProperties readPageProperties(string htmlSource)
    {
      bool htmlDocument = htmlSource.ToLower().IndexOf("<body") == -1;
      bool shopHead = htmlSource.ToLower().IndexOf("<shop:head") > -1;
      Encoding srcEncoding = UrlReferenceControl.CheckHTMLSourceCharset(htmlSource, Encoding.UTF8);
      HTMLParser parser = new HTMLParser(htmlSource, srcEncoding);
      parser.SetDecodeEntitiesMode(true);

      HTMLChunk chunk = null;
      PageProperties pageProps = new PageProperties();
      if (htmlDocument && !shopHead)
      {
        pageProps.ProposedTitle = readPageProposedTitle(parser);
      }
      else
      {
        while ((chunk = parser.ParseNext()) != null)
        {
          HTMLChunkType chunkType = chunk.oType;
          switch (chunkType)
          {
            case HTMLChunkType.open:
              if (chunk.sTag == "head")
              {
                parseHeadProperties(parser, pageProps);
                if (!string.IsNullOrEmpty(pageProps.Title))
                  return pageProps;
              }
              if (chunk.sTag == "shop:head")
              {
                parseHeadProperties(parser, pageProps);
                if (!string.IsNullOrEmpty(pageProps.Title))
                  return pageProps;
              }
              else if (chunk.sTag == "body")
              {
                if (!string.IsNullOrEmpty(pageProps.Title))
                  return pageProps;
                pageProps.ProposedTitle = readPageProposedTitle(parser);
                return pageProps;
              }
              break;
            case HTMLChunkType.close:
              break;
          }
        }
      }
      return pageProps;
    }


    /// <summary>
    /// Reads head elements until the body opens or the head or shop:Head closes. The title and the
    /// four standard name/content meta tags fill fields; other meta tags are kept in MetaTags.
    /// </summary>
    private void parseHeadProperties(HTMLParser parser, PageProperties pageProps)
    {
      HTMLChunk chunk = null;
      while ((chunk = parser.ParseNext()) != null)
      {
        switch (chunk.oType)
        {
          case HTMLChunkType.open:
            if (chunk.sTag == "body")
            {
              return;
            }
            if (chunk.sTag == "title")
            {
              pageProps.Title = parseTitle(parser);
            }
            else if (chunk.sTag == "meta")
            {
              bool handled = false;
              if (chunk.oParams.ContainsKey("name") && chunk.oParams.ContainsKey("content"))
              {
                string name = chunk.oParams["name"].ToString();
                switch (name.ToLower())
                {
                  case "author":
                    pageProps.Author = chunk.oParams["content"].ToString();
                    handled = true;
                    break;
                  case "description":
                    pageProps.Description = chunk.oParams["content"].ToString();
                    handled = true;
                    break;
                  case "keywords":
                    pageProps.Keywords = chunk.oParams["content"].ToString();
                    handled = true;
                    break;
                  case "copyright":
                    pageProps.Copyright = chunk.oParams["content"].ToString();
                    handled = true;
                    break;
                }
              }
              // Other meta tags are kept when they are identified by name, by property, or by an
              // http-equiv value that IsAllowedHttpEquivMeta accepts, and in every case only with
              // a content attribute. Example: <meta property="og:type" content="website"> is kept
              // as a property tag.
              if (!handled)
              {
                string metaType = string.Empty;
                if (chunk.oParams.ContainsKey("name"))
                  metaType = "name";
                else if (chunk.oParams.ContainsKey("property"))
                  metaType = "property";
                else if(chunk.oParams.ContainsKey("http-equiv") && chunk.oParams.ContainsKey("content") && IsAllowedHttpEquivMeta(chunk.oParams["http-equiv"].ToString()))
                  metaType = "http-equiv";
                if (!string.IsNullOrEmpty(metaType))
                {
                  string name = chunk.oParams[metaType].ToString();
                  string contentAttr = "content";
                  if (chunk.oParams.ContainsKey("content"))
                  {
                    string content = chunk.oParams["content"].ToString();
                    MetaTagInfo metaTag = new MetaTagInfo(metaType, name, contentAttr, content);
                    pageProps.MetaTags.Add(metaTag);
                  }
                }
              }
            }
            break;
          case HTMLChunkType.close:
            if (chunk.sTag == "head") return;
            if (chunk.sTag == "shop:head") return;
            break;
        }
      }
    }
    
    

    /// <summary>
    /// Only content-language is accepted, compared case-insensitively.
    /// </summary>
    private bool IsAllowedHttpEquivMeta(string name)
    {
      switch (name.ToLower())
      {
        case "content-language": return true;
        default: return false;
      }
    }

    /// <summary>
    /// Collects the raw markup of every chunk up to the closing title tag, so markup inside the
    /// title is kept as written. It also stops at the end of input.
    /// </summary>
    private string parseTitle(HTMLParser parser)
    {
      string Title = string.Empty;
      HTMLChunk chunk = null;
      while ((chunk = parser.ParseNext()) != null)
      {
        if (chunk.oType == HTMLChunkType.close && chunk.sTag == "title")
        {
          break;
        }
        Title += chunk.oHTML;
      }
      return Title;
    }

    /// <summary>
    /// Same as parseTitle for any tag name; readPageProposedTitle uses it for headings.
    /// </summary>
    private string readTagContent(HTMLParser parser, string tagName)
    {
      string Content = string.Empty;
      HTMLChunk chunk = null;
      while ((chunk = parser.ParseNext()) != null)
      {
        if (chunk.oType == HTMLChunkType.close && chunk.sTag == tagName)
        {
          break;
        }
        Content += chunk.oHTML;
      }
      return Content;
    }

    /// <summary>
    /// Returns the content of the first h1, h2 or h3 opened before body or html closes, or an empty
    /// string.
    /// </summary>
    private string readPageProposedTitle(HTMLParser parser)
    {
      string proposedTitle = string.Empty;
      HTMLChunk chunk = null;
      while ((chunk = parser.ParseNext()) != null)
      {
        if (chunk.oType == HTMLChunkType.open)
        {
          if (chunk.sTag == "h1" || chunk.sTag == "h2" || chunk.sTag == "h3")
          {
            proposedTitle = readTagContent(parser, chunk.sTag);
            return proposedTitle;
          }
        }
        else if (chunk.oType == HTMLChunkType.close)
        {
          if (chunk.sTag == "body" || chunk.sTag == "html")
            break;
        }
      }
      return proposedTitle;
    }

    /// <summary>
    /// Removes everything up to and including the first &lt;/shop:head&gt;, which is 12 characters
    /// long. Example: "&lt;shop:Head runat=server&gt;…&lt;/shop:Head&gt;\r\n&lt;p&gt;x&lt;/p&gt;"
    /// becomes "\r\n&lt;p&gt;x&lt;/p&gt;". Source without a matching pair is returned unchanged.
    /// </summary>
    private string trimShopHead(string source)
    {
      int shopHeadStart = source.IndexOf("<shop:head", StringComparison.OrdinalIgnoreCase);
      if (shopHeadStart >= 0)
      {
        int shopHeadEnd = source.IndexOf("</shop:head>", StringComparison.OrdinalIgnoreCase);
        if (shopHeadEnd > shopHeadStart)
        {
          string res = source.Substring(shopHeadEnd + 12);
          return res;
        }
      }
      return source;
    }

    private string urlToLocalPath(string url)
    {
      if (url.StartsWith("about:")) url = url.Substring(6);
      if ((!url.StartsWith("/")) && (!url.StartsWith("file:")) && (!url.StartsWith("http"))) //je to relativní lokální cesta
        return url.Replace('/', Path.DirectorySeparatorChar);

      if (url.StartsWith("file:"))
      {
        url = url.Substring(5);
        while (url.StartsWith("/")) url = url.Substring(1);
        return url.Replace('/', Path.DirectorySeparatorChar).Replace("%20", " ").Replace("%25", "%");
      }
      return url;
    }

    private bool isAbsUrl(string url)
    {
      if (url == null) return false;
      if (url.ToLower().StartsWith("http://") || (url.ToLower().StartsWith("https://")) || (url.StartsWith("/")))
        return true;
      return false;
    }

    /// <summary>
    /// Reads the whole file with the encoding found by the charset helper.
    /// </summary>
    private static string getHtmlFileSource(string filename)
    {
      string txt = string.Empty;
      Encoding enc = UrlReferenceControl.CheckHTMLFileCharset(filename);

      using (StreamReader reader = new StreamReader(filename, enc))
      {
        txt = reader.ReadToEnd();
      }
      return txt;
    }

    /// <summary>
    /// Encodes text as UTF-8, optionally preceded by the three-byte preamble EF BB BF. Example: "A"
    /// gives 41, or EF BB BF 41 with the mark.
    /// </summary>
    private static byte[] sourceToBytes(string source, bool withBOM)
    {
      if (withBOM)
      {
        Byte[] preamble = new UTF8Encoding(true).GetPreamble();
        byte[]  sourceBytes = Encoding.UTF8.GetBytes(source);
        
        Byte[] bytes = new Byte[sourceBytes.Length + preamble.Length];
        Array.Copy(preamble, bytes, 3);
        Array.Copy(sourceBytes, 0, bytes, 3, sourceBytes.Length);
        return bytes;
      }
      else 
      {
        byte[]  sourceBytes = Encoding.UTF8.GetBytes(source);
        return sourceBytes;
      }
    }

    /// <summary>
    /// Reads a file from disk. IO failures show a warning and give an empty string; other
    /// exceptions propagate.
    /// </summary>
    private string getHtmlSource(string fileName)
    {
      string html = string.Empty;
      try
      {
        html = getHtmlFileSource(fileName);
        return html;
      }
      catch(EFileDataMissing ex)
      {
        showWarning(ex);
      }
      catch (IOException ex)
      {
        showWarning(ex);
      }
      return string.Empty;
    }


    /// <summary>
    /// Relative image paths for the editor, built from an in-memory page's file list while skipping
    /// the page at index 0. Returns null when there is no list.
    /// </summary>
    private List<string> getLocalImagesList(PageInfo pageInfo)
    {
      string fileList = pageInfo.FileList;
      if (string.IsNullOrEmpty(fileList)) return null;
      string[] arr = fileList.Split(new Char[] { ';' });
      List<string> localImages = new List<string>();

      for (int i = 1; i < arr.Length; i++)
      {
        string filename = (string)arr[i];
        string url = "layout/pages/" + filename;
        string localPath = urlToLocalPath(url);
        localImages.Add(localPath);
      }
      return localImages;
    }
    /// <summary>
    /// Replaces the current page with a new custom page, carrying over only OrigFileName. Origin,
    /// TempDir and FilesExported start from their defaults, so callers set Origin afterwards. The
    /// new page is recorded for the current language and the buttons are updated.
    /// </summary>
    private void setCurrentPage(string fileName, string dir, string source, PageProperties properties, EnumPageType pageType, EnumPageInfoState state)
    {
      string origName = string.Empty;
      if (_currentPageInfo != null && !string.IsNullOrEmpty(_currentPageInfo.OrigFileName))
        origName = _currentPageInfo.OrigFileName;
      _currentPageInfo = new PageInfo();
      _currentPageInfo.Action = "custom";
      _currentPageInfo.HtmlSource = source;
      _currentPageInfo.PageType = pageType;
      _currentPageInfo.FileName = fileName;
      _currentPageInfo.OrigFileName = origName;
      _currentPageInfo.Dir = dir;
      _currentPageInfo.IconFile = null;
      _currentPageInfo.State = state;
      _currentPageInfo.Properties = properties;
      setSelectedPage(_currentPageInfo);
      updateButtons();
    }
    /// <summary>
    /// Adds or replaces the entry for the current language, which Accept later saves.
    /// </summary>
    private void setSelectedPage(PageInfo pageInfo)
    {
      if (_selectedPages.ContainsKey(_currentLanguage.UniqueID))
        _selectedPages[_currentLanguage.UniqueID] = pageInfo;
      else
        _selectedPages.Add(_currentLanguage.UniqueID, pageInfo);
    }
  }
}
