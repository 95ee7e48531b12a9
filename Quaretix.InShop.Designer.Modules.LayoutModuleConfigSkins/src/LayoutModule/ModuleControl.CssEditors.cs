/*
 * Turns an XML description of CSS levels and elements into CssXmlElement lists and trees, shows
 * the element selected in tvLevels, and writes edited values back into CurrentCssParser. Selecting
 * a tree node runs tvLevels_AfterSelect, ShowSelectedCSSElement and showCSSElement. showCSSElement
 * picks one of three displays: a child list for plain levels, a freshly built group control for
 * group levels, or a cached per-element editor found by reflection. Editors get this control as
 * ParentWindow, and SaveCssValue stores their values, copies them into chained styles and
 * recolours tree nodes. State shared across these methods is selectedCssElement,
 * activeCssInstance, activeGroupCssControl and the counters _focusChangeLock and eventsLock, and
 * focus moves are delayed through timer1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using DesignerUtilities;
using Quaretix.Localization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using System.Data.SqlClient;
using Quaretix.InShop.Filesystem.SQLFileSystem;
using System.Xml;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.Clicknet.Publishing.Html;
using Quaretix.InShop.Constants.CssParser;
using Quaretix.Messaging;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Flattens the level tree into list in depth-first order: each level entry first, then its
        /// direct elements, then its child levels recursively. A level's LevelPath is its parent's
        /// LevelPath plus "/" plus the parent's Name, so a parent with LevelPath "/Root" and Name
        /// "Header" gives its children "/Root/Header". Top-level levels (null parent) keep whatever
        /// LevelPath a new object starts with. Nothing is filtered here, unlike ProcessCssLevel.
        /// </summary>
        private void GetElementsFromLevel(XmlNodeList levels, CssXmlElement parentCssElement, List<CssXmlElement> list)
        {
            foreach (XmlNode levelNode in levels)
            {
                CssXmlElement cssXmlLevel = new CssXmlElement();
                cssXmlLevel.IsLevel = true;
                if (parentCssElement != null)
                    cssXmlLevel.LevelPath = parentCssElement.LevelPath + "/" + parentCssElement.Name;
                // Level attributes are optional; a missing description leaves Description unset
                // rather than falling back to Name as it does for elements.
                if (levelNode.Attributes["name"] != null)
                    cssXmlLevel.Name = levelNode.Attributes["name"].Value.ToString();
                if (levelNode.Attributes["description"] != null)
                    cssXmlLevel.Description = levelNode.Attributes["description"].Value.ToString();

                list.Add(cssXmlLevel);

                XmlNodeList elementNodes = levelNode.SelectNodes("elements/element");
                foreach (XmlNode elementNode in elementNodes)
                {
                    CssXmlElement cssXmlElement = new CssXmlElement();
                    cssXmlElement.IsLevel = false;
                    // name, stylename and elementname are read without a null check, so an element
                    // node lacking any of them throws a NullReferenceException and stops the whole
                    // flattening.
                    cssXmlElement.Name = elementNode.Attributes["name"].Value.ToString();
                    if (elementNode.Attributes["description"] != null)
                    {
                        cssXmlElement.Description = elementNode.Attributes["description"].Value.ToString();
                    }
                    else
                    {
                        cssXmlElement.Description = cssXmlElement.Name;
                    }
                    cssXmlElement.StyleName = elementNode.Attributes["stylename"].Value.ToString();
                    cssXmlElement.ElementName = elementNode.Attributes["elementname"].Value.ToString();
                    if (elementNode.Attributes["defaultvalue"] != null)
                        cssXmlElement.DefaultValue = elementNode.Attributes["defaultvalue"].Value.ToString();
                    if (elementNode.Attributes["mode"] != null)
                        cssXmlElement.Mode = elementNode.Attributes["mode"].Value.ToString();
                    if (elementNode.Attributes["allowedvalues"] != null)
                    {
                        // Splits on both commas and spaces with empty parts dropped, so "left,
                        // right ,center" becomes the three values left, right and center.
                        cssXmlElement.AllowedValues = elementNode.Attributes["allowedvalues"].Value.ToString().Split(new char[] { ',',' ' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (elementNode.Attributes["autoenabled"] != null)
                    {
                        // Compared lower-cased, so "1", "true" and "TRUE" enable it and any other
                        // text disables it; when the attribute is absent AutoEnabled keeps its
                        // default.
                        string autoenabled = elementNode.Attributes["autoenabled"].Value.ToString().ToLower();
                        cssXmlElement.AutoEnabled = autoenabled == "1" || autoenabled == "true";
                    }
                    if (elementNode.Attributes["stylenamechain"] != null)
                    {
                        string stylenamechain = elementNode.Attributes["stylenamechain"].Value.ToString();
                        if (stylenamechain != null && stylenamechain != string.Empty)
                        {
                            // Splits on commas only and trims each part, so "a, b" adds a and b. A
                            // part made only of spaces, as in "a, ,b", survives RemoveEmptyEntries
                            // and is added as an empty string, which SaveCssValue skips.
                            string[] chains = stylenamechain.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string item in chains)
                                cssXmlElement.NamesChain.Add(item.Trim());
                        }
                    }
                    list.Add(cssXmlElement);
                }

                // Child levels are read only from levels/level and handled by recursion with this
                // level as parent, so they are appended after all of this level's elements.
                XmlNodeList levelNodes = levelNode.SelectNodes("levels/level");
                GetElementsFromLevel(levelNodes, cssXmlLevel, list);
            }
        }

        /// <summary>
        /// Builds a tree of CssXmlElement objects below levelNode, filtered by the two optional
        /// delegates, and optionally fills a flat list of allowed entries; a null handler allows
        /// everything. Unlike GetElementsFromLevel, the returned root level is neither passed to
        /// LevelHandler nor added to list, which leaves that to the caller.
        /// </summary>
        private CssXmlElement ProcessCssLevel(XmlNode levelNode, CssXmlElement parentCssElement, List<CssXmlElement> list, CssXmlElementDelegate ElementHandler, CssXmlElementDelegate LevelHandler)
        {
            CssXmlElement level = new CssXmlElement(levelNode);
            if (parentCssElement != null)
            {
                // The path is built as in GetElementsFromLevel: the parent's LevelPath, then "/",
                // then the parent's Name.
                level.LevelPath = parentCssElement.LevelPath;
                level.LevelPath = level.LevelPath + "/" + parentCssElement.Name;
            }
            // The XPath union selects element nodes under elements together with group nodes
            // directly under the level, in document order.
            XmlNodeList elementNodes = levelNode.SelectNodes("elements/element|group");
            foreach (XmlNode elementNode in elementNodes)
            {
                CssXmlElement cssXmlElement = new CssXmlElement(elementNode);
                bool elementAllowed = true;
                if (ElementHandler != null)
                    elementAllowed = ElementHandler(cssXmlElement);
                if (cssXmlElement.IsGroupSetting && cssXmlElement.GroupedElements != null)
                {
                    if (ElementHandler != null)
                    {
                        // Grouped members are visited from the end so that RemoveAt does not shift
                        // members still to be checked; allowed members therefore enter list in
                        // reverse order. Without an ElementHandler, members are neither filtered
                        // nor added to list.
                        for (int i = cssXmlElement.GroupedElements.Count - 1; i >= 0; i--)
                        {
                            CssXmlElement element = cssXmlElement.GroupedElements[i];
                            bool allowed = ElementHandler(element);
                            if (!allowed)
                                cssXmlElement.GroupedElements.RemoveAt(i);
                            else if (list != null)
                                list.Add(element);
                        }
                    }
                }

                // An element stays in the tree when it is allowed itself or when it is a group
                // with at least one surviving member. It enters list only when allowed itself, so
                // a rejected group with allowed members shows in the tree but is absent from list.
                if (elementAllowed || (cssXmlElement.GroupedElements != null && cssXmlElement.GroupedElements.Count > 0))
                    level.Children.Add(cssXmlElement);

                if (elementAllowed && list != null)
                    list.Add(cssXmlElement);
            }
            // Each child level is fully built, with its own children filtered, before LevelHandler
            // judges it, and it is added to list after all its descendants. A rejected child level
            // is still kept in the tree when it has any children.
            XmlNodeList levelNodes = levelNode.SelectNodes("levels/level");
            foreach (XmlNode item in levelNodes)
            {
                CssXmlElement childLevel = ProcessCssLevel(item, level, list, ElementHandler, LevelHandler);
                bool levelAllowed = true;
                if (LevelHandler != null)
                    levelAllowed = LevelHandler(childLevel);
                if (list != null && levelAllowed)
                    list.Add(childLevel);
                if (levelAllowed || childLevel.Children.Count > 0)
                    level.Children.Add(childLevel);
            }
            return level;
        }

        /// <summary>
        /// Orders tree nodes by their Text using the current culture's string comparison, so order
        /// depends only on the display text.
        /// </summary>
        private int levelTreeNodeComparer(TreeNode node1, TreeNode node2)
        {
            return node1.Text.CompareTo(node2.Text);
        }

        /// <summary>
        /// Fills the panel with a horizontal gradient (angle 0 runs left to right) from a lightened
        /// ControlLight to the window colour; the using block disposes the brush after each paint.
        /// </summary>
        private void pnlElementSettings_Paint(object sender, PaintEventArgs e)
        {
            using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(((Panel)sender).ClientRectangle
                , System.Windows.Forms.ControlPaint.LightLight(SystemColors.ControlLight)
                , SystemColors.Window
                , 0f))
            {
                e.Graphics.FillRectangle(br, ((Panel)sender).ClientRectangle);
            }
        }


        private void tvLevels_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The focus lock is held while the selection is shown, so showLevelInList,
            // ShowGroupCssSettingComponent and ShowCssClientComponent do not schedule lazyFocus
            // and the tree keeps keyboard focus. Exceptions are logged and not rethrown, and the
            // finally block always releases the lock.
            lockFocus();
            try
            {
                ShowSelectedCSSElement();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                unlockFocus();
            }
        }

        private void ShowSelectedCSSElement()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Any group settings control and the level list are removed first, so each
                // selection starts from an empty client area whatever was shown before.
                removeGroupCssSettingComponent();
                lvElements.Visible = false;

                // Nodes whose Tag is not a CssXmlElement clear selectedCssElement and disable the
                // parent button.
                if (tvLevels.SelectedNode != null && tvLevels.SelectedNode.Tag != null && tvLevels.SelectedNode.Tag is CssXmlElement)
                {
                    CssXmlElement selectedElement = (CssXmlElement)tvLevels.SelectedNode.Tag;
                    showCSSElement(selectedElement);
                    btnSelectParent.Enabled = tvLevels.SelectedNode.Parent != null;
                }
                else
                {
                    selectedCssElement = null;
                    btnSelectParent.Enabled = false;
                }

                // Set Default is enabled only for a selected Schema that is not built-in; when the
                // selected item is not a Schema, the button keeps its previous enabled state.
                if (this.cbSchemata.SelectedItem != null)
                {
                    if (cbSchemata.SelectedItem is Schema)
                        btnSetDefaultCss.Enabled = !(cbSchemata.SelectedItem as Schema).ISObject.BuiltIn;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Chooses a display for the selected element: null hides the settings panels, and a plain
        /// level lists its child nodes in lvElements. A group level gets a new
        /// BaseGroupCssSettingControl, and any other element gets its cached editor component.
        /// selectedCssElement always ends up equal to the argument.
        /// </summary>
        private void showCSSElement(CssXmlElement selectedElement)
        {
            selectedCssElement = selectedElement;
            bool visible;
            if (selectedElement == null)
            {
                btnSetDefaultCss.Visible = visible = pnlPreview.Visible = splPreview.Visible = pnlElementSettingsClientArea.Visible = pnlElementSettings.Visible = false;
            }
            else
            {
                int imageIndex = getElementImageIndex(selectedElement);
                pictureBox2.Image = ilImages2.Images[imageIndex];
                // A non-empty Warning is passed through getText before it is added to
                // warningPanel.
                if (!string.IsNullOrEmpty(selectedElement.Warning))
                    warningPanel.AddInfo(getText(selectedElement.Warning));               
                if (selectedElement.IsLevel)
                {
                    pnlElementSettings.Visible = true;
                    if (selectedElement.IsGroupSetting)
                    {
                        pnlPreview.Visible = splPreview.Visible = pnlElementSettingsClientArea.Visible = btnSetDefaultCss.Visible = visible = true;
                        // activeCssInstance is cleared for group levels so that
                        // btnSetDefaultCss_Click and SaveCssValue fall through to
                        // activeGroupCssControl or the sender instead of an element editor shown
                        // earlier.
                        activeCssInstance = null;
                        ShowGroupCssSettingComponent(selectedElement);
                    }
                    else
                    {
                        pnlPreview.Visible = splPreview.Visible = pnlElementSettingsClientArea.Visible = btnSetDefaultCss.Visible = visible = false;
                        // Plain levels get no preview and no Set Default button; the list is
                        // filled from the selected tree node's children, not from the element's
                        // own Children.
                        showLevelInList(selectedElement, tvLevels.SelectedNode);
                    }
                }
                else
                {
                    pnlElementSettings.Visible = true;
                    pnlPreview.Visible = splPreview.Visible = pnlElementSettingsClientArea.Visible = btnSetDefaultCss.Visible = visible = true;
                    ShowCssClientComponent(selectedElement);
                }

                // Description is used unless it is exactly the empty string; a condensed layout
                // also puts the same text on the tab page.
                lblElementSettingsName.Text = selectedElement.Description != string.Empty ? selectedElement.Description : selectedElement.Name;
                
                if (isCondensedLayout)
                    tpElementSettings.Text = selectedElement.Description != string.Empty ? selectedElement.Description : selectedElement.Name;
            }
        }

        /// <summary>
        /// Fills lvElements with one item per child tree node that carries a CssXmlElement. Each
        /// item's Tag holds that child TreeNode rather than the element. Updates are batched
        /// between BeginUpdate and EndUpdate.
        /// </summary>
        private void showLevelInList(CssXmlElement cssElement, TreeNode node)
        {
            lvElements.BeginUpdate();
            // LVM_SETICONSPACING takes the horizontal spacing in the low word and the vertical
            // spacing in the high word; 20 << 16 | 20 is 1310740, which sets both to 20 pixels.
            SendMessage(lvElements.Handle, LVM_SETICONSPACING, 0, 20 << 16 | 20);
            lvElements.Items.Clear();
            foreach (TreeNode node1 in node.Nodes)
            {
                CssXmlElement element = node1.Tag as CssXmlElement;
                if (element != null)
                {
                    // Levels with no grouped elements get image 3. Every other child, group levels
                    // included, goes through getElementImageIndex, so the initial 4 is always
                    // overwritten.
                    int imageIndex = 4;
                    if (element.IsLevel && (element.GroupedElements == null || element.GroupedElements.Count == 0))
                        imageIndex = 3;
                    else
                        imageIndex = getElementImageIndex(element);
                    ListViewItem item = new ListViewItem(element.Name, imageIndex);
                    item.SubItems.Add(element.Description);
                    item.ToolTipText = element.Description;
                    item.Tag = node1;
                    lvElements.Items.Add(item);
                }
            }
            lvElements.EndUpdate();
            lvElements.Visible = true;

            // When this runs from a tree selection the focus lock is held, so the list takes focus
            // only when shown some other way.
            if (!focusChangeLocked())
                lazyFocus(lvElements);
           
        }

        /// <summary>
        /// Maps an element to an index in ilImages2 by its CSS property name. The checks run in
        /// order and the first match wins, so exact names must come before the prefix tests that
        /// would also catch them. For example, "font-family" gives 14 and "font-size" 15, while
        /// "font-weight" falls to the "font" prefix and gives 20. "border" gives 9 but
        /// "border-top-color" gives 10, and "line-height" gives 19, not 17. Group settings always
        /// get the last image in the list; unmatched names give 3 for levels and 4 otherwise.
        /// </summary>
        private int getElementImageIndex(CssXmlElement element)
        {
            if (element.IsGroupSetting)
                return ilImages2.Images.Count - 1;

            if (element.ElementName == "background-color")
                return 6;

            if (element.ElementName == "background" || element.ElementName == "background-image")
                return 7;

            if (element.ElementName.StartsWith("padding") || element.ElementName.StartsWith("margin"))
                return 8;

            if (element.ElementName == "border")
                return 9;

            if (element.ElementName.StartsWith("border-top"))
                return 10;

            if (element.ElementName.StartsWith("border-right"))
                return 11;

            if (element.ElementName.StartsWith("border-bottom"))
                return 12;

            if (element.ElementName.StartsWith("border-left"))
                return 13;

            if (element.ElementName == "font-family")
                return 14;

            if (element.ElementName == "font-size")
                return 15;

            if (element.ElementName == "color")
                return 16;

            if (element.ElementName == "height" || element.ElementName == "max-height" || element.ElementName == "min-height")
                return 17;

            if (element.ElementName == "width" || element.ElementName == "max-width" || element.ElementName == "min-width")
                return 18;

            if (element.ElementName == "line-height")
                return 19;

            if (element.ElementName.StartsWith("font"))
                return 20;

            if (element.ElementName == "left")
                return 21;

            if (element.ElementName == "top")
                return 22;

            if (element.IsLevel)
                return 3;
            return 4;
        }


        /// <summary>
        /// The focus lock is a counter rather than a flag so that nested lockFocus and unlockFocus
        /// pairs work; focus changes are allowed only when it is back to zero.
        /// </summary>
        private bool focusChangeLocked()
        {
            return this._focusChangeLock > 0;
        }

        private void lockFocus()
        {
            this._focusChangeLock++;
        }

        private void unlockFocus()
        {
            // The guard keeps an extra unlock from driving the counter below zero.
            if (this._focusChangeLock > 0)
                this._focusChangeLock--;
        }

        /// <summary>
        /// Defers focusing the control by 800 ms. Disabling the timer before re-enabling it
        /// restarts the countdown, so when several calls come in quick succession only the control
        /// stored in Tag by the last one is kept.
        /// </summary>
        private void lazyFocus(Control control)
        {
            timer1.Enabled = false;
            timer1.Interval = 800;
            timer1.Tag = control;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Removes and disposes every BaseGroupCssSettingControl in the client area, then clears
        /// activeGroupCssControl. Any exception is swallowed, and the reference is cleared only if
        /// the loop finishes.
        /// </summary>
        private void removeGroupCssSettingComponent()
        {
            try
            {
                foreach (Control item in pnlElementSettingsClientArea.Controls)
                {
                    if (item is BaseGroupCssSettingControl)
                    {
                        item.Hide();
                        pnlElementSettingsClientArea.Controls.Remove(item);
                        item.Dispose();
                    }
                }
                activeGroupCssControl = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Group controls are not cached the way per-element editors are: each selection gets a new
        /// BaseGroupCssSettingControl, built after all per-element editors are hidden. It is added
        /// to the panel before its remaining properties are set. UpdateGUI and Prepare run only
        /// after every property, including colours and font families, is assigned.
        /// </summary>
        private void ShowGroupCssSettingComponent(CssXmlElement selectedElement)
        {
            HideCssClientComponents();
            BaseGroupCssSettingControl settingsClient = new BaseGroupCssSettingControl();
            activeGroupCssControl = settingsClient;
            settingsClient.MainCssXmlElement = selectedElement;
            settingsClient.CssParser = CurrentCssParser;
            settingsClient.ParentWindow = this;
            settingsClient.Dock = DockStyle.Fill;
            ThemeColorManager.ThemeForm(settingsClient);
            settingsClient.BackColor = pnlElementSettingsClientArea.BackColor;
            pnlElementSettingsClientArea.Controls.Add(settingsClient);
            settingsClient.AutoScroll = true;
            settingsClient.Infrastructure = InstanceInfo.Infrastructure;
            settingsClient.OwnFontFamilies = OwnFontFamilies;
            settingsClient.CustomColors = _customColors;
            settingsClient.PredefinedColors = _colorVariables;
            settingsClient.UpdateGUI();
            settingsClient.Prepare();

            if (!focusChangeLocked())
                lazyFocus(settingsClient);

        }

        private void HideCssClientComponents()
        {
            // Passing null makes ShowCssClientComponent hide every cached editor without creating
            // or showing one; activeCssInstance is left unchanged.
            ShowCssClientComponent(null);
        }

        /// <summary>
        /// Keeps one cached editor per ElementName in cssClientComponentInstances. The instance
        /// whose ElementID equals the element's ElementName (case-sensitive) is shown and becomes
        /// activeCssInstance, and all others are hidden. If none matches, a new one is created,
        /// shown and cached. eventsLock is raised for the whole call and lowered in finally, even
        /// when creation throws.
        /// </summary>
        private void ShowCssClientComponent(CssXmlElement selectedElement)
        {
            eventsLock++;
            try
            {
                bool found = false;
                for (int i = 0; i <= cssClientComponentInstances.Count - 1; i++)
                {
                    if (selectedElement != null && string.Compare(cssClientComponentInstances[i].ElementID, selectedElement.ElementName) == 0)
                    {
                        showCssClientComponentInstance(selectedElement, cssClientComponentInstances[i]);
                        found = true;
                        activeCssInstance = cssClientComponentInstances[i];
                    }
                    else
                    {
                        cssClientComponentInstances[i].Instance.Control.Visible = false;
                    }
                }
                if (!found && selectedElement != null)
                {
                    CssClientComponentInstance newInstance = createClientComponentInstance(selectedElement);
                    showCssClientComponentInstance(selectedElement, newInstance);
                    activeCssInstance = newInstance;
                    cssClientComponentInstances.Add(newInstance);
                }
                // Focus is scheduled only when no focus lock is held; from a tree selection it is
                // held, so the tree keeps focus.
                if (activeCssInstance != null && activeCssInstance.Instance != null && !focusChangeLocked())
                    lazyFocus(activeCssInstance.Instance.Control);
            }
            finally
            {
                eventsLock--;
            }
        }

        /// <summary>
        /// Creates the editor whose type GetCssClientComponentType finds for the element's name,
        /// and throws when there is none. Colour and schema-image handlers are attached here once
        /// per instance, and the caching in ShowCssClientComponent keeps them from being attached
        /// again. The control is docked, themed and added to the client area before UpdateGUI is
        /// called.
        /// </summary>
        private CssClientComponentInstance createClientComponentInstance(CssXmlElement selectedElement)
        {
            Type settingComponent = GetCssClientComponentType(selectedElement.ElementName);

            if (settingComponent == null)
                throw new Exception("Unsupported element: " + selectedElement.ElementName);

            CssClientComponentInstance item = new CssClientComponentInstance();
            // The cast cannot yield null here, because GetCssClientComponentType returns only
            // types that implement ICssSettingsClientComponent.
            item.Instance = Activator.CreateInstance(settingComponent) as ICssSettingsClientComponent;

            if (item.Instance is ICssColorSettingComponent)
            {
                ICssColorSettingComponent instance = item.Instance as ICssColorSettingComponent;
                instance.CustomColorsChanged += cssColorSettingComponent_CustomColorsChanged;
            }

            if (item.Instance is ICssSchemaImageSettingComponent)
            {
                ICssSchemaImageSettingComponent instance = item.Instance as ICssSchemaImageSettingComponent;
                instance.OnSchemaImageChanged += schemaImageSettingComponent_OnSchemaImageChanged;
            }

            item.Instance.Control.Dock = DockStyle.Fill;
            ThemeColorManager.ThemeForm(item.Instance.Control);
            item.Instance.Control.BackColor = pnlElementSettingsClientArea.BackColor;
            pnlElementSettingsClientArea.Controls.Add(item.Instance.Control);
            item.Instance.Control.AutoScroll = true;
            item.Instance.Infrastructure = InstanceInfo.Infrastructure;
            item.ElementID = selectedElement.ElementName;
            item.Instance.ParentWindow = this;
            item.Instance.ElementName = selectedElement.ElementName;
            item.Instance.UpdateGUI();
            return item;
        }

        private void schemaImageSettingComponent_OnSchemaImageChanged(object sender, SchemaImageEventArgs e)
        {
            schemaImageChanged(e.ImageIdentifier, e.FileName);
        }

        /// <summary>
        /// Loads the selected element's current CSS value into a cached editor. Non-colour editors
        /// get the GetElementData result straight away. Colour editors get it only at the end,
        /// after their colour settings are set and after a possible override from repeated
        /// declarations.
        /// </summary>
        private void showCssClientComponentInstance(CssXmlElement selectedElement, CssClientComponentInstance instance)
        {
            instance.Instance.Control.Visible = true;
            instance.XmlElement = selectedElement;
            instance.Instance.DefaultValue = selectedElement.DefaultValue;
            instance.Instance.StyleName = selectedElement.StyleName;
            instance.Instance.ElementName = selectedElement.ElementName;
            instance.Instance.CssXmlElement = selectedElement;

            bool isColorComponent = instance.Instance is ICssColorSettingComponent;
            string elementValue;

            if (instance.Instance is ICssFontFamilySettingsClientComponent)
            {
                ICssFontFamilySettingsClientComponent component = instance.Instance as ICssFontFamilySettingsClientComponent;
                component.OwnFontFamilies = OwnFontFamilies;
            }

            // The last argument tells GetElementData whether the value is for a colour editor.
            elementValue = CurrentCssParser.GetElementData(selectedElement.StyleName, selectedElement.ElementName, selectedElement.DefaultValue, isColorComponent);

            if (!isColorComponent)
                instance.Instance.Value = elementValue;


            if (instance.Instance is ICssGroupSettingsClientComponent)
            {
                ICssGroupSettingsClientComponent component = instance.Instance as ICssGroupSettingsClientComponent;
                // Each extra property of a group editor can have its own default in an attribute
                // named defaultvalue- plus the property name, for example
                // defaultvalue-border-style for border-style. The value is read with the colour
                // flag set, and a default is passed to the component only when the attribute is
                // non-empty.
                foreach (string elementName in component.OtherElements)
                {
                    string elementDefaultValue = string.Empty;
                    if (selectedElement.XmlNode != null && selectedElement.XmlNode.Attributes["defaultvalue-" + elementName] != null)
                        elementDefaultValue = selectedElement.XmlNode.Attributes["defaultvalue-" + elementName].Value.Trim();
                    
                    string elementData = CurrentCssParser.GetElementData(selectedElement.StyleName, elementName, elementDefaultValue, true);
                    component.SetElementValue(elementName, elementData);
                    if(!string.IsNullOrEmpty(elementDefaultValue))
                        component.SetElementDefaultValue(elementName, elementDefaultValue);
                }
            }

            if (isColorComponent)
            {
                ICssColorSettingComponent colorComponent = instance.Instance as ICssColorSettingComponent;
                colorComponent.TransparentEnabled = getTransparentColorEnabled(selectedElement.ElementName);
                colorComponent.PredefinedColors = _colorVariables;
                colorComponent.CustomColors = _customColors;
                // When the style holds the property more than once, declarations are scanned from
                // the last down to index 1 (index 0 is not examined), and the first that is or
                // contains a colour wins. Its SourceValue is preferred over RawValue. With three
                // declarations where only index 1 holds a colour, that one is used; if none
                // qualifies, the GetElementData result stays.
                var xx = CurrentCssParser.GetStyle(selectedElement.StyleName);
                if (xx != null)
                {
                    var yy = xx.GetElements(selectedElement.ElementName);
                    if (yy.Count > 1)
                    {
                        for (int i = yy.Count - 1; i > 0; i--)
                        {
                            if (ColorCssValue.isColor(yy[i].RawValue) || ColorCssValue.ContainsColor(yy[i].RawValue))
                            {
                                if (!string.IsNullOrEmpty(yy[i].SourceValue))
                                    elementValue = yy[i].SourceValue;
                                else
                                    elementValue = yy[i].RawValue;
                                break;
                            }
                        }
                    }
                }
                colorComponent.AutoEnabled = selectedElement.AutoEnabled;
                instance.Instance.Value = elementValue;
            }

            if (instance.Instance is ICssEnumerationSettingComponent)
            {
                ICssEnumerationSettingComponent enumerationComponent = instance.Instance as ICssEnumerationSettingComponent;
                enumerationComponent.AllowedValues = selectedElement.AllowedValues;
            }

            // BeforeControlShow runs after every property and the value are set, and only then is
            // the control made visible again.
            instance.Instance.BeforeControlShow();
            instance.Instance.Control.Visible = true;
        }

        private void cssColorSettingComponent_CustomColorsChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only background-color and background allow a transparent colour; every other property,
        /// border colours included, does not.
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
        /// Finds the editor type for a CSS property by reflection over the assembly of this
        /// control's runtime type. A match must be public and non-abstract, implement
        /// ICssSettingsClientComponent, and carry a CssElementIdentifier whose ComponentID lists
        /// the name. ComponentID is comma-separated and compared trimmed and case-insensitively, so
        /// "color, background-color" matches "Background-Color". The first match in GetTypes order
        /// is returned, and null means no editor exists.
        /// </summary>
        private Type GetCssClientComponentType(string elementName)
        {
            Type[] types = this.GetType().Assembly.GetTypes();
            foreach (Type item in types)
            {
                if (item.IsPublic)
                {
                    if (!item.IsAbstract)
                    {
                        if (item.GetInterface(typeof(ICssSettingsClientComponent).FullName) != null)
                        {
                            object[] attributes = item.GetCustomAttributes(typeof(CssElementIdentifier), false);
                            foreach (CssElementIdentifier identifier in attributes)
                            {
                                string[] items = identifier.ComponentID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string i in items)
                                    if (string.Compare(i.Trim(), elementName, true) == 0)
                                        return item;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resets the displayed editor to its default and saves it. The single-element editor takes
        /// precedence, and the group control is used only when there is no active element editor.
        /// Save is enabled only when one of them exists.
        /// </summary>
        private void btnSetDefaultCss_Click(object sender, EventArgs e)
        {
            if (activeCssInstance != null && activeCssInstance.Instance != null)
            {
                activeCssInstance.Instance.SetDefaultValue();
                activeCssInstance.Instance.SaveData();
                btnSave.Enabled = true;
            }
            else
            {
                if (activeGroupCssControl != null)
                {
                    activeGroupCssControl.SetDefaultValue();
                    activeGroupCssControl.SaveData();
                    btnSave.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Stores an editor's value into CurrentCssParser; editors reach it through ParentWindow.
        /// When the current schema cannot be edited, nothing is written: the schema is cloned and
        /// the editor's value is reset to its default. Otherwise the value is written, colour
        /// variables are resolved, and font imports and grouped properties are stored. The tree
        /// node state is then refreshed, and the value is copied to every style in the element's
        /// NamesChain.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender)
        {
            if (CanEditActualSchema())
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // activeCssInstance takes precedence over sender for both the editor and its
                    // CssXmlElement, so a call from another component while an element editor is
                    // active saves the active editor's value.
                    if (activeCssInstance != null || (sender != null && sender.CssXmlElement != null))
                    {
                        ICssSettingsClientComponent instance = null;
                        if (activeCssInstance != null)
                            instance = activeCssInstance.Instance;
                        else
                            instance = sender;
                        if (instance == null)
                            instance = sender;

                        CssXmlElement cssXmlElement = null;
                        if (activeCssInstance != null)
                            cssXmlElement = activeCssInstance.XmlElement;
                        else
                            cssXmlElement = sender.CssXmlElement;

                        bool isColorComponent = instance is ICssColorSettingComponent;

                        // Colour values are not written here because they need variable
                        // replacement and fallback values, handled below.
                        if (!isColorComponent)
                            CurrentCssParser.SetElementData(instance.StyleName, instance.ElementName, instance.Value);

                        Dictionary<string, CssVariable> predefinedColors = null;
                        if (isColorComponent || instance is ICssGroupSettingsClientComponent)
                        {
                            // The predefined colours are converted to CssVariable entries once and
                            // shared by the colour and group branches.
                            predefinedColors = getPredefinedColorsAsCssVariables(_colorVariables, true);
                        }

                        if (instance is ICssColorSettingComponent)
                        {
                            ICssColorSettingComponent component = instance as ICssColorSettingComponent;
                            BaseStyle elementStyle = CurrentCssParser.GetStyle(instance.StyleName);

                            if (elementStyle == null)
                            {
                                elementStyle = CurrentCssParser.CreateStyle(instance.StyleName);
                            }

                            string elementValueSource = instance.Value;
                            string elementValue = elementValueSource;
                            string[] fallBackValues = component.FallBackValues;
                            string[] fallBackValuesResult = fallBackValues;
                            // Variables are replaced only when colour variables exist. Fallback
                            // values are replaced as well, but only when the main value itself
                            // contained a variable.
                            if (_colorVariables != null)
                            {
                                elementValue = replaceColorVariables(elementValueSource, predefinedColors);
                                if (elementValueSource != elementValue)
                                {
                                    if (fallBackValues != null && fallBackValues.Length > 0)
                                    {
                                        fallBackValuesResult = replaceColorVariables(fallBackValues, predefinedColors);
                                    }
                                }
                            }

                            BaseElement resultElement = elementStyle.SetElementValue(instance.ElementName, elementValue, fallBackValuesResult);
                            // SourceValue keeps the text as typed, with variables, only when
                            // replacement changed it; showCssClientComponentInstance prefers it
                            // when picking among repeated declarations. Otherwise it is cleared,
                            // so an old source value cannot stand in for a plain value.
                            if (elementValueSource != elementValue)
                            {
                                resultElement.SourceValue = elementValueSource;
                            }
                            else
                                resultElement.SourceValue = string.Empty;
                            CurrentCssParser.SetElement(instance.StyleName, resultElement);
                        }


                        if (instance is ICssFontFamilySettingsClientComponent)
                        {
                            ICssFontFamilySettingsClientComponent component = instance as ICssFontFamilySettingsClientComponent;
                            if (component.FontUrls != null)
                            {
                                foreach (string url in component.FontUrls)
                                {
                                    CurrentCssParser.AddImportUrl(url);
                                }
                            }
                        }

                        // Each extra property of a group editor goes through the same variable
                        // replacement, and its SourceValue is set the same way as for colour
                        // editors.
                        if (instance is ICssGroupSettingsClientComponent)
                        {
                            ICssGroupSettingsClientComponent component = instance as ICssGroupSettingsClientComponent;
                            foreach (string elementName in component.OtherElements)
                            {
                                string value = component.GetElementValue(elementName);
                                string newValue = replaceColorVariables(value, predefinedColors);
                                BaseElement newElement = CurrentCssParser.SetElementData(instance.StyleName, elementName, newValue);
                                if (value != newValue && predefinedColors != null)
                                    newElement.SourceValue = value;
                                else
                                    newElement.SourceValue = string.Empty;
                            }
                        }

                        // Both branches refresh the saved state of the selected tree node, not of
                        // the node of the element that was saved, and only while the schema is
                        // still editable.
                        if (tvLevels.SelectedNode != null)
                        {
                            CssXmlElement selectedNode = tvLevels.SelectedNode.Tag as CssXmlElement;
                            if (selectedNode == cssXmlElement)
                            {
                                if (CanEditActualSchema())
                                    showNodeIsSaved(tvLevels.SelectedNode);
                            }
                            else
                            { // pokud se nejedna o prvek, ktery je prave zobrazeny, dojde k aktualizaci stavu prvku v seznamu prvku
                                if (CanEditActualSchema())
                                {
                                    showNodeIsSaved(tvLevels.SelectedNode);
                                }
                            }
                        }

                        // Chained styles receive the value as typed, through SetElementData
                        // without variable replacement or fallback values. Empty names from the
                        // stylenamechain attribute are skipped, and grouped properties are copied
                        // the same way.
                        if (cssXmlElement.NamesChain.Count > 0)
                        {
                            foreach (string elementName in cssXmlElement.NamesChain)
                            {
                                if(!string.IsNullOrEmpty(elementName))
                                {
                                    CurrentCssParser.SetElementData(elementName, instance.ElementName, instance.Value);
                                    if (instance is ICssGroupSettingsClientComponent)
                                    {
                                        ICssGroupSettingsClientComponent component = instance as ICssGroupSettingsClientComponent;
                                        foreach (string subElementName in component.OtherElements)
                                        {
                                            string value = component.GetElementValue(subElementName);
                                            CurrentCssParser.SetElementData(elementName, subElementName, value);
                                        }
                                    }

                                }
                            }
                        }                        
                    }
                    // Save is enabled whenever the schema is editable, even when there was neither
                    // an active editor nor a sender element to store.
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                // After the schema is cloned, the editor is put back to its default, so it does
                // not show a value that was never stored.
                DoCloneActualSchema();
                if (activeCssInstance != null)
                    activeCssInstance.Instance.Value = activeCssInstance.Instance.DefaultValue;
                else if (sender != null)
                {
                    ICssSettingsClientComponent instance = sender;
                    if (instance.CssXmlElement != null)
                        instance.Value = instance.CssXmlElement.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Returns the save state for a tree node. An element found in CachedCssParser reports its
        /// own ElementState. Otherwise a plain level is judged by its node colour, red meaning
        /// Inherited and blue Modified. A group reports the highest numeric ElementStateEnum value
        /// among its members found in the parser, starting from Untracked. Everything else,
        /// including nodes without a CssXmlElement tag, is Untracked.
        /// </summary>
        private ElementStateEnum getNodeSaveState(TreeNode node)
        {
            CssXmlElement element = node.Tag as CssXmlElement;
            if (element != null)
            {
                BaseElement cssElement = CachedCssParser.GetElement(element.StyleName, element.ElementName);
                if (cssElement != null)
                {
                    return cssElement.ElementState;
                }
                else
                {
                    if (!element.IsGroupSetting && element.IsLevel)
                    {
                        if (node.ForeColor == Color.Red)
                        {
                            return ElementStateEnum.Inherited;
                        }
                        else if (node.ForeColor == Color.Blue)
                            return ElementStateEnum.Modified;
                    }
                    else if (element.IsGroupSetting)
                    {
                        ElementStateEnum state = ElementStateEnum.Untracked;
                        foreach (CssXmlElement item in element.GroupedElements)
                        {
                            BaseElement groupElement = CachedCssParser.GetElement(item.StyleName, item.ElementName);
                            if (groupElement != null)
                            {
                                if (groupElement.ElementState > state)
                                    state = groupElement.ElementState;
                            }
                        }
                        return state;
                    }
                }
            }
            return ElementStateEnum.Untracked;
        }

        /// <summary>
        /// Colours a node by its save state through showNodeState; a null node is ignored. Only
        /// non-level elements are looked up in CachedCssParser. Groups without their own parsed
        /// element use getGroupElementState, and other unfound elements show as Untracked. Plain
        /// levels are not coloured themselves but recurse into all their child nodes, so refreshing
        /// a level refreshes its whole subtree.
        /// </summary>
        private void showNodeIsSaved(TreeNode node)
        {
            if (node == null)
                return;
            CssXmlElement element = node.Tag as CssXmlElement;
            if (element != null)
            {
                BaseElement cssElement = null;
                if(!element.IsLevel)
                {
                    cssElement = CachedCssParser.GetElement(element.StyleName, element.ElementName);
                }
                if (cssElement != null)
                {
                    showNodeState(node, cssElement.ElementState);
                }
                else
                {
                    if (element.IsGroupSetting)
                    {
                        ElementStateEnum state = getGroupElementState(element);
                        showNodeState(node, state);
                    }
                    else
                    {
                        if (!element.IsLevel)
                        {
                            showNodeState(node, ElementStateEnum.Untracked);
                        }
                        else
                        {
                            foreach (TreeNode item in node.Nodes)
                            {
                                showNodeIsSaved(item);
                            }
                        }
                    }
                }
            }
        }
    }
}
