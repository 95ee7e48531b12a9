/*
 * Edits one WatermarkSetting through a form of text and logo controls and draws a live preview of
 * the result. A caller assigns ParentSetting and OriginalChangedFields, then WatermarkSetting.
 * showSetting copies the values into the controls under an event lock. After that, most control
 * handlers write their value back into the shared _setting, record the property name in
 * _changedFields, redraw the preview and raise OnValueChange. Labels of properties listed in
 * _changedFields are drawn bold, and the text and logo frames share the left panel, with the frame
 * entered or clicked given its full height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Quaretix.InShop.Designer.Modules.Common;
using Quaretix.InShop.Designer.Modules.Watermarking.Properties;
using Quaretix.InShop.Modules.Watermarking;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.DBManager;
using Quaretix.InShop.Designer.DBEngine;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Misc.Common;
using System.Drawing.Imaging;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Watermarking
{
  [Localisation(ControlName = "SingleWatermarkSettingControl")]
  public partial class SingleSettingControl : UserControl
  {
    /// <summary>
    /// Set through Infrastructure; UpdateGUI hands it to the text colour picker and uses it to
    /// localise this control.
    /// </summary>
    DesignerInfrastructure _infrastructure;
    /// <summary>
    /// The setting being edited; the WatermarkSetting setter copies into this object rather than
    /// replacing it, except when given null.
    /// </summary>
    private WatermarkSetting _setting = new WatermarkSetting();
    /// <summary>
    /// Names of properties that count as changed, read by showChanged to bold labels; built by
    /// setupChangedFields and extended by valueChanged.
    /// </summary>
    private List<String> _changedFields = new List<string>();
    /// <summary>
    /// Stays false until the constructor finishes, which keeps eventsLocked true while the designer
    /// code and the default combo selections fire change events.
    /// </summary>
    private bool _initialized = false;
    private bool _previewVisible = true;
    /// <summary>
    /// Set when a preview was requested while the control was hidden, so OnVisibleChanged or
    /// IsShowing can draw it later.
    /// </summary>
    private bool _previewNeeded = true;
    private WatermarkSetting _parentSetting = null;
    /// <summary>
    /// Nesting counter for lockEvents and unlockEvents; any value above zero makes the handlers
    /// skip writing into _setting.
    /// </summary>
    int eventsLock = 0;
    private bool _isShowing = true;
    /// <summary>
    /// Path of the picture watermarked in the preview; null or empty means the built-in thumbnail.
    /// </summary>
    private string _previewPictureFile;
    private Quaretix.InShop.Designer.SQLFS.SQLFileSystem sqlFileSystem;
    
    public SingleSettingControl()
    {
      // Locked so that the SelectedIndex assignments below only toggle panel visibility inside
      // their handlers and do not write defaults into _setting.
      lockEvents();
      try
      {
        InitializeComponent();
        cbTextType.SelectedIndex = 0;
        cbTextSizeType.SelectedIndex = 0;
        // Index 5 is the bottom-left to top-right diagonal, which hides the text rotation panel.
        cbTextPosition.SelectedIndex = 5;
        cbTextEffect.SelectedIndex = 0;
        cbFontFamily.SelectedIndex = 0;

        selectColor1.OnDataChanged += new EventHandler(selectColor1_OnDataChanged);
        selectShadowColor.OnDataChanged += new EventHandler(selectShadowColor_OnDataChanged);
        selectOutlineColor.OnDataChanged += new EventHandler(selectOutlineColor_OnDataChanged);
        selectColor1.OnCodeVisibleChanged += new EventHandler(selectColor1_OnCodeVisibleChanged);

        imgLogoSelector.DataChanged += new EventHandler(imgLogoSelector_DataChanged);
        // Both a data change and a file pick go through the same handler that stores the logo.
        imgLogoSelector.FileSelected += new EventHandler(imgLogoSelector_DataChanged);
        imgLogoSelector.Infrastructure = InstanceInfo.Infrastructure;
        _initialized = true;
      }
      finally
      {
        // Runs even if InitializeComponent throws, so the counter returns to zero.
        unlockEvents();
      }
    }

    public Quaretix.InShop.Designer.SQLFS.SQLFileSystem SqlFileSystem
    {
      get { return sqlFileSystem; }
      set { sqlFileSystem = value; }
    }

    /// <summary>
    /// Stores a newly chosen logo. If the path names an existing file and a SQL file system is set,
    /// the previously stored file named by LogoID is deleted, a new one is created and filled from
    /// disk, and its ID becomes LogoID. LogoFileName is then cut to the bare file name, so a path
    /// ending in logo.png keeps only logo.png.
    /// </summary>
    void imgLogoSelector_DataChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      string oldValue = _setting.LogoFileName;
      string oldID = _setting.LogoID;
      _setting.LogoFileName = imgLogoSelector.FileName;
      if (File.Exists(imgLogoSelector.FileName))
      {
        string fileName = Path.GetFileName(imgLogoSelector.FileName);
        string extension = Path.GetExtension(imgLogoSelector.FileName);
        if (sqlFileSystem != null)
        {
          if (!string.IsNullOrEmpty( oldID)) sqlFileSystem.DeleteFile(oldID);
          SQLFile file = sqlFileSystem.CreateFile(fileName, extension, imgLogoSelector.FileName, SQLLevels.TblPlusStore, StringUtils.GetHashCodeInvariant("WATERMARKING"),
            null, null);
          file.AssignDataFromFile(imgLogoSelector.FileName);
          _setting.LogoID = file.ID.ToString();
        }
      }
      _setting.LogoFileName = Path.GetFileName(_setting.LogoFileName);
      // The first notification is sent as not final, so listeners can tell that the LogoID
      // notification follows.
      valueChanged("LogoFileName", oldValue, _setting.LogoFileName, false);
      valueChanged("LogoID", oldID, _setting.LogoID, true);
      showChanged(lblLogoFile, "LogoFileName");
    }

    /// <summary>
    /// Draws a preview that was skipped while hidden, once the control becomes visible again.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (this.Visible && _previewVisible && _previewNeeded)
        showPreview();
    }

    /// <summary>
    /// True while any lock is held or before construction has finished; every handler that writes
    /// into _setting tests it first.
    /// </summary>
    private bool eventsLocked
    {
      get
      {
        return (eventsLock>0 || !_initialized);
      }
    }

    private void lockEvents()
    {
      eventsLock++;
    }
    /// <summary>
    /// An unmatched unlock leaves the counter at zero instead of going negative.
    /// </summary>
    private void unlockEvents()
    {
      if (eventsLock >0)
        eventsLock--;
    }

    #region public properties

    public DesignerInfrastructure Infrastructure
    {
      get { return _infrastructure; }
      // Setting it also localises the control and passes the infrastructure to the text colour
      // picker.
      set { _infrastructure = value; UpdateGUI(); }
    }

	public string CheckEnabledText
	{
		get { return chkEnabled.Text; }
		set { chkEnabled.Text = value; }
	}
      
    /// <summary>
    /// The getter returns the live edited object, so callers see each change made through the
    /// controls.
    /// </summary>
    public WatermarkSetting WatermarkSetting
    {
      get { return _setting; }
      set { 
          // Values are copied into the existing object, so a reference obtained earlier from the
          // getter stays current; null starts from a new default setting.
          if (value != null) value.CopyTo(this._setting);
          else this._setting = new WatermarkSetting();
          // Changed fields are rebuilt before showSetting so the bold labels match the new value;
          // ParentSetting and OriginalChangedFields must already be assigned.
          setupChangedFields();
          showSetting();
          if (_previewVisible) showPreview();
        }
    }

    /// <summary>
    /// Assigning it refreshes nothing; it is read only by setupChangedFields when WatermarkSetting
    /// is next assigned.
    /// </summary>
    public WatermarkSetting ParentSetting
    {
      get { return _parentSetting; }
      set { _parentSetting = value; }
    }

    /// <summary>
    /// Property names that always count as changed; copied into _changedFields by
    /// setupChangedFields.
    /// </summary>
    public string[] OriginalChangedFields
    {
      get;
      set;
    }

    /// <summary>
    /// viditelnost ctrl pro zaškrtnutí "Přidat text"
    /// </summary>
    public bool TextCheckVisible
    {
      get { return chkUseText.Visible; }
      // When the checkbox is hidden, its caption moves to the title panel; otherwise the title is
      // a single space and only the checkbox shows.
      set { chkUseText.Visible = value;
        if (!value)
          this.pnlTextTitle.Text = chkUseText.Text;
        else
          this.pnlTextTitle.Text = " ";

      }
    }

    /// <summary>
    /// Viditelnost ukazovatka
    /// </summary>
    public bool PreviewVisible { 
      get { return _previewVisible; } 
      set { 
        // setPreviewVisible always sets the panel's visibility but redraws and raises
        // OnPreviewVisibleChanged only when the value actually changes.
        setPreviewVisible(value); } 
    }

    /// <summary>
    /// Setting it redraws the preview but raises no PreviewFileChanged, unlike picking a file by
    /// double-click.
    /// </summary>
    public string PreviewFile {
      get { return _previewPictureFile; } 
      set { 
        _previewPictureFile = value;
        if (_previewVisible)
          showPreview();
      }
    }

    public bool IsShowing
    {
      get { return _isShowing; }
      // Switching to showing redraws only if a preview is pending and the preview panel is
      // visible.
      set { 
        _isShowing = value;
        if (_isShowing && _previewVisible && _previewNeeded) 
          showPreview();
      }
    }
    #endregion

    /// <summary>
    /// Payload of OnValueChange: the property name as used in _changedFields, the old and new
    /// values boxed as object, and isFinal.
    /// </summary>
    public class ValueChangeEventArgs : EventArgs
    {
      public String property;
      public Object oldValue;
      public Object newValue;
      /// <summary>
      /// Left true by every caller except the LogoFileName notification that precedes LogoID.
      /// </summary>
      public bool isFinal = true;
    }
    public event EventHandler<ValueChangeEventArgs> OnValueChange;
    public event EventHandler OnPreviewVisibleChanged;
    public event EventHandler PreviewFileChanged;

    private void UpdateGUI()
    {
      // Does nothing until an infrastructure is set.
      if (_infrastructure != null)
      {
        selectColor1.Infrastructure = _infrastructure;
        _infrastructure.LanguageManager.LocalizeControl(this);
      }
    }

    private void valueChanged(String property, Object oldValue, Object newValue)
    {
      this.valueChanged(property, oldValue, newValue, true);
    }

    /// <summary>
    /// Central step after an edit: it records the property name in _changedFields, redraws the
    /// preview when it is visible, then raises OnValueChange. The three-argument overload calls
    /// this with final set to true.
    /// </summary>
    private void valueChanged(String property, Object oldValue, Object newValue, bool final)
    {
      // IndexOf keeps each name in the list at most once.
      if (oldValue != newValue && _changedFields.IndexOf(property) == -1)
      {
        _changedFields.Add(property);
      }
      if (_previewVisible)
        showPreview();
      if (OnValueChange != null)
      {
        ValueChangeEventArgs args = new ValueChangeEventArgs();
        args.property = property;
        args.oldValue = oldValue;
        args.newValue = newValue;
        args.isFinal = final;
        OnValueChange(this, args);
      }

    }

    /// <summary>
    /// Rebuilds _changedFields from OriginalChangedFields plus the attributes getChangedAttributes
    /// reports against the parent setting; a name listed by both sources is added twice.
    /// </summary>
    private void setupChangedFields()
    {
      if (_changedFields == null) _changedFields = new List<String>();
      _changedFields.Clear();
      if (this.OriginalChangedFields != null)
        _changedFields.AddRange(OriginalChangedFields);
      if (_parentSetting != null)
      {
        _changedFields.AddRange(WatermarkSetting.getChangedAttributes(_parentSetting));
      }
    }

    /// <summary>
    /// Jestliže je control na nějakou vlastnost připojen, podle atributu listu _changedFields
    /// se udělá tučné nebo normální písmo
    /// </summary>
    /// <param name="control">Control, jehož font se má nastavit</param>
    /// <param name="property">Název vlastnosti nastavení, která je pro control zodpovědná. V tomto souboru je nastavena jako parametr "property" u každé volané metody 
    /// "valueChanged".</param>
    private void showChanged(Control control, String property)
    {
      // Null or empty leaves the font untouched.
      if (string.IsNullOrEmpty(property)) return;
      // property může mít více hodnot
      bool isChanged = false;
      string realProperty = property;
      // A comma list such as UseDomainNameAsText,Text is bold if any name in it is changed; the
      // first changed name becomes realProperty and decides which SelectColor label is restyled.
      if (property.Contains(','))
      {
        string[] propertList = property.Split(',');
        foreach (string prop in propertList)
        {
          isChanged = _changedFields != null && (_changedFields.IndexOf(prop) != -1);
          if (isChanged)
          {
            realProperty = prop;
            break;
          }
        }
      }
      else
      {
        isChanged = _changedFields != null && (_changedFields.IndexOf(property) != -1);
      }
      showChanged(control, isChanged, realProperty);
    }
    /// <summary>
    /// Jestliže je control na nějakou vlastnost připojen, podle atributu listu _changedFields
    /// se udělá tučné nebo normální písmo
    /// </summary>
    /// <param name="control">viz paramtery metody showChanged(Control control, String property) - parametr isChanged neuvede,ale dosadí se podle hodnoty property</param>
    /// <param name="isChanged">ekvivalent podmínky (_changedFields != null && (_changedFields.IndexOf(property) != -1))</param>
    /// <param name="property">Název vlastnosti nastavení, která je pro control zodpovědná. V tomto souboru je nastavena jako parametr "property" u každé volané metody 
    /// "valueChanged"</param>
    private void showChanged(Control control, bool isChanged, string property)
    {
      // Nothing is assigned when the wanted style already matches the control's font style.
      FontStyle fontStyle1 = FontStyle.Regular;
      if (isChanged) fontStyle1 = FontStyle.Bold;
      if (fontStyle1 != control.Font.Style)
      {
        if (!(control is SelectColor))
        {
          control.Font = new Font(control.Font, fontStyle1);
        }
        else
        {
          SelectColor sc = control as SelectColor;
          // Case-insensitive match: TextTransparency restyles the transparency label, while
          // TextColor restyles the colour label.
          if (property != null && property.ToLower().Contains("transparency"))
          {
            sc.TransparencyLabelFont = new Font(control.Font, fontStyle1);
          }
          else
          {
            sc.ColorLabelFont = new Font(control.Font, fontStyle1);
          }
        }
      }
    }

    /// <summary>
    /// Copies _setting into every control and bolds the labels of changed properties. The lock
    /// stops the triggered change handlers from writing back or raising OnValueChange, though they
    /// still toggle the visibility of dependent panels.
    /// </summary>
    private void showSetting()
    {
      lockEvents();
      try
      {
        chkEnabled.Checked = _setting.Enabled;
        showChanged(chkEnabled, "Enabled");
        chkUseText.Checked = _setting.UseText;
        // The combo has two items: index 0 is the domain name, and index 1 is custom text entered
        // in tbText.
        if (_setting.UseDomainNameAsText)
          cbTextType.SelectedIndex = 0;
        else
          cbTextType.SelectedIndex = 1;
        tbText.Text = _setting.Text;
        showChanged(lblTextType, "UseDomainNameAsText,Text");

        cbTextPosition.SelectedIndex = getPositionAsComboIndex(_setting.TextPosition);
        showChanged(lblTextPosition, "TextPosition");

        numTextRotation.Value = _setting.TextRotation;
        showChanged(lblTextRotation, "TextRotation");

        if (_setting.TextAutoSize)
          cbTextSizeType.SelectedIndex = 0;
        else
          cbTextSizeType.SelectedIndex = 1;
        showChanged(lblTextSizeType, "TextAutoSize");

        numTextRelSize.Value = _setting.TextWidthRel;
        showChanged(numTextRelSize, "TextWidthRel");

        numTextAbsSize.Value = (decimal) _setting.TextSize;
        showChanged(lblTextSize, "TextSize");

        showFontFamily(_setting.FontFamily);
        showChanged(lblFontFamily, "FontFamily");
        chkBold.Checked = _setting.Bold;
        showChanged(chkBold, "Bold");
        chkItalic.Checked = _setting.Italic;
        showChanged(chkItalic, "Italic");
        cbTextEffect.SelectedIndex = getEffectAsComboIndex(_setting.TextEffect);
        showChanged(lblTextEffect, "TextEffect");

        selectColor1.SolidColorValue = _setting.TextColor;
        showChanged(selectColor1, "TextColor");
        selectColor1.Transparency = _setting.TextTransparency;
        showChanged(selectColor1, "TextTransparency");

        chkAdjustColor.Checked = _setting.AdjustColorToBackground;
        showChanged(chkAdjustColor, "AdjustColorToBackground");

        chkDropShadow.Checked = _setting.DropShadow;
        showChanged(chkDropShadow, "DropShadow");

        chkOutline.Checked = _setting.TextOutlineEnabled;
        showChanged(chkOutline, "TextOutlineEnabled");
        // Each enum value is used directly as an item index, so the combo items must follow the
        // enum order, five outline strengths and four outline transparencies here.
        cbTextOutlineTransparency.SelectedIndex = (int)_setting.TextOutlineTransparency;
        cbTextOutlineStrength.SelectedIndex = (int) _setting.TextOutlineStrength;
        
        selectOutlineColor.ColorValue = _setting.TextOutlineColor;
        
        cbShadowStrength.SelectedIndex = (int)_setting.DropShadowStrength;
        selectShadowColor.ColorValue = _setting.ShadowColor;
        cbTextEmbossStrength.SelectedIndex = (int)_setting.TextEmbossStrength;


        chkUseLogo.Checked = _setting.UseLogo; 
        imgLogoSelector.FileName = _setting.LogoFileName;
        showChanged(lblLogoFile, "LogoFileName");

        int positionIndex = getPositionAsComboIndex(_setting.LogoPosition);
        cbLogoPosition.SelectedIndex = positionIndex;
        showChanged(lblLogoPosition, "LogoPosition");

        numLogoRotation.Value = _setting.LogoRotation;
        showChanged(lblLogoRotation, "LogoRotation");

        // Bold state follows LogoWidth, the value that the fixed and original choices store.
        cbLogoSizeType.SelectedIndex = getLogoSizeTypeAsComboIndex(_setting);
        showChanged(lblLogoSizeType, "LogoWidth");

        // A width of -1 means original size; the numeric box then keeps its previous value.
        if (_setting.LogoWidth != -1)
          numLogoAbsSize.Value = _setting.LogoWidth;
        numLogoRelSize.Value = _setting.LogoWidthRel;

        cbLogoEffect.SelectedIndex = getEffectAsComboIndex(_setting.LogoEffect);
        showChanged(lblLogoEffect, "LogoEffect");
        cbLogoEmbossStrength.SelectedIndex = (int)_setting.LogoEmbossStrength;
        showChanged(cbLogoEmbossStrength, "LogoEmbossStrength");

        numLogoTransparency.Value = _setting.LogoTransparency;
        showChanged(lblLogoTransparency, "LogoTransparency");
        

        // Redraws once, after all values are in place.
        if (PreviewVisible)
          showPreview();

        // Colours tbText according to the loaded text.
        validateText();
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Auto size wins over width: LogoAutoSize gives 0, a width of -1 gives 2 (original), and any
    /// other width gives 1 (fixed).
    /// </summary>
    private int getLogoSizeTypeAsComboIndex(WatermarkSetting setting)
    {
      if (setting.LogoAutoSize) return 0;
      else if (setting.LogoWidth == -1) return 2;
      else return 1;
    }

    private void setPreviewVisible(bool value)
    {
      pnlPreview.Visible = value;
      if (_previewVisible != value)
      {
        _previewVisible = value;
        if (_previewVisible)
          showPreview();
        if (OnPreviewVisibleChanged != null)
        {
          OnPreviewVisibleChanged(this, EventArgs.Empty);
        }
      }
    }

    private int getPositionAsComboIndex(PositionEnum value)
    {
      // Unlisted enum values fall back to index 0.
      switch (value)
      {
        case PositionEnum.lefttop: return 0;
        case PositionEnum.righttop: return 1;
        case PositionEnum.center: return 2;
        case PositionEnum.leftbottom: return 3;
        case PositionEnum.rightbottom: return 4;
        case PositionEnum.leftbottomrighttop: return 5;
      }
      return 0;
    }
    /// <summary>
    /// Inverse of getPositionAsComboIndex, but an out-of-range index such as -1 gives the diagonal
    /// leftbottomrighttop, not lefttop.
    /// </summary>
    private PositionEnum comboToPosition(int index)
    {
      switch (index)
      {
        case 0: return PositionEnum.lefttop;
        case 1: return PositionEnum.righttop;
        case 2: return PositionEnum.center;
        case 3: return PositionEnum.leftbottom;
        case 4: return PositionEnum.rightbottom;
        case 5: return PositionEnum.leftbottomrighttop;
      }
      return PositionEnum.leftbottomrighttop;
    }

    private int getEffectAsComboIndex(Effect value)
    {
      // The combos hold only transparency and emboss; any other value shows as index 0, and an
      // out-of-range index reads back as transparency.
      switch (value)
      {
        case Effect.transparency: return 0;
        case Effect.emboss: return 1;
      }
      return 0;
    }
    private Effect comboToEffect(int index)
    {
      switch (index)
      {
        case 0: return Effect.transparency;
        case 1: return Effect.emboss;
      }
      return Effect.transparency;
    }

    /// <summary>
    /// A family not among the five built-in names is added as a new item so that it can be
    /// selected.
    /// </summary>
    private void showFontFamily(String family)
    {
      if (cbFontFamily.Items.IndexOf(family) == -1)
        cbFontFamily.Items.Add(family);
      cbFontFamily.SelectedItem = family;
    }

    /// <summary>
    /// The fixed and relative size panels are toggled even while events are locked, so loading a
    /// setting also shows the matching panel.
    /// </summary>
    private void cbTextSizeType_SelectedIndexChanged(object sender, EventArgs e)
    {
      pnlTextAbsSize.Visible = cbTextSizeType.SelectedIndex == 1;
      pnlTextRelSize.Visible = cbTextSizeType.SelectedIndex == 0;
      if (eventsLocked) return;
      bool oldValue = _setting.TextAutoSize;
      _setting.TextAutoSize = this.acceptTextAutoSize();
      valueChanged("TextAutoSize", oldValue, _setting.TextAutoSize);
      showChanged(lblTextSizeType, "TextAutoSize");

    }

    /// <summary>
    /// Decides from the current combo selections whether a named control should be visible;
    /// updateControlsVisibilityByHeight applies this to controls that fit inside a frame. Names not
    /// listed are always visible.
    /// </summary>
    private bool getControlVisibleBySetting(Control ctrl)
    {
      switch (ctrl.Name)
      {
        case "pnlTextAbsSize": return (cbTextSizeType.SelectedIndex == 1);
        case "pnlTextRelSize": return (cbTextSizeType.SelectedIndex == 0);
        case "pnlTextRotation": return (cbTextPosition.SelectedIndex != 5);
        case "tbText": return (cbTextType.SelectedIndex == 1);
        case "pnlTextTransparency": return (cbTextEffect.SelectedIndex == 0);
        case "pnlTextEmboss": return (cbTextEffect.SelectedIndex == 1);
        case "pnlLogoAbsSize": return (cbLogoSizeType.SelectedIndex == 1);
        case "pnlLogoRelSize": return (cbLogoSizeType.SelectedIndex == 0);
        case "pnlLogoRotation": return (cbLogoPosition.SelectedIndex != 5);
        case "pnlLogoTransparency": return (cbLogoEffect.SelectedIndex == 0);
        case "pnlLogoEmboss": return (cbLogoEffect.SelectedIndex == 1);
        default: return true;
      }
    }

    private bool acceptTextAutoSize()
    {
      if (cbTextSizeType.SelectedIndex == 0) return true;
      else return false;
    }
    private bool acceptLogoAutoSize()
    {
      if (cbLogoSizeType.SelectedIndex == 0) return true;
      else return false;
    }

    private void cbTextPosition_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index 5 is the diagonal layout, which has no adjustable rotation.
      pnlTextRotation.Visible = cbTextPosition.SelectedIndex != 5; // není postupné
      if (eventsLocked) return;
      PositionEnum oldValue = _setting.TextPosition;
      _setting.TextPosition = comboToPosition(cbTextPosition.SelectedIndex);
      // Choosing the diagonal resets rotation to 0 without a separate TextRotation notification.
      if (_setting.TextPosition == PositionEnum.leftbottomrighttop) _setting.TextRotation = 0;
      valueChanged("TextPosition", oldValue, _setting.TextPosition);
      showChanged(lblTextPosition, "TextPosition");
    }

    private void cbTextType_SelectedIndexChanged(object sender, EventArgs e)
    {
      tbText.Visible = cbTextType.SelectedIndex == 1;
      if (eventsLocked) return;
      bool oldValue = _setting.UseDomainNameAsText;
      _setting.UseDomainNameAsText = acceptUseDomainNameAsText();
      valueChanged("UseDomainNameAsText", oldValue, _setting.UseDomainNameAsText);
      // Both names are checked because this one label stands for the text type and the custom text
      // together.
      showChanged(lblTextType, "UseDomainNameAsText,Text");
      validateText();
    }

    private bool acceptUseDomainNameAsText()
    {
      if (cbTextType.SelectedIndex == 0) return true;
      else return false;
    }

    private void cbTextEffect_SelectedIndexChanged(object sender, EventArgs e)
    {
      pnlTextTransparency.Visible = cbTextEffect.SelectedIndex == 0;
      pnlTextEmboss.Visible = cbTextEffect.SelectedIndex == 1;
      if (eventsLocked) return;
      Effect oldValue = _setting.TextEffect;
      _setting.TextEffect = comboToEffect(cbTextEffect.SelectedIndex);
      valueChanged("TextEffect", oldValue, _setting.TextEffect);
      showChanged(lblTextEffect, "TextEffect");
    }

    private void chkEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // Enables or disables only the text frame, and does so even while loading.
      gbText.Enabled = chkEnabled.Checked;
      if (eventsLocked) return;
      bool oldValue = _setting.Enabled;
      _setting.Enabled = chkEnabled.Checked;
      valueChanged("Enabled", oldValue, _setting.Enabled);
      showChanged(chkEnabled, "Enabled");
    }

    private void chkUseText_CheckedChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      bool oldValue = _setting.UseText;
      _setting.UseText = chkUseText.Checked;
      valueChanged("UseText", oldValue, _setting.UseText);
      showChanged(chkUseText, "UseText");
    }

    private void tbText_TextChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      String oldValue = _setting.Text;
      _setting.Text = tbText.Text;
      valueChanged("Text", oldValue, _setting.Text);
      showChanged(lblTextType, "Text");
      validateText();
    }

    private void numTextRotation_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      int oldValue = _setting.TextRotation;
      _setting.TextRotation = (int)numTextRotation.Value;
      valueChanged("TextRotation", oldValue, _setting.TextRotation);
      showChanged(lblTextRotation, "TextRotation");

    }

    private void numTextRelSize_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      int oldValue = _setting.TextWidthRel;
      _setting.TextWidthRel = (int)numTextRelSize.Value;
      valueChanged("TextWidthRel", oldValue, _setting.TextWidthRel);
      showChanged(numTextRelSize, "TextWidthRel");
    }

    private void numTextAbsSize_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      float oldValue = _setting.TextSize;
      _setting.TextSize = (float) numTextAbsSize.Value;
      valueChanged("TextSize", oldValue, _setting.TextSize);
      showChanged(lblTextSize, "TextSize");
    }

    private void cbFontFamily_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      String oldValue = _setting.FontFamily;
      // No selection falls back to Arial.
      if (cbFontFamily.SelectedItem != null)
        _setting.FontFamily = cbFontFamily.SelectedItem.ToString();
      else _setting.FontFamily = "Arial";
      valueChanged("FontFamily", oldValue, _setting.FontFamily);
      showChanged(lblFontFamily, "FontFamily");
    }

    private void chkBold_CheckedChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      bool oldValue = _setting.Bold;
      _setting.Bold = chkBold.Checked;
      valueChanged("Bold", oldValue, _setting.Bold);
      showChanged(chkBold, "Bold");
    }

    private void chkItalic_CheckedChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      bool oldValue = _setting.Italic;
      _setting.Italic = chkItalic.Checked;
      valueChanged("Italic", oldValue, _setting.Italic);
      showChanged(chkItalic, "Italic");
    }

    /// <summary>
    /// The picker reports one change for both values, so transparency and colour are compared
    /// separately and each raises its own notification only when it differs.
    /// </summary>
    void selectColor1_OnDataChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      int oldTransparency = _setting.TextTransparency;
      Color oldColor = _setting.TextColor;
      
      if (selectColor1.Transparency != oldTransparency)
      {
        _setting.TextTransparency = selectColor1.Transparency;
        valueChanged("TextTransparency", oldTransparency, _setting.TextTransparency);
        showChanged(selectColor1, "TextTransparency");
      }
      if (selectColor1.SolidColorValue != oldColor)
      {
        _setting.TextColor = selectColor1.SolidColorValue;
        valueChanged("TextColor", oldColor, _setting.TextColor);
        showChanged(selectColor1, "TextColor");
      }
    }

    void selectColor1_OnCodeVisibleChanged(object sender, EventArgs e)
    {
      // Grows the picker to 50 pixels while its code field is visible and shrinks it back to 28
      // when the field is hidden.
      if (eventsLocked) return;
      if (selectColor1.CodeVisible)
      {
        selectColor1.Height = 50;
      }
      else
        selectColor1.Height = 28;
    }

    private void chkDropShadow_CheckedChanged(object sender, EventArgs e)
    {
      // The arrow button that opens the shadow options is shown only while drop shadow is checked.
      btnShowShadow.Visible = chkDropShadow.Checked;
      if (eventsLocked) return;
      bool oldValue = _setting.DropShadow;
      _setting.DropShadow = chkDropShadow.Checked;
      valueChanged("DropShadow", oldValue, _setting.DropShadow);
      showChanged(chkDropShadow, "DropShadow");
    }

    private void chkAdjustColor_CheckedChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      bool oldValue = _setting.AdjustColorToBackground;
      _setting.AdjustColorToBackground = chkAdjustColor.Checked;
      valueChanged("AdjustColorToBackground", oldValue, _setting.AdjustColorToBackground);
      showChanged(chkAdjustColor, "AdjustColorToBackground");
    }

    /// <summary>
    /// Lets other classes in the assembly ask whether a property name is in _changedFields.
    /// </summary>
    internal bool IsPropertyChanged(string property)
    {
      if (_changedFields != null)
        return _changedFields.IndexOf(property) != -1;
      else return false;
    }
    /// <summary>
    /// Nové vykreslení ukázky
    /// </summary>
    private void showPreview()
    {
      // While hidden, only marks the preview as pending; OnVisibleChanged or IsShowing draws it
      // later.
      if (!this.Visible)
      {
        _previewNeeded = true;
        return;
      }
      Watermark watermark = new Watermark();
      // Options come from the live setting, with a fixed domain string passed to SetOptions as the
      // domain.
      watermark.SetOptions(this.WatermarkSetting, "www.demo-store.example");
	  if (_setting.UseLogo)
	  {
        // The logo image is loaded from the SQL file system by LogoID; without a file system or an
        // ID, the watermark has no logo.
        if ((sqlFileSystem != null) && !string.IsNullOrEmpty( _setting.LogoID))
        {
		  SQLFile file = sqlFileSystem.GetFileByID(_setting.LogoID);
          if (file != null) watermark.Logo = file.GetImageAsImage();
        }
	  }
      Bitmap bitmap = getPreviewImage();
      // A disabled setting shows the plain picture.
      if (_setting.Enabled)
        pictureBox1.Image = watermark.GetImage(bitmap);
      else
        pictureBox1.Image = bitmap;
      _previewNeeded = false;
    }
    /// <summary>
    /// Returns the built-in thumbnail when no preview file is set; otherwise loads the file and
    /// shrinks it to fit the picture box through getPreviewSize.
    /// </summary>
    private Bitmap getPreviewImage()
    {
      if (String.IsNullOrEmpty(_previewPictureFile))
      {
        return Properties.Resources.tablet_thumb;
      }
      else
      {
        Bitmap bitmap = new Bitmap(_previewPictureFile);
        Size s = getPreviewSize(bitmap);
        if (s != bitmap.Size)
        {
          bitmap = new Bitmap(bitmap, s);
        }
          return bitmap;
      }
    }

    private void pictureBox1_Click(object sender, EventArgs e)
    {

    }

    private void pictureBox1_DoubleClick(object sender, EventArgs e)
    {
      // Double-clicking the preview opens a file dialog that starts in the current preview file's
      // folder, or in My Pictures. A chosen file replaces the preview and raises
      // PreviewFileChanged.
      OpenFileDialog dlg = new OpenFileDialog();
      if (!string.IsNullOrEmpty(_previewPictureFile))
        dlg.InitialDirectory = Path.GetDirectoryName(_previewPictureFile); 
      else
        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        _previewPictureFile = dlg.FileName;
        showPreview();
        if (PreviewFileChanged != null)
          PreviewFileChanged(this, EventArgs.Empty);
      }
    }

    private bool validateText()
    {
      // Text is valid when the domain name is used or the custom text is non-empty; invalid text
      // paints tbText light salmon.
      bool OK = _setting.UseDomainNameAsText || !String.IsNullOrEmpty(_setting.Text);
      if (!OK)
        tbText.BackColor = Color.LightSalmon;
      else
        tbText.BackColor = SystemColors.Window;
      return OK;
    }
    private Size getPreviewSize(Bitmap img)
    {
      // Keeps the aspect ratio by fitting width first and height second. Example: a 300x1000 image
      // in a 228x460 box gives ratio 0.3, width 228 and height 760; that is too tall, so height
      // becomes 460 and width round(0.3*460) = 138.
      Rectangle rect = this.pictureBox1.ClientRectangle;
      //pomyslny ctverec, do ktereho se vleze cely obrazek
      if (img.Width <= rect.Width && img.Height <= rect.Height)
        return img.Size; // obrazek se vejde a nemusi se meni
      //resizing podle poloh
      int V = 0;
      int W = 0;
      float ratio = (float)img.Width / (float)img.Height; //pomer
      W = rect.Width;
      V = (int)Math.Round(W / ratio);
      if (V > rect.Height)
      {
        V = rect.Height;
        W = (int)Math.Round(ratio * V);
      }
      return new Size(W, V);
    }

    /// <summary>
    /// Paints the preview itself: a border, then a ButtonFace fill over the clip area, then the
    /// image centred in the clip rectangle. The image is drawn unscaled if it fits the client area,
    /// otherwise scaled with the same fitting as getPreviewSize.
    /// </summary>
    private void pictureBox1_Paint(object sender, PaintEventArgs e)
    {
      
      e.Graphics.DrawRectangle(SystemPens.ButtonShadow, this.pictureBox1.ClientRectangle);
      var borderColor = System.Drawing.SystemColors.ButtonShadow;
      var backColor = System.Drawing.SystemColors.ButtonFace;
      using (var sb = new System.Drawing.SolidBrush(backColor))
      {
        e.Graphics.FillRectangle(sb, e.ClipRectangle);
      }
      Rectangle clientRectangle = (sender as PictureBox).ClientRectangle;


      var image = this.pictureBox1.Image;
      if (image != null)
      {
        //pudorys obrazku
        int V = image.Height;
        int W = image.Width;
        //tridici zavorky, pokud se vejdu do rozmeru a nemusim zmenovat - vratim puvodni hodnotu
        if ((W <= clientRectangle.Width) && (V <= clientRectangle.Height))
        {
          Rectangle rect = new Rectangle();
          // Centring example: a 228-wide clip at X 0 and a 100-wide image give X = 114 - 50 = 64.
          rect.X = e.ClipRectangle.X + e.ClipRectangle.Width / 2 - W / 2;
          rect.Width = W;
          rect.Y = e.ClipRectangle.Y + e.ClipRectangle.Height / 2 - V / 2;
          rect.Height = V;
          e.Graphics.DrawImageUnscaled(
               image,
               rect);
        }
        else
        {
          //resizing podle poloh
          int H;
          float ratio = (float)W / (float)V; //pomer
          W = clientRectangle.Width;
          H = (int)Math.Round(W / ratio);
          if (H > clientRectangle.Height)
          {
            H = clientRectangle.Height;
            W = (int)Math.Round(ratio * H);
          }
          // oreze se tak, aby se na střed dotvořil obrázek
          Rectangle rect = new Rectangle();
          rect.X = e.ClipRectangle.X + e.ClipRectangle.Width / 2 - W / 2;
          rect.Width = W;
          rect.Y = e.ClipRectangle.Y + e.ClipRectangle.Height / 2 - H / 2;
          rect.Height = H;
          e.Graphics.DrawImage(
             pictureBox1.Image,
             rect);
        }
      }
    }

    private void btnShowOutline_Click(object sender, EventArgs e)
    {
      if (btnShowOutline.Visible)
        popup(panelOutline, chkOutline);
    }

    /// <summary>
    /// Shows the given options panel as a popup under the given control; panelOutline and
    /// panelShadow sit hidden on this control until then.
    /// </summary>
    private void popup(Control control, Control bellowControl)
    {
      PKPopup popup = new PKPopup(control);
      popup.Show(bellowControl);

    }

    private void chkOutline_CheckedChanged(object sender, EventArgs e)
    {
      btnShowOutline.Visible = chkOutline.Checked;
      if (eventsLocked) return;
      bool oldValue = _setting.TextOutlineEnabled;
      _setting.TextOutlineEnabled = chkOutline.Checked;
      valueChanged("TextOutlineEnabled", oldValue, _setting.TextOutlineEnabled);
      showChanged(chkOutline, "TextOutlineEnabled");
    }

    private void btnShowShadow_Click(object sender, EventArgs e)
    {
      if (btnShowShadow.Visible)
        popup(panelShadow, chkDropShadow);
    }

    private void cbTextOutlineStrength_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      OutlineStrength oldValue = _setting.TextOutlineStrength;
      // The combo index is cast straight to the enum, so the item order must follow the enum
      // order.
      _setting.TextOutlineStrength = (Quaretix.InShop.Modules.Watermarking.OutlineStrength) cbTextOutlineStrength.SelectedIndex;
      valueChanged("TextOutlineStrength", oldValue, _setting.TextOutlineStrength);
      showChanged( cbTextOutlineStrength, "TextOutlineStrength");
    }

    private void cbTextOutlineTransparency_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      Quaretix.InShop.Modules.Watermarking.OutlineTransparency oldValue = _setting.TextOutlineTransparency;
      _setting.TextOutlineTransparency = (Quaretix.InShop.Modules.Watermarking.OutlineTransparency)cbTextOutlineTransparency.SelectedIndex;
      valueChanged("TextOutlineTransparency", oldValue, _setting.TextOutlineTransparency);
      showChanged(cbTextOutlineTransparency, "TextOutlineTransparency");
    }





    /// <summary>
    /// The shadow and outline pickers report only a colour, because their transparency controls are
    /// hidden in the designer setup.
    /// </summary>
    void selectShadowColor_OnDataChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      Color oldColor = _setting.ShadowColor;
      _setting.ShadowColor = selectShadowColor.ColorValue;
      valueChanged("ShadowColor", oldColor, _setting.ShadowColor);
      showChanged(selectShadowColor, "ShadowColor");
    }

    void selectOutlineColor_OnDataChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      Color oldColor = _setting.TextOutlineColor;
      _setting.TextOutlineColor = selectOutlineColor.ColorValue;
      valueChanged("TextOutlineColor", oldColor, _setting.TextOutlineColor);
      showChanged(selectOutlineColor, "TextOutlineColor");
    }

    private void cbShadowStrength_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      Quaretix.InShop.Modules.Watermarking.ShadowStrength oldValue = _setting.DropShadowStrength;
      _setting.DropShadowStrength = (Quaretix.InShop.Modules.Watermarking.ShadowStrength)cbShadowStrength.SelectedIndex;
      valueChanged("DropShadowStrength", oldValue, _setting.DropShadowStrength);
      showChanged(cbShadowStrength, "DropShadowStrength");
    }

    private void chkDropShadow_KeyDown(object sender, KeyEventArgs e)
    {
      // The down arrow opens the shadow popup only while the arrow button is visible, that is
      // while the box is checked.
      if (e.KeyCode == Keys.Down)
      {
        this.btnShowShadow_Click(btnShowShadow, EventArgs.Empty);
      }
    }

    private void chkOutline_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Down)
        this.btnShowOutline_Click(btnShowOutline, EventArgs.Empty);
    }

    private void pictureBox1_SizeChanged(object sender, EventArgs e)
    {
      // Resizing the preview redraws it so the picture is fitted again.
      if (_previewVisible)
        showPreview();
    }

    private void cbTextEmbossStrength_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      Quaretix.InShop.Modules.Watermarking.ShadowStrength oldValue = _setting.TextEmbossStrength;
      _setting.TextEmbossStrength = (Quaretix.InShop.Modules.Watermarking.ShadowStrength) cbTextEmbossStrength.SelectedIndex;
      valueChanged("TextEmbossStrength", oldValue, _setting.TextEmbossStrength);
      showChanged(cbTextEmbossStrength, "TextEmbossStrength");
    }

    /// <summary>
    /// Tato metoda přesune frame s logem nebo textem na vysší pozici
    /// </summary>
    private void SetFullSizeFrame(Panel panel)
    {
      // Gives the entered or clicked frame its full height and the other frame what is left of
      // panel1 after three 10-pixel gaps, capped at its own full height. With panel1 470 high, a
      // click on text gives gbText 235 and gbLogo 470-235-30 = 205; a click on logo gives gbLogo
      // 214 and gbText 226.
      int panel1height = 0;
      int panel2height = 0;
      // Kvůli AutoScale tahle fce kombinuje Anchor s Top, Bottom a Height, jinak borel s AutoScale na Font 
      Panel smallPanel = null;
      // Bottom anchors are dropped while the heights change and are restored after the layout.
      gbText.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
      gbLogo.Anchor = (AnchorStyles.Top | AnchorStyles.Left );
      if (panel == gbText)
      {
        panel1height = getFullSizeTextFrame();
        smallPanel = gbLogo;
        panel2height = getFullSizeLogoFrame();
      }
      else
      {
        panel1height = getFullSizeLogoFrame();
        smallPanel = gbText;
        panel2height = getFullSizeTextFrame();
      }
      panel.Height = panel1height;
      int panel2Height = 0;
      panel2Height = panel1.Height - panel1height - 10 - 10 - 10;

      // Caps the smaller frame so it never grows beyond its own full height.
      if (panel2Height > panel2height) panel2Height = panel2height;
      smallPanel.Height = panel2Height;
      this.updatePanelsSizes();
      // The smaller frame stretches with panel1; a full-size logo frame stays pinned to the
      // bottom.
      smallPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
      if (panel == gbLogo)
      {
        panel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      }
    }

    private void updatePanelsSizes()
    {
      // Stacks gbLogo 10 pixels below gbText, then hides controls that no longer fit in either
      // frame.
      gbLogo.Top = gbText.Bottom + 10;
      updateControlsVisibilityByHeight(gbText);
      updateControlsVisibilityByHeight(gbLogo);
    }

    private int getFullSizeTextFrame()
    {
      // Full heights are fixed pixel values; 235 matches the text frame's designed height.
      return 235;
    }
    private int getFullSizeLogoFrame()
    {
      return 214;
    }

    private void gbText_Enter(object sender, EventArgs e)
    {
      this.SetFullSizeFrame(gbText);
    }

    private void gbLogo_Enter(object sender, EventArgs e)
    {
      this.SetFullSizeFrame(gbLogo);
    }

    /// <summary>
    /// A control is shown only if its bottom edge, plus 5 for labels, lies above the frame height
    /// and its rule in getControlVisibleBySetting allows it. In a 205-high logo frame, the adjust
    /// checkbox with bottom 179+17 = 196 stays; in a 190-high frame it hides.
    /// </summary>
    private void updateControlsVisibilityByHeight(Panel panel) {
      foreach (Control ctrl in panel.Controls)
      {
        int bottom = ctrl.Bottom;
        if (ctrl is Label) bottom += 5; //jsou odsazeny
        if (bottom < panel.Height)
          ctrl.Visible = getControlVisibleBySetting(ctrl);
        else
          ctrl.Visible = false;
      }
    }

    private void gbText_MouseClick(object sender, MouseEventArgs e)
    {
      this.SetFullSizeFrame (gbText);
    }

    private void gbLogo_MouseClick(object sender, MouseEventArgs e)
    {
      this.SetFullSizeFrame(gbLogo);
    }

    private void panel1_Resize(object sender, EventArgs e)
    {
      updatePanelsSizes();
    }

    #region Logo
    private void cbLogoPosition_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Same diagonal rule as for text: index 5 hides rotation and resets LogoRotation to 0.
      pnlLogoRotation.Visible = cbLogoPosition.SelectedIndex != 5;
      if (eventsLocked) return;
      PositionEnum oldValue = _setting.LogoPosition;
      _setting.LogoPosition = comboToPosition(cbLogoPosition.SelectedIndex);
      if (_setting.LogoPosition == PositionEnum.leftbottomrighttop) _setting.LogoRotation = 0;
      valueChanged("LogoPosition", oldValue, _setting.LogoPosition);
      showChanged(lblLogoPosition, "LogoPosition");
    }

    /// <summary>
    /// Three choices: 0 is auto size, 1 is a fixed width taken from numLogoAbsSize, and 2 is
    /// original size stored as LogoWidth -1. The auto choice leaves LogoWidth unchanged, and only
    /// LogoAutoSize is notified.
    /// </summary>
    private void cbLogoSizeType_SelectedIndexChanged(object sender, EventArgs e)
    {
      pnlLogoAbsSize.Visible = cbLogoSizeType.SelectedIndex == 1;
      pnlLogoRelSize.Visible = cbLogoSizeType.SelectedIndex == 0;
      if (eventsLocked) return;
      bool oldValue = _setting.LogoAutoSize;
      _setting.LogoAutoSize = this.acceptLogoAutoSize();
      if (cbLogoSizeType.SelectedIndex == 2) _setting.LogoWidth = -1;
      else if (!_setting.LogoAutoSize) _setting.LogoWidth = (int) numLogoAbsSize.Value;
      
      valueChanged("LogoAutoSize", oldValue, _setting.LogoAutoSize);
      showChanged(lblLogoSizeType, "LogoAutoSize");
    }

    /// <summary>
    /// Handles the logo rotation box.
    /// </summary>
    private void pkNumericUpDown1_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      int oldValue = _setting.LogoRotation;
      _setting.LogoRotation = (int)numLogoRotation.Value;
      valueChanged("LogoRotation", oldValue, _setting.LogoRotation);
      showChanged(lblLogoRotation, "LogoRotation");
    }

    private void numLogoAbsSize_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      float oldValue = _setting.LogoWidth;
      _setting.LogoWidth = (int)numLogoAbsSize.Value;
      valueChanged("LogoWidth", oldValue, _setting.LogoWidth);
      showChanged(lblTextSize, "LogoWidth");
    }

    private void numLogoRelSize_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      int oldValue = _setting.LogoWidthRel;
      _setting.LogoWidthRel = (int)numLogoRelSize.Value;
      valueChanged("LogoWidthRel", oldValue, _setting.LogoWidthRel);
      showChanged(numLogoRelSize, "LogoWidthRel");
    }

    private void cbLogoEffect_SelectedIndexChanged(object sender, EventArgs e)
    {
      pnlLogoTransparency.Visible = cbLogoEffect.SelectedIndex == 0;
      pnlLogoEmboss.Visible = cbLogoEffect.SelectedIndex == 1;
      if (eventsLocked) return;
      Effect oldValue = _setting.LogoEffect;
      _setting.LogoEffect = comboToEffect(cbLogoEffect.SelectedIndex);
      valueChanged("LogoEffect", oldValue, _setting.LogoEffect);
      showChanged(lblLogoEffect, "LogoEffect");
    }

    private void cbLogoEmbossStrength_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      Quaretix.InShop.Modules.Watermarking.ShadowStrength oldValue = _setting.LogoEmbossStrength;
      _setting.LogoEmbossStrength = (Quaretix.InShop.Modules.Watermarking.ShadowStrength)cbLogoEmbossStrength.SelectedIndex;
      valueChanged("LogoEmbossStrength", oldValue, _setting.LogoEmbossStrength);
      showChanged(cbLogoEmbossStrength, "LogoEmbossStrength");
    }


    #endregion

    private void chkAdjustLogo_CheckedChanged(object sender, EventArgs e)
    {
      // The logo's brightness adjustment is stored apart from the text's AdjustColorToBackground.
      if (eventsLocked) return;
      bool oldValue = _setting.AdjustLogoColorToBackground;
      _setting.AdjustLogoColorToBackground = chkAdjustLogo.Checked;
      valueChanged("AdjustLogoColorToBackground", oldValue, _setting.AdjustLogoColorToBackground);
      showChanged(chkAdjustLogo, "AdjustLogoColorToBackground");
    }

    private void chkUseLogo_CheckedChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      bool oldValue = _setting.UseLogo;
      _setting.UseLogo = chkUseLogo.Checked;
      valueChanged("UseLogo", oldValue, _setting.UseLogo);
      showChanged(chkUseLogo, "UseLogo");
    }

    private void numLogoTransparency_ValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked) return;
      int oldValue = _setting.LogoTransparency;
      _setting.LogoTransparency = (int)numLogoTransparency.Value;
      valueChanged("LogoTransparency", oldValue, _setting.LogoTransparency);
      showChanged(lblLogoTransparency, "LogoTransparency");
    }

  }

}
