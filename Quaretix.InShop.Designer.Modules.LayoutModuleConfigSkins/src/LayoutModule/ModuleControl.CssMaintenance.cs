/*
 * Holds CSS maintenance tools and several layout-panel event handlers of the module control.
 * checkCssElementHandler compares one XML-described CSS element with the style held by
 * CurrentCssParser, records why it needs attention in ProcessingRemark, and returns true in that
 * case. The batch update menu asks for a CSS file and a command XML file, then applies the
 * commands through a separate, freshly built CSSParser. It writes the changed CSS to a "_new" copy
 * and the command results to a "_result.xml" file, leaving the source untouched. The remaining
 * handlers switch the layout selector between compact and expanded forms, condense the panel when
 * it gets short, follow warning-panel links and edit colour variables.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Quaretix.InShop.Designer.BussinesLayer;
using Quaretix.InShop.Designer.Modules.LayoutModule.CloneWizard;
using System.IO;
using Quaretix.InShop.Designer.BussinesLayer.Codebooks;
using Quaretix.InShop.Designer.Modules.LayoutModule.ImageSelector;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using System.Diagnostics;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        #region CSS metody

        /// <summary>
        /// Returns true when the element needs attention and false only when the style and element
        /// both exist and the value matches the default. Every true result leaves a reason in
        /// cssElement.ProcessingRemark.
        /// </summary>
        private bool checkCssElementHandler(CssXmlElement cssElement)
        {
            EnhCSSParser cssParser = CurrentCssParser;

            BaseStyle style = cssParser.GetStyle(cssElement.StyleName);
            if (style == null)
            {
                // With no style there is nothing more to compare, so the check stops here.
                cssElement.ProcessingRemark = "style not found";
                return true;
            }
            BaseElement bcssElement = style.GetElement(cssElement.ElementName);
            if (bcssElement == null)
            {
                // The fallback lookups below only add hints to the remark. The method still
                // returns true at the end of this branch, even when a substitute element is found.
                cssElement.ProcessingRemark = "element not found";

                // test toho, jestli jsme element hledali spravne treba?
                if (cssElement.ElementName == "background")
                {
                    bcssElement = style.GetElement("background-image");
                    if (bcssElement != null)
                        cssElement.ProcessingRemark += ", background-image found instead";
                    else
                    {
                        bcssElement = style.GetElement("background-color");
                        if (bcssElement != null)
                            cssElement.ProcessingRemark += ", background-color found instead";
                    }
                }
                else
                {
                    // Only the text before the first hyphen is used, so "border-left-width" falls
                    // back to "border".
                    if (cssElement.ElementName.Contains("-"))
                    {
                        int i = cssElement.ElementName.IndexOf('-');
                        string name = cssElement.ElementName.Substring(0, i);
                        bcssElement = style.GetElement(name);
                        if (bcssElement != null)
                            cssElement.ProcessingRemark += ", more common element '" + name + "' found instead";
                    }
                    else
                    { 
                        // element muze byt spatne uvedeny, treba upsany
                        foreach(BaseElement element in style.Elements)
                            if (element.Name.StartsWith(cssElement.ElementName + "-"))
                            {
                                // Only the first match is reported. For example, "margin" matches
                                // "margin-top" but not "marginx". The loop stops at the first hit.
                                cssElement.ProcessingRemark += ", more specific element '" + element.Name + "' found instead";
                                break;
                            }
                    }
                }

                return true;
            }

            //pokud element se liší od defaultu
            if ((bcssElement != null) && (bcssElement.RawValue != cssElement.DefaultValue))
            {
                // A plain text difference is not enough to flag the element. A temporary element
                // carrying the default value and the real name is compared through EqualsValue, so
                // values that this comparison treats as equal still pass.
                BaseElement defEl = new BaseElement();
                defEl.RawValue = cssElement.DefaultValue;
                defEl.Name = bcssElement.Name;
                if (!defEl.EqualsValue(bcssElement, false))
                {
                    cssElement.ProcessingRemark = "default value is different";
                    return true;
                }

            }
            // Reached when the element exists and its value either equals the default text or is
            // judged equal by EqualsValue.
            return false;
        }

        private void menuAdminCheckXmlElements_Click(object sender, EventArgs e)
        {
            CheckXmlElements();
        }

        #region Restylování HTML dle seznamu změn

        /// <summary>
        /// Builds its own parser, so CurrentCssParser and the loaded schema are not touched. It
        /// returns the parser's text after the commands, together with the per-command results.
        /// </summary>
        private BatchCssUpdateResult processCssUpdatesByList(string cssSource, List<CssUpdateCommand> commands)
        {
            // nalinkujeme analyzovaný CSS...
            CSSParser parser = new CSSParser();
            parser.SplitMoreSelectors = false;
            parser.OneRowStyle = true;                      // aby css soubory byly generovány ve standardním formátu
            parser.InnerText = cssSource;

            // ...a provedeme aktualizace podle zadaných příkazů
            BatchUpdateCommandResult results = parser.ProcessCssUpdatesByList(commands);

            return new BatchCssUpdateResult(parser.InnerText, results);
        }

        private void batchUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One dialog is reused for both prompts, so the second prompt starts in the CSS file's
            // folder.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Zvolte css soubor ke zpracování";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string cssFilename = dialog.FileName;
                string cssFolderName = Path.GetDirectoryName(cssFilename);
                dialog.InitialDirectory = cssFolderName;

                // Proposes a command file named after the CSS file. For example, "styles.css"
                // gives "update_styles.xml" in the same folder.
                string updateFilename = "update_" + Path.GetFileNameWithoutExtension(cssFilename) + ".xml";
                dialog.FileName = Path.Combine(cssFolderName, updateFilename);

                dialog.Title = "Zvolte batch soubor s příkazy";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    updateFilename = dialog.FileName;

                    // LoadTextFile returns an empty string when reading fails, so the commands
                    // then run against empty CSS.
                    string cssText = LoadTextFile(cssFilename);
                    List<CssUpdateCommand> commands = CssUpdateCommand.LoadList(updateFilename);
                    BatchCssUpdateResult results = processCssUpdatesByList(cssText, commands);

                    // The new CSS is saved only if the commands changed the text. For example,
                    // "styles.css" is written as "styles_new.css", and the original file stays as
                    // it was.
                    if (results.CssText != cssText)
                    {
                        string extension = Path.GetExtension(cssFilename);
                        string newCssFilename = Path.GetFileNameWithoutExtension(cssFilename) + "_new" + extension;
                        newCssFilename = Path.Combine(cssFolderName, newCssFilename);
                        SaveTextFile(newCssFilename, results.CssText);
                    }

                    // The result file is always written, even when nothing changed. For example,
                    // "styles.css" gives "styles_result.xml".
                    string batchFilename = Path.GetFileNameWithoutExtension(cssFilename) + "_result.xml";
                    batchFilename = Path.Combine(cssFolderName, batchFilename);
                    results.Save(batchFilename);
                }
            }
        }

        #endregion


        /// <summary>
        /// The reader detects the encoding from a byte-order mark. Any exception, such as a missing
        /// file, produces an empty string instead of an error.
        /// </summary>
        private static string LoadTextFile(string filename)
        {
            string text = "";
            try
            {
                using (StreamReader reader = new StreamReader(filename, true))
                {
                    text = reader.ReadToEnd();
                    reader.Close();
                }
                return text;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Overwrites an existing file, because append is false. Write errors are not caught here
        /// and pass to the caller.
        /// </summary>
        private static void SaveTextFile(string fileName, string text)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                writer.Write(text);
            }
        }


        #endregion CSS metody


        private void warningPanel_OnActionButtonClick(object sender, WarningButtonEventArgs e)
        {
            // Only the "updateSliderImages" action is handled. It first switches to the images tab
            // and then runs the same handler as the merchant-images button, passing the slider
            // button as sender.
            if (e.Key == "updateSliderImages")
            {
                tcMain.SelectedTab = tpImages;
                btnMerchantImgs_Click(btnSliderImgs, EventArgs.Empty);
            }
        }

        private void cbPosLayout_Format(object sender, ListControlConvertEventArgs e)
        {
            // Only string conversion is replaced, so the combo box shows getLayoutText instead of
            // the Layout object's default text.
            if (e.DesiredType == typeof(string))
            {
                string text = getLayoutText((Layout) e.ListItem);
                e.Value = text;
            }
        }

        private void pkHoverButton1_Click(object sender, EventArgs e)
        {
            setLayoutSelectionCompressed(!_layoutSelectionCompressed);
        }

        /// <summary>
        /// True gives the compact form: a 95 px panel where the combo box replaces the layout
        /// button. False gives the 167 px form with the button back. Layout is suspended so the
        /// dock and size changes apply in one pass.
        /// </summary>
        private void setLayoutSelectionCompressed(bool value)
        {
            _layoutSelectionCompressed = value;
            avGradientPanel7.SuspendLayout();

            if (value)
            {
                cbPosLayout.Visible = true;
                btnPosLayout.Visible = false;

                panel17.Dock = DockStyle.Left;
                // The 230 px width only matters while panel17 is docked left. In the expanded
                // branch it is docked to the top, and its width follows the parent.
                panel17.Width = 230;
                panel21.Dock = DockStyle.Fill;

                pnlLayoutMain.Height = 95;

                btnCompressLayout.BackgroundImage = Properties.Resources.max_nobg;
            }
            else 
            {
                cbPosLayout.Visible = false;
                btnPosLayout.Visible = true;

                panel17.Dock = DockStyle.Top;
                panel21.Dock = DockStyle.Fill;

                pnlLayoutMain.Height = 167;

                btnCompressLayout.BackgroundImage = Properties.Resources.min_nobg;
            }
            avGradientPanel7.ResumeLayout(true);
        }

        private void cbPosLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPosLayout.SelectedItem != null)
                this.SetLayout((Layout) cbPosLayout.SelectedItem);
        }

        private void pnlRightMain_Resize(object sender, EventArgs e)
        {
            // Resizes while minimized or before the control sits on a form are ignored, so the
            // layout does not flip on those changes.
            if (this.ParentForm == null || 
                this.ParentForm.WindowState == FormWindowState.Minimized) 
                return;

            int current = pnlRightMain.Height;
            if (pnlRightMain.Width > warningNoEdit.Width)
                warningNoEdit.Left = (pnlRightMain.Width - warningNoEdit.Width)/2;

            // The thresholds differ so the layout does not flicker near the boundary. Below 500 px
            // the panel condenses, above 550 px it expands, and at 520 px it keeps whatever state
            // it already has.
            if (! isCondensedLayout && current < 500)
                SetCondensedLayout(true);
            else if (isCondensedLayout && current > 550)
                SetCondensedLayout(false);
        }

        private void warningPanel_OnLinkClick(object sender, LinkClickedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.LinkText))
            {
                if (e.LinkText.StartsWith("css:"))
                {
                    // For example, the link "css:body" passes "body" to selectCssElement.
                    string cssElement = e.LinkText.Substring(4);
                    if (!selectCssElement(cssElement))
                    {
                        // When the element is hidden by an active filter, the filter combo box is
                        // moved to its first entry and the selection is tried once more.
                        CssFilterEnum savedFilter = getSelectedCssFilter();
                        if (savedFilter != CssFilterEnum.all)
                        {
                            cbSelCss.SelectedIndex = 0;
                            selectCssElement(cssElement);
                        }
                    }
                }
                else if (e.LinkText.ToLower() == "gotowebdesigner")
                {
                    // The shop URL for "/webmanager" is given to a new process as its file name.
                    string url = InstanceInfo.Infrastructure.ShopInfo.getUrl("/webmanager");
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = url;
                    p.Start();
                }
            }
        }


        #region Color variables

        private void menuEditColorVariables_Click(object sender, EventArgs e)
        {
            // The form receives the current variables. They are replaced and pushed into the
            // schema only when the dialog is confirmed with OK.
            ColorVariablesForm form = new ColorVariablesForm();
            form.Variables = _colorVariables;
            if (form.ShowDialog() == DialogResult.OK)
            {
                _colorVariables = form.Variables;
                updateColorVariablesInSchema();
            }
        }

        #endregion


    }
}
