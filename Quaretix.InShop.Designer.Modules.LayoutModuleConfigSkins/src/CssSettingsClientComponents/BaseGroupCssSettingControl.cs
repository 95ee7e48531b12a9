/*
 * Builds a settings panel for one grouped CSS element. For each grouped element it picks a client
 * component type from this assembly by attribute, places the component in the main panel, a tab
 * page or a two-column table cell, loads its value from the CSS parser, and tracks it. The control
 * then acts as the parent window of those components: it forwards saves and preview requests
 * upward and recolors labels by save state. Prepare must run after CssParser, ParentWindow,
 * MainCssXmlElement and the color and font lists are set, since building reads them; a lock
 * counter mutes previews while building.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.ValleTra.Misc.Profiling;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Implements ICssSettingsParentWindow so each created component gets this control as its
    /// ParentWindow; most members of that interface relay to this control's own ParentWindow.
    /// </summary>
    public class BaseGroupCssSettingControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Only the tab named "position" (any case) gets TwoColumns, per getPageLayout; every other
        /// tab is OneColumn.
        /// </summary>
        public enum PageLayoutEnum { OneColumn, TwoColumns}

        private string _elementName;
        private string[] _nextElements;
        private string[] _allowedValues;
        /// <summary>
        /// Declared but not assigned anywhere in this class.
        /// </summary>
        ICssSettingsClientComponent _mainControl;
        /// <summary>
        /// Filled in step with _cssComponents by createCssControls, in grouped-element order; that
        /// order drives the order of the CSS text produced by getAllCss.
        /// </summary>
        List<ICssSettingsClientComponent> _cssControls;
        /// <summary>
        /// Each entry pairs a component with its optional label and its CssXmlElement; SaveCssValue
        /// and UpdateSaveState search this list to recolor labels.
        /// </summary>
        List<CssClientComponentInstance> _cssComponents;
        bool _transparentEnabled = false;
        /// <summary>
        /// Nesting counter rather than a flag, so nested lock/unlock pairs only re-enable previews
        /// when the outermost unlock runs.
        /// </summary>
        int eventsLock = 0;

        private bool eventsLocked()
        {
            return this.eventsLock > 0;
        }

        private void lockEvents()
        {
            this.eventsLock++;
        }
        private void unlockEvents()
        {
            // Never lets the counter drop below zero, so an extra unlock is harmless.
            if (this.eventsLock > 0) this.eventsLock--;
        }

        public EnhCSSParser CssParser { get; set; }
        public ICssSettingsParentWindow ParentWindow { get; set; }
        public CssXmlElement MainCssXmlElement { get; set; }
        public DesignerInfrastructure Infrastructure { get; set; }
        public ListWebFontFamilyList OwnFontFamilies { get; set; }
        public NamedColorList CustomColors { get; set; }
        public List<DerivedNamedColor> PredefinedColors { get; set; }

        public BaseGroupCssSettingControl()
        {
            InitializeComponent();
            this._cssControls = new List<ICssSettingsClientComponent>();
            this._cssComponents = new List<CssClientComponentInstance>();
        }

        /// <summary>
        /// Pushes one allowed-values array to every enumeration component; other component kinds
        /// are skipped.
        /// </summary>
        private void setAllowedValues(string[] values)
        {
            foreach (ICssSettingsClientComponent c in this._cssControls)
            {
                if (c is ICssEnumerationSettingComponent)
                {
                    ICssEnumerationSettingComponent comp = c as ICssEnumerationSettingComponent;
                    comp.AllowedValues = values;
                }
            }
        }

        /// <summary>
        /// Sets the transparent option on every color component only.
        /// </summary>
        private void setTransparentEnabled(bool value)
        {
            foreach (ICssSettingsClientComponent c in this._cssControls)
            {
                if (c is ICssColorSettingComponent)
                {
                    ICssColorSettingComponent comp = c as ICssColorSettingComponent;
                    comp.TransparentEnabled = value;
                }
            }
        }

        /// <summary>
        /// Returns distinct element names, in first-seen order, from components whose ElementName
        /// differs from _elementName, plus all OtherElements of group components. The dictionary
        /// only deduplicates; the list keeps order.
        /// </summary>
        private string[] getOtherElements()
        {
            List<string> list = new List<string>();
            Dictionary<string, bool> dict = new Dictionary<string, bool>();
            foreach (ICssSettingsClientComponent c in this._cssControls)
            {
                if (c.ElementName != this._elementName && !dict.ContainsKey(c.ElementName))
                {
                    dict.Add(c.ElementName, true);
                    list.Add(c.ElementName);
                }
                if (c is ICssGroupSettingsClientComponent)
                {
                    ICssGroupSettingsClientComponent comp = c as ICssGroupSettingsClientComponent;
                    foreach (string s in comp.OtherElements)
                    {
                        if (!dict.ContainsKey(s))
                        {
                            dict.Add(s, true);
                            list.Add(s);
                        }
                    }
                }
            }
            return list.ToArray();
        }


        private string[] getFontUrls()
        {
            return this.mergeProperty<ICssFontFamilySettingsClientComponent>("FontUrls");
        }

        /// <summary>
        /// Merges a string-collection property of every component of type T by reflection.
        /// GetProperty only matches a public property with that name whose type is
        /// IEnumerable&lt;string&gt;, so components lacking it are skipped. Values are deduplicated
        /// in first-seen order, e.g. ["a","b"] and ["b","c"] give ["a","b","c"].
        /// </summary>
        private string[] mergeProperty<T>(string property) where T : class
        {
            List<string> list = new List<string>();
            Dictionary<string, bool> dict = new Dictionary<string, bool>();
            foreach (ICssSettingsClientComponent c in this._cssControls)
            {
                if (c is T)
                {
                    T obj = c as T;
                    System.Reflection.PropertyInfo pi = obj.GetType().GetProperty(property, typeof(IEnumerable<string>));
                    if (pi != null)
                    {
                        IEnumerable<string> value = pi.GetValue(obj, null) as IEnumerable<string>;
                        foreach (string s in value)
                        {
                            if (!dict.ContainsKey(s))
                            {
                                dict.Add(s, true);
                                list.Add(s);
                            }
                        }
                    }
                }
            }
            return list.ToArray();
        }

        private CssClientComponentInstance createClientComponentInstance(CssXmlElement selectedElement, Panel mainContainer)
        {
            // Throws when no component type is registered for the element name, which aborts
            // building of the whole group.
            Type t = GetCssClientComponentType(selectedElement.ElementName);
            Panel container = mainContainer;
            if (t == null) throw new Exception("Unsupported element: " + selectedElement.ElementName);
            CssClientComponentInstance result = new CssClientComponentInstance();
            Point pt = Point.Empty;
            using (Profiler.Profile(this, "Activator.CreateInstance", t.ToString()))
            {
                result.Instance = (ICssSettingsClientComponent)Activator.CreateInstance(t);
            }
            // In a two-column table, each component is wrapped in its own panel placed in the next
            // free cell, and the label and control go into that panel rather than the table.
            if (mainContainer is TableLayoutPanel)
            {
                container = createNextTablePanel(mainContainer as TableLayoutPanel, result.Instance.Control);
            }
            string mainContainerName = string.Empty;
            if (mainContainer is TabPage)
            {
                mainContainerName = (mainContainer as TabPage).Text;
            }
            // The underlined label is skipped when it would repeat the main element's ElementName
            // or the tab caption; only labeled entries later show save-state colors.
            if (!string.IsNullOrEmpty(selectedElement.Name) && selectedElement.Name != this.MainCssXmlElement.ElementName && selectedElement.Name != mainContainerName)
            {
                UnderlineLabel label = new UnderlineLabel();
                result.Label = label;
                label.Text = selectedElement.Name;
                label.GradientStartColor = Color.Gray;
                label.GradientEndColor = Color.LightGray;
                label.Dock = DockStyle.Top;
                this.addToContainer(container, label, pt);
                // With Dock.Top, BringToFront moves the control to the front of the z-order, which
                // WinForms docks last, so each new label or control stacks below the ones added
                // before it.
                label.BringToFront();
                label.Margin = new Padding(0, 15, 0, 0);
                label.Height = 24;
                label.TextAlign = ContentAlignment.BottomLeft;
                label.LineStartTop = 22;
            }
            result.Instance.Control.Dock = DockStyle.Top;
            result.Instance.Control.BackColor = this.BackColor;
            addToContainer(container, result.Instance.Control, pt);
            result.Instance.Control.BringToFront();
            result.Instance.Control.AutoScroll = true;
            result.Instance.Infrastructure = InstanceInfo.Infrastructure;
            result.ElementID = selectedElement.ElementName;
            // Setting ParentWindow to this routes the component's saves and preview requests
            // through SaveCssValue and ShowPreview here.
            result.Instance.ParentWindow = this;
            result.Instance.ElementName = selectedElement.ElementName;
            result.Instance.UpdateGUI();
            return result;
        }

        private void addToContainer(Panel container, Control control, Point positionInTable)
        {
            container.Controls.Add(control);
        }

        /// <summary>
        /// Picks a cell for the component's wrapper panel, 25 pixels taller than the control to
        /// leave room for a label. A control wider than half the table spans both columns; if the
        /// free cell is in column 1, a new row is added and the panel starts at column 0. Example:
        /// table width 400, control width 250 &gt; 200, free cell (1,0) gives the panel at (0,1)
        /// with span 2.
        /// </summary>
        private Panel createNextTablePanel(TableLayoutPanel tableLayout, Control control)
        {
            Point pt = getNextFreeTablePosition(tableLayout);
            Panel panel = new Panel();
            panel.Width = control.Width;
            panel.Height = control.Height + 25;
            int columnSpan = 1;
            if (control.Width > (tableLayout.Width / 2))
            {
                if (pt.X > 0)
                {
                    pt.X = 0;
                    pt.Y++;                    
                    tableLayout.RowStyles.Add(new RowStyle());
                    tableLayout.RowCount++;
                }
                columnSpan = 2;
            }
            tableLayout.Controls.Add(panel,pt.X,pt.Y);
            if (columnSpan > 1)
                tableLayout.SetColumnSpan(panel, columnSpan);
            return panel;             
        }

        /// <summary>
        /// Scans rows then columns for the first empty cell, jumping past cells covered by a
        /// multi-column span. When the table is full it appends a row and returns its first cell.
        /// </summary>
        private Point getNextFreeTablePosition(TableLayoutPanel tableLayout)
        {
            for (int row = 0; row < tableLayout.RowCount; row++)
            {
                for (int col = 0; col < tableLayout.ColumnCount; col++)
                {
                    Control ctrl = tableLayout.GetControlFromPosition(col, row);                    
                    if (ctrl == null)
                    {
                        return new Point(col, row);
                    }
                    else
                    {
                        int columnSpan = tableLayout.GetColumnSpan(ctrl);
                        if (columnSpan>1)
                        {
                            // The loop's own increment adds the last step, so a span of 2 moves
                            // col from 0 to 2 and leaves the row.
                            col = col + (columnSpan - 1);
                        }
                    }

                }
            }
            
            tableLayout.RowStyles.Add(new RowStyle());
            tableLayout.RowCount++;
            return new Point(0, tableLayout.RowCount - 1);            
        }

        /// <summary>
        /// Copies element metadata into the component before reading values, because the component
        /// kinds below rely on StyleName, ElementName and DefaultValue already being set.
        /// </summary>
        private void showCssClientComponentInstance(CssXmlElement selectedElement, CssClientComponentInstance instance)
        {
            instance.XmlElement = selectedElement;
            instance.Instance.DefaultValue = selectedElement.DefaultValue;
            instance.Instance.StyleName = selectedElement.StyleName;
            instance.Instance.ElementName = selectedElement.ElementName;
            instance.Instance.CssXmlElement = selectedElement;
            bool isColorControl = instance.Instance is ICssColorSettingComponent;
            if(instance.Instance is ICssFontFamilySettingsClientComponent)
            {
                ICssFontFamilySettingsClientComponent fc = instance.Instance as ICssFontFamilySettingsClientComponent;
                fc.OwnFontFamilies = this.OwnFontFamilies;                
            }
            // The value is read from the parser with the element's default as fallback; color
            // components receive it only at the end, after their color lists and options are set.
            string value = CssParser.GetElementData(selectedElement.StyleName, selectedElement.ElementName, selectedElement.DefaultValue,true);
            if (!isColorControl)
                instance.Instance.Value = value;
            // Group components cover several CSS properties. Each one may take its own default
            // from an XML attribute named "defaultvalue-" plus the property name, e.g.
            // "defaultvalue-border-color", trimmed.
            if (instance.Instance is ICssGroupSettingsClientComponent)
            {
                ICssGroupSettingsClientComponent group = instance.Instance as ICssGroupSettingsClientComponent;
                foreach (string elementName in group.OtherElements)
                {
                    String dv = string.Empty;
                    if (selectedElement.XmlNode!=null && selectedElement.XmlNode.Attributes["defaultvalue-" + elementName] != null)
                        dv = selectedElement.XmlNode.Attributes["defaultvalue-" + elementName].Value.Trim();
                    string elementValue = CssParser.GetElementData(selectedElement.StyleName,elementName, dv, true);
                    group.SetElementValue(elementName, elementValue);
                    // A default is only handed to the group when the attribute gave one; the
                    // parser lookup above still runs with an empty default.
                    if(!string.IsNullOrEmpty(dv))
                        group.SetElementDefaultValue(elementName, dv);
                }
            }
            if (isColorControl)
            {
                ICssColorSettingComponent cc = instance.Instance as ICssColorSettingComponent;
                cc.CustomColors = this.CustomColors;
                cc.PredefinedColors = this.PredefinedColors;
                cc.TransparentEnabled = this.getTransparentColorEnabled(selectedElement.ElementName);
                BaseStyle cstyle = this.CssParser.GetStyle(selectedElement.StyleName);
                if (cstyle != null)
                {
                    List<BaseElement> csp = cstyle.GetElements(selectedElement.ElementName);
                    if (csp.Count > 1)
                    {
                        for (int i = csp.Count - 1; i > 0; i--)
                        {
                            if (ColorCssValue.isColor(csp[i].RawValue) || ColorCssValue.ContainsColor(csp[i].RawValue))
                            {
                                if (string.IsNullOrEmpty(csp[i].SourceValue))
                                    instance.Instance.Value = csp[i].RawValue;
                                else 
                                    instance.Instance.Value = csp[i].SourceValue;
                                break;
                            }
                        }
                    }
                }
                cc.AutoEnabled = selectedElement.AutoEnabled;
                instance.Instance.Value = value;
            }
            // Enumeration components get the allowed values defined on the XML element.
            if (instance.Instance is ICssEnumerationSettingComponent)
            {
                ICssEnumerationSettingComponent comp = instance.Instance as ICssEnumerationSettingComponent;
                comp.AllowedValues = selectedElement.AllowedValues;
            }
            // BeforeControlShow runs before the control is made visible, and the label color is
            // set last once the value is in place.
            instance.Instance.BeforeControlShow();
            instance.Instance.Control.Visible = true;
            showChangeState(instance);
        }

        /// <summary>
        /// Case-sensitive exact match, so only "background-color" and "background" allow
        /// transparent colors.
        /// </summary>
        private bool getTransparentColorEnabled(string elementName)
        {
            if (elementName == "background-color" || elementName == "background")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rescans every type of this assembly on each call. A match must be public, non-abstract,
        /// implement ICssSettingsClientComponent, and carry a CssElementIdentifier whose
        /// comma-separated ComponentID holds the name, trimmed and case-insensitive. Example:
        /// ComponentID "color, background-color" matches "Background-Color". The first match in
        /// GetTypes order wins, and null means unsupported.
        /// </summary>
        private Type GetCssClientComponentType(string elementName)
        {
            Type[] types = this.GetType().Assembly.GetTypes();
            foreach (Type t in types)
            {
                if (t.IsPublic && !t.IsAbstract)
                    if (t.GetInterface(typeof(ICssSettingsClientComponent).FullName) != null)
                    {
                        object[] attrs = t.GetCustomAttributes(typeof(CssElementIdentifier), false);
                        foreach (CssElementIdentifier id in attrs)
                        {
                            string[] splitted = id.ComponentID.Split(new char[] { ',', }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in splitted)
                                if (string.Compare(s.Trim(), elementName, true) == 0) return t;
                        }
                    }
            }
            return null;
        }

        private void createCssControls()
        {
            // Without grouped elements nothing is built, and the lists stay empty.
            if (this.MainCssXmlElement == null || this.MainCssXmlElement.GroupedElements == null) return;
            this.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            try
            {
                Panel tabLayout = this.mainPanel;
                List<string> tabNames = getTabNames();
                // Tabs are shown when there are several distinct tab names, or one that is not
                // "main" in any case; otherwise every component goes into mainPanel and the tab
                // control stays hidden.
                bool hasTabPage = tabNames.Count > 1 || (tabNames.Count == 1 && !string.IsNullOrEmpty(tabNames[0]) && tabNames[0].ToLower() != "main");
                this.mainTabControl.Visible = hasTabPage;
                Panel lastContainer = null;
                bool mainContainerUsed = false;
                foreach (CssXmlElement elm in this.MainCssXmlElement.GroupedElements)
                {
                    if (hasTabPage)
                    {
                        // With tabs, elements that have no tab name fall back to the general page.
                        tabLayout = this.mainPage;
                    }
                    if (hasTabPage && !string.IsNullOrEmpty(elm.TabName))
                    {
                        tabLayout = getTabPageContainer(elm.TabName);
                    }


                    tabLayout.Visible = true;                    
                    // Records whether any component landed on the general page, directly or in a
                    // table on it, so an unused general page can be removed at the end.
                    if (tabLayout == this.mainPage || tabLayout.Parent == mainPage)
                        mainContainerUsed = true;
                    // Layout is suspended once per run of consecutive elements in the same
                    // container, and the previous container resumes when the target changes, so
                    // mixing tabs suspends and resumes a page more than once.
                    if (tabLayout != lastContainer)
                        tabLayout.SuspendLayout();
                    CssClientComponentInstance instance = this.createClientComponentInstance(elm, tabLayout);
                    this._cssComponents.Add(instance);
                    this._cssControls.Add(instance.Instance);
                    tabLayout.AutoScroll = true;
                    this.showCssClientComponentInstance(elm, instance);
                    if (tabLayout != lastContainer && lastContainer != null)
                        lastContainer.ResumeLayout(true);
                    lastContainer = tabLayout;
                }
                if (lastContainer != null)
                    lastContainer.ResumeLayout(true);
                // Removes the general page only when tabs are shown and no component used it.
                if (!mainContainerUsed && this.mainTabControl.Visible)
                {
                    this.mainTabControl.TabPages.Remove(mainPage);
                }
            }
            finally
            {
                this.mainTabControl.ResumeLayout(true);
                this.ResumeLayout(false);
                this.PerformLayout();
            }            
        }

        /// <summary>
        /// Looks up a localized string under this control's Name plus "." plus key, e.g.
        /// "BaseGroupCssSettingControl.MainTabPage"; an empty result or a missing Infrastructure
        /// returns defValue.
        /// </summary>
        private string getText(string key, string defValue)
        {
            if (this.Infrastructure != null)
            {
                string s = this.Infrastructure.LanguageManager.GetString(this.Name + "." + key);
                if ( !string.IsNullOrEmpty(s)) return s;
            }
            return defValue;
        }

        /// <summary>
        /// Two-column tabs get a 1-row, 2-column table on first use and reuse it later. If the page
        /// already holds controls but no table, the page itself is returned and components stack in
        /// one column.
        /// </summary>
        private Panel getTabPageContainer(string tabName)
        {
            TabPage page = getTabPage(tabName);
            PageLayoutEnum layout = getPageLayout(tabName);
            if (layout == PageLayoutEnum.OneColumn) return page;
            else if (page.Controls.Count > 0)
            {
                TableLayoutPanel table = findTableLayoutPanel(page);
                if (table != null)
                {
                    return table;
                }
                else
                {
                    return page;
                }
            }
            else
            {
                TableLayoutPanel layoutTable = new TableLayoutPanel();                
                layoutTable.RowCount = 1;
                layoutTable.ColumnCount = 2;
                page.Controls.Add(layoutTable);
                layoutTable.Dock = DockStyle.Fill;
                return layoutTable;
            }
        }

        private TableLayoutPanel findTableLayoutPanel(TabPage page)
        {
            foreach (Control c in page.Controls)
            {
                if (c is TableLayoutPanel) return c as TableLayoutPanel; 
            }
            return null;
        }

        private PageLayoutEnum getPageLayout(string tabName)
        {
            if (tabName.ToLower() == "position") return PageLayoutEnum.TwoColumns;
            return PageLayoutEnum.OneColumn;
        }

        /// <summary>
        /// "main" is matched case-sensitively to the general page. Other tabs are found by Name or
        /// created with a localized caption under the key "TabPage." plus the name, falling back to
        /// the raw name.
        /// </summary>
        private TabPage getTabPage(string name)
        {
            if (name == "main") return mainPage;
            else
            {
                foreach (TabPage tb in this.mainTabControl.TabPages)
                {
                    if (tb.Name == name)
                    {
                        return tb;
                    }
                }
                TabPage tab = new TabPage(getText("TabPage." + name, name));
                tab.Name = name;
                tab.Padding = new Padding(3, 10, 3, 3);
                this.mainTabControl.TabPages.Add(tab);
                return tab;
            }            
        }

        /// <summary>
        /// Collects distinct non-empty tab names in the order the grouped elements first use them.
        /// </summary>
        private List<string> getTabNames()
        {
            List<string> result = new List<string>();
            Dictionary<string, bool> dict = new Dictionary<string, bool>();
            foreach (CssXmlElement elm in this.MainCssXmlElement.GroupedElements)
            {
                if (!string.IsNullOrEmpty(elm.TabName) && !dict.ContainsKey(elm.TabName)) 
                {
                    result.Add(elm.TabName);
                    dict.Add(elm.TabName, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Requires Infrastructure to be set, since it is dereferenced without a check; the general
        /// tab caption falls back to the literal shown here.
        /// </summary>
        internal void UpdateGUI()
        {
            this.Infrastructure.LanguageManager.LocalizeControl(this);
            this.mainPage.Text = this.getText("MainTabPage","Obecné");
        }

        /// <summary>
        /// Events are locked while building so any preview request reaching this control during
        /// component setup returns at once; a single preview is then shown after unlocking. The
        /// finally block keeps the counter balanced if building throws.
        /// </summary>
        internal void Prepare()
        {
            this.lockEvents();
            try
            {
                this.createCssControls();
            }
            finally
            {
                this.unlockEvents();
            }
            this.ShowPreview(string.Empty);
        }

        /// <summary>
        /// Matches by reference to the CssXmlElement assigned in showCssClientComponentInstance;
        /// null if none.
        /// </summary>
        private CssClientComponentInstance getClientComponentInstance(CssXmlElement cssXmlElement)
        {
            foreach (CssClientComponentInstance instance in this._cssComponents)
            {
                if (instance.XmlElement == cssXmlElement) return instance;
            }
            return null;
        }
        #region ICssSettingsParentWindow Members
        /// <summary>
        /// Returns the parent window's parser, not the CssParser property of this control, and null
        /// when there is no parent.
        /// </summary>
        public EnhCSSParser Parser
        {
            get 
            {
                if (this.ParentWindow != null)
                    return this.ParentWindow.Parser;
                else
                    return null;
            }
        }

        /// <summary>
        /// Forwards the save to the parent window first, then refreshes the label color of the
        /// matching component.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender)
        {
            this.ParentWindow.SaveCssValue(sender);
            CssClientComponentInstance instance = this.getClientComponentInstance(sender.CssXmlElement);
            if (instance != null)
            {
                this.showChangeState(instance);
            }
        }

        /// <summary>
        /// Only labeled components are recolored: red when the parser element is Saved, blue when
        /// Changed and the current schema exists and is not built-in, otherwise this control's
        /// ForeColor. Requires ParentWindow to be set.
        /// </summary>
        private void showChangeState(CssClientComponentInstance instance)
        {
            CssXmlElement element = instance.XmlElement;
            bool showChangedState = false;
            if (this.ParentWindow.ActualSchema != null && !this.ParentWindow.ActualSchema.ISObject.BuiltIn) showChangedState = true;
            if (instance.Label != null)
            {
                BaseElement elem = this.CssParser.GetElement(element.StyleName, element.ElementName);
                if (elem != null)
                {
                    Color col = this.ForeColor;
                    if (elem.ElementState == ElementStateEnum.Saved)
                        col = Color.Red;
                    else if (showChangedState && elem.ElementState == ElementStateEnum.Changed)
                        col = Color.Blue;
                    instance.Label.ForeColor = col;
                }
            }
        }

        /// <summary>
        /// Returns false while events are locked; otherwise it returns whatever the parent returns,
        /// where true means the parent handled the preview itself.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement)
        {
            if (this.eventsLocked()) return false;
            return this.ParentWindow.ShowPreview(cssXmlElement);
        }

        /// <summary>
        /// First offers the main element to the parent; only when the parent declines is HTML built
        /// here. With element preview code, the "[styles]" placeholder is replaced by the base
        /// rules, the rules of all selectors and their ancestors, and this group's current CSS with
        /// selectors. Without it, generic preview HTML is generated from the unwrapped CSS and
        /// flags derived from which properties are present.
        /// </summary>
        public void ShowPreview(string htmlCode)
        {
            if (this.eventsLocked()) return;
            if (this.ShowPreview(this.MainCssXmlElement)) return;
            string allowedStyles = this.getBasicCssStyles();
            string allCss = string.Empty;
            string previewCode = this.MainCssXmlElement.GetPreviewCode();
            if (!string.IsNullOrEmpty(previewCode))
            {
                string allStyles = this.getAllCssStylesWithParents();
                allCss = this.getAllCss(true, true);
                string allStylesString = allowedStyles + "\n" + allStyles + "\n" + allCss;
                previewCode = previewCode.Replace(@"[styles]", allStylesString);
            }
            else
            {
                allCss = this.getAllCss(false, true);
                bool showBox = this.getIsBoxProperty();
                bool showTransform = this.getIsBoxTransform();
                bool showText = this.getIsTextProperty() || this.getIsBoxPadding();
                string styleName = this.MainCssXmlElement.StyleName;
                // When the main element has no style name, the first grouped element's style name
                // picks the text tag.
                if (string.IsNullOrEmpty(styleName) && this.MainCssXmlElement.GroupedElements!=null && this.MainCssXmlElement.GroupedElements.Count > 0)
                    styleName = this.MainCssXmlElement.GroupedElements[0].StyleName;
                string textTag = this.getTextTag(styleName);
                bool bold = false;
                // Heading tags are previewed in bold.
                if (textTag.StartsWith("h"))
                    bold = true;
                previewCode = HTMLPreviewCodeGenerator.GenerateCommonCode(allowedStyles, allCss, showBox, showTransform, showText, bold, textTag, string.Empty, string.Empty);
            }
            if (this.ParentWindow != null)
                this.ParentWindow.ShowPreview(previewCode);
        }

        /// <summary>
        /// Returns the parser's text for the "*" and "body" rules together with the import rules,
        /// or an empty string when neither rule exists.
        /// </summary>
        private string getBasicCssStyles()
        {
            List<BaseStyle> styles = new List<BaseStyle>();
            BaseStyle sTmp = this.CssParser.GetStyle("*");
            if (sTmp != null) styles.Add(sTmp);
            sTmp = this.CssParser.GetStyle("body");
            if (sTmp != null) styles.Add(sTmp);
            if (styles.Count > 0)
            {
                string cssStyle = this.CssParser.GetInnerText(this.CssParser.getImportRules(),styles,false);
                return cssStyle;
            }
            else return string.Empty;
            
        }

        private string getAllCssStylesWithParents()
        {
            List<string> selectors = this.getAllSelectors();
            List<string> selected = this.getAllParentSelectors(selectors, true);
            List<BaseStyle> styles = this.CssParser.GetStyles(selected);
            string allStyles = this.CssParser.GetInnerText(this.CssParser.getImportRules(),styles,false);
            return allStyles;
        }

        /// <summary>
        /// Splits the comma-separated selector lists of the main element and of each grouped
        /// element, trimming each part; e.g. "h1, h2" gives "h1" and "h2". Duplicates are kept here
        /// and removed later.
        /// </summary>
        private List<string> getAllSelectors()
        {
            List<string> selectors = new List<string>();
            if (!string.IsNullOrEmpty(this.MainCssXmlElement.StyleName))
            {
                string[] values = this.MainCssXmlElement.StyleName.Split(new char[] { ',' });
                for (int i = 0; i < values.Length; i++) values[i] = values[i].Trim();
                selectors.AddRange(values);
            }
            foreach (CssXmlElement element in this.MainCssXmlElement.GroupedElements)
            {
                if (!string.IsNullOrEmpty(element.StyleName))
                {
                    string[] values = element.StyleName.Split(new char[] { ',' });
                    for (int i = 0; i < values.Length; i++) values[i] = values[i].Trim();
                    selectors.AddRange(values);
                }
            }
            return selectors;
        }

        /// <summary>
        /// For each selector adds itself (when includeSelf) and every shorter prefix of its
        /// space-separated parts, deduplicated, then reverses the list. Example: "#menu .item a"
        /// adds "#menu .item a", "#menu .item" and "#menu"; reversed, this gives "#menu", "#menu
        /// .item", "#menu .item a", so ancestor rules come first.
        /// </summary>
        private List<string> getAllParentSelectors(List<string> selectors, bool includeSelf)
        {
            Dictionary<string, bool> dict = new Dictionary<string, bool>();
            List<string> result = new List<string>();
            foreach (string selector in selectors)
            {
                if (includeSelf)
                {
                    if (!dict.ContainsKey(selector))
                    {
                        dict.Add(selector, true);
                        result.Add(selector);
                    }
                }
                string[] parts = selector.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                List<string> itemsWithDots = new List<string>();
                for (int i = 0; i < parts.Length; i++)
                {
                    string item = parts[i];
                    bool dotAtStart = item.StartsWith(".");
                    // A part is split on dots, and each piece after the first, or every piece when
                    // the part starts with a dot, gets its dot back; the pieces become separate
                    // items for the prefix loop.
                    string[] dotParts =item.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    item = string.Empty;
                    for (int j = 0; j < dotParts.Length; j++)
                    {
                        string dotItem = dotParts[j];
                        if(j>0 |dotAtStart)
                            item = ".";
                        else
                            item = string.Empty;
                        item += dotItem;
                        itemsWithDots.Add(item);
                    }
                    parts[i] = item;
                }
                for (int i2 = 0; i2 < itemsWithDots.Count; i2++)
                {
                    string s = string.Empty;
                    // Iteration i2 joins all items but the last i2 + 1, so the full selector is
                    // never rebuilt here and the final iteration yields an empty string, which is
                    // skipped.
                    for (int j = 0; j < itemsWithDots.Count - i2 -1; j++)
                    {
                        if (!string.IsNullOrEmpty(s)) s += " ";
                        s += itemsWithDots[j];
                    }
                    if (!string.IsNullOrEmpty(s) && !dict.ContainsKey(s))
                    {
                        dict.Add(s, true);
                        result.Add(s);
                    }
                }
            }
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Lowercases the selector, splits it on spaces, '&gt;' and '+', skips class and id parts,
        /// and strips any class or pseudo suffix. The first tag that is "p" or starts with "h" is
        /// returned. Example: "div.content h2:hover" gives "h2"; no match gives an empty string.
        /// </summary>
        private string getTextTag(string styleName)
        {
            string[] parts = styleName.ToLower().Split(new char[] { ' ','>','+' });
            foreach (string s in parts)
            {
                if (s.Length > 0 && s[0] != '.' && s[0] != '#')
                {
                    string[] p2 = s.Split(new char[] { '.', ':' });
                    string item = p2[0];
                    if (item == "p" || item.StartsWith("h")) return item;
                }
            }
            return string.Empty;
        }

        public Quaretix.InShop.LayoutModule.Skin SelectedSkin
        {
            get { return this.ParentWindow.SelectedSkin; }
        }

        public Quaretix.InShop.LayoutModule.Schema ActualSchema 
        { 
            get {
                
                return this.ParentWindow.ActualSchema;
            } 
        }

        public void SelectParent()
        {
            this.ParentWindow.SelectParent();
        }

        #endregion

        /// <summary>
        /// Appends "name: value" with a "; " separator only when both sides are non-empty. Example:
        /// ("a: 1", "b", "2") gives "a: 1; b: 2"; an empty value returns the original unchanged.
        /// </summary>
        private string appendValue(string originalValue, string elementName, string value)
        {
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value))
                result += "; ";
            if (!string.IsNullOrEmpty(value))
                result += elementName + ": " + value;
            return result;
        }
        /// <summary>
        /// Concatenates declarations from all components in list order. With withStyleNames,
        /// consecutive components sharing a StyleName share one "{ ... }" block, and a style that
        /// reappears later opens a new block. Example: two components on "h1" with color red and
        /// font-size 12px give "h1 \t{ color: red; font-size: 12px; } \n".
        /// </summary>
        internal string getAllCss(bool withStyleNames, bool forPreview)
        {
            string result = string.Empty;
            string lastStyleName = string.Empty;
            foreach (ICssSettingsClientComponent comp in this._cssControls)
            {
                string newValue = string.Empty;
                if (comp is ICssGroupSettingsClientComponent)
                    newValue = (comp as ICssGroupSettingsClientComponent).getAllCss(forPreview);
                else if (comp is ICssColorSettingComponent)
                {                    
                    // Color fallbacks are written before the main value under the same property
                    // name, e.g. "color: #f00; color: rgba(255,0,0,.5)".
                    if ((comp as ICssColorSettingComponent).FallBackValues != null)
                    {
                        foreach (string val in (comp as ICssColorSettingComponent).FallBackValues)
                            newValue = this.appendValue(newValue, comp.ElementName, val);
                    }
                    newValue = this.appendValue(newValue, comp.ElementName, comp.Value);
                }
                else
                    newValue = this.appendValue(newValue, comp.ElementName, comp.Value);
                if (!string.IsNullOrEmpty(newValue)) newValue += "; ";
                if (withStyleNames)
                {
                    if (comp.StyleName != lastStyleName)
                    {
                        // A closing brace is written only once an earlier block has been opened
                        // with a non-empty style name.
                        if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(lastStyleName))
                            result += "}\n";
                        result = result + comp.StyleName + " \t{ ";
                        lastStyleName = comp.StyleName;
                    }
                    result = result + newValue;
                }
                else
                    result += newValue;
            }
            if (withStyleNames && !string.IsNullOrEmpty(lastStyleName))
                result += "} \n";
            return result;
        }

        /// <summary>
        /// Asks every component to save its own value, in build order.
        /// </summary>
        internal void SaveData()
        {
            foreach (ICssSettingsClientComponent comp in this._cssControls)
            {
                comp.SaveData();
            }
        }

        /// <summary>
        /// Resets every component to its default, in build order.
        /// </summary>
        internal void SetDefaultValue()
        {
            foreach (ICssSettingsClientComponent comp in this._cssControls) {comp.SetDefaultValue();}
        }


        /// <summary>
        /// Used by isBoxProperty as exact names and as prefixes, so "border-top-width" counts as a
        /// box property through "border".
        /// </summary>
        static string[] boxProperties = "background;background;margin;padding;border;transform;box-shadow;width;height;left;top;min-width;max-width;min-height;max-height".Split(';');
        /// <summary>
        /// Used by isTextProperty as exact names only, so "font-variant" does not count.
        /// </summary>
        static string[] textProperties = "color;font-size;font-family;font-style;font-weight;text-align;text-decoration".Split(';');
        internal bool getIsBoxProperty()
        {
            foreach (ICssSettingsClientComponent comp in this._cssControls)
            {
                if (this.isBoxProperty(comp.ElementName)) return true;
            }
            return false;
        }

        /// <summary>
        /// Case-sensitive; matches "padding" and any "padding-" side property. ShowPreview treats
        /// padding as a reason to show text in the preview.
        /// </summary>
        internal bool getIsBoxPadding()
        {
            foreach (ICssSettingsClientComponent comp in this._cssControls)
            {
                if (comp.ElementName == "padding" || comp.ElementName.StartsWith("padding-")) return true;
            }
            return false;
        }

        internal bool getIsBoxTransform()
        {
            foreach (ICssSettingsClientComponent comp in this._cssControls)
            {
                if (this.isBoxTransform(comp.ElementName)) return true;
            }
            return false;
        }

        /// <summary>
        /// Lowercases the name, then accepts an exact match or a match followed by "-".
        /// </summary>
        private bool isBoxProperty(string elementName)
        {
            string elm = elementName.ToLower();
            foreach (string s in boxProperties)
            {
                if (s == elm || elm.StartsWith(s + "-")) return true;
            }
            return false;
        }
        private bool isBoxTransform(string elementName)
        {
            string elm = elementName.ToLower();
            return (elm == "transform");
        }



        internal bool getIsTextProperty()
        {
            foreach (ICssSettingsClientComponent comp in this._cssControls)
            {
                if (this.isTextProperty(comp.ElementName)) return true;
            }
            return false;
        }
        private bool isTextProperty(string elementName)
        {
            int i = Array.IndexOf(textProperties, elementName.ToLower());
            return i != -1;
        }


        /// <summary>
        /// Recolors every label, e.g. after the parent's save state changes.
        /// </summary>
        internal void UpdateSaveState()
        {
            foreach (CssClientComponentInstance instance in this._cssComponents)
            {
                this.showChangeState(instance);
            }
        }
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Uvolnit všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře komponent

        /// <summary> 
        /// Metoda vyžadovaná pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.mainPage = new System.Windows.Forms.TabPage();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.mainPage);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(487, 189);
            this.mainTabControl.TabIndex = 0;
            // 
            // mainPage
            // 
            this.mainPage.Location = new System.Drawing.Point(4, 22);
            this.mainPage.Name = "mainPage";
            this.mainPage.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.mainPage.Size = new System.Drawing.Size(479, 163);
            this.mainPage.TabIndex = 0;
            this.mainPage.Text = "tabPage1";
            this.mainPage.UseVisualStyleBackColor = true;
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(487, 189);
            this.mainPanel.TabIndex = 1;
            // 
            // BaseGroupCssSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.mainPanel);
            this.Name = "BaseGroupCssSettingControl";
            this.Size = new System.Drawing.Size(487, 189);
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Shown when the grouped elements use tabs; otherwise hidden in favor of mainPanel.
        /// </summary>
        private TabControl mainTabControl;
        /// <summary>
        /// The general tab; it takes elements without a tab name or with the tab name "main", and
        /// is removed when none land there.
        /// </summary>
        private TabPage mainPage;
        /// <summary>
        /// Holds all components when no tabs are shown; it fills the same area as the tab control.
        /// </summary>
        private Panel mainPanel;
    }
}
