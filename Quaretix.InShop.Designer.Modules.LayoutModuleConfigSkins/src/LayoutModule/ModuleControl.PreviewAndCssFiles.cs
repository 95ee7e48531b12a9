/*
 * Builds the HTML preview for a chosen CSS tree element, writes the images and SVG gradients that
 * preview needs into the designer temp directory, and loads and saves each layout's CSS through
 * the SQL file system. Stylesheet text comes from CurrentCssParser, or from the per-layout parsers
 * in cssParsers, which are keyed by the layout's CSS file name. Those file names are built from
 * the schema selected in cbSchemata and hashed with GetHashCodeInvariant into the directory key
 * used by the shared cssSQLFileSystem. The preview methods share the _previewPrepared flag and the
 * _allImageIdentifiers cache: RemovePreviewPictures resets both and empties the temp directory,
 * and PreparePreviewPictures fills it once until the next reset. Saving writes each parser's
 * DifCss text, marks the parser saved and then refreshes the state of the levels tree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.Designer.Modules.Settings;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Categories;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.ConfigManager;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.WizardModule;
using Quaretix.InShop.Constants;
using Quaretix.InShop.FilterToolbar;
using Quaretix.InShop.Designer.Modules.MenuAndListPage;
using Quaretix.InShop.Dialogs;
using System.Xml;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;


namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Combines the states of an element's grouped children as looked up in CachedCssParser.
        /// The first child in state Added ends the scan and returns Added; otherwise any Modified
        /// child gives Modified. When there are no groups or no matching parsed elements, the
        /// result is None. For example, children in states None, Modified, Added return Added as
        /// soon as the third is reached.
        /// </summary>
        private ElementStateEnum getGroupElementState(CssXmlElement cssXmlElement)
        {
            ElementStateEnum rt = ElementStateEnum.None;
            // GroupedElements may be null; the result then stays None.
            if (cssXmlElement.GroupedElements != null)
            {
                foreach (CssXmlElement child in cssXmlElement.GroupedElements)
                {
                    // Children whose selector and property are not found in the cached parser are
                    // ignored and do not affect the result.
                    BaseElement element = CachedCssParser.GetElement(child.StyleName, child.ElementName);
                    if (element != null)
                    {
                        if (element.ElementState == ElementStateEnum.Modified) rt = ElementStateEnum.Modified;
                        else if (element.ElementState == ElementStateEnum.Added) return ElementStateEnum.Added;
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Colours a tree node red for Added, blue for Modified and with the tree's default
        /// ForeColor otherwise. The passed state is first raised by the states of the node's direct
        /// children. The method then recurses to the parent with the resulting state, so the colour
        /// travels up to the root. Level children have no parsed element and count only through the
        /// colour they already carry, so child nodes must be coloured before their parents.
        /// </summary>
        private void showNodeState(TreeNode node, ElementStateEnum state)
        {
            //Zjisti, jestli nejaky node nema rozdilny stav
            ElementStateEnum ns = state;
            // Added is already the strongest state, so the child scan is skipped.
            if (ns != ElementStateEnum.Added)
            {
                bool modified = false;
                bool added = false;
                EnhCSSParser cssParser = CachedCssParser;
                foreach (TreeNode child in node.Nodes)
                {
                    // Child nodes whose Tag is not a CssXmlElement are skipped.
                    CssXmlElement serializedElement = child.Tag as CssXmlElement;
                    if (serializedElement != null)
                    {
                        BaseElement childElement = null;
                        // Level nodes are never looked up in the parser; the else branch judges
                        // them by their colour.
                        if (!serializedElement.IsLevel)
                        {
                            childElement = cssParser.GetElement(serializedElement.StyleName, serializedElement.ElementName);
                        }
                        if (childElement != null)
                        {
                            // Here added records a Modified child and modified records an Added
                            // child; the mapping after the loop turns modified into Added and
                            // added into Modified.
                            if (childElement.ElementState == ElementStateEnum.Modified) added = true;
                            else if (childElement.ElementState == ElementStateEnum.Added)
                            {
                                modified = true;
                                // One Added child decides the result, so the scan stops.
                                break;
                            }
                        }
                        else
                        {

                            // A level child counts as Added when red and as Modified when blue. A
                            // non-level element missing from the parser contributes nothing.
                            if (serializedElement.IsLevel)
                            {
                                //Jestli ma level modifikovany, tak ho nech takoz.
                                if (child.ForeColor == Color.Red)
                                {
                                    modified = true;
                                }
                                else if (child.ForeColor == Color.Blue) added = true;
                            }
                        }
                    }
                }
                // Example: a passed state None with one blue child gives Modified, and with one
                // red child gives Added. A passed Modified state stays Modified when only Modified
                // children are found.
                if (modified) ns = ElementStateEnum.Added;
                else if (added && ns != ElementStateEnum.Modified) ns = ElementStateEnum.Modified;
            }

            // Any state other than Added or Modified, including None, restores the tree's own
            // ForeColor.
            Color col = tvLevels.ForeColor;
            if (ns == ElementStateEnum.Added) col = Color.Red;
            else if (ns == ElementStateEnum.Modified) col = Color.Blue;
            node.ForeColor = col;
            // The parent starts from this node's final state. An Added node therefore turns every
            // ancestor red, while a Modified node makes each ancestor at least Modified.
            if (node.Parent != null) showNodeState(node.Parent, ns);
        }

        /// <summary>
        /// The HTML goes straight to the embedded browser control as its document text.
        /// </summary>
        public void ShowPreview(string html)
        {
            wbPreviewBrowser.DocumentText = html;
        }
        /// <summary>
        /// Takes the element returned by GetParentWithPreviewCode and puts the current stylesheet
        /// text into its [styles] placeholder. Returns true once the result is shown. Returns false
        /// and leaves the browser unchanged when there is no such element or its preview code is
        /// empty.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement)
        {
            string tempDir = DesignerPaths.Temp;

            CssXmlElement parentPreviewCode = cssXmlElement.GetParentWithPreviewCode();
            if (parentPreviewCode != null)
            {
                string previewCode = parentPreviewCode.GetPreviewCode();
                if (!string.IsNullOrEmpty(previewCode))
                {
                    string styles = getBasicCssStyles(true);
                    string imageDataFilesUrl = "file:///" + tempDir.Replace("\\", "/");
                    styles = CurrentCssParser.GetInnerText(false, true, imageDataFilesUrl, true, false);
                    // Images are written only when the CSS references at least one url(...), and
                    // only once until RemovePreviewPictures clears the flag.
                    if (styles.Contains("url("))
                    {
                        PreparePreviewPictures();
                    }
                    string previewStyles = styles;
                    CssXmlElement parentCommonStyle = cssXmlElement.GetParentWithPreviewCommonStyle();
                    // The common preview styles are prepended on their own line, so the layout's
                    // rules come after them in the style text.
                    if (parentCommonStyle != null) previewStyles = parentCommonStyle.PreviewCommonStyles + "\n" + previewStyles;
                    string previewHtml = previewCode;
                    // Every [styles] occurrence in the preview markup is replaced.
                    previewHtml = previewHtml.Replace("[styles]", previewStyles);
                    string fileNameHtml = Path.Combine(DesignerPaths.Temp, "preview.html");
                    // A copy is also written to preview.html in the temp directory, while the
                    // browser receives the HTML string itself.
                    SaveTextFile(fileNameHtml, previewHtml);
                    ShowPreview(previewHtml);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Resets the preview cache. It clears the prepared flag and the cached image identifiers,
        /// then deletes every top-level file in the temp directory, preview.html included, so the
        /// next preview writes images for the newly loaded CSS. Files that cannot be deleted and a
        /// failing directory listing are ignored, and subdirectories are left as they are.
        /// </summary>
        private void RemovePreviewPictures()
        {
            _previewPrepared = false;
            _allImageIdentifiers = null;
            try
            {
                string tempDir = DesignerPaths.Temp;
                string[] files = Directory.GetFiles(tempDir, "*.*", SearchOption.TopDirectoryOnly);
                foreach (string fileName in files)
                {
                    if (File.Exists(fileName))
                    {
                        try { File.Delete(fileName); }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes every background image used by the current stylesheet into the temp directory.
        /// Gradient URLs become generated SVG files, and other images are copied from the SQL file
        /// system. The flag is set before any work, so after a failure partway through nothing is
        /// retried until RemovePreviewPictures resets it.
        /// </summary>
        private void PreparePreviewPictures()
        {
            if (_previewPrepared) return;
            _previewPrepared = true;
            // Colour variables are evaluated to concrete values, so gradient parameters that
            // reference them with @ can be substituted.
            var colorsVariables = getPredefinedColorsAsCssVariables(_colorVariables, true);
            string tempDir = DesignerPaths.Temp;
            foreach (BaseStyle style in CurrentCssParser.Styles)
            {
                // Only parsed entries of type Style are scanned.
                if (style.ElementType == StyleType.Style)
                {
                    foreach (BaseElement element in style.Elements)
                    {
                        // Only background and background-image properties whose raw value contains
                        // url( are handled.
                        if ((element.Name == "background" || element.Name == "background-image") && element.RawValue.Contains("url("))
                        {
                            // A temporary BackgroundElement is used only to pull the image URL out
                            // of the raw value.
                            BackgroundElement bckImg = new BackgroundElement();
                            bckImg.RawValue = element.RawValue;
                            string fileName = bckImg.ImageUrl;
                            // Gradient URLs are recognised by svggradient. in their text; they are
                            // rendered to a local SVG instead of being copied.
                            if (!string.IsNullOrEmpty(fileName) && fileName.Contains("svggradient."))
                            {
                                // The query separator becomes a parameter separator. For example,
                                // svggradient.aspx?start=red&end=blue becomes
                                // svggradient.svg&start=red&end=blue, which splits into
                                // svggradient.svg, start=red and end=blue.
                                fileName = fileName.Replace(".aspx?", ".svg&");
                                SvgGradient gradient = new SvgGradient();

                                // A trailing .svg is cut off, for example svggradient.svg becomes
                                // svggradient.
                                if (fileName.EndsWith(".svg")) fileName = fileName.Substring(0, fileName.Length - 4);
                                string[] parms = fileName.Split('&');
                                string colorStops = string.Empty;
                                string orientation = string.Empty;
                                string start = string.Empty;
                                string end = string.Empty;
                                string startpos = string.Empty;
                                string endpos = string.Empty;

                                // Index 0 is the base name, so parameters start at 1. Pieces
                                // without exactly one = and unknown keys are ignored. Keys match
                                // regardless of case, and a repeated key keeps its last value.
                                for (int i = 1; i < parms.Length; i++)
                                {
                                    string[] gradientParms = parms[i].Split('=');
                                    if (gradientParms.Length == 2)
                                    {
                                        string key = gradientParms[0];
                                        string value = gradientParms[1];
                                        switch (key.ToLower())
                                        {
                                            case "orientation":
                                                orientation = value;
                                                break;
                                            case "start":
                                                // The start, end and colstops values may name colour
                                                // variables, which are replaced by their evaluated
                                                // colours. Orientation and positions are copied as
                                                // given.
                                                start = replaceColorVariables(value, colorsVariables);
                                                break;
                                            case "end":
                                                end = replaceColorVariables(value, colorsVariables);
                                                break;
                                            case "startpos":
                                                startpos = value;
                                                break;
                                            case "endpos":
                                                endpos = value;
                                                break;
                                            case "colstops":
                                                colorStops = replaceColorVariables(value, colorsVariables);
                                                break;
                                        }
                                    }
                                }

                                gradient.StartingColor = start;
                                gradient.EndingColor = end;
                                gradient.Orientation = orientation;
                                gradient.StartingOffset = startpos;
                                gradient.EndingOffset = endpos;
                                if (!string.IsNullOrEmpty(colorStops))
                                {
                                    // colstops is a comma-separated list, and each item becomes
                                    // one entry of ColorStops.
                                    gradient.ColorStops = colorStops.Split(',');
                                }
                                // The SVG file is named after the whole parameter string, for
                                // example svggradient.svg&start=red&end=blue.svg, so gradients
                                // with different parameters get different files.
                                string svgFileName = Path.GetFileName(fileName) + ".svg";
                                string targetDir = Path.Combine(tempDir, svgFileName);
                                SaveTextFile(targetDir, gradient.GetSVGValue());
                            }
                            else
                            {
                                // For ordinary images the identifier is read from companion data
                                // named after the property, for example background-ident. A
                                // background property with none falls back to
                                // background-image-ident.
                                string imageIdent = CurrentCssParser.GetElementData(style.Name, element.Name + "-ident");
                                if (string.IsNullOrEmpty(imageIdent) && element.Name != "background-image")
                                    imageIdent = CurrentCssParser.GetElementData(style.Name, "background-image-ident");
                                // A null URL and inline data: URLs need no file and are skipped.
                                if (fileName != null && !fileName.StartsWith("data:"))
                                {
                                    //Zkus ulozit do dirTemp, zkus najit v sql filesystemu.                                        
                                    if (fileName.Contains("/")) fileName = Path.GetFileName(fileName.Replace('/', '\\'));
                                    // Images are stored flat under their bare file name, for
                                    // example img/bg/top.png becomes top.png. When that file
                                    // already exists, saveSqlImage is not called.
                                    string targetDir = Path.Combine(tempDir, fileName);
                                    if (!File.Exists(targetDir))
                                        saveSqlImage(imageIdent, fileName, targetDir);
                                }
                                else
                                {
                                    //Data

                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Turns the schema colours into a map from UID to CssVariable. With evaluate, each value
        /// is converted through ColorCssValue; otherwise the colour's CssValue text is used as it
        /// is. A null list gives an empty map, and two colours with the same UID make
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, CssVariable> getPredefinedColorsAsCssVariables(List<DerivedNamedColor> colors, bool evaluate)
        {
            Dictionary<string, CssVariable> list = new Dictionary<string, CssVariable>();
            if (colors == null) return list;
            foreach (DerivedNamedColor clr in colors)
            {
                CssVariable variable = new CssVariable();
                variable.Name = clr.UID;
                if (evaluate)
                {
                    ColorCssValue cssColor = new ColorCssValue(clr.Value);
                    variable.RawValue = cssColor.RawValue;
                }
                else
                    variable.RawValue = clr.CssValue;
                list.Add(variable.Name, variable);
            }
            return list;
        }


        /// <summary>
        /// Values without @, empty values, and a null or empty map are returned unchanged without
        /// calling BaseElement.ReplaceVariables.
        /// </summary>
        private string replaceColorVariables(string value, Dictionary<string, CssVariable> variables)
        {
            if (variables == null || variables.Count == 0 || string.IsNullOrEmpty(value) || value.IndexOf('@') == -1)
                return value;
            string replaced = BaseElement.ReplaceVariables(value, variables);
            return replaced;

        }
        /// <summary>
        /// Array form: null stays null and an empty array gives a new empty array. Otherwise a copy
        /// is returned with each item substituted, and the input array is not modified.
        /// </summary>
        private string[] replaceColorVariables(string[] values, Dictionary<string, CssVariable> variables)
        {
            if (values == null) return null;
            if (values.Length == 0) return new string[0];
            string[] repValues = new string[values.Length];
            Array.Copy(values, repValues, values.Length);
            for (int i = 0; i < repValues.Length; i++)
            {
                repValues[i] = replaceColorVariables(repValues[i], variables);
            }
            return repValues;
        }


        /// <summary>
        /// Copies an image from the SQL file system to targetFile. With an identifier name, the
        /// match is on ImageIdentifier.Name and the file is fetched by the selected image's
        /// UniqueID. Without one, the selected image's Path is compared with the bare file name and
        /// the file is fetched by Guid. The first match wins, and identifiers without a selected
        /// image are skipped. Nothing is written when nothing matches or the lookup returns no
        /// file.
        /// </summary>
        private void saveSqlImage(string imageIdent, string fileName, string targetFile)
        {
            SQLFile file = null;
            string onlyFileName = fileName;
            if (onlyFileName.Contains("/")) onlyFileName = Path.GetFileName(onlyFileName.Replace('/', '\\'));
            // The identifier collection is loaded from layoutModule on first use and cached until
            // RemovePreviewPictures clears it.
            if (_allImageIdentifiers == null)
                _allImageIdentifiers = layoutModule.GetAllImageIdentifiers();
            ImageIdentifierCollection all = _allImageIdentifiers;
            foreach (ImageIdentifier ident in all)
            {
                if (ident.SelectedImage != null)
                {
                    if (!string.IsNullOrEmpty(imageIdent))
                    {
                        if (ident.Name == imageIdent)
                        {
                            file = GetSqlFileByImageID(ident.SelectedImage.UniqueID);
                            break;
                        }
                    }
                    else
                    {
                        if (onlyFileName == ident.SelectedImage.Path)
                        {
                            file = GetSqlFileByImageID(ident.SelectedImage.Guid);
                            break;
                        }
                    }
                }
            }
            if (file != null)
            {
                // FileMode.CreateNew throws if targetFile already exists; the preview caller
                // checks for the file first.
                using (System.IO.FileStream stream = new System.IO.FileStream(targetFile, System.IO.FileMode.CreateNew))
                {
                    file.WriteDataToStream(stream);
                }
            }
        }

        /// <summary>
        /// Collects the * and body rules, in that order, and returns their text together with the
        /// parser's import rules. Returns an empty string when neither selector exists, even if
        /// import rules are present.
        /// </summary>
        private string getBasicCssStyles(bool evaluate)
        {
            List<BaseStyle> styles = new List<BaseStyle>();
            BaseStyle globalStyles = CurrentCssParser.GetStyle("*");
            if (globalStyles != null) styles.Add(globalStyles);
            BaseStyle bodyStyles = CurrentCssParser.GetStyle("body");
            if (bodyStyles != null) styles.Add(bodyStyles);

            if (styles.Count > 0)
            {
                string innerText = CurrentCssParser.GetInnerText(CurrentCssParser.getImportRules(), styles, evaluate);
                return innerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the rule text for the element's parent subtree, or for the element's own subtree
        /// when it has no parent. The text also covers every ancestor selector of those rules,
        /// includes the import rules and is not evaluated.
        /// </summary>
        private string getAllCssStylesWithParentsAndSiblings(CssXmlElement cssXmlElement)
        {
            // Starting from the parent brings in the element's siblings as well as its own
            // descendants.
            List<string> selectors = getAllSelectors(cssXmlElement.Parent == null ? cssXmlElement : cssXmlElement.Parent);
            List<string> parentSelectors = getAllParentSelectors(selectors, true);
            List<BaseStyle> styles = CurrentCssParser.GetStyles(parentSelectors);
            string innerText = CurrentCssParser.GetInnerText(CurrentCssParser.getImportRules(), styles, false);
            return innerText;
        }

        /// <summary>
        /// Flattens the selectors of the element and all its descendants, depth-first.
        /// </summary>
        private List<string> getAllSelectors(CssXmlElement cssXmlElement)
        {
            List<string> list = new List<string>();
            addAllSelectorsToList(cssXmlElement, list);
            return list;
        }

        /// <summary>
        /// Adds the element's comma-separated selectors, trimmed, then recurses into Children.
        /// GroupedElements add only their own selectors and are not recursed into. Duplicates are
        /// kept; for example, StyleName "h1, h2" adds h1 and h2.
        /// </summary>
        private static void addAllSelectorsToList(CssXmlElement cssXmlElement, List<string> list)
        {
            if (!string.IsNullOrEmpty(cssXmlElement.StyleName))
            {
                string[] names = cssXmlElement.StyleName.Split(',');
                for (int i = 0; i < names.Length; i++) names[i] = names[i].Trim();
                list.AddRange(names);
            }
            if (cssXmlElement.Children != null)
            {
                foreach (CssXmlElement child in cssXmlElement.Children)
                {
                    addAllSelectorsToList(child, list);
                }
            }
            if (cssXmlElement.GroupedElements != null)
            {
                foreach (CssXmlElement child in cssXmlElement.GroupedElements)
                {
                    if (!string.IsNullOrEmpty(child.StyleName))
                    {
                        string[] names = child.StyleName.Split(',');
                        for (int i = 0; i < names.Length; i++) names[i] = names[i].Trim();
                        list.AddRange(names);
                    }
                }
            }
        }


        /// <summary>
        /// Builds the space-separated prefixes of each selector, each added once. For "#menu ul li"
        /// these are "#menu ul" and "#menu", preceded by the selector itself when includeSelf is
        /// set. The list is reversed at the end, so for that selector the result is #menu, #menu
        /// ul, #menu ul li, and entries from later selectors come before earlier ones.
        /// </summary>
        private List<string> getAllParentSelectors(List<string> selectors, bool includeSelf)
        {

            // The dictionary serves as a set, so each selector or prefix enters retParents only
            // once, in first-seen order.
            Dictionary<string, bool> parents = new Dictionary<string, bool>();
            List<string> retParents = new List<string>();
            foreach (string selector in selectors)
            {
                if (includeSelf)
                {
                    if (!parents.ContainsKey(selector))
                    {
                        parents.Add(selector, true);
                        retParents.Add(selector);
                    }
                }
                string[] names = selector.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < names.Length; i++)
                {
                    string selParent = string.Empty;
                    for (int j = 0; j < names.Length - i - 1; j++)
                    {
                        if (!string.IsNullOrEmpty(selParent)) selParent += " ";
                        selParent += names[j];
                    }
                    if (!string.IsNullOrEmpty(selParent) && !parents.ContainsKey(selParent))
                    {
                        parents.Add(selParent, true);
                        retParents.Add(selParent);
                    }
                }
            }
            retParents.Reverse();
            return retParents;
        }


        /// <summary>
        /// Returns the first tag name in a selector that is p or starts with h, lower-cased, or an
        /// empty string. The selector is split on space, &gt; and +. Parts starting with . or # are
        /// skipped, and class or pseudo suffixes are cut off, so "#main h2.title:hover" gives h2.
        /// </summary>
        private string getTextTag(string styleName)
        {
            string[] names = styleName.ToLower().Split(new char[] { ' ', '>', '+' });
            foreach (string name in names)
            {
                if (name.Length > 0 && name[0] != '.' && name[0] != '#')
                {
                    string[] parts = name.Split(new char[] { '.', ':' });
                    string tagName = parts[0];
                    if (tagName == "p" || tagName.StartsWith("h")) return tagName;
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Loads the image files of the SQL file system once. imagesLoaded is set only after the
        /// load succeeds, so a failed load is tried again on the next call. The default cursor is
        /// restored even when loading throws.
        /// </summary>
        private void LoadImagesFromDatabase()
        {
            if (imagesLoaded) return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.LevelFile, 0);
                imagesLoaded = true;
            }
            finally { Cursor.Current = Cursors.Default; }
        }


        #region Layouty

        /// <summary>
        /// Finds the position of SelectedLayout in the selected schema's LayoutIdentifiers. Returns
        /// -1 when no layout is selected or it is not in the list. The condition !(i &gt; Count -
        /// 1) is equivalent to i &lt; Count.
        /// </summary>
        private int GetActiveLayoutIndex()
        {
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            int activeLayoutIndex = -1;
            if (SelectedLayout.HasValue)
            {
                for (int i = 0; !(i > activeSchema.LayoutIdentifiers.Count - 1); i++)
                {
                    if (activeSchema.LayoutIdentifiers[i] == SelectedLayout.Value)
                    {
                        activeLayoutIndex = i;
                        break;
                    }
                }
            }
            return activeLayoutIndex;
        }

        /// <summary>
        /// Same search for an explicit layout; a layout that is not found gives -1.
        /// </summary>
        private int GetLayoutIndex(Layout forLayout)
        {
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            int? activeLayoutIndex = null;
            for (int i = 0; !(i > activeSchema.LayoutIdentifiers.Count - 1); i++)
            {
                if (activeSchema.LayoutIdentifiers[i] == forLayout)
                {
                    activeLayoutIndex = i;
                    break;
                }
            }
            return activeLayoutIndex ?? -1;
        }

        // Vraci nazev css souboru pro dany schema a layout
        private string GetActiveLayoutCssFileName()
        {
            // The layout's position selects the matching PossibleSchemata entry, prefixed with the
            // schema directory. For example, index 1 with Directory Dir and entries a.css, b.css
            // gives Dir/b.css. An index outside the list gives an empty string.
            int layoutIndex = GetActiveLayoutIndex();
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            if (layoutIndex != -1 && layoutIndex < activeSchema.PossibleSchemata.Count)
                return activeSchema.Directory + "/" + activeSchema.PossibleSchemata[layoutIndex];
            else return string.Empty;
        }

        /// <summary>
        /// Same name building for an explicit layout; this name is also the key into cssParsers.
        /// </summary>
        private string getLayoutCssFileName(Layout forLayout)
        {
            int layoutIndex = GetLayoutIndex(forLayout);
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            if (layoutIndex >= 0 && layoutIndex < activeSchema.PossibleSchemata.Count)
                return activeSchema.Directory + "/" + activeSchema.PossibleSchemata[layoutIndex];
            else return string.Empty;
        }

        // Vraci nazev originalniho css souboru pro dany schema a layout
        private string GetActiveLayoutoOriginalCssFileName()
        {
            // An empty string means there is no original file to load: either no layout is
            // selected or the schema reports the layout's CSS as inserted.
            if (SelectedLayout.HasValue)
            {
                Layout selectedLayout = SelectedLayout.Value;
                Schema activeSchema = (Schema)cbSchemata.SelectedItem;
                if (!activeSchema.IsInsertedLayoutCss(selectedLayout))
                    return activeSchema.GetOriginalCssFile(selectedLayout);
                else
                    return string.Empty;
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// Same rule for an explicit layout, without the selection check.
        /// </summary>
        private string GetLayoutoOriginalCssFileName(Layout forLayout)
        {
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            if (!activeSchema.IsInsertedLayoutCss(forLayout))
                return activeSchema.GetOriginalCssFile(forLayout);
            else
                return string.Empty;
        }

        // Vraci nazev default css souboru pro dany schema a layout
        private string GetDefaultLayoutCssFileName()
        {
            // Built exactly like GetActiveLayoutCssFileName: the schema directory plus the
            // PossibleSchemata entry at the layout's index.
            int layoutIndex = GetActiveLayoutIndex();
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            if (layoutIndex >= 0 && layoutIndex < activeSchema.PossibleSchemata.Count)
                return activeSchema.Directory + "/" + activeSchema.PossibleSchemata[layoutIndex];
            else return string.Empty;
        }
        /// <summary>
        /// Same for an explicit layout, using GetLayoutIndex.
        /// </summary>
        private string GetDefaultLayoutCssFileName(Layout forLayout)
        {
            int layoutIndex = GetLayoutIndex(forLayout);
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            if (layoutIndex >= 0 && layoutIndex < activeSchema.PossibleSchemata.Count)
                return activeSchema.Directory + "/" + activeSchema.PossibleSchemata[layoutIndex];
            else return string.Empty;
        }

        /// <summary>
        /// Reads Common.xml of the selected schema. The path Directory/Common.xml is hashed into
        /// the directory key, and the first file stored there is decoded as UTF-8. The shared
        /// cssSQLFileSystem is cleared first, so any files it held are dropped. Returns an empty
        /// string when no file exists.
        /// </summary>
        private string loadSelectedSchemaCommonXmlFile()
        {
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            string cssFileName = activeSchema.Directory + "/" + "Common.xml";
            int key = cssFileName.GetHashCodeInvariant();
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, key);
            if (cssSQLFileSystem.Files.Count == 0) return string.Empty;
            SQLFile file = cssSQLFileSystem.Files[0];
            string rawText = System.Text.Encoding.UTF8.GetString(file.Data, 0, file.Data.Length);
            return rawText;
        }

        private List<DerivedNamedColor> loadSchemaColorVariables()
        {
            // A missing Common.xml gives null rather than an empty list, and malformed XML makes
            // LoadXml throw.
            string xmlSchemata = loadSelectedSchemaCommonXmlFile();
            if (string.IsNullOrEmpty(xmlSchemata))
                return null;
            XmlDocument schemataCommon = new XmlDocument();
            schemataCommon.LoadXml(xmlSchemata);
            List<DerivedNamedColor> list = new List<DerivedNamedColor>();
            // Only colorvariable elements under /data/variables are read, in document order. Each
            // call receives the colours already loaded, and a null result is skipped.
            XmlNodeList colorVariables = schemataCommon.SelectNodes("/data/variables/colorvariable");
            foreach (XmlNode node in colorVariables)
            {
                DerivedNamedColor vColor = DerivedNamedColor.LoadFromXml(node, list);
                if (vColor != null)
                {
                    list.Add(vColor);
                }
            }
            return list;
        }


        /// <summary>
        /// Loads the selected layout's CSS into the current parser. The preview cache is reset
        /// first because its images belong to the previous stylesheet. When the schema names an
        /// original CSS file, that file is loaded as well, and both texts go to ParseCSSFile.
        /// </summary>
        private void LoadLayoutCssFromDatabase()
        {
            if (!SelectedLayout.HasValue) return;
            RemovePreviewPictures();
            string cssFileName = GetActiveLayoutCssFileName();
            int key = cssFileName.GetHashCodeInvariant();
            // The shared file system is reset before loading, so Files[0] afterwards is this
            // layout's file.
            cssSQLFileSystem.InternalDeleteFiles();
            string customOriginalCssFileName = string.Empty;
            string origCss = string.Empty;
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, key);
            if (cssSQLFileSystem.Files.Count == 0)
            {
                // When nothing is stored for the layout, an empty css XML document inside a CSS
                // comment serves as the layout data.
                string dataCSS = "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css></css>*/";
                customOriginalCssFileName = GetActiveLayoutoOriginalCssFileName();
                origCss = string.Empty;
                if (customOriginalCssFileName != string.Empty)
                {
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, customOriginalCssFileName.GetHashCodeInvariant());
                    if (cssSQLFileSystem.Files.Count != 0)
                        origCss = System.Text.Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);
                }
                ParseCSSFile(origCss, dataCSS);
                // The missing-file message appears only when the schema names an original file.
                if (!string.IsNullOrEmpty(customOriginalCssFileName))
                    MessageBox.Show("CSS soubor neni v databazi: " + cssFileName + "\nID:" + key.ToString());
            }
            else
            {
                SQLFile file1 = cssSQLFileSystem.Files[0];
                // A null file or null data returns without calling ParseCSSFile.
                if (file1 == null || file1.Data == null) return;
                string dataCSS = System.Text.Encoding.UTF8.GetString(file1.Data, 0, file1.Data.Length);
                customOriginalCssFileName = GetActiveLayoutoOriginalCssFileName();
                origCss = string.Empty;
                if (customOriginalCssFileName != string.Empty)
                {
                    // The layout text is already in dataCSS, so Files can be cleared and reused
                    // for the original CSS lookup.
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, customOriginalCssFileName.GetHashCodeInvariant());
                    if (cssSQLFileSystem.Files.Count != 0)
                        origCss = System.Text.Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);
                }
                ParseCSSFile(origCss, dataCSS);
            }
        }
        /// <summary>
        /// Same loading for an explicit layout, into the parser that getCssParser returns for it.
        /// It does not reset the preview cache, and here the missing-file message is shown whenever
        /// the layout file is absent.
        /// </summary>
        private void LoadLayoutCssFromDatabase(Layout forLayout)
        {
            string cssFileName = getLayoutCssFileName(forLayout);
            EnhCSSParser parser = getCssParser(forLayout);
            int key = cssFileName.GetHashCodeInvariant();
            cssSQLFileSystem.InternalDeleteFiles();
            string customOriginalCssFileName = string.Empty;
            string origCss = string.Empty;
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, key);
            if (cssSQLFileSystem.Files.Count == 0)
            {
                string dataCSS = "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css></css>*/";
                customOriginalCssFileName = GetLayoutoOriginalCssFileName(forLayout);
                origCss = string.Empty;
                if (customOriginalCssFileName != string.Empty)
                {
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, customOriginalCssFileName.GetHashCodeInvariant());
                    if (cssSQLFileSystem.Files.Count != 0)
                        origCss = System.Text.Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);
                }
                ParseCSSFile(parser, origCss, dataCSS);
                MessageBox.Show("CSS soubor neni v databazi: " + cssFileName + "\nID:" + key.ToString());
            }
            else
            {
                SQLFile file1 = cssSQLFileSystem.Files[0];
                if (file1 == null || file1.Data == null) return;
                string dataCSS = System.Text.Encoding.UTF8.GetString(file1.Data, 0, file1.Data.Length);
                customOriginalCssFileName = GetLayoutoOriginalCssFileName(forLayout);
                origCss = string.Empty;
                if (customOriginalCssFileName != string.Empty)
                {
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, customOriginalCssFileName.GetHashCodeInvariant());
                    if (cssSQLFileSystem.Files.Count != 0)
                        origCss = System.Text.Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);
                }
                ParseCSSFile(parser, origCss, dataCSS);
            }

        }

        /// <summary>
        /// Rewrites the FONTS section of the parser's options XML from OwnFontFamilies and keeps
        /// the other OPTIONS content. Options text that is empty or cannot be parsed starts a fresh
        /// document, and missing OPTIONS or FONTS elements are created. Only the OPTIONS element's
        /// outer XML is stored back.
        /// </summary>
        private void updateCssOptionsXml()
        {
            XmlDocument xDoc = new XmlDocument();
            try
            {
                xDoc.LoadXml(CurrentCssParser.OptionsXMLInnerText);
            }
            catch
            {
            }
            XmlNode optionsNode = xDoc.SelectSingleNode("/OPTIONS");
            if (optionsNode == null)
            {
                optionsNode = xDoc.CreateElement("OPTIONS");
                xDoc.AppendChild(optionsNode);
            }
            XmlNode fontsNode = optionsNode.SelectSingleNode("FONTS");
            if (fontsNode == null)
            {
                fontsNode = xDoc.CreateElement("FONTS");
                optionsNode.AppendChild(fontsNode);
            }
            // RemoveAll clears the existing children and attributes of FONTS, so the saved font
            // list replaces the old one instead of being appended to it.
            fontsNode.RemoveAll();
            OwnFontFamilies.SaveToXml(fontsNode);
            CurrentCssParser.OptionsXMLInnerText = optionsNode.OuterXml;
        }

        /// <summary>
        /// Saves the current parser's DifCss as UTF-8 into the active layout's SQL file, creating
        /// the file when none exists under the hashed name. It then marks the parser saved and
        /// refreshes the levels tree when the schema can be edited. Finally it saves every other
        /// layout of the schema whose parser is already loaded. Font options are written into the
        /// options XML before DifCss is read.
        /// </summary>
        private void SaveCss()
        {
            if (OwnFontFamilies.HasChanges)
            {
                updateCssOptionsXml();
            }
            string cssFileName = GetActiveLayoutCssFileName();
            cssSQLFileSystem.Files.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, cssFileName.GetHashCodeInvariant());
            // After CreateFile, Files[0] is used as the new file.
            if (cssSQLFileSystem.Files.Count == 0)
            {
                int curDir = (Quaretix.InShop.Misc.General.StringUtils.GetHashCodeInvariant(cssFileName));
                cssSQLFileSystem.CreateFile(SQLLevels.LevelDirectory, curDir);
            }
            SQLFile file = cssSQLFileSystem.Files[0];
            file.OriginalExtension = "." + "css";
            file.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(cssFileName);

            string resultCss = CurrentCssParser.DifCss;
            // Saved state is set after DifCss has been read, so the tree refresh below sees the
            // saved state.
            CurrentCssParser.MarkAllAsSaved();
            OwnFontFamilies.HasChanges = false;
            byte[] B = System.Text.Encoding.UTF8.GetBytes(resultCss);
            file.AssignDataFromArray(B);
            cssSQLFileSystem.ApplyChanges();
            if (CanEditActualSchema())
                updateLevelsTreeNodesState();
            Schema activeSchema = (Schema)cbSchemata.SelectedItem;
            // Other layouts are saved only when their parser already exists and their file name
            // differs from the active one, so a shared file is not written twice. SelectedLayout
            // must have a value here, otherwise .Value throws.
            foreach (var item in activeSchema.LayoutIdentifiers)
            {
                if (item != SelectedLayout.Value)
                {
                    string sfn = getLayoutCssFileName(item);
                    if (sfn != cssFileName && cssParsers.ContainsKey(sfn))
                        saveCss(item, true);
                }                
            }
        }


        #endregion

        /// <summary>
        /// Returns the cached parser for the layout's CSS file name. When none is cached, it
        /// returns null if onlyCreated is set; otherwise it loads the CSS from the database and
        /// returns the parser from getCssParser.
        /// </summary>
        private EnhCSSParser getCssParserForLayout(Layout forLayout, bool onlyCreated)
        {
            EnhCSSParser parser = null;
            string cssFileName = getLayoutCssFileName(forLayout);
            if (cssParsers.ContainsKey(cssFileName))
                parser = cssParsers[cssFileName];
            else
            {
                if (onlyCreated) return parser;
                LoadLayoutCssFromDatabase(forLayout);
                parser = getCssParser(forLayout);
            }
            return parser;
        }
        /// <summary>
        /// Writes one layout parser's DifCss into its SQL file, like SaveCss but without font
        /// options or a tree refresh. With onlyCreated, a layout whose parser was never loaded is
        /// skipped; otherwise its CSS is loaded first.
        /// </summary>
        private void saveCss(Layout forLayout, bool onlyCreated)
        {
            EnhCSSParser parser = null;
            string cssFileName = getLayoutCssFileName(forLayout);
            if (cssParsers.ContainsKey(cssFileName))
                parser = cssParsers[cssFileName];
            else
            {
                if (onlyCreated) return;
                LoadLayoutCssFromDatabase(forLayout);
                parser = getCssParser(forLayout);
            }
            cssSQLFileSystem.Files.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.LevelDirectory, cssFileName.GetHashCodeInvariant());
            if (cssSQLFileSystem.Files.Count == 0)
            {
                int curDir = (Quaretix.InShop.Misc.General.StringUtils.GetHashCodeInvariant(cssFileName));
                cssSQLFileSystem.CreateFile(SQLLevels.LevelDirectory, curDir);
            }
            SQLFile file = cssSQLFileSystem.Files[0];
            file.OriginalExtension = "." + "css";
            file.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(cssFileName);

            string resultCss = parser.DifCss;
            parser.MarkAllAsSaved();
            byte[] B = System.Text.Encoding.UTF8.GetBytes(resultCss);
            file.AssignDataFromArray(B);
            cssSQLFileSystem.ApplyChanges();
        }


        /// <summary>
        /// Updates every root node between BeginUpdate and EndUpdate, so the tree repaints once,
        /// and EndUpdate runs even if an update throws. Afterwards the active group CSS control, if
        /// there is one, refreshes its save state.
        /// </summary>
        private void updateLevelsTreeNodesState()
        {
            tvLevels.BeginUpdate();
            try
            {
                foreach (TreeNode node in tvLevels.Nodes) updateLevelsNodeState(node);
            }
            finally
            {
                tvLevels.EndUpdate();
            }

            if (activeGroupCssControl != null)
            {
                activeGroupCssControl.UpdateSaveState();
            }
        }
    }
}
