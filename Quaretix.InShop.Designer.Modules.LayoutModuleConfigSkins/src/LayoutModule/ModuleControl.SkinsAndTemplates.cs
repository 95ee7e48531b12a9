/*
 * Implements the skin and template part of the layout module editor: the skins list for the
 * selected profile, the template set and schema pickers for the selected skin, the skin usage
 * conditions, and the image groups and image list. Selecting a skin starts a chain: the skin's
 * template set is selected, the schema list is rebuilt for that set, the skin's schema is chosen,
 * and the usage condition codebook is pointed at the skin. The shared counter eventsLock is raised
 * while the code itself changes selections, so change handlers don't write into the skin or mark
 * data as changed. Each skin's Tag holds an int that drives its icon, bold font and background,
 * and each listed schema's Tag does the same for its icon. Image groups are shown or hidden per
 * priority according to the template options file and the slider settings, and the image list is
 * filtered by the priority of the selected group button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Common;
using Quaretix.InShop.Common.GUI;
using Quaretix.InShop.Common.Logging;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.ImageSelector;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.SharedUtils.CssHelpers;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using Image = System.Drawing.Image;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Computes the skin's Tag only while it is null: 0 when no condition in cond refers to the
        /// skin, 1 when at least one does, 2 when one of those is the default. Returns true only
        /// when it set Tag to 2. For example, with conditions {IDSkin 7, not default} and {IDSkin
        /// 7, default}, skin 7 gets 1 and then 2 and the method returns true, while skin 3 gets 0
        /// and false. A skin whose Tag is already set is left unchanged and yields false, so
        /// callers reset Tag to null first.
        /// </summary>
        private static bool SetSkinTag(Quaretix.InShop.LayoutModule.Skin skin, Quaretix.InShop.LayoutModule.SkinUsageConditionCollection cond)
        {
            bool defaultConditionExists = false;
            if (skin.Tag == null)
            {
                if (cond.Count == 0) skin.Tag = 0;
                else
                {
                    skin.Tag = 0;
                    // Scans every condition; the break stops only on the first default match,
                    // because a non-default match may be followed by a default one for the same
                    // skin.
                    for (int i = 0; i <= cond.Count - 1; i++)
                        if (cond[i].IDSkin == skin.PrimaryKey)
                        {
                            skin.Tag = 1;
                            if (cond[i].IsDefault)
                            {
                                defaultConditionExists = true;
                                skin.Tag = 2;
                                break;
                            }
                        }
                }
            }
            return defaultConditionExists;
        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the profile's own properties first, then refills the skin list for it.
            ShowSelectedProfileProperties();
            ShowSkinsInSelectedProfile();
        }

        private void urlReferenceControl_DataChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void lbSkins_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows the skin's TextID in the list.
            e.Value = ((Quaretix.InShop.LayoutModule.Skin)e.ListItem).ISObject.TextID;
        }

        private void ShowSkinUsageConditions()
        {
            // Does nothing while the profile has no skins.
            if (skins.Count == 0) return;
            Quaretix.InShop.LayoutModule.Skin skin = lbSkins.SelectedItem as Quaretix.InShop.LayoutModule.Skin;
            // The codebook is created and hosted in tpSkinUsageCondition only once; later calls
            // reuse it and only change its skin and profile.
            if (skinUsageConditionCodebook == null)
            {
                skinUsageConditionCodebook = new SkinUsageConditionCodebook();
                skinUsageConditionCodebook.LayoutModule = layoutModule;

                CodebookHelper.InstantiateCodebook(tpSkinUsageCondition, false, skinUsageConditionCodebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker);
            }
            skinUsageConditionCodebook.Skin = skin;
            // cbProfiles indexes run parallel to the profiles collection, so the combo's selected
            // index picks the profile object.
            skinUsageConditionCodebook.Profile = (Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex];
            skinUsageConditionCodebook.PrepareData();
        }

        private void lbSkins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // isRetry is true only while the Cancel branch below puts the old skin back; that
            // assignment raises this handler again, and the flag makes that nested call skip all
            // work.
            if (!isRetry)
            {
                // Asks about unsaved changes only when Save is enabled, the change comes from the
                // user (eventsLock is 0) and the control is editable. Answering No goes on and
                // drops the changes; Cancel keeps the old skin selected.
                if (btnSave.Enabled && eventsLock == 0 && !ReadOnly)
                {
                    switch (StandardHTMLDialog.Show(ParentForm.Text + " - " + InstanceInfo.Infrastructure.LanguageManager.GetString(1506), getText("QuerySaveChanges"), MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question))
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            btnSave_Click(btnSave, EventArgs.Empty);
                            break;
                        case DialogResult.Cancel:
                            isRetry = true;
                            lbSkins.SelectedItem = activeSkin;
                            isRetry = false;
                            return;
                    }
                }
                // Raising eventsLock keeps cbTemplateSets_SelectedIndexChanged from writing a
                // template set back into the skin while SelectTemplateSet changes the combo.
                eventsLock++;
                try
                {
                    bool skinEditable = getIsSkinEditable(lbSkins.SelectedItem as Quaretix.InShop.LayoutModule.Skin);


                    btnPosLayout.Tag = null;
                    // activeSkin is what Cancel restores on the next change, so it is updated only
                    // after the save prompt.
                    activeSkin = lbSkins.SelectedItem as Quaretix.InShop.LayoutModule.Skin;
                    UpdateSetDefaultUsageCondidionButton();
                    // Selecting the template set may fire cbTemplateSets_SelectedIndexChanged,
                    // which already rebuilds the schemata; the explicit ShowPrefferedSchemata call
                    // below covers the case where the index stays the same and no event fires.
                    SelectTemplateSet();
                    ShowPrefferedSchemata();
                    SelectSchema();
                    InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = activeSkin;
                    ShowSkinUsageConditions();

                    // Skins that are not editable hide the whole skin tab control and show a
                    // fixed, non-closable warning with the skin name instead.
                    if (skinEditable)
                    {
                        this.tcSkin.Visible = true;
                        warningNoEdit.Visible = false;

                    }
                    else
                    {
                        this.tcSkin.Visible = false;
                        infoPanel1.Visible = false;

                        warningNoEdit.ClearAll();
                        warningNoEdit.CanClose = false;
                        if (lbSkins.SelectedItem is Skin)
                            warningNoEdit.AddInfo(string.Format(getText("infoSkinIsEditableOnWebOnly"), (lbSkins.SelectedItem as Skin).Name));
                    }
                    

                    // The selection steps above may have enabled Save; a freshly selected skin
                    // starts with no pending changes.
                    btnSave.Enabled = false;
                }
                finally
                {
                    eventsLock--;
                }
            }
            // Clears the flag after the nested call made by the Cancel branch.
            isRetry = false;
        }

        /// <summary>
        /// A null skin counts as editable; only the skin whose UniqueID is "IS5_RESPONSIVE_SKIN" is
        /// not.
        /// </summary>
        private bool getIsSkinEditable(Quaretix.InShop.LayoutModule.Skin skin)
        {
            if (skin == null)
                return true;

            if (skin.UniqueID == "IS5_RESPONSIVE_SKIN")
                return false;

            return true;
        }


        /// <summary>
        /// Finds the combo entry whose primary key matches the selected skin's TemplateSet and
        /// returns true; returns false when no skin is selected or no entry matches. The index is
        /// set only if it differs, so no needless SelectedIndexChanged is raised.
        /// </summary>
        private bool SelectTemplateSet()
        {
            if (lbSkins.SelectedItem == null) return false;
            for (int i = 0; i <= cbTemplateSets.Items.Count - 1; i++)
                if (((Quaretix.InShop.LayoutModule.TemplateSet)cbTemplateSets.Items[i]).PrimaryKey == ((Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem).TemplateSet.PrimaryKey)
                {
                    if (!(cbTemplateSets.SelectedIndex == i)) cbTemplateSets.SelectedIndex = i;
                    return true;
                }
            return false;
        }

        private void lbSkins_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // DrawBackground runs first so that an empty list (index -1) still gets its background
            // painted.
            if (e.Index == -1) return;
            Quaretix.InShop.LayoutModule.Skin skin = (Quaretix.InShop.LayoutModule.Skin)lbSkins.Items[e.Index];

            using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected ? SystemColors.HighlightText : this.ForeColor))
            {
                // Skin Tag must already hold an int here; value 2, the default skin, gets a light
                // red background unless the row is selected, and is also drawn in bold below.
                if ((int)skin.Tag == 2 && !((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected))
                {
                    using (System.Drawing.SolidBrush couvertureBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 220, 220)))
                    {
                        e.Graphics.FillRectangle(couvertureBrush, e.Bounds);
                    }
                }

                // Tag is used directly as the image index, so ilImages must contain at least three
                // images; the icon sits 2 px in and the text starts 20 px in.
                e.Graphics.DrawImage(ilImages.Images[(int)skin.Tag], e.Bounds.X + 2, e.Bounds.Y + 1);
                using (System.Drawing.StringFormat textFormat = new System.Drawing.StringFormat())
                {
                    textFormat.Alignment = System.Drawing.StringAlignment.Near;
                    textFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    textFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                    textFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                    System.Drawing.Rectangle textRectangle = new System.Drawing.Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
                    using (Font fnt = new Font(Font, (int)skin.Tag == 2 ? FontStyle.Bold : FontStyle.Regular))
                    {
                        e.Graphics.DrawString(skin.ISObject.TextID, fnt, textBrush, textRectangle, textFormat);
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        private void UpdateSetDefaultUsageCondidionButton()
        {
            // Disabled when nothing is selected or the selected skin is already the default one
            // (Tag 2).
            tsbSetDefaultSkin.Enabled = lbSkins.SelectedIndex >= 0
                && !((int)((Quaretix.InShop.LayoutModule.Skin)lbSkins.Items[lbSkins.SelectedIndex]).Tag == 2);
        }

        private void tsbSetDefaultSkin_Click(object sender, EventArgs e)
        {
            SetDefaultSkinUsageCondition();
        }

        private void SetDefaultSkinUsageCondition()
        {
            // Shows the wait cursor for the whole database update; the finally block restores it
            // even when a save throws.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The business core's active profile and skin are set before any condition is
                // changed.
                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = (Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex];
                InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = (Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem;
                Quaretix.InShop.LayoutModule.SkinUsageConditionCollection SUC = ((Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex]).AllSkinUsageConditions;
                // Every existing default condition in the profile is removed, and its skin and the
                // profile are saved each time, before the new default is added.
                for (int i = 0; i <= SUC.Count - 1; i++)
                    if (((Quaretix.InShop.LayoutModule.SkinUsageCondition)SUC[i]).IsDefault)
                    {
                        Quaretix.InShop.LayoutModule.SkinUsageCondition suc = SUC[i] as Quaretix.InShop.LayoutModule.SkinUsageCondition;
                        suc.Skin.AssignForUpdate(false);
                        suc.Skin.Save();
                        ((Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex]).DeleteSkinUsageCondition(suc);
                        ((Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex]).Save(false);
                    }
                Quaretix.InShop.LayoutModule.Skin skin = (Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem;
                // Builds a new default condition that links the selected skin to the current
                // profile, adds it to the profile and saves both.
                Quaretix.InShop.LayoutModule.SkinUsageCondition newSuc = layoutModule.CreateSkinUsageCondition();
                newSuc.PrepareForUpdate();
                newSuc.IsDefault = true;
                newSuc.Profile = (Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex];
                newSuc.Skin = skin;
                ((Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex]).AddNewSkinUsageCondition(newSuc);
                ((Quaretix.InShop.LayoutModule.Profile)profiles[cbProfiles.SelectedIndex]).Save();
                skin.AssignForUpdate(false);
                skin.Save();
                bool defaultConditionExists = false;
                // Each skin's Tag is reset to null so that SetSkinTag recomputes it from the
                // conditions; otherwise it would keep its old value.
                for (int i = 0; i < lbSkins.Items.Count; i++)
                {
                    ((lbSkins.Items[i] as Quaretix.InShop.LayoutModule.Skin)).Tag = null;
                    if (SetSkinTag(lbSkins.Items[i] as Quaretix.InShop.LayoutModule.Skin, SUC)) defaultConditionExists = true;
                }
                // When no skin has a default condition after the update, one is assigned through
                // SetFirstSkinAsDefault.
                if (!defaultConditionExists) SetFirstSkinAsDefault();
                // Refresh redraws the list so the new icons and the bold default entry show up.
                lbSkins.Refresh();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Marks the editor as having unsaved changes by enabling Save.
        /// </summary>
        public void DataChange()
        {
            btnSave.Enabled = true;
        }

        private void cbSchemata_Format(object sender, ListControlConvertEventArgs e)
        {
            // The selected skin's DefaultSchema gets its TextID followed by three spaces and a
            // localized marker text; other schemata show only TextID.
            if (lbSkins.SelectedItem != null && ((Schema)e.ListItem).PrimaryKey == ((Skin)lbSkins.SelectedItem).DefaultSchema.PrimaryKey)
                e.Value = ((Schema)e.ListItem).ISObject.TextID + "   " + InstanceInfo.Infrastructure.LanguageManager.GetString(1523);
            else
                e.Value = ((Schema)e.ListItem).ISObject.TextID;
        }

        private void ShowTemplateSets()
        {
            // BeginUpdate and EndUpdate in the finally block stop the combo from redrawing for
            // each item added.
            cbTemplateSets.BeginUpdate();
            try
            {
                cbTemplateSets.Items.Clear();
                Quaretix.InShop.LayoutModule.TemplateSetCollection TS = layoutModule.GetTemplateSets();
                for (int i = 0; i <= TS.Count - 1; i++)
                {
                    cbTemplateSets.Items.Add(TS[i]);
                }
                // Selecting the first set raises cbTemplateSets_SelectedIndexChanged, which
                // rebuilds the schemata for that set.
                if (cbTemplateSets.Items.Count > 0) cbTemplateSets.SelectedIndex = 0;
            }
            finally
            {
                cbTemplateSets.EndUpdate();
            }
        }

        private void cbTemplateSets_Format(object sender, ListControlConvertEventArgs e)
        {
            // Same marking as cbSchemata_Format, but for the skin's DefaultTemplateSet, and it
            // uses the set's Name.
            if (lbSkins.SelectedItem != null && ((Quaretix.InShop.LayoutModule.TemplateSet)e.ListItem).PrimaryKey == ((Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem).DefaultTemplateSet.PrimaryKey)
                e.Value = ((Quaretix.InShop.LayoutModule.TemplateSet)e.ListItem).Name + "   " + InstanceInfo.Infrastructure.LanguageManager.GetString(1523);
            else
                e.Value = ((Quaretix.InShop.LayoutModule.TemplateSet)e.ListItem).Name;
        }

        private void cbTemplateSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change made by the user (eventsLock is 0) is written into the selected skin
            // and marks data as changed; changes made in code only refresh the view.
            if (lbSkins.SelectedItem != null && eventsLock == 0)
            {
                ((Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem).TemplateSet = (Quaretix.InShop.LayoutModule.TemplateSet)cbTemplateSets.SelectedItem;
                btnSave.Enabled = true;
            }

            //~ update image gruops visibility
            updateImageGroupVisibility(cbTemplateSets.SelectedItem as TemplateSet);

            // The schema list depends on the selected template set, so it is rebuilt on every
            // change.
            ShowPrefferedSchemata();
        }

        /// <summary>
        /// Rebuilds cbSchemata for the template set selected in cbTemplateSets; it expects a set to
        /// be selected, because its Schemata and ISObject are read directly. With showAllSchemata
        /// false, the full schema collection is listed, and each entry's Tag is 1 when the set's
        /// own Schemata contain it and 0 otherwise. cbSchemata_NeedBitmap reads that Tag.
        /// </summary>
        private void ShowPrefferedSchemata()
        {
            bool showAllSchemata = false;
            string templateName = "Default";
            Quaretix.InShop.LayoutModule.TemplateSet TS = null;
            if (cbTemplateSets.SelectedItem != null)
                TS = (Quaretix.InShop.LayoutModule.TemplateSet)cbTemplateSets.SelectedItem;

            if (TS != null)
                templateName = TS.Name;

            cbSchemata.BeginUpdate();
            try
            {
                cbSchemata.Items.Clear();
                Quaretix.InShop.LayoutModule.SchemaCollection sc = layoutModule.GetSchemata();
                // Refresh reloads the schema collection before it is listed.
                sc.Refresh();
                Quaretix.InShop.LayoutModule.SchemaForTemplateSetCollection SFTSC = ((Quaretix.InShop.LayoutModule.TemplateSet)cbTemplateSets.SelectedItem).Schemata;
                Quaretix.InShop.LayoutModule.SchemaCollection scoll = sc;
                if (showAllSchemata)
                {
                    if (SFTSC.Count > 0) scoll = SFTSC;
                }
                for (int i = 0; i <= scoll.Count - 1; i++)
                {
                    Quaretix.InShop.LayoutModule.Schema s = scoll[i] as Quaretix.InShop.LayoutModule.Schema;
                    bool visibleImage = false;
                    // For a built-in template set, a schema is listed only if getIsSchemaVisible
                    // accepts its name for this template and, when it has an OriginalSchema, that
                    // name too; a schema of any other set is always listed.
                    if (TS.ISObject.BuiltIn)
                    {
                        visibleImage = getIsSchemaVisible(s.Name, templateName);
                        if(visibleImage && s.OriginalSchema != null)
                            visibleImage = getIsSchemaVisible(s.OriginalSchema.Name, templateName);

                    }
                    else
                        visibleImage = true;
                    if (visibleImage)
                    {
                        cbSchemata.Items.Add(scoll[i]);
                        ((Quaretix.InShop.LayoutModule.Schema)scoll[i]).Tag = 0;
                        if (!showAllSchemata)
                        {
                            for (int j = 0; j <= SFTSC.Count - 1; j++)
                            {
                                if (((Quaretix.InShop.LayoutModule.Schema)SFTSC[j]).PrimaryKey == ((Quaretix.InShop.LayoutModule.Schema)scoll[i]).PrimaryKey)
                                {
                                    ((Quaretix.InShop.LayoutModule.Schema)scoll[i]).Tag = 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Clear left nothing selected, so when the skin's schema is missing from the list,
                // or the skin has none, the first entry is selected instead.
                if (!SelectSchema()) if (cbSchemata.Items.Count > 0) cbSchemata.SelectedIndex = 0;
                // CSS import and export need a selected schema.
                btnImportCss.Enabled = btnExportCss.Enabled = cbSchemata.SelectedIndex >= 0;
            }
            finally
            {
                cbSchemata.EndUpdate();
            }
        }

        /// <summary>
        /// Returns false when no skin is selected or the skin has no Schema. Otherwise it selects
        /// the entry with the skin's schema key and returns whether cbSchemata then has any
        /// selection, so a selection already present also counts as true.
        /// </summary>
        private bool SelectSchema()
        {
            if (lbSkins.SelectedItem == null || (lbSkins.SelectedItem as Skin).Schema == null) return false;
            int defSchema = ((Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem).Schema.PrimaryKey;
            bool prefSchemaExists = false;
            for (int i = 0; i <= cbSchemata.Items.Count - 1; i++)
                if (((Quaretix.InShop.LayoutModule.Schema)cbSchemata.Items[i]).PrimaryKey == defSchema)
                {
                    if (!(cbSchemata.SelectedIndex == i)) cbSchemata.SelectedIndex = i;
                    prefSchemaExists = true;
                    break;
                }
            if (cbSchemata.SelectedIndex == -1) return false;
            return true;
        }

        private void cbTemplateSets_NeedBitmap(object sender, int index, object listItem, ref Image image)
        {
            // The skin's default template set gets image 5 and every other set image 1.
            if (lbSkins.SelectedItem != null && ((Quaretix.InShop.LayoutModule.TemplateSet)listItem).PrimaryKey == ((Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem).DefaultTemplateSet.PrimaryKey)
                image = ilImages.Images[5];
            else
                image = ilImages.Images[1];
        }

        private void cbSchemata_NeedBitmap(object sender, int index, object listItem, ref Image image)
        {
            // The skin's default schema gets image 5; the rest get image 1 or 0 from the Tag set
            // in ShowPrefferedSchemata, so each listed schema must have an int Tag.
            if (lbSkins.SelectedItem != null && ((Quaretix.InShop.LayoutModule.Schema)listItem).PrimaryKey == ((Quaretix.InShop.LayoutModule.Skin)lbSkins.SelectedItem).DefaultSchema.PrimaryKey)
                image = ilImages.Images[5];
            else if ((int)((Quaretix.InShop.LayoutModule.Schema)listItem).Tag == 1)
                image = ilImages.Images[1];
            else
                image = ilImages.Images[0];
        }

        #region desktop/mobile

        /// <summary>
        /// Shows or hides each image group button and its separator, depending on whether any image
        /// of that priority is visible for the given template set; a null set is treated as
        /// "Default".
        /// </summary>
        private void updateImageGroupVisibility(TemplateSet templateSet)
        {
            // The template options are loaded at most once; the visibility checks below rely on
            // them.
            EnsureTemplateOptionsXmlLoaded(false);

            const int maxSupportedPriority = 29;
            string templateName = "Default";
            if (templateSet != null)
                templateName = templateSet.Name;

            // One flag per priority from 0 to 29; priorities outside that range never show a
            // group.
            bool[] visibility = new bool[maxSupportedPriority + 1];

            int maxPriority = maxSupportedPriority;
            for (int j = 0; j <= maxPriority; j++)
                visibility[j] = false;

            int maxSlides = 0;
            bool slider = getIsSliderActive(out maxSlides);
            ImageIdentifierCollection allImageIdentifiers = layoutModule.GetAllImageIdentifiers();
            // Keeps the fetched identifiers in _allImageIdentifiers for later use.
            _allImageIdentifiers = allImageIdentifiers;
            allImageIdentifiers.OrderByPriority = true;
            foreach (ImageIdentifier item in allImageIdentifiers)
            {
                bool visibleImage = getIsImageVisible(item.Name, templateName);
                // Priority 5 images need an active slider, and a name with a number after its
                // first six characters must not exceed maxSlides; for example, with maxSlides 4,
                // "slider3" (suffix "3") stays visible and "slider7" is hidden. A name whose
                // suffix is not a number keeps its visibility.
                if (visibleImage && item.Priority == 5) //~ slider images are shown according to the slider option of the template
                {
                    if (!slider)
                        visibleImage = false;
                    else
                    {
                        string pureName = item.Name.Substring(6);
                        int maxNo = 11;
                        if (Int32.TryParse(pureName, out maxNo))
                        {
                            visibleImage = (maxNo <= maxSlides);
                        }
                    }
                }
                if (visibleImage && item.Priority <= maxPriority && item.Priority >= 0)
                    visibility[item.Priority] = true; //~ show group
            }
            // Buttons whose priority is int.MinValue (none of the six known buttons) fail the
            // range check and are left as they are.
            foreach (ToolStripButton button in imageGroupButtons)
            {
                int priority = getSelectedImagePriority(button);
                if (priority >= 0 && priority <= maxPriority)
                {
                    button.Visible = visibility[priority];
                    // A separator tagged with the same priority is hidden and shown together with
                    // its button.
                    ToolStripItem tsi = getToolStripItemByTag(toolStrip3, priority);
                    if (tsi != null && tsi is ToolStripSeparator)
                        tsi.Visible = visibility[priority];
                }
            }
            /* select first button from left */
            if (selectedButton == null || !selectedButton.Visible)
            {
                foreach (ToolStripButton button in imageGroupButtons)
                {
                    if (button.Visible)
                    {
                        // When the selected group is now hidden or none is selected, the first
                        // visible button from the left is activated through its click handler.
                        btnMerchantImgs_Click(button, EventArgs.Empty);
                        break;
                    }
                }
            }
        }

        private ToolStripItem getToolStripItemByTag(ToolStrip strip, int tag)
        {
            foreach (ToolStripItem item in strip.Items)
            {
                // Compares the string forms, so a Tag of int 3 and a Tag of string "3" both match
                // 3.
                if(item != null && item.Tag != null && item.Tag.ToString()== tag.ToString())
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Fills lbImages with the visible images of the group picked by selectedButton, for the
        /// selected skin. It returns at once when no skin is selected. Before that, it refreshes
        /// the used template sets, the active skin and the active profile's usage conditions.
        /// </summary>
        public void LoadImages()
        {
            if (lbSkins.SelectedItem == null) return;
            _usedTemplates = getUsedTemplateSets();
            InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = (getSelectedSkin());
            if (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile != null) (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile).AllSkinUsageConditions.Refresh();

            int maxSlides = 0;
            bool slider = getIsSliderActive(out maxSlides);

            lbImages.BeginUpdate();
            try
            {
                lbImages.Items.Clear();
                ImageIdentifierCollection image = layoutModule.GetAllImageIdentifiers();
                image.OrderByPriority = true;
                // Limits the collection to the priority of the selected group button.
                image.Priority = getSelectedImagePriority(selectedButton);
                for (int i = 0; i <= image.Count - 1; i++)
                {
                    ImageListBoxImageHolder holder = new ImageListBoxImageHolder();
                    holder.ImageIdentifier = (ImageIdentifier)image[i];

                    bool visibleImage = getIsImageVisible(holder.ImageIdentifier.Name);
                    // Here slider images are recognized by the "slider" name prefix rather than by
                    // priority, and they are limited to maxSlides in the same way as in
                    // updateImageGroupVisibility.
                    if (visibleImage && holder.ImageIdentifier.Name.StartsWith("slider"))
                    {
                        string pureName = holder.ImageIdentifier.Name.Substring(6);
                        int maxNo = 11;
                        if (Int32.TryParse(pureName, out maxNo))
                        {
                            visibleImage = (maxNo <= maxSlides);
                        }
                    }
                    if (visibleImage)
                    {
                        try
                        {
                            // The file for the image is looked up only when a selected image with
                            // a non-empty Guid exists.
                            if ((holder.ImageIdentifier.SelectedImage != null)&& holder.ImageIdentifier.SelectedImage.Guid != String.Empty)
                                holder.SqlFile = GetSqlFileByImageID(holder.ImageIdentifier.SelectedImage.Guid);

                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        lbImages.Items.Add(holder);
                    }
                }
                // Selects the first image when any is listed, and imageListChanged runs only after
                // EndUpdate so that it sees the finished list.
                if (lbImages.Items.Count > 0) lbImages.SelectedIndex = 0;
            }
            finally
            {
                lbImages.EndUpdate();
            }
            imageListChanged();
        }

        private int getSelectedImagePriority(ToolStripButton button)
        {
            // Maps the six group buttons to priorities 1 to 6; any other button, including null,
            // yields int.MinValue, which the range checks in updateImageGroupVisibility reject.
            int priority = int.MinValue;
            if (btnMerchantImgs == button)
            {
                priority = 1;
            }
            else if (btnNavigateImgs == button)
                priority = 2;
            else if (btnMarksImgs == button)
                priority = 3;
            else if (btnOtherImgs == button)
                priority = 4;
            else if (btnSliderImgs == button)
                priority = 5;
            else if (btnCustomImgs == button)
                priority = 6;
            else
                priority = int.MinValue;

            return priority;
        }

        /// <summary>
        /// cesta k souboru TemplateOptions_cfg.xml
        /// </summary>
        static string getImgVisibilityXmlFileName()
        {
            // The config folder is a sibling of the Designer's Bin folder, reached through
            // "..\\config"; Path.Combine keeps the ".." segment in the path.
            string templOptionsFolderPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, "..\\config");
            string templOptionsFilePath = Path.Combine(templOptionsFolderPath, "TemplateOptions_cfg.xml");
            return templOptionsFilePath;
        }

        /// <summary>
        /// Creates the provider on the first call, or on every call when force is true. If the file
        /// does not exist, the provider stays empty; because the field is no longer null, later
        /// calls without force do not try to load it again.
        /// </summary>
        private void EnsureTemplateOptionsXmlLoaded(bool force)
        {
            if (templateOptionsProvider == null || force)
            {
                templateOptionsProvider = new TemplateOptionsProvider();

                string templOptionsFilePath = getImgVisibilityXmlFileName();
                if (File.Exists(templOptionsFilePath))
                {
                    templateOptionsProvider.Load(templOptionsFilePath);
                }
            }
        }

        /// <summary>
        /// vrati seznam vsech sablon, ktere jsou aktivni na cilovem INI WEBU. 
        /// </summary>
        private List<TemplateSet> getUsedTemplateSets()
        {
            List<TemplateSet> result = new List<TemplateSet>();
            Dictionary<int, bool> templateIdentifiers = new Dictionary<int, bool>();

            // Keeps one skin per IDSkin: the first one seen across all profiles' usage conditions.
            Dictionary<int, Skin> usedSkinsById = new Dictionary<int, Skin>();

            ProfileCollection profile = layoutModule.GetProfiles();
            foreach (Profile p in profile)
            {
                foreach (SkinUsageCondition suc in p.AllSkinUsageConditions)
                {
                    if (!usedSkinsById.ContainsKey(suc.IDSkin))
                        usedSkinsById.Add(suc.IDSkin, suc.Skin);
                }
            }

            // Collects the template sets of those skins without duplicates by IDTemplateSet and
            // skips skins without a set; for example, conditions for skins 1, 2 and 1, both using
            // set 10, give a single entry.
            foreach (int idSkin in usedSkinsById.Keys)
            {
                Skin s = usedSkinsById[idSkin];
                if (s.TemplateSet != null)
                {
                    if (!templateIdentifiers.ContainsKey(s.TemplateSet.IDTemplateSet))
                    {
                        result.Add(s.TemplateSet);
                        templateIdentifiers.Add(s.TemplateSet.IDTemplateSet, true);
                    }
                }
            }

            return result;
        }

        #endregion


    }

}
