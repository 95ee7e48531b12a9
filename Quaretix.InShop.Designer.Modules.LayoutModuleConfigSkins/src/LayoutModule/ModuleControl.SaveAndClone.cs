/*
 * Persists and copies the layout module's design data. Saving writes the selected schema, the
 * active skin, the CSS and the selected profile. Schemata and skins can be cloned or deleted after
 * prompting for a new string identifier. The active layout's CSS can be exported to a file, and
 * the profile's default price list and category can be chosen. Most methods read the current
 * selection from cbSchemata, lbSkins, cbTemplateSets and cbProfiles (indexing into profiles), so
 * they expect those controls to hold Schema, Skin and TemplateSet items. Owner-draw callbacks
 * highlight the schema and template set that the selected skin names as its defaults.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.AdditionalControls;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.LayoutModule;
using ZCSS = Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Modules.CategoryConditions;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{

    /// <summary>
    /// Zaklada UserControlu
    /// </summary>
    public partial class ModuleControl : System.Windows.Forms.UserControl, ICssSettingsParentWindow
    {

        /// <summary>
        /// Walks the tree depth first, calling showNodeIsSaved on the node itself before any of its
        /// descendants.
        /// </summary>
        private void updateLevelsNodeState(TreeNode node)
        {
            showNodeIsSaved(node);
            foreach (TreeNode subItem in node.Nodes)
                updateLevelsNodeState(subItem);
        }

      

        /// <summary>
        /// Only delegates, so the read-only check and the wait cursor in SaveData apply to the
        /// button too.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void SaveData()
        {
            // In read-only mode nothing is written and the cursor is left unchanged.
            if (ReadOnly) return;

            Cursor.Current = Cursors.WaitCursor;
            // The finally block restores the cursor even when a save throws; the exception itself
            // still propagates to the caller.
            try
            {
                saveDataInner();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves in a fixed order: schema, then the active skin, then the CSS (for editable
        /// schemata only), then the profile at cbProfiles.SelectedIndex. With no schema selected,
        /// the cast yields null and the first member call throws.
        /// </summary>
        private void saveDataInner()
        {
            Schema schema = (Schema)this.cbSchemata.SelectedItem;
            // AssignForUpdate is called before SelectedLayout and FilesPath are changed and before
            // Save.
            schema.AssignForUpdate(false);
            if (SelectedLayout != null)
            {
                schema.SelectedLayout = (Layout)SelectedLayout;
                // Only the file-name part of the active CSS path is stored, e.g. "C:\css\main.css"
                // gives "main.css"; with no CSS file the marker "-" is stored instead.
                var f = GetActiveLayoutCssFileName();
                if (!string.IsNullOrEmpty(f))
                    schema.FilesPath = System.IO.Path.GetFileName(f);
                else
                    schema.FilesPath = "-";
            }
            schema.Save();

            activeSkin.Save();

            // CSS is saved only when the schema is not built in and has at least one entry in
            // PossibleSchemata.
            if (!schema.ISObject.BuiltIn && schema.PossibleSchemata != null && schema.PossibleSchemata.Count > 0) SaveCss();
            ((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).Save();

            // Reached only if every save above returned normally; if any of them throws, the
            // button stays enabled.
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Built-in schemata count as read-only. Nothing selected makes the cast null and the
        /// property access throws.
        /// </summary>
        public bool CanEditActualSchema()
        {
            return !((Schema)this.cbSchemata.SelectedItem).ISObject.BuiltIn;
        }

        private bool CanEditActualSkin()
        {
            return !((Skin)this.lbSkins.SelectedItem).ISObject.BuiltIn;
        }

        /// <summary>
        /// suc drives the prompt loop: 0 asks again, 1 accepts the identifier, 2 gives up.
        /// Cancelling the input dialog returns at once without cloning.
        /// </summary>
        private void DoCloneActualSkin()
        {
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneSkinQuest), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneSkinQuestTitle), MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) != DialogResult.Yes) return;
            short suc = 0;
            string s = string.Empty;
            do
            {
                // The previous, already normalized value of s is passed as the default text, so
                // after an empty result the user edits what remained.
                if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneInputTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneInputTitle), ' ' + InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneInputMsg), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.colSkinStringID), s, InstanceInfo.Infrastructure, out s)) return;
                // Diacritics are removed first and the result is then reduced to an identifier;
                // input that ends up empty leads to the error dialog below.
                s = Quaretix.InShop.Utils.DiacriticRemover.NormalizeToStringIdentifier(Quaretix.InShop.Utils.DiacriticRemover.RemoveDiacritic(s));
                if (s == string.Empty)
                {
                    // OK on the error dialog sets suc to 0 and re-prompts; Cancel sets it to 2 and
                    // ends the method.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneInputTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleInputStringIDEmpty), MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK) suc = 0; else suc = 2;
                }
                else suc = 1;
            } while (suc == 0);
            if (suc == 2) return;
            // The normalized s becomes both the TextID and the Name of the new skin.
            CloneActualSkin(s);
        }

        /// <summary>
        /// The parameterless form always asks for confirmation first.
        /// </summary>
        private void DoCloneActualSchema()
        {
            DoCloneActualSchema(true);
        }

        private void CheckSchemaName(string StringID)
        {
        }

        /// <summary>
        /// When force is false the confirmation dialog is skipped, which is how the toolbar clone
        /// calls it.
        /// </summary>
        private void DoCloneActualSchema(bool force)
        {
            if (force) if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneSchemeConfirm), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneSchemeConfirmTitle), MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) != DialogResult.Yes) return;
            short suc = 0;
            string s = string.Empty;
            do
            {
                if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemeCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemeCloneTitle), ' ' + InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemeCloneMsg), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.colSchemaStringID), s, InstanceInfo.Infrastructure, out s)) return;
                // Re-prompting for duplicate or empty identifiers happens inside
                // CheckDuplicalSchema, so one pass of this loop always leaves suc at 1 (accepted)
                // or 2 (cancelled).
                if (CheckDuplicalSchema(ref s))
                {
                    suc = 1;
                }
                else suc = 2;
            } while (suc == 0);
            if (suc == 2) return;
            CloneActualSchema(s);
        }

        /// <summary>
        /// The raw stringID becomes the clone's TextID. Its normalized form is passed to Clone and
        /// used as the folder prefix. Any exception is shown in an error dialog with its full text,
        /// and the method then returns false.
        /// </summary>
        private bool CloneActualSchema(string stringID)
        {
            bool result = true;
            string stringIDClean = Quaretix.InShop.Utils.DiacriticRemover.NormalizeToStringIdentifier(Quaretix.InShop.Utils.DiacriticRemover.RemoveDiacritic(stringID));
            Cursor.Current = Cursors.WaitCursor;
            Schema select = (Schema)cbSchemata.SelectedItem;
            try
            {
                // Clone is called on the selected schema again, not on the select variable, though
                // both read the same SelectedItem.
                Schema s = ((Schema)this.cbSchemata.SelectedItem).Clone(stringIDClean);
                s.TextID = stringID;

                // Copies stored files for each possible schema. For an entry "main.css",
                // "OldDir/main.css" and "newid/main.css" are hashed by GetHashCodeInvariant into
                // folder IDs. The new path uses the cleaned identifier, not the clone's Directory
                // property.
                for (int i = 0; i < select.PossibleSchemata.Count; i++)
                {
                    string old = select.Directory + "/" + select.PossibleSchemata[i];
                    string n = stringIDClean + "/" + select.PossibleSchemata[i];

                    int folderIDold = StringUtils.GetHashCodeInvariant(old);
                    int folderIDnew = StringUtils.GetHashCodeInvariant(n);

                    // The stored procedure gets the old folder ID first and the new one second.
                    InstanceInfo.Infrastructure.DbEngine.ExecuteSP("DSG_LayoutModule_CloneSchemeFiles", folderIDold, folderIDnew);
                }
                // After ShowPrefferedSchemata, the combo items are searched for the clone's
                // primary key; if nothing matches, the selection is left as it is.
                ShowPrefferedSchemata();
                for (int i = 0; i <= this.cbSchemata.Items.Count - 1; i++) if (((Schema)cbSchemata.Items[i]).PrimaryKey == s.PrimaryKey)
                    {
                        this.cbSchemata.SelectedIndex = i;
                        break;
                    }
            }
            catch (Exception e)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneError), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneErrorDesc), e.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Builds a new skin rather than copying the selected one. Its schema and template set,
        /// both current and default, come from the combo selections. The as-casts yield null when a
        /// combo holds no item of that type.
        /// </summary>
        private bool CloneActualSkin(string newName)
        {
            bool result = true;
            Cursor.Current = Cursors.WaitCursor;
            Skin select = (Skin)lbSkins.SelectedItem;
            try
            {
                Skin sk = new Skin(InstanceInfo.Infrastructure.BusinessCore);
                sk.DefaultSchema = cbSchemata.SelectedItem as Schema;
                sk.Schema = cbSchemata.SelectedItem as Schema;
                sk.TemplateSet = cbTemplateSets.SelectedItem as TemplateSet;
                sk.TextID = newName;
                sk.Name = newName;
                sk.DefaultTemplateSet = cbTemplateSets.SelectedItem as TemplateSet;
                // The skin is saved before it is added to the list. Reselection below matches on
                // the PrimaryKey it holds after Save.
                sk.Save();
                sk.Tag = 0;
                lbSkins.Items.Add(sk);

                // The new skin is added to the list and then reselected by primary key.
                for (int i = 0; i <= this.lbSkins.Items.Count - 1; i++) if (((Skin)lbSkins.Items[i]).PrimaryKey == sk.PrimaryKey)
                    {
                        this.lbSkins.SelectedIndex = i;
                        break;
                    }
            }
            catch (Exception e)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneError), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCloneErrorDesc), e.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// The template set equal to the selected skin's DefaultTemplateSet gets a left-to-right
        /// gradient (angle 0) across the item bounds, from RGB 192,237,255 to the window color.
        /// Every other item gets a plain window background. New brushes are created on each call.
        /// </summary>
        private void cbTemplateSets_NeedColor(object sender, DrawItemEventArgs e, int index, object listItem, ref Brush foreColorBrush, ref Brush backColorBrush)
        {
            if (lbSkins.SelectedItem != null && ((TemplateSet)listItem).PrimaryKey == ((Skin)lbSkins.SelectedItem).DefaultTemplateSet.PrimaryKey)
            {
                foreColorBrush = new SolidBrush(SystemColors.ControlText);
                backColorBrush = new LinearGradientBrush(e.Bounds, Color.FromArgb(192, 237, 255), SystemColors.Window, 0.0f);
            }
            else
            {
                foreColorBrush = new SolidBrush(SystemColors.ControlText);
                backColorBrush = new SolidBrush(SystemColors.Window);
            }
        }

        /// <summary>
        /// Same highlighting as for template sets, keyed on the selected skin's DefaultSchema.
        /// </summary>
        private void cbSchemata_NeedColor(object sender, DrawItemEventArgs e, int index, object listItem, ref Brush foreColorBrush, ref Brush backColorBrush)
        {
            if (lbSkins.SelectedItem != null && ((Schema)listItem).PrimaryKey == ((Skin)lbSkins.SelectedItem).DefaultSchema.PrimaryKey)
            {
                foreColorBrush = new SolidBrush(SystemColors.ControlText);
                backColorBrush = new LinearGradientBrush(e.Bounds, Color.FromArgb(192, 237, 255), SystemColors.Window, 0.0f);
            }
            else
            {
                foreColorBrush = new SolidBrush(SystemColors.ControlText);
                backColorBrush = new SolidBrush(SystemColors.Window);
            }
        }

        private void btnExportCss_Click(object sender, EventArgs e)
        {
            DoExportCss();
        }

        /// <summary>
        /// The suggested file name is the PossibleSchemata entry at the active layout index. If the
        /// dialog is cancelled, nothing is written.
        /// </summary>
        private void DoExportCss()
        {
            int activeLayoutIndex = GetActiveLayoutIndex();
            var filename = ((Schema)this.cbSchemata.SelectedItem).PossibleSchemata[activeLayoutIndex];

            this.saveFileDialog.Filter = InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.lblCssFilter);
            this.saveFileDialog.FileName = filename;
            this.saveFileDialog.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCssSaveTitle);
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // append is false, so an existing file is overwritten. Encoding.UTF8 writes a
                // byte-order mark before the exported CSS.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(this.saveFileDialog.FileName, false, Encoding.UTF8))
                {
                    sw.Write(this.CurrentCssParser.ExportCss());
                }
                // The confirmation shows the schema's TextID and the chosen path.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCssSavedCaption), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleCssSavedHTML), ((Schema)this.cbSchemata.SelectedItem).ISObject.TextID, this.saveFileDialog.FileName), MessageBoxButtons.OK, MessageBoxIcon.Information, InstanceInfo.Infrastructure.LanguageManager);
            }
        }

        private void btnProfLanguages_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts only when exactly one price list comes back; an empty or multi-item result changes
        /// nothing.
        /// </summary>
        private void btnSelectDefaultPriceList_Click(object sender, EventArgs e)
        {
            var res = CodebookHelper.ShowCodebookForSelection(false, new Codebooks.PriceListsCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            if (res.Count == 1)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Quaretix.InShop.LayoutModule.Profile p = (Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex];
                    // PrepareForUpdate is called before the property changes, then the profile is
                    // saved and the labels are refreshed from it.
                    p.PrepareForUpdate();
                    p.DefaultPriceList = (PriceList)res[0];
                    p.Save();
                    ShowSelectedProfileProperties();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// The category label shows SelectedLevelLangAttrs.Name when present. Otherwise it shows
        /// the name in the default language, or empty text if that language has no entry. If no
        /// default level is set, the "not activated" string is shown. The price-list label shows
        /// the TextID or the same string.
        /// </summary>
        private void ShowSelectedProfileProperties()
        {
            if (((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultLevel != null)
                if (((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultLevel.SelectedLevelLangAttrs != null)
                    this.leDefaultCategory.Text = ((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultLevel.SelectedLevelLangAttrs.Name;
                else
                    this.leDefaultCategory.Text = (((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultLevel.LevelLangAttrs.FindValueByLanguage(InstanceInfo.Infrastructure.DefaultLanguage.IDLanguage) != null) ? ((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultLevel.LevelLangAttrs.FindValueByLanguage(InstanceInfo.Infrastructure.DefaultLanguage.IDLanguage).Name : string.Empty;
            else
                this.leDefaultCategory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.zzNotActivated);
            if (((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultPriceList != null)
                this.leDefaultPriceList.Text = ((Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex]).DefaultPriceList.ISObject.TextID;
            else
                this.leDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.zzNotActivated);
        }

        /// <summary>
        /// A null result from the category dialog means nothing was chosen, and the profile is left
        /// untouched.
        /// </summary>
        private void btnSelectDefaultCategory_Click(object sender, EventArgs e)
        {
            Level lvl = CategorySelectorHelper.ShowDialog();
            if (lvl != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Quaretix.InShop.LayoutModule.Profile p = (Quaretix.InShop.LayoutModule.Profile)this.profiles[this.cbProfiles.SelectedIndex];
                    p.PrepareForUpdate();
                    p.DefaultLevel = lvl;
                    p.Save();
                    ShowSelectedProfileProperties();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void tsPictureSel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changing the picture selection reloads the images.
        /// </summary>
        private void tsPictureSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadImages();
        }

        private void tsSelCssCombo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The XML elements are parsed and shown before the CSS options are parsed.
        /// </summary>
        private void tsSelCssCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ParseAndShowCSSXmlElements();
            ParseCSSOptions();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Save is enabled only when btnPosLayout.Tag is null or the chosen layout compares unequal
        /// to it. SetLayout is applied even when the choice is unchanged.
        /// </summary>
        private void btnPosLayout_Click(object sender, EventArgs e)
        {
            LayoutForm lf = new LayoutForm();
            lf.InitForm(InstanceInfo.Infrastructure, this.ilLayouts, cbSchemata.SelectedItem as Schema, this.SelectedLayout);
            if (lf.ShowDialog(this) == DialogResult.OK)
            {
                if (btnPosLayout.Tag == null || ((Layout)btnPosLayout.Tag != (Layout)lf.SelectedItem)) btnSave.Enabled = true;
                SetLayout((Layout)lf.SelectedItem);
            }
        }

        /// <summary>
        /// Scans all skin usage conditions of the active profile, and the last one marked IsDefault
        /// wins. For example, defaults on IDs 5 and then 7 give 7. Int32.MinValue marks "none
        /// found", in which case the first skin in lbSkins counts as the default.
        /// </summary>
        private bool IsDefaultSkin(Skin skin)
        {
            Quaretix.InShop.LayoutModule.Profile actProf = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile;
            int idDefSkin = Int32.MinValue;
            for (int i = 0; i < actProf.AllSkinUsageConditions.Count; i++)
            {
                if ((actProf.AllSkinUsageConditions[i] as SkinUsageCondition).IsDefault) idDefSkin = (actProf.AllSkinUsageConditions[i] as SkinUsageCondition).IDSkin;
            }
            if (idDefSkin == Int32.MinValue) idDefSkin = (lbSkins.Items[0] as Skin).IDSkin;
            return idDefSkin == skin.IDSkin;
        }

        /// <summary>
        /// Default and built-in skins are refused with an error dialog; any other skin is deleted
        /// only after a Yes answer.
        /// </summary>
        private void tsDeleteSkin_Click(object sender, EventArgs e)
        {
            if (lbSkins.SelectedItem != null)
            {
                Skin sk = lbSkins.SelectedItem as Skin;
                if (IsDefaultSkin(sk))
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDeleteTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDontDelete), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (sk.ISObject.BuiltIn)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDeleteTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDontDelete), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDeleteTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDeleteQuest), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The skin is marked deleted and saved before it leaves the list.
                    sk.SignedAsDeleted(false);
                    sk.Save();
                    // Selection moves to item 0, or to item 1 when item 0 is the one being
                    // deleted, so the removed skin is not selected when Remove runs.
                    if (this.lbSkins.SelectedIndex > 0) this.lbSkins.SelectedItem = this.lbSkins.Items[0];
                    else
                        this.lbSkins.SelectedItem = this.lbSkins.Items[1];
                    lbSkins.Items.Remove(sk);
                }
            }
        }

        /// <summary>
        /// A case-insensitive match against any schema TextID, or an empty input, re-prompts with
        /// the "ID exists" label. The new value is checked again by recursion until it is unique or
        /// the user cancels. Cancelling returns false. For example, "main" matches an existing
        /// "Main".
        /// </summary>
        private bool CheckDuplicalSchema(ref string stringID)
        {
            bool result = true;
            for (int i = 0; i < this.cbSchemata.Items.Count; i++)
                if ((this.cbSchemata.Items[i] as Schema).TextID.ToLower() == stringID.ToLower() || stringID == string.Empty)
                {
                    result = InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemeCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemeCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemeCloneMsg), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleIDExists) + '\n' + InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.colSchemaStringID), stringID, InstanceInfo.Infrastructure, out stringID);
                    // stringID was already replaced through out, so the recursive call checks the
                    // newly entered value and writes its final value back through ref.
                    if (result) result = CheckDuplicalSchema(ref stringID);
                    break;
                }
            return result;
        }

        /// <summary>
        /// Same rule as CheckDuplicalSchema, applied to the TextIDs in lbSkins with the skin prompt
        /// texts.
        /// </summary>
        private bool CheckDuplicalSkin(ref string stringID)
        {
            bool result = true;
            for (int i = 0; i < this.lbSkins.Items.Count; i++)
                if ((this.lbSkins.Items[i] as Skin).TextID.ToLower() == stringID.ToLower() || stringID == string.Empty)
                {
                    result = InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneMsg), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleIDExists) + '\n' + InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneLabel), stringID, InstanceInfo.Infrastructure, out stringID);
                    if (result) result = CheckDuplicalSkin(ref stringID);
                    break;
                }
            return result;
        }

        /// <summary>
        /// Unlike CloneActualSkin, the new skin takes schema, template set and both defaults from
        /// the selected skin. The entered name is checked for duplicates but not normalized, and
        /// the new item is added without being selected.
        /// </summary>
        private void tsCloneSkin_Click(object sender, EventArgs e)
        {
            if (lbSkins.SelectedItem != null)
            {
                string s;
                if (InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneMsg), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneLabel), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinCloneDefaultName), InstanceInfo.Infrastructure, out s))
                    if (CheckDuplicalSkin(ref s))
                    {
                        Skin sk = new Skin(InstanceInfo.Infrastructure.BusinessCore);
                        sk.Schema = ((lbSkins.SelectedItem as Skin).Schema as Schema);
                        sk.TemplateSet = ((lbSkins.SelectedItem as Skin).TemplateSet as TemplateSet);
                        sk.DefaultSchema = ((lbSkins.SelectedItem as Skin).DefaultSchema as Schema);
                        sk.DefaultTemplateSet = ((lbSkins.SelectedItem as Skin).DefaultTemplateSet as TemplateSet);
                        sk.TextID = s;
                        sk.Name = s;
                        sk.Save();
                        sk.Tag = 0;
                        lbSkins.Items.Add(sk);
                    }
            }
        }

        /// <summary>
        /// The toolbar clone skips the confirmation dialog.
        /// </summary>
        private void tsCloneSchema_Click(object sender, EventArgs e)
        {
            DoCloneActualSchema(false);
        }

        /// <summary>
        /// Built-in schemata are refused. After confirmation, deletion is blocked if any other
        /// listed skin uses the schema, and that skin's TextID is named in the message.
        /// </summary>
        private void tsDeleteSchema_Click(object sender, EventArgs e)
        {
            if (this.cbSchemata.SelectedItem != null)
            {
                Schema sc = this.cbSchemata.SelectedItem as Schema;
                if (sc.ISObject.BuiltIn)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemaDeleteTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemaDontDelete), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemaDeleteTitle), InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSkinDeleteQuest), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The selected skin is skipped in the usage check because it is reassigned to
                    // another schema below instead of blocking deletion.
                    Skin actSkin = this.lbSkins.SelectedItem as Skin;
                    for (int i = 0; i < this.lbSkins.Items.Count; i++)
                    {
                        if (this.lbSkins.Items[i] == actSkin) continue;

                        if ((this.lbSkins.Items[i] as Skin).IDSchema == sc.IDSchema)
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemaDeleteTitle), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(LangRes.msgLayoutModuleSchemaDontDelete2), (lbSkins.Items[i] as Skin).TextID), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    bool doSave = false;
                    // If the active skin uses the schema, it is moved and saved before the schema
                    // is deleted. When its default is the same schema, both are set to the first
                    // schema in the list; otherwise its current schema falls back to its default.
                    if (actSkin.IDSchema == sc.IDSchema)
                    {
                        doSave = true;
                        if (actSkin.IDDefaultSchema == actSkin.IDSchema)
                        {
                            actSkin.DefaultSchema = cbSchemata.Items[0] as Schema;
                            actSkin.Schema = cbSchemata.Items[0] as Schema;
                        }
                        else actSkin.Schema = actSkin.DefaultSchema;
                    }
                    if (doSave) actSkin.Save();
                    // The schema is marked deleted and saved only after the skin has been saved.
                    sc.SignedAsDeleted(false);
                    sc.Save();
                    // The combo is moved to the active skin's schema before sc is removed from the
                    // items.
                    for (int i = 0; i < this.cbSchemata.Items.Count; i++)
                        if ((this.cbSchemata.Items[i] as Schema).IDSchema == actSkin.IDSchema)
                        {
                            this.cbSchemata.SelectedIndex = i;
                            break;
                        }
                    this.cbSchemata.Items.Remove(sc);
                }
            }
        }
    }
}
