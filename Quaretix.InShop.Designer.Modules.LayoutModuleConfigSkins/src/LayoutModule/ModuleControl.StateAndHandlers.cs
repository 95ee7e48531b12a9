using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Utils.CSSParser;
using WebFontFamily = Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFontFamily;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// The skin module's control: its state (the layout module, the SQL file systems of the pictures and of the
    /// stylesheets, the parsed stylesheets of the selected schema's layouts, the editors shown), its start and the
    /// handlers of its controls that the other parts do not hold.
    /// </summary>
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        #region Private data

        private const int THUMBNAIL_WIDTH = 96;
        private const int THUMBNAIL_HEIGHT = 76;
        private const int VK_RETURN = 0x0D;
        private const int LVM_SETICONSPACING = 0x1035;

        /// <summary>
        /// Tag group of the main page's settings (the slider's tag).
        /// </summary>
        private const string MainPageUI = "MainPageUI";

        /// <summary>
        /// Properties of the control kept per module instance (FormPlacementManager).
        /// </summary>
        private static readonly string[] PropertiesToLoad = new string[] {
            "cssSplitContainer.SplitterDistance", "PreviewPosition", "PreviewSize", "LayoutSelectionCompressed" };

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        private SQLFileSystem sqlFileSystem;
        private SQLFileSystem cssSQLFileSystem;
        private ProfileCollection profiles;
        private SkinCollection skins;
        private Skin activeSkin;
        private SkinUsageConditionCodebook skinUsageConditionCodebook;
        private TemplateOptionsProvider templateOptionsProvider;
        private List<TemplateSet> _usedTemplates = new List<TemplateSet>();
        private ImageIdentifierCollection _allImageIdentifiers;
        private bool imagesLoaded = false;
        private bool _previewPrepared = false;
        private string strSizeFormat = string.Empty;

        private ToolStripButton selectedButton;
        private List<ToolStripButton> imageGroupButtons;

        /// <summary>
        /// Parsed stylesheets of the selected schema's layouts, by file ("directory/file").
        /// </summary>
        private Dictionary<string, EnhCSSParser> cssParsers = new Dictionary<string, EnhCSSParser>();
        private int cssParsersSchema = int.MinValue;
        private EnhCSSParser cachedCssParser;
        private readonly EnhCSSParser noLayoutCssParser = new EnhCSSParser();

        private List<CssClientComponentInstance> cssClientComponentInstances = new List<CssClientComponentInstance>();
        private CssClientComponentInstance activeCssInstance;
        private BaseGroupCssSettingControl activeGroupCssControl;
        private CssXmlElement selectedCssElement;

        private Dictionary<string, WebFontFamily> predefinedFonts;
        private ListWebFontFamilyList OwnFontFamilies = new ListWebFontFamilyList();
        private List<DerivedNamedColor> _colorVariables = new List<DerivedNamedColor>();
        private NamedColorList _customColors = new NamedColorList();

        /// <summary>
        /// Above zero while the code fills the controls: their change handlers then neither edit the skin nor
        /// enable saving.
        /// </summary>
        private int eventsLock = 0;
        private int _focusChangeLock = 0;
        private bool isRetry = false;
        private bool _initialized = false;
        private bool isCondensedLayout = false;
        private bool _layoutSelectionCompressed = false;
        private ControlLayoutSetting normalLayoutSetting;
        private PreviewPositionEnum previewPosition = PreviewPositionEnum.Bottom;
        private int previewSize = 113;

        #endregion

        /// <summary>
        /// Builds the control for the Designer's infrastructure (InstanceInfo): texts, saved layout, template sets
        /// and the profiles with their skins; the first profile's default skin is selected.
        /// </summary>
        public ModuleControl()
        {
            InitializeComponent();
            DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;
            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
            sqlFileSystem = new SQLFileSystem(infrastructure.DbEngine);
            cssSQLFileSystem = new SQLFileSystem(infrastructure.DbEngine);
            imageGroupButtons = new List<ToolStripButton>(new ToolStripButton[] { btnMerchantImgs, btnNavigateImgs, btnMarksImgs, btnOtherImgs, btnSliderImgs, btnCustomImgs });
            ReadOnly = !infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
            fillPredefinedFonts();
            UpdateGUI();
            LoadSettings();
            btnSave.Enabled = false;
            ShowTemplateSets();
            LoadProfiles();
            _initialized = true;
            SetupCssSettingVisibility();
        }

        /// <summary>
        /// Without the right MANAGER.SETTING.CHANGE the skins can be looked at, not changed.
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// The parser of the stylesheet being edited.
        /// </summary>
        public EnhCSSParser Parser
        {
            get { return CurrentCssParser; }
        }

        /// <summary>
        /// The parsed stylesheet of the selected layout of the selected schema (an empty one without a layout).
        /// </summary>
        private EnhCSSParser CurrentCssParser
        {
            get
            {
                if (!SelectedLayout.HasValue || cbSchemata.SelectedItem == null)
                    return noLayoutCssParser;
                return getCssParser(SelectedLayout.Value);
            }
        }

        /// <summary>
        /// The parser the element tree was built over (kept until the tree is built again).
        /// </summary>
        private EnhCSSParser CachedCssParser
        {
            get
            {
                if (cachedCssParser == null)
                    cachedCssParser = CurrentCssParser;
                return cachedCssParser;
            }
        }

        private DesignerPaths DesignerPaths
        {
            get { return InstanceInfo.Infrastructure.DesignerPaths; }
        }

        /// <summary>
        /// The parser of a layout's stylesheet in the selected schema, created empty when the layout has none yet.
        /// </summary>
        private EnhCSSParser getCssParser(Layout forLayout)
        {
            string cssFileName = getLayoutCssFileName(forLayout);
            EnhCSSParser parser;
            if (!cssParsers.TryGetValue(cssFileName, out parser))
            {
                parser = new EnhCSSParser();
                cssParsers.Add(cssFileName, parser);
            }
            return parser;
        }

        /// <summary>
        /// The parsed stylesheets belong to one schema: another schema starts with none.
        /// </summary>
        private void EnsureCssParsersForSkin()
        {
            Schema schema = cbSchemata.SelectedItem as Schema;
            int idSchema = schema != null ? schema.IDSchema : int.MinValue;
            if (idSchema != cssParsersSchema)
            {
                cssParsers.Clear();
                cachedCssParser = null;
                cssParsersSchema = idSchema;
            }
        }

        #region Settings

        /// <summary>
        /// Where the preview of the element stands, below the editors or on their right.
        /// </summary>
        public PreviewPositionEnum PreviewPosition
        {
            get { return previewPosition; }
            set
            {
                previewPosition = value;
                pnlPreview.Dock = splPreview.Dock = value == PreviewPositionEnum.Right ? DockStyle.Right : DockStyle.Bottom;
                if (value == PreviewPositionEnum.Right) pnlPreview.Width = previewSize; else pnlPreview.Height = previewSize;
                btnPreviewRight.Visible = value != PreviewPositionEnum.Right;
                btnPreviewBottom.Visible = value != PreviewPositionEnum.Bottom;
            }
        }

        /// <summary>
        /// Height (below) or width (on the right) of the preview.
        /// </summary>
        public int PreviewSize
        {
            get { return previewSize; }
            set { previewSize = Math.Max(40, value); PreviewPosition = previewPosition; }
        }

        public bool LayoutSelectionCompressed
        {
            get { return _layoutSelectionCompressed; }
            set { setLayoutSelectionCompressed(value); }
        }

        private void btnPreviewBottom_Click(object sender, EventArgs e)
        {
            PreviewPosition = PreviewPositionEnum.Bottom;
        }

        private void btnPreviewRight_Click(object sender, EventArgs e)
        {
            PreviewPosition = PreviewPositionEnum.Right;
        }

        private void splPreview_SplitterMoved(object sender, SplitterEventArgs e)
        {
            previewSize = previewPosition == PreviewPositionEnum.Right ? pnlPreview.Width : pnlPreview.Height;
        }

        #endregion

        #region Layout of the panels

        /// <summary>
        /// With little height the paddings and headers shrink and the element's name moves to its tab.
        /// </summary>
        private void SetCondensedLayout(bool value)
        {
            if (normalLayoutSetting == null)
            {
                normalLayoutSetting = new ControlLayoutSetting();
                normalLayoutSetting.pnlRightMainPadding = pnlRightMain.Padding;
                normalLayoutSetting.pnlLayoutMainPadding = pnlLayoutMain.Padding;
                normalLayoutSetting.tabPage1Padding = tabPage1.Padding;
                normalLayoutSetting.panelSchemaMainPadding = panelSchemaMain.Padding;
                normalLayoutSetting.tpColorsPadding = tpColors.Padding;
                normalLayoutSetting.pnlLayoutMainHeight = pnlLayoutMain.Height;
                normalLayoutSetting.pnlElementSettingsNameHeight = pnlElementSettingsName.Height;
            }
            isCondensedLayout = value;
            SuspendLayout();
            try
            {
                pnlRightMain.Padding = value ? Padding.Empty : normalLayoutSetting.pnlRightMainPadding;
                pnlLayoutMain.Padding = value ? Padding.Empty : normalLayoutSetting.pnlLayoutMainPadding;
                tabPage1.Padding = value ? Padding.Empty : normalLayoutSetting.tabPage1Padding;
                panelSchemaMain.Padding = value ? Padding.Empty : normalLayoutSetting.panelSchemaMainPadding;
                tpColors.Padding = value ? Padding.Empty : normalLayoutSetting.tpColorsPadding;
                if (!_layoutSelectionCompressed)
                    pnlLayoutMain.Height = normalLayoutSetting.pnlLayoutMainHeight;
                pnlElementSettingsName.Visible = !value;
                if (!value)
                    tpElementSettings.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_ElementStylesTitle);
                else if (selectedCssElement != null)
                    tpElementSettings.Text = selectedCssElement.Description != string.Empty ? selectedCssElement.Description : selectedCssElement.Name;
            }
            finally
            {
                ResumeLayout(true);
            }
        }

        private void avGradientPanel2_Resize(object sender, EventArgs e)
        {
            pnlRightMain_Resize(sender, e);
        }

        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            pnlRightMain_Resize(sender, e);
        }

        /// <summary>
        /// Both sides of the element tree's splitter keep at least a quarter of the width.
        /// </summary>
        private void ensureCssSplitterDistance()
        {
            int width = cssSplitContainer.Width;
            if (width <= 0) return;
            int min = width / 4;
            if (cssSplitContainer.SplitterDistance < min) cssSplitContainer.SplitterDistance = min;
            else if (cssSplitContainer.SplitterDistance > width - min) cssSplitContainer.SplitterDistance = width - min;
        }

        private void panel10_Resize(object sender, EventArgs e)
        {
            ensureCssSplitterDistance();
        }

        private void cssSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ensureCssSplitterDistance();
        }

        private void panelCssLevels_Resize(object sender, EventArgs e)
        {
            ensureCssSplitterDistance();
        }

        private void panel11_Resize(object sender, EventArgs e)
        {
            if (tvLevels.SelectedNode != null) tvLevels.SelectedNode.EnsureVisible();
        }

        #endregion

        #region Element tree and list

        public void SelectParent()
        {
            if (tvLevels.SelectedNode != null && tvLevels.SelectedNode.Parent != null)
                tvLevels.SelectedNode = tvLevels.SelectedNode.Parent;
        }

        private void btnSelectParent_Click(object sender, EventArgs e)
        {
            SelectParent();
        }

        private void btnSelectParent_EnabledChanged(object sender, EventArgs e)
        {
            btnSelectParent.Visible = btnSelectParent.Enabled;
        }

        /// <summary>
        /// Nodes are drawn as the tree draws them, in the colour of their state (red own value, blue unsaved).
        /// </summary>
        private void tvLevels_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Entering a control by hand cancels a pending move of the focus to the editor.
        /// </summary>
        private void tvLevels_Enter(object sender, EventArgs e)
        {
            timer1.Enabled = false;
        }

        private void cbSelCss_Enter(object sender, EventArgs e)
        {
            timer1.Enabled = false;
        }

        /// <summary>
        /// Enter moves to the selected element's editor, Backspace to the parent.
        /// </summary>
        private void tvLevels_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Control editor = activeCssInstance != null && activeCssInstance.Instance != null ? (Control)activeCssInstance.Instance.Control : activeGroupCssControl;
                if (editor == null && lvElements.Visible) editor = lvElements;
                if (editor != null) editor.Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Back)
            {
                SelectParent();
                e.Handled = true;
            }
        }

        private void tvLevels_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Back)
                e.Handled = true;
        }

        private void cbSelCss_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLock == 0 && _initialized)
                ParseAndShowCSSXmlElements();
        }

        /// <summary>
        /// An item of a level's list of elements selects its node in the tree.
        /// </summary>
        private void lvElements_Click(object sender, EventArgs e)
        {
            if (lvElements.SelectedItems.Count > 0 && lvElements.SelectedItems[0].Tag is TreeNode)
                tvLevels.SelectedNode = (TreeNode)lvElements.SelectedItems[0].Tag;
        }

        private void lvElements_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                lvElements_Click(sender, EventArgs.Empty);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Back)
            {
                tvLevels.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves the focus to the control lazyFocus asked for.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            Control control = timer1.Tag as Control;
            timer1.Tag = null;
            if (control != null && !control.IsDisposed && control.Visible && control.CanFocus)
                control.Focus();
        }

        #endregion

        #region Skins and pictures

        private void lbSkins_SelectedValueChanged(object sender, EventArgs e)
        {
            tsDeleteSkin.Enabled = tsCloneSkin.Enabled = lbSkins.SelectedItem != null;
        }

        /// <summary>
        /// The group buttons show one group of the schema's pictures at a time.
        /// </summary>
        private void SelectImageGroup(ToolStripButton button)
        {
            selectedButton = button;
            foreach (ToolStripButton groupButton in imageGroupButtons)
                groupButton.Checked = groupButton == button;
        }

        private void btnMerchantImgs_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button == null || !imageGroupButtons.Contains(button))
                button = selectedButton ?? btnMerchantImgs;
            SelectImageGroup(button);
            LoadImages();
        }

        /// <summary>
        /// The selected group's button stays pressed.
        /// </summary>
        private void btnMerchantImgs_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == selectedButton && !selectedButton.Checked)
                selectedButton.Checked = true;
        }

        private void lbImages_DoubleClick(object sender, EventArgs e)
        {
            if (lbImages.SelectedItem != null && !ReadOnly)
                btnChangeImage_Click(sender, e);
        }

        #endregion

        #region Stylesheet commands

        /// <summary>
        /// Double-click on the stylesheet toolbar shows or hides the administrators' menu.
        /// </summary>
        private void tsColors_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            tsCssAdministration.Visible = !tsCssAdministration.Visible;
        }

        /// <summary>
        /// Loads a stylesheet file into the selected layout of the schema (it replaces the schema's styles when it
        /// differs from them); saved with the schema.
        /// </summary>
        private void btnImportCss_Click(object sender, EventArgs e)
        {
            if (!SelectedLayout.HasValue || ReadOnly) return;
            if (!CanEditActualSchema())
            {
                DoCloneActualSchema();
                if (!CanEditActualSchema()) return;
            }
            openFileDialog.Filter = InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.lblCssFilter);
            openFileDialog.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(1537);
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            string css = LoadTextFile(openFileDialog.FileName);
            if (CurrentCssParser.ImportData(css))
            {
                ParseAndShowCSSXmlElements();
                ParseCSSOptions();
                btnSave.Enabled = true;
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1538),
                    string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1539), Path.GetFileName(openFileDialog.FileName)),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (CurrentCssParser.LastError != null)
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2450), CurrentCssParser.LastError.Message,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Copies the selected layout's changes (but the widths and spacings, disabledElementsForCopy) into the
        /// other layouts of the schema.
        /// </summary>
        private void tsAdminUpdateOtherLayouts_Click(object sender, EventArgs e)
        {
            if (!SelectedLayout.HasValue || !CanEditActualSchema()) return;
            EnhCSSParser source = CurrentCssParser;
            string sourceFile = getLayoutCssFileName(SelectedLayout.Value);
            foreach (Layout layout in ((Schema)cbSchemata.SelectedItem).LayoutIdentifiers)
            {
                string file = getLayoutCssFileName(layout);
                if (layout == SelectedLayout.Value || file == sourceFile || string.IsNullOrEmpty(file)) continue;
                if (!cssParsers.ContainsKey(file))
                    LoadLayoutCssFromDatabase(layout);
                getCssParser(layout).ApplyChanges(source.GetDifRules(), source.GetDifStyles(null, disabledElementsForCopy, false), true);
            }
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Drops the schema's own values of the elements its element tree does not describe.
        /// </summary>
        private void tsAdminRemoveChangesOfUndefined_Click(object sender, EventArgs e)
        {
            if (!SelectedLayout.HasValue || !CanEditActualSchema()) return;
            EnhCSSParser parser = CurrentCssParser;
            Dictionary<string, bool> defined = new Dictionary<string, bool>();
            foreach (CssXmlElement element in getConfigElements(parser))
                if (!element.IsLevel && element.StyleName != null)
                    foreach (string styleName in element.StyleName.Split(','))
                        defined[styleName.Trim() + "|" + element.ElementName] = true;
            bool changed = false;
            foreach (BaseStyle style in parser.GetDifStyles())
                foreach (BaseElement element in style.Elements)
                    if (!defined.ContainsKey(style.Name + "|" + element.Name))
                    {
                        parser.DeleteElement(style.Name, element.Name);
                        changed = true;
                    }
            if (changed)
            {
                ParseAndShowCSSXmlElements();
                btnSave.Enabled = true;
            }
        }

        /// <summary>
        /// Makes the selected layout's stylesheet, with the schema's changes, the original the schema's copies
        /// derive from (stored as the original file of the layout).
        /// </summary>
        private void tsAdminSetChangesAsDefault_Click(object sender, EventArgs e)
        {
            if (!SelectedLayout.HasValue || ReadOnly) return;
            string originalFile = GetActiveLayoutoOriginalCssFileName();
            if (string.IsNullOrEmpty(originalFile)) return;
            EnhCSSParser parser = CurrentCssParser;
            string css = parser.ExportCss();
            writeCssFile(originalFile, css);
            string ownFile = GetActiveLayoutCssFileName();
            if (ownFile != originalFile)
                writeCssFile(ownFile, "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css></css>*/");
            cssParsers.Remove(ownFile);
            cachedCssParser = null;
            LoadLayoutCssFromDatabase();
        }

        private void menuRemoveImportDirektives_Click(object sender, EventArgs e)
        {
            if (!SelectedLayout.HasValue || !CanEditActualSchema()) return;
            CurrentCssParser.RemoveGoogleImportRules(false);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Forgets the schema's own (web) fonts and their imports.
        /// </summary>
        private void menuRemoveOwnFonts_Click(object sender, EventArgs e)
        {
            if (!SelectedLayout.HasValue || !CanEditActualSchema()) return;
            OwnFontFamilies.Clear();
            OwnFontFamilies.HasChanges = true;
            CurrentCssParser.RemoveGoogleImportRules(false);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Administrators' check of the element tree against the stylesheet: every element whose style or value
        /// differs from its description is listed with the reason.
        /// </summary>
        private void CheckXmlElements()
        {
            List<CssXmlElement> problems = new List<CssXmlElement>();
            XmlDocument xdoc = new XmlDocument();
            try
            {
                xdoc.LoadXml(CurrentCssParser.ConfigXMLInnerText.Trim());
            }
            catch (XmlException)
            {
                return;
            }
            foreach (XmlNode level in xdoc.SelectNodes("css/levels/level"))
                ProcessCssLevel(level, null, problems, checkCssElementHandler, null);
            StringBuilder report = new StringBuilder();
            foreach (CssXmlElement element in problems)
                if (!element.IsLevel && !element.IsGroupSetting)
                    report.AppendFormat("<B>{0}</B> {1} {2}: {3}<BR>", element.Name, element.StyleName, element.ElementName, element.ProcessingRemark);
            StandardHTMLDialog.Show(tsCssAdministration.Text, report.Length > 0 ? report.ToString() : "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The elements the stylesheet's element tree describes.
        /// </summary>
        private List<CssXmlElement> getConfigElements(EnhCSSParser parser)
        {
            List<CssXmlElement> list = new List<CssXmlElement>();
            XmlDocument xdoc = new XmlDocument();
            try
            {
                xdoc.LoadXml(parser.ConfigXMLInnerText.Trim());
            }
            catch (XmlException)
            {
                return list;
            }
            GetElementsFromLevel(xdoc.SelectNodes("css/levels/level"), null, list);
            return list;
        }

        /// <summary>
        /// Writes the colour variables into the schema's Common.xml (/data/variables) and re-evaluates the
        /// stylesheet's values over them.
        /// </summary>
        private void updateColorVariablesInSchema()
        {
            Schema schema = cbSchemata.SelectedItem as Schema;
            if (schema == null || !CanEditActualSchema()) return;
            XmlDocument doc = new XmlDocument();
            string text = loadSelectedSchemaCommonXmlFile();
            try
            {
                if (!string.IsNullOrEmpty(text)) doc.LoadXml(text);
            }
            catch (XmlException)
            {
                doc = new XmlDocument();
            }
            XmlNode data = doc.SelectSingleNode("/data");
            if (data == null)
            {
                doc.RemoveAll();
                data = doc.AppendChild(doc.CreateElement("data"));
            }
            XmlNode variables = data.SelectSingleNode("variables");
            if (variables == null)
                variables = data.AppendChild(doc.CreateElement("variables"));
            foreach (XmlNode node in variables.SelectNodes("colorvariable"))
                variables.RemoveChild(node);
            if (_colorVariables != null)
                foreach (DerivedNamedColor color in _colorVariables)
                    variables.AppendChild(color.SaveToXml(doc));
            writeCssFile(schema.Directory + "/" + "Common.xml", doc.OuterXml);
            if (SelectedLayout.HasValue && CurrentCssParser.UpdateValuesByVariables(getPredefinedColorsAsCssVariables(_colorVariables, true)))
            {
                ParseAndShowCSSXmlElements();
                btnSave.Enabled = true;
            }
        }

        /// <summary>
        /// Writes a file of the schema into the SQL file system (level of the stylesheets, sub-level the hash of
        /// "directory/file").
        /// </summary>
        private void writeCssFile(string fileName, string text)
        {
            int key = fileName.GetHashCodeInvariant();
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, key);
            if (cssSQLFileSystem.Files.Count == 0)
                cssSQLFileSystem.CreateFile(SQLLevels.LevelDirectory, key);
            SQLFile file = cssSQLFileSystem.Files[0];
            file.OriginalExtension = Path.GetExtension(fileName);
            file.OriginalFileName = Path.GetFileNameWithoutExtension(fileName);
            file.AssignDataFromArray(Encoding.UTF8.GetBytes(text));
            cssSQLFileSystem.ApplyChanges();
        }

        #endregion
    }
}
